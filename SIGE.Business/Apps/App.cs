using System;
using System.Configuration;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Apps
{
    /// <summary>The application's entry to its data (DB2) and settings (Parametros). Other pieces of App live in their own files.</summary>
    public static partial class App
    {
        /// <summary>Used when the config file has no connection string named SIGE (database/setup.sh makes this role and database).</summary>
        public const string DefaultConnectionString = "Host=127.0.0.1;Port=5432;Database=sige;Username=sige;Password=sige";

        static readonly Lazy<Database> db2 = new Lazy<Database>(() =>
            new Database(ConfigurationManager.ConnectionStrings["SIGE"]?.ConnectionString ?? DefaultConnectionString));

        public static Database DB2
        {
            get { return db2.Value; }
        }

        public static readonly Parametros Parametros = new Parametros();
    }
}
