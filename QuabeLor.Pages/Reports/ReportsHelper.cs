using System.Collections;
using System.IO;
using System.Web;
using QuabeLor.Core.Enums;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace QuabeLor.Reports.Helpers
{
    public static class ReportsHelper
    {
        /// <summary>Renders the report file of the folder with the parameters, in the format.</summary>
        public static RenderingResult RenderReport(string reportsPath, string reportFile, HttpRequestBase request, Hashtable deviceInfo, ReportFormat format, params Parameter[] parameters)
        {
            return new ReportProcessor().RenderReport(format.ToString(), Path.Combine(reportsPath, reportFile), deviceInfo, parameters);
        }
    }
}
