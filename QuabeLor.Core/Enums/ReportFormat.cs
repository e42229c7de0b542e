namespace QuabeLor.Core.Enums
{
    /// <summary>The format a report is rendered to.</summary>
    public enum ReportFormat
    {
        PDF
    }
}
