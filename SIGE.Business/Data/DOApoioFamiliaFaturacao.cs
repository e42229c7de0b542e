using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A family-support (AAAF) invoice of a user, paid or not.</summary>
    [Table("tblApoioFamiliaFaturacao")]
    public class DOApoioFamiliaFaturacao : DataObject
    {
        public long refUtilizador { get; set; }
        public long refDocumento { get; set; }
        public bool Pago { get; set; }
        public DateTime? DataPagamento { get; set; }

        public DOUtilizador Utilizador { get { return App.DB2.FindByKey<DOUtilizador>(refUtilizador); } }
        public DODocumento Documento { get { return App.DB2.FindByKey<DODocumento>(refDocumento); } }
    }

    /// <summary>A document (invoice, receipt, top-up ...) of a user's account; Status 30 is a closed (valid) one.</summary>
    [Table("tblDocumento")]
    public partial class DODocumento : DataObject
    {
        [Key]
        public long DocumentoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return DocumentoID; }
            set { DocumentoID = value; }
        }

        public DateTime? Data { get; set; }
        public decimal? Total { get; set; }
        public string Descricao { get; set; }
        public string NomeDocumento { get; set; }
        public long? refUtilizadorConta { get; set; }
        /// <summary>The buyer (a sale of the users' portal).</summary>
        public long? refUtilizador { get; set; }
        public long? refTerceiro { get; set; }
        public long? refTipoDocumentoSerie { get; set; }
        /// <summary>The kind of document (the series' document type: 9 a top-up, -9 its return ...).</summary>
        public int TipoDocumentoTipo { get; set; }
        public int Status { get; set; }
        /// <summary>The vending machine the document was made on.</summary>
        public long? refVending { get; set; }

        /// <summary>The top-ups of today less those undone.</summary>
        public static decimal TotalCarregamentoDoDia()
        {
            return App.DB2.Query<DODocumento>()
                .Columns("coalesce(sum(case when TipoDocumentoTipo in (9, -12) then Total when TipoDocumentoTipo in (-9, 12) then -Total end), 0)")
                .Where("cast(Data as date) = current_date").Scalar<decimal>();
        }

        public static DODocumento GetByID(long id)
        {
            return App.DB2.FindByKey<DODocumento>(id);
        }

        /// <summary>The documents of the ledger account's movements (tblPlanoCC).</summary>
        public static BaseQuery<DODocumento> GetDocumentosByConta(long planoID, UtilizadorContaTipos tipo)
        {
            return App.DB2.Query<DODocumento>()
                .InnerJoin<DOPlanoCC>("tblPlanoCC.refDocumento = tblDocumento.DocumentoID")
                .Where("tblPlanoCC.refPlano = @Plano").Parameters(new { Plano = planoID });
        }
    }

    /// <summary>A user's account; its balance is that of its ledger account (refPlano).</summary>
    [Table("tblUtilizadorConta")]
    public class DOUtilizadorConta : DataObject
    {
        [Key]
        public long ContaUtilizadorID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return ContaUtilizadorID; }
            set { ContaUtilizadorID = value; }
        }

        public long refUtilizador { get; set; }
        public long? refPlano { get; set; }
        /// <summary>The kind of account (UtilizadorContaTipos: 1 normal, 3 subsidised ...).</summary>
        public UtilizadorContaTipos? Tipo { get; set; }

        public static DOUtilizadorConta GetByUserAndTipo(long utilizadorID, UtilizadorContaTipos tipo)
        {
            return App.DB2.Query<DOUtilizadorConta>().Where("refUtilizador = @Utilizador and Tipo = @Tipo")
                .Parameters(new { Utilizador = utilizadorID, Tipo = (int)tipo }).FirstOrDefault();
        }

        /// <summary>The balance of the user's normal account; null when the user has none.</summary>
        public static decimal? GetSaldoNormal(long utilizadorID)
        {
            var conta = GetByUserAndTipo(utilizadorID, UtilizadorContaTipos.Normal);
            return conta == null ? (decimal?)null : conta.GetSaldo();
        }

        /// <summary>The balance: credits less debits of the ledger account's movements.</summary>
        public decimal GetSaldo()
        {
            return refPlano.HasValue ? -DOPlanoCC.GetSaldoAData(refPlano.Value, null) : 0;
        }
    }

    /// <summary>A movement of a ledger account (refPlano): Valor is the debit (positive) or credit (negative), of a document or not.</summary>
    [Table("tblPlanoCC")]
    public class DOPlanoCC : DataObject
    {
        [Key]
        public long PlanoCCID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return PlanoCCID; }
            set { PlanoCCID = value; }
        }

        public long refPlano { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        public DateTime Data { get; set; }
        public long? refDocumento { get; set; }

        /// <summary>Debits less credits of the account's movements up to the date (all when null): a user's account in credit has a negative balance.</summary>
        public static decimal GetSaldoAData(long planoID, DateTime? data)
        {
            return App.DB2.Query<DOPlanoCC>().Columns("coalesce(sum(Valor), 0)")
                .Where("refPlano = @Plano and (@Data::timestamp is null or Data <= @Data)").Parameters(new { Plano = planoID, Data = data }).Scalar<decimal>();
        }

        /// <summary>What the open tills hold: the balance of the accounts of the tills opened and not closed (tblFechoCaixa).</summary>
        public static decimal GetSaldoEmCaixaAbertos()
        {
            return App.DB2.Query<DOPlanoCC>().Columns("coalesce(sum(Valor), 0)")
                .Where("refPlano in (select refPlano from tblFechoCaixa where deleted = false and DataFecho is null)").Scalar<decimal>();
        }

        /// <summary>The movements of the ledger account, with their document.</summary>
        public static BaseQuery<DOPlanoCC> GetByPlanoContaTipo(long planoID, UtilizadorContaTipos tipo)
        {
            return App.DB2.Query<DOPlanoCC>().LeftJoin<DODocumento>("tblDocumento.DocumentoID = tblPlanoCC.refDocumento")
                .Where("tblPlanoCC.refPlano = @Plano").Parameters(new { Plano = planoID });
        }

        /// <summary>The movements of the user's account of that kind, with their document.</summary>
        public static BaseQuery<DOPlanoCC> GetByUtilizadorTipoConta(long utilizadorID, UtilizadorContaTipos tipo)
        {
            return App.DB2.Query<DOPlanoCC>().LeftJoin<DODocumento>("tblDocumento.DocumentoID = tblPlanoCC.refDocumento")
                .Where("tblPlanoCC.refPlano in (select refPlano from tblUtilizadorConta where deleted = false and refUtilizador = @Utilizador and Tipo = @Tipo)")
                .Parameters(new { Utilizador = utilizadorID, Tipo = (int)tipo });
        }
    }
}
