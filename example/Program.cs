#region Using Directives
using AutoMapper;
using BLL.Workflow.AppServices;
using DAL.Workflow;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using SST.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace Workflow.Example
{
    /// <summary>
    /// Runs one job of the change-signatures service on a SQLite file, whose schema the first run
    /// makes:
    ///   DBFILE search TYPE [filters]
    ///   DBFILE delegate TYPE TOUSER BYUSER [filters]
    ///   DBFILE refuse TYPE [filters]
    /// TYPE is a request type's number or name, 0 for every active type. The filters are
    /// turn=N user=N employee=N department=CODE generaltype=N inactive=true country=C lang=ar|en.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3 || (args[1] == "delegate" && args.Length < 5))
            {
                Console.Error.WriteLine("usage: DBFILE search|refuse TYPE [filters] | DBFILE delegate TYPE TOUSER BYUSER [filters]");
                return 2;
            }
            string verb = args[1];
            int requestType = (int)Enum.Parse<RequestType>(args[2], true);
            Dictionary<string, string> filters = args.Skip(verb == "delegate" ? 5 : 3)
                                                     .Select(a => a.Split('=', 2))
                                                     .ToDictionary(a => a[0].ToLowerInvariant(), a => a[1]);
            int? Number(string key) => filters.TryGetValue(key, out string value) ? int.Parse(value) : null;
            string Text(string key) => filters.TryGetValue(key, out string value) ? value : null;

            using var context = new WorkflowContext(new DbContextOptionsBuilder<WorkflowContext>().UseSqlite($"Data Source={args[0]}").Options);
            context.Database.EnsureCreated();
            IMapper mapper = new MapperConfiguration(cfg => { }).CreateMapper();
            var service = new ChangeRequestsSignaturesAppService(new UnitOfWork(context), mapper);
            if (verb == "delegate")
                service.LogData = new LogData { UserCode = int.Parse(args[4]) };
            ApplicationContext.AppConfiguration.CurrentLanguage = Text("lang") == "ar" ? Languages.Arabic : Languages.English;

            try
            {
                List<ChangeRequestsSignaturesDto> rows = service.GetRequestSignatures(requestType, Number("turn"), Number("user"), Number("employee"), Text("department"),
                                                                                      Number("generaltype"), Text("inactive") == "true", Text("country"));
                foreach (ChangeRequestsSignaturesDto row in rows)
                {
                    Console.WriteLine($"{row.RequestSignatureCode} | {row.RequestTypeName} | turn {row.Turn} | pending {row.PendingUserName} ({row.UserName}) | " +
                                      $"employee {row.EmployeeCode} {row.EmployeeName} | {row.DepartmentName} | {row.GeneralTypeName} | track {row.TrackName} | " +
                                      $"maintenance {row.MaintenanceType} | cost centre {row.FinancialPaymentHrRequest?.CostCenterName}");
                }
                Console.WriteLine($"{rows.Count} step(s) found");
                // Each request type keeps its steps in its own table, so the rows of an all-types
                // search are handed on type by type.
                foreach (IGrouping<int, ChangeRequestsSignaturesDto> type in rows.GroupBy(r => r.RequestTypeCode))
                {
                    if (verb == "delegate")
                        Console.WriteLine($"delegated type {type.Key}: {service.SaveRequestSignatures(type.ToList(), type.Key, int.Parse(args[3]), int.Parse(args[4]), DateTime.Now)}");
                    else if (verb == "refuse")
                        Console.WriteLine($"refused type {type.Key}: {service.UpdateRequestsForNotActiveEmpsToBeRefused(type.ToList(), type.Key)}");
                }
                return 0;
            }
            catch (CustomException ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
