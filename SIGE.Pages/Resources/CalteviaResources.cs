using System.Globalization;
using System.Resources;

namespace CalteviaResources
{
    /// <summary>UI strings (Resources/CalteviaResources.resx, embedded as CalteviaResources.Strings.resources).</summary>
    public class Strings
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("CalteviaResources.Strings", typeof(Strings).Assembly)); }
        }

        public static CultureInfo Culture { get; set; }

        public static string CartoesPendentesEE { get { return ResourceManager.GetString("CartoesPendentesEE", Culture); } }
        public static string ExistemNCartoesComValidadeAExpirar { get { return ResourceManager.GetString("ExistemNCartoesComValidadeAExpirar", Culture); } }
        public static string Mensagem_nao_encontrada { get { return ResourceManager.GetString("Mensagem_nao_encontrada", Culture); } }
        public static string NaoTemPermissoesParaEfectuarEstaOperacao { get { return ResourceManager.GetString("NaoTemPermissoesParaEfectuarEstaOperacao", Culture); } }
        public static string Nao_e_possivel_efectuar_a_operacao_pois_o_servico_de_hardware_nao_esta_a_ser_executado { get { return ResourceManager.GetString("Nao_e_possivel_efectuar_a_operacao_pois_o_servico_de_hardware_nao_esta_a_ser_executado", Culture); } }
        public static string Pagina_inicial { get { return ResourceManager.GetString("Pagina_inicial", Culture); } }
        public static string SemPostoConfigurado { get { return ResourceManager.GetString("SemPostoConfigurado", Culture); } }
        public static string Sistema { get { return ResourceManager.GetString("Sistema", Culture); } }
        public static string TemNCartoesPendentesSolicitadosEE { get { return ResourceManager.GetString("TemNCartoesPendentesSolicitadosEE", Culture); } }
        public static string Acesso_indevido { get { return ResourceManager.GetString("Acesso_indevido", Culture); } }
        public static string AlarmedePanico { get { return ResourceManager.GetString("AlarmedePanico", Culture); } }
    
        public static string Aceder_a_venda_direta { get { return ResourceManager.GetString("Aceder_a_venda_direta", Culture); } }
        public static string Cartao { get { return ResourceManager.GetString("Cartao", Culture); } }
        public static string Confirmar { get { return ResourceManager.GetString("Confirmar", Culture); } }
        public static string Consumidas { get { return ResourceManager.GetString("Consumidas", Culture); } }
        public static string Desmarcar { get { return ResourceManager.GetString("Desmarcar", Culture); } }
        public static string Desmarcar_refeicoes { get { return ResourceManager.GetString("Desmarcar_refeicoes", Culture); } }
        public static string E_acede_ao_quiosque { get { return ResourceManager.GetString("E_acede_ao_quiosque", Culture); } }
        public static string Entrada { get { return ResourceManager.GetString("Entrada", Culture); } }
        public static string EntradaManual { get { return ResourceManager.GetString("EntradaManual", Culture); } }
        public static string EscolherConta { get { return ResourceManager.GetString("EscolherConta", Culture); } }
        public static string Marcadas { get { return ResourceManager.GetString("Marcadas", Culture); } }
        public static string Marcar { get { return ResourceManager.GetString("Marcar", Culture); } }
        public static string Passa_o_teu_cartao { get { return ResourceManager.GetString("Passa_o_teu_cartao", Culture); } }
        public static string Periodo { get { return ResourceManager.GetString("Periodo", Culture); } }
        public static string Pr_sub { get { return ResourceManager.GetString("Pr_sub", Culture); } }
        public static string Preco { get { return ResourceManager.GetString("Preco", Culture); } }
        public static string Produto { get { return ResourceManager.GetString("Produto", Culture); } }
        public static string Qtd { get { return ResourceManager.GetString("Qtd", Culture); } }
        public static string Refeicoes { get { return ResourceManager.GetString("Refeicoes", Culture); } }
        public static string Refeitorio { get { return ResourceManager.GetString("Refeitorio", Culture); } }
        public static string Registo_de_assiduidade { get { return ResourceManager.GetString("Registo_de_assiduidade", Culture); } }
        public static string Saida { get { return ResourceManager.GetString("Saida", Culture); } }
        public static string Voltar { get { return ResourceManager.GetString("Voltar", Culture); } }
    }
}
