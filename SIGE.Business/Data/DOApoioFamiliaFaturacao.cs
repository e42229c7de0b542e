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

    /// <summary>A ledger account; its balance is the sum of its movements.</summary>
    [Table("tblPlanoCC")]
    public class DOPlanoCC : DataObject
    {
        public string Descricao { get; set; }

        /// <summary>Debits less credits of the account's movements up to the date: a user's account in credit has a negative balance.</summary>
        public static decimal GetSaldoAData(long planoID, DateTime data)
        {
            return App.DB2.Query<DOPlanoCCMovimento>().Columns("coalesce(sum(Debito - Credito), 0)")
                .Where("refPlano = @Plano and Data <= @Data").Parameters(new { Plano = planoID, Data = data }).Scalar<decimal>();
        }
    }

    [Table("tblPlanoCCMovimento")]
    public partial class DOPlanoCCMovimento : DataObject
    {
        public long refPlano { get; set; }
        public DateTime Data { get; set; }
        public decimal Debito { get; set; }
        public decimal Credito { get; set; }
    }
}
