/*
 * Gates Web API actions on a token before they run. On systems whose licence ID differs from one
 * fixed value, OnActionExecuting first accepts a valid "token" header, checked by
 * APIAuthenticationManager for general integration. Otherwise it falls back to ValidateToken, and
 * a null principal sets a 401 response that stops the action. ValidateToken reads a Bearer JWT and
 * checks its signature against the configured secret key, returning null instead of throwing on
 * any failure.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Security.Claims;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using QuabeLor.Pages;
using System.Web.Caching;

namespace Magic
{
    public class ApiSecurityAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Leaving Response unset lets the action run; setting it short-circuits the pipeline and
        /// returns that reply instead.
        /// </summary>
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (DOLicenca.SysID() != "VALVINOR")
            {

                // Only the first value of the "token" header is used; a missing or empty header
                // skips this check entirely.
                string tokenString = actionContext.Request.Headers.Contains("token") ? actionContext.Request.Headers.GetValues("token").FirstOrDefault() : null;

                if (!string.IsNullOrEmpty(tokenString))
                {
                    // An invalid header token does not reject the request by itself; control falls
                    // through to the JWT check below.
                    if (APIAuthenticationManager.IsTokenValid(tokenString, QuabeLor.Pages.Enums.APITipos.IntegracaoGeral))
                        return;
                }
            }

            // Lifetime is always validated here, so an expired JWT gets the 401 reply.
            ClaimsPrincipal principal = ValidateToken(actionContext.Request, out _, true);
            if (principal != null)
            {
                // O token é válido
            }
            else
            {
                // O token é inválido, você pode retornar um erro ou realizar outra ação
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized, "Token inválido");
            }
        }

        public static ClaimsPrincipal ValidateToken(HttpRequestMessage request, out SecurityToken validatedToken, bool ValidateLifetime = true)
        {
            // Set before any early return so callers get null when no usable header is present.
            validatedToken = null;

            // Obtém o cabeçalho de autorização do pedido
            AuthenticationHeaderValue authHeader = request.Headers.Authorization;

            // Verifica se o cabeçalho de autorização está presente e é do tipo Bearer (JWT)
            if (authHeader == null || authHeader.Scheme != "Bearer" || string.IsNullOrEmpty(authHeader.Parameter))
            {
                // The scheme comparison is ordinal and case-sensitive, so a scheme written as
                // "bearer" is rejected here.
                return null;
            }

            // Obtém o token JWT do cabeçalho de autorização
            string token = authHeader.Parameter;

            // Chave de segurança usada para verificar a assinatura do token (deve ser a mesma usada para criar o token)
            byte[] key = Encoding.UTF8.GetBytes(App.Parametros.Integracao.MagicApiSecretKey); // Deve ser a mesma chave usada para gerar o token

            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();

            // Issuer and audience are not checked, only the signature and, when ValidateLifetime
            // is true, the expiry; any exception from the handler, such as a bad signature or an
            // expired token, yields null.
            try
            {
                // Verifica e decodifica o token JWT
                ClaimsPrincipal principal = tokenHandler.ValidateToken(token, new TokenValidationParameters
                {
                    ValidateIssuer = false, // Não estamos validando o emissor neste exemplo
                    ValidateAudience = false, // Não estamos validando o público-alvo neste exemplo
                    ValidateIssuerSigningKey = true,
                    ValidateLifetime = ValidateLifetime,
                    IssuerSigningKey = new SymmetricSecurityKey(key)
                }, out validatedToken);

                // O token é válido, você pode acessar as claims (informações do usuário) aqui, se necessário

                return principal;
            }
            catch (Exception)
            {
                // O token é inválido
                return null;
            }
        }
    }
}
