using System;
using System.IO;
using System.Linq;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using SIGE.Business.Apps;

namespace SIGE.Business
{
    /// <summary>
    /// Sets up the application's database: InitSystemOrRefresh applies the database scripts (idempotent: a missing
    /// table or column is created, existing data stays), SyncReports registers the report definition files, and
    /// TryRefreshDashboardAlunos recomputes the users dashboard table.
    /// </summary>
    public static class InitSystemManager
    {
        /// <summary>The table scripts, applied in this order, from the folder of the setting DatabaseScriptsFolder (the SQL
        /// functions, which need the database superuser, come from database/setup.sh).</summary>
        public static readonly string[] Scripts = { "schema.sql", "portal.sql" };

        public static Result InitSystemOrRefresh()
        {
            var folder = MapFolder(ConfigUtils.GetValue("DatabaseScriptsFolder", "~/App_Data/database"));
            try
            {
                var missing = Scripts.Where(s => !File.Exists(Path.Combine(folder, s))).ToList();
                if (missing.Count > 0) return Result.Error("Scripts em falta em " + folder + ": " + string.Join(", ", missing));
                foreach (var script in Scripts) App.DB2.Execute(File.ReadAllText(Path.Combine(folder, script)), null);
                return Result.NewOk(null, "Base de dados criada ou atualizada.");
            }
            catch (Exception ex)
            {
                return Result.Error("Erro ao criar ou atualizar a base de dados: " + ex.Message);
            }
        }

        /// <summary>Each report definition file (*.trdp, *.trdx) of the setting ReportsFolder gets its row in tblRelatorio.</summary>
        public static Result SyncReports()
        {
            var folder = MapFolder(ConfigUtils.GetValue("ReportsFolder", "~/Reports"));
            try
            {
                var files = Directory.Exists(folder)
                    ? Directory.GetFiles(folder).Where(f => f.EndsWith(".trdp", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".trdx", StringComparison.OrdinalIgnoreCase)).ToList()
                    : new System.Collections.Generic.List<string>();
                foreach (var file in files)
                    App.DB2.Execute("insert into tblRelatorio (Nome, Ficheiro, DataAlteracao) select @Nome, @Ficheiro, @Data " +
                            "where not exists (select 1 from tblRelatorio where Nome = @Nome); " +
                            "update tblRelatorio set Ficheiro = @Ficheiro, DataAlteracao = @Data where Nome = @Nome",
                            new { Nome = Path.GetFileNameWithoutExtension(file), Ficheiro = Path.GetFileName(file), Data = File.GetLastWriteTime(file) });
                return Result.NewOk((object)files.Count, files.Count + " relatórios sincronizados.");
            }
            catch (Exception ex)
            {
                return Result.Error("Erro ao sincronizar os relatórios: " + ex.Message);
            }
        }

        /// <summary>tblDashboardAlunos gets the current count of active users of each type.</summary>
        public static Result TryRefreshDashboardAlunos()
        {
            try
            {
                App.DB2.Execute("delete from tblDashboardAlunos; " +
                        "insert into tblDashboardAlunos (Tipo, Total, DataAtualizacao) " +
                        "select Tipo, count(*), localtimestamp from tblUtilizador where deleted = false group by Tipo", null);
                return Result.NewOk(null, "Dashboard de alunos atualizado.");
            }
            catch (Exception ex)
            {
                return Result.Error("Erro ao atualizar o dashboard de alunos: " + ex.Message);
            }
        }

        /// <summary>"~/x" is x under the application's folder (the site's root on the web).</summary>
        private static string MapFolder(string folder)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder.TrimStart('~', '/'));
        }
    }
}
