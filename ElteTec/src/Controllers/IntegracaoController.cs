/*
 * Integration endpoints for the Inovar link. None carries a security attribute, so each one checks
 * the request headers itself. Test and Activate need the apikey header to equal IOsApiKey, while
 * TestaLigacao compares the headers with the key and NIF stored for the Inovar link. Activate
 * saves the link settings only when the caller's client NIF matches the main school's, then clears
 * the cached parameters and returns the licence.
 */
using ElteTec.Models;
using IntegracoesDeDados.Logica.Inovar;
using QuabeLor.Core.Types;
using NLog;
using SIGE.Business.Data;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace ElteTec.Controllers
{
    public class IntegracaoController : ApiController
    {
        private const string IOsApiKey = "YOUR_API_KEY";

        [HttpGet]
        public IHttpActionResult Ping() { return Ok(); }

        [HttpGet]
        public IHttpActionResult TestaLigacao()
        {
            var dados = InovarApiService.GetDadosParaLigacaoInovar();
            
            // Without a stored key every call is refused. Otherwise the apikey header must match
            // it exactly, and the NIF header is checked only when it is present.
            if (string.IsNullOrWhiteSpace(dados.ApiKey))
                return StatusCode(HttpStatusCode.Forbidden);
            else
            { 
                if (!Request.Headers.Contains("apikey") || Request.Headers.GetValues("apikey").First() != dados.ApiKey)
                {
                    return StatusCode(HttpStatusCode.Forbidden);
                }

                if (Request.Headers.Contains("NIF") && Request.Headers.GetValues("NIF").First() != dados.NIF)
                {
                    return StatusCode(HttpStatusCode.Forbidden);
                }
            }

            return Ok();
        }

        [HttpGet]
        public IHttpActionResult Test()
        {
            if (!ValidateApiKey())
            {
                return StatusCode(HttpStatusCode.Forbidden);
            }

            using (var inovar = new InovarApiService(true))
            {
                // The reply mirrors the status code that the Inovar service returns for its own
                // connection test, and the call blocks until that task completes.
                var resp = inovar.TestaLigacao().Result;
                return StatusCode(resp.StatusCode);
            }
        }

        [HttpPost]
        public ApiLicenca Activate(ApiLigacao ligacao)
        {
            var licenca = new ApiLicenca();

            // Every failed check still returns an ApiLicenca. It is empty if the school is not
            // found, and carries Nome and NIF but no Value after a NIF mismatch.
            if (!ValidateApiKey())
                return licenca;

            var esc = DOEscola.GetPricipal();
            if (esc == null)
                return licenca;

            licenca.Nome = esc.Nome;
            licenca.NIF = esc.NIF;


            // Both NIFs are trimmed before comparing. A missing NIF on either side stops here,
            // before any setting is saved.
            if (string.IsNullOrEmpty(ligacao.NIFCliente) || string.IsNullOrEmpty(esc.NIF) || ligacao.NIFCliente.Trim() != esc.NIF.Trim())
                return licenca;

            DOConfigParam.SaveParam("IntegracaoInovarAtiva", ligacao.Ativar.ToString());
            DOConfigParam.SaveParam("UrlApiInovar", ligacao.EndrecoInovar);
            DOConfigParam.SaveParam("ApiKeyInovar", ligacao.SharedKey);
            // Cached entries under scopes starting with Parameters are dropped, so later reads see
            // the three saved settings.
            SIGE.Business.Apps.CacheLogic.Cache.DeleteScopeStartWith("Parameters");

            var chave = DOLicenca.GetChaveUtilizacao();
            licenca.Value = chave.Utilizacao;

            return licenca;
        }

        private bool ValidateApiKey()
        {
            return Request.Headers.Contains("apikey")
                && Request.Headers.GetValues("apikey").First() == IOsApiKey;
        }
    }
}
