using System;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>The table a class reads from and writes to.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class TableAttribute : Attribute
    {
        public string Name { get; private set; }

        public TableAttribute(string name)
        {
            Name = name;
        }
    }

    /// <summary>A property that has no column.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotMappedAttribute : Attribute
    {
    }

    /// <summary>The key column, when it is not named ID (the name, when given, is the column's: the property's own).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
        public KeyAttribute() { }

        public KeyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
