namespace QuabeLor.Core.Types
{
    /// <summary>An identity: ID, name and a value of type T (e.g. a card sign-in's number and token).</summary>
    public class NameTypeIdentity<T>
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public T Type { get; set; }
    }
}
