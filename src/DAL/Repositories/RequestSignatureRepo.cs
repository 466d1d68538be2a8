#region Using Directives
using DAL.Workflow.Entities;
using Models.Workflow;
using System;
using System.Linq;
#endregion

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// A repository over the workflow database.
    /// </summary>
    public abstract class Repository
    {
        protected readonly WorkflowContext _context;

        protected Repository(WorkflowContext context)
        {
            _context = context;
        }
    }

    /// <summary>
    /// What every approval-step table shares: its pending steps, and how a step is delegated or
    /// refused. The changes are saved by the unit of work's commit.
    /// </summary>
    public abstract class SignatureRepo<TSignature> : Repository where TSignature : SignatureBase
    {
        protected SignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// The pending steps, of the given turn and user when they are given.
        /// </summary>
        protected IQueryable<TSignature> GetPendingSignatures(int? srchTurn, int? srchUserCode)
        {
            IQueryable<TSignature> signatures = _context.Set<TSignature>().Where(s => s.Status == SignatureStatus.Pending);
            if (srchTurn.HasValue)
                signatures = signatures.Where(s => s.Turn == srchTurn);
            if (srchUserCode.HasValue)
                signatures = signatures.Where(s => s.UserCode == srchUserCode);
            return signatures;
        }

        /// <summary>
        /// The requests of the given employee, department, staff category and country, each when
        /// it is given; with the box ticked, only those whose employee is not active.
        /// </summary>
        protected IQueryable<TRequest> GetRequests<TRequest>(int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode, bool notActiveEmpsCheckBox, string country) where TRequest : WfRequest
        {
            IQueryable<TRequest> requests = _context.Set<TRequest>();
            if (srchEmployeeCode.HasValue)
                requests = requests.Where(r => r.EmployeeCode == srchEmployeeCode);
            if (!string.IsNullOrEmpty(srchDepartmentCode))
                requests = requests.Where(r => r.EmployeeCodeNavigation.DepartmentCode == srchDepartmentCode);
            if (srchGeneralTypeCode.HasValue)
                requests = requests.Where(r => r.EmployeeCodeNavigation.GeneralTypeCode == srchGeneralTypeCode);
            if (notActiveEmpsCheckBox)
                requests = requests.Where(r => r.EmployeeCodeNavigation.IsActive == false);
            if (!string.IsNullOrEmpty(country))
                requests = requests.Where(r => r.Country == country);
            return requests;
        }

        /// <summary>
        /// Hands the step to the delegated user, keeping who held it before, who made the change
        /// and when.
        /// </summary>
        protected void DelegateSignature(TSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode)
        {
            signature.UserCode = delegatedUserCode;
            signature.OldUserCode = oldUserCode;
            signature.ChangedBy = changedBy;
            signature.ChangeDate = changeDate;
        }

        /// <summary>
        /// Marks the step refused.
        /// </summary>
        protected void RefuseSignature(TSignature signature)
        {
            signature.Status = SignatureStatus.Refused;
        }
    }

    /// <summary>
    /// The approval steps of a request type that keeps them in a table of its own.
    /// </summary>
    public abstract class RequestSignatureRepo<TSignature, TRequest> : SignatureRepo<TSignature>
        where TSignature : RequestSignature<TRequest>
        where TRequest : WfRequest
    {
        protected RequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        public TSignature GetSignatureById(long requestSignatureCode)
        {
            return _context.Set<TSignature>().Find(requestSignatureCode);
        }

        /// <summary>
        /// The pending steps that match the search filters; a filter left empty matches all.
        /// </summary>
        public IQueryable<TSignature> GetChangeRequestsSignatures(int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode, bool notActiveEmpsCheckBox, string country)
        {
            IQueryable<int> requestCodes = GetRequests<TRequest>(srchEmployeeCode, srchDepartmentCode, srchGeneralTypeCode, notActiveEmpsCheckBox, country).Select(r => r.RequestCode);
            return GetPendingSignatures(srchTurn, srchUserCode).Where(s => requestCodes.Contains(s.RequestCode));
        }
    }
}
