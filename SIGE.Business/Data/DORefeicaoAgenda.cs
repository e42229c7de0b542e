using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A meal schedule: a product (meal) served in a canteen and period between two dates, at a price, under a rule; its menu is the components of its menus (tblMenuAgenda).</summary>
    [Table("tblRefeicaoAgenda")]
    public class DORefeicaoAgenda : DataObject
    {
        public long refProduto { get; set; }
        public long? refRefeitorio { get; set; }
        public long? refPeriodo { get; set; }
        public long? refRefeicaoRegra { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public decimal Preco { get; set; }

        List<string> Componentes(MenuComponenteTipos tipo)
        {
            return App.DB2.Query<DOMenuAgendaComponente>()
                .InnerJoin<DOMenuAgenda>("tblMenuAgenda.ID = tblMenuAgendaComponente.refMenuAgenda")
                .Where("tblMenuAgenda.refRefeicaoAgenda = @Agenda and tblMenuAgendaComponente.Tipo = @Tipo")
                .Parameters(new { Agenda = ID, Tipo = (int)tipo })
                .OrderBy("tblMenuAgendaComponente.ID").ToList().Select(c => c.NomeProduto).ToList();
        }

        /// <summary>The first dish of the menu ("" when none).</summary>
        public string GetPrato1()
        {
            return Componentes(MenuComponenteTipos.Prato).FirstOrDefault() ?? "";
        }

        /// <summary>The second dish of the menu ("" when none).</summary>
        public string GetPrato2()
        {
            return Componentes(MenuComponenteTipos.Prato).Skip(1).FirstOrDefault() ?? "";
        }

        public string GetSopa()
        {
            return string.Join(" | ", Componentes(MenuComponenteTipos.Sopa));
        }

        public string GetSobremesa()
        {
            return string.Join(" | ", Componentes(MenuComponenteTipos.Sobremesa));
        }

        public string GetOutros()
        {
            return string.Join(" | ", Componentes(MenuComponenteTipos.Outro));
        }

        public DOProduto Produto { get { return App.DB2.FindByKey<DOProduto>(refProduto); } }
        public DOProdPeriodo Periodo { get { return App.DB2.FindByKey<DOProdPeriodo>(refPeriodo); } }

        /// <summary>The agendas of the day.</summary>
        public static BaseQuery<DORefeicaoAgenda> GetRefeicaoAgendas(DateTime dia)
        {
            return App.DB2.Query<DORefeicaoAgenda>().Where("cast(Inicio as date) <= @Dia and cast(Fim as date) >= @Dia")
                .Parameters(new { Dia = dia.Date }).OrderBy("refPeriodo", "ID");
        }

        /// <summary>The canteens it serves: its own and those of tblRefeicaoAgendaRefeitorio.</summary>
        public List<long> GetRefeitorios()
        {
            var ids = App.DB2.FindByReference<DORefeicaoAgendaRefeitorio>("refRefeicaoAgenda", ID).ToList().Select(r => r.refRefeitorio).ToList();
            if (refRefeitorio.HasValue) ids.Insert(0, refRefeitorio.Value);
            return ids.Distinct().ToList();
        }

        /// <summary>The agendas of the day at the canteen and in the period (when given), with their product (tblProduto) and
        /// the first dish of their menu (prato1.Titulo, when there is one).</summary>
        public static BaseQuery<DORefeicaoAgenda> GetRefeicaoAgendas(long? refeitorioID, long? periodoID, DateTime dia)
        {
            var prato1 = App.DB2.Query<DOMenuAgendaComponente>().InnerJoin<DOMenuAgenda>("tblMenuAgenda.ID = tblMenuAgendaComponente.refMenuAgenda")
                .Where("tblMenuAgendaComponente.Tipo = @Prato").Parameters(new { Prato = (int)MenuComponenteTipos.Prato })
                .Columns("distinct on (tblMenuAgenda.refRefeicaoAgenda) tblMenuAgenda.refRefeicaoAgenda", "tblMenuAgendaComponente.NomeProduto as Titulo")
                .OrderBy("tblMenuAgenda.refRefeicaoAgenda", "tblMenuAgendaComponente.ID");
            var query = GetRefeicaoAgendas(dia).InnerJoin<DOProduto>("tblProduto.ProdutoID = tblRefeicaoAgenda.refProduto")
                .LeftJoin<DOMenuAgendaComponente>(prato1, "prato1", "prato1.refRefeicaoAgenda = tblRefeicaoAgenda.ID");
            if (refeitorioID > 0)
                query.Where("(tblRefeicaoAgenda.refRefeitorio = @Refeitorio or tblRefeicaoAgenda.ID in " +
                            "(select refRefeicaoAgenda from tblRefeicaoAgendaRefeitorio where deleted = false and refRefeitorio = @Refeitorio))")
                     .Parameters(new { Refeitorio = refeitorioID });
            if (periodoID > 0) query.Where("tblRefeicaoAgenda.refPeriodo = @Periodo").Parameters(new { Periodo = periodoID });
            return query;
        }

        /// <summary>The meals of the day at the canteen and in the period that the user may buy (those on sale, when
        /// <paramref name="soAVenda"/>): the agenda (ID), its dish or product (Name) and the price for the user's fee band (Type;
        /// else the product's base price).</summary>
        public static List<NameTypeIdentity<decimal>> GetRefeicaoAgendasByUtilizador(DateTime dia, long refeitorioID, long periodoID, long utilizadorID, bool soAVenda)
        {
            var matricula = DOUtilizador.GetById(utilizadorID)?.UtilizadorAnoLetivo;
            var query = GetRefeicaoAgendas(refeitorioID, periodoID, dia)
                .Columns("tblRefeicaoAgenda.ID as ID", "coalesce(prato1.Titulo, tblProduto.Descricao) as Name",
                         "coalesce((select Preco from tblProdutoEscalao e where e.deleted = false and e.refProduto = tblProduto.ProdutoID and e.refEscalao = @Escalao limit 1), " +
                         "tblProduto.PrecoBase) as Type")
                .Parameters(new { Escalao = matricula == null ? 0 : matricula.refEscalao.GetValueOrDefault() });
            if (soAVenda) query.Where("tblProduto.PodeVender = true");
            return query.ToList<NameTypeIdentity<decimal>>();
        }

        /// <summary>Today's agenda of the period: each product (Name) with the meals booked of it (Quantity).</summary>
        public static List<NameQuantity> GetMarcacoesDoDia(long periodoID)
        {
            return App.DB2.Query<DORefeicaoAgenda>().InnerJoin<DOProduto>("tblProduto.ProdutoID = tblRefeicaoAgenda.refProduto")
                .Columns("tblProduto.Descricao as Name",
                         "(select coalesce(sum(RefeicoesMarcadas), 0) from tblRefeicao where deleted = false and refProduto = tblRefeicaoAgenda.refProduto " +
                         "and refPeriodo = tblRefeicaoAgenda.refPeriodo and cast(DataRefeicao as date) = current_date) as Quantity")
                .Where("tblRefeicaoAgenda.refPeriodo = @Periodo and current_date between cast(tblRefeicaoAgenda.Inicio as date) and cast(tblRefeicaoAgenda.Fim as date)")
                .Parameters(new { Periodo = periodoID }).OrderBy("tblProduto.Descricao").ToList<NameQuantity>();
        }
    }
}
