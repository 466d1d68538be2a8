namespace Models.Workflow
{
    /// <summary>
    /// The workflow request types; each value is a RequestTypeId of the request types table.
    /// </summary>
    public enum RequestType
    {
        Permission = 1,
        OverTime,
        AirTicket,
        NewHire,
        FingerPrint,
        Resignation,
        Casual,
        Loan,
        Promotion,
        Vacation,
        Penalty,
        NewEmployees,
        Disclaimer,
        ChangeDayOff,
        OvertimeSettlement,
        CompensationDayOfRest,
        CompensationDayOfRestSettlement,
        SimNewHire,
        SimRelocate,
        SimTerminate,
        eMaintenance,
        WorkLocationChange,
        FinancialPaymentHrRequest
    }

    /// <summary>
    /// The languages the application shows its names in.
    /// </summary>
    public enum Languages
    {
        Arabic,
        English
    }

    /// <summary>
    /// The state of one approval step.
    /// </summary>
    public enum SignatureStatus
    {
        Pending,
        Refused
    }

    /// <summary>
    /// The application's settings for the running session.
    /// </summary>
    public static class ApplicationContext
    {
        public static AppConfiguration AppConfiguration { get; } = new AppConfiguration();
    }

    /// <summary>
    /// The settings that pick how names are shown.
    /// </summary>
    public class AppConfiguration
    {
        public Languages CurrentLanguage { get; set; }
    }
}
