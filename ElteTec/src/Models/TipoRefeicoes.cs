using System.Web;

namespace ElteTec.Models
{
    public enum TipoRefeicoes
    {
        /// <summary>
        /// Zero is the default, so an unset value reads as SIGE.
        /// </summary>
        SIGE = 0,
        SIGA = 1, 
        VendaDinheiro = 2,
        /// <summary>The app shows the menus by meal type (SIGA books the meals).</summary>
        EmentasPorTipoRefeicao = 3,
        /// <summary>The app shows the menus by canteen.</summary>
        EmentasPorRefeitorio = 4
    }
}
