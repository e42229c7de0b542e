using System;
using System.Collections.Generic;

namespace QuabeLor.Core.Models
{
    /// <summary>An extra field defined for a table by the installation (name and type).</summary>
    public class TableExtensions
    {
        public string Nome { get; set; }
        public string Tipo { get; set; }
    }

    /// <summary>Where the host says how to read the extra fields of a type's table.</summary>
    public static class TableExtensionsProvider
    {
        public static Func<Type, List<TableExtensions>> TableExtensionsGetter { get; set; }
    }
}
