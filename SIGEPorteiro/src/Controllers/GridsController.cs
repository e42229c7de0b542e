/*
 * Serves search and lookup grids as pairs of actions. The first of each pair returns a partial
 * view whose model carries the grid's element id, the id of the field that receives the selection,
 * the controller name "Grids" and the name of the matching _Read action. That _Read action builds
 * a query and returns its rows as JSON, shaped by the Kendo DataSourceRequest the grid sends. Most
 * queries use App.DB2 or the static DO* helpers; the meetings grid reads from the Inovar API
 * instead. Other actions return small fixed filter lists, a user's timetable and today's open
 * companion calls. The controller keeps no state, so each request builds its own query.
 */
using IntegracoesDeDados.Logica.Inovar;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Pages;
using QuabeLor.Pages.Extensions;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using SIGE.Business.Data2;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Pages;
using SIGE.Pages.ViewModels;
using SIGEPorteiro.Models;
using SIGEPorteiro.Models.Wizards;
using SIGEPorteiro.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI;

namespace SIGEPorteiro.Controllers
{
    /// <summary>
    /// MEF exports the class as an IController. [Authorize] turns away unauthenticated requests. A
    /// read-only session state lets requests from the same session run side by side, so no action
    /// here can write to Session.
    /// </summary>
    [Export(typeof(IController))]
    [Authorize]
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class GridsController : Controller
    {
        /// <summary>
        /// Later arguments override the defaults in a fixed order. For GridId, auxGridId wins over
        /// gridName. For SelectedId, inputEncontrado wins over UserId, which wins over selectedId.
        /// With UserId="u1" and no inputEncontrado, SelectedId is "u1".
        /// </summary>
        public ActionResult GridProcuraUtilizadores(string gridName = "gridProcuraUtilizadores", string selectedId = "selectedProcuraUtilizadores", bool SoAlunosEProfessores = false, string ReadAction = "GridProcuraUtilizadores_Read", string auxGridId = null, string inputEncontrado = null, string UserId = null)
        {
            GridProcuraGenericaViewModel<UtilizadorFirstCartao> vm = new GridProcuraGenericaViewModel<UtilizadorFirstCartao>
            {
                GridId = auxGridId ?? gridName,
                SelectedId = inputEncontrado ?? UserId ?? selectedId,
                ControllerName = "Grids",
                ActionName = ReadAction,
                SoProfessoresEAlunos = SoAlunosEProfessores
            };

            return this.PartialView("_GridProcuraUtilizadores", vm);
        }

        /// <summary>
        /// gridId and reuniaoId, when given, replace gridName and selectedId. Rows come from an
        /// external service, not the database.
        /// </summary>
        public ActionResult GridProcuraReunioes(string gridName = "_GridProcuraReunioes", string selectedId = "selectedProcuraReunioes", bool SoAlunosEProfessores = false, string ReadAction = "GridProcuraReunioes_Read", string gridId = null, string reuniaoId = null)
        {
            var wizards = new GridProcuraGenericaViewModel<ReunioesWizardModel>
            {
                GridId = gridId ?? gridName,
                SelectedId = reuniaoId ?? selectedId,
                ControllerName = "Grids",
                ActionName = ReadAction,
                SoProfessoresEAlunos = SoAlunosEProfessores
            };

            return this.PartialView("_GridProcuraReunioes", wizards);
        }

        /// <summary>
        /// Unlike the search grid above, it takes no override ids, so the grid and selection ids
        /// are the given names as they are.
        /// </summary>
        public ActionResult GridConsultaUtilizadores(string gridName = "GridConsultaUtilizadores", string selectedId = "selectedConsultaUtilizadores", bool SoAlunosEProfessores = false, string ReadAction = "GridConsultaUtilizadores_Read")
        {
            GridProcuraGenericaViewModel<UtilizadorConsulta> vm = new GridProcuraGenericaViewModel<UtilizadorConsulta>
            {
                GridId = gridName,
                SelectedId = selectedId,
                ControllerName = "Grids",
                ActionName = ReadAction,
                SoProfessoresEAlunos = SoAlunosEProfessores
            };
            return this.PartialView("_GridConsultaUtilizadores", vm);
        }

        /// <summary>
        /// A plain GridViewModel with a fixed read action, so callers can rename the grid but not
        /// point it at another data source.
        /// </summary>
        public ActionResult GridProcuraProfessores(string gridName = "gridProcuraProfessores", string selectedId = "selectedProcuraProfessores")
        {
            GridViewModel vm = new GridViewModel
            {
                GridId = gridName,
                SelectedId = selectedId,
                ControllerName = "Grids",
                ActionName = "GridProcuraProfessores_Read"
            };

            return this.PartialView("_GridProcuraProfessores", vm);
        }

        public ActionResult GridProcuraTurmas(string gridName = "gridProcuraTurmas", string selectedId = "selectedProcuraTurmas")
        {
            GridViewModel vm = new GridViewModel
            {
                GridId = gridName,
                SelectedId = selectedId,
                ControllerName = "Grids",
                ActionName = "GridProcuraTurmas_Read"
            };

            return this.PartialView("_GridProcuraTurmas", vm);
        }
        /// <summary>
        /// dest and resultPropertyId, when given, take precedence over gridName and selectedId.
        /// </summary>
        public ActionResult GridUltimoTempo(string gridName = "gridUltimoTempo", string selectedId = "selectedUltimoTempo", string dest = null, string resultPropertyId = null)
        {
            GridViewModel vm = new GridViewModel
            {
                GridId = dest ?? gridName,
                SelectedId = resultPropertyId ?? selectedId,
                ControllerName = "Grids",
                ActionName = "GridUltimoTempo_Read"
            };

            return this.PartialView("_GridUltimoTempo", vm);
        }

        public ActionResult GridUltimoTempo_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Joins each row to its class and to the user referenced by refProfessor. It aliases
            // the columns to ID, Ano, Turma, Professor, Data, Inicio, Fim, ProfessorID and
            // TurmaID. It keeps only rows where DbFunctions.DataIgual matches Datas against the
            // database server's getdate(), so "today" is the server's date, not the web host's.
            var query = App.DB2.Query<DOUltimoTempo>()
                .InnerJoin<DOTurma>("refTurma=TurmaID", "", true, true)
                .InnerJoin<DOUtilizador>("refProfessor=tblUtilizador.UtilizadorID ", "", true, true)
                .Columns("UltimoTempoID as ID", "tblTurma.Ano as Ano", "tblTurma.Nome as Turma", "tblUtilizador.Nome as Professor", "Datas as Data", "Inicio", "Fim", "refProfessor as ProfessorID", "refTurma as TurmaID")
                .Where(DbFunctions.DataIgual("Datas", "getdate()"))
                .Convert<UltimoTempoViewModel>("_Converted");

            
            // The query is not run until ToDataSourceResult applies the grid's request to it.
            return Json(query.ToDataSourceResult(request, false));
        }

        public ActionResult GridProcuraTurmas_Read([DataSourceRequest] DataSourceRequest request, string text = "")
        {
            // Starts from the active classes and labels each one "Ano - Nome". For example, Ano 7
            // and Nome "B" give "7 - B".
            var query = DOTurma.GetTurmasActivas()
                .Columns("TurmaID as ID", 
                         "tblTurma.Ano +' - ' + tblTurma.Nome as Name");

            // An empty or null text skips the filter and returns every active class. Otherwise the
            // text is wrapped as %text% and passed as a parameter. The SQL Server CI_AI collation
            // on both sides makes the match ignore case and accents, so "joao" finds "João".
            if(!string.IsNullOrEmpty(text))
                query = query.Where("(tblTurma.Ano +' - ' + tblTurma.Nome COLLATE Latin1_general_CI_AI like @text COLLATE Latin1_general_CI_AI)")
                    .Parameters(new { text = "%" + text + "%" });
            
            // The label expression and key column are repeated here for ToNamedItemList. DenyGet
            // means MVC refuses to return this JSON to a GET request.
            return Json(query.ToNamedItemList("tblTurma.Ano + ' - ' + tblTurma.Nome", "TurmaID", false), JsonRequestBehavior.DenyGet);

        }

        public ActionResult GridProcuraProfessores_Read([DataSourceRequest] DataSourceRequest request, string text = "")
        {
            // Limits users to type DocenteOuColaborador. The %text% parameter is bound up front,
            // whether or not the name filter below uses it.
            var query = App.DB2.Query<DOUtilizador>().Where("tblUtilizador.Tipo=@tipo")
                .Parameters(new { tipo = UtilizadorGrupoTipos.DocenteOuColaborador, text = "%" + text + "%" });

            if (!string.IsNullOrEmpty(text))
                query.Where("(tblUtilizador.NomeCompleto COLLATE Latin1_general_CI_AI like @text COLLATE Latin1_general_CI_AI)");

            return Json(query.ToNamedItemList(""), JsonRequestBehavior.DenyGet);
        }

        public ActionResult GridProcuraUtilizadores_Read([DataSourceRequest] DataSourceRequest request,
        [ParameterValidation(FilterTypes.List)]long? grupoId, long? turmaId, string nomeOuCartaoOuProcesso, int? filtro)
        {
            // A missing filter becomes 1, the same ID that NoFilter offers as "Sem filtro".
            if (filtro == null)
                filtro = 1;

            // Group, class, search text and filter all go to GetUtilizadoresFirstCartao. The
            // result is converted to UtilizadorFirstCartao rows before the grid request is
            // applied.
            var query = DOUtilizador.GetUtilizadoresFirstCartao(grupoId, turmaId, nomeOuCartaoOuProcesso, filtro).Convert<UtilizadorFirstCartao>("_Converted");
            return Json(query.ToDataSourceResult(request, false));
        }

        public ActionResult GridProcuraReunioes_Read([DataSourceRequest] DataSourceRequest request,
        [ParameterValidation(FilterTypes.List)]long? grupoId, long? turmaId, string nomeOuCartaoOuProcesso, int? filtro)
        {
            // Starts as an empty list. The using block below replaces it with the service's
            // result.
            var reunioes = new List<IntegracoesDeDados.Logica.Inovar.Models.InovarPedidoAtendimentoEE>();

            // The service is disposed at the end of the block. The window runs from one year
            // before to one year after the web server's current time.
            using (var inovarService = new IntegracoesDeDados.Logica.Inovar.InovarApiService(false))
            {
                // Only the Value of the service result is used.
                var reunioesInovar = inovarService.AtendimentoEE_GetReunioesAgendadas(DateTime.Now.AddYears(-1), DateTime.Now.AddYears(1));
                reunioes = reunioesInovar.Value;
            }
            

            var reunioesViewModel = new List<ReunioesWizardModel>();

            // Copies each meeting field by field into the grid's row model, keeping the same
            // names.
            foreach (var r in reunioes)
            {
                reunioesViewModel.Add(new ReunioesWizardModel { Id = r.Id, Ano = r.Ano, Data = r.Data, Hora = r.Hora, NomeAluno = r.NomeAluno, NomesDT = r.NomesDT, NomeEE = r.NomeEE, NifEE = r.NifEE, Processo = r.Processo, Sala = r.Sala, Turma = r.Turma });
            }

            // The list is already in memory, so the grid's paging, sorting and filtering run on
            // that list, not in the database.
            return Json(reunioesViewModel.ToDataSourceResult(request));
        }

        public ActionResult GetNomeCartaoProcesso()
        {
            // Fixed search modes with IDs 2, 3 and 4. Together with NoFilter's ID 1, they form the
            // values the users search can receive as filtro.
            List<NameIdentity> filtros = new List<NameIdentity>()
            {
                new NameIdentity{ ID = 2, Name = "Nome"},
                new NameIdentity{ ID = 3, Name = "Processo"},
                new NameIdentity{ ID = 4, Name = "Cartão"}
            };

            return Json(filtros.ToList(), JsonRequestBehavior.DenyGet);
        }

        public ActionResult GridConsultaUtilizadores_Read([DataSourceRequest] DataSourceRequest request,
        [ParameterValidation(FilterTypes.List)]long? grupoId, long? estabId, long? turmaId, string nomeOuCartaoOuProcesso)
        {
            // Unlike the search above, it takes an establishment and no filter mode.
            var query = DOUtilizador.GetUtilizadoresConsulta(grupoId, estabId, turmaId, nomeOuCartaoOuProcesso).Convert<UtilizadorConsulta>("_Converted");
            return Json(query.ToDataSourceResult(request, false));
        }

        public ActionResult GridProcuraAcompanhados(string gridName = "gridProcuraAcompanhados", string selectedId = "selectedProcuraAcompanhados")
        {
            GridProcuraGenericaViewModel<Acompanhado> vm = new GridProcuraGenericaViewModel<Acompanhado>
            {
                GridId = gridName,
                SelectedId = selectedId,
                ControllerName = "Grids",
                ActionName = "GridProcuraAcompanhados_Read"
            };
            return this.PartialView("_GridProcuraAcompanhados", vm);
        }

        public ActionResult GridProcuraAcompanhados_Read([DataSourceRequest] DataSourceRequest request, string nomeOuCartaoOuProcesso, long? turma)
        {
            // Search text and class go straight to GetAcompanhados. The grid request is applied to
            // what it returns.
            var query = DOAcessosAcompanhados.GetAcompanhados(nomeOuCartaoOuProcesso, turma);
            return Json(query.ToDataSourceResult(request, false));
        }

        public ActionResult GridProcuraAcompanhantes(string gridName = "gridProcuraAcompanhantes", string selectedId = "selectedProcuraAcompanhantes")
        {
            GridProcuraGenericaViewModel<Acompanhante> vm = new GridProcuraGenericaViewModel<Acompanhante>
            {
                GridId = gridName,
                SelectedId = selectedId,
                ControllerName = "Grids",
                ActionName = "GridProcuraAcompanhantes_Read"
            };
            return this.PartialView("_GridProcuraAcompanhantes", vm);
        }

        public ActionResult GridProcuraAcompanhantes_Read([DataSourceRequest] DataSourceRequest request, string nomeOuCartaoOuProcesso)
        {
            var query = DOAcessosAcompanhados.GetAcompanhantes(nomeOuCartaoOuProcesso);
            return Json(query.ToDataSourceResult(request, false));
        }

        public ActionResult GridProcuraVisitantes(string gridName = "gridProcuraVisitantes", string selectedId = "selectedProcuraVisitantes", string fieldId = null)
        {
            // fieldId, when given, names the field that receives the chosen visitor, instead of
            // selectedId.
            GridProcuraGenericaViewModel<Visitante> vm = new GridProcuraGenericaViewModel<Visitante>
            {
                GridId = gridName,
                SelectedId = fieldId ?? selectedId,
                ControllerName = "Grids",
                ActionName = "GridProcuraVisitantes_Read"
            };
            return this.PartialView("_GridProcuraVisitantes", vm);
        }

        public ActionResult GridProcuraVisitantes_Read([DataSourceRequest] DataSourceRequest request, string nomeOuBI)
        {
            var query = DOUtilizador.GetVisitantes(nomeOuBI);
            return Json(query.ToDataSourceResult<DOUtilizador, Visitante>(request, false));
        }

        public ActionResult GridProcuraVisitantesAtribuirCartao(string gridName = "gridProcuraVisitantesAtribuirCartao", string selectedId = "selectedProcuraVisitantesAtribuirCartao", string fieldId = null)
        {
            GridProcuraGenericaViewModel<CTuple<long, long>> vm = new GridProcuraGenericaViewModel<CTuple<long, long>>
            {
                GridId = gridName,
                SelectedId = fieldId ?? selectedId,
                ControllerName = "Grids",
                ActionName = "GridProcuraVisitantesAtribuirCartao_Read"
            };

            return this.PartialView("_GridProcuraVisitantesAtribuirCartao", vm);
        }

        public ActionResult GridProcuraVisitantesAtribuirCartao_Read([DataSourceRequest] DataSourceRequest request, string numCartao)
        {
            // Looks for unassigned visitor-type cards by number. The aliases Value1 and Value2
            // fill the CTuple<long, long> rows: card ID first, then card number.
            var query = DOCartao.GetCartoesNaoAtribuidos(CartaoTipos.Visitante, numCartao).Columns("tblCartao.CartaoID AS Value1", "tblCartao.CardNumber AS Value2");
            return Json(query.ToDataSourceResult<DOCartao, CTuple<long, long>>(request, false));
        }

        public ActionResult GridProcuraVisitantesDentro(string gridName = "gridProcuraVisitantesDentro", string selectedId = "selectedProcuraVisitantesDentro", string fieldId = null)
        {
            GridProcuraGenericaViewModel<Visitante> vm = new GridProcuraGenericaViewModel<Visitante>
            {
                GridId = gridName,
                SelectedId = fieldId ?? selectedId,
                ControllerName = "Grids",
                ActionName = "GridProcuraVisitantesDentro_Read"
            };
            return this.PartialView("_GridProcuraVisitantesDentro", vm);
        }

        public ActionResult GridProcuraVisitantesDentro_Read([DataSourceRequest] DataSourceRequest request, string nomeOuBI)
        {
            // The access location comes from the posto this application runs as (App.PostoID). The
            // same search can therefore list different visitors at each post.
            var refAcessoLocal = DOPostoDadosExtra.GetRefAcessoLocal(App.PostoID);
            // Only ID, BI and full name are selected, the fields the Visitante rows are filled
            // from.
            var query = DOUtilizador.GetVisitantesDentro(nomeOuBI, refAcessoLocal)
                .Columns("tblUtilizador.UtilizadorID AS UtilizadorID", "tblUtilizador.BI AS BI", "tblUtilizador.NomeCompleto AS NomeCompleto");
            return Json(query.ToDataSourceResult<DOUtilizador, Visitante>(request, false));
        }

        public ActionResult GridProcuraVisitantesLibertarCartao(string gridName = "gridProcuraVisitantesLibertarCartao", string selectedId = "selectedProcuraVisitantesLibertarCartao", string fieldId = null)
        {
            GridProcuraGenericaViewModel<UtilizadorFirstCartaoExtended> vm = new GridProcuraGenericaViewModel<UtilizadorFirstCartaoExtended>()
            {
                GridId = gridName,
                SelectedId = fieldId ?? selectedId,
                ControllerName = "Grids",
                ActionName = "GridProcuraVisitantesLibertarCartao_Read"
            };

            return this.PartialView("_GridProcuraVisitantesLibertarCartao", vm);
        }

        public ActionResult GridProcuraVisitantesLibertarCartao_Read([DataSourceRequest] DataSourceRequest request, string nomeOuCartaoOuProcesso)
        {
            // The local copy leaves the search text unchanged.
            string NomeCartaoOuProcesso = nomeOuCartaoOuProcesso;


            // The aliases rename user, card and establishment columns to the
            // UtilizadorFirstCartaoExtended field names, such as NumCartao, Nome and
            // Estabelecimentos.
            var query = DOUtilizador.GetUtilizadoresComCartaoDeVisitanteActivo(NomeCartaoOuProcesso).Columns("tblUtilizador.UtilizadorID as ID", "tblCartao.CartaoID as CartaoID", "tblUtilizador.Processo as NumProcesso", "tblCartao.CardNumber as NumCartao", "tblUtilizador.NomeCompleto as Nome", "tblEstablecimento.Nome as Estabelecimentos", "tblUtilizador.BI as BI","tblUtilizador.refImagem as refImagemUtilizador") ;

            return Json(query.ToDataSourceResult<DOCartao, UtilizadorFirstCartaoExtended>(request, false));
        }

        public ActionResult GridHistoricoAcessosByUtilizador(string gridName = "gridHistoricoAcessosByUtilizador", string selectedId = "selectedHistoricoAcessosByUtilizador")
        {
            GridProcuraGenericaViewModel<HistoricoAcessosByUtilizador> vm = new GridProcuraGenericaViewModel<HistoricoAcessosByUtilizador>
            {
                GridId = gridName,
                SelectedId = selectedId,
                ControllerName = "Grids",
                ActionName = "GridHistoricoAcessosByUtilizador_Read"
            };

            return this.PartialView("_GridAcessosByUtilizador", vm);
        }
        
        /// <summary>
        /// By default (filtro 2) the dates bound the results. UserID -1 is used when no user is
        /// given.
        /// </summary>
        public ActionResult GridHistoricoAcessosByUtilizador_Read([DataSourceRequest] DataSourceRequest request, DateTime dataI, DateTime dataF, int filtro = 2, long UserID = -1)
        {
            // Casting to date drops the time, so both ends are inclusive whole days. With dataI
            // and dataF both 10 March, every access on 10 March matches, whatever its hour.
            var query=DOUtilizadorAcesso.GetByUtilizador(UserID).Where("cast(tblUtilizadorAcesso.data as Date)>=@inicio and cast(tblUtilizadorAcesso.data as date)<=@fim")
            .Parameters(new { inicio = dataI, fim = dataF});
            // filtro 1 discards the date-bounded query and lists all of the user's accesses.
            if (filtro == 1)
                query = DOUtilizadorAcesso.GetByUtilizador(UserID);
            // Each access row is mapped in memory. The nullable Data, Hora, InOut, Manual and
            // TipoAcesso fields are read through .Value.
            return Json(query.ToDataSourceResult<DOUtilizadorAcesso, HistoricoAcessosByUtilizador>(request, m =>
            {
                var acesso = new HistoricoAcessosByUtilizador();
                acesso.Data = m.Data.Value;
                acesso.Hora = m.Hora.Value;
                acesso.InOut = (int)m.InOut.Value;
                acesso.ID = m.UtilizadorAcessoID;
                // Location and access point names are looked up by key, one lookup per row mapped.
                acesso.Local = App.DB2.FindByKey<DOAcessoLocal>(m.refLocal).Nome;
                acesso.PontoAcesso = App.DB2.FindByKey<DOAcessoPonto>(m.refPontoAcesso).Nome;
                acesso.Manual = m.Manual.Value;
                acesso.Operador = m.Operador;
                acesso.Motivo = m.Motivo;
                // Entry and exit notes are joined with a space. Obs "a" and ObsSaida "b" give "a
                // b".
                acesso.Obs = String.Join(" ", m.Obs, m.ObsSaida);
                // Only AccessValidation.Permitido counts as a valid access.
                acesso.AcessoValido = (m.TipoAcesso.Value == AccessValidation.Permitido) ? true : false;
                
                return acesso;
            }));

        }

        /// <summary>
        /// The chosen user's week of lessons (the wizards' timetable step), read as the users' portal's timetable reads them: its
        /// lessons and activities of the active school year, with their rooms; Monday first, each day by the lessons' times.
        /// </summary>
        public ActionResult HorarioUtilizador(long userId = -1)
        {
            // If the user is not found, there is no active year, or the year lacks a start or end
            // date, an empty timetable is rendered instead of an error.
            var utilizador = App.DB2.FindByKey<DOUtilizador>(userId, true);
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            if (utilizador == null || ano == null || !ano.Inicio.HasValue || !ano.Fim.HasValue)
                return PartialView("_HorarioUtilizador", new List<SIGE.Pages.Models.HorarioViewModel>());
            // Lessons within the school year's dates and activity timetables are merged into one
            // list before building.
            var horarios = DOHorario.GetByUtilizadorDataBetweenDates(utilizador, ano.Inicio.Value, ano.Fim.Value);
            horarios.AddRange(DOHorario.GetHorarioFromAtiviades(utilizador));
            // Moves today back to this week's Monday. DayOfWeek counts Sunday as 0, so (day + 6) %
            // 7 is the number of days since Monday. Wednesday gives (3+6)%7 = 2, so it goes back
            // two days. Sunday gives 6, so it goes back to the Monday before.
            var segunda = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            // Entries with a RecurrenceRule are kept whatever their start. Single entries are kept
            // only if they start from Monday 00:00 up to, but not including, the next Monday. The
            // sort uses the same Monday-first day number, then the time of day.
            return PartialView("_HorarioUtilizador", SIGE.Pages.Controllers.HorarioController.ConstroiHorario(horarios, ano.Inicio.Value, ano.Fim.Value, utilizador.Nome)
                .Where(h => h.RecurrenceRule != null || (h.Start >= segunda && h.Start < segunda.AddDays(7)))
                .OrderBy(h => ((int)h.Start.DayOfWeek + 6) % 7).ThenBy(h => h.Start.TimeOfDay).ToList());
        }

        /// <summary>
        /// Returns only the "no filter" option, ID 1, which GridProcuraUtilizadores_Read also
        /// assumes when no filter is sent.
        /// </summary>
        public ActionResult NoFilter()
        {
            List<NameIdentity> filtros = new List<NameIdentity>()
            {
                new NameIdentity{ ID = 1, Name = "Sem filtro"}
            };

            return Json(filtros.ToList(), JsonRequestBehavior.DenyGet);
        }

        public ActionResult AcompanhadosPendentes([DataSourceRequest] DataSourceRequest request)
        {
            // tblUtilizador is joined twice, under the aliases Alunos and Acompanhante, so the
            // person accompanied and the companion resolve separately. Only the accompanied
            // person's name and image are selected. Calls are kept only if they are not finished
            // and DbFunctions.IsSameDate matches DataChamada against the server's getdate(). Calls
            // left unfinished from earlier days therefore drop out.
            var query = App.DB2.Query<AcompanhantesPendentesViewModel>()
            .Columns(
                "DataChamada", 
                "DataSaida", 
                "Finalizado", 
                "tblChamadaAcompanhantes.ID",
                "tblChamadaAcompanhantes.refAcessoPonto",
                "refAcompanhado",
                "refAcompanhante",
                "tblChamadaAcompanhantes.refSala",
                "refUtilizadorAcesso",
                "Alunos.NomeCompleto as Nome",
                "Alunos.refImagem as refImagemUtilizador")
            .InnerJoin<DOUtilizador>("Alunos.UtilizadorID = tblChamadaAcompanhantes.refAcompanhado", "Alunos", true, true)
            .InnerJoin<DOUtilizador>("Acompanhante.UtilizadorID = tblChamadaAcompanhantes.refAcompanhante", "Acompanhante", true, true)
            .Where("Finalizado=0 and " + DbFunctions.IsSameDate("DataChamada", "getdate()"))
            .Convert<ChamadaAcompanhantes>("_Converted");

            // The grid's paging, sorting and filters are applied to the converted query before it
            // is sent back as JSON.
            return Json(query.ToDataSourceResult(request, false));

        }
    }
}
