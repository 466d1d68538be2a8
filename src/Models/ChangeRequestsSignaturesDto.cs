#region Using Directives
using Models.Workflow.FinancialRequests.Dto;
using System;
#endregion

namespace Models.Workflow
{
    /// <summary>
    /// One pending approval step as the change-signatures page shows it.
    /// </summary>
    public class ChangeRequestsSignaturesDto
    {
        public long RequestSignatureCode { get; set; }
        public int OldUserCode { get; set; }
        public int RequestTypeCode { get; set; }
        public string RequestTypeName { get; set; }
        public int Turn { get; set; }
        public int? MainType { get; set; }
        public int? EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public int? GeneralTypeCode { get; set; }
        public string GeneralTypeName { get; set; }
        public string PendingUserName { get; set; }
        public string UserName { get; set; }
        public string TrackName { get; set; }
        public string MaintenanceType { get; set; }
        public string Notes { get; set; }
        public string Comment { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? RequestDate { get; set; }
        public FinancialPaymentHrRequestForChangeSignaturesDto FinancialPaymentHrRequest { get; set; }
    }

    /// <summary>
    /// A department with its display names in both languages.
    /// </summary>
    public class DepartmentDto
    {
        public string DepartmentCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A staff category with its names in both languages.
    /// </summary>
    public class GeneralTypeDto
    {
        public int GeneralTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// The payment data shown beside a financial payment request's step.
    /// </summary>
    public class FinancialPaymentHrRequestForChangeSignaturesDto
    {
        public string HirarchyCode { get; set; }
        public string CostCenterName { get; set; }
    }
}
