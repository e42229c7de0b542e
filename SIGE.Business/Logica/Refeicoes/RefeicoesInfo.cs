using System;
using System.Collections.Generic;
using QuabeLor.Core.Types;

namespace SIGE.Business.Logica.Refeicoes
{
    /// <summary>A booking asked for: a meal schedule's product on a day, canteen and period, and how many (0 cancels). The users'
    /// portal's pages name it by its first-commit names (data; refAgenda: the same value as AgendaID; refeitorioID, as the confirmation's
    /// view reads it; a request's names are read regardless of case, so each name is here once) and say whether to book
    /// (isMarcar: one, unless a quantity is given) or cancel (isDesmarcar), with the entity of the schedule (EntidadeID), the
    /// names and price shown, the cancelling note and who asks (TipoRequerente: RequerenteTipos).</summary>
    public class RefeicoesInfo
    {
        public DateTime data { get; set; }
        public long AgendaID { get; set; }
        public long refeitorioID { get; set; }
        public long PeriodoID { get; set; }
        public long ProdutoID { get; set; }
        public int Quantidade { get; set; }

        public long refAgenda { get { return AgendaID; } set { AgendaID = value; } }
        public bool isMarcar { get; set; }
        public bool isDesmarcar { get; set; }
        public string periodoName { get; set; }
        public string produtoName { get; set; }
        public decimal preco { get; set; }
        public string NotaDesmarcarRefeicao { get; set; }
        public long EntidadeID { get; set; }
        public int? TipoRequerente { get; set; }

        /// <summary>How many to book: none to cancel, at least one to book, else the quantity given.</summary>
        public int QuantidadePedida
        {
            get { return isDesmarcar ? 0 : isMarcar ? Math.Max(1, Quantidade) : Quantidade; }
        }
    }

    /// <summary>A meal schedule on a day, with the user's bookings of it.</summary>
    public class InfoAgenda
    {
        public long ID { get; set; }
        public decimal Preco { get; set; }
        public NamedItem Produto { get; set; }
        public NamedItem Periodo { get; set; }
        /// <summary>The canteens it is served in, each with whether the user booked it there.</summary>
        public List<NamedItem<long, bool>> Refeitorios { get; set; }
        /// <summary>The canteen the user booked in (0: none).</summary>
        public long RefeitorioMarcadoID { get; set; }
        public int Marcadas { get; set; }
        public int Consumidas { get; set; }
        /// <summary>The day, the entity of the schedule, and the user's bookings of the day in the schedule's period.</summary>
        public DateTime Data { get; set; }
        public long EntidadeID { get; set; }
        public int TotalMarcadasDataPeriodo { get; set; }
    }

    /// <summary>A day's meal schedules and the user's totals.</summary>
    public class AgendasETotais
    {
        public DateTime Data { get; set; }
        public string DataParaExibir { get; set; }
        public List<InfoAgenda> Agendas { get; set; }
        public int Marcadas { get; set; }
        public int Consumidas { get; set; }
    }
}
