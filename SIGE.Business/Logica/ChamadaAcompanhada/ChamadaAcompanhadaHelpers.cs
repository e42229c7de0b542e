using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;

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
                .InnerJoin<DOAcessosAcompanhados>("tblAcessosAcompanhados.refAcompanhado = tblUtilizador.UtilizadorID and tblAcessosAcompanhados.refAcompanhante = @Acompanhante")
                .Parameters(new { Acompanhante = acompanhante.ID }).Columns("tblUtilizador.*").OrderBy("tblUtilizador.Nome").ToList();
            if (acompanhados.Count == 0) return Result.Error(chamadas, "O utilizador não tem acompanhados");
            var todasSalas = DOPostoSala.GetPostosComTodasSalas();
            foreach (var acompanhado in acompanhados)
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
                foreach (var postoID in DOPostoSala.GetPostoSalaByUserID(acompanhado.ID).Select(p => p.ID).Concat(todasSalas).Distinct())
                    chamadas.Add(new ChamadaAcompanhadaPosto { PostoID = postoID, ChamadaAcompanhada = item });
            }
            return Result.NewOk(chamadas);
        }
    }
}
