namespace QuabeLor.Core.Types
{
    /// <summary>An ID and a name that a list lets the user pick (multi-selection).</summary>
    public class NamedItemSelection : NamedItem
    {
        public bool Selected { get; set; }
    }
}
