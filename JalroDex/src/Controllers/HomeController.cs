/*
 * Serves the portal home page, two anonymous image endpoints and the static helpers that build and
 * gate the navigation menu. Index and the menu both check the licence with DOLicenca.IsRalvoVan
 * first, and under that licence the portal offers only meals. Login and Escola load an image and
 * re-encode it as JPEG, falling back to a bundled SVG when none is stored. GetMainMenuItems
 * assembles the items for a menu location and takes its account children from contasMenu.
 * CanRenderMainMenuItem separately decides, by each item's MainMenuTipo, whether it is shown,
 * mostly from the App.Parametros.Web switches.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Extensions;
using QuabeLor.Core.Types;
using QuabeLor.Pages;
using MioResources;
using Newtonsoft.Json;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using SIGE.Business.Logica.Autenticacao;
using System.Web.Routing;
using System.Web.UI;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Models;
using System.Web.WebPages;
using System.Transactions;
using JalroDex.ViewModels;
using JalroDex.Enums;
using SIGE.Business.SIGA;

namespace JalroDex.Controllers
{
    /// <summary>
    /// Authorize on the class means every action needs an authenticated request unless it carries
    /// AllowAnonymous, as Error, Login and Escola do.
    /// </summary>
    [Authorize]
    public class HomeController : Controller
    {
        /// <summary>
        /// One logger shared by all instances of this controller.
        /// </summary>
        static Logger Log = LogManager.GetCurrentClassLogger();

        [AllowAnonymous]
        public ActionResult Error()
        {
            // Rendered as a partial view, so no layout is applied.
            return PartialView("Error");
        }

        public ActionResult Index()
        {
            // Under this licence the portal has only the meals area, so the home page forwards
            // there before any user check.
            if (DOLicenca.IsRalvoVan())
                return RedirectToAction("Index", "Meals");
            PortalUserInfo user = App.Operador as PortalUserInfo;
            // A customer account with no account selected (AccountSelected of 0) goes straight to
            // Transactions. contasMenu tests the same condition to build its single Cliente entry.
            if (user.AccountType == AuthenticationTypes.CustomerAccount && user.AccountSelected == 0)
            {
                return RedirectToAction("Index", "Transactions");
            }
            return View();
        }

        [AllowAnonymous]
        public ActionResult Login(int position)
        {
            MemoryStream ms = new MemoryStream();

            // The position is matched as text against the image's Nome among images of type
            // Imagenslvl, so position 3 looks for Nome "3". The first match is used.
            var imagem = App.DB2.Query<DOImagem>().Where("Tipo=@Tipo").Parameters(new { Tipo = ImagemTipos.Imagenslvl, Nome = position.ToString() }).Where("Nome=@Nome").FirstOrDefault();

            if (imagem == null)
            { //se tiver sem definet lvl devolvemos a img default
                // Server.MapPath turns the application-relative images folder into a disk path for
                // the bundled placeholder.
                String path = Path.Combine(Server.MapPath("~/Content/images"),
                                       "objecto_desconhecido.svg");
                // The open file stream is handed to FileStreamResult, which writes it out as the
                // response body.
                var stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                return new FileStreamResult(stream, "image/svg+xml");
            }

            // Save leaves the stream position at the end. Rewinding to 0 is needed, or the
            // response would be empty.
            imagem.Foto.Save(ms, ImageFormat.Jpeg);
            ms.Position = 0;
            return new FileStreamResult(ms, "image/jpeg");
        }

        [AllowAnonymous]
        public ActionResult Escola()
        {
            // Any failure becomes a 404 instead of an error page. This includes DOEscola.Get
            // returning null, which makes the Logo read throw.
            try
            {
                MemoryStream ms = new MemoryStream();
                var escola = DOEscola.Get();

                // With no logo stored, it falls back to the same placeholder SVG that Login uses.
                if (escola.Logo == null)
                {
                    String path = Path.Combine(Server.MapPath("~/Content/images"),
                                           "objecto_desconhecido.svg");
                    var stream = new FileStream(path, FileMode.Open, FileAccess.Read);

                    return new FileStreamResult(stream, "image/svg+xml");
                }
                escola.Logo.Save(ms, ImageFormat.Jpeg);
                // Rewound for the same reason as in Login.
                ms.Position = 0;

                return new FileStreamResult(ms, "image/jpeg");
            }
            catch (Exception)
            {
                return new HttpNotFoundResult();
            }
        }

        //Metodos Auxiliares para o Menu
        public static List<NamedItem<long, UtilizadorContaTipos>> contasMenu()
        {
            // Builds the account entries shown under Movimentos. A customer with no account
            // selected gets one entry labelled Normal and typed Cliente, whose ID is the
            // customer's refPlano, or 0 when that is null. Anyone else gets the accounts DOPlano
            // returns for the selected account ID.
            List<NamedItem<long, UtilizadorContaTipos>> contas = new List<NamedItem<long, UtilizadorContaTipos>>();
            PortalUserInfo user = App.Operador as PortalUserInfo;
            if (user.AccountType == AuthenticationTypes.CustomerAccount && user.AccountSelected == 0)
            {
                var conta = new NamedItem<long, UtilizadorContaTipos>(DOTerceiro.GetTerceiro(user.UserId).refPlano ?? 0, MioResources.Strings.Normal, UtilizadorContaTipos.Cliente);
                contas = new List<NamedItem<long, UtilizadorContaTipos>>();
                contas.Add(conta);
            }
            else
            {
                // AccountSelected serves as the user ID whose accounts are listed.
                long userForMealsID = user.AccountSelected;
                contas = DOPlano.GetContasByUtilizadorID(userForMealsID);
            }
            return contas;
        }

        /// <summary>
        /// Returns the menu items for menuLocation in display order and does not filter them;
        /// CanRenderMainMenuItem decides visibility per item from its MainMenuTipo. "primary" gets
        /// the main areas, "secondary" gets the account actions, and any other value gets neither,
        /// though the licence and SigeBox items below are still appended. user is read only when
        /// SIGA integration is active in the primary menu or under the IsBrivoza licence, so it
        /// must be supplied in those cases.
        /// </summary>
        public static List<MainMenuItem> GetMainMenuItems(string menuLocation = "primary", PortalUserInfo user = null)
        {
            var items = new List<MainMenuItem>();
            // Under this licence the menu is a single meals entry, returned before the accounts,
            // the location or any later item is considered.
            if (DOLicenca.IsRalvoVan())
            {
                items.Add(new MainMenuItem
                {
                    Action = "Index",
                    Controller = "Meals",
                    Label = MioResources.Strings.Refeicoes,
                    MainMenuTipo = MainMenuTipos.Refeicoes
                });
                return items;
            }
            // Computed for every location, though only the primary menu uses it.
            List<NamedItem<long, UtilizadorContaTipos>> contas = contasMenu();

            // Each account becomes a Transactions child whose route values carry its ID, name and
            // account type. For example, an account with ID 12 links to _Transaction with
            // CategoryID 12.
            var contasInMenu = contas.Select(item => new MainMenuItemChildren()
            {
                ID = item.ID,
                Label = item.Name,
                Controller = "Transactions",
                Action = "_Transaction",
                Parameters = new { CategoryID = item.ID, Name = item.Name, Tipo = item.Value }
            }).ToList();

            // The location must match exactly, since string.Equals on two strings is ordinal and
            // case-sensitive.
            if (string.Equals("primary", menuLocation))
            {
                items.Add(new MainMenuItem
                {
                    Action = "Index",
                    Controller = "Transactions",
                    Label = MioResources.Strings.Movimentos,
                    MainMenuTipo = MainMenuTipos.Movimentos,
                    Childrens = new List<MainMenuItemChildren>(contasInMenu)
                });
                items.Add(new MainMenuItem
                {
                    Action = "Index",
                    Controller = "Messages",
                    Label = MioResources.Strings.Mensagens,
                    MainMenuTipo = MainMenuTipos.Mensagens,
                    Childrens = new List<MainMenuItemChildren>()
                    {
                        new MainMenuItemChildren
                        {
                            // Child IDs number the sub-entries within their parent, starting at 1.
                            ID = 1,
                            Label = MioResources.Strings.Recebidas,
                            Controller = "Messages",
                            Action = "_Inbox"
                        },
                        new MainMenuItemChildren
                        {
                            ID = 2,
                            Label = MioResources.Strings.Enviadas,
                            Controller = "Messages",
                            Action = "_Sent"
                        }
                    }
                });

                // Under IsValnotra, reservation-type meals get the MenuMeals entry and other meal
                // types get Meals. Without that licence, an active SIGA integration replaces the
                // entry with an external link; otherwise the local Meals page is used.
                if (DOLicenca.IsValnotra())
                {
                    if (App.Parametros.Gerais.TipoDeRefeicoes == SIGEBusiness.Enums.TipoRefeicoes.Reservas)
                    {
                        items.Add(new MainMenuItem
                        {
                            Action = "Index",
                            Controller = "MenuMeals",
                            Label = MioResources.Strings.Menus,
                            MainMenuTipo = MainMenuTipos.MenuRefeicoes,
                        });
                    }
                    else
                    {
                        items.Add(new MainMenuItem
                        {
                            Action = "Index",
                            Controller = "Meals",
                            Label = MioResources.Strings.Refeicoes,
                            MainMenuTipo = MainMenuTipos.Refeicoes
                        });
                    }
                }
                else
                {
                    if (App.Parametros.Integracao.IntegracaoSIGAActiva)
                    {
                        var utilizador = DOUtilizador.GetById(user.UserId);
                        if (utilizador != null)
                        {
                            // The item is added only when the user exists and SIGA returns a link,
                            // so the meals entry can be absent. It carries a Url instead of
                            // Controller and Action.
                            string linkRefeicoes = SIGALogin.GetLinkRefeicoes(utilizador);
                            if (linkRefeicoes != null)
                            {
                                items.Add(new MainMenuItem
                                {
                                    Url = linkRefeicoes,
                                    Label = MioResources.Strings.Refeicoes,
                                    MainMenuTipo = MainMenuTipos.Refeicoes
                                });
                            }
                        }
                    }
                    else
                    {
                        items.Add(new MainMenuItem
                        {
                            Action = "Index",
                            Controller = "Meals",
                            Label = MioResources.Strings.Refeicoes,
                            MainMenuTipo = MainMenuTipos.Refeicoes
                        });
                    }
                }

                items.Add(new MainMenuItem
                {
                    Action = "Index",
                    Controller = "Grades",
                    Label = MioResources.Strings.Notas,
                    MainMenuTipo = MainMenuTipos.Notas
                });

                items.Add(new MainMenuItem
                {
                    Action = "Index",
                    Controller = "TakeAway",
                    Label = MioResources.Strings.TakeAway,
                    MainMenuTipo = MainMenuTipos.TakeAway
                });

                // Shares the Refeicoes label with the meals item but has its own MainMenuTipo,
                // which CanRenderMainMenuItem always hides.
                items.Add(new MainMenuItem
                {
                    Action = "Index",
                    Controller = "RefeicoesPreMarcadasCasa",
                    Label = MioResources.Strings.Refeicoes,
                    MainMenuTipo = MainMenuTipos.RefeicoesPreMarcadas
                });

                // Ementas is left out while SIGA integration is active.
                if (!App.Parametros.Integracao.IntegracaoSIGAActiva)
                {
                    items.Add(new MainMenuItem
                    {
                        Action = "Index",
                        Controller = "Ementas",
                        Label = MioResources.Strings.Ementas,
                        MainMenuTipo = MainMenuTipos.Ementas
                    });
                }

                items.Add(new MainMenuItem()
                {
                    Action = "Index",
                    Controller = "Access",
                    Label = MioResources.Strings.Acessos,
                    MainMenuTipo = MainMenuTipos.Acessos,
                    Childrens = new List<MainMenuItemChildren>()
                    {
                        new MainMenuItemChildren()
                        {
                            ID = 1,
                            Label = MioResources.Strings.Historico,
                            Controller = "Access",
                            Action = "_History"
                        },
                        new MainMenuItemChildren()
                        {
                            ID = 2,
                            Label = MioResources.Strings.AutorizacoesGerais,
                            Controller = "Access",
                            Action = "_GeneralAuths"
                        },
                        new MainMenuItemChildren()
                        {
                            ID = 3,
                            Label = MioResources.Strings.AutorizacaoEspecifica,
                            Controller = "Access",
                            Action = "_SpecificAuth"
                        }
                    }
                });

                items.Add(new MainMenuItem
                {
                    Action = "Index",
                    Controller = "Scheduler",
                    Label = MioResources.Strings.Horario,
                    MainMenuTipo = MainMenuTipos.Horario,
                    Childrens = new List<MainMenuItemChildren>()
                    {
                        new MainMenuItemChildren
                        {
                            ID = 1,
                            Label = MioResources.Strings.Horario,
                            Controller = "Scheduler",
                            Action = "_Scheduler"
                        },
                        new MainMenuItemChildren
                        {
                            ID = 2,
                            Label = MioResources.Strings.Disciplinas,
                            Controller = "Scheduler",
                            Action = "_Subjects"
                        },
                        new MainMenuItemChildren
                        {
                            ID = 3,
                            Label = MioResources.Strings.Professores,
                            Controller = "Scheduler",
                            Action = "_Teachers"
                        }
                    }
                });

                items.Add(new MainMenuItem
                {
                    Action = "Index",
                    Controller = "Documentation",
                    Label = MioResources.Strings.Documentos,
                    MainMenuTipo = MainMenuTipos.Documentos,
                    Childrens = new List<MainMenuItemChildren>()
                    {
                        new MainMenuItemChildren
                        {
                            ID = 1,
                            Label = MioResources.Strings.EmPreparacao,
                            Controller = "Documentation",
                            Action = "_Requested"
                        },
                        new MainMenuItemChildren
                        {
                            ID = 2,
                            Label = MioResources.Strings.Prontos,
                            Controller = "Documentation",
                            Action = "_Ready"
                        },
                        new MainMenuItemChildren
                        {
                            ID = 3,
                            Label = MioResources.Strings.Disponiveis,
                            Controller = "Documentation",
                            Action = "_ForAsking"
                        }
                    }
                });

                items.Add(new MainMenuItem()
                {
                    Action = "Index",
                    Controller = "Charging",
                    Label = MioResources.Strings.Carregamentos,
                    MainMenuTipo = MainMenuTipos.CarregarCartao
                });

                // Doors is built with its children, but CanRenderMainMenuItem returns false for
                // Portas in every case.
                items.Add(new MainMenuItem()
                {
                    Action = "Index",
                    Controller = "Doors",
                    Label = MioResources.Strings.Porta,
                    MainMenuTipo = MainMenuTipos.Portas,
                    Childrens = new List<MainMenuItemChildren>()
                    {
                        new MainMenuItemChildren()
                        {
                            ID = 1,
                            Label = MioResources.Strings.Historico,
                            Controller = "Doors",
                            Action = "_History"
                        },
                        new MainMenuItemChildren()
                        {
                            ID = 2,
                            Label = MioResources.Strings.AbrirPorta,
                            Controller = "Doors",
                            Action = "_RemoteControl"
                        },
                    }
                });

                // Adds one Store child per page from GetVisivelSigePortal, each passing its ID as
                // PosPaginaID. With no pages, Loja has an empty child list.
                var lojasVisiveis = DOPOSPagina.GetVisivelSigePortal();
                items.Add(new MainMenuItem()
                {
                    Action = "Index",
                    Controller = "Store",
                    Label = MioResources.Strings.Loja,
                    MainMenuTipo = MainMenuTipos.Loja,
                    Childrens = lojasVisiveis.Select(p => new MainMenuItemChildren()
                    {
                        ID = p.ID,
                        Label = p.Nome,
                        Controller = "Store",
                        Action = "_Loja",
                        Parameters = new { PosPaginaID = p.ID }
                    }).ToList()
                });

                items.Add(new MainMenuItem()
                {
                    Action = "Index",
                    Controller = "Candidaturas",
                    Label = MioResources.Strings.Candidaturas,
                    MainMenuTipo = MainMenuTipos.Candidaturas,
                    Childrens = new List<MainMenuItemChildren>()
                    {
                        new MainMenuItemChildren()
                        {
                            ID = 1,
                            Label = MioResources.Strings.Disponiveis,
                            Controller = "Candidaturas",
                            Action = "Disponiveis"
                        },
                        new MainMenuItemChildren()
                        {
                            ID = 2,
                            Label = MioResources.Strings.Fechadas,
                            Controller = "Candidaturas",
                            Action = "Fechadas"
                        }
                    }
                });

                // The label is a literal rather than a resource string, so it is not localised.
                items.Add(new MainMenuItem()
                {
                    Action = "Dependentes",
                    Controller = "Account",
                    Label = "Dependentes",
                    MainMenuTipo = MainMenuTipos.Dependentes
                });
            }
            else if (string.Equals("secondary", menuLocation))
            {
                // CanRenderMainMenuItem returns true for both secondary entries.
                items.Add(new MainMenuItem
                {
                    Action = "Pin",
                    Controller = "Account",
                    Label = MioResources.Strings.Alterar_Pin,
                    MainMenuTipo = MainMenuTipos.AlterarPin
                });

                items.Add(new MainMenuItem
                {
                    Action = "Profile",
                    Controller = "Account",
                    Label = MioResources.Strings.DadosUtilizador,
                    MainMenuTipo = MainMenuTipos.DadosUtilizador
                });
            }

            // Appended for any menuLocation. It is added only for an existing user who is a
            // guardian confirmed by IsEncarregado, a student or a teacher.
            if (DOLicenca.IsBrivoza())
            {
                var utilizador = DOUtilizador.GetById(user.UserId);
                if (utilizador != null && 
                    ((utilizador.Tipo == UtilizadorGrupoTipos.EncarregadoEducacao && user.IsEncarregado())
                    || utilizador.Tipo == UtilizadorGrupoTipos.Aluno
                    || utilizador.Tipo == UtilizadorGrupoTipos.Docente))
                {
                    items.Add(new MainMenuItem()
                    {
                        Action = "Index",
                        Controller = "MobiBrivoza",
                        Label = "MobiBrivoza",
                        MainMenuTipo = MainMenuTipos.MobiBrivoza
                    });
                }
            }


            // Also appended for any menuLocation whenever the POS box setting is on.
            // CanRenderMainMenuItem has no case for SigeBox, so it falls through to the default of
            // true.
            if (App.Parametros.POS.BoxAtiva)
            { //EMP-1659
                items.Add(new MainMenuItem()
                {
                    Action = "Index",
                    Controller = "SigeBoxes",
                    Label = MioResources.Strings.Sige_Box,
                    MainMenuTipo = MainMenuTipos.SigeBox
                });
            }

            return items;
        }

        /// <summary>
        /// True when the user ID maps to an operator with at least one security profile row. A user
        /// with no operator, or an operator with no profiles, gets false.
        /// </summary>
        public static bool CanRenderLinkDalraBex(PortalUserInfo loggedUser)
        {
            var operador = DOOperador.GetOperador(loggedUser.UserId);
            if (operador == null) return false;
            var perfis = App.DB2.Query<DOSecurityOperatorProfile>().Where("refOperador = @OperadorID").Parameters(new { OperadorID = operador.ID });
            if (perfis.Any() == false) return false;
            return true;
        }

        /// <summary>
        /// Decides visibility for one item type. Most cases combine a rule for customer accounts
        /// (IsCliente) with an App.Parametros.Web switch, and any type without a case, such as
        /// MobiBrivoza and SigeBox, is shown.
        /// </summary>
        public static bool CanRenderMainMenuItem(MainMenuTipos menuItemTipo, PortalUserInfo loggedUser)
        {
            var operatorUser = loggedUser;

            switch (menuItemTipo)
            {
                case MainMenuTipos.Movimentos:
                    // Depends only on its web switch, even for customers, whom Index sends to
                    // Transactions.
                    return (App.Parametros.Web.WebMenuMovimentos);

                case MainMenuTipos.Mensagens:
                    if (operatorUser.IsCliente())
                        return false;
                    return App.Parametros.Web.WebMenuMensagens;

                case MainMenuTipos.MenuRefeicoes:
                    // Hidden only when the licence is not Valnotra and meals are not
                    // reservation-based. If either condition holds, the WebMenuRefeicoes switch
                    // decides.
                    if (DOLicenca.IsValnotra() == false && App.Parametros.Gerais.TipoDeRefeicoes != SIGEBusiness.Enums.TipoRefeicoes.Reservas)
                        return false;
                    return App.Parametros.Web.WebMenuRefeicoes;
                case MainMenuTipos.Refeicoes:
                    // Customer accounts never see the meals entry; others follow WebMenuRefeicoes.
                    if (operatorUser.IsCliente())
                        return false;
                    return App.Parametros.Web.WebMenuRefeicoes;

                // Never shown, whatever the settings.
                case MainMenuTipos.Portas:
                    return false;

                case MainMenuTipos.Notas:
                    return (App.Parametros.Web.WebMenuNotas);

                case MainMenuTipos.TakeAway:
                    if (operatorUser.IsCliente())
                        return false;
                    return App.Parametros.Web.WebMenuTakeAway;

                case MainMenuTipos.Acessos:
                    if (operatorUser.IsCliente())
                        return false;
                    return App.Parametros.Web.WebMenuAcessos;

                case MainMenuTipos.Ementas:
                    //Os clientes nao escolhem uma conta logo nao devem visualizar as ementas.
                    if (operatorUser.IsCliente() && operatorUser.AccountSelected == 0)
                        return false;

                    return App.Parametros.Web.WebMenuEmentas;
                case MainMenuTipos.Loja:
                    // Same rule as Ementas: a customer without a selected account does not see the
                    // store.
                    if (operatorUser.IsCliente() && operatorUser.AccountSelected == 0)
                        return false;

                    return App.Parametros.Web.WebMenuLoja;
                case MainMenuTipos.Dependentes:
                    // The reverse of most cases: only customers may see Dependentes.
                    if (!operatorUser.IsCliente())
                        return false;
                    return App.Parametros.Web.WebMenuDependentes;
                case MainMenuTipos.AlterarPin:
                    return true;
                case MainMenuTipos.Candidaturas:
                    return (App.Parametros.Web.WebMenuCandidaturas);
                case MainMenuTipos.DadosUtilizador:
                    return true;
                case MainMenuTipos.Documentos:
                    if (operatorUser.IsCliente())
                        return false;
                    return (App.Parametros.Web.WebMenuDocumentos);
                case MainMenuTipos.CarregarCartao:
                    //EMP-1656
                    if (App.Parametros.Integracao.IntegracaoSIGAActiva && App.Parametros.Integracao.VendeProdutosPelaContaSIGA)
                        return false;

                    //Os Clientes nao possuem conta, logo nao devem aceder ao carregamento.
                    if (operatorUser.IsCliente())
                        return false;

                    // Users flagged with an insecure PIN cannot top up.
                    if (operatorUser.PinInseguro)
                        return false;

                    // Needs both the Multibanco visibility setting and the web menu switch to be
                    // on.
                    return App.Parametros.Multibanco.MultibancoVisivel && App.Parametros.Web.WebMenuCarregamento;

                case MainMenuTipos.RefeicoesPreMarcadas:
                    //Escondido logo a priori.
                    return false;

                case MainMenuTipos.Horario:
                    if (operatorUser.IsCliente())
                        return false;

                    return App.Parametros.Web.WebMenuHorarios;

                default:
                    break;
            }

            // Types without a case reach here and are shown.
            return true;
        }
    }
}
