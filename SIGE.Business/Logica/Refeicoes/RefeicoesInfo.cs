using System;
using System.Collections.Generic;
using QuabeLor.Core.Types;

namespace SIGE.Business.Logica.Refeicoes
{
    /// <summary>A booking asked for: a meal schedule's product on a day, canteen and period, and how many (0 cancels).</summary>
    public class RefeicoesInfo
    {
        public DateTime Data { get; set; }
        public long AgendaID { get; set; }
        public long RefeitorioID { get; set; }
        public long PeriodoID { get; set; }
        public long ProdutoID { get; set; }
        public int Quantidade { get; set; }
    }

    /// <summary>A meal schedule on a day, with the user's bookings of it.</summary>
    public class InfoAgenda
    {
        public long ID { get; set; }
        public decimal Preco { get; set; }
        public NamedItem Produto { get; set; }
        public NamedItem Periodo { get; set; }
        public List<NamedItem> Refeitorios { get; set; }
        /// <summary>The canteen the user booked in (0: none).</summary>
        public long RefeitorioMarcadoID { get; set; }
        public int Marcadas { get; set; }
        public int Consumidas { get; set; }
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
