namespace QuabeLor.Core.Types
{
    /// <summary>An ID and a name, as lists and drop-downs show them.</summary>
    public class NamedItem
    {
        public long ID { get; set; }
        public string Name { get; set; }

        public NamedItem()
        {
        }

        public NamedItem(long id, string name)
        {
            ID = id;
            Name = name;
        }
    }
}
