namespace QuabeLor.Pages.Enums
{
    /// <summary>The form of an action's answer, for filters that answer in its place.</summary>
    public enum ActionResultType
    {
        View,
        JsonResult,
        DataSourceResult,
        /// <summary>A grid's read (answered as a DataSourceResult).</summary>
        Read,
        /// <summary>A grid's save (answered as a DataSourceResult).</summary>
        Save,
        /// <summary>The refusal's message (a Result as JSON), for forms that show it.</summary>
        ShowMessage
    }
}
