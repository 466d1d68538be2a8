/*
 * Gives each request type that keeps its own approval-step table a repository, each a thin
 * subclass of RequestSignatureRepo that fixes the step and request classes and renames the shared
 * actions. Searching comes from the base GetChangeRequestsSignatures and single steps from
 * GetSignatureById, while the Save and Update methods forward straight to DelegateSignature and
 * RefuseSignature, which only set properties on the entity passed in. Nothing here writes to the
 * database: a change is kept only if the step is tracked by the repository's context and that
 * context later saves. Overtime and compensation each have several repositories over one request
 * table.
 */
#region Using Directives
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.RecruitRequests;
using System;
#endregion

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Permission request steps.
    /// </summary>
    public class PermissionRequestSignatureRepo : RequestSignatureRepo<PermissionRequestSignature, PermissionRequest>
    {
        /// <summary>
        /// The context passed in is both the one searched and the one whose tracked steps the Save
        /// and Update methods change; a step loaded from another context has its properties set
        /// here but is not saved by this one.
        /// </summary>
        public PermissionRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Sets UserCode to delegatedUserCode and stores oldUserCode, changedBy and changeDate as
        /// given; oldUserCode is not read from the step, so the caller must pass the holder from
        /// before the change. Example: a step held by user 12, delegated to 40 by user 7, ends with
        /// UserCode 40, OldUserCode 12, ChangedBy 7.
        /// </summary>
        public void SavePermissionRequestSignatures(PermissionRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        /// <summary>
        /// Sets Status to Refused and nothing else; the step then fails the Pending filter, so
        /// later searches of this repository no longer return it.
        /// </summary>
        public void UpdatePermissionRequestSignaturesForNotActiveEmps(PermissionRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Overtime request steps, when WFOvertimeTable is "1".
    /// </summary>
    public class OverTimeRequestSignatureRepo : RequestSignatureRepo<OverTimeRequestSignature, OverTimeRequest>
    {
        public OverTimeRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Changes a step of the OverTimeRequestSignature table only; the same overtime request may
        /// also have steps in the Symphony and final tables, which are changed through their own
        /// repositories.
        /// </summary>
        public void SaveOvertimeRequestSignatures(OverTimeRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdateOvertimeRequestSignaturesForNotActiveEmps(OverTimeRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Overtime request steps of the Symphony table, when WFOvertimeTable is not "1".
    /// </summary>
    public class OverTimeSymphonyRequestSignatureRepo : RequestSignatureRepo<OverTimeSymphonyRequestSignature, OverTimeRequest>
    {
        /// <summary>
        /// Searches go over the same OverTimeRequest rows as the repository above but return
        /// pending steps from the Symphony step table, so the two give different rows for the same
        /// filters.
        /// </summary>
        public OverTimeSymphonyRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        public void SaveOvertimeSymphonyRequestSignatures(OverTimeSymphonyRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdateOvertimeSymphonyRequestSignaturesForNotActiveEmps(OverTimeSymphonyRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Overtime settlement (final approval) steps.
    /// </summary>
    public class OverTimeRequestFinalSignatureRepo : RequestSignatureRepo<OverTimeRequestFinalSignature, OverTimeRequest>
    {
        public OverTimeRequestFinalSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Only forwards to GetSignatureById; Find answers from the steps the context already
        /// tracks before it queries, and gives null when no final step has that code.
        /// </summary>
        public OverTimeRequestFinalSignature GetFinalSignatureById(long requestSignatureCode) => GetSignatureById(requestSignatureCode);

        public void SaveFinalApprovalOvertimeRequestSignatures(OverTimeRequestFinalSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        /// <summary>
        /// Refusing a final step leaves the overtime request's steps in the other two tables as
        /// they are.
        /// </summary>
        public void UpdateFinalApprovalOvertimeRequestSignaturesForNotActiveEmps(OverTimeRequestFinalSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Fingerprint request steps.
    /// </summary>
    public class FingerPrintRequestSignatureRepo : RequestSignatureRepo<FingerPrintRequestSignature, FingerPrintRequest>
    {
        public FingerPrintRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Delegation keeps Status as it is, so a delegated step stays Pending and a search on the
        /// new user's code finds it again.
        /// </summary>
        public void SaveFingerPrintRequestSignatures(FingerPrintRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdateFingerprintRequestSignaturesForNotActiveEmps(FingerPrintRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Change day-off request steps.
    /// </summary>
    public class ChangeDayOffRequestSignatureRepo : RequestSignatureRepo<WF_ChangeDayoffRequestSignature, ChangeDayoffRequest>
    {
        public ChangeDayOffRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        public void SaveChangeDayoffRequestSignatures(WF_ChangeDayoffRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdateChangeDayoffRequestSignaturesForNotActiveEmps(WF_ChangeDayoffRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Compensation for a day of rest steps.
    /// </summary>
    public class CompensationDayOfRequestSignatureRepo : RequestSignatureRepo<CompensationRequestForADayOfRestSignature, CompensationRequestForADayOfRest>
    {
        public CompensationDayOfRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        public void SaveCompensationRequestForADayOfRestSignatures(CompensationRequestForADayOfRestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        /// <summary>
        /// When the search ran with the inactive filter, each step returned belongs to a request
        /// whose employee has IsActive false; this method checks neither the employee nor the
        /// step's Status, so it refuses any step passed to it.
        /// </summary>
        public void UpdateCompensationRequestSignaturesForNotActiveEmps(CompensationRequestForADayOfRestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Compensation for a day of rest settlement (final approval) steps.
    /// </summary>
    public class CompensationDayOfRequestFinalSignatureRepo : RequestSignatureRepo<CompensationRequestFinalDayRestSignature, CompensationRequestForADayOfRest>
    {
        /// <summary>
        /// Works on CompensationRequestFinalDayRestSignature, a second step table over the same
        /// compensation requests as the repository above.
        /// </summary>
        public CompensationDayOfRequestFinalSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Like the overtime final repository, only forwards to GetSignatureById with the long key
        /// that RequestSignature gives every step.
        /// </summary>
        public CompensationRequestFinalDayRestSignature GetFinalSignatureById(long requestSignatureCode) => GetSignatureById(requestSignatureCode);

        public void SaveFinalApprovalForCompensationRequestSignatures(CompensationRequestFinalDayRestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdateFinalApprovalForCompensationRequestSignaturesForNotActiveEmps(CompensationRequestFinalDayRestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Air ticket request steps.
    /// </summary>
    public class AirTicketRequestSignatureRepo : RequestSignatureRepo<WF_AirTicketRequestSignature, AirTicketRequest>
    {
        public AirTicketRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        public void SaveAirticketRequestSignatures(WF_AirTicketRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdateAirticketRequestSignaturesForNotActiveEmps(WF_AirTicketRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Resignation request steps.
    /// </summary>
    public class ResignationRequestSignatureRepo : RequestSignatureRepo<ResignationRequestSignature, ResignationRequest>
    {
        /// <summary>
        /// A request whose EmployeeCode is null has no employee to join, so in the database query
        /// it matches none of the department, staff-category or inactive filters, though it still
        /// matches the turn, user and country ones.
        /// </summary>
        public ResignationRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        public void SaveResignationRequestSignatures(ResignationRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdateResignationRequestSignaturesForNotActiveEmps(ResignationRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Promotion request steps.
    /// </summary>
    public class PromotionRequestSignaturRepo : RequestSignatureRepo<PromotionRequestSignature, PromotionRequest>
    {
        public PromotionRequestSignaturRepo(WorkflowContext context) : base(context)
        {
        }

        public void SavePromotionRequestSignatures(PromotionRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdatePromotionRequestSignaturesForNotActiveEmps(PromotionRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Penalty request steps.
    /// </summary>
    public class PenaltyRequestSignaturesRepo : RequestSignatureRepo<PenaltyRequestSignature, PenaltyRequest>
    {
        public PenaltyRequestSignaturesRepo(WorkflowContext context) : base(context)
        {
        }

        public void SavePenaltyRequestSignatures(PenaltyRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdatePenaltyRequestSignaturesForNotActiveEmps(PenaltyRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Disclaimer request steps.
    /// </summary>
    public class DisclaimerRequestSignatureRepo : RequestSignatureRepo<DisclaimerRequestSignature, DisclaimerRequest>
    {
        public DisclaimerRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Forwards to GetSignatureById; the key is the long RequestSignatureCode of the disclaimer
        /// step table, not a master step code.
        /// </summary>
        public DisclaimerRequestSignature GetDisclaimerSignatureById(long requestSignatureCode) => GetSignatureById(requestSignatureCode);

        public void SaveDisclaimerRequestSignatures(DisclaimerRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdateDisclaimerRequestSignaturesForNotActiveEmps(DisclaimerRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// Loan request steps.
    /// </summary>
    public class LoanRequestSignatureRepo : RequestSignatureRepo<LoanRequestSignature, LoanRequest>
    {
        public LoanRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Loan steps are searched through LoanRequest rows, and the country filter compares the
        /// request's own Country column, not anything on the employee.
        /// </summary>
        public void SaveLoanRequestSignatures(LoanRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        public void UpdateLoanRequestSignaturesForNotActiveEmps(LoanRequestSignature signature) => RefuseSignature(signature);
    }

    /// <summary>
    /// New hire request steps.
    /// </summary>
    public class NewHireRequestSignatureRepo : RequestSignatureRepo<WF_NewHireRequestSignature, NewHireRequest>
    {
        public NewHireRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Offers delegation only: this class has no refuse method, so steps of new hire requests
        /// are changed here only by delegation.
        /// </summary>
        public void SaveNewHireRequestSignatures(WF_NewHireRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);
    }

    /// <summary>
    /// Casual request steps.
    /// </summary>
    public class CasualRequestSignatureRepo : RequestSignatureRepo<WF_CasualRequestSignature, CasualRequest>
    {
        public CasualRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// As with new hires, only delegation is offered for casual request steps.
        /// </summary>
        public void SaveCasualRequestSignatures(WF_CasualRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);
    }

    /// <summary>
    /// New employees request steps.
    /// </summary>
    public class NewEmployeesRequestSignatureRepo : RequestSignatureRepo<WF_NewEmployeesRequestSignature, NewEmployeesRequest>
    {
        public NewEmployeesRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Same shape as the two repositories above: a delegate method over the shared
        /// DelegateSignature and no refuse method.
        /// </summary>
        public void SaveNewEmployeesRequestSignatures(WF_NewEmployeesRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);
    }
}

namespace DAL.Workflow.Repositories.CombinedVacationsRequestSignature_
{
    /// <summary>
    /// Vacation request steps.
    /// </summary>
    public class CombinedVacationsRequestSignatureRepo : RequestSignatureRepo<VacationRequestSignature, VacationRequest>
    {
        /// <summary>
        /// Sits in its own namespace, so callers reach it through
        /// CombinedVacationsRequestSignature_ rather than DAL.Workflow.Repositories.
        /// </summary>
        public CombinedVacationsRequestSignatureRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Vacation steps are VacationRequestSignature rows whose RequestCode points at
        /// VacationRequest; delegation here sets the same four fields as in every other repository.
        /// </summary>
        public void SaveVacationRequestSignatures(VacationRequestSignature signature, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode) => DelegateSignature(signature, delegatedUserCode, changedBy, changeDate, oldUserCode);

        /// <summary>
        /// Refusing leaves UserCode and OldUserCode as they are, so a step delegated and then
        /// refused still shows who held it before.
        /// </summary>
        public void UpdateVacationRequestSignaturesForNotActiveEmps(VacationRequestSignature signature) => RefuseSignature(signature);
    }
}
