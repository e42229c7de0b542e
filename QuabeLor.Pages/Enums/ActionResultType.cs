namespace QuabeLor.Pages.Enums
{
    /// <summary>The form of an action's answer, for filters that answer in its place.</summary>
    public enum ActionResultType
    {
        View,
        JsonResult,
        DataSourceResult,
        /// <summary>The refusal's message (a Result as JSON), for forms that show it.</summary>
        ShowMessage
    }
}
