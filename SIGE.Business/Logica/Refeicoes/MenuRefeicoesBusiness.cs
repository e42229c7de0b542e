using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Business.Logica.Refeicoes
{
    /// <summary>A component of a day's menu as the menu booking page shows it (the menuMeals plugin): the component (ID), its
    /// product and image, its kind (Tipo: MenuComponenteTipos), the day, whether the user chose it (Selected), and the user's
    /// booking of that day's menu (its chosen soup, dish, salad and dessert; consumed or not).</summary>
    public class RefeicoesBusiness
    {
        public long ID { get; set; }
        public long ProdutoID { get; set; }
        public int Tipo { get; set; }
        public string Descricao { get; set; }
        public long Imagem { get; set; }
        public DateTime Data { get; set; }
        public bool Selected { get; set; }
        public int Consumida { get; set; }
        public long refSopa { get; set; }
        public long refPrato { get; set; }
        public long refSalada { get; set; }
        public long refSobremesa { get; set; }
        public bool LinhaExtraRefeicoesMultiplas { get; set; }
        public string ColunaClasse { get; set; }
    }

    /// <summary>Booking meals by their menu: each day's menus (the components of the schedules' menus) and the user's choice, one
    /// meal a day, booked until the setting HoraFimMarcacaoMenuMeals of the day before.</summary>
    public static class MenuRefeicoesBusiness
    {
        /// <summary>The booking deadline, as the page says it.</summary>
        public static string GetMensagemEmenta()
        {
            return string.Format("Pode marcar as refeições até às {0} do dia anterior.", App.Parametros.Refeitorio.HoraFimMarcacaoMenuMeals.ToString(@"hh\:mm"));
        }

        static bool DentroDoPrazo(DateTime dia)
        {
            return App.DB2.Now < dia.Date.AddDays(-1) + App.Parametros.Refeitorio.HoraFimMarcacaoMenuMeals;
        }

        static DateTime Dia(string data)
        {
            DateTime dia;
            if (!DateTime.TryParse(data, CultureInfo.InvariantCulture, DateTimeStyles.None, out dia)) dia = App.DB2.Now;
            return dia.Date;
        }

        /// <summary>The menus of the week (Monday to Friday; to Sunday with MenusDisponiveisAoFimDeSemana) of the day, with the user's choices.</summary>
        public static List<RefeicoesBusiness> LoadMenuMeals(long utilizadorID, string targetDate, bool readOnly)
        {
            var segunda = QuabeLor.Core.Utils.DateTimeUtils.FindLowestWeekday(DayOfWeek.Monday, Dia(targetDate));
            var dias = App.Parametros.Refeitorio.MenusDisponiveisAoFimDeSemana ? 7 : 5;
            var lista = new List<RefeicoesBusiness>();
            for (var dia = segunda; dia < segunda.AddDays(dias); dia = dia.AddDays(1))
            {
                var marcada = Marcada(utilizadorID, dia);
                foreach (var agenda in DORefeicaoAgenda.GetRefeicaoAgendas(dia).ToList())
                    foreach (var c in Componentes(agenda.ID))
                    {
                        var produto = c.refProduto.HasValue ? App.DB2.FindByKey<DOProduto>(c.refProduto.Value) : null;
                        var item = new RefeicoesBusiness
                        {
                            ID = c.ID, ProdutoID = c.refProduto.GetValueOrDefault(), Tipo = (int)c.Tipo, Descricao = c.NomeProduto, Data = dia,
                            Imagem = produto == null ? 0 : produto.refImagem.GetValueOrDefault()
                        };
                        if (marcada != null)
                        {
                            item.Consumida = marcada.RefeicoesConsumidas;
                            item.refSopa = marcada.refSopa.GetValueOrDefault();
                            item.refPrato = marcada.refPrato.GetValueOrDefault();
                            item.refSalada = marcada.refSalada.GetValueOrDefault();
                            item.refSobremesa = marcada.refSobremesa.GetValueOrDefault();
                            item.Selected = item.ProdutoID > 0 && new[] { item.refSopa, item.refPrato, item.refSalada, item.refSobremesa }.Contains(item.ProdutoID);
                        }
                        lista.Add(item);
                    }
            }
            return lista;
        }

        static List<DOMenuAgendaComponente> Componentes(long agendaID)
        {
            return App.DB2.Query<DOMenuAgendaComponente>().InnerJoin<DOMenuAgenda>("tblMenuAgenda.ID = tblMenuAgendaComponente.refMenuAgenda")
                .Where("tblMenuAgenda.refRefeicaoAgenda = @Agenda").Parameters(new { Agenda = agendaID })
                .Columns("tblMenuAgendaComponente.*").OrderBy("tblMenuAgendaComponente.Tipo", "tblMenuAgendaComponente.ID").ToList();
        }

        static DORefeicao Marcada(long utilizadorID, DateTime dia)
        {
            return DORefeicao.GetRefeicoes(dia, dia).Where("refUtilizador = @Utilizador and RefeicoesMarcadas > 0").Parameters(new { Utilizador = utilizadorID }).FirstOrDefault();
        }

        /// <summary>Books, for each day of the items, the meal of the menu whose components the user chose (the components chosen,
        /// by kind), or cancels that day's meal when none is chosen; a day past its deadline or a meal consumed is refused.</summary>
        public static Result SaveMeals(long utilizadorID, List<RefeicoesBusiness> lista)
        {
            var utilizador = DOUtilizador.GetById(utilizadorID);
            if (utilizador == null) return Result.Error("Utilizador não encontrado");
            foreach (var dia in (lista ?? new List<RefeicoesBusiness>()).GroupBy(i => i.Data.Date))
            {
                if (!DentroDoPrazo(dia.Key)) return Result.Error(GetMensagemEmenta());
                var escolhidos = dia.Where(i => i.Selected).ToList();
                var marcada = Marcada(utilizadorID, dia.Key);
                if (marcada != null && marcada.RefeicoesConsumidas > 0) return Result.Error("A refeição já foi consumida");
                if (escolhidos.Count == 0)
                {
                    if (marcada != null)
                    {
                        var c = App.DB2.UpdateProperties<DORefeicao>(new { RefeicoesMarcadas = 0 }, marcada.ID);
                        if (!c.Ok) return c;
                    }
                    continue;
                }
                var componente = App.DB2.FindByKey<DOMenuAgendaComponente>(escolhidos[0].ID);
                var menu = componente == null ? null : App.DB2.FindByKey<DOMenuAgenda>(componente.refMenuAgenda);
                var agenda = menu == null ? null : App.DB2.FindByKey<DORefeicaoAgenda>(menu.refRefeicaoAgenda);
                if (agenda == null) return Result.Error("Ementa não encontrada");
                var refeicao = marcada ?? new DORefeicao { refUtilizador = utilizadorID, DataRefeicao = dia.Key };
                refeicao.refProduto = agenda.refProduto;
                refeicao.refPeriodo = agenda.refPeriodo;
                refeicao.refRefeitorio = agenda.refRefeitorio ?? utilizador.refRefeitorio;
                refeicao.RefeicoesMarcadas = 1;
                refeicao.CustoRefeicao = agenda.Preco;
                refeicao.refSopa = Escolhido(escolhidos, MenuComponenteTipos.Sopa);
                refeicao.refPrato = Escolhido(escolhidos, MenuComponenteTipos.Prato);
                refeicao.refSalada = Escolhido(escolhidos, MenuComponenteTipos.Salada);
                refeicao.refSobremesa = Escolhido(escolhidos, MenuComponenteTipos.Sobremesa);
                var r = App.DB2.Save(refeicao);
                if (!r.Ok) return r;
            }
            return Result.NewOk("");
        }

        static long? Escolhido(List<RefeicoesBusiness> escolhidos, MenuComponenteTipos tipo)
        {
            var item = escolhidos.FirstOrDefault(i => i.Tipo == (int)tipo);
            return item == null ? (long?)null : item.ProdutoID;
        }
    }
}
