using QuabeLor.Core;
using SIGE.Business.Apps;

namespace SIGE.Business
{
    /// <summary>The reports read the application's database.</summary>
    public class ReportDB : IReportDB
    {
        public string ConnectionString
        {
            get { return App.DB2.ConnectionString; }
        }
    }
}
