using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;

namespace SIGE.Business.Data
{
    /// <summary>A user's stay in the school: from the entry until the exit (DataSaida, none while the user is in).</summary>
    [Table("tblAcessoLocalUtilizador")]
    public class DOAcessoLocalUtilizador : DataObject
    {
        public long refUtilizador { get; set; }
        public DateTime DataEntrada { get; set; }
        public DateTime? DataSaida { get; set; }

        private const string NaEscola = "cast(DataEntrada as date) = current_date and DataSaida is null";

        /// <summary>How many users entered today and have not left.</summary>
        public static int GetTotalEntradas()
        {
            return App.DB2.Query<DOAcessoLocalUtilizador>().Columns("count(distinct refUtilizador)").Where(NaEscola).Scalar<int>();
        }

        /// <summary>Those users by type (their group).</summary>
        public static List<NameQuantity> GetTotalEntradasPorTipo()
        {
            return DOUtilizador.CountPor<DOUtilizadorGrupo>("refUtilizadorGrupo",
                "tblUtilizador.UtilizadorID in (select refUtilizador from tblAcessoLocalUtilizador where deleted = false and " + NaEscola + ")");
        }
    }
}
