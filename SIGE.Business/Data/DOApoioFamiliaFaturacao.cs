using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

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

    /// <summary>A document (invoice, receipt, top-up ...) of a user's account.</summary>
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
        public long? refUtilizadorConta { get; set; }
        /// <summary>The buyer (a sale of the users' portal).</summary>
        public long? refUtilizador { get; set; }
        /// <summary>The kind of document (its type's Tipo): a top-up is 9, or -12; -9 and 12 undo one.</summary>
        public int? TipoDocumentoTipo { get; set; }

        /// <summary>The top-ups of today less those undone.</summary>
        public static decimal TotalCarregamentoDoDia()
        {
            return App.DB2.Query<DODocumento>()
                .Columns("coalesce(sum(case when TipoDocumentoTipo in (9, -12) then Total when TipoDocumentoTipo in (-9, 12) then -Total end), 0)")
                .Where("cast(Data as date) = current_date").Scalar<decimal>();
        }
    }

    /// <summary>A user's account; the normal one (Tipo 0) carries the user's balance in its ledger account (refPlano).</summary>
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
        public int Tipo { get; set; }
    }

    /// <summary>A line of an account's ledger (tblPlano): a debit when Valor is positive, a credit when negative.</summary>
    [Table("tblPlanoCC")]
    public class DOPlanoCC : DataObject
    {
        public long refPlano { get; set; }
        public DateTime Data { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }

        /// <summary>Debits less credits of the account up to the date: a user's account in credit has a negative balance.</summary>
        public static decimal GetSaldoAData(long planoID, DateTime data)
        {
            return App.DB2.Query<DOPlanoCC>().Columns("coalesce(sum(Valor), 0)")
                .Where("refPlano = @Plano and Data <= @Data").Parameters(new { Plano = planoID, Data = data }).Scalar<decimal>();
        }

        /// <summary>What the open tills hold: the balance of the accounts of the tills opened and not closed (tblFechoCaixa).</summary>
        public static decimal GetSaldoEmCaixaAbertos()
        {
            return App.DB2.Query<DOPlanoCC>().Columns("coalesce(sum(Valor), 0)")
                .Where("refPlano in (select refPlano from tblFechoCaixa where deleted = false and DataFecho is null)").Scalar<decimal>();
        }
    }
}
