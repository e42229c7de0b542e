using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A user's registration on the wallet platform: the customer's data and the references it gave (Multibanco, PayShop).</summary>
    [Table("tblReferenciaUtilizador")]
    public class DOReferenciaUtilizador : DataObject
    {
        public long refUtilizador { get; set; }
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public string ReferenciaPayShop { get; set; }
        public string NomeCliente { get; set; }
        public string MoradaCliente { get; set; }
        public string LocalidadeCliente { get; set; }
        public string CodigoPostal { get; set; }
        public string NIFCliente { get; set; }
        public string EmailCliente { get; set; }
        public string Telemovel { get; set; }
        public bool Ativo { get; set; }
        /// <summary>The amounts the reference takes and the day it stops being valid.</summary>
        public decimal MontanteMinimo { get; set; }
        public decimal MontanteMaximo { get; set; }
        public System.DateTime? DataLimite { get; set; }

        /// <summary>The user's active registration, or null.</summary>
        public static DOReferenciaUtilizador GetAtivoByUtilizador(long utilizadorID)
        {
            return App.DB2.Query<DOReferenciaUtilizador>().Where("refUtilizador = @Utilizador and Ativo = true").Parameters(new { Utilizador = utilizadorID })
                .OrderByDescending("ID").FirstOrDefault();
        }

        /// <summary>The user's latest registration, active or not, or null.</summary>
        public static DOReferenciaUtilizador GetUserReferencia(long utilizadorID)
        {
            return App.DB2.Query<DOReferenciaUtilizador>().Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizadorID })
                .OrderByDescending("ID").FirstOrDefault();
        }

        public static bool UserReferenciaExists(long utilizadorID)
        {
            return App.DB2.Query<DOReferenciaUtilizador>().Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizadorID }).Any();
        }
    }
}
