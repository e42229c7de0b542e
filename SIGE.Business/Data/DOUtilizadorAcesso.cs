using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A user's pass at an access point (a door, a gate), allowed or refused.</summary>
    [Table("tblUtilizadorAcesso")]
    public class DOUtilizadorAcesso : DataObject
    {
        [Key]
        public long UtilizadorAcessoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return UtilizadorAcessoID; }
            set { UtilizadorAcessoID = value; }
        }

        public long refUtilizador { get; set; }
        public DateTime Data { get; set; }
        /// <summary>0: the pass was allowed; else why it was refused.</summary>
        public int TipoAcesso { get; set; }

        /// <summary>The allowed passes (of today only, when hoje).</summary>
        public static BaseQuery<DOUtilizadorAcesso> GetAcessosAutorizados(bool hoje)
        {
            return Acessos("TipoAcesso = 0", hoje);
        }

        public static BaseQuery<DOUtilizadorAcesso> GetAcessosNegados(bool hoje)
        {
            return Acessos("TipoAcesso <> 0", hoje);
        }

        private static BaseQuery<DOUtilizadorAcesso> Acessos(string condicao, bool hoje)
        {
            var query = App.DB2.Query<DOUtilizadorAcesso>().Where(condicao);
            return hoje ? query.Where("cast(Data as date) = current_date") : query;
        }
    }
}
