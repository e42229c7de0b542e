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

    /// <summary>A guardian's attendance request as Inovar describes it.</summary>
    public class InovarPedidoAtendimentoEE
    {
    }
}
