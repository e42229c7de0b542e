/*
 * Serves the Porteiro screens: Index and the layout actions render the main page, and a child
 * action builds the left menu from the user's permissions. Each menu item loads a partial view by
 * AJAX into one shared container. Grid endpoints feed Kendo data sources with alerts, access
 * history, occupancy per zone and the terminals of the current station. AbrirPorta sends a
 * door-open request through the hardware hub. Every action first passes through OnActionExecuting,
 * which requires the AppPorteiro permission unless the action carries AllowAnonymous, and marks
 * which app is selected before the action runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using QuabeLor.Core;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using SIGE.Business.Data;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using QuabeLor.Pages.Models;
using QuabeLor.Pages.Extensions;
using QuabeLor.Pages.Controllers;
using QuabeLor.Pages.Menus;
using SIGE.Pages;
using SIGE.Business.Enums;
using SIGE.Pages.ViewModels.Gestor;
using CalleNor;
using SIGE.Business.Logica.Acessos;
using SIGE.Business.Types;
using QuabeLor.Core.Enums;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Data.Projections;
using SIGE.Business.SignalR;
using QuabeLor.Core.Hardware;
using SIGEPorteiro.Models;

namespace SIGEPorteiro.Controllers
{
    /// <summary>
    /// Session is read-only for these actions, and the controller is exported as IController so a
    /// MEF container can supply it. Authorize only requires a signed-in user; the AppPorteiro
    /// permission is checked separately in OnActionExecuting.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    [Authorize]
    [Export(typeof(IController))]
    public class PorteiroController : Controller
    {

        /// <summary>
        /// Used only by UtilizadorDentro_Read to log the current count.
        /// </summary>
        NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        // GET: /Porteiro/

        public ActionResult Index()
        {
            // The horizontal layout is the default entry page.
            return RedirectToAction("PorteiroHorizontal");
        }

        public ActionResult PorteiroHorizontal()
        {
            // The school name is read on every page load and handed to the view through ViewData.
            ViewData["NomeEscola"] = DOEscola.Get().Nome;
            return View();

        }

        public ActionResult PorteiroVertical(int? p)
        {

            // When p is absent the view gets 5, so /Porteiro/PorteiroVertical behaves like
            // /Porteiro/PorteiroVertical?p=5.
            ViewBag.Portas = p ?? 5;
            return View();

        }

        /// <summary>
        /// Can only be rendered from inside another view, never requested by URL. Each block below
        /// adds one item only when App.CheckSecurity grants its permission, so menu order follows
        /// block order and a user with no matching permission gets an empty menu. Most items load
        /// their action as a partial into #left-menu-ajax-container.
        /// </summary>
        [ChildActionOnly]
        public ActionResult MenuModuleLeft()
        {
            ViewBag.Message = "leftMenu";

            var menuData = new CMenu() { Name = "Porteiro.LeftMenu" };

            if (App.CheckSecurity("SaidaAcompanhada"))
            {
                var menuitem = menuData.AddItem();
                menuitem.Text = Strings.AcessoAcompanhado;
                menuitem.IconClass = "icon-saida-acompanhada";
                menuitem.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem.Controller = "Porteiro";
                // Items that record an access need a configured manual location. Without it the
                // item points at ErroSemLocalManual and gets no OnSuccess or OnFailure handlers.
                // The same check repeats for EntradaManual and Visitantes.
                if (App.Parametros.Porteiro.PorteiroLocalManual == null)
                {
                    menuitem.Action = "ErroSemLocalManual";
                }
                else
                {
                    menuitem.Action = "SaidasAcompanhadas";
                    // The client callbacks receive the action name and the displayed text as
                    // quoted string literals built by concatenation.
                    menuitem.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem.Action + "','" + menuitem.Text + "')";
                    menuitem.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem.Action + "','" + menuitem.Text + "')";
                }
                // The description string names the three keys this shortcut answers to; later
                // items pass their codes without a description.
                menuitem.ShortcutKey = new ShortcutKey("1", "Atalho para saídas acompanhadas (teclas: [1], [keypad 1] e [end])", 49, 97, 35);
            }

            // This one permission adds two items, the access history and the access query, each
            // with its own action and shortcut.
            if (App.CheckSecurity("ConsultarAcessos"))
            {
                var menuitem = menuData.AddItem();
                menuitem.Text = Strings.HistoricoDeAcessos;
                menuitem.IconClass = "icon-consultar-acessos";
                menuitem.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem.Controller = "Porteiro";
                menuitem.Action = "HistoricoDeAcessos";
                menuitem.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.ShortcutKey = new ShortcutKey("2", "Atalho para acessos (teclas: [2], [keypad 2] e [arrow down])", 50, 98, 40);

                var menuitem2 = menuData.AddItem();
                menuitem2.Text = Strings.ConsultaDeAcessos;
                menuitem2.IconClass = "icon-consultar-acessos";
                menuitem2.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem2.Controller = "Porteiro";
                menuitem2.Action = "ConsultaDeAcessos";
                menuitem2.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem2.Action + "','" + menuitem2.Text + "')";
                menuitem2.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem2.Action + "','" + menuitem2.Text + "')";
                menuitem2.ShortcutKey = new ShortcutKey("3", 51, 99, 34);


            }

            if (App.CheckSecurity("ConsultarHorarioUtilizador"))
            {
                var menuitem = menuData.AddItem();
                menuitem.Text = Strings.Horarios;
                menuitem.IconClass = "icon-horarios";
                menuitem.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem.Controller = "Porteiro";
                menuitem.Action = "Horarios";
                menuitem.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.ShortcutKey = new ShortcutKey("4", 52, 100, 37);

            }

            if (App.CheckSecurity("EntradaManual"))
            {
                var menuitem = menuData.AddItem();
                menuitem.Text = Strings.EntradaManual;
                menuitem.IconClass = "icon-entrada-manual";
                menuitem.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem.Controller = "Porteiro";
                if (App.Parametros.Porteiro.PorteiroLocalManual == null)
                {
                    menuitem.Action = "ErroSemLocalManual";
                }
                else
                {
                    menuitem.Action = "EntradaManual";
                    menuitem.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem.Action + "','" + menuitem.Text + "')";
                    menuitem.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem.Action + "','" + menuitem.Text + "')";
                }
                // Like the first item, this falls back to the error view when the manual location
                // is missing, but the shortcut is assigned in both cases.
                menuitem.ShortcutKey = new ShortcutKey("5", 53, 101, 12);
            }

            if (App.CheckSecurity("SubstituicaoCartao")) {

                var menuitem = menuData.AddItem();
                menuitem.Text = Strings.SubstituicaoCartao;
                menuitem.IconClass = "icon-substituir-cartao";
                menuitem.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem.Controller = "Porteiro";
                menuitem.Action = "SubstituirCartao";
                menuitem.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.ShortcutKey = new ShortcutKey("6", 54, 102, 39);

            }

            if (App.CheckSecurity("Visitantes")) {

                var menuitem = menuData.AddItem();
                menuitem.Text = Strings.Visitantes;
                menuitem.IconClass = "icon-visitantes";
                menuitem.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem.Controller = "Porteiro";
                if (App.Parametros.Porteiro.PorteiroLocalManual == null)
                {
                    menuitem.Action = "ErroSemLocalManual";
                }
                else
                {
                    menuitem.Action = "Visitantes";
                    menuitem.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem.Action + "','" + menuitem.Text + "')";
                    menuitem.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem.Action + "','" + menuitem.Text + "')";
                }
                menuitem.ShortcutKey = new ShortcutKey("7", 55, 103, 36);

            }

            if (App.CheckSecurity("UtilizadoresDentro"))
            {
                var menuitem = menuData.AddItem();
                menuitem.Text = Strings.UtilizadoresDentro;
                menuitem.IconClass = "icon-utilizadores-dentro";
                menuitem.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem.Controller = "Porteiro";
                menuitem.Action = "UtilizadorDentro";
                menuitem.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.ShortcutKey = new ShortcutKey("8", 56, 104, 33);

            }
            if (App.CheckSecurity("UltimoTempo"))
            {
                var menuitem = menuData.AddItem();
                menuitem.Text = Strings.UltimoTempoEFuros;
                menuitem.IconClass = "icon-ultimo-tempo";
                menuitem.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem.Controller = "Porteiro";
                menuitem.Action = "UltimoTempo";
                menuitem.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.ShortcutKey = new ShortcutKey("9", 57, 105);

            }
            if (App.CheckSecurity("Reunioes"))
            {
                var menuitem = menuData.AddItem();
                menuitem.Text = Strings.Reunioes;
                menuitem.IconClass = "icon-reunioes";
                menuitem.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem.Controller = "Porteiro";
                menuitem.Action = "Reunioes";
                menuitem.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.ShortcutKey = new ShortcutKey("10", 530, 1010, 120);

            }
            if (App.CheckSecurity("AbrirPorta"))
            {
                var menuitem = menuData.AddItem();
                menuitem.Text = Strings.AbrirPorta;
                menuitem.IconClass = "icon-saida-autorizada";
                menuitem.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                menuitem.Controller = "Porteiro";
                menuitem.Action = "AbrirPortaView";
                menuitem.AjaxOptions.OnSuccess = "showMenuContentAjax('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + menuitem.Action + "','" + menuitem.Text + "')";
                menuitem.ShortcutKey = new ShortcutKey("9", 57, 105);

            }

            if (App.CheckSecurity("DesligarPosto"))
            {
                var menu = menuData.AddItem();
                // Question marks are stripped from the shared label text before it is used as a
                // menu caption.
                menu.Text = Strings.DesligarComputador.Replace("?", "");
                menu.IconClass = "icon-desligar-posto";
                // This item has no controller or action; the client runs the given JavaScript call
                // instead of loading a partial.
                menu.JavaScriptCall = "quabelor.hardware.posto.fecharPosto()";
                menu.ShortcutKey = new ShortcutKey("0", 96, 48);

            }

            // The view receives the filled CMenu, even when no item was added.
            return PartialView("_MenuModuleLeft", menuData);
        }

        /// <summary>
        /// Target of the three menu items that need a manual location when none is configured.
        /// </summary>
        public ActionResult ErroSemLocalManual()
        {
            return PartialView("_ErroSemLocalManual");
        }

        public ActionResult SaidasAcompanhadas()
        {
            return PartialView("_SaidasAcompanhadas");
        }

        public ActionResult HistoricoDeAcessos()
        {
            return PartialView("_HistoricoDeAcessos");
        }

        public ActionResult ConsultaDeAcessos()
        {
            return PartialView("_ConsultaDeAcessos");
        }

        public ActionResult Horarios()
        {
            return PartialView("_Horarios");
        }

        public ActionResult EntradaManual()
        {
            return PartialView("_EntradaManual");
        }

        public ActionResult Reunioes()
        {
            return PartialView("_Reunioes");
        }

        public ActionResult AbrirPortaView()
        {
            return PartialView("_AbrirPorta");
        }

        public ActionResult SubstituirCartao()
        {
            return PartialView("_SubstituirCartao");
        }

        public ActionResult Visitantes()
        {
            return PartialView("_Visitantes");
        }

        public ActionResult UtilizadorDentro()
        {
            return PartialView("_UtilizadorDentro");
        }

        /// <summary>
        /// The posted AccessResult is bound from the request body and rendered as-is in the alert
        /// partial.
        /// </summary>
        [HttpPost]
        public ActionResult Alerta(AccessResult ar)
        {
            return PartialView("_Alerta", ar);
        }

        public ActionResult HistoricoAlertas()
        {
            return PartialView("_HistoricoAlertas");
        }

        public ActionResult Mensagens()
        {
            return PartialView("_Mensagens");
        }

        public ActionResult UltimoTempo()
        {
            return PartialView("_UltimoTempo");
        }

        /// <summary>
        /// Alerts are projected into the same PorteiroAcessosViewModel used by the access grid.
        /// Fields that alerts do not have are filled with constants: Direction 0, Granted false,
        /// Reason 'Atrio' and an empty PontoAcesso. Class and card come from left joins, so a user
        /// without a class or card still appears, with those columns null. ToDataSourceResult then
        /// applies the grid's paging, sorting and filtering from the request.
        /// </summary>
        public ActionResult HistoricoAlertas_Read([DataSourceRequest] DataSourceRequest request)
        {
            return Json(
                App.DB2.Query<DOAlertas>()
                    .LeftJoin(DOTurma.GetFirstTurmas(), "turmas", "turmas.refUtilizador = tblAlertas.refUtilizador")
                    .InnerJoin<DOUtilizador>("tblAlertas.refUtilizador = UtilizadorID", Join: true)
                    .LeftJoin(DOCartao.GetFirstCards(), "cartoes", "cartoes.refUtilizador=UtilizadorID")
                    .Columns("turmas.NomeTurma as ClassName",
                    "0 as Direction",
                    "tblUtilizador.Nome as Name",
                    "CardNumber",
                    "cast(0 as bit) as Granted",
                    "'Atrio' as Reason",
                    "Data as Time",
                    "tblUtilizador.refImagem as refImage",
                        "'' as PontoAcesso")
                    .Convert<PorteiroAcessosViewModel>("_Converted")
                    .ToDataSourceResult(request));
        }

        /// <summary>
        /// Returns the access records for the current station between two dates, with optional
        /// filters by text, group and class. The base query is built first, and each optional
        /// filter is then added to it in place.
        /// </summary>
        public ActionResult Acessos_Read([DataSourceRequest] DataSourceRequest request, DateTime inicio, DateTime fim, string txt = null, long grupoid = 0, long turmaid = 0)
        {
            // Local IDs configured for this station; the inner join below keeps only accesses at
            // these points, so a station with no locals gets an empty grid.
            var postos = DOConfigPorteiroPostoLocal.GetPorteiroByPosto(App.PostoID)
                                                        .Columns("refLocal")
                                                        .Where("refLocal is not null");

            // User, card and class are left joins, so an access with no known user still shows up.
            // The COALESCE columns then give an empty name, card -1 and UtilizadorID 0.
            var q = App.DB2.Query<DOUtilizadorAcesso>()
                        .InnerJoin<DOAcessoPonto>("tblUtilizadorAcesso.refPontoAcesso=AcessoPontoID", Join: true)
                        .InnerJoin<DOConfigPorteiroPostoLocal>(postos, "pontos", "tblUtilizadorAcesso.refPontoAcesso=pontos.refLocal")
                        .LeftJoin<DOUtilizador>("tblUtilizadorAcesso.refUtilizador = UtilizadorID", Join: true)
                        .LeftJoin<DOCartao>("tblCartao.CartaoID = tblUtilizadorAcesso.refCartao", Join: true)
                        .LeftJoin(DOTurma.GetFirstTurmas(), "turmas", "turmas.refUtilizador = tblUtilizadorAcesso.refUtilizador")
                        .LeftJoin(App.DB2.Query<DOPontoAcessoCamera>().Columns("refAcessoPonto as TemC").Distinct(), "Cm", "Cm.TemC = tblUtilizadorAcesso.refPontoAcesso")
                        .Columns("turmas.NomeTurma as ClassName",
                    "tblUtilizadorAcesso.InOut as Direction",
                    "COALESCE(tblUtilizador.Nome, '') as Name",
                    "COALESCE(CardNumber, -1) as CardNumber",
                    "tblUtilizador.Tipo as TipoUtilizador",
                    "COALESCE(UtilizadorID, 0) as UtilizadorID",
                        "cast(case when TipoAcesso=0 then 1 else 0 end as Bit) as Granted",
                        "tblUtilizadorAcesso.Motivo as Reason",
                    "tblUtilizadorAcesso.Obs",
                    "Hora as Time",
                    "tblUtilizador.refImagem as refImage",
                    "tblAcessoPonto.Nome as PontoAcesso",
                    "case when Cast(coalesce(Cm.TemC,0) as bit)=1 and @PodeVerCamara=1 then  cast(1 as bit) else cast(0 as bit) end  as TemCamara", "tblUtilizadorAcesso.UtilizadorAcessoID as ID")
                        .Where("cast(tblUtilizadorAcesso.data as Date)>=@inicio and cast(tblUtilizadorAcesso.data as date)<=@fim")
                        .Parameters(new
                        {
                            PodeVerCamara = App.CheckSecurity("VerVideoDeAcessos"), 
                            inicio, fim
                        });
            
            // A group id of 0 or below means no group filter. Otherwise only users listed in that
            // group are kept, through an IN subquery.
            if (grupoid > 0)
            {
                var o = App.DB2.Query<DOUtilizadorGrupos>()
                    .Where("refUtilizadorGrupo = @UtilizadorGrupo")
                    .Parameters(new { UtilizadorGrupo = grupoid })
                    .Columns("refUtilizador")
                    .Distinct();
                q.In<DOUtilizadorGrupos>("tblUtilizadorAcesso.refUtilizador", o);
            }
            if (turmaid > 0)
            {
                // Filters on the first class joined as turmas, so it matches users by that class
                // only.
                q.Where("turmas.refTurma = @Turma")
                    .Parameters(new { Turma = turmaid });
            }

            // The plate join and column must be added before the text search, because the search
            // below refers to tblUtilizadorAcessoInfo.Matricula when this setting is on.
            var registoMatricula = App.Parametros.Porteiro.RegistaMatricula;
            if (registoMatricula)
            {
                q.LeftJoin<DOUtilizadorAcessoInfo>("tblUtilizadorAcessoInfo.refUtilizadorAcesso = tblUtilizadorAcesso.UtilizadorAcessoID", Join: true)
                    .AddColumns("tblUtilizadorAcessoInfo.Matricula");

            }

            if (!string.IsNullOrWhiteSpace(txt))
            {
                // Spaces become wildcards, so "ana silva" becomes "%ana%silva%" and matches names
                // with other text between the two words. numberToSearch wraps the raw text, spaces
                // included.
                var textToSearch = string.Join("%", (txt ?? "").Split(' '));
                q.Parameters(new { textToSearch = "%" + textToSearch + "%", numberToSearch = "%" + txt + "%" });
                // Only an all-digit search also tries the card number; "1234" matches either a
                // name or a card containing 1234.
                if (txt.All(char.IsNumber))
                    q.Where("(tblUtilizador.Nome like @textToSearch OR  CardNumber like @numberToSearch)");
                else
                    q.Where("tblUtilizador.Nome like @textToSearch");

                if (registoMatricula)
                    q.WhereOR("tblUtilizadorAcessoInfo.Matricula like @textToSearch");
            }

            return Json(
                q.Convert<PorteiroAcessosViewModel>("_Converted")
                    .ToDataSourceResult(request));
            

        }

        public ActionResult UtilizadorDentro_Read([DataSourceRequest] DataSourceRequest request)
        {
            var udentro = DOAcessoLocalUtilizador.GetUtilizadoresDentro();
            // Only the first row's Quantity is logged, and 0 when the list is empty; the grid
            // itself gets every zone.
            var qtt = udentro.Any() ? udentro.ElementAt(0).Quantity : 0;
            var result = Json(
                udentro.Select(u =>new UtilizadorDentroViewModel(){ Zona = u.Name, Quantidade = u.Quantity })
                    .ToDataSourceResult(request));
            //Log de End Points
            Log.Info(Strings.UtilizadoresDentro + ": " + qtt.ToString());
            return result;
        }

        public ActionResult ReadTerminais([DataSourceRequest]DataSourceRequest request)
        {
            var postoID = App.PostoID;

            // Terminals whose access local is linked to the current station through
            // corPostoDadosExtra.
            var terminais = App.DB2
                .Query<DOAcessoTerminal>()
                .InnerJoin<DOAcessoLocal>("tblAcessoTerminal.refAcessoPonto = tblAcessoLocal.ID", Join: true)
                .InnerJoin<DOPostoDadosExtra>("tblAcessoLocal.ID = corPostoDadosExtra.refLocal", Join: true)
                .Where("corPostoDadosExtra.refPosto=@postoid")
                .Parameters(new { postoid = postoID })
                .ToList<LvAcessoTerminal>();

            var result = new List<TerminalInfo>();
            foreach (var t in terminais)
            {
                var info = new TerminalInfo();
                
                // A terminal keeps the first device reference found in this fixed order: Redecan,
                // Ethernet, Bioterminal, MxReader, UHFReader, CameraLPR, AccessIO. A terminal with
                // both a Redecan and an Ethernet reference is reported as Redecan.
                if (t.refRedecanCard.HasValue)
                {
                    info.Tipo = AcessoTerminalTipos.Redecan;
                    info.DeviceID = t.refRedecanCard.Value;
                }
                else if (t.refRedeEthernet.HasValue)
                {
                    info.Tipo = AcessoTerminalTipos.Ethernet;
                    info.DeviceID = t.refRedeEthernet.Value;
                }
                else if (t.refBioterminal.HasValue)
                {
                    info.Tipo = AcessoTerminalTipos.Bioterminal;
                    info.DeviceID = t.refBioterminal.Value;
                }
                else if (t.refMxReader.HasValue)
                {
                    info.Tipo = AcessoTerminalTipos.MxReader;
                    info.DeviceID = t.refMxReader.Value;
                }
                else if (t.refUHFReader.HasValue)
                {
                    info.Tipo = AcessoTerminalTipos.UHFReader;
                    info.DeviceID = t.refUHFReader.Value;
                }
                else if (t.refCameraLPR.HasValue)
                {
                    info.Tipo = AcessoTerminalTipos.CameraLPR;
                    info.DeviceID = t.refCameraLPR.Value;
                }
                else if (t.refAccessIO.HasValue)
                {
                    info.Tipo = AcessoTerminalTipos.AccessIO;
                    info.DeviceID = t.refAccessIO.Value;
                }

                // Terminals with none of these references are left out of the list.
                if (!info.Tipo.HasValue)
                    continue;

                info.ID = t.TerminalID;
                // Every listed terminal is reported with direction Entrada.
                info.Sentido = AcessoTipos.Entrada;

                result.Add(info);
            }



            return Json(result.ToDataSourceResult(request));
        }

        public ActionResult AbrirPorta(TerminalInfo terminal)
        {
            // The permission is checked here as well, since this action can be requested directly
            // and not only through the menu item.
            if (!App.CheckSecurity("AbrirPorta"))
                return Json(Result.Error("Sem permissão."));

            // Only Ethernet terminals are accepted; every other type returns an error without
            // contacting the hardware.
            if (terminal.Tipo != AcessoTerminalTipos.Ethernet)
                return Json(Result.Error("Funcionalidade não suportada pelo terminal."));

            // The request is handed to the hardware hub singleton. The success reply below only
            // confirms that it was sent, not that the door opened.
            HardwareHubInvoker.Instance.OpenDoor(terminal);


            return Json(Result.NewOk("Pedido enviado com sucesso"));


        }

        public ActionResult CustomWizardForm()
        {
            return PartialView("_CustomWizardForm");
        }

        /// <summary>
        /// Returns plain text: the validation errors joined with &lt;br /&gt; when the model is
        /// invalid, otherwise "OK".
        /// </summary>
        [HttpPost]
        public string CustomWizardForm(Wizard1ViewModel model)
        {
            if (!ModelState.IsValid)
            {
                var message = string.Join("<br />", ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage));
                return message;
            }

            return "OK";
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Only attributes placed directly on the action are looked up, not on the controller,
            // so AllowAnonymous must be on the action itself to skip the permission check.
            object[] actions = filterContext.ActionDescriptor.GetCustomAttributes(typeof(AllowAnonymousAttribute), false);
            var result = (actions).FirstOrDefault();
            // A user without AppPorteiro gets the SemPermissao view instead of the action. It is
            // sent as a partial for AJAX calls so it fits the menu container, and as a full view
            // otherwise. The base method is not called on this path.
            if (result == null && !App.CheckSecurity("AppPorteiro"))
            {
                AppManager.SetAppSelected((AppIDs)(-1000));

                if (filterContext.HttpContext.Request.IsAjaxRequest())
                {
                    filterContext.Result = new PartialViewResult { ViewName = "SemPermissao" };
                }
                else filterContext.Result = new ViewResult { ViewName = "SemPermissao" };

                
            }
            else
            {
                // Marks Porteiro as the selected app before the action runs; the denied path
                // stores -1000 cast to AppIDs instead.
                AppManager.SetAppSelected(AppIDs.Porteiro);
                base.OnActionExecuting(filterContext);
            }

        }

    }
}
