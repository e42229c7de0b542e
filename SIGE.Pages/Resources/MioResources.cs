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
        public static string _UtilizadorInativo { get { return ResourceManager.GetString("_UtilizadorInativo", Culture); } }
        public static string Acompanhado { get { return ResourceManager.GetString("Acompanhado", Culture); } }
        public static string Acompanhante { get { return ResourceManager.GetString("Acompanhante", Culture); } }
        public static string Aluno_nao_esta_matriculado_no_ano_letivo_atual { get { return ResourceManager.GetString("Aluno_nao_esta_matriculado_no_ano_letivo_atual", Culture); } }
        public static string CartaoComValidadeExpirada { get { return ResourceManager.GetString("CartaoComValidadeExpirada", Culture); } }
        public static string CartaoInativo { get { return ResourceManager.GetString("CartaoInativo", Culture); } }
        public static string CartaoNaoRegistado { get { return ResourceManager.GetString("CartaoNaoRegistado", Culture); } }
        public static string CartaoSemUtilizadorAtribuido { get { return ResourceManager.GetString("CartaoSemUtilizadorAtribuido", Culture); } }
        public static string Nao_existem_impressoras_configuradas { get { return ResourceManager.GetString("Nao_existem_impressoras_configuradas", Culture); } }
        public static string Posto_sem_refeitorios_para_visualizar { get { return ResourceManager.GetString("Posto_sem_refeitorios_para_visualizar", Culture); } }
        public static string PostoSemPontosDeAcessoAVisualizar { get { return ResourceManager.GetString("PostoSemPontosDeAcessoAVisualizar", Culture); } }
        public static string Tipo_de_cliente_nao_suportado { get { return ResourceManager.GetString("Tipo_de_cliente_nao_suportado", Culture); } }
        public static string Utilizador_nao_encontrado { get { return ResourceManager.GetString("Utilizador_nao_encontrado", Culture); } }
    }
}
