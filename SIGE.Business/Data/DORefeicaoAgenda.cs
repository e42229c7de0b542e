using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;

namespace SIGE.Business.Data
{
    /// <summary>A product served in a meal period on the days from Inicio to Fim: what the users can book (tblRefeicao).</summary>
    [Table("tblRefeicaoAgenda")]
    public class DORefeicaoAgenda : DataObject
    {
        public long refProduto { get; set; }
        public long refPeriodo { get; set; }
        public DateTime Inicio { get; set; }
        public DateTime Fim { get; set; }

        public DOProduto Produto { get { return App.DB2.FindByKey<DOProduto>(refProduto); } }
        public DOProdPeriodo Periodo { get { return App.DB2.FindByKey<DOProdPeriodo>(refPeriodo); } }

        /// <summary>The agendas of the day.</summary>
        public static BaseQuery<DORefeicaoAgenda> GetRefeicaoAgendas(DateTime dia)
        {
            return App.DB2.Query<DORefeicaoAgenda>().Where("cast(Inicio as date) <= @Dia and cast(Fim as date) >= @Dia")
                .Parameters(new { Dia = dia.Date }).OrderBy("refPeriodo", "ID");
        }

        /// <summary>Today's agenda of the period: each product (Name) with the meals booked of it (Quantity).</summary>
        public static List<NameQuantity> GetMarcacoesDoDia(long periodoID)
        {
            return App.DB2.Query<DORefeicaoAgenda>().InnerJoin<DOProduto>("tblProduto.ID = tblRefeicaoAgenda.refProduto")
                .Columns("tblProduto.Descricao as Name",
                         "(select coalesce(sum(RefeicoesMarcadas), 0) from tblRefeicao where deleted = false and refProduto = tblRefeicaoAgenda.refProduto " +
                         "and refPeriodo = tblRefeicaoAgenda.refPeriodo and cast(DataRefeicao as date) = current_date) as Quantity")
                .Where("tblRefeicaoAgenda.refPeriodo = @Periodo and current_date between cast(tblRefeicaoAgenda.Inicio as date) and cast(tblRefeicaoAgenda.Fim as date)")
                .Parameters(new { Periodo = periodoID }).OrderBy("tblProduto.Descricao").ToList<NameQuantity>();
        }
    }
}
