namespace QuabeLor.Core.Types
{
    /// <summary>Two values, as a query projects them (columns "x as Value1", "y as Value2").</summary>
    public class CTuple<T1, T2>
    {
        public T1 Value1 { get; set; }
        public T2 Value2 { get; set; }
    }
}
