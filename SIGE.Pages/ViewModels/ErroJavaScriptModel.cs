namespace SIGE.Pages.ViewModels
{
    /// <summary>An error of a page's script, as the page reports it (window.onerror): message, script, line, column, stack.</summary>
    public class ErroJavaScriptModel
    {
        public string Message { get; set; }
        public string Url { get; set; }
        public int Line { get; set; }
        public int Column { get; set; }
        public string Stack { get; set; }
        public string Page { get; set; }
    }
}
