using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data.Projections
{
    /// <summary>A visitor (a user of the visitors' group) as the gatehouse lists them, or a new one to add.</summary>
    public class Visitante
    {
        public long ID { get; set; }
        public long UtilizadorID { get { return ID; } set { ID = value; } }
        public string Nome { get; set; }
        public string NomeCompleto { get; set; }
        public string BI { get; set; }
        public string NContribuinte { get; set; }
        public string Telemovel { get; set; }
        public string Email { get; set; }
    }

    /// <summary>A user as the consult grid lists them, with their establishments and first group.</summary>
    public class UtilizadorConsulta
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public long? NumProcesso { get; set; }
        public long? NumCartao { get; set; }
        public string Grupo { get; set; }
        public string Estabelecimentos { get; set; }
    }

    /// <summary>A user with the card chosen (its ID), as the grid of visitors' cards to free lists them.</summary>
    public class UtilizadorFirstCartaoExtended : UtilizadorFirstCartao
    {
        public long CartaoID { get; set; }
    }

    /// <summary>An access of a user as their history lists it.</summary>
    public class HistoricoAcessosByUtilizador
    {
        public long ID { get; set; }
        public DateTime Data { get; set; }
        public DateTime Hora { get; set; }
        public int InOut { get; set; }
        public string Local { get; set; }
        public string PontoAcesso { get; set; }
        public bool Manual { get; set; }
        public string Operador { get; set; }
        public string Motivo { get; set; }
        public string Obs { get; set; }
        public bool AcessoValido { get; set; }
    }

    /// <summary>A class let out early (last period or a free one) by its teacher today.</summary>
    public class UltimoTempoViewModel
    {
        public long ID { get; set; }
        public string Ano { get; set; }
        public string Turma { get; set; }
        public string Professor { get; set; }
        public DateTime? Data { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public long ProfessorID { get; set; }
        public long TurmaID { get; set; }
    }

    /// <summary>The escorted pupils' calls (tblChamadaAcompanhantes), as a query that reads them.</summary>
    [Table("tblChamadaAcompanhantes")]
    public class AcompanhantesPendentesViewModel
    {
    }

    /// <summary>An access terminal's devices (tblAcessoTerminal): one of them names the terminal's kind.</summary>
    public class LvAcessoTerminal
    {
        public long AcessoTerminalID { get; set; }
        public long TerminalID { get { return AcessoTerminalID; } }
        public long? refRedecanCard { get; set; }
        public long? refRedeEthernet { get; set; }
        public long? refBioterminal { get; set; }
        public long? refMxReader { get; set; }
        public long? refUHFReader { get; set; }
        public long? refCameraLPR { get; set; }
        public long? refAccessIO { get; set; }
    }
}
