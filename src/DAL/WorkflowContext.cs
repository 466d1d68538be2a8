/*
 * Defines the EF Core model of the workflow database. The model covers which entity types the
 * database holds, one seeded setting, and the one-to-one links from a master request to its
 * payment and maintenance rows. Provider and connection come from the options the caller builds;
 * the tests use an in-memory SQLite connection. The schema is built from this model, so a change
 * here changes the tables that EnsureCreated or migrations produce.
 */
#region Using Directives
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
#endregion

namespace DAL.Workflow
{
    /// <summary>
    /// The workflow database. Each table is named after its entity class; the tables that no
    /// navigation reaches are listed here, the rest come in through their navigations.
    /// </summary>
    public class WorkflowContext : DbContext
    {
        #region Constructor

        public WorkflowContext(DbContextOptions<WorkflowContext> options) : base(options)
        {
        }

        #endregion

        #region Model

        /// <summary>
        /// Entity&lt;T&gt;() with no further calls only adds the type to the model. Its key,
        /// columns and relations then come from EF Core conventions.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<PermissionRequestSignature>();
            modelBuilder.Entity<OverTimeRequestSignature>();
            modelBuilder.Entity<OverTimeSymphonyRequestSignature>();
            modelBuilder.Entity<OverTimeRequestFinalSignature>();
            modelBuilder.Entity<FingerPrintRequestSignature>();
            modelBuilder.Entity<VacationRequestSignature>();
            modelBuilder.Entity<WF_ChangeDayoffRequestSignature>();
            modelBuilder.Entity<CompensationRequestForADayOfRestSignature>();
            modelBuilder.Entity<CompensationRequestFinalDayRestSignature>();
            modelBuilder.Entity<WF_AirTicketRequestSignature>();
            modelBuilder.Entity<ResignationRequestSignature>();
            modelBuilder.Entity<PromotionRequestSignature>();
            modelBuilder.Entity<PenaltyRequestSignature>();
            modelBuilder.Entity<DisclaimerRequestSignature>();
            modelBuilder.Entity<LoanRequestSignature>();
            modelBuilder.Entity<WF_NewHireRequestSignature>();
            modelBuilder.Entity<WF_CasualRequestSignature>();
            modelBuilder.Entity<WF_NewEmployeesRequestSignature>();
            modelBuilder.Entity<WfMasterRequestsSignature>();
            modelBuilder.Entity<WfRequestType>();
            modelBuilder.Entity<Department>();
            modelBuilder.Entity<GeneralType>();
            modelBuilder.Entity<WfAuditLog>();
            // Seed row written when the schema is created; HasData requires the key to be set,
            // here Key. The tests expect delegating overtime steps to write the
            // OverTimeRequestSignature table while the value is "1", and the
            // OverTimeSymphonyRequestSignature table once it is "0".
            modelBuilder.Entity<ConfigParameter>().HasData(new ConfigParameter { Key = "WFOvertimeTable", Value = "1" });

            // A financial payment or maintenance row shares its master request's code.
            modelBuilder.Entity<WfMasterRequest>().HasOne(r => r.FinancialPaymentHrRequestNavigations).WithOne().HasForeignKey<FinancialPaymentHrRequest>(f => f.RequestCode);
            // WithOne() with no argument gives the dependent no navigation back to its master
            // request. Because the link is one-to-one, each master request has at most one
            // maintenance row.
            modelBuilder.Entity<WfMasterRequest>().HasOne(r => r.MaintenancesRequestNavigations).WithOne().HasForeignKey<MaintenancesRequest>(m => m.RequestCode);
        }

        #endregion
    }
}
