namespace QuabeLor.Core.Types
{
    /// <summary>A compact pair of values (JSON "a" and "b").</summary>
    public class CompactPair<T1, T2>
    {
        public CompactPair(T1 a, T2 b)
        {
            this.a = a;
            this.b = b;
        }

        public T1 a { get; private set; }
        public T2 b { get; private set; }
    }

    /// <summary>Two values, e.g. two columns of a query's row (Value1, Value2).</summary>
    public class Pair<T1, T2>
    {
        public T1 Value1 { get; set; }
        public T2 Value2 { get; set; }
    }
}
