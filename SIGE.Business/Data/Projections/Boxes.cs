using System;
using System.Collections.Generic;

namespace SIGE.Business.Data.Projections
{
    /// <summary>A box menu of the day on offer: the box, how many are left, the meal (its schedule and dishes), when and where it
    /// is picked up, its price for the user and its allergens.</summary>
    public class BoxList
    {
        public long BoxID { get; set; }
        public long refPeriodo { get; set; }
        public int Quantidade { get; set; }
        public long refProduto { get; set; }
        public DateTime? HoraInicioLevantamento { get; set; }
        public DateTime? HoraFimLevantamento { get; set; }
        public string NomeAgenda { get; set; }
        public DateTime? Data { get; set; }
        public long? refBoxLevantamentoConfiguracao { get; set; }
        public long? refRefeitorio { get; set; }
        public long RefeicaoAgendaID { get; set; }
        public decimal? CustoBox { get; set; }
        public int TipoPreco { get; set; }
        public long refPosto { get; set; }
        public long ConfigRefeitorioID { get; set; }
        public string Refeitorio { get; set; }
        public decimal? preco { get; set; }
        public List<AlergenicosList> Alergenicos { get; set; }
        public string Prato1 { get; set; }
        public string Prato2 { get; set; }
        public string Prato3 { get; set; }
        public string Prato4 { get; set; }
        public string Prato5 { get; set; }
    }

    /// <summary>The box menus' list view's model, whose rows are BoxList's: no member is a date, so its template reads the
    /// pick-up hours as the answer's "/Date(ms)/" text.</summary>
    public class BoxReservas
    {
    }

    /// <summary>An allergen of a box menu as its list shows it (its kind's name).</summary>
    public class AlergenicosList
    {
        public string Descricao { get; set; }
        public string Categoria { get; set; }
        public string Valor { get; set; }
    }

    /// <summary>A user's reservation of the day's box menus still to pick up.</summary>
    public class reservas
    {
        public long BoxReservaID { get; set; }
        public string NomeAgenda { get; set; }
        public int Quantidade { get; set; }
        public decimal preco { get; set; }
    }
}
