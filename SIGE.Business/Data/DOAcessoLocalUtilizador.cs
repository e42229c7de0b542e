using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;

namespace SIGE.Business.Data
{
    /// <summary>
    /// An allowed access of a user at a place, in (AcessoTipo 1) or out: the database's trigger writes one for each allowed
    /// access (tblUtilizadorAcesso with TipoAcesso 0). A user is inside a place while their last one there today is an entry.
    /// </summary>
    [Table("regAcessoLocalUtilizador")]
    public class DOAcessoLocalUtilizador : DataObject
    {
        public long refUtilizador { get; set; }
        public long refAcessoLocal { get; set; }
        public AcessoTipos? AcessoTipo { get; set; }
        public DateTime Data { get; set; }

        /// <summary>The last rows of today of each user (at each place, with porLocal) that are entries.</summary>
        static string Dentro(bool porLocal)
        {
            return "regAcessoLocalUtilizador.ID in (select max(ID) from regAcessoLocalUtilizador where deleted = false and Data >= current_date group by refUtilizador" +
                   (porLocal ? ", refAcessoLocal" : "") + ") and regAcessoLocalUtilizador.AcessoTipo in (1, 7)";
        }

        /// <summary>How many users entered today and have not left.</summary>
        public static int GetTotalEntradas()
        {
            return App.DB2.Query<DOAcessoLocalUtilizador>().Columns("count(distinct refUtilizador)").Where(Dentro(false)).Scalar<int>();
        }

        /// <summary>Those users by type (their group).</summary>
        public static List<NameQuantity> GetTotalEntradasPorTipo()
        {
            return DOUtilizador.CountPor<DOUtilizadorGrupo>("refUtilizadorGrupo",
                "tblUtilizador.UtilizadorID in (select refUtilizador from regAcessoLocalUtilizador where " + Dentro(false) + ")");
        }

        /// <summary>How many users are inside each place (its name).</summary>
        public static List<NameQuantity> GetUtilizadoresDentro()
        {
            return App.DB2.Query<DOAcessoLocalUtilizador>().InnerJoin<DOAcessoLocal>("tblAcessoLocal.ID = regAcessoLocalUtilizador.refAcessoLocal")
                .Where(Dentro(true)).Columns("tblAcessoLocal.Nome as Name", "count(distinct regAcessoLocalUtilizador.refUtilizador) as Quantity")
                .GroupBy("tblAcessoLocal.ID", "tblAcessoLocal.Nome").OrderBy("tblAcessoLocal.Nome").ToList<NameQuantity>();
        }

        /// <summary>The user's last access at the place today (its direction in AcessoTipo), or null without one.</summary>
        public static DOAcessoLocalUtilizador GetUltimoAcessoHoje(DOAcessoLocal local, DOUtilizador utilizador)
        {
            if (local == null || utilizador == null) return null;
            return Anteriores(local.ID, utilizador.ID).Where("Data >= current_date").FirstOrDefault();
        }

        /// <summary>Whether the user's last access at the place today was an entry.</summary>
        public static bool UltimoAcessoEEntrada(DOAcessoLocal local, DOUtilizador utilizador)
        {
            var ultimo = GetUltimoAcessoHoje(local, utilizador);
            return ultimo != null && ultimo.AcessoTipo == AcessoTipos.Entrada;
        }

        /// <summary>The direction of an access at the place at <paramref name="data"/> from the user's allowed access before
        /// it: out after an entry, else in.</summary>
        public static AcessoTipos GetAcessoTipoAnteriorA(long localID, long utilizadorID, DateTime data)
        {
            var anterior = Anteriores(localID, utilizadorID).Where("Data < @Antes").Parameters(new { Antes = data }).FirstOrDefault();
            return anterior != null && anterior.AcessoTipo == AcessoTipos.Entrada ? AcessoTipos.Saida : AcessoTipos.Entrada;
        }

        /// <summary>The user's accesses at the place, the latest first.</summary>
        static BaseQuery<DOAcessoLocalUtilizador> Anteriores(long localID, long utilizadorID)
        {
            return App.DB2.Query<DOAcessoLocalUtilizador>().Where("refAcessoLocal = @Local and refUtilizador = @Utilizador")
                .Parameters(new { Local = localID, Utilizador = utilizadorID }).OrderByDescending("Data", "ID");
        }
    }
}
