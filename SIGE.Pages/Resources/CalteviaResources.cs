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
        public static string AutorizacaoRegistada { get { return ResourceManager.GetString("AutorizacaoRegistada", Culture); } }
        public static string Autorizo_o_meu_filho_a_sair_das_instalacoes_da_escola__com_a_minha_permissao__na_seguinte_situacao_ { get { return ResourceManager.GetString("Autorizo_o_meu_filho_a_sair_das_instalacoes_da_escola__com_a_minha_permissao__na_seguinte_situacao_", Culture); } }
        public static string Detalhes { get { return ResourceManager.GetString("Detalhes", Culture); } }
        public static string Download { get { return ResourceManager.GetString("Download", Culture); } }
        public static string Enviar { get { return ResourceManager.GetString("Enviar", Culture); } }
        public static string Movimentos { get { return ResourceManager.GetString("Movimentos", Culture); } }
        public static string Nao_foi_possivel_comunicar_com_o_servidor { get { return ResourceManager.GetString("Nao_foi_possivel_comunicar_com_o_servidor", Culture); } }
        public static string Posto { get { return ResourceManager.GetString("Posto", Culture); } }
        public static string Saldo { get { return ResourceManager.GetString("Saldo", Culture); } }
        public static string Saldo_Atual { get { return ResourceManager.GetString("Saldo_Atual", Culture); } }
        public static string Sem_informacao_para_apresentar { get { return ResourceManager.GetString("Sem_informacao_para_apresentar", Culture); } }
        public static string Valnotra_sige { get { return ResourceManager.GetString("Valnotra_sige", Culture); } }
        public static string É_necessário_preencher_a_descricao { get { return ResourceManager.GetString("É_necessário_preencher_a_descricao", Culture); } }
    }
}
