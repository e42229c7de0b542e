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
    }
}
