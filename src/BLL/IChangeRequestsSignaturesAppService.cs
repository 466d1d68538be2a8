#region Using Directives
using Models.Workflow;
using System;
using System.Collections.Generic;
#endregion

namespace BLL.Workflow._IAppServices
{
    /// <summary>
    /// Searches pending approval steps, delegates them to another user and refuses those of
    /// employees who are no longer active.
    /// </summary>
    public interface IChangeRequestsSignaturesAppService
    {
        List<ChangeRequestsSignaturesDto> GetRequestSignatures(int? srchRequestTypeCode, int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode, bool notActiveEmpsCheckBox, string country);

        int SaveRequestSignatures(List<ChangeRequestsSignaturesDto> lstRequestSignatures, int requestTypeCode, int delegatedUserCode, int changedBy, DateTime changeDate);

        int UpdateRequestsForNotActiveEmpsToBeRefused(List<ChangeRequestsSignaturesDto> lstRequestSignatures, int requestTypeCode);
    }
}
