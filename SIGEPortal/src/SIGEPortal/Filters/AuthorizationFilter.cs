/*
 * Runs before each MVC controller action and lets it proceed only if the user type, hardware
 * service, configured workstation, security keys and per-operator data permissions all allow it.
 * OnActionExecuting calls the checks in a fixed order. Each check either returns true to continue,
 * or sets filterContext.Result and returns false, which stops the chain and replaces the action's
 * output. SetupOperator rebuilds the principal from the "AUTH" cookie and applies the operator's
 * data filters before the security-key and parameter checks, which read App.Operador and
 * App.DOOperador. A denial is answered as a view, partial view, JSON error or empty Kendo
 * DataSourceResult, chosen by the attribute's ReturnResultType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Script.Serialization;
using System.Web.Security;
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages;
using QuabeLor.Core.Models.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.Models;
using QuabeLor.Pages.Enums;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Logica.Autenticacao;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Pages;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using SIGE.Business;

namespace SIGEPortal.Filters
{
    /// <summary>
    /// Global-style action filter; every method here writes its outcome into filterContext.Result
    /// rather than throwing, so a set Result is what blocks the action.
    /// </summary>
    public class AuthorizationFilter : ActionFilterAttribute
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Restores the principal for this request when the current thread has no SigeWebPrincipal
        /// with user info, by reading the forms ticket stored in the "AUTH" cookie; a request
        /// without that cookie is left untouched.
        /// </summary>
        public void SetupOperator(ActionExecutingContext filterContext)
        {
            var sigeWebIdentity = (Thread.CurrentPrincipal as SigeWebPrincipal)?.Identity as SigeWebIdentity;

            // Runs when the principal is not a SigeWebPrincipal, its identity is not a
            // SigeWebIdentity, or the identity carries no UserInfo; an already complete principal
            // skips all of this.
            if (!(Thread.CurrentPrincipal is SigeWebPrincipal && sigeWebIdentity != null)
               || sigeWebIdentity.UserInfo == null)
            {
                var cookie = filterContext.HttpContext.Request.Cookies["AUTH"];
                if (null != cookie)
                {
                    // The cookie value is handed to FormsAuthenticationTicketFactory, and its
                    // UserData is expected to hold either the marker "OAuth" or a JSON-serialised
                    // UserInfo.
                    var ticket = FormsAuthenticationTicketFactory.Create(cookie.Value);
                    var json = new JavaScriptSerializer();
                    // An OAuth ticket carries no JSON user info, so the method returns before any
                    // principal or data filter is set.
                    if (ticket.UserData == "OAuth")
                        return;
                    var uInfo = json.Deserialize<UserInfo>(ticket.UserData);
                    var identity = new SigeWebIdentity(ticket.Name, uInfo);
                    var sigeWebPrincipal = new SigeWebPrincipal(identity);
                    // Both HttpContext.User and Thread.CurrentPrincipal are assigned, because the
                    // checks in this filter read the thread principal while other MVC code reads
                    // the HTTP context user.
                    HttpContext.Current.User = sigeWebPrincipal;
                    Thread.CurrentPrincipal = sigeWebPrincipal;
                    Thread.CurrentPrincipal = HttpContext.Current.User;

                    // The "hostname" cookie identifies the workstation; when present, its value is
                    // stored on the deserialised user info as HostName.
                    if (HttpContext.Current.Request.Cookies["hostname"] != null)
                    {
                        uInfo.HostName = HttpContext.Current.Request.Cookies["hostname"].Value;
                    }

                    // Operator id defaults to 0 when UserInfo.OperadorId is null, so
                    // SetDataFilters always receives a number.
                    SIGE.Business.Apps.App.DB2.SetDataFilters(identity.UserInfo.OperadorId.GetValueOrDefault());
                }
            }
        }

        /// <summary>
        /// Order matters: user-type gate, hardware check, app selection and workstation check,
        /// principal setup, security keys, then parameter permissions. The hardware and workstation
        /// checks run before SetupOperator, so they see only the principal already on the thread.
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var sigeWebIdentity = (Thread.CurrentPrincipal as SigeWebPrincipal)?.Identity as SigeWebIdentity;

            // Portal users may only reach controllers whose ToString() starts with "JalroDex" (for
            // a controller that does not override ToString, its full type name); any other
            // controller gets the unauthorized response at once.
            if (sigeWebIdentity != null &&
                sigeWebIdentity.UserInfo is PortalUserInfo)
            {
                if (!filterContext.Controller.ToString().StartsWith("JalroDex"))
                {
                    SetUnauthorizedResponse(filterContext);
                    return;
                }
            }

            // A false result means filterContext.Result is already set, so the filter returns
            // without running later checks.
            if (!CheckHardwareInterfaceRequiredAttr(filterContext))
                return;

            // Paths are lower-cased before matching, so "/Apps/Gestor/Home" selects AppIDs.SIGE
            // just as "/apps/gestor/home" does.
            if (filterContext.HttpContext.Request.FilePath.ToLower().StartsWith("/apps/gestor/"))
            {
                AppManager.SetAppSelected(AppIDs.SIGE);
            }
            // For pos and quiosque only the bare root path needs a configured workstation.
            // Example: "/apps/pos/" starts and ends with "/apps/pos/" and is checked, while
            // "/apps/pos/venda" ends differently and is not. Every path under porteiro, refeitorio
            // and logger is checked.
            if (filterContext.HttpContext.Request.FilePath.ToLower().StartsWith("/apps/kids/"))
            {
                AppManager.SetAppSelected(AppIDs.KIDS);
            }
            else if (filterContext.HttpContext.Request.FilePath.ToLower().StartsWith("/apps/porteiro/") ||
                     filterContext.HttpContext.Request.FilePath.ToLower().StartsWith("/apps/refeitorio/") ||
                     filterContext.HttpContext.Request.FilePath.ToLower().StartsWith("/apps/pos/") && filterContext.HttpContext.Request.FilePath.ToLower().EndsWith("/apps/pos/") ||
                     filterContext.HttpContext.Request.FilePath.ToLower().StartsWith("/apps/pos") && filterContext.HttpContext.Request.FilePath.ToLower().EndsWith("/apps/pos") ||
                     filterContext.HttpContext.Request.FilePath.ToLower().StartsWith("/apps/quiosque/") && filterContext.HttpContext.Request.FilePath.ToLower().EndsWith("/apps/quiosque/") ||
                     filterContext.HttpContext.Request.FilePath.ToLower().StartsWith("/apps/quiosque") && filterContext.HttpContext.Request.FilePath.ToLower().EndsWith("/apps/quiosque") ||
                     filterContext.HttpContext.Request.FilePath.ToLower().StartsWith("/apps/logger/"))
            {
                // The redirect to the missing-workstation page is set inside
                // CheckPostoConfigurado; here we only stop.
                if (!CheckPostoConfigurado(filterContext))
                {
                    return;
                }
            }

            // Must run before CheckSecureAttr and ParametersValidation, since both depend on the
            // operator being known.
            SetupOperator(filterContext);

            if (!CheckSecureAttr(filterContext))
                return;

            // Data-permission failures share SetUnauthorizedResponse with the JalroDex gate;
            // success hands control to the base filter and the action runs.
            if (!ParametersValidation(filterContext))
                SetUnauthorizedResponse(filterContext);
            else
                base.OnActionExecuting(filterContext);
        }

        /// <summary>
        /// Builds the denial from the action's first SecureAttribute, searched with inherit true.
        /// Without one it is a plain 401 "Sem permissão".
        /// </summary>
        private void SetUnauthorizedResponse(ActionExecutingContext filterContext)
        {
            // GET requests need JsonRequestBehavior.AllowGet, because MVC refuses to return a
            // JsonResult to a GET when DenyGet is set.
            var isGet = filterContext.HttpContext.Request.HttpMethod.ToLower() == "get";
            var secAtt = filterContext.ActionDescriptor.GetCustomAttributes(typeof (SecureAttribute), true)
                .Select(p => p as SecureAttribute).FirstOrDefault();
            if (secAtt == null)
                filterContext.Result = new HttpStatusCodeResult(401, "Sem permissão");
            else
            {
                switch (secAtt.ReturnResultType)
                {
                    case ActionResultType.View:
                        // AJAX callers get the "SemPermissao" partial so it can be injected into
                        // the current page; full requests get the complete view.
                        if (filterContext.HttpContext.Request.IsAjaxRequest())
                            filterContext.Result = new PartialViewResult { ViewName = "SemPermissao" };
                        else
                            filterContext.Result = new ViewResult { ViewName = "SemPermissao" };
                        break;
                    case ActionResultType.JsonResult:
                        filterContext.Result = new JsonResult
                        {
                            Data = Result.Error(CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao),
                            JsonRequestBehavior = isGet ? JsonRequestBehavior.AllowGet : JsonRequestBehavior.DenyGet
                        };
                        break;
                    // DataSourceResult, Read and Save all answer with an empty Kendo
                    // DataSourceResult: Total 0, no rows and the error message, so grid widgets
                    // can show the error instead of failing to parse.
                    case ActionResultType.DataSourceResult:
                    case ActionResultType.Read:
                    case ActionResultType.Save:
                        filterContext.Result = new JsonResult
                        {
                            Data = new DataSourceResult
                            {
                                Total = 0,
                                Errors = new[] { CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao },
                                Data = new List<object>()
                            },
                            JsonRequestBehavior = isGet ? JsonRequestBehavior.AllowGet : JsonRequestBehavior.DenyGet
                        };
                        break;
                    // Any other ReturnResultType, including ShowMessage, falls back to a 401.
                    default:
                        filterContext.Result = new HttpStatusCodeResult(401, "Sem permissão");
                        break;
                }
            }
        }


        /// <summary>
        /// Returns false when any id value tagged with ParameterValidationAttribute lies outside
        /// the rows the operator may see for that filter type; true otherwise.
        /// </summary>
        private bool ParametersValidation(ActionExecutingContext filterContext)
        {

            // Without a resolved operator there are no permission rows to check against, so
            // validation passes.
            if (App.Operador == null || App.DOOperador == null)
                return true;

            // Direct integer parameters carrying the attribute; the value comes from
            // ActionParameters by parameter name, so a parameter missing from the request is
            // passed to Compare as null.
            var allAttrs = filterContext.ActionDescriptor.GetParameters().Where(
                                p => IsInteger(
                                    p.ParameterType) &&
                                    p.GetCustomAttributes(false).Any(
                                    a => a is ParameterValidationAttribute))
                                .Select(p => new
                                {
                                    att = p.GetCustomAttributes(false).FirstOrDefault(
                                        v => v is ParameterValidationAttribute) as ParameterValidationAttribute,
                                    value = filterContext.ActionParameters[p.ParameterName]
                                }).ToList();

            // Reference-type parameters, such as view models and collections, are walked by
            // reflection to gather tagged ids found inside them.
            var allRecursivesAttrs = filterContext.ActionDescriptor.GetParameters().Where(p => p.ParameterType.IsClass)
                .SelectMany(
                    x => GetObjectParameterValidationAttribute(filterContext.ActionParameters[x.ParameterName])
                        .Select(v => new { att = v.Key, value = v.Value })).ToList();

            allAttrs.AddRange(allRecursivesAttrs);

            List<DOPermissoesVisualizacao> permissoes;
            // Permissions are cached per operator under the key "DataFilter" plus the operator id,
            // in the "PermissoesVisualizacao" region. A miss loads them from the data layer by
            // DOOperador.ID and stores them for later requests.
            var cached = CacheLogic.Cache.Get<List<DOPermissoesVisualizacao>>("DataFilter" + App.Operador.OperadorId.GetValueOrDefault(), "PermissoesVisualizacao");
            if (!cached.Ok)
            {
                permissoes = DOPermissoesVisualizacao.GetPermissoesByOperador(App.DOOperador.ID);
                CacheLogic.Cache.AddOrUpdate<List<DOPermissoesVisualizacao>>("DataFilter" + App.Operador.OperadorId.GetValueOrDefault(), "PermissoesVisualizacao", permissoes);
            }
            else
            {
                permissoes = cached.Value;
            }
            // Rows without a Tipo are dropped; the rest are grouped by filter type, so each group
            // holds every row the operator has for one dimension.
            var invalid =
                (from p in permissoes where p.Tipo != null
                 group p by p.Tipo.GetValueOrDefault()
                     into v
                 select v).ToList();

            foreach (var par in allAttrs)
            {
                // No rows of that type means the operator is unrestricted on it, so the value is
                // not checked.
                var item = invalid.FirstOrDefault(p => p.Key == par.att.Type);
                if (item == null) continue;
                switch (par.att.Type)
                {
                    // The value must match at least one row of its type. Example: Estabelecimento
                    // rows with refEstabelecimento 5 and 7; value 7 passes, value 9 returns false
                    // and the request is refused.
                    case FilterTypes.Agrupamento:
                        if (!item.Any(p => Compare(p.refAgrupamento, par.value))) return false;
                        break;
                    case FilterTypes.Estabelecimento:
                        if (!item.Any(p => Compare(p.refEstabelecimento, par.value))) return false;
                        break;
                    case FilterTypes.Refeitorio:
                        if (!item.Any(p => Compare(p.refRefeitorio, par.value))) return false;
                        break;
                    case FilterTypes.Fornecedor:
                        if (!item.Any(p => Compare(p.refFornecedor, par.value))) return false;
                        break;
                    case FilterTypes.Usergroup:
                        if (!item.Any(p => Compare(p.refUtilizadorGrupo, par.value))) return false;
                        break;
                    // Filter types not listed here are never checked, even if permission rows
                    // exist for them.
                    default:
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Only Int32 and Int64 and their nullable forms count as ids; other numeric types such as
        /// Int16 or decimal are ignored by the validation.
        /// </summary>
        private bool IsInteger(Type parameterType)
        {
            return parameterType == typeof (Int64) ||
                   parameterType == typeof (Int32) ||
                   parameterType == typeof (Int64?) ||
                   parameterType == typeof (Int32?);
        }

        /// <summary>
        /// Collects (attribute, value) pairs from an object graph. Depth is limited: the top object
        /// is level 0, each nested object or collection adds one, and anything beyond level 3
        /// yields an empty list. Null objects also yield an empty list.
        /// </summary>
        public List<KeyValuePair<ParameterValidationAttribute, object>> GetObjectParameterValidationAttribute(
            object obj, int recursionLevel = 0)
        {
            var idValue = new List<KeyValuePair<ParameterValidationAttribute, object>>();

            if (recursionLevel > 3 || obj == null)
                return idValue;


            // Collections are entered one level deeper. Null items and bare integer items are
            // skipped, because a bare integer in a list carries no attribute of its own.
            if (typeof(IEnumerable).IsAssignableFrom(obj.GetType()))
            {
                recursionLevel++;

                var enumerable = obj as IEnumerable;
                if (enumerable != null)
                {
                    var enu = enumerable.GetEnumerator();
                    while (enu.MoveNext())
                    {
                        if (enu.Current == null)
                            continue;

                        if (!IsInteger(enu.Current.GetType()))
                            idValue.AddRange(GetObjectParameterValidationAttribute(enu.Current, recursionLevel));
                    }
                }

                return idValue;
            }

            // ReflectionCache supplies the object's properties. Unreadable properties and
            // properties of type Type are skipped, the latter so reflection metadata is not
            // walked.
            foreach (var prop in ReflectionCache.Get(obj).Properties)
            {
                if (!prop.CanRead ||
                    prop.PropertyType == typeof(Type))
                    continue;

                var idAttr = ParameterValidationAttribute.Get(prop);
                // A tagged integer property is added with its current value, which may be null for
                // a nullable property.
                if (IsInteger(prop.PropertyType))
                {
                    if (idAttr != null)
                        idValue.Add(new KeyValuePair<ParameterValidationAttribute, object>(idAttr, prop.GetValue(obj)));
                }
                else if (typeof(IEnumerable<Int64>).IsAssignableFrom(prop.PropertyType) ||
                         typeof(IEnumerable<Int64?>).IsAssignableFrom(prop.PropertyType) ||
                         typeof(IEnumerable<Int32?>).IsAssignableFrom(prop.PropertyType) ||
                         typeof(IEnumerable<Int32>).IsAssignableFrom(prop.PropertyType))
                {
                    idAttr = ParameterValidationAttribute.Get(prop);
                    if (idAttr != null)
                    {
                        var vals = prop.GetValue(obj) as IEnumerable;
                        if (vals != null)
                        {
                            var enu = vals.GetEnumerator();
                            while (enu.MoveNext())
                            {
                                idValue.Add(new KeyValuePair<ParameterValidationAttribute, object>(idAttr, enu.Current));
                            }
                        }
                    }
                }
                else if (prop.PropertyType.IsClass)
                {
                    idValue.AddRange(GetObjectParameterValidationAttribute(prop.GetValue(obj), recursionLevel + 1));
                }
            }
            return idValue;
        }


        /// <summary>
        /// True when the value equals the permitted id or is 0; a null value also passes, so an
        /// unset or zero id never blocks a request. Example: value 12 against id 12 is true, 0 is
        /// true for any id, and any other runtime type returns false.
        /// </summary>
        private bool Compare(long? id, object value)
        {
            if (value == null) return true;
            if (value.GetType() == typeof(Int64?))
                return ((Int64?)value).Value == id || ((Int64?)value) == 0;
            if (value.GetType() == typeof(Int64))
                return ((Int64)value) == id || ((Int64)value) == 0;
            if (value.GetType() == typeof(Int32))
                return ((Int32)value) == id || ((Int32)value) == 0;

            return false;
        }


        /// <summary>
        /// Only applies to actions marked with HardwareInterfaceRequiredAttribute. It needs a
        /// "hostname" cookie naming a workstation that DOPosto knows; otherwise it answers
        /// according to the attribute's ReturnResultType.
        /// </summary>
        private bool CheckHardwareInterfaceRequiredAttr(ActionExecutingContext filterContext)
        {
            var hardwareAttr = filterContext.ActionDescriptor.GetCustomAttributes(typeof(HardwareInterfaceRequiredAttribute), true)
                .FirstOrDefault() as HardwareInterfaceRequiredAttribute;

            var isGet = filterContext.HttpContext.Request.HttpMethod.ToLower() == "get";

            if (hardwareAttr != null)
            {
                // No cookie means the local hardware service has not identified this machine, so
                // the HardwareInterfaceRequired view or error is returned.
                if (System.Web.HttpContext.Current.Request.Cookies["hostname"] == null)
                {
                    switch (hardwareAttr.ReturnResultType)
                    {
                        case ActionResultType.View:
                            if (filterContext.HttpContext.Request.IsAjaxRequest())
                            {
                                filterContext.Result = new PartialViewResult { ViewName = "HardwareInterfaceRequired" };
                                return false;
                            }

                            filterContext.Result = new ViewResult { ViewName = "HardwareInterfaceRequired" };
                            return false;
                        case ActionResultType.JsonResult:
                            filterContext.Result = new JsonResult
                            {
                                Data =
                                Result.Error(
                                CalteviaResources.Strings.Nao_e_possivel_efectuar_a_operacao_pois_o_servico_de_hardware_nao_esta_a_ser_executado),
                                JsonRequestBehavior = isGet ? JsonRequestBehavior.AllowGet : JsonRequestBehavior.DenyGet
                            };
                            return false;
                        case ActionResultType.DataSourceResult:
                            filterContext.Result = new JsonResult
                            {
                                Data =
                                new DataSourceResult
                                {
                                    Total = 0,
                                    Errors =
                                    new[]
                                    {
                                        CalteviaResources.Strings
                                            .Nao_e_possivel_efectuar_a_operacao_pois_o_servico_de_hardware_nao_esta_a_ser_executado
                                    },
                                    Data = new List<object>()
                                },
                                JsonRequestBehavior = isGet ? JsonRequestBehavior.AllowGet : JsonRequestBehavior.DenyGet
                            };
                            return false;
                        // A ReturnResultType other than View, JsonResult or DataSourceResult, such
                        // as Read or Save, lets the action proceed even without the cookie.
                        default:
                            return true;
                    }
                }
                else if (System.Web.HttpContext.Current.Request.Cookies["hostname"] != null
                    && !DOPosto.ExistsByName(System.Web.HttpContext.Current.Request.Cookies["hostname"].Value)
                    )
                {
                    switch (hardwareAttr.ReturnResultType)
                    {
                        case ActionResultType.View:
                            if (filterContext.HttpContext.Request.IsAjaxRequest())
                            {
                                filterContext.Result = new PartialViewResult { ViewName = "SemPostoConfiguradoPartial" };
                                return false;
                            }

                            filterContext.Result = new ViewResult { ViewName = "SemPostoConfiguradoPartial" };
                            return false;
                        case ActionResultType.JsonResult:
                            filterContext.Result = new JsonResult
                            {
                                Data = Result.Error(CalteviaResources.Strings.SemPostoConfigurado),
                                JsonRequestBehavior = isGet ? JsonRequestBehavior.AllowGet : JsonRequestBehavior.DenyGet
                            };
                            return false;
                        case ActionResultType.DataSourceResult:
                            filterContext.Result = new JsonResult
                            {
                                Data =
                                new DataSourceResult
                                {
                                    Total = 0,
                                    Errors =
                                    new[]
                                    {
                                        CalteviaResources.Strings.SemPostoConfigurado
                                    },
                                    Data = new List<object>()
                                },
                                JsonRequestBehavior = isGet ? JsonRequestBehavior.AllowGet : JsonRequestBehavior.DenyGet
                            };
                            return false;
                        // As above, unhandled result types let the action run.
                        default:
                            return true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Redirects to Account/SemPostoConfigurado when App.Posto is null, unless the action
        /// itself carries AllowAnonymous; the attribute is looked up with inherit false.
        /// </summary>
        private bool CheckPostoConfigurado(ActionExecutingContext filterContext)
        {
            var allowAnonymous =
                filterContext.ActionDescriptor.GetCustomAttributes(typeof(AllowAnonymousAttribute), false).FirstOrDefault();
            if (allowAnonymous == null && App.Posto == null)
            {
                // Child actions are never redirected, since a redirect cannot replace a fragment
                // rendered inside a parent view; they pass through even without a workstation.
                if (!filterContext.IsChildAction)
                {
                    var routeDictionary = new RouteValueDictionary();
                    routeDictionary.Add("action", "SemPostoConfigurado");
                    routeDictionary.Add("controller", "Account");
                    filterContext.Result = new RedirectToRouteResult(routeDictionary);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Allows the action if the operator can execute any one of its SecureAttribute keys, so
        /// several attributes act as alternatives. An action with no SecureAttribute is always
        /// allowed.
        /// </summary>
        private bool CheckSecureAttr(ActionExecutingContext filterContext)
        {
            var secAttrs = filterContext.ActionDescriptor.GetCustomAttributes(typeof(SecureAttribute), true)
                .Select(p => p as SecureAttribute).ToList();

            if (secAttrs.Any(p => App.DOOperador != null && App.DOOperador.CanExecute(p.SecurityKey)) &&
                        App.DOOperador != null) return true;

            if (secAttrs.Count <= 0) return true;

            var isGet = filterContext.HttpContext.Request.HttpMethod.ToLower() == "get";

            // When refused, the first attribute's ReturnResultType shapes the answer; here
            // ShowMessage is grouped with JsonResult.
            switch (secAttrs.FirstOrDefault().ReturnResultType)
            {
                case ActionResultType.View:
                    if (filterContext.HttpContext.Request.IsAjaxRequest())
                    {
                        filterContext.Result = new PartialViewResult { ViewName = "SemPermissao" };
                        return false;
                    }

                    filterContext.Result = new ViewResult { ViewName = "SemPermissao" };
                    return false;
                case ActionResultType.JsonResult:
                case ActionResultType.ShowMessage:
                    filterContext.Result = new JsonResult
                    {
                        Data = Result.Error(CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao),
                        JsonRequestBehavior = isGet ? JsonRequestBehavior.AllowGet : JsonRequestBehavior.DenyGet
                    };
                    return false;
                case ActionResultType.DataSourceResult:
                case ActionResultType.Read:
                case ActionResultType.Save:
                    filterContext.Result = new JsonResult
                    {
                        Data = new DataSourceResult
                        {
                            Total = 0,
                            Errors = new[] { CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao },
                            Data = new List<object>()
                        },
                        JsonRequestBehavior = isGet ? JsonRequestBehavior.AllowGet : JsonRequestBehavior.DenyGet
                    };
                    return false;
                // Any other ReturnResultType returns true, so the action runs even though no key
                // matched.
                default:
                    return true;
            }
        }
    }
}
