using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Models;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An extra field that the installation defines for a table.</summary>
    [Table("tblExtensionProperties")]
    public class DOExtensionProperties : DataObject
    {
        public string Tabela { get; set; }
        public string Nome { get; set; }
        public string Tipo { get; set; }

        /// <summary>The extra fields of the table of a data object type (its [Table] name, else the type's name).</summary>
        public static List<TableExtensions> GetFromType(Type type)
        {
            var table = type.GetCustomAttributes(typeof(TableAttribute), false).Cast<TableAttribute>().Select(t => t.Name).FirstOrDefault() ?? type.Name;
            return App.DB2.Query<DOExtensionProperties>().Where("lower(Tabela) = lower(@Tabela)").Parameters(new { Tabela = table }).OrderBy("ID")
                .ToList().Select(p => new TableExtensions { Nome = p.Nome, Tipo = p.Tipo }).ToList();
        }
    }
}
