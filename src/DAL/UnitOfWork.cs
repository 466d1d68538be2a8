/*
 * Groups the workflow repositories over one shared EF Core context and saves their changes
 * together with an audit trail. The constructor hands the same WorkflowContext to every
 * repository, so whatever a caller adds, edits or removes through any of them is tracked by that
 * one context. Nothing reaches the database until Commit runs. Commit adds one WfAuditLog row for
 * each pending change, stamped with whatever LogData holds at that moment, and then calls
 * SaveChanges once. Callers therefore make their changes through the repositories and set LogData
 * first, then call Commit.
 */
#region Using Directives
using DAL.Workflow.Entities;
using DAL.Workflow.Repositories;
using DAL.Workflow.Repositories.CombinedVacationsRequestSignature_;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
#endregion

namespace DAL.Workflow
{
    /// <summary>
    /// The repositories of the workflow database, over one context, saved together by Commit.
    /// </summary>
    public interface IUnitOfWork
    {
        PermissionRequestSignatureRepo PermissionRequestSignatureRepo { get; }
        OverTimeRequestSignatureRepo OverTimeRequestSignatureRepo { get; }
        OverTimeSymphonyRequestSignatureRepo OverTimeSymphonyRequestSignatureRepo { get; }
        OverTimeRequestFinalSignatureRepo OverTimeRequestFinalSignatureRepo { get; }
        FingerPrintRequestSignatureRepo FingerPrintRequestSignatureRepo { get; }
        CombinedVacationsRequestSignatureRepo CombinedVacationsRequestSignatureRepo { get; }
        ChangeDayOffRequestSignatureRepo ChangeDayOffRequestSignatureRepo { get; }
        CompensationDayOfRequestSignatureRepo CompensationDayOfRequestSignatureRepo { get; }
        CompensationDayOfRequestFinalSignatureRepo CompensationDayOfRequestFinalSignatureRepo { get; }
        AirTicketRequestSignatureRepo AirTicketRequestSignatureRepo { get; }
        ResignationRequestSignatureRepo ResignationRequestSignatureRepo { get; }
        PromotionRequestSignaturRepo PromotionRequestSignaturRepo { get; }
        PenaltyRequestSignaturesRepo PenaltyRequestSignaturesRepo { get; }
        DisclaimerRequestSignatureRepo DisclaimerRequestSignatureRepo { get; }
        LoanRequestSignatureRepo LoanRequestSignatureRepo { get; }
        NewHireRequestSignatureRepo NewHireRequestSignatureRepo { get; }
        CasualRequestSignatureRepo CasualRequestSignatureRepo { get; }
        NewEmployeesRequestSignatureRepo NewEmployeesRequestSignatureRepo { get; }
        MasterRequestRepo MasterRequestRepo { get; }
        ConfigParametersRepo ConfigParametersRepo { get; }
        RequestTypeRepo RequestTypeRepo { get; }
        WfCommenRepo WfCommenRepo { get; }
        GeneralTypeRepo GeneralTypeRepo { get; }

        /// <summary>
        /// The acting user, whom the audit rows written on commit carry.
        /// </summary>
        LogData LogData { get; set; }

        /// <summary>
        /// Saves every change at once, with one audit row per changed row.
        /// </summary>
        int Commit();
    }

    /// <summary>
    /// Holds no state besides the context, the repositories and LogData. It does not dispose the
    /// context, so whoever created the context owns its lifetime; in the tests that is
    /// WorkflowDatabase.
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        #region Members

        /// <summary>
        /// Commit reads this context's change tracker. Every repository writes into the same
        /// tracker, so changes made through several repositories are saved by the same Commit.
        /// </summary>
        private readonly WorkflowContext _context;

        #endregion

        #region Constructor

        /// <summary>
        /// Each repository is built once, here, over the very same context instance. The properties
        /// below are get-only, so a repository never changes for the life of this object.
        /// </summary>
        public UnitOfWork(WorkflowContext context)
        {
            _context = context;
            PermissionRequestSignatureRepo = new PermissionRequestSignatureRepo(context);
            OverTimeRequestSignatureRepo = new OverTimeRequestSignatureRepo(context);
            OverTimeSymphonyRequestSignatureRepo = new OverTimeSymphonyRequestSignatureRepo(context);
            OverTimeRequestFinalSignatureRepo = new OverTimeRequestFinalSignatureRepo(context);
            FingerPrintRequestSignatureRepo = new FingerPrintRequestSignatureRepo(context);
            CombinedVacationsRequestSignatureRepo = new CombinedVacationsRequestSignatureRepo(context);
            ChangeDayOffRequestSignatureRepo = new ChangeDayOffRequestSignatureRepo(context);
            CompensationDayOfRequestSignatureRepo = new CompensationDayOfRequestSignatureRepo(context);
            CompensationDayOfRequestFinalSignatureRepo = new CompensationDayOfRequestFinalSignatureRepo(context);
            AirTicketRequestSignatureRepo = new AirTicketRequestSignatureRepo(context);
            ResignationRequestSignatureRepo = new ResignationRequestSignatureRepo(context);
            PromotionRequestSignaturRepo = new PromotionRequestSignaturRepo(context);
            PenaltyRequestSignaturesRepo = new PenaltyRequestSignaturesRepo(context);
            DisclaimerRequestSignatureRepo = new DisclaimerRequestSignatureRepo(context);
            LoanRequestSignatureRepo = new LoanRequestSignatureRepo(context);
            NewHireRequestSignatureRepo = new NewHireRequestSignatureRepo(context);
            CasualRequestSignatureRepo = new CasualRequestSignatureRepo(context);
            NewEmployeesRequestSignatureRepo = new NewEmployeesRequestSignatureRepo(context);
            MasterRequestRepo = new MasterRequestRepo(context);
            ConfigParametersRepo = new ConfigParametersRepo(context);
            RequestTypeRepo = new RequestTypeRepo(context);
            WfCommenRepo = new WfCommenRepo(context);
            GeneralTypeRepo = new GeneralTypeRepo(context);
        }

        #endregion

        #region Repositories

        public PermissionRequestSignatureRepo PermissionRequestSignatureRepo { get; }
        public OverTimeRequestSignatureRepo OverTimeRequestSignatureRepo { get; }
        public OverTimeSymphonyRequestSignatureRepo OverTimeSymphonyRequestSignatureRepo { get; }
        public OverTimeRequestFinalSignatureRepo OverTimeRequestFinalSignatureRepo { get; }
        public FingerPrintRequestSignatureRepo FingerPrintRequestSignatureRepo { get; }
        public CombinedVacationsRequestSignatureRepo CombinedVacationsRequestSignatureRepo { get; }
        public ChangeDayOffRequestSignatureRepo ChangeDayOffRequestSignatureRepo { get; }
        public CompensationDayOfRequestSignatureRepo CompensationDayOfRequestSignatureRepo { get; }
        public CompensationDayOfRequestFinalSignatureRepo CompensationDayOfRequestFinalSignatureRepo { get; }
        public AirTicketRequestSignatureRepo AirTicketRequestSignatureRepo { get; }
        public ResignationRequestSignatureRepo ResignationRequestSignatureRepo { get; }
        public PromotionRequestSignaturRepo PromotionRequestSignaturRepo { get; }
        public PenaltyRequestSignaturesRepo PenaltyRequestSignaturesRepo { get; }
        public DisclaimerRequestSignatureRepo DisclaimerRequestSignatureRepo { get; }
        public LoanRequestSignatureRepo LoanRequestSignatureRepo { get; }
        public NewHireRequestSignatureRepo NewHireRequestSignatureRepo { get; }
        public CasualRequestSignatureRepo CasualRequestSignatureRepo { get; }
        public NewEmployeesRequestSignatureRepo NewEmployeesRequestSignatureRepo { get; }
        public MasterRequestRepo MasterRequestRepo { get; }
        public ConfigParametersRepo ConfigParametersRepo { get; }
        public RequestTypeRepo RequestTypeRepo { get; }
        public WfCommenRepo WfCommenRepo { get; }
        public GeneralTypeRepo GeneralTypeRepo { get; }

        #endregion

        /// <summary>
        /// Commit reads this value only when it runs, so the audit rows carry the user set at
        /// commit time, not the user set when the changes were made. If LogData is null, the audit
        /// rows get a null UserCode.
        /// </summary>
        public LogData LogData { get; set; }

        #region Commit

        /// <summary>
        /// Saves every change in one save, with one audit row per changed row: its table, key,
        /// state, the acting user when LogData is set, and the time.
        /// </summary>
        public int Commit()
        {
            // Only rows about to be written are taken; Unchanged and Detached entries get no audit
            // row. ToList fixes the list before the loop, so the audit rows added below, which are
            // themselves Added, are not in it and get no audit rows of their own.
            var changes = _context.ChangeTracker.Entries()
                                  .Where(e => e.State == EntityState.Added || e.State == EntityState.Modified || e.State == EntityState.Deleted)
                                  .ToList();
            // State is read here, before SaveChanges, because a successful save turns every entry
            // Unchanged and the Added, Modified or Deleted label would be lost.
            foreach (var entry in changes)
            {
                // TableName is the entity's CLR class name, not its database table name. KeyValues
                // joins the current primary key values with commas: step 10 gives "10", and a
                // composite key of 5 and 7 gives "5,7". Date is local time taken from
                // DateTime.Now.
                _context.Add(new WfAuditLog
                {
                    TableName = entry.Metadata.ClrType.Name,
                    KeyValues = string.Join(",", entry.Metadata.FindPrimaryKey().Properties.Select(p => entry.Property(p.Name).CurrentValue)),
                    State = entry.State.ToString(),
                    UserCode = LogData?.UserCode,
                    Date = DateTime.Now
                });
            }
            // A single SaveChanges writes the changes and their audit rows together, and EF Core
            // wraps it in one transaction by default on relational providers, so a failure leaves
            // neither behind. The returned count includes the audit rows: one modified row gives
            // 2.
            return _context.SaveChanges();
        }

        #endregion
    }
}
