/*
 * Reports a changed site URL to a remote validation service and stores it once the service accepts
 * it. Static fields, shared by all callers, hold the last stored URL and the time of the last
 * attempt.
 */
using System.Collections.Specialized;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using QuabeLor.Core.Types;
using SIGE.Business;
using SIGE.Business.Data;

namespace JalroDex
{
    public class ComunicacaoUpdate
    {
        private static string URLDoSiteGravado;
        private static System.DateTime? DataUltimaTentativa;
        private static NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        
        public static void InformaURL(string urlDoSite)
        {
            // Allows at most one remote attempt per calendar day: after an attempt today, later
            // calls return at once, even with a different URL.
            if (DataUltimaTentativa.HasValue && (DataUltimaTentativa.Value.Date == System.DateTime.Now.Date)) return;

            if (string.IsNullOrEmpty(URLDoSiteGravado)) URLDoSiteGravado = SIGE.Business.Data.DOConfigParam.GetStringValue("UrlDoSite");
            // An unchanged URL returns before any request and without recording an attempt.
            if (urlDoSite == URLDoSiteGravado) return;
            
            // Starts as an error, so a thrown exception or a failed status leaves Ok false and
            // nothing is saved.
            Result result = Result.Error("");
            try
            {

                using (var client = new HttpClient())
                {

                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.BaseAddress = new System.Uri("https://updates.example");

                    var UID = SIGE.Business.Data.DOConfigParam.GetStringValue("EstabelecimentoUID");
                    NameValueCollection queryParams = HttpUtility.ParseQueryString(string.Empty);
                    queryParams.Add("estabelecimentoUID", UID);
                    queryParams.Add("url", urlDoSite);
                    
                    HttpResponseMessage response = client.GetAsync("api/WSMain/ValidaUrl?" + queryParams.ToString()).Result;
                    response.EnsureSuccessStatusCode();
                    result = response.Content.ReadAsAsync<Result>().Result;
                }
            }
            catch (System.Exception)
            {
            }
            if (result.Ok)
            {
                DOConfigParam.SaveParam("UrlDoSite", urlDoSite);
                URLDoSiteGravado = urlDoSite;
            }
            Log.Debug("URL SITE: " + urlDoSite);
            // Recorded whether or not the service accepted the URL, so a rejected URL is tried
            // again only on a later day.
            DataUltimaTentativa = System.DateTime.Now;
        }
    }
}
