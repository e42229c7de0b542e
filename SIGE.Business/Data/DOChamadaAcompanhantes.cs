using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;
using SIGE.Business.Data2.Projections;

namespace SIGE.Business.Data
{
    /// <summary>
    /// A call of an escorted pupil (refAcompanhado) by the escort who came for them (refAcompanhante), shown in the pupil's
    /// room; open while Finalizado is 0, then how it ended (SaidaAcompanhadaTipos, 1 when an operator let the pupil out).
    /// </summary>
    [Table("tblChamadaAcompanhantes")]
    public class DOChamadaAcompanhantes : DataObject
    {
        public long? refAcompanhado { get; set; }
        public long? refAcompanhante { get; set; }
        public long refSala { get; set; }
        /// <summary>The access point where the escort's card was read.</summary>
        public long? refAcessoPonto { get; set; }
        public DateTime? DataChamada { get; set; }
        public DateTime? DataSaida { get; set; }
        public int Finalizado { get; set; }
        /// <summary>The access the pupil left with.</summary>
        public long? refUtilizadorAcesso { get; set; }

        /// <summary>Whether a call of the pupil is open.</summary>
        public static bool ChamadaAtiva(long acompanhadoID)
        {
            return Abertas(acompanhadoID).Any();
        }

        /// <summary>The pupil's open call (the latest), or null.</summary>
        public static ChamadaAcompanhantes ChamadaByAcompanhado(long acompanhadoID)
        {
            return Abertas(acompanhadoID).OrderByDescending("ID").FirstOrDefault<ChamadaAcompanhantes>();
        }

        static BaseQuery<DOChamadaAcompanhantes> Abertas(long acompanhadoID)
        {
            return App.DB2.Query<DOChamadaAcompanhantes>().Where("refAcompanhado = @Acompanhado and Finalizado = 0").Parameters(new { Acompanhado = acompanhadoID });
        }

        /// <summary>Today's calls with the pupil's name, the latest first.</summary>
        public static BaseQuery<ChamadaAcompanhantes> GetChamadaAcompanhantes()
        {
            return App.DB2.Query<DOChamadaAcompanhantes>()
                .InnerJoin<DOUtilizador>("tblUtilizador.UtilizadorID = tblChamadaAcompanhantes.refAcompanhado")
                .Where("tblChamadaAcompanhantes.DataChamada >= current_date")
                .Columns("tblChamadaAcompanhantes.*", "tblUtilizador.Nome", "tblUtilizador.refImagem as refImagemUtilizador")
                .OrderByDescending("tblChamadaAcompanhantes.DataChamada").Convert<ChamadaAcompanhantes>();
        }

        /// <summary>Ends the call: the pupil left now, as <paramref name="tipo"/> says, with the access <paramref name="acessoID"/>.</summary>
        public void RegistarSaida(SaidaAcompanhadaTipos tipo, long acessoID)
        {
            DataSaida = App.DB2.Now;
            Finalizado = (int)tipo;
            refUtilizadorAcesso = acessoID;
            App.DB2.Save(this);
        }
    }
}
