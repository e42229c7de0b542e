using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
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

        /// <summary>The direction of the access that the stay was read from (GetUltimoAcessoHoje).</summary>
        [NotMapped]
        public AcessoTipos? AcessoTipo { get; set; }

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
    
        /// <summary>The user's stay at the place as the last access allowed there today tells it (its direction in
        /// AcessoTipo), or null without one.</summary>
        public static DOAcessoLocalUtilizador GetUltimoAcessoHoje(DOAcessoLocal local, DOUtilizador utilizador)
        {
            if (local == null || utilizador == null) return null;
            var ultimo = Permitidos(local.ID, utilizador.ID).Where("Data >= current_date").FirstOrDefault();
            if (ultimo == null) return null;
            var saiu = ultimo.InOut == AcessoTipos.Saida || ultimo.InOut == AcessoTipos.SaidaDoPosto;
            return new DOAcessoLocalUtilizador { refUtilizador = utilizador.ID, DataEntrada = ultimo.Data, DataSaida = saiu ? ultimo.Data : (DateTime?)null, AcessoTipo = ultimo.InOut };
        }

        /// <summary>The direction of an access at the place at <paramref name="data"/> from the user's allowed access before
        /// it: out after an entry, else in.</summary>
        public static AcessoTipos GetAcessoTipoAnteriorA(long localID, long utilizadorID, DateTime data)
        {
            var anterior = Permitidos(localID, utilizadorID).Where("Data < @Antes").Parameters(new { Antes = data }).FirstOrDefault();
            return anterior != null && anterior.InOut == AcessoTipos.Entrada ? AcessoTipos.Saida : AcessoTipos.Entrada;
        }

        /// <summary>The user's allowed accesses at the place, the latest first.</summary>
        static BaseQuery<DOUtilizadorAcesso> Permitidos(long localID, long utilizadorID)
        {
            return DOUtilizadorAcesso.GetAcessosAutorizados(false).Where("refLocal = @Local and refUtilizador = @Utilizador")
                .Parameters(new { Local = localID, Utilizador = utilizadorID }).OrderByDescending("Data", "UtilizadorAcessoID");
        }
    }
}
