using System;
using System.IO;
using Xunit;

namespace SIGE.Tests.Data
{
    /// <summary>Starts PostgreSQL and applies the schema with database/setup.sh, once for the data tests.</summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "database", "setup.sh"))) dir = dir.Parent;
            var psi = new System.Diagnostics.ProcessStartInfo("bash", "database/setup.sh")
            {
                WorkingDirectory = dir.FullName, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using (var p = System.Diagnostics.Process.Start(psi))
            {
                var output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new Exception("database/setup.sh: " + output);
            }
            // the program reads one active school year; a database earlier runs used may have been left with more
            SIGE.Business.Apps.App.DB2.Execute("update tblAnoLectivo set Activo = false where Activo and ID <> (select min(ID) from tblAnoLectivo where Activo)", null);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
