/*
 * Builds, for each test, a private workflow database in SQLite memory and the app service over it.
 * The same connection stays open from the constructor to Dispose, because an in-memory SQLite
 * database lives only as long as its connection is open. The constructor opens the connection,
 * creates the schema from WorkflowContext's model, seeds rows, and builds the service over a
 * UnitOfWork on the same context. The service gets an AutoMapper mapper with no maps registered.
 * The assembly attribute runs tests one at a time, because the display language they switch is one
 * static setting shared by all of them.
 */
#region Using Directives
using AutoMapper;
using BLL.Workflow.AppServices;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.Employees_;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using System;
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
#endregion

namespace Workflow.Tests
{
    /// <summary>
    /// An in-memory SQLite workflow database with a few steps of each kind, and the service over
    /// it as the program joins them. Users: 1 Manager, 2 HR, 3 Deputy. Employees: 100 Ali
    /// (active, D01, Staff, SA), 101 Sara (not active, D02, Managers, EG).
    /// Steps: Permission 10 (user 1, turn 1, Ali), 11 (user 2, turn 2, Sara), 12 (refused);
    /// OverTime 30 in both overtime tables (users 1 and 2); NewHire 40; master Housing (type 30)
    /// 20 for Sara; financial payment 21, and 23 whose MainType takes its parent's payment data;
    /// eMaintenance 24; inactive type 31, step 25.
    /// </summary>
    public sealed class WorkflowDatabase : IDisposable
    {
        /// <summary>
        /// Handing UseSqlite this open connection, rather than a connection string, makes the
        /// context use it as it is. The database therefore survives between operations and is
        /// dropped when the connection is disposed.
        /// </summary>
        private readonly SqliteConnection _connection = new SqliteConnection("Data Source=:memory:");

        /// <summary>
        /// The same instance the service's UnitOfWork tracks, so tests can read it, change
        /// settings, or check audit rows directly.
        /// </summary>
        public WorkflowContext Context { get; }
        public ChangeRequestsSignaturesAppService Service { get; }

        public WorkflowDatabase()
        {
            // Opened before EnsureCreated so the tables are made in the database this connection
            // holds.
            _connection.Open();
            Context = new WorkflowContext(new DbContextOptionsBuilder<WorkflowContext>().UseSqlite(_connection).Options);
            // Creates every table of the model and writes the HasData row, WFOvertimeTable "1",
            // which the overtime test later flips.
            Context.Database.EnsureCreated();
            Seed();
            // No profiles or maps are registered in this configuration.
            IMapper mapper = new MapperConfiguration(cfg => { }).CreateMapper();
            Service = new ChangeRequestsSignaturesAppService(new UnitOfWork(Context), mapper);
            // Reset on every construction because a previous test may have left it Arabic.
            ApplicationContext.AppConfiguration.CurrentLanguage = Languages.English;
        }

        /// <summary>
        /// The row as it is stored now, not as the context tracks it.
        /// </summary>
        public T Stored<T>(object key) where T : class
        {
            // Detaches every tracked instance so Find has to query the database. Unsaved changes
            // tracked at that moment are discarded as well.
            Context.ChangeTracker.Clear();
            return Context.Find<T>(key);
        }

        private void Seed()
        {
            // One creation time shared by every seeded request.
            var created = new DateTime(2026, 11, 1);
            // Lookup rows the search turns into display names. Type 31 is the only inactive type,
            // and type 30 has no RequestType member.
            Context.AddRange(
                new WfRequestType { RequestTypeId = 1, RequestTypeName = "استئذان", RequestTypeNameEn = "Permission", IsActive = true },
                new WfRequestType { RequestTypeId = 2, RequestTypeName = "عمل إضافي", RequestTypeNameEn = "Overtime", IsActive = true },
                new WfRequestType { RequestTypeId = 4, RequestTypeName = "تعيين", RequestTypeNameEn = "New hire", IsActive = true },
                new WfRequestType { RequestTypeId = 21, RequestTypeName = "صيانة", RequestTypeNameEn = "Maintenance", IsActive = true },
                new WfRequestType { RequestTypeId = 23, RequestTypeName = "دفعة", RequestTypeNameEn = "Payment", IsActive = true },
                new WfRequestType { RequestTypeId = 30, RequestTypeName = "سكن", RequestTypeNameEn = "Housing", IsActive = true },
                new WfRequestType { RequestTypeId = 31, RequestTypeName = "قديم", RequestTypeNameEn = "Old", IsActive = false },
                new Department { DepartmentCode = "D01", Name = "Sales", ArabicName = "المبيعات" },
                new Department { DepartmentCode = "D02", Name = "IT", ArabicName = "تقنية" },
                new GeneralType { GeneralTypeCode = 1, Name = "Staff", Arabic_Name = "موظفون" },
                new GeneralType { GeneralTypeCode = 2, Name = "Managers", Arabic_Name = "مدراء" },
                new CostCenter { CostCenterCode = 1, Name = "Head office", Arabic_Name = "المكتب الرئيسي" },
                new CostCenter { CostCenterCode = 2, Name = "Branch", Arabic_Name = "الفرع" },
                new WfMaintenanceType { WFMaintenanceTypeCode = 1, Name = "Air conditioning", Arabic_Name = "تكييف" });

            // Users 1 and 2 are kept in variables because steps link to them through navigations.
            // User 3 is only a delegation target, so it is added directly.
            var manager = new WfUser { UserCode = 1, UserName = "mgr", Name = "Manager", Arabic_Name = "المدير" };
            var hr = new WfUser { UserCode = 2, UserName = "hr", Name = "HR", Arabic_Name = "الموارد" };
            Context.Add(new WfUser { UserCode = 3, UserName = "deputy", Name = "Deputy", Arabic_Name = "النائب" });
            var ali = new Employee { EmployeeCode = 100, Name = "Ali", ArabicName = "علي", DepartmentCode = "D01", GeneralTypeCode = 1, IsActive = true };
            // Sara is the only not-active employee, so only her steps take part in the notActive
            // search and the refusal test.
            var sara = new Employee { EmployeeCode = 101, Name = "Sara", ArabicName = "سارة", DepartmentCode = "D02", GeneralTypeCode = 2, IsActive = false };
            var track = new WfTrack { TrackCode = 1, TrackName = "المسار", TrackNameEn = "Main track" };

            // Ali's request is shared by steps 10 and 12. Country is set only on these two
            // permission requests.
            var aliPermission = new PermissionRequest { RequestCode = 1, EmployeeCodeNavigation = ali, CreationDate = created, Country = "SA" };
            var saraPermission = new PermissionRequest { RequestCode = 2, EmployeeCodeNavigation = sara, CreationDate = created, Country = "EG" };
            Context.AddRange(
                new PermissionRequestSignature { RequestSignatureCode = 10, RequestCodeNavigation = aliPermission, UserCodeNavigation = manager, Turn = 1 },
                new PermissionRequestSignature { RequestSignatureCode = 11, RequestCodeNavigation = saraPermission, UserCodeNavigation = hr, Turn = 2 },
                new PermissionRequestSignature { RequestSignatureCode = 12, RequestCodeNavigation = aliPermission, UserCodeNavigation = manager, Turn = 1, Status = SignatureStatus.Refused });

            // One overtime request backs a step with code 30 in both overtime tables, so the
            // setting alone decides which row a delegation changes.
            var overtime = new OverTimeRequest { RequestCode = 1, EmployeeCodeNavigation = ali, CreationDate = created };
            Context.AddRange(
                new OverTimeRequestSignature { RequestSignatureCode = 30, RequestCodeNavigation = overtime, UserCodeNavigation = manager, Turn = 1 },
                new OverTimeSymphonyRequestSignature { RequestSignatureCode = 30, RequestCodeNavigation = overtime, UserCodeNavigation = hr, Turn = 1 },
                new WF_NewHireRequestSignature { RequestSignatureCode = 40, RequestCodeNavigation = new NewHireRequest { RequestCode = 1, CreationDate = created }, UserCodeNavigation = manager, Turn = 1 });

            // Payment master request with MainType 0 and two details. The search is expected to
            // show detail 1's cost center.
            var payment = new WfMasterRequest
            {
                RequestCode = 2, RequestTypeCode = 23, MainType = 0, TrackCodeNavigation = track, CreationDate = created,
                FinancialPaymentHrRequestNavigations = new FinancialPaymentHrRequest
                {
                    HirarchyCode = "H-1",
                    FinancialPaymentHrRequestDetails = new List<FinancialPaymentHrRequestDetail>
                    {
                        new FinancialPaymentHrRequestDetail { DetailCode = 1, CostCenterCode = 1 },
                        new FinancialPaymentHrRequestDetail { DetailCode = 2, CostCenterCode = 2 }
                    }
                }
            };
            // Child of the payment above, with MainType 1. Its own H-2 row exists only to show
            // that the search takes the parent's data instead.
            var childPayment = new WfMasterRequest
            {
                RequestCode = 3, RequestTypeCode = 23, MainType = 1, ParentRequestNavigation = payment, TrackCodeNavigation = track, CreationDate = created,
                FinancialPaymentHrRequestNavigations = new FinancialPaymentHrRequest
                {
                    HirarchyCode = "H-2",
                    FinancialPaymentHrRequestDetails = new List<FinancialPaymentHrRequestDetail> { new FinancialPaymentHrRequestDetail { DetailCode = 3, CostCenterCode = 2 } }
                }
            };
            // Housing request of type 30 for Sara, so step 20 is found both by the all-types
            // search and by the notActive search.
            var housing = new WfMasterRequest { RequestCode = 1, RequestTypeCode = 30, EmployeeCodeNavigation = sara, TrackCodeNavigation = track, CreationDate = created };
            var maintenance = new WfMasterRequest
            {
                RequestCode = 4, RequestTypeCode = 21, TrackCodeNavigation = track, CreationDate = created,
                MaintenancesRequestNavigations = new MaintenancesRequest { WFMaintenanceTypeCode = 1 }
            };
            // Its type, 31, is inactive, so step 25 never appears in the searches.
            var old = new WfMasterRequest { RequestCode = 5, RequestTypeCode = 31, EmployeeCodeNavigation = ali, CreationDate = created };
            Context.AddRange(
                new WfMasterRequestsSignature { MasterRequestSignatureCode = 20, MasterRequestCodeNavigation = housing, UserCodeNavigation = manager, Turn = 1 },
                new WfMasterRequestsSignature { MasterRequestSignatureCode = 21, MasterRequestCodeNavigation = payment, UserCodeNavigation = manager, Turn = 1 },
                new WfMasterRequestsSignature { MasterRequestSignatureCode = 23, MasterRequestCodeNavigation = childPayment, UserCodeNavigation = hr, Turn = 1 },
                new WfMasterRequestsSignature { MasterRequestSignatureCode = 24, MasterRequestCodeNavigation = maintenance, UserCodeNavigation = hr, Turn = 1 },
                new WfMasterRequestsSignature { MasterRequestSignatureCode = 25, MasterRequestCodeNavigation = old, UserCodeNavigation = hr, Turn = 1 });
            // One SaveChanges inserts the whole graph, and EF Core fills each foreign key from the
            // navigation objects. Seeding goes straight through the context, not Commit, so it
            // writes no audit rows; the audit tests count only the service's rows.
            Context.SaveChanges();
            // Cleared so every test starts with nothing tracked; the service's queries and the
            // Stored reads then come from the database.
            Context.ChangeTracker.Clear();
        }

        /// <summary>
        /// The context is disposed before the connection it uses; disposing the connection then
        /// drops the in-memory database.
        /// </summary>
        public void Dispose()
        {
            Context.Dispose();
            _connection.Dispose();
        }
    }
}
