namespace QuabeLor.Core.Types
{
    /// <summary>An ID and a name with a value of its own (e.g. an account and its kind).</summary>
    public class NamedItem<TID, TValue>
    {
        public TID ID { get; set; }
        public string Name { get; set; }
        public TValue Value { get; set; }

        public NamedItem()
        {
        }

        public NamedItem(TID id, string name, TValue value)
        {
            ID = id;
            Name = name;
            Value = value;
        }
    }
}
