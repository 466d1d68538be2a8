#region Using Directives
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The approval steps of every request type that has no table of its own.
    /// </summary>
    public class MasterRequestRepo : SignatureRepo<WfMasterRequestsSignature>
    {
        public MasterRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequestsSignature GetSignatureById(int masterRequestSignatureCode)
        {
            return _context.Set<WfMasterRequestsSignature>().Find(masterRequestSignatureCode);
        }

        public void SaveMasterRequestSignatures(WfMasterRequestsSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdateMasterRequestSignaturesForNotActiveEmps(WfMasterRequestsSignature signature) => RefuseSignature(signature);

        /// <summary>
        /// The pending steps of the request type that match the search filters, a filter left
        /// empty matching all. The rows are not tracked: the caller may reassign their
        /// navigations. The include function, when given, is applied as it is.
        /// </summary>
        public IQueryable<WfMasterRequestsSignature> GetMasterChangeRequestsSignatures(int? srchTurn, int? srchUserCode, int? requestType, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode, bool notActiveEmpsCheckBox, string country, Func<IQueryable<WfMasterRequestsSignature>, IQueryable<WfMasterRequestsSignature>> include = null)
        {
            IQueryable<WfMasterRequest> requests = GetRequests<WfMasterRequest>(srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode, notActiveEmpsCheckBox, country);
            if (requestType.HasValue)
                requests = requests.Where(r => r.RequestTypeCode == requestType);
            IQueryable<int> requestCodes = requests.Select(r => r.RequestCode);
            IQueryable<WfMasterRequestsSignature> signatures = GetPendingSignatures(srchTurn, srchUserCode).Where(s => requestCodes.Contains(s.MasterRequestCode)).AsNoTracking();
            return include == null ? signatures : include(signatures);
        }
    }

    /// <summary>
    /// The workflow's settings.
    /// </summary>
    public class ConfigParametersRepo : Repository
    {
        public ConfigParametersRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// The setting's value, or null when there is no such key.
        /// </summary>
        public string GetConfigParameterValueByKey(string key)
        {
            return _context.Set<ConfigParameter>().Where(c => c.Key == key).Select(c => c.Value).FirstOrDefault();
        }
    }

    /// <summary>
    /// The request types.
    /// </summary>
    public class RequestTypeRepo : Repository
    {
        public RequestTypeRepo(WorkflowContext context) : base(context)
        {
        }

        public List<WfRequestType> GetAllActiveTypes()
        {
            return _context.Set<WfRequestType>().Where(t => t.IsActive).ToList();
        }
    }

    /// <summary>
    /// The lookups shared by every request type.
    /// </summary>
    public class WfCommenRepo : Repository
    {
        public WfCommenRepo(WorkflowContext context) : base(context)
        {
        }

        public IQueryable<Department> GetAllDepartmentsAsQueryable()
        {
            return _context.Set<Department>();
        }
    }

    /// <summary>
    /// The staff categories.
    /// </summary>
    public class GeneralTypeRepo : Repository
    {
        public GeneralTypeRepo(WorkflowContext context) : base(context)
        {
        }

        public IQueryable<GeneralType> GetAll()
        {
            return _context.Set<GeneralType>();
        }
    }
}
