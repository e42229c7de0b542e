using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A component (dish, soup, dessert, other) of a menu on a schedule.</summary>
    [Table("tblMenuAgendaComponente")]
    public class DOMenuAgendaComponente : DataObject
    {
        public long refMenuAgenda { get; set; }
        public MenuComponenteTipos Tipo { get; set; }
        public string NomeProduto { get; set; }
        /// <summary>The component's product (its allergens, image) and the component's name (soup, dish ...).</summary>
        public long? refProduto { get; set; }
        public string NomeComponente { get; set; }
    }
}
