using System.Collections.Generic;
using System.Linq;
using System.Resources;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Plugins;

namespace QuabeLor.Core
{
    /// <summary>The database the reports read (its connection string).</summary>
    public interface IReportDB
    {
        string ConnectionString { get; }
    }

    /// <summary>A report of the report list (tblRelatorio, which SyncReports fills): its file, its description and the security key
    /// that shows it, and where in the application it is listed (e.g. "leftmenu/Produtos").</summary>
    [Table("tblRelatorio")]
    public class ReportInfo
    {
        public string FileName { get; set; }
        public string Description { get; set; }
        public string SecurityKey { get; set; }
    }

    /// <summary>Services that the host sets at start-up for the shared libraries.</summary>
    public static class CommonServices
    {
        public static IReportDB InstanceReportDB { get; set; }
        /// <summary>Whether the host checks the operators' permissions (the web sites do).</summary>
        public static bool CheckPermission { get; set; }

        /// <summary>The reports listed at the location, by name, from the reports' database.</summary>
        public static List<ReportInfo> GetReportsByLocation(string location)
        {
            return new Database(InstanceReportDB.ConnectionString).Query<ReportInfo>()
                .Columns("Ficheiro as FileName", "Descricao as Description", "SecurityKey")
                .Where("deleted = false and Localizacao = @Location").Parameters(new { Location = location })
                .OrderBy("Nome").ToList();
        }

        /// <summary>The text of the UI string named text in the resources of the plug-in assemblies, else text itself.</summary>
        public static string TryTranslateOrReturn(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            foreach (var assembly in PluginEngine.LoadedAssemblies())
                foreach (var resources in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".resources")))
                {
                    var value = new ResourceManager(resources.Substring(0, resources.Length - ".resources".Length), assembly).GetString(text);
                    if (value != null) return value;
                }
            return text;
        }
    }
}
