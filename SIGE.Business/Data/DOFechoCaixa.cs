using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A period of a till (its account, the setting PlanoCaixa): opened with a value, open until it is closed.</summary>
    [Table("tblFechoCaixa")]
    public class DOFechoCaixa : DataObject
    {
        public long refPlano { get; set; }
        public DateTime DataAbertura { get; set; }
        public decimal ValorAbertura { get; set; }
        public DateTime? DataFecho { get; set; }
        public decimal? ValorFecho { get; set; }

        /// <summary>The register's open period, or null.</summary>
        public static DOFechoCaixa GetCaixaAberta(DOPlano plano)
        {
            return App.DB2.Query<DOFechoCaixa>().Where("refPlano = @Plano and DataFecho is null").Parameters(new { Plano = plano.ID })
                .OrderByDescending("ID").FirstOrDefault();
        }

        public static bool CheckCaixaAberta(DOPlano plano)
        {
            return GetCaixaAberta(plano) != null;
        }

        /// <summary>The period's balance at <paramref name="ate"/>: its opening value and the movements since it opened (as its tickets count it).</summary>
        public decimal Saldo(DateTime ate)
        {
            return ValorAbertura + Impressao.DocPrinterFactory.Movimentos(refPlano, DataAbertura, ate);
        }

        /// <summary>Opens the till of that account (at the workstation: a till opened by the server, with nothing in it).</summary>
        public static Result AbrirCaixa(DOPlano plano, DOPosto posto)
        {
            if (plano == null) return Result.Error("Plano de caixa não configurado");
            if (CheckCaixaAberta(plano)) return Result.Error("A caixa já está aberta");
            var caixa = new DOFechoCaixa { refPlano = plano.ID, DataAbertura = App.DB2.Now, ValorAbertura = 0 };
            var inserted = App.DB2.Insert(caixa);
            return inserted.Ok ? Result.NewOk(caixa) : Result.Error(inserted.Message);
        }

        /// <summary>Closes the open period of the register of the setting PlanoCaixa with its balance (ValorFecho).</summary>
        public static Result<DOFechoCaixa> FecharCaixa()
        {
            var plano = App.Parametros.Contabilidade.PlanoCaixa;
            if (plano == null) return Result.Error<DOFechoCaixa>("Plano de caixa não configurado");
            var caixa = GetCaixaAberta(plano);
            if (caixa == null) return Result.Error<DOFechoCaixa>("A caixa não está aberta");
            caixa.DataFecho = App.DB2.Now;
            caixa.ValorFecho = caixa.Saldo(caixa.DataFecho.Value);
            var r = App.DB2.UpdateProperties<DOFechoCaixa>(new { caixa.DataFecho, caixa.ValorFecho }, caixa.ID);
            return r.Ok ? Result.NewOk(caixa) : Result.Error<DOFechoCaixa>(r.Message);
        }

        /// <summary>Opens the register of the setting PlanoCaixa with <paramref name="valor"/>.</summary>
        public static Result AbrirCaixa(decimal valor)
        {
            var plano = App.Parametros.Contabilidade.PlanoCaixa;
            if (plano == null) return Result.Error("Plano de caixa não configurado");
            if (CheckCaixaAberta(plano)) return Result.Error("A caixa já está aberta");
            var caixa = new DOFechoCaixa { refPlano = plano.ID, DataAbertura = App.DB2.Now, ValorAbertura = valor };
            var inserted = App.DB2.Insert(caixa);
            return inserted.Ok ? Result.NewOk(caixa) : Result.Error(inserted.Message);
        }
    }
}
