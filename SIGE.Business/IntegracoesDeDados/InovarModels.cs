using System.Collections.Generic;
using System;
using SIGE.Business.Data;

namespace IntegracoesDeDados.Logica.Inovar.Models
{
    /// <summary>A user as Inovar sends and reads it.</summary>
    public class InovarUtilizador
    {
        public string ExternalID { get; set; }
        public long? Processo { get; set; }
        public string Nome { get; set; }
        public string NomeCompleto { get; set; }
        public string NIF { get; set; }
        public string Email { get; set; }
        public string Telemovel { get; set; }
        public int Tipo { get; set; }

        public static InovarUtilizador Cast(DOUtilizador utilizador)
        {
            return new InovarUtilizador
            {
                ExternalID = utilizador.ExternalID,
                Processo = utilizador.Processo,
                Nome = utilizador.Nome,
                NomeCompleto = utilizador.NomeCompleto,
                NIF = utilizador.NContribuinte,
                Email = utilizador.Email,
                Telemovel = utilizador.Telemovel,
                Tipo = (int)utilizador.Tipo.GetValueOrDefault()
            };
        }
    }

    /// <summary>The outcome of importing one user.</summary>
    public class ResultInovarUtilizador
    {
        public string ExternalID { get; set; }
        public long UtilizadorID { get; set; }
        public bool Ok { get; set; }
        public string Mensagem { get; set; }
    }

    /// <summary>A user's timetable as Inovar sends it.</summary>
    public class InovarHorarioUtilizador
    {
        public string ExternalID { get; set; }
    }

    /// <summary>The kind of a user in Inovar.</summary>
    public enum TipoUtilizadorInovar
    {
        Aluno = 1,
        Docente = 2,
        NaoDocente = 3
    }

    /// <summary>A guardian's attendance request (a meeting with the class director) as Inovar describes it.</summary>
    public class InovarPedidoAtendimentoEE
    {
        public long Id { get; set; }
        public DateTime Data { get; set; }
        public string Hora { get; set; }
        public string Sala { get; set; }
        public string NomeAluno { get; set; }
        public string Processo { get; set; }
        public string Ano { get; set; }
        public string Turma { get; set; }
        public List<string> NomesDT { get; set; }
        public string NomeEE { get; set; }
        public string NifEE { get; set; }
        /// <summary>The QR code the guardian shows at the gatehouse.</summary>
        public string QRCode { get; set; }
    }
}
