#region Using Directives
using DAL.Workflow.Entities.Employees_;
using DAL.Workflow.Entities.FinancialRequests;
using Models.Workflow;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
#endregion

namespace DAL.Workflow.Entities
{
    #region Bases

    /// <summary>
    /// What every request table holds; not a table of its own.
    /// </summary>
    public abstract class WfRequest
    {
        [Key]
        public int RequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        [ForeignKey(nameof(EmployeeCode))]
        public virtual Employee EmployeeCodeNavigation { get; set; }
        public string Notes { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? RequestDate { get; set; }
        public string Country { get; set; }
    }

    /// <summary>
    /// What every approval step holds: who has it, its turn and its state.
    /// </summary>
    public abstract class SignatureBase
    {
        public int UserCode { get; set; }
        [ForeignKey(nameof(UserCode))]
        public virtual WfUser UserCodeNavigation { get; set; }
        public int Turn { get; set; }
        public SignatureStatus Status { get; set; }
        public string SignatureComment { get; set; }
        public int? OldUserCode { get; set; }
        public int? ChangedBy { get; set; }
        public DateTime? ChangeDate { get; set; }
    }

    /// <summary>
    /// An approval step kept in the signature table of its request type.
    /// </summary>
    public abstract class RequestSignature<TRequest> : SignatureBase where TRequest : WfRequest
    {
        [Key]
        public long RequestSignatureCode { get; set; }
        public int RequestCode { get; set; }
        [ForeignKey(nameof(RequestCode))]
        public virtual TRequest RequestCodeNavigation { get; set; }
    }

    #endregion

    #region Master requests

    /// <summary>
    /// A request of any type that has no table of its own.
    /// </summary>
    public class WfMasterRequest : WfRequest
    {
        public int RequestTypeCode { get; set; }
        public int? MainType { get; set; }
        public int? ParentRequest { get; set; }
        [ForeignKey(nameof(ParentRequest))]
        public virtual WfMasterRequest ParentRequestNavigation { get; set; }
        public int? TrackCode { get; set; }
        [ForeignKey(nameof(TrackCode))]
        public virtual WfTrack TrackCodeNavigation { get; set; }
        public virtual FinancialPaymentHrRequest FinancialPaymentHrRequestNavigations { get; set; }
        public virtual MaintenancesRequest MaintenancesRequestNavigations { get; set; }
    }

    /// <summary>
    /// An approval step of a master request.
    /// </summary>
    public class WfMasterRequestsSignature : SignatureBase
    {
        [Key]
        public int MasterRequestSignatureCode { get; set; }
        public int MasterRequestCode { get; set; }
        [ForeignKey(nameof(MasterRequestCode))]
        public virtual WfMasterRequest MasterRequestCodeNavigation { get; set; }
    }

    /// <summary>
    /// The maintenance data of an eMaintenance master request.
    /// </summary>
    public class MaintenancesRequest
    {
        [Key]
        public int RequestCode { get; set; }
        public int WFMaintenanceTypeCode { get; set; }
        [ForeignKey(nameof(WFMaintenanceTypeCode))]
        public virtual WfMaintenanceType WFMaintenanceTypeCodeNavigation { get; set; }
    }

    #endregion

    #region Lookups

    /// <summary>
    /// A request type; RequestTypeName is the Arabic name, RequestTypeNameEn the English one.
    /// </summary>
    public class WfRequestType
    {
        [Key]
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// A workflow user who holds approval steps.
    /// </summary>
    public class WfUser
    {
        [Key]
        public int UserCode { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    /// <summary>
    /// An approval track; TrackName is the Arabic name, TrackNameEn the English one.
    /// </summary>
    public class WfTrack
    {
        [Key]
        public int TrackCode { get; set; }
        public string TrackName { get; set; }
        public string TrackNameEn { get; set; }
    }

    /// <summary>
    /// A department.
    /// </summary>
    public class Department
    {
        [Key]
        public string DepartmentCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
    }

    /// <summary>
    /// A staff category.
    /// </summary>
    public class GeneralType
    {
        [Key]
        public int GeneralTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    /// <summary>
    /// A kind of maintenance.
    /// </summary>
    public class WfMaintenanceType
    {
        [Key]
        public int WFMaintenanceTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    /// <summary>
    /// A setting of the workflow, by key.
    /// </summary>
    public class ConfigParameter
    {
        [Key]
        public string Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// One changed row, written on commit.
    /// </summary>
    public class WfAuditLog
    {
        [Key]
        public int AuditLogCode { get; set; }
        public string TableName { get; set; }
        public string KeyValues { get; set; }
        public string State { get; set; }
        public int? UserCode { get; set; }
        public DateTime Date { get; set; }
    }

    #endregion
}

namespace DAL.Workflow.Entities.Employees_
{
    /// <summary>
    /// An employee, active or not.
    /// </summary>
    public class Employee
    {
        [Key]
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public string DepartmentCode { get; set; }
        public int? GeneralTypeCode { get; set; }
        public bool IsActive { get; set; }
    }
}

namespace DAL.Workflow.Entities.FinancialRequests
{
    /// <summary>
    /// The payment data of a financial payment master request.
    /// </summary>
    public class FinancialPaymentHrRequest
    {
        [Key]
        public int RequestCode { get; set; }
        public string HirarchyCode { get; set; }
        [ForeignKey(nameof(FinancialPaymentHrRequestDetail.RequestCode))]
        public virtual ICollection<FinancialPaymentHrRequestDetail> FinancialPaymentHrRequestDetails { get; set; }
    }

    /// <summary>
    /// One line of a financial payment request.
    /// </summary>
    public class FinancialPaymentHrRequestDetail
    {
        [Key]
        public int DetailCode { get; set; }
        public int RequestCode { get; set; }
        public int CostCenterCode { get; set; }
        [ForeignKey(nameof(CostCenterCode))]
        public virtual CostCenter CostCenterCodeNavigation { get; set; }
    }

    /// <summary>
    /// A cost centre.
    /// </summary>
    public class CostCenter
    {
        [Key]
        public int CostCenterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
