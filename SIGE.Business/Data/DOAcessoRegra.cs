using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>
    /// An access rule: the access points it opens (tblAcessoRegraPonto, or its own refAcessoPonto), given to users
    /// (tblAcessoRegraUtilizador) or user groups (tblAcessoRegraGrupo; a point's own rule: its refUtilizadorGrupo, or everyone
    /// when null); within a time of day (or all day) and one direction (or both) it allows or refuses (with its Motivo), and says
    /// whether the access counts for the place's occupancy.
    /// </summary>
    [Table("tblAcessoRegra")]
    public class DOAcessoRegra : DataObject
    {
        public string Nome { get; set; }
        public long? refAcessoPonto { get; set; }
        public long? refUtilizadorGrupo { get; set; }
        public TimeSpan? HoraInicio { get; set; }
        public TimeSpan? HoraFim { get; set; }
        public int? InOut { get; set; }
        public bool Permite { get; set; }
        public bool ContaLotacao { get; set; }
        public string Motivo { get; set; }

        public DOAcessoRegra()
        {
            Permite = true;
        }

        /// <summary>The rules given to the user.</summary>
        public static List<DOAcessoRegra> RegrasUtilizador(long utilizadorID)
        {
            return App.DB2.Query<DOAcessoRegra>()
                .Where("ID in (select refAcessoRegra from tblAcessoRegraUtilizador where deleted = false and refUtilizador = @Utilizador)")
                .Parameters(new { Utilizador = utilizadorID }).ToList();
        }

        /// <summary>The rules given to the groups the user belongs to.</summary>
        public static List<DOAcessoRegra> RegrasGrupo(long utilizadorID)
        {
            return App.DB2.Query<DOAcessoRegra>()
                .Where("ID in (select g.refAcessoRegra from tblAcessoRegraGrupo g inner join tblUtilizadorGrupos u on u.refUtilizadorGrupo = g.refGrupo and u.deleted = false " +
                       "where g.deleted = false and u.refUtilizador = @Utilizador)")
                .Parameters(new { Utilizador = utilizadorID }).ToList();
        }

        /// <summary>The access points the rule opens (tblAcessoRegraPonto).</summary>
        public List<DOAcessoPonto> GetPontosAcesso()
        {
            return App.DB2.Query<DOAcessoPonto>()
                .Where("AcessoPontoID in (select refAcessoPonto from tblAcessoRegraPonto where deleted = false and refAcessoRegra = @Regra)")
                .Parameters(new { Regra = ID }).ToList();
        }
    }
}
