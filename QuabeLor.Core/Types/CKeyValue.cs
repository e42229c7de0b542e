namespace QuabeLor.Core.Types
{
    /// <summary>A key and its value, as a query projects them (columns "x as [Key]", "y as Value").</summary>
    public class CKeyValue<TKey, TValue>
    {
        public TKey Key { get; set; }
        public TValue Value { get; set; }
    }
}
