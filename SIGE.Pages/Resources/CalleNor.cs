using System.Globalization;
using System.Resources;

namespace CalleNor
{
    /// <summary>UI strings (Resources/CalleNor.resx, embedded as CalleNor.Strings.resources).</summary>
    public class Strings
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("CalleNor.Strings", typeof(Strings).Assembly)); }
        }

        public static CultureInfo Culture { get; set; }

        public static string A_executar_pedido { get { return ResourceManager.GetString("A_executar_pedido", Culture); } }
        public static string PassErradaDemasidasVezes_minutos { get { return ResourceManager.GetString("PassErradaDemasidasVezes_minutos", Culture); } }
        public static string Relatorios { get { return ResourceManager.GetString("Relatorios", Culture); } }
        public static string ErroNaConfiguracaoDoSistema { get { return ResourceManager.GetString("ErroNaConfiguracaoDoSistema", Culture); } }
        public static string ErroInterno { get { return ResourceManager.GetString("ErroInterno", Culture); } }
        public static string UtilizadorInvalido { get { return ResourceManager.GetString("UtilizadorInvalido", Culture); } }
        public static string UtilizadorNaoEncontrado { get { return ResourceManager.GetString("UtilizadorNaoEncontrado", Culture); } }
    }
}
