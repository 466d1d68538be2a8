// The request types that keep their requests and approval steps in tables of their own.
namespace DAL.Workflow.Entities.AttendanceRequests
{
    /// <summary>
    /// Each request class adds nothing to WfRequest, and each signature class gets its key,
    /// RequestCode and navigation from RequestSignature&lt;T&gt;, so the T chosen decides which
    /// request table a step's RequestCode points at.
    /// </summary>
    public class PermissionRequest : WfRequest { }
    public class PermissionRequestSignature : RequestSignature<PermissionRequest> { }
    public class OverTimeRequest : WfRequest { }
    public class OverTimeRequestSignature : RequestSignature<OverTimeRequest> { }
    /// <summary>
    /// OverTimeRequest backs three step tables: this one, the one above and the final one below all
    /// point their RequestCode at the same overtime requests, so changing steps in one leaves the
    /// others untouched.
    /// </summary>
    public class OverTimeSymphonyRequestSignature : RequestSignature<OverTimeRequest> { }
    public class OverTimeRequestFinalSignature : RequestSignature<OverTimeRequest> { }
    public class FingerPrintRequest : WfRequest { }
    public class FingerPrintRequestSignature : RequestSignature<FingerPrintRequest> { }
    public class VacationRequest : WfRequest { }
    public class VacationRequestSignature : RequestSignature<VacationRequest> { }
    public class ChangeDayoffRequest : WfRequest { }
    public class WF_ChangeDayoffRequestSignature : RequestSignature<ChangeDayoffRequest> { }
    public class CompensationRequestForADayOfRest : WfRequest { }
    public class CompensationRequestForADayOfRestSignature : RequestSignature<CompensationRequestForADayOfRest> { }
    /// <summary>
    /// Like overtime, compensation keeps a second step table over the same requests.
    /// </summary>
    public class CompensationRequestFinalDayRestSignature : RequestSignature<CompensationRequestForADayOfRest> { }
}

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class AirTicketRequest : WfRequest { }
    public class WF_AirTicketRequestSignature : RequestSignature<AirTicketRequest> { }
    public class ResignationRequest : WfRequest { }
    public class ResignationRequestSignature : RequestSignature<ResignationRequest> { }
    public class PromotionRequest : WfRequest { }
    public class PromotionRequestSignature : RequestSignature<PromotionRequest> { }
    public class PenaltyRequest : WfRequest { }
    public class PenaltyRequestSignature : RequestSignature<PenaltyRequest> { }
    public class DisclaimerRequest : WfRequest { }
    public class DisclaimerRequestSignature : RequestSignature<DisclaimerRequest> { }
}

namespace DAL.Workflow.Entities.FinancialRequests
{
    /// <summary>
    /// LoanRequest shares a namespace with FinancialPaymentHrRequest but, unlike it, is a WfRequest
    /// with a step table of its own.
    /// </summary>
    public class LoanRequest : WfRequest { }
    public class LoanRequestSignature : RequestSignature<LoanRequest> { }
}

namespace DAL.Workflow.Entities.RecruitRequests
{
    public class NewHireRequest : WfRequest { }
    public class WF_NewHireRequestSignature : RequestSignature<NewHireRequest> { }
    public class CasualRequest : WfRequest { }
    public class WF_CasualRequestSignature : RequestSignature<CasualRequest> { }
    public class NewEmployeesRequest : WfRequest { }
    public class WF_NewEmployeesRequestSignature : RequestSignature<NewEmployeesRequest> { }
}
