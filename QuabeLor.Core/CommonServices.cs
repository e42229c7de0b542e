namespace QuabeLor.Core
{
    /// <summary>The database the reports read (its connection string).</summary>
    public interface IReportDB
    {
        string ConnectionString { get; }
    }

    /// <summary>Services that the host sets at start-up for the shared libraries.</summary>
    public static class CommonServices
    {
        public static IReportDB InstanceReportDB { get; set; }
        /// <summary>Whether the host checks the operators' permissions (the web sites do).</summary>
        public static bool CheckPermission { get; set; }
    }
}
