namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Base of the DO* data objects: a row of the table named by [Table], with a long key and a soft-delete flag.
    /// A table whose key column is not ID marks its key property [Key] and overrides ID as [NotMapped] to point at it.
    /// </summary>
    public abstract class DataObject
    {
        public virtual long ID { get; set; }

        public bool Deleted { get; set; }
    }
}
