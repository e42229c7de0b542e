namespace QuabeLor.Pages.Enums
{
    /// <summary>The form of an action's answer, for filters that answer in its place.</summary>
    public enum ActionResultType
    {
        View,
        JsonResult,
        DataSourceResult
    }
}
