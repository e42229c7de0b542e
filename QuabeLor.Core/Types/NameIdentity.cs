namespace QuabeLor.Core.Types
{
    /// <summary>An ID and its name, as the pages' lists (search modes, filters) have them.</summary>
    public class NameIdentity : NamedItem
    {
    }
}
