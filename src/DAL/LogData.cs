namespace DAL.Workflow
{
    /// <summary>
    /// Who is acting: the audit rows written on commit carry it.
    /// </summary>
    public class LogData
    {
        public int UserCode { get; set; }
    }

    /// <summary>
    /// Something that acts for a user and hands on that user's log data.
    /// </summary>
    public interface ILogData
    {
        LogData LogData { get; set; }
    }
}
