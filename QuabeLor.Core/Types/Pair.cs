namespace QuabeLor.Core.Types
{
    /// <summary>A compact pair of values (JSON "a" and "b").</summary>
    public class z<T1, T2>
    {
        public z(T1 a, T2 b)
        {
            this.a = a;
            this.b = b;
        }

        public T1 a { get; private set; }
        public T2 b { get; private set; }
    }
}
