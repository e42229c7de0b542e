using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Refeicoes
{
    /// <summary>A day's meal periods and, in each, the schedules and the user's bookings.</summary>
    public class PeriodosETotais
    {
        public DateTime Data { get; set; }
        public string DataParaExibir { get; set; }
        public List<InfoPeriodo> Periodos { get; set; }
    }

    /// <summary>A period on a day: the period (its start as Value), whether a schedule serves it that day, the schedules, the user's
    /// bookings and whether the user may still book it.</summary>
    public class InfoPeriodo
    {
        public NamedItem<long, DateTime> Periodo { get; set; }
        public bool AgendaActiva { get; set; }
        public List<InfoAgenda> Agendas { get; set; }
        public int Marcadas { get; set; }
        public int Consumidas { get; set; }
        public Result PodeComprar { get; set; }
    }

    /// <summary>A schedule's menu: its soup, dishes, dessert and others ("" when none).</summary>
    public class MenuAgenda
    {
        public long ID { get; set; }
        public string Produto { get; set; }
        public string Sopa { get; set; }
        public string Prato1 { get; set; }
        public string Prato2 { get; set; }
        public string Sobremesa { get; set; }
        public string Outros { get; set; }
    }

    /// <summary>The user's meal schedules and bookings of the days, as the users' portal lists them to book.</summary>
    public class ListaParaMarcacao
    {
        /// <summary>Each day from inicio to fim with the schedules of the period (when given) and canteen (when given, not 0) and the
        /// user's bookings; a day without schedules has none (null).</summary>
        public List<AgendasETotais> GetByUtilizadorDatas(DOUtilizador utilizador, DateTime inicio, DateTime fim, DOProdPeriodo periodo = null, long? refeitorioID = null)
        {
            var entidade = App.ConnectionList.First().ID;
            var dias = RefeicoesHelper.EntreDatas(inicio, fim, utilizador.ID, refeitorioID > 0 ? refeitorioID : null, 0);
            foreach (var dia in dias)
            {
                if (periodo != null) dia.Agendas = dia.Agendas.Where(a => a.Periodo.ID == periodo.ID).ToList();
                dia.Agendas.ForEach(a => a.EntidadeID = entidade);
                dia.Marcadas = dia.Agendas.Sum(a => a.Marcadas);
                dia.Consumidas = dia.Agendas.Sum(a => a.Consumidas);
                if (dia.Agendas.Count == 0) dia.Agendas = null;
            }
            return dias;
        }

        /// <summary>Each day from inicio to fim with the periods that have a schedule in those days: that day's schedules, the user's
        /// bookings, and whether it may still be booked (a day to come, or today before the period ends; not a holiday).</summary>
        public List<PeriodosETotais> GetByUtilizadorDatasAndByPeriodo(DOUtilizador utilizador, DateTime inicio, DateTime fim)
        {
            var dias = RefeicoesHelper.EntreDatas(inicio, fim, utilizador.ID, null, 0);
            var periodos = dias.SelectMany(d => d.Agendas).Select(a => a.Periodo.ID).Distinct()
                .Select(id => App.DB2.FindByKey<DOProdPeriodo>(id)).Where(p => p != null).ToList();
            var agora = App.DB2.Now;
            return dias.Select(d => new PeriodosETotais
            {
                Data = d.Data,
                DataParaExibir = d.DataParaExibir,
                Periodos = periodos.Select(p =>
                {
                    var agendas = d.Agendas.Where(a => a.Periodo.ID == p.ID).ToList();
                    return new InfoPeriodo
                    {
                        Periodo = new NamedItem<long, DateTime>(p.ID, p.Nome, d.Data.Date + p.HoraInicio.GetValueOrDefault()),
                        AgendaActiva = agendas.Count > 0,
                        Agendas = agendas,
                        Marcadas = agendas.Sum(a => a.Marcadas),
                        Consumidas = agendas.Sum(a => a.Consumidas),
                        PodeComprar = PodeComprar(d.Data, p, agora)
                    };
                }).ToList()
            }).ToList();
        }

        static Result PodeComprar(DateTime dia, DOProdPeriodo periodo, DateTime agora)
        {
            if (dia.Date < agora.Date || (dia.Date == agora.Date && periodo.HoraFim.HasValue && agora.TimeOfDay > periodo.HoraFim.Value))
                return Result.Error("Fora de prazo");
            if (DOFeriado.EmFeriado(dia))
                return Result.Error("Feriado");
            return Result.NewOk();
        }

        /// <summary>The menu of the schedule; null when there is none.</summary>
        public MenuAgenda GetMenu(long refeicaoAgendaID)
        {
            var agenda = App.DB2.FindByKey<DORefeicaoAgenda>(refeicaoAgendaID);
            if (agenda == null) return null;
            var produto = agenda.Produto;
            return new MenuAgenda
            {
                ID = agenda.ID, Produto = produto == null ? "" : produto.Descricao, Sopa = agenda.GetSopa(), Prato1 = agenda.GetPrato1(),
                Prato2 = agenda.GetPrato2(), Sobremesa = agenda.GetSobremesa(), Outros = agenda.GetOutros()
            };
        }
    }
}
