using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>An access of a user at an access point: when, which way, and whether it was allowed (TipoAcesso 0) and why.</summary>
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

        /// <summary>Null for an unknown card.</summary>
        public long? refUtilizador { get; set; }
        public DateTime? Data { get; set; }
        /// <summary>0: the pass was allowed; else why it was refused.</summary>
        public AccessValidation? TipoAcesso { get; set; }
        public DateTime? Hora { get; set; }
        public bool? Manual { get; set; }
        public string Motivo { get; set; }
        public string Obs { get; set; }
        /// <summary>A note of the exit.</summary>
        public string ObsSaida { get; set; }
        public AcessoTipos? InOut { get; set; }
        public long? refPontoAcesso { get; set; }
        public long? refLocal { get; set; }
        public long? refCartao { get; set; }
        public long? refAcessoRegra { get; set; }
        public long? refGrupoUtilizador { get; set; }
        /// <summary>Counts for the place's occupancy.</summary>
        public bool ContaLotacao { get; set; }
        /// <summary>The operator who recorded it (a manual access).</summary>
        public string Operador { get; set; }

        /// <summary>The allowed passes (of today only, when hoje).</summary>
        /// <summary>Whether it was allowed (TipoAcesso 0).</summary>
        [NotMapped]
        public bool IsValidated
        {
            get { return TipoAcesso == AccessValidation.OK; }
        }

        /// <summary>The user's accesses, the latest first.</summary>
        public static BaseQuery<DOUtilizadorAcesso> GetByUtilizador(long utilizadorID)
        {
            return App.DB2.Query<DOUtilizadorAcesso>().Where("tblUtilizadorAcesso.refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizadorID })
                .OrderByDescending("tblUtilizadorAcesso.Data", "tblUtilizadorAcesso.UtilizadorAcessoID");
        }

        /// <summary>
        /// An escorted pupil's entry or exit with the escort, recorded by the operator at the gatehouse's manual point (allowed,
        /// the pupil's rules read for its group and occupancy); the access as the gatehouse shows it.
        /// </summary>
        public static SIGE.Business.Logica.Acessos.AccessResult InsertMovimentoAcompanhado(long acompanhadoID, long acompanhanteID, AcessoTipos tipo, string operador)
        {
            var acompanhado = DOUtilizador.GetById(acompanhadoID);
            var acompanhante = DOUtilizador.GetById(acompanhanteID);
            var ponto = App.Parametros.Porteiro.PorteiroLocalManual;
            var decisao = new SIGE.Business.Logica.Acessos.AcessoUtilizador(acompanhado, ponto, tipo, App.DB2.Now, false).CanAccess();
            var acesso = new DOUtilizadorAcesso
            {
                refUtilizador = acompanhadoID,
                Data = App.DB2.Now,
                Hora = App.DB2.Now,
                InOut = tipo,
                Manual = true,
                TipoAcesso = AccessValidation.Aceite,
                Motivo = "Acompanhado",
                Obs = "Acompanhante-" + (acompanhante == null ? "" : acompanhante.Nome),
                Operador = operador,
                refCartao = decisao.CartaoID,
                refGrupoUtilizador = decisao.UtilizadorGrupoID,
                refLocal = ponto.refAcessoLocal,
                refPontoAcesso = ponto.ID,
                ContaLotacao = decisao.ContaLotacao
            };
            var gravado = App.DB2.Insert(acesso);
            if (!gravado.Ok) throw new InvalidOperationException(gravado.Message);
            var resultado = new SIGE.Business.Logica.Acessos.AccessResult { dateAccess = acesso.Data.Value };
            decisao.Permit = true;
            resultado.Load(decisao, acompanhado, "", ponto, acesso.ID);
            return resultado;
        }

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
