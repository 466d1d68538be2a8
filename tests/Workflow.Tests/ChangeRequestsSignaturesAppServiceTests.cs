/*
 * Checks ChangeRequestsSignaturesAppService against a small seeded SQLite database. The tests
 * cover searching pending approval steps, moving them to another user, and marking the steps of
 * not-active employees refused. Every test builds its own WorkflowDatabase, so one test's writes
 * never reach another. Expected codes and names come from the seed in WorkflowDatabase. The
 * display language is a static setting: some tests switch it to Arabic, and the WorkflowDatabase
 * constructor resets it to English.
 */
#region Using Directives
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using Models.Workflow;
using Models.Workflow.Resource;
using SST.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
#endregion

namespace Workflow.Tests
{
    public class ChangeRequestsSignaturesAppServiceTests
    {
        /// <summary>
        /// One fixed change time, so the tests can compare the exact value written into ChangeDate.
        /// </summary>
        private static readonly DateTime ChangeDate = new DateTime(2026, 12, 1, 9, 30, 0);

        /// <summary>
        /// Named optional filters over GetRequestSignatures. A null or false filter leaves that
        /// field unfiltered; with no filters, both permission steps 10 and 11 come back, although
        /// their turns and users differ.
        /// </summary>
        private static List<ChangeRequestsSignaturesDto> Search(WorkflowDatabase db, int? type, int? turn = null, int? user = null, int? employee = null,
                                                                string department = null, int? generalType = null, bool notActive = false, string country = null)
        {
            return db.Service.GetRequestSignatures(type, turn, user, employee, department, generalType, notActive, country);
        }

        /// <summary>
        /// Sorted so the assertions do not depend on the order the query returns rows in.
        /// </summary>
        private static long[] Codes(List<ChangeRequestsSignaturesDto> rows)
        {
            return rows.Select(r => r.RequestSignatureCode).OrderBy(c => c).ToArray();
        }

        #region Search

        [Fact]
        public void Search_lists_the_pending_steps_of_one_type_with_names_in_the_current_language()
        {
            using var db = new WorkflowDatabase();

            List<ChangeRequestsSignaturesDto> permission = Search(db, (int)RequestType.Permission);
            // Step 12 belongs to the same request as step 10 but is refused, so it is not listed.
            Assert.Equal(new long[] { 10, 11 }, Codes(permission));
            ChangeRequestsSignaturesDto ali = permission.Single(r => r.RequestSignatureCode == 10);
            // Department names come as "code - name". OldUserCode is 1 here, the user step 10 is
            // waiting on, because nothing has been delegated yet.
            Assert.Equal(("D01 - Sales", "Permission", "Staff", "Ali", "Manager", 1), (ali.DepartmentName, ali.RequestTypeName, ali.GeneralTypeName, ali.EmployeeName, ali.PendingUserName, ali.OldUserCode));

            // Type 30 has no RequestType member, yet its master request step is found, with the
            // track name filled in.
            ChangeRequestsSignaturesDto housing = Assert.Single(Search(db, 30));
            Assert.Equal((20L, "Housing", "D02 - IT", "Managers", "Main track"), (housing.RequestSignatureCode, housing.RequestTypeName, housing.DepartmentName, housing.GeneralTypeName, housing.TrackName));

            // The setting is static, so it stays Arabic until the next WorkflowDatabase
            // constructor resets it; test parallelization is switched off for this reason.
            ApplicationContext.AppConfiguration.CurrentLanguage = Languages.Arabic;
            ali = Search(db, (int)RequestType.Permission).Single(r => r.RequestSignatureCode == 10);
            Assert.Equal(("D01 - المبيعات", "استئذان", "موظفون", "علي", "المدير"), (ali.DepartmentName, ali.RequestTypeName, ali.GeneralTypeName, ali.EmployeeName, ali.PendingUserName));
            Assert.Equal("المسار", Assert.Single(Search(db, 30)).TrackName);
        }

        [Fact]
        public void Search_of_all_types_gathers_every_active_type_and_skips_employee_less_ones_for_not_active_employees()
        {
            using var db = new WorkflowDatabase();

            var all = Search(db, 0).Select(r => (r.RequestTypeCode, r.RequestSignatureCode)).OrderBy(r => r).ToArray();
            // Type 0 and null both mean all types. Step 12 is missing because it is refused, and
            // step 25 because its type 31 is inactive. Overtime step 30 appears once, although it
            // sits in both overtime tables.
            Assert.Equal(new[] { (1, 10L), (1, 11L), (2, 30L), (4, 40L), (21, 24L), (23, 21L), (23, 23L), (30, 20L) }, all);
            Assert.Equal(all, Search(db, null).Select(r => (r.RequestTypeCode, r.RequestSignatureCode)).OrderBy(r => r).ToArray());

            var notActive = Search(db, 0, notActive: true).Select(r => (r.RequestTypeCode, r.RequestSignatureCode)).OrderBy(r => r).ToArray();
            // Only Sara's steps remain, permission 11 and housing 20. Types whose steps carry no
            // employee, such as new hire 40 and the payment and maintenance steps, are skipped
            // here without an error.
            Assert.Equal(new[] { (1, 11L), (30, 20L) }, notActive);

            // Asking for a single such type with notActive set throws instead, with the resource
            // message as the exception text.
            var error = Assert.Throws<CustomException>(() => Search(db, (int)RequestType.NewHire, notActive: true));
            Assert.Equal(WorkflowCommonRes.MsgRequestDoesNotHaveEmployees, error.Message);
        }

        [Fact]
        public void Search_filters_each_narrow_the_steps()
        {
            using var db = new WorkflowDatabase();
            int permission = (int)RequestType.Permission;

            Assert.Equal(new long[] { 11 }, Codes(Search(db, permission, turn: 2)));
            Assert.Equal(new long[] { 10 }, Codes(Search(db, permission, user: 1)));
            Assert.Equal(new long[] { 10 }, Codes(Search(db, permission, employee: 100)));
            Assert.Equal(new long[] { 11 }, Codes(Search(db, permission, department: "D02")));
            Assert.Equal(new long[] { 11 }, Codes(Search(db, permission, generalType: 2)));
            // Only the permission requests carry a country in the seed; EG is Sara's.
            Assert.Equal(new long[] { 11 }, Codes(Search(db, permission, country: "EG")));
        }

        [Fact]
        public void Search_fills_payment_and_maintenance_data_of_master_requests()
        {
            using var db = new WorkflowDatabase();

            List<ChangeRequestsSignaturesDto> payments = Search(db, (int)RequestType.FinancialPaymentHrRequest);
            // Step 21's own payment row gives H-1. Of its two details, the expected cost center is
            // Head office, detail 1's, not detail 2's Branch.
            ChangeRequestsSignaturesDto own = payments.Single(r => r.RequestSignatureCode == 21);
            Assert.Equal(("H-1", "Head office", "Manager", "Main track"), (own.FinancialPaymentHrRequest.HirarchyCode, own.FinancialPaymentHrRequest.CostCenterName, own.PendingUserName, own.TrackName));
            // Step 23 has MainType 1 and a payment row of its own (H-2, Branch), yet the expected
            // data is its parent's H-1 and Head office.
            ChangeRequestsSignaturesDto child = payments.Single(r => r.RequestSignatureCode == 23);
            Assert.Equal(("H-1", "Head office"), (child.FinancialPaymentHrRequest.HirarchyCode, child.FinancialPaymentHrRequest.CostCenterName));

            Assert.Equal("Air conditioning", Assert.Single(Search(db, (int)RequestType.eMaintenance)).MaintenanceType);

            // In Arabic, cost center and maintenance type names switch to their Arabic_Name
            // values.
            ApplicationContext.AppConfiguration.CurrentLanguage = Languages.Arabic;
            own = Search(db, (int)RequestType.FinancialPaymentHrRequest).Single(r => r.RequestSignatureCode == 21);
            Assert.Equal("المكتب الرئيسي", own.FinancialPaymentHrRequest.CostCenterName);
            Assert.Equal("تكييف", Assert.Single(Search(db, (int)RequestType.eMaintenance)).MaintenanceType);
        }

        #endregion

        #region Delegate

        [Fact]
        public void Delegate_moves_the_chosen_steps_to_the_delegated_user_and_audits_the_acting_user()
        {
            using var db = new WorkflowDatabase();
            // The user filter of 1 picks step 10 only, so only that step is delegated, to user 3,
            // with 9 recorded as ChangedBy.
            List<ChangeRequestsSignaturesDto> rows = Search(db, (int)RequestType.Permission, user: 1);
            db.Service.LogData = new LogData { UserCode = 9 };

            Assert.Equal(1, db.Service.SaveRequestSignatures(rows, (int)RequestType.Permission, 3, 9, ChangeDate));

            // Stored clears the tracker first, so this reads what was saved, not the instance the
            // service changed in memory.
            PermissionRequestSignature moved = db.Stored<PermissionRequestSignature>(10L);
            Assert.Equal((3, 1, 9, ChangeDate), (moved.UserCode, moved.OldUserCode, moved.ChangedBy, moved.ChangeDate));
            Assert.Equal(2, db.Stored<PermissionRequestSignature>(11L).UserCode);
            // Exactly one audit row: step 10, modified, carrying the acting user 9 from LogData.
            WfAuditLog audit = Assert.Single(db.Context.Set<WfAuditLog>());
            Assert.Equal(("PermissionRequestSignature", "10", "Modified", 9), (audit.TableName, audit.KeyValues, audit.State, audit.UserCode));
        }

        [Fact]
        public void Delegate_writes_the_table_that_the_type_and_the_overtime_setting_name()
        {
            using var db = new WorkflowDatabase();
            db.Service.LogData = new LogData { UserCode = 9 };

            // A type with no case of its own goes to the master table, and its audit row carries
            // the acting user.
            db.Service.SaveRequestSignatures(Search(db, 30), 30, 3, 9, ChangeDate);
            Assert.Equal(3, db.Stored<WfMasterRequestsSignature>(20).UserCode);
            Assert.Equal(9, Assert.Single(db.Context.Set<WfAuditLog>()).UserCode);

            // With the seeded setting "1", the OverTimeRequestSignature row moves, while the
            // symphony row keeps user 2.
            db.Service.SaveRequestSignatures(Search(db, (int)RequestType.OverTime), (int)RequestType.OverTime, 3, 9, ChangeDate);
            OverTimeRequestSignature overtime = db.Stored<OverTimeRequestSignature>(30L);
            Assert.Equal((3, 1), (overtime.UserCode, overtime.OldUserCode));
            Assert.Equal(2, db.Stored<OverTimeSymphonyRequestSignature>(30L).UserCode);

            // Saved straight through the context, so flipping the setting adds no audit row. The
            // next delegation writes the symphony table, whose OldUserCode becomes its previous
            // user 2.
            db.Context.Find<ConfigParameter>("WFOvertimeTable").Value = "0";
            db.Context.SaveChanges();
            db.Service.SaveRequestSignatures(Search(db, (int)RequestType.OverTime), (int)RequestType.OverTime, 3, 9, ChangeDate);
            OverTimeSymphonyRequestSignature symphony = db.Stored<OverTimeSymphonyRequestSignature>(30L);
            Assert.Equal((3, 2), (symphony.UserCode, symphony.OldUserCode));
        }

        [Fact]
        public void Delegate_of_a_batch_with_an_unknown_step_saves_none_of_it()
        {
            using var db = new WorkflowDatabase();
            // Code 999 matches no permission step.
            var rows = new List<ChangeRequestsSignaturesDto>
            {
                new ChangeRequestsSignaturesDto { RequestSignatureCode = 10, OldUserCode = 1 },
                new ChangeRequestsSignaturesDto { RequestSignatureCode = 999, OldUserCode = 1 }
            };

            // Any exception type is accepted; only the failure itself is pinned.
            Assert.ThrowsAny<Exception>(() => db.Service.SaveRequestSignatures(rows, (int)RequestType.Permission, 3, 9, ChangeDate));

            // Step 10 still has user 1 and no audit row exists, so the valid row of the batch was
            // not saved either.
            Assert.Equal(1, db.Stored<PermissionRequestSignature>(10L).UserCode);
            Assert.Empty(db.Context.Set<WfAuditLog>());
        }

        #endregion

        #region Refuse

        [Fact]
        public void Refuse_marks_the_steps_of_not_active_employees_refused_and_drops_them_from_the_search()
        {
            using var db = new WorkflowDatabase();
            List<ChangeRequestsSignaturesDto> rows = Search(db, (int)RequestType.Permission, notActive: true);
            Assert.Equal(new long[] { 11 }, Codes(rows));

            // One row refused, counted as 1.
            Assert.Equal(1, db.Service.UpdateRequestsForNotActiveEmpsToBeRefused(rows, (int)RequestType.Permission));

            Assert.Equal(SignatureStatus.Refused, db.Stored<PermissionRequestSignature>(11L).Status);
            // Once refused, step 11 drops out of the search just as seeded step 12 does.
            Assert.Equal(new long[] { 10 }, Codes(Search(db, (int)RequestType.Permission)));
        }

        #endregion
    }
}
