using System.Globalization;
using System.Resources;

namespace MioResources
{
    /// <summary>UI strings (Resources/MioResources.resx, embedded as MioResources.Strings.resources).</summary>
    public class Strings
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("MioResources.Strings", typeof(Strings).Assembly)); }
        }

        public static CultureInfo Culture { get; set; }

        public static string Alertas { get { return ResourceManager.GetString("Alertas", Culture); } }
        public static string ChamadaAcompanhada { get { return ResourceManager.GetString("ChamadaAcompanhada", Culture); } }
        public static string Concluido { get { return ResourceManager.GetString("Concluido", Culture); } }
        public static string CredenciaisDeAcessoInvalidas { get { return ResourceManager.GetString("CredenciaisDeAcessoInvalidas", Culture); } }
        public static string EmailDesconhecido { get { return ResourceManager.GetString("EmailDesconhecido", Culture); } }
        public static string EmAtualizacao { get { return ResourceManager.GetString("EmAtualizacao", Culture); } }
        public static string ENecessarioConfigurarPostoServidor { get { return ResourceManager.GetString("ENecessarioConfigurarPostoServidor", Culture); } }
        public static string Entrar { get { return ResourceManager.GetString("Entrar", Culture); } }
        public static string Faturacao { get { return ResourceManager.GetString("Faturacao", Culture); } }
        public static string GestorDescricao { get { return ResourceManager.GetString("GestorDescricao", Culture); } }
        public static string Login { get { return ResourceManager.GetString("Login", Culture); } }
        public static string Menu { get { return ResourceManager.GetString("Menu", Culture); } }
        public static string N_cartao { get { return ResourceManager.GetString("N_cartao", Culture); } }
        public static string NovaPasswordEnviada { get { return ResourceManager.GetString("NovaPasswordEnviada", Culture); } }
        public static string NumeroDeCartaoOuPinErrado { get { return ResourceManager.GetString("NumeroDeCartaoOuPinErrado", Culture); } }
        public static string PasswordExpirada { get { return ResourceManager.GetString("PasswordExpirada", Culture); } }
        public static string PorFavorAguarde { get { return ResourceManager.GetString("PorFavorAguarde", Culture); } }
        public static string PorteiroDescricao { get { return ResourceManager.GetString("PorteiroDescricao", Culture); } }
        public static string POSDescricao { get { return ResourceManager.GetString("POSDescricao", Culture); } }
        public static string QuiosqueDescricao { get { return ResourceManager.GetString("QuiosqueDescricao", Culture); } }
        public static string RefeitorioDescricao { get { return ResourceManager.GetString("RefeitorioDescricao", Culture); } }
        public static string SemAplicacoes { get { return ResourceManager.GetString("SemAplicacoes", Culture); } }
        public static string Senha { get { return ResourceManager.GetString("Senha", Culture); } }
        public static string VerMais { get { return ResourceManager.GetString("VerMais", Culture); } }
        public static string VerMenus { get { return ResourceManager.GetString("VerMenus", Culture); } }
        public static string ARefeicaoNaoEstaMarcadaParaHoje { get { return ResourceManager.GetString("ARefeicaoNaoEstaMarcadaParaHoje", Culture); } }
        public static string Entre { get { return ResourceManager.GetString("Entre", Culture); } }
        public static string ErroInserirTerceiro { get { return ResourceManager.GetString("ErroInserirTerceiro", Culture); } }
        public static string Local_invalido { get { return ResourceManager.GetString("Local_invalido", Culture); } }
        public static string Ocorreu_um_erro_ao_realizar_a_operacao { get { return ResourceManager.GetString("Ocorreu_um_erro_ao_realizar_a_operacao", Culture); } }
        public static string Utilizador_nao_encontrado { get { return ResourceManager.GetString("Utilizador_nao_encontrado", Culture); } }
        public static string e { get { return ResourceManager.GetString("e", Culture); } }
        public static string AbrirPorta { get { return ResourceManager.GetString("AbrirPorta", Culture); } }
        public static string Acessos { get { return ResourceManager.GetString("Acessos", Culture); } }
        public static string Alterar_Pin { get { return ResourceManager.GetString("Alterar_Pin", Culture); } }
        public static string AutorizacaoEspecifica { get { return ResourceManager.GetString("AutorizacaoEspecifica", Culture); } }
        public static string AutorizacoesGerais { get { return ResourceManager.GetString("AutorizacoesGerais", Culture); } }
        public static string Candidaturas { get { return ResourceManager.GetString("Candidaturas", Culture); } }
        public static string Carregamentos { get { return ResourceManager.GetString("Carregamentos", Culture); } }
        public static string Cliente { get { return ResourceManager.GetString("Cliente", Culture); } }
        public static string Confirmar_cancelar_ementa { get { return ResourceManager.GetString("Confirmar_cancelar_ementa", Culture); } }
        public static string Confirmar_ementa { get { return ResourceManager.GetString("Confirmar_ementa", Culture); } }
        public static string Conta_seleccionada { get { return ResourceManager.GetString("Conta_seleccionada", Culture); } }
        public static string DadosUtilizador { get { return ResourceManager.GetString("DadosUtilizador", Culture); } }
        public static string Dia { get { return ResourceManager.GetString("Dia", Culture); } }
        public static string Disciplinas { get { return ResourceManager.GetString("Disciplinas", Culture); } }
        public static string Disponiveis { get { return ResourceManager.GetString("Disponiveis", Culture); } }
        public static string Documentos { get { return ResourceManager.GetString("Documentos", Culture); } }
        public static string EmPreparacao { get { return ResourceManager.GetString("EmPreparacao", Culture); } }
        public static string Ementas { get { return ResourceManager.GetString("Ementas", Culture); } }
        public static string EncarregadoEducacao { get { return ResourceManager.GetString("EncarregadoEducacao", Culture); } }
        public static string Enviadas { get { return ResourceManager.GetString("Enviadas", Culture); } }
        public static string Fechadas { get { return ResourceManager.GetString("Fechadas", Culture); } }
        public static string Foto { get { return ResourceManager.GetString("Foto", Culture); } }
        public static string Historico { get { return ResourceManager.GetString("Historico", Culture); } }
        public static string Horario { get { return ResourceManager.GetString("Horario", Culture); } }
        public static string InterrupcaoEscolar { get { return ResourceManager.GetString("InterrupcaoEscolar", Culture); } }
        public static string Loja { get { return ResourceManager.GetString("Loja", Culture); } }
        public static string Mensagens { get { return ResourceManager.GetString("Mensagens", Culture); } }
        public static string Menus { get { return ResourceManager.GetString("Menus", Culture); } }
        public static string Movimentos { get { return ResourceManager.GetString("Movimentos", Culture); } }
        public static string Normal { get { return ResourceManager.GetString("Normal", Culture); } }
        public static string Notas { get { return ResourceManager.GetString("Notas", Culture); } }
        public static string Perdera_as_refeicoes_marcadas_para_esta_semana_ { get { return ResourceManager.GetString("Perdera_as_refeicoes_marcadas_para_esta_semana_", Culture); } }
        public static string Porta { get { return ResourceManager.GetString("Porta", Culture); } }
        public static string Professores { get { return ResourceManager.GetString("Professores", Culture); } }
        public static string Prontos { get { return ResourceManager.GetString("Prontos", Culture); } }
        public static string Recebidas { get { return ResourceManager.GetString("Recebidas", Culture); } }
        public static string Refeicoes { get { return ResourceManager.GetString("Refeicoes", Culture); } }
        public static string Saldo { get { return ResourceManager.GetString("Saldo", Culture); } }
        public static string SaldoSiga { get { return ResourceManager.GetString("SaldoSiga", Culture); } }
        public static string Sige_Box { get { return ResourceManager.GetString("Sige_Box", Culture); } }
        public static string TakeAway { get { return ResourceManager.GetString("TakeAway", Culture); } }
        public static string Tem_a_certeza_que_quer_cancelar_a_ementa_ { get { return ResourceManager.GetString("Tem_a_certeza_que_quer_cancelar_a_ementa_", Culture); } }
        public static string Utilizador { get { return ResourceManager.GetString("Utilizador", Culture); } }
        public static string Valnotra_sige { get { return ResourceManager.GetString("Valnotra_sige", Culture); } }
        public static string VersaoSoftware { get { return ResourceManager.GetString("VersaoSoftware", Culture); } }
        public static string CampoObrigatorio { get { return ResourceManager.GetString("CampoObrigatorio", Culture); } }
        public static string Tipo { get { return ResourceManager.GetString("Tipo", Culture); } }
        public static string Password { get { return ResourceManager.GetString("Password", Culture); } }
    }
}
