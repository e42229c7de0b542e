using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A canteen the box menus of a setting are picked up at.</summary>
    [Table("tblBoxConfiguracaoRefeitorio")]
    public class DOBoxConfiguracaoRefeitorio : DataObject
    {
        public long refBoxConfiguracao { get; set; }
        public long refRefeitorio { get; set; }
    }
}
