using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A dish of the menus (soup, dish, dessert ...), as a schedule names it for its courses, with its allergens.</summary>
    [Table("tblRefeicaoEmenta")]
    public class DORefeicaoEmenta : ComAlergenicos
    {
        public string Titulo { get; set; }
        public string Descricao { get; set; }
    }
}
