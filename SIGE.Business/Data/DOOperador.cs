using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An operator of the back office: a user with permissions (security keys) to functions.</summary>
    [Table("tblOperador")]
    public class DOOperador : DataObject
    {
        [Key]
        public long OperadorID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return OperadorID; }
            set { OperadorID = value; }
        }

        public string Nome { get; set; }
        public long? refUtilizador { get; set; }
        public long? refPosto { get; set; }
        public bool? OperadorAdmin { get; set; }
        public bool? OperadorGeral { get; set; }
        public DateTime? DataAlteracaoPassword { get; set; }

        public DOUtilizador Utilizador
        {
            get { return refUtilizador.HasValue ? App.DB2.FindByKey<DOUtilizador>(refUtilizador.Value) : null; }
        }

        /// <summary>An administrator may do everything; another operator what tblOperadorPermissao grants.</summary>
        public bool CanExecute(string securityKey)
        {
            return OperadorAdmin == true
                || App.DB2.Query<DOOperadorPermissao>().Where("refOperador = @Operador and Chave = @Chave")
                       .Parameters(new { Operador = OperadorID, Chave = securityKey }).Any();
        }

        /// <summary>The operator of a user; 0 when the user is no operator.</summary>
        public static long GetOperadorByUtilizador(long utilizadorID)
        {
            var operador = App.DB2.Query<DOOperador>().Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizadorID }).FirstOrDefault();
            return operador == null ? 0 : operador.OperadorID;
        }

        /// <summary>The name of the operator's default workstation, or null.</summary>
        public static string GetDefaultPostoName(long operadorID)
        {
            var operador = App.DB2.FindByKey<DOOperador>(operadorID);
            if (operador == null || !operador.refPosto.HasValue) return null;
            var posto = App.DB2.FindByKey<DOPosto>(operador.refPosto.Value);
            return posto == null ? null : posto.Nome;
        }
    }

    /// <summary>A security key granted to an operator.</summary>
    [Table("tblOperadorPermissao")]
    public class DOOperadorPermissao : DataObject
    {
        public long refOperador { get; set; }
        public string Chave { get; set; }
    }
}
