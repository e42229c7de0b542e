using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An attempt to eat in a canteen: who, which product, whether it was allowed and why.</summary>
    [Table("logAcessoRefeitorio")]
    public class DOlogAcessoRefeitorio : DataObject
    {
        public long? refutilizador { get; set; }
        public long refRefeitorio { get; set; }
        public long? refProduto { get; set; }
        public DateTime Data { get; set; }
        public bool AcessoValido { get; set; }
        public string Motivo { get; set; }
        /// <summary>The canteen's service (none: the canteen's meals).</summary>
        public SIGE.Business.Enums.RefeitorioServicos? Servico { get; set; }

        /// <summary>Records an attempt (user 0: unknown).</summary>
        public static void RegistoAcesso(long utilizadorID, bool valido, long refeitorioID, long? produtoID, string motivo,
                                         SIGE.Business.Enums.RefeitorioServicos? servico = null)
        {
            App.DB2.Insert(new DOlogAcessoRefeitorio
            {
                refutilizador = utilizadorID == 0 ? (long?)null : utilizadorID,
                refRefeitorio = refeitorioID,
                refProduto = produtoID,
                Data = DateTime.Now,
                AcessoValido = valido,
                Motivo = motivo,
                Servico = servico
            });
        }
    }
}
