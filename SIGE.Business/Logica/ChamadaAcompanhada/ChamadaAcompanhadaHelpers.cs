using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.SignalR;

namespace SIGE.Business.Logica.ChamadaAcompanhada
{
    /// <summary>A call of an escorted pupil as the room screens show it.</summary>
    public class ChamadaAcompanhada
    {
        public long ID { get; set; }
        public string NomeAluno { get; set; }
        public long RefImagemAluno { get; set; }
        public string Turma { get; set; }
        public string NomeAcompanhante { get; set; }
        public string TipoAcompanhante { get; set; }
        public long RefImagemAcompanhante { get; set; }
    }

    /// <summary>A call to show on a workstation.</summary>
    public class ChamadaAcompanhadaPosto
    {
        public long PostoID { get; set; }
        public ChamadaAcompanhada ChamadaAcompanhada { get; set; }
    }

    public static class ChamadaAcompanhadaHelpers
    {
        /// <summary>
        /// Calls every pupil of the escort: each gets an open call (DOChamadaAcompanhantes, in the room the pupil is in, from
        /// the access point where the escort's card was read) for the workstations of that room and those that show all
        /// rooms (VisualizaTodasSalas). An escort without pupils is an error (with no calls).
        /// </summary>
        public static Result<List<ChamadaAcompanhadaPosto>> ChamarTodosAcompanhados(DOUtilizador acompanhante, long? pontoAcessoID)
        {
            var chamadas = new List<ChamadaAcompanhadaPosto>();
            var acompanhados = App.DB2.Query<DOUtilizador>()
                .InnerJoin<DOAcessosAcompanhados>("tblAcessosAcompanhados.refUtilizadorAcompanhado = tblUtilizador.UtilizadorID and tblAcessosAcompanhados.refUtilizadorAcompanhante = @Acompanhante")
                .Parameters(new { Acompanhante = acompanhante.ID }).Columns("tblUtilizador.*").OrderBy("tblUtilizador.Nome").ToList();
            if (acompanhados.Count == 0) return Result.Error(chamadas, "O utilizador não tem acompanhados");
            foreach (var acompanhado in acompanhados)
                chamadas.AddRange(Chama(acompanhado, acompanhante, pontoAcessoID));
            return Result.NewOk(chamadas);
        }

        /// <summary>Calls the pupil for the escort (at the gatehouse's point <paramref name="pontoAcessoID"/>): an open call for
        /// the workstations of the pupil's room and those that show all rooms.</summary>
        public static Result<List<ChamadaAcompanhadaPosto>> Chamar(DOUtilizador acompanhado, DOUtilizador acompanhante, long pontoAcessoID)
        {
            if (acompanhado == null || acompanhante == null) return Result.Error(new List<ChamadaAcompanhadaPosto>(), "Utilizador não encontrado");
            return Result.NewOk(Chama(acompanhado, acompanhante, pontoAcessoID));
        }

        static List<ChamadaAcompanhadaPosto> Chama(DOUtilizador acompanhado, DOUtilizador acompanhante, long? pontoAcessoID)
        {
            var sala = DOPostoSala.GetSalaByUserID(acompanhado.ID).FirstOrDefault();
            var chamada = new DOChamadaAcompanhantes
            {
                refAcompanhado = acompanhado.ID,
                refAcompanhante = acompanhante.ID,
                refSala = sala == null ? 0 : sala.ID,
                refAcessoPonto = pontoAcessoID,
                DataChamada = App.DB2.Now,
                Finalizado = 0
            };
            App.DB2.Insert(chamada);
            var turma = acompanhado.GetTurma();
            var item = new ChamadaAcompanhada
            {
                ID = chamada.ID,
                NomeAluno = acompanhado.Nome,
                RefImagemAluno = acompanhado.refImagem.GetValueOrDefault(),
                Turma = turma == null ? "" : turma.AnoTurma,
                NomeAcompanhante = acompanhante.Nome,
                TipoAcompanhante = "",
                RefImagemAcompanhante = acompanhante.refImagem.GetValueOrDefault()
            };
            return Postos(acompanhado.ID).Select(postoID => new ChamadaAcompanhadaPosto { PostoID = postoID, ChamadaAcompanhada = item }).ToList();
        }

        /// <summary>The workstations of the pupil's room and those that show all rooms.</summary>
        static IEnumerable<long> Postos(long acompanhadoID)
        {
            return DOPostoSala.GetPostoSalaByUserID(acompanhadoID).Select(p => p.ID).Concat(DOPostoSala.GetPostosComTodasSalas()).Distinct();
        }

        /// <summary>
        /// The pupils of the open calls left: each call gets its time of exit and, with <paramref name="finaliza"/>, is closed;
        /// with <paramref name="notificaPostos"/>, the workstations that show it drop it. Answers the workstations of each call.
        /// </summary>
        public static Result<List<ChamadaAcompanhadaPosto>> DaSaida(List<long> chamadas, bool finaliza, bool notificaPostos)
        {
            var postos = new List<ChamadaAcompanhadaPosto>();
            foreach (var chamada in chamadas.Select(id => App.DB2.FindByKey<DOChamadaAcompanhantes>(id)).Where(c => c != null && c.Finalizado == 0))
            {
                chamada.DataSaida = App.DB2.Now;
                if (finaliza) chamada.Finalizado = 1;
                App.DB2.Save(chamada);
                foreach (var postoID in Postos(chamada.refAcompanhado.GetValueOrDefault()))
                {
                    postos.Add(new ChamadaAcompanhadaPosto { PostoID = postoID, ChamadaAcompanhada = new ChamadaAcompanhada { ID = chamada.ID } });
                    if (notificaPostos) HardwareHubInvoker.Instance.ChamadaAcompanhadaSaida(postoID, new List<long> { chamada.ID });
                }
            }
            return Result.NewOk(postos);
        }
    }
}
