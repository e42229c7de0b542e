namespace SIGE.Business.Enums
{
    /// <summary>The kind of a user (tblUtilizador.Tipo); Aluno and Docente follow their aliases, so Mono's ToString names them so.</summary>
    public enum UtilizadorGrupoTipos
    {
        /// <summary>No kind given.</summary>
        Grupo = 0,
        /// <summary>Staff, as the teachers' lookups search them.</summary>
        DocenteOuColaborador = Docente,
        NaoDocente = 3,
        Formando = 4,
        EncarregadoEducacao = 5,
        /// <summary>A user that Inovar signs in (handed over to the outside system by SSO).</summary>
        Inovar = 6,
        /// <summary>A visitor registered at the gatehouse.</summary>
        Visitante = 8,
        /// <summary>A teacher, as the timetable's queries name the teaching staff.</summary>
        Professor = Docente,
        Docente = 2,
        /// <summary>A pupil with a guardian (the pupil's timetable is the class's unless it has its own).</summary>
        AlunoEncarregado = Aluno,
        Aluno = 1,
        /// <summary>A user whose timetable is always its own.</summary>
        Zalreno = NaoDocente
    }

    /// <summary>Who a timetable belongs to.</summary>
    public enum HorarioOwnerTipos
    {
        Utilizador = 0,
        Turma = 1
    }

    /// <summary>The staff kinds of <see cref="UtilizadorGrupoTipos"/>, as the sign-in of staff compares a user's Tipo with them.</summary>
    public enum CustomUsers
    {
        Docente = UtilizadorGrupoTipos.Docente,
        NaoDocente = UtilizadorGrupoTipos.NaoDocente
    }

    /// <summary>The kind of a user's account (tblUtilizadorConta.Tipo): 1 normal, 3 subsidised, 4 guardian's, 9 SIGA, 101 PaperCut.</summary>
    public enum UtilizadorContaTipos
    {
        Normal = 1,
        SubsidioAlimentacao = 3,
        SaldoManuais = 5,
        VisitaEstudo = 6,
        /// <summary>A customer's (third party's) account.</summary>
        Cliente = 7,
        /// <summary>The pupil's own (card) account, as the activities' enrolments name it.</summary>
        Educando = Normal,
        /// <summary>The current account of the user's purchases.</summary>
        ContaCorrente = Normal,
        /// <summary>The users' portal's shop accounts: the consumer's (its purchases), the take-away orders' (TAO), the SIGA wallet's
        /// (MagicMoney: its balance is SIGA's) and the supplements' (Continente).</summary>
        Consumidor = Normal,
        TAO = 8,
        MagicMoney = 9,
        Continente = 10,
        /// <summary>The customer's own current account (its ledger account), and the residences' accounts (staff's, guests',
        /// pupils') a statement shows without their balance.</summary>
        ClienteParente = Cliente,
        CasaDoColaborador = 11,
        CasaConvidados = 12,
        CasaAlunos = 13
    }

    /// <summary>How a user of the users' portal signed in (tblAcessoPortalValido.Tipo).</summary>
    public enum AuthenticationTypes
    {
        Utilizador = 1,
        Estudante = Utilizador,
        EncarregadoDeEducacao = 2,
        EE = EncarregadoDeEducacao,
        Encarregado = EncarregadoDeEducacao,
        Terceiro = 3,
        /// <summary>A customer with its own account and the dependants' ones.</summary>
        CustomerAccount = 4,
        Cliente = CustomerAccount,
        /// <summary>A user of a payment terminal's account.</summary>
        TPA = 5,
        /// <summary>A guardian signed in on the portal for a user.</summary>
        Portal = 6,
        /// <summary>The users' portal's names: a user (pupil or staff) signed in as itself, a reseller's user, a customer (third
        /// party: its own ID signed in), a pupil, a guardian, and an account holder with dependants.</summary>
        User = Utilizador,
        UserReseller = 7,
        Client = Terceiro,
        Terceiros = Terceiro,
        Aluno = Utilizador,
        ResponsavelEducativo = EncarregadoDeEducacao,
        Titular = CustomerAccount,
        /// <summary>A customer signed in to the users' portal with its own account.</summary>
        ClientePortal = Terceiro
    }

    /// <summary>The cultures the users' portal offers (the cookie portal-culture).</summary>
    public enum PortalCultures
    {
        PT = 1,
        EN = 2
    }

    /// <summary>The installation's region (a licence gives it).</summary>
    public enum RegiaoEnum
    {
        Portugal = 0,
        MacauEChina = 1
    }

    /// <summary>The side of the till count a coin or note counts on.</summary>
    public enum FechoCaixaNumerarioTipos
    {
        Credito = 1
    }

    /// <summary>The outcome of making a document, as the scripts name it.</summary>
    public enum DocumentoResultTipos
    {
        Ok = 0,
        Erro = 1
    }


    /// <summary>What an image is (tblImagem.Tipo).</summary>
    public enum ImagemTipos
    {
        Pessoa = 1,
        Noticia = 2,
        Produto = 3,
        PensaoSocial = 4,
        /// <summary>The pictures of the sign-in page's levels (Nome: the position).</summary>
        Imagenslvl = 5
    }

    /// <summary>The profile of a card issued through NorlaRio (tblCartao.NorlaRioPerfil).</summary>
    public enum NorlaRioCartaoPerfil
    {
    }

    /// <summary>The state of a card issued through NorlaRio (tblCartao.NorlaRioEstado).</summary>
    public enum NorlaRioCartaoEstado
    {
    }

    /// <summary>What a logged read of data was about.</summary>
    public enum ActivityType
    {
        GestaoUtilizadores_Utilizador = 1
    }

    /// <summary>The state of a user's request of a document (tblRequisicaoUtilizador.Estado); Nenhum: not asked.</summary>
    public enum RequisicaoUtilizadorEstado
    {
        Nenhum = 0,
        Solicitada = 1,
        Pronta = 2,
        Entregue = 3
    }
}

namespace SIGE.Business.Enums
{
    /// <summary>Where a mobility authorisation (tblMobiBrivozaAutorizacao.Tipo) was given or changed.</summary>
    public enum MobiBrivozaOrigem
    {
        Importacao = 0,
        EditarDados = 1
    }
}
