/*
 * Serves the Gestor area of the web app: it marks the Gestor app and a module as selected, builds
 * the left navigation menu, and checks the AppGestor permission before each action that lacks
 * [AllowAnonymous]. MenuModuleLeft builds a CMenu through LoadCMenuItems. That method uses two
 * helpers for the users and products groups and LoadReports for report entries, and it picks
 * entries from parameters, license checks, operator flags and stored report definitions. The
 * module actions select their module, then either redirect to a local page or render the module
 * view with the operator's dashboard profile. State is shared through the AppManager and
 * GestorModuloManager selections, the Estabelecimento session value and ViewBag. The remaining
 * actions render sample views or return fixed or generated data.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Web.Mvc;
using QuabeLor.Core.Types;
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages.Menus;
using MioResources;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Apps.Security;
using SIGE.Business.Enums;
using SIGEBusiness.Enums;
using SIGE.Pages;
using IntegracoesDeDados.Logica.AT;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using SIGE.Pages.ViewModels.Gestor;
using System.Collections.Generic;
namespace SIGEGestor.Areas.Gestor.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user through [Authorize]. The Export attribute
    /// publishes the controller as an IController so a composition container can find it.
    /// OnActionExecuting, at the end of the class, also checks the AppGestor permission before any
    /// action body runs and substitutes the SemPermissao view when the check fails.
    /// </summary>
    [Authorize]
    [Export(typeof(IController))]
    public class MainController: Controller
    {
        /// <summary>
        /// Entry page of the area: marks the Gestor app and the user-management module as selected,
        /// then returns the partial view. NoStore with a zero duration keeps the response out of
        /// the output cache, so each request reruns both selections instead of serving a stored
        /// copy.
        /// </summary>
        [OutputCache(NoStore=true,Duration=0,VaryByParam="None")]
        public ActionResult Index()
        {
            AppManager.SetAppSelected(AppIDs.AppGestor);
            GestorModuloManager.SetModuloSelected(GestorModuloIDs.GestaoDeUtilizadores);
            return PartialView();
        }

        /// <summary>
        /// Builds the left menu tree and the flags that the _MenuModuleLeft partial needs.
        /// LoadCMenuItems fills the tree before the series check runs. ViewBag carries the series
        /// state both as the string "true" or "false" and as a bool, so views that read either form
        /// see the same answer.
        /// </summary>
        public ActionResult MenuModuleLeft()
        {
            ViewBag.Message = "leftMenu";
            CMenu model = new CMenu { Name = "Gestor.LeftMenu" };
            LoadCMenuItems(model);
            // Asks ATSeriesService.HaveSeriesPorComunicar; only a true answer leads to the block
            // that also sets the DataInicioPrevUtiliz start date.
            bool haveSeriesPorComunicar = IntegracoesDeDados.Logica.AT.ATSeriesService.HaveSeriesPorComunicar();
            if (haveSeriesPorComunicar)
            {
                ViewBag.HaveSeriesPorComunicar = "true";
                ViewBag.BoolHaveSeriesPorComunicar = true;
                // The date comes from DB2.Now, not from the web server clock. When today's date is
                // on or after the fixed cutoff in the code, the value is tomorrow's date; before
                // the cutoff, the value is the cutoff itself. For example, on the cutoff day the
                // result is the following day, and a week before it the result is the cutoff.
                ViewBag.DataInicioPrevUtiliz = SIGE.Business.Apps.App.DB2.Now.Date >= new DateTime(2023, 1, 1) ? SIGE.Business.Apps.App.DB2.Now.AddDays(1).Date : new DateTime(2023, 1, 1);
            }
            else
            {
                // DataInicioPrevUtiliz is not assigned in this branch, so views must not read it
                // when the bool is false.
                ViewBag.BoolHaveSeriesPorComunicar = false;   
                ViewBag.HaveSeriesPorComunicar = "false";
            }
            // The view name is given explicitly because the action name MenuModuleLeft differs
            // from the partial's name, _MenuModuleLeft.
            return PartialView("_MenuModuleLeft", model);
        }
        
        /// <summary>
        /// Adds one report entry under parent. Each entry points at ReportByName on
        /// GestorReportViewer and passes the report name and display text as route values, so the
        /// viewer can load the report by name. securityKey fills the same fifth argument slot that
        /// the menu builders fill with keys such as Modulo_Acessos, and it defaults to
        /// SemSeguranca.
        /// </summary>
        public void AddReport(MenuItemDataChild parent, string name, string text, string securityKey="SemSeguranca")
        {
            parent.AddSubChild(text, "", "ReportByName", "GestorReportViewer", securityKey, true, ".main-content .main-content-inner", "", true, new { reportName = name, reportText = text }, null, null);
        }

        /// <summary>
        /// Stores the chosen establishment id in session under Estabelecimento and answers with an
        /// OK Result as JSON. A null id is stored as a null value; the key is not removed.
        /// </summary>
        public ActionResult MudaEstabelecimento([ParameterValidation(FilterTypes.Igual)] long? estabelecimento)
        {
            // Looks for the key by exact, case-sensitive comparison against the current session
            // keys. If the key is found, its value is overwritten; otherwise a new entry is added.
            if (Session.Keys.Cast<String>().ToList().Exists(p => p == "Estabelecimento"))
                Session["Estabelecimento"] = estabelecimento;
            else
                Session.Add("Estabelecimento", estabelecimento);

            // The OK Result carries an empty message, and every path through the method reaches
            // this line.
            return Json(Result.NewOk(""));
        }
        
        /// <summary>
        /// Fills the left menu tree. Top-level groups are appended with AddItem in the order built
        /// here: dashboard, users, access, optional attendance, activities and lockers, meals,
        /// products, financial, other modules, optional AAAF, tools, and reports last. AddChild
        /// adds entries under a group and AddSubChild is called on those entries; the fifth
        /// argument is the security key. ".main-content .main-content-inner" is the CSS selector
        /// passed with each entry.
        /// </summary>
        private void LoadCMenuItems(CMenu model)
        {
            // Both integration flags are read once and reused. The SIGA flag gates the
            // social-loading entries under Financeiro, the SIGA tool group and the meal tools; the
            // Inovar flag gates the manual sync entry.
            bool integracaoSIGA = App.Parametros.Integracao.IntegracaoSIGAActiva;
            bool integracaoInovar = App.Parametros.Integracao.IntegracaoInovarAtiva;
            GestorModuloManager.GetModuloID();
            // The dashboard group has empty action and controller arguments, so it only holds
            // children. Each child opens DashboardMain with its own key (DashboardUtilizadores,
            // DashboardRefeicoes and so on), so each dashboard can be granted separately.
            var item = model.AddItem(MioResources.Strings.DashBoard, "icon-left-menu-dashboard", "", "", "SemSeguranca", true, "");
            item.AddChild(MioResources.Strings.Utilizadores, "icon-left-menu-menu", "Utilizadores","DashboardMain", "DashboardUtilizadores", true, ".main-content .main-content-inner");
            item.AddChild(MioResources.Strings.Refeicoes, "icon-left-menu-menu", "Refeicoes", "DashboardMain", "DashboardRefeicoes", true, ".main-content .main-content-inner");
            item.AddChild(MioResources.Strings.Produtos, "icon-left-menu-menu", "Produtos","DashboardMain", "DashboardProdutos", true, ".main-content .main-content-inner");
            item.AddChild(MioResources.Strings.Acessos, "icon-left-menu-menu", "Acessos", "DashboardMain", "DashboardAcessos", true, ".main-content .main-content-inner");
            item.AddChild(MioResources.Strings.Movimentos, "icon-left-menu-menu", "Movimentos", "DashboardMain", "DashboardMovimentos", true, ".main-content .main-content-inner");
          
            // The helper returns the users group holding only its Lista entry; cards, classes and
            // the other user entries are appended to that returned node below.
            var itemUtilizadores = LoadCMenuUtilizadoresItens(model, ".main-content .main-content-inner");

            // Cards container gated by Modulo_Utilizadores. Creating cards and finishing a request
            // share the CriarEditarCartoes key, while the request history entry uses SemSeguranca.
            var itemCartoes = itemUtilizadores.AddChild(MioResources.Strings.Cartoes, "icon-left-menu-cartoes", "", "", "Modulo_Utilizadores");
            itemCartoes.AddSubChild(MioResources.Strings.Listagem_de_cartoes, "", "IndexByGroup", "Cartao", "VerCartoes", true, ".main-content .main-content-inner");
            itemCartoes.AddSubChild(MioResources.Strings.CriarCartoes, "", "EditView", "CartaoCriacao", "CriarEditarCartoes", true, ".main-content .main-content-inner");
            itemCartoes.AddSubChild(MioResources.Strings.FinalizarPedido, "", "Index", "CartaoFinalizarPedido", "CriarEditarCartoes", true, ".main-content .main-content-inner");
            itemCartoes.AddSubChild("Histórico de pedidos", "", "Index", "HistoricoPedidosCartao", "SemSeguranca", true, ".main-content .main-content-inner");
            // Classes appear only when ModoEmpresa is false. The same flag also removes the
            // tier-change and school-year tools and the Turmas tool group further down.
            if (App.Parametros.Gerais.ModoEmpresa == false)
                itemUtilizadores.AddChild(MioResources.Strings.Turmas, "icon-left-menu-turmas", "Index", "Turma", "Turmas", true, ".main-content .main-content-inner");
            // Entry opening Utilizador/IndexSemBiometria, added only when BioUsaFPI is set.
            if (App.Parametros.Biometria.BioUsaFPI)
                itemUtilizadores.AddChild("Sem Biometria", "icon-left-menu-utilizadores", "IndexSemBiometria", "Utilizador", "SemSeguranca", true, ".main-content .main-content-inner");
            itemUtilizadores.AddChild(MioResources.Strings.AcompanhantesAcompanhados, "icon-left-menu-acompanhantes", "AcompanhantesAcompanhados", "UtilizadorAcompanhantes", "SemSeguranca", true, ".main-content .main-content-inner");
           
            // The not-enrolled list is hidden when EscondeAnoLectivo is set, and it reuses the
            // ListaUtilizadores key of the main user list.
            if (App.Parametros.Gerais.EscondeAnoLectivo == false)
                itemUtilizadores.AddChild(MioResources.Strings.Nao_inscritos, "icon-left-menu-turmas", "IndexNaoInscritos", "Utilizador", "ListaUtilizadores", true, ".main-content .main-content-inner");

            // Adds a Relatorios child under the users group when report definitions exist at
            // leftmenu/GestaoUtilizadores; see LoadReports.
            LoadReports(itemUtilizadores, ".main-content .main-content-inner", "GestaoUtilizadores");

            // Access group gated by Modulo_Acessos. The location-permissions entry reuses the
            // AcessosSalas key of the room-access entry, so both are granted together.
            var itemAcessos = model.AddItem(MioResources.Strings.Acessos, "icon-left-menu-acessos", "", "", "Modulo_Acessos");
            itemAcessos.AddChild(MioResources.Strings.Acesso_em_locais, "icon-left-menu-acesso-locais", "HistoricoAcessosIndex", "Acesso", "Acesso_em_locais", true, ".main-content .main-content-inner");
            itemAcessos.AddChild(MioResources.Strings.Acessos_a_autocarros, "icon-left-menu-acesso-locais", "index", "AutocarroAcesso", "Autocarros", true, ".main-content .main-content-inner");
            itemAcessos.AddChild(MioResources.Strings.AcessosSalas, "icon-left-menu-acesso-locais", "Index", "AcessoSala", "AcessosSalas", true, ".main-content .main-content-inner");
            itemAcessos.AddChild(MioResources.Strings.PermissoesEmLocais, "icon-left-menu-acesso-locais", "Index", "PermissoesLocais", "AcessosSalas", true, ".main-content .main-content-inner");
            // Accompanied-exit container: both sub-entries open ChamadaAcompanhadaInfo (Historico
            // and Ativas) under the same AppChamadaAcompanhada key as the container.
            var itemChamadaAcompanhada = itemAcessos.AddChild(MioResources.Strings.ChamadaAcompanhada, "icon-left-menu-ferramentas", "", "", "AppChamadaAcompanhada");
            itemChamadaAcompanhada.AddSubChild(MioResources.Strings.SaidasAcompanhadas, "", "Historico", "ChamadaAcompanhadaInfo", "AppChamadaAcompanhada", true, ".main-content .main-content-inner");
            itemChamadaAcompanhada.AddSubChild(MioResources.Strings.Alunos_em_espera, "", "Ativas", "ChamadaAcompanhadaInfo", "AppChamadaAcompanhada", true, ".main-content .main-content-inner");

            // Configuration container for access, under Modulo_Acessos; each setting page below
            // has its own key.
            var itemAcessosConfiguracoes = itemAcessos.AddChild(MioResources.Strings.Configuracoes, "icon-left-menu-ferramentas", "", "", "Modulo_Acessos");
            itemAcessosConfiguracoes.AddSubChild(MioResources.Strings.Horarios, "", "Index", "AcessoRegraTimeProfile", "MenuHorarios", true, ".main-content .main-content-inner");
            itemAcessosConfiguracoes.AddSubChild(MioResources.Strings.Locais, "", "Index", "AcessoLocal", "MenuLocais", true, ".main-content .main-content-inner");
            itemAcessosConfiguracoes.AddSubChild(MioResources.Strings.RegrasAcesso, "", "Index", "AcessoRegra", "RegrasAcesso", true, ".main-content .main-content-inner");
            itemAcessosConfiguracoes.AddSubChild(MioResources.Strings.Camaras, "", "Index", "Camara", "Camaras", true, ".main-content .main-content-inner");
            // Access reports come from leftmenu/ControloAcessos and are appended after the
            // configuration container.
            LoadReports(itemAcessos, ".main-content .main-content-inner", "ControloAcessos");


            //Assiduidade
            if (DOLicenca.GetChaveUtilizacao(AppIDs.AppAssiduidade) != null)
            {
                
                // This group is built only when DOLicenca returns a usage key for
                // AppIDs.AppAssiduidade; a null key skips the whole group.
                var AssiduidadeMenu = model.AddItem(MioResources.Strings.Assiduidade, "icon-left-menu-assiduidade", "", "", "RegistoDeAssiduidade");
                AssiduidadeMenu.AddChild(MioResources.Strings.MapaMensal, "icon-left-menu-regas-acesso", "AcessosGruposCalendar", "RelogioRegisto", "MapaMensal", true, ".main-content .main-content-inner");
                AssiduidadeMenu.AddChild("Registos", "icon-left-menu-regas-acesso", "Index", "RelogioRegisto", "Registos", true, ".main-content .main-content-inner");
                AssiduidadeMenu.AddChild(MioResources.Strings.Faltas, "icon-left-menu-regas-acesso", "Index", "AssiduidadeFaltas", "Faltas", true, ".main-content .main-content-inner");
                AssiduidadeMenu.AddChild(MioResources.Strings.Gestao_de_hora_extra_falta, "icon-left-menu-regas-acesso", "Index", "Assiduidade", "GestaoHoraExtraFalta", true, ".main-content .main-content-inner");
            }

            //Atividades
            if (App.DOOperador.OperadorGeral == true)
            {
                // Activities is a single top-level link, shown only when the operator's
                // OperadorGeral flag is true.
                model.AddItem(MioResources.Strings.Atividades, "icon-left-menu-atividades", "Index", "Atividades", "Actividades", true, ".main-content .main-content-inner");
            }

            //Arm
            if (DOLicenca.SysID() == "QUABELORS" && App.DOOperador.OperadorGeral == true)
            {
                // The lockers group needs both a specific value from DOLicenca.SysID() and
                // OperadorGeral. Its two children open Index and ListaArmarios on the same
                // controller and share the Armarios key.
                var ArmMenu = model.AddItem(MioResources.Strings.Armarios, "icon-left-menu-cacifos", "", "", "Armarios");
                ArmMenu.AddChild(MioResources.Strings.PainelDeControlo, "", "Index", "Armarios", "Armarios", true, ".main-content .main-content-inner");
                ArmMenu.AddChild(MioResources.Strings.Listagem, "", "ListaArmarios", "Armarios", "Armarios", true, ".main-content .main-content-inner");
            }

            //Refeicoes
            var itemRefeicoes = model.AddItem(MioResources.Strings.Refeicoes, "icon-left-menu-refeicoes", "", "", "Modulo_Refeicoes");


            // Meal children depend on TipoDeRefeicoes. Agendadas gets menu scheduling and menus.
            // Diaria gets classes, agenda, monthly view and unconsumed meals. Agendadas_E_Diaria
            // gets monthly view, scheduling through IndexAgendamento, and menus. Any other value
            // adds no child here, which leaves at most the SigeBox entry.
            if (App.Parametros.Gerais.TipoDeRefeicoes == TipoRefeicoes.Agendadas)
            {
                itemRefeicoes.AddChild(MioResources.Strings.AgendamentoDeMenus, "icon-left-menu-menu", "EditView", "MenuAgenda", "Menus", true, ".main-content .main-content-inner");
                itemRefeicoes.AddChild(MioResources.Strings.Menus, "icon-left-menu-menu", "Index", "MenuRefeicoes", "Menus", true, ".main-content .main-content-inner");
            }
            else if (App.Parametros.Gerais.TipoDeRefeicoes == TipoRefeicoes.Diaria)
            {
                itemRefeicoes.AddChild(MioResources.Strings.Turmas, "icon-left-menu-menu", "Turmas", "MultiUserSelector", "RefeicoesOperacoesPorTurma", true, ".main-content .main-content-inner");
                // Passes an empty filter route value to IndexWithFilter. The "" and true arguments
                // fill the positions before the route values, the same call shape AddReport uses.
                itemRefeicoes.AddChild(MioResources.Strings.Agenda, "icon-left-menu-refeicoes", "IndexWithFilter", "RefeicaoAgenda", "Agendas", true, ".main-content .main-content-inner", "", true, new { filter = "" });
                itemRefeicoes.AddChild(MioResources.Strings.Agenda_Vista_Mensal, "icon-left-menu-refeicoes", "CalendarioAgendas", "RefeicaoAgendaMensal", "AgendasMensal", true, ".main-content .main-content-inner");
                itemRefeicoes.AddChild(MioResources.Strings.Refeicoes_nao_consumidas, "icon-left-menu-menu", "IndexNaoConsumidas", "Refeicao", "VerRefeicoes", true, ".main-content .main-content-inner");
            }
            else if (App.Parametros.Gerais.TipoDeRefeicoes == TipoRefeicoes.Agendadas_E_Diaria)
            {
                itemRefeicoes.AddChild(MioResources.Strings.Agenda_Vista_Mensal, "icon-left-menu-refeicoes", "CalendarioAgendas", "RefeicaoAgendaMensal", "AgendasMensal", true, ".main-content .main-content-inner");
                itemRefeicoes.AddChild(MioResources.Strings.AgendamentoDeMenus, "icon-left-menu-menu", "IndexAgendamento", "MenuAgenda", "Menus", true, ".main-content .main-content-inner");
                itemRefeicoes.AddChild(MioResources.Strings.Menus, "icon-left-menu-menu", "Index", "MenuRefeicoes", "Menus", true, ".main-content .main-content-inner");
            }

            // The SigeBox entry is added after the type branches, so it can appear with any meal
            // type.
            if (App.Parametros.Gerais.SigeBox)
                itemRefeicoes.AddChild(MioResources.Strings.Sige_Box, "icon-left-menu-menu", "Index", "SigeBox", "SigeBox", true, ".main-content .main-content-inner");

            // The products group comes back from the helper already holding the family list and
            // pages. Stock, suppliers, shop, deposit, orders, tickets, reports and the inactive
            // list are appended below.
            var itemProdutos = LoadCMenuProdutosItens(model, ".main-content .main-content-inner");

            var itemProdutosStock = itemProdutos.AddChild(MioResources.Strings.Stocks, "icon-left-menu-produtos", "", "", "SemSeguranca");
            itemProdutosStock.AddSubChild(MioResources.Strings.Stocks_de_produtos, "", "IndexMovimentosProdutosPorArmazem", "ProdutoIO", "MovimentosProduto", true, ".main-content .main-content-inner");
            itemProdutosStock.AddSubChild(MioResources.Strings.Lista_de_regularizacoes, "", "IndexRegularizacoesStock", "ProdutoIO", "RegularizacaoStock", true, ".main-content .main-content-inner");

            var itemProdutosFornecedores = itemProdutos.AddChild(MioResources.Strings.Fornecedores, "icon-left-menu-produtos", "", "", "SemSeguranca");
            // Suppliers reuse Terceiro/IndexByTipo with tipo = TerceiroTipos.Fornecedor; the
            // Clientes entry under Financeiro opens the same page with TerceiroGenerico.
            itemProdutosFornecedores.AddSubChild(MioResources.Strings.Fornecedores, "", "IndexByTipo", "Terceiro", "FornecedoresProduto", true, ".main-content .main-content-inner", "", true, new { tipo = TerceiroTipos.Fornecedor });
            itemProdutosFornecedores.AddSubChild(MioResources.Strings.Movimentos_de_fornecedor, "", "IndexEntradaProdutosPorFornecedor", "ProdutoIO", "EntradaDeStock", true, ".main-content .main-content-inner");
            itemProdutosFornecedores.AddSubChild(MioResources.Strings.Documento_de_fornecedor, "", "SelectFornecedorView", "ProdutoIO", "EntradaDeStock", true, ".main-content .main-content-inner");
            itemProdutosFornecedores.AddSubChild(MioResources.Strings.Tipos_documento_a_fornecedor, "", "Index", "EntradaProdutoTipoDocumento", "MovimentosProduto", true, ".main-content .main-content-inner");

            var itemLoja = itemProdutos.AddChild(MioResources.Strings.Loja, "icon-left-menu-produtos", "", "", "SemSeguranca");
            itemLoja.AddSubChild(MioResources.Strings.Compras, "", "IndexComprasLoja", "Loja", "SemSeguranca", true, ".main-content .main-content-inner");

            // Deposit container. RemoveItemIfNoChildren runs right after both sub-entries are
            // offered, so its check follows them. The same add-then-check order is used for
            // tickets and the tool containers.
            var itemCaucao = itemProdutos.AddChild(MioResources.Strings.Caucao, "icon-left-menu-produtos", "", "", "SemSeguranca");
            itemCaucao.AddSubChild(MioResources.Strings.AgendamentoCaucoes, "", "IndexAgendamentoCaucoes", "Caucao", "AdquirirCaucaoGestor", true, ".main-content .main-content-inner");
            itemCaucao.AddSubChild(MioResources.Strings.CaucaoUtilizador, "", "IndexCaucaoUtilizador", "Caucao", "VisualizarCaucaoGestor", true, ".main-content .main-content-inner");
            itemProdutos.RemoveItemIfNoChildren(itemCaucao);

            // The orders container and both of its sub-entries share the EncomendaAgendasGestor
            // key.
            var itemEncomenda = itemProdutos.AddChild(MioResources.Strings.Encomendas, "icon-left-menu-produtos", "", "", "EncomendaAgendasGestor");
            itemEncomenda.AddSubChild(MioResources.Strings.Agenda, "", "IndexAgenda", "Encomenda", "EncomendaAgendasGestor", true, ".main-content .main-content-inner");
            itemEncomenda.AddSubChild(MioResources.Strings.ListaEncomendas, "", "IndexEncomendas", "Encomenda", "EncomendaAgendasGestor", true, ".main-content .main-content-inner");

            var itemSenhas = itemProdutos.AddChild(MioResources.Strings.Senhas, "icon-left-menu-produtos", "", "", "SemSeguranca");
            itemSenhas.AddSubChild(MioResources.Strings.SenhasDeProdutos, "", "Index", "SenhasPreVenda", "ConsultarListaDePreVendas", true, ".main-content .main-content-inner");
            itemSenhas.AddSubChild(MioResources.Strings.Senhas_de_refeicao, "", "IndexSenhasRefeições", "Refeicao", "ConsultaListaDeSenhasRefeicoes", true, ".main-content .main-content-inner");
            itemProdutos.RemoveItemIfNoChildren(itemSenhas);

            var itemEntradaAutomatica = itemProdutos.AddChild(MioResources.Strings.EntradaAutomaticaProdutos, "icon-left-menu-produtos", "Index", "EntradaAutomaticaProdutos", "SemSeguranca", true, ".main-content .main-content-inner");
            // Product reports come from leftmenu/Produtos. They are requested before the Inativos
            // entry is added.
            LoadReports(itemProdutos, ".main-content .main-content-inner", "Produtos");
            // Inactive products reuse Produtos/IndexFiltered with familia = -1, the same action
            // that the per-family entries call with real family ids.
            itemProdutos.AddChild(MioResources.Strings.Inativos, "icon-left-menu-produtos", "IndexFiltered", "Produtos", "VerProdutos", true, ".main-content .main-content-inner", "", true, new { familia = -1 });

            // Financial group under Modulo_Financeiro: treasury and documents are containers with
            // their own keys, followed by single links for clients and the exports.
            var itemFinanceiro = model.AddItem(MioResources.Strings.Financeiro, "icon-left-menu-tesouraria", "", "", "Modulo_Financeiro");
          
            // The treasury container and its cash opening/closing entry share VerMovimentosCaixa;
            // the transfer between cash desks needs TransferenciaCaixa.
            var itemTesouraria = itemFinanceiro.AddChild(MioResources.Strings.Tesouraria, "icon-left-menu-tesouraria", "", "", "VerMovimentosCaixa");
            itemTesouraria.AddSubChild(MioResources.Strings.Aberturas_e_fechos_de_caixa, "", "Index", "FechoCaixa", "VerMovimentosCaixa", true, ".main-content .main-content-inner");
            itemTesouraria.AddSubChild(MioResources.Strings.TransferenciaEntreCaixas, "", "TransferenciaCaixaEditView", "FechoCaixa", "TransferenciaCaixa", true, ".main-content .main-content-inner");

            // Documents container under VerDocumentos. Search shares that key, while manual sale
            // and self-consumption each have their own.
            var itemDocumentos = itemFinanceiro.AddChild(MioResources.Strings.Documentos, "icon-left-menu-analise", "", "", "VerDocumentos");
            itemDocumentos.AddSubChild(MioResources.Strings.Pesquisar, "", "PesquisarView", "Documento", "VerDocumentos", true, ".main-content .main-content-inner");
            // Manual sale opens Documento/SelectUtilizadorView with tipo =
            // TiposDocumento.FaturaVenda as a route value.
            itemDocumentos.AddSubChild(MioResources.Strings.VendaManual, "", "SelectUtilizadorView", "Documento", "FaturaManual", true, ".main-content .main-content-inner",
                "", true, new
                {
                    tipo = SIGE.Business.Enums.TiposDocumento.FaturaVenda
                });

            itemDocumentos.AddSubChild(MioResources.Strings.AutoConsumos, "", "IndexAutoConsumos", "Documento", "ConsultarAutoConsumos", true, ".main-content .main-content-inner");
            
            itemFinanceiro.AddChild(MioResources.Strings.Clientes, "icon-left-menu-terceiros", "IndexByTipo", "Terceiro", "Terceiros", true, ".main-content .main-content-inner", "", true, new { tipo = TerceiroTipos.TerceiroGenerico });
            itemFinanceiro.AddChild(MioResources.Strings.Exportacao_saft_t, "", "Exportar", "SAFT", "MenuSAFT", true, ".main-content .main-content-inner");
            
            // The movement lookup appears only when the gateway entity id parameter is non-blank;
            // null, empty and whitespace-only values all hide it.
            if(!string.IsNullOrWhiteSpace(App.Parametros.Multibanco.SIBSGatewayEntityId))
            {
                itemFinanceiro.AddChild("Consulta de movimentos", "", "Index", "DocumentoAPI", "SemSeguranca", true, ".main-content .main-content-inner");
            }

            itemFinanceiro.AddChild(MioResources.Strings.Medidata, "", "ExportView", "Medidata", "ImportacaoMedidata", true, ".main-content .main-content-inner");
            if (integracaoSIGA)
            {
                // Both keys used by the two sub-entries are passed to CanExecute. When SIGA is off
                // or the check fails, the container is never created, so no empty node is added.
                bool permissionSIGA = App.DOOperador.CanExecute("SIGACarregamentoSocialDocumento", "SIGACarregamentoSocialFechoCaixa");
                if (permissionSIGA)
                {
                    var itemSIGACarregamentoSocial = itemFinanceiro.AddChild(MioResources.Strings.CarregamentoSocial, "icon-left-menu-ferramentas", "", "", "SemSeguranca");
                    itemSIGACarregamentoSocial.AddSubChild(MioResources.Strings.Documentos, "", "Index", "SigaDocumentos", "SIGACarregamentoSocialDocumento", true, ".main-content .main-content-inner");
                    itemSIGACarregamentoSocial.AddSubChild(MioResources.Strings.FechosCaixa, "", "Index", "SigaFechoDeCaixa", "SIGACarregamentoSocialFechoCaixa", true, ".main-content .main-content-inner");
                }
            }

            // The other-modules group reuses the Autocarros key at the top level, the same key as
            // its bus container.
            var itemOutrosModulos = model.AddItem(MioResources.Strings.Outros_Modulos, "icon-left-menu-ferramentas", "", "", "Autocarros");
            //Autocarros
            var itemAutocarros = itemOutrosModulos.AddChild(MioResources.Strings.Autocarros, "icon-left-menu-ferramentas", "", "", "Autocarros");
            // Stops, routes, zones, buses and route planning each open Index on their own BUS
            // controller.
            itemAutocarros.AddSubChild(MioResources.Strings.Paragens, "", "Index", "BUSParagem", "Paragens", true, ".main-content .main-content-inner");
            itemAutocarros.AddSubChild(MioResources.Strings.Percursos, "", "Index", "BUSPrecurso", "Percursos", true, ".main-content .main-content-inner");
            itemAutocarros.AddSubChild(MioResources.Strings.Zonas, "", "Index", "BUSZona", "Zonas", true, ".main-content .main-content-inner");
            itemAutocarros.AddSubChild(MioResources.Strings.Autocarros_Autocarro, "", "Index", "BUSAutocarro", "Autocarros", true, ".main-content .main-content-inner");
            itemAutocarros.AddSubChild(MioResources.Strings.PlaneamentoDePercursos, "", "Index", "BUSPlaneamentoPercurso", "Autocarros", true, ".main-content .main-content-inner");
            itemAutocarros.AddSubChild("Incidentes", "", "Index", "AutocarroIncidente", "Distritos", true, ".main-content .main-content-inner");

            //Eventos
            var itemEventos = itemOutrosModulos.AddChild(MioResources.Strings.Eventos, "icon-left-menu-ferramentas", "", "", "Eventos");
            // The events container holds a single Eventos entry under the same key.
            itemEventos.AddSubChild(MioResources.Strings.Eventos, "", "Index", "Eventos", "Eventos", true, ".main-content .main-content-inner");

            // Reports for other modules come from leftmenu/OutrosModulos and are appended after
            // the bus and event containers.
            LoadReports(itemOutrosModulos, ".main-content .main-content-inner", "OutrosModulos");

            //AAAF
            if (App.Parametros.Gerais.UsaAAAF)
            {
                // Built only when UsaAAAF is set. Every entry uses SemSeguranca, and four of its
                // six entries open actions on the AAAF controller; the other two use
                // AAAFCandidaturas.
                var itemAAAF= model.AddItem(MioResources.Strings.AAAF, "icon-left-menu-atividades", "", "", "SemSeguranca");
                itemAAAF.AddChild(MioResources.Strings.Candidaturas, "", "IndexCriarCandidaturas", "AAAFCandidaturas", "SemSeguranca", true, ".main-content .main-content-inner");
                itemAAAF.AddChild(MioResources.Strings.InscricoesDeAtividades, "", "IndexCandidaturasAtividades", "AAAFCandidaturas", "SemSeguranca", true, ".main-content .main-content-inner");
                itemAAAF.AddChild("Presenças", "", "Index", "AAAF", "SemSeguranca", true, ".main-content .main-content-inner");
                itemAAAF.AddChild("Controlo", "", "Controlo", "AAAF", "SemSeguranca", true, ".main-content .main-content-inner");
                itemAAAF.AddChild(MioResources.Strings.Faturacao, "", "Faturacao", "AAAF", "SemSeguranca", true, ".main-content .main-content-inner");
                itemAAAF.AddChild(MioResources.Strings.Divida, "", "Divida", "AAAF", "SemSeguranca", true, ".main-content .main-content-inner");
            }

            //Ferramentas
            var itemFerramentas = model.AddItem(MioResources.Strings.Ferramentas, "icon-left-menu-ferramentas", "", "", "Modulo_Ferramentas");
            // User tools container. Its entries are added without conditions except the two gated
            // by ModoEmpresa and the license-checked PIN entry, and RemoveItemIfNoChildren runs
            // once all have been offered.
            var itemFerramentasUtilizador = itemFerramentas.AddChild(MioResources.Strings.Utilizador, "icon-left-menu-utilizadores", "", "", "SemSeguranca", false);
            itemFerramentasUtilizador.AddSubChild(MioResources.Strings.RetornoSaldo, "", "RetornoSaldo", "Ferramentas", "RetornoSaldo", true, ".main-content .main-content-inner");
            // Account loading shares the RetornoSaldo key with balance return.
            itemFerramentasUtilizador.AddSubChild(MioResources.Strings.Carregamento_de_contas, "", "CarregamentoContaSubsidiada", "Ferramentas", "RetornoSaldo", true, ".main-content .main-content-inner");
            itemFerramentasUtilizador.AddSubChild(MioResources.Strings.MultiAtribuicaoPIN, "", "IndexMultiAtribuicaoPIN", "Ferramentas", "MultiAtribuicaoPIN", true, ".main-content .main-content-inner");
            // Class change uses the FerramentasTurmas key and its own AlterarTurmas controller,
            // while the entries around it use the Ferramentas controller.
            itemFerramentasUtilizador.AddSubChild(MioResources.Strings.AlterarTurmas, "", "Index", "AlterarTurmas", "FerramentasTurmas", true, ".main-content .main-content-inner");
            if (!App.Parametros.Gerais.ModoEmpresa)
            {
                // Tier transformation and school-year migration are skipped when ModoEmpresa is
                // set.
                itemFerramentasUtilizador.AddSubChild(MioResources.Strings.TransformacaoEscalao, "", "IndexTransformacaoEscalao", "Ferramentas", "TransformacaoEscalao", true, ".main-content .main-content-inner");
                itemFerramentasUtilizador.AddSubChild(MioResources.Strings.Migracao_Ano_Letivo, "", "IndexMigracaoAnoLetivo", "Ferramentas", "MigracaoAnoLetivo", true, ".main-content .main-content-inner");
            }
            itemFerramentasUtilizador.AddSubChild(MioResources.Strings.Criar_Acompanhantes_Filiacao, "", "IndexAcompanhantesFiliacao", "Ferramentas", "CriarAcompanhantesPelaFiliacao", true, ".main-content .main-content-inner");
            itemFerramentasUtilizador.AddSubChild(MioResources.Strings.Atribuicao_Refeitorios, "", "IndexAtribuicaoRefeitorios", "Ferramentas", "AtribuicaoRefeitorio", true, ".main-content .main-content-inner");
            // Access registration shares the AtribuicaoRefeitorio key with refectory assignment.
            itemFerramentasUtilizador.AddSubChild(MioResources.Strings.RegistoDeAcessos, "", "RegistoDeAcessos", "Ferramentas", "AtribuicaoRefeitorio", true, ".main-content .main-content-inner");
            itemFerramentasUtilizador.AddSubChild("Regularização de Crédito", "", "Index", "RegularizacaoDeCredito", "RegularizacaoDeCredito", true, ".main-content .main-content-inner");
            // This PIN entry is added only when the LicenseChecker check in the condition returns
            // Ok, and it reuses the MultiAtribuicaoPIN key.
            if (SIGE.Business.LicenseChecker.Instance.CheckPaperCut().Ok)
            {
                itemFerramentasUtilizador.AddSubChild(MioResources.Strings.AtribuirPinsPapercut, "", "Index", "SincronizarPaperCut", "MultiAtribuicaoPIN", true, ".main-content .main-content-inner");
            }
            itemFerramentasUtilizador.AddSubChild(MioResources.Strings.MigrarArtigosApoio, "", "IndexMigracaoArtigosApoio", "Ferramentas", "MigrarArtigosApoio", true, ".main-content .main-content-inner");
            itemFerramentasUtilizador.AddSubChild(MioResources.Strings.MigrarSuplementos, "", "IndexMigracaoSuplementos", "Ferramentas", "MigrarSuplementos", true, ".main-content .main-content-inner");
            itemFerramentasUtilizador.AddSubChild(MioResources.Strings.MigrarAcompanhantes, "", "IndexMigracaoAcompanhantes", "Ferramentas", "MigrarAcompanhantes", true, ".main-content .main-content-inner");
            itemFerramentas.RemoveItemIfNoChildren(itemFerramentasUtilizador);

            // Meal tools appear only when SIGA integration is off and the meal type is not
            // Agendadas_E_Diaria. For example, Diaria with SIGA off shows them, while Diaria with
            // SIGA on, or the combined type, leaves the container out.
            if (!integracaoSIGA && App.Parametros.Gerais.TipoDeRefeicoes != TipoRefeicoes.Agendadas_E_Diaria)
            {
                var itemFerramentasRefeicoes = itemFerramentas.AddChild(MioResources.Strings.Refeicoes, "icon-left-menu-utilizadores", "", "", "SemSeguranca");
                itemFerramentasRefeicoes.AddSubChild(MioResources.Strings.Marcar, "", "IndexMarcacaoEmSerie", "Ferramentas", "RefeicoesMarcacaoSerie", true, ".main-content .main-content-inner");
                itemFerramentasRefeicoes.AddSubChild(MioResources.Strings.Desmarcar, "", "IndexAnulacaoEmSerie", "Ferramentas", "AnularRefeicoes", true, ".main-content .main-content-inner");
                itemFerramentas.RemoveItemIfNoChildren(itemFerramentasRefeicoes);
            }

            // Card tools container; both sub-entries are offered before RemoveItemIfNoChildren
            // runs.
            var itemFerramentasCartao = itemFerramentas.AddChild(MioResources.Strings.Cartao, "icon-left-menu-utilizadores", "", "", "SemSeguranca");
            
            itemFerramentasCartao.AddSubChild(MioResources.Strings.GestaoDeCartoes, "", "GestaoCartoes", "Ferramentas", "GerirCartoes", true, ".main-content .main-content-inner");
           
            itemFerramentasCartao.AddSubChild(MioResources.Strings.EliminarCartoesComValidadeExpirada, "", "EliminarCartoes", "Ferramentas", "EliminarCartoesValidadeExpirada", true, ".main-content .main-content-inner");

            itemFerramentas.RemoveItemIfNoChildren(itemFerramentasCartao);

            // Class tools exist only when ModoEmpresa is false; the container and its removal
            // check are both inside the condition.
            if (!App.Parametros.Gerais.ModoEmpresa)
            {
                var itemFerramentasTurmas = itemFerramentas.AddChild(MioResources.Strings.Turmas, "icon-left-menu-utilizadores", "", "", "SemSeguranca");
                itemFerramentasTurmas.AddSubChild(MioResources.Strings.ApagarHorario, "", "ApagarHorarios", "Ferramentas", "ApagarHorario", true, ".main-content .main-content-inner");

                itemFerramentas.RemoveItemIfNoChildren(itemFerramentasTurmas);
            }

            // Import tools. Products, cards, users and suppliers share Ferramentas/Index and
            // differ only in the tipoFicheiro route value, so that one action receives each
            // TipoFicheiroImport value. Card import is left out when IsGuimaraes returns true.
            var itemFerramentasImportacoes = itemFerramentas.AddChild(MioResources.Strings.Importacoes, "icon-left-menu-utilizadores", "", "", "SemSeguranca");
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.Importacao_de_produtos, "", "Index", "Ferramentas", "ImportacaoDeProdutos", true, ".main-content .main-content-inner", "", true, new { tipoFicheiro = TipoFicheiroImport.Produtos });
            if (DOLicenca.IsGuimaraes() == false)
                itemFerramentasImportacoes.AddSubChild(MioResources.Strings.Importacao_de_cartoes, "", "Index", "Ferramentas", "ImportacaoDeCartoes", true, ".main-content .main-content-inner", "", true, new { tipoFicheiro = TipoFicheiroImport.Cartoes });
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.Importacao_de_saldos, "", "ImportacaoSaldo", "Ferramentas", "Importacao_de_saldos", true, ".main-content .main-content-inner");
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.Importacao_de_caucoes, "", "ImportacaoCaucoes", "Ferramentas", "Importacao_de_caucoes", true, ".main-content .main-content-inner");
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.Importacao_de_utilizadores, "", "Index", "Ferramentas", "Importacao_de_utilizadores", true, ".main-content .main-content-inner", "", true, new { tipoFicheiro = TipoFicheiroImport.Utilizadores });
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.ImportacaoHorarios, "", "Index", "ImportacaoHorarios", "ImportacaoHorarios", true, ".main-content .main-content-inner");
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.ImportacaoFornecedores, "", "Index", "Ferramentas", "ImportacaoFornecedores", true, ".main-content .main-content-inner", "", true, new { tipoFicheiro = TipoFicheiroImport.Fornecedores });
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.ImportacaoStocks, "", "ImportacaoStocks", "Ferramentas", "ImportacaoStocks", true, ".main-content .main-content-inner");
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.ImportacaoFotografiasDeUtilizadores, "", "Index", "ImportFotos", "MenuImportFotos", true, ".main-content .main-content-inner");
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.ImportacaoFotografiasDeProdutos, "", "Index", "ImportFotosProdutos", "MenuImportFotosProdutos", true, ".main-content .main-content-inner");
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.ImportarPercursosUtilizadores, "", "ExcelImport", "ImportarRotas", "MenuImportarRotas", true, ".main-content .main-content-inner");
            itemFerramentasImportacoes.AddSubChild(MioResources.Strings.EmentasExcel, "", "EmentasExcell", "Ferramentas", "EmentasExcel", true, ".main-content .main-content-inner");                        
            itemFerramentas.RemoveItemIfNoChildren(itemFerramentasImportacoes);

            // Export tools; each export has its own controller and its own key.
            var itemFerramentasExportacoes = itemFerramentas.AddChild(MioResources.Strings.Exportacoes, "icon-left-menu-utilizadores", "", "", "SemSeguranca");
            itemFerramentasExportacoes.AddSubChild(MioResources.Strings.ExportaçãoFotografias, "", "Index", "ExportarFotos", "MenuExportarFotos", true, ".main-content .main-content-inner");
            itemFerramentasExportacoes.AddSubChild(MioResources.Strings.ExportacaoFicheiroInventario, "", "Exportar", "Inventario", "MenuExportarInventario", true, ".main-content .main-content-inner");
            // Labels written as literal strings here and elsewhere are not resolved through
            // MioResources, so they show the same text in every language.
            itemFerramentasExportacoes.AddSubChild("Exportação de Utilizadores", "", "Index", "ExportarUtilizadores", "ExportarUtilizadores", true, ".main-content .main-content-inner");
            itemFerramentasExportacoes.AddSubChild(MioResources.Strings.ExportaçãoDeCartões, "", "Index", "ExportarCartoes", "ExportarCartoes", true, ".main-content .main-content-inner");
            itemFerramentasExportacoes.AddSubChild("Exportação de Produtos", "", "Index", "ExportarProdutos", "ExportarProdutos", true, ".main-content .main-content-inner");
            itemFerramentas.RemoveItemIfNoChildren(itemFerramentasExportacoes);

            if (DOLicenca.IsCoimbra())
            {
                itemFerramentasExportacoes.AddSubChild(MioResources.Strings.CartoesTUC, "", "Index", "ExportarCartoesTUC", "SemSeguranca", true, ".main-content .main-content-inner");
            }

            // Stock adjustment is a direct link under tools, outside any container.
            itemFerramentas.AddChild(MioResources.Strings.AcertoStocks, "", "IndexAcertoStocks", "Ferramentas", "AcertoStocks", true, ".main-content .main-content-inner");

            if (App.DOOperador.OperadorGeral == true)
            {
                // Database operations link for OperadorGeral operators; it opens InovarTools under
                // the AcertoStocks key.
                itemFerramentas.AddChild("Operação BD", "", "Index", "InovarTools", "AcertoStocks", true, ".main-content .main-content-inner");
            }
            if (integracaoInovar)
            {
                // Manual Inovar sync appears only with the Inovar flag, while the E360 sync entry
                // below is added without any parameter check.
                itemFerramentas.AddChild("Sincronização inovar", "", "IndexSincronizacaoManual", "IntegracaoInovarConfig", "ImportacaoInovar", true, ".main-content .main-content-inner");
            }

            itemFerramentas.AddChild("Sincronização E360", "", "IndexSincronizacaoManual", "IntegracaoE360", "E360", true, ".main-content .main-content-inner");



            //SIGA
            if (integracaoSIGA)
            {
                // SIGA tool group; each import or export has its own SIGA key, and
                // RemoveItemIfNoChildren runs after all six have been offered.
                var itemFerramentasSIGA = itemFerramentas.AddChild("SIGA", "icon-left-menu-utilizadores", "", "", "SemSeguranca");
                itemFerramentasSIGA.AddSubChild(MioResources.Strings.Importacao_de_utilizadores, "", "ImportacaoUtilizadores", "SigaIntegracao", "SIGAImportUtilizadores", true, ".main-content .main-content-inner");
                itemFerramentasSIGA.AddSubChild(MioResources.Strings.Importacao_de_saldo, "", "ImportacaoSaldo", "SigaIntegracao", "SIGAImportSaldos", true, ".main-content .main-content-inner");
                itemFerramentasSIGA.AddSubChild(MioResources.Strings.Exportacao_de_documentos, "", "ExportacaoDocumentos", "SigaIntegracao", "SIGAExportDocumentos", true, ".main-content .main-content-inner");
                itemFerramentasSIGA.AddSubChild(MioResources.Strings.Importacao_de_familias, "", "ImportacaoFamilia", "SigaIntegracao", "SIGAImportFamilias", true, ".main-content .main-content-inner");
                itemFerramentasSIGA.AddSubChild(MioResources.Strings.Importacao_de_Refeicoes, "", "ImportacaoRefeicoes", "SigaIntegracao", "SIGAImportRefeicoes", true, ".main-content .main-content-inner");
                itemFerramentasSIGA.AddSubChild(MioResources.Strings.Exportacao_de_consumos, "", "ExportacaoConsumos", "SigaIntegracao", "SIGAExportConsumos", true, ".main-content .main-content-inner");
                itemFerramentas.RemoveItemIfNoChildren(itemFerramentasSIGA);
            }

            // Reports is the last top-level item: a direct link to ChooseReport on the report
            // viewer.
            model.AddItem(MioResources.Strings.Relatorios, "icon-left-menu-analise", "ChooseReport", "GestorReportViewer", "SemSeguranca", true, ".main-content .main-content-inner");

        }

        /// <summary>
        /// Adds a Relatorios child under model for the report definitions found at "leftmenu/" +
        /// location. The container is created only when at least one definition exists. Otherwise
        /// itemReports stays null, and AddReport is never reached with it because the loop then has
        /// nothing to iterate. Each definition is kept only if App.CheckSecurityReport accepts its
        /// SecurityKey.
        /// </summary>
        private void LoadReports(MenuItemData model, string innerContent, string location)
        {
            // Example: location "Produtos" looks up "leftmenu/Produtos".
            var reports = QuabeLor.Core.CommonServices.GetReportsByLocation("leftmenu/" + location);
            MenuItemDataChild itemReports = null;
            if (reports.Count > 0)            
                itemReports = model.AddChild(MioResources.Strings.Relatorios, "icon-left-menu-analise", "", "", "SemSeguranca", true, innerContent);
            
            // FileName becomes the reportName route value. The description, passed through
            // TryTranslateOrReturn, becomes the visible text and the reportText value.
            foreach (var report in reports.Where(r => App.CheckSecurityReport(r.SecurityKey)))
                AddReport(itemReports, report.FileName, QuabeLor.Core.CommonServices.TryTranslateOrReturn(report.Description),report.SecurityKey);

        }

        /// <summary>
        /// Creates the top-level Utilizadores group, gated by the Utilizadores key, with its Lista
        /// child. It returns the group so LoadCMenuItems can append the remaining user entries.
        /// innerContent is the CSS selector forwarded to the Lista entry.
        /// </summary>
        private static MenuItemData LoadCMenuUtilizadoresItens(CMenu model, string innerContent)
        {
            var anoLectivo = DOAnoLectivo.GetAnoLectivoActivo();

           //Utilizadores
            var itemUtilizadores = model.AddItem(MioResources.Strings.Utilizadores, "icon-left-menu-utilizadores", "", "", "Utilizadores");
            //Utilizadores::Lista
            itemUtilizadores.AddChild(MioResources.Strings.Lista, "icon-left-menu-utilizadores", "Index", "Utilizador", "ListaUtilizadores", true, innerContent);
            return itemUtilizadores;
        }

        private static MenuItemData LoadCMenuProdutosItens(CMenu model, string innerContent)
        {
            //Produtos
            var itemProdutos = model.AddItem(MioResources.Strings.Produtos, "icon-left-menu-produtos", "Index", "Produtos", "VerProdutos");

            var itemFamiliasProdutos = itemProdutos.AddChild(MioResources.Strings.Familias, "icon-left-menu-produtos", "", "", "VerProdutos");
            //Produtos::Produtos
            itemFamiliasProdutos.AddSubChild(MioResources.Strings.Todos, "", "IndexFiltered", "Produtos", "VerProdutos",
                  true, innerContent);

            // Families are queried each time the menu is built, so a new family appears the next
            // time the menu is requested.
            var familias = App.DB2.Query<DOFamilia>().ToNamedItemList();
            foreach (var familia in familias)
            {
                itemFamiliasProdutos.AddSubChild(familia.Name, "", "IndexFiltered", "Produtos", "VerProdutos", true, innerContent, "", true, new { familia = familia.ID });
            }


            //Produtos::Paginas
            ((MenuItemData)itemFamiliasProdutos).AddChild(MioResources.Strings.Paginas, "icon-left-menu-produtos", "Index", "POSPagina", "PaginasPOS", true, innerContent);

            return itemProdutos;
        }

        /// <summary>
        /// Maps a module id to the action that opens it and forwards pageToRenderUrl as a route
        /// value. GestaoDeUtilizadores and any unlisted id go to Index; the other ids go to the
        /// module action of the same name. A call with no arguments uses the defaults and so lands
        /// on Index.
        /// </summary>
        public ActionResult RedirectToModulo(GestorModuloIDs moduloId = GestorModuloIDs.GestaoDeUtilizadores, string pageToRenderUrl = "")
        {
            switch (moduloId)
            {
                case GestorModuloIDs.GestaoDeUtilizadores:
                    return RedirectToAction("Index", new { pageToRenderUrl = pageToRenderUrl });
                case GestorModuloIDs.ControloDeAcessos:
                    return RedirectToAction("ControloAcessos", new { pageToRenderUrl = pageToRenderUrl });
                case GestorModuloIDs.Refeicoes:
                    return RedirectToAction("Refeicoes", new { pageToRenderUrl = pageToRenderUrl });
                case GestorModuloIDs.Produtos:
                    return RedirectToAction("Produtos", new { pageToRenderUrl = pageToRenderUrl });
                case GestorModuloIDs.Financeiro:
                    return RedirectToAction("Financeiro", new { pageToRenderUrl = pageToRenderUrl });
                case GestorModuloIDs.OutrosModulos:
                    return RedirectToAction("OutrosModulos", new { pageToRenderUrl = pageToRenderUrl });
                default:
                    return RedirectToAction("Index", new { pageToRenderUrl = pageToRenderUrl });
            }
        }

        /// <summary>
        /// Opens the user-management module. The module is selected first. An empty or non-local
        /// pageToRenderUrl then renders the module view with the operator's dashboard profile id,
        /// while a local URL is redirected to directly. Example: "/Gestor/Cartao/IndexByGroup"
        /// redirects, while "" or an absolute URL to another host renders the view. The module
        /// actions below follow the same steps.
        /// </summary>
        [Secure("Modulo_Utilizadores")]
        public ActionResult GestaoUtilizadores(string pageToRenderUrl = "")
        {
            GestorModuloManager.SetModuloSelected(GestorModuloIDs.GestaoDeUtilizadores);
            if (pageToRenderUrl == "" || !Url.IsLocalUrl(pageToRenderUrl)) 
            {
                // A missing operator id becomes 0 through GetValueOrDefault. The profile is looked
                // up by operator, current app and the module id, which is read after the selection
                // above, so it matches the module just chosen.
                ViewBag.dashBoardProfileId = DODashBoardProfile.GetProfileIDByOperador(App.Operador.OperadorId.GetValueOrDefault(), AppManager.GetAppID(), (int)GestorModuloManager.GetModuloID());
                // Ajax requests get the partial view to insert into the page; other requests get
                // the full view with its layout.
                if (Request.IsAjaxRequest()) return PartialView();
                return View();
            }
            else 
            {
                return Redirect(pageToRenderUrl);
            }
        }

        /// <summary>
        /// Same steps as GestaoUtilizadores, for the access-control module behind the
        /// Modulo_Acessos key.
        /// </summary>
        [Secure("Modulo_Acessos")]
        public ActionResult ControloAcessos(string pageToRenderUrl = "")
        {
            GestorModuloManager.SetModuloSelected(GestorModuloIDs.ControloDeAcessos);
            if (pageToRenderUrl == "" || !Url.IsLocalUrl(pageToRenderUrl))
            {
                ViewBag.dashBoardProfileId = DODashBoardProfile.GetProfileIDByOperador(App.Operador.OperadorId.GetValueOrDefault(), AppManager.GetAppID(), (int)GestorModuloManager.GetModuloID());
                if (Request.IsAjaxRequest()) return PartialView();
                return View();
            }
            else
            {
                return Redirect(pageToRenderUrl);
            }
        }

        /// <summary>
        /// Same steps for the meals module behind Modulo_Refeicoes.
        /// </summary>
        [Secure("Modulo_Refeicoes")]
        public ActionResult Refeicoes(string pageToRenderUrl = "")
        {
            GestorModuloManager.SetModuloSelected(GestorModuloIDs.Refeicoes);
            if (pageToRenderUrl == "" || !Url.IsLocalUrl(pageToRenderUrl))
            {
                ViewBag.dashBoardProfileId = DODashBoardProfile.GetProfileIDByOperador(App.Operador.OperadorId.GetValueOrDefault(), AppManager.GetAppID(), (int)GestorModuloManager.GetModuloID());
                if (Request.IsAjaxRequest()) return PartialView();
                return View();
            }
            else
            {
                return Redirect(pageToRenderUrl);
            }
        }

        /// <summary>
        /// Same steps for the products module behind Modulo_Produtos.
        /// </summary>
        [Secure("Modulo_Produtos")]
        public ActionResult Produtos(string pageToRenderUrl = "")
        {
            GestorModuloManager.SetModuloSelected(GestorModuloIDs.Produtos);
            if (pageToRenderUrl == "" || !Url.IsLocalUrl(pageToRenderUrl))
            {
                ViewBag.dashBoardProfileId = DODashBoardProfile.GetProfileIDByOperador(App.Operador.OperadorId.GetValueOrDefault(), AppManager.GetAppID(), (int)GestorModuloManager.GetModuloID());
                if (Request.IsAjaxRequest()) return PartialView();
                return View();
            }
            else
            {
                return Redirect(pageToRenderUrl);
            }
        }

        /// <summary>
        /// Same steps for the financial module behind Modulo_Financeiro.
        /// </summary>
        [Secure("Modulo_Financeiro")]
        public ActionResult Financeiro(string pageToRenderUrl = "")
        {
            GestorModuloManager.SetModuloSelected(GestorModuloIDs.Financeiro);
            if (pageToRenderUrl == "" || !Url.IsLocalUrl(pageToRenderUrl))
            {
                ViewBag.dashBoardProfileId = DODashBoardProfile.GetProfileIDByOperador(App.Operador.OperadorId.GetValueOrDefault(), AppManager.GetAppID(), (int)GestorModuloManager.GetModuloID());
                if (Request.IsAjaxRequest()) return PartialView();
                return View();
            }
            else
            {
                return Redirect(pageToRenderUrl);
            }
        }

        /// <summary>
        /// Same steps for the other-modules module behind Modulo_Outros_Modulos.
        /// </summary>
        [Secure("Modulo_Outros_Modulos")]
        public ActionResult OutrosModulos(string pageToRenderUrl = "")
        {
            GestorModuloManager.SetModuloSelected(GestorModuloIDs.OutrosModulos);
            if (pageToRenderUrl == "" || !Url.IsLocalUrl(pageToRenderUrl))
            {
                ViewBag.dashBoardProfileId = DODashBoardProfile.GetProfileIDByOperador(App.Operador.OperadorId.GetValueOrDefault(), AppManager.GetAppID(), (int)GestorModuloManager.GetModuloID());
                if (Request.IsAjaxRequest()) return PartialView();
                return View();
            }
            else
            {
                return Redirect(pageToRenderUrl);
            }
        }

        /// <summary>
        /// Renders the multi-select sample view; MultiSelectTestRead below serves a matching item
        /// list.
        /// </summary>
        public ActionResult MultiSelectTest()
        {
            if (Request.IsAjaxRequest()) return PartialView();
            return View();
        }

        /// <summary>
        /// Generates 100 NamedItemSelection rows with IDs 0 to 99 and names "Name - 0" to "Name -
        /// 99", none selected. Kendo's ToDataSourceResult then applies the request's paging,
        /// sorting and filtering. AllowGet is required because MVC rejects JSON responses to GET
        /// requests otherwise. Example: page 2 with size 10 and no sort or filter returns IDs 10 to
        /// 19.
        /// </summary>
        public ActionResult MultiSelectTestRead([DataSourceRequest] DataSourceRequest request)
        {
            var result = new List<NamedItemSelection>();
            for (int i = 0; i < 100; i++)
            {
                result.Add(new NamedItemSelection { ID = i, Name = "Name - " + i.ToString(), Selected = false });
            }
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the grid-layout sample view, as a partial for Ajax requests.
        /// </summary>
        public ActionResult TesteGridster()
        {
            if (Request.IsAjaxRequest()) return PartialView();
            return View();
        }

        // Teste Widgets
        public ActionResult TesteWidgetsDashBoard()
        {
            //Widget pressure
            ViewBag.PressureData = new double[] { 936, 968, 1025, 999, 998, 1014, 1017, 1010, 1010, 1007, 1004, 988, 990, 988, 987, 995, 946, 954, 991, 984, 974, 956, 986, 936, 955, 1021, 1013, 1005, 958, 953, 952, 940, 937, 980, 966, 965, 928, 916, 910, 980 };
            //Widget temperature
            ViewBag.TemperatureData = new double[] { 16, 17, 18, 19, 20, 21, 21, 22, 23, 22, 20, 18, 17, 17, 16, 16, 17, 18, 19, 20, 21, 22, 23, 25, 24, 24, 22, 22, 23, 22, 22, 21, 16, 15, 15, 16, 19, 20, 20, 21 };
            // Forty fixed values, the same count as the pressure and temperature arrays above, so
            // all three arrays have equal length.
            ViewBag.HumidityData = new double[] { 71, 70, 69, 68, 65, 60, 55, 55, 50, 52, 73, 72, 72, 71, 68, 63, 57, 58, 53, 55, 63, 59, 61, 64, 58, 53, 48, 48, 45, 45, 63, 64, 63, 67, 58, 56, 53, 59, 51, 54 };
            // Two-element range handed to the view alongside the series.
            ViewBag.TemperatureRange = new double[] { 21, 23 };
            //Widget a/c events
            ViewBag.ACStats = new Dictionary<String, int[]> { { "mon", new int[] { 14, 10 } }, { "tue", new int[] { 8, 16 } }, { "wed", new int[] { 8, 16 } }, { "thu", new int[] { 12, 12 } }, { "fri", new int[] { 6, 18 } }, { "sat", new int[] { 1, 23 } }, { "sun", new int[] { 5, 19 } } };
            if (Request.IsAjaxRequest()) return PartialView();
            return View();
        }

        /// <summary>
        /// Renders _TesteChartsTemp with id as its model: a partial for Ajax requests, a full view
        /// otherwise.
        /// </summary>
        public ActionResult TestChartsTemp(int id)
        {
            if (Request.IsAjaxRequest()) return PartialView("_TesteChartsTemp",id);
            return View("_TesteChartsTemp", id);
        }
        /// <summary>
        /// Returns 100 stock-style points with random dates and values as JSON; as a POST-only
        /// action it needs no AllowGet.
        /// </summary>
        [HttpPost]
        public ActionResult _BoeingStockData()
        {
            var stockDataPointsList = new List<StockDataPointTemp>();
            for (int i = 0; i < 100; i++)
            {
                Random rnd = new Random();
                // Open, close, high and low are each drawn independently, from 0 up to but not
                // including maxValue.
                int maxValue = 100;
                // Random.Next excludes its upper bound, so months fall in 1–10, days in 1–28 and
                // hours in 1–22. Keeping days at 28 or below means every generated month and day
                // pair forms a valid DateTime.
                stockDataPointsList.Add(new StockDataPointTemp
                {
                    Date = new DateTime(rnd.Next(2005, 2013), rnd.Next(1, 11), rnd.Next(1, 29), rnd.Next(1, 23), rnd.Next(1, 59), rnd.Next(1, 59)),
                    Close = rnd.NextDouble() * maxValue,
                    Volume = rnd.Next(),
                    Open = rnd.NextDouble() * maxValue,
                    High = rnd.NextDouble() * maxValue,
                    Low = rnd.NextDouble() * maxValue
                });
            }
            return Json(stockDataPointsList);
        }

        /// <summary>
        /// Returns client-supplied Base64 content as a file download with the given content type; a
        /// null or empty fileName becomes "Export". Convert.FromBase64String throws FormatException
        /// on malformed input and ArgumentNullException on null, so such requests fail before a
        /// response is built.
        /// </summary>
        [HttpPost]
        public ActionResult Pdf_Export_Save(string contentType, string base64, string fileName)
        {
            var fileContents = Convert.FromBase64String(base64);

            return File(fileContents, contentType, string.IsNullOrEmpty(fileName) ? "Export" : fileName);
        }

        // Teste BreadCrumb
        public ActionResult BreadCrumbSamplePage()
        {
            // Breadcrumb sample view. Like the container samples below, it returns the partial for
            // Ajax requests and the full view otherwise.
            if (Request.IsAjaxRequest()) return PartialView();
            return View();
        }
        // Teste ItemViewer
        public ActionResult ItemViewerContainer()
        {
            // Item viewer sample container.
            if (Request.IsAjaxRequest()) return PartialView();
            return View();
        }

        public ActionResult GridViewerContainer()
        {
            // Grid viewer sample container.
            if (Request.IsAjaxRequest()) return PartialView();
            return View();
        }

        public ActionResult BlockContainer()
        {
            // Block sample container.
            if (Request.IsAjaxRequest()) return PartialView();
            return View();
        }

        [HttpPost]
        public ActionResult Create()
        {
            // Create and Update answer with fixed text bodies and read no input.
            return Content("create");
        }

        [HttpPost]
        public ActionResult Update()
        {
            return Content("update");
        }

        [HttpPost]
        public ActionResult Delete(List<long> ids)
        {
            // Replies with the same error Result whatever ids contains.
            return Json(Result.Error("Nao apagou nada"), JsonRequestBehavior.AllowGet);
        }

        public ActionResult EditView(long itemId = 0)
        {
            // itemId defaults to 0 when absent and reaches the view through
            // ViewData["selectedId"].
            ViewData["selectedId"] = itemId;
            if (Request.IsAjaxRequest()) return PartialView();
            return View();
        }

        public ActionResult CreateView()
        {
            // Create-view sample, partial for Ajax requests.
            if (Request.IsAjaxRequest()) return PartialView();
            return View();
        }

        /// <summary>
        /// Runs before each action of this controller. Actions marked [AllowAnonymous] skip the
        /// AppGestor check, and the attribute is looked up on the action method only, not on the
        /// controller. When the check fails, AppIDs.Outro is selected and filterContext.Result is
        /// set to the SemPermissao view, which stops MVC from running the action; Ajax callers get
        /// that view as a partial.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var allowAnonymous = filterContext.ActionDescriptor.GetCustomAttributes(typeof(AllowAnonymousAttribute), false).FirstOrDefault();
            if (allowAnonymous == null && !App.CheckSecurity("AppGestor"))
            {
                AppManager.SetAppSelected(AppIDs.Outro);
                if (filterContext.HttpContext.Request.IsAjaxRequest())
                    filterContext.Result = new PartialViewResult { ViewName = "SemPermissao" };
                else
                    filterContext.Result = new ViewResult { ViewName = "SemPermissao" };
            }
            else
            {
                // When the check passes, AppGestor is selected before the action body runs, and
                // the base pipeline continues normally.
                AppManager.SetAppSelected(AppIDs.AppGestor);
                base.OnActionExecuting(filterContext);
            }
        }

       
    }
}
