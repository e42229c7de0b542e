/*
 * Serves the logged-in user's application screens. It lists open applications and extracurricular
 * activities, accepts application forms with supporting files, enrols the user in activity periods
 * against their card balance, serves stored documents for download and renders a PDF receipt.
 * Almost every query is filtered by App.UtilizadorID, so a user sees and changes only rows tied to
 * their own account; the rules-file check in the download is the exception. Submissions validate
 * first, then save the form, its typed details, the uploaded files and a history row, mostly
 * inside one TransactionScope that is completed only after every save has succeeded. Activity
 * enrolment runs through SubmeterCandidaturaAtividade, which checks deadlines and balance and then
 * hands off to SaveNovaCandidatura or UpdateCandidatura; both keep a balance hold (DOPlanoCC)
 * sized to the pending periods.
 */
namespace JalroDex.Controllers
{
    using MioResources;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI.Fluent;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using QuabeLor.Reports.Helpers;
    using System.Transactions;
    using QuabeLor.Core.Types;
    using SIGE.Business.Data;
    using QuabeLor.Core.Extensions;
    using QuabeLor.Pages.Extensions;
    using Newtonsoft.Json;
    using QuabeLor.Pages.Enums;
    using SIGE.Business.Data.Projections;
    using SIGE.Business.Apps;
    using SIGE.Business.Enums;
    using SIGE.Pages.ViewModels.Gestor;
    using JalroDex.Enums;
    using JalroDex.Filters;

    /// <summary>
    /// Actions return one of three things: a view, Kendo grid JSON built with ToDataSourceResult,
    /// or a Result object serialized as JSON whose Ok and Message fields carry the outcome back to
    /// the client.
    /// </summary>
    public class CandidaturasController : Controller
    {
        #region Views

        public ActionResult Index()
        {
            return View();
        }
        
        public ActionResult IndexAAAF()
        {
            return View();
        }

        public ActionResult IndexAFAtividade()
        {
            return View();
        }

        public ActionResult DocumentosCandidatura(long idCandidatura)
        {
            // The id becomes the view's model; the cast to object selects the View(object model)
            // overload.
            return View((object)idCandidatura);
        }

        public ActionResult DocumentosAtividade(long idAtividade)
        {
            // The activity id is passed as the view's model in the same way.
            return View((object)idAtividade);
        }

        #endregion Views

        #region GetDocumentos

        [MenuType(MainMenuTipos.Candidaturas)]
        public ActionResult GetDocumentosCandidatura([DataSourceRequest] DataSourceRequest request, long idCandidatura)
        {
            long userID = App.UtilizadorID;
            // Joins document to form to application and keeps only forms owned by the current
            // user, so an application id the user never applied to yields an empty grid. Only the
            // four listed columns are read before the rows are converted to the list projection.
            var dbo = App.DB2.Query<DOCandidaturaFichaDocumento>()
                          .InnerJoin<DOCandidaturaFicha>("tblCandidaturaFichaDocumento.refCandidaturaFicha = tblCandidaturaFicha.ID")
                          .InnerJoin<DOCandidatura>("tblCandidaturaFicha.refCandidatura = tblCandidatura.ID ")
                          .Columns("tblCandidaturaFichaDocumento.ID", "tblCandidaturaFichaDocumento.refCandidaturaFicha", "tblCandidaturaFichaDocumento.Tipo", "tblCandidaturaFichaDocumento.Ficheiro")
                          .Where("tblCandidaturaFicha.refUtilizador = @uid AND tblCandidatura.ID = @idCandidatura")
                          .Parameters(new { idCandidatura = idCandidatura, uid = userID })
                          .Convert<LvCandidaturaFichaDocumento>();

            // ToDataSourceResult applies the paging, sorting and filtering described by request.
            // AllowGet lets MVC return JSON to a GET request, which it refuses by default.
            return Json(dbo.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [MenuType(MainMenuTipos.Candidaturas)]
        public ActionResult GetDocumentosAtividades([DataSourceRequest] DataSourceRequest request, long idAtividade)
        {
            long userID = App.UtilizadorID;
            // Same ownership filter as for application documents, going through the enrolment to
            // the activity; only ID and Ficheiro are selected, aliased to match
            // LvAtividadeInscricaoDocumento.
            var dbo = App.DB2.Query<DOAFAtividadeInscricaoDocumento>()
                            .InnerJoin<DOAFAtividadeInscricao>("tblAFAtividadeInscricaoDocumento.refAFAtividadeInscricao = tblAFAtividadeInscricao.ID")
                            .InnerJoin<DOAFAtividade>("tblAFAtividadeInscricao.refAFAtividade = tblAFAtividade.ID")
                            .Columns("tblAFAtividadeInscricaoDocumento.ID as ID", "tblAFAtividadeInscricaoDocumento.Ficheiro as Ficheiro")
                            .Where("tblAFAtividadeInscricao.refUtilizador = @uid AND tblAFAtividade.ID = @idAtividade")
                            .Parameters(new { idAtividade = idAtividade, uid = userID })
                            .Convert<LvAtividadeInscricaoDocumento>();

            return Json(dbo.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [MenuType(MainMenuTipos.Candidaturas)]
        public ActionResult DownloadDocumentoCandidatura(string NomeFicheiro = "")
        {
            // Falls back to HostingEnvironment.MapPath when the controller has no HttpContext
            // attached.
            var appBaseDir = HttpContext == null ?
                HostingEnvironment.MapPath("~/") :
                HttpContext.Server.MapPath("~/");

            // Only the last path segment is kept, so a value such as "a/b/c.pdf" becomes "c.pdf".
            // Both the database lookups and the disk path use this bare name.
            var nomeFicheiroBase = Path.GetFileName(NomeFicheiro);
            long userID = App.UtilizadorID;

            // Three independent checks decide access. The name must be a document of one of the
            // user's application forms, a document of one of the user's activity enrolments, or
            // the rules file of any application; the last check is not tied to the user.
            var isDocumentoCandidatura = App.DB2.Query<DOCandidaturaFichaDocumento>()
                          .InnerJoin<DOCandidaturaFicha>("tblCandidaturaFichaDocumento.refCandidaturaFicha = tblCandidaturaFicha.ID")
                          .Where("tblCandidaturaFicha.refUtilizador = @uid AND tblCandidaturaFichaDocumento.Ficheiro = @ficheiro")
                          .Parameters(new { uid = userID, ficheiro = nomeFicheiroBase })
                          .Any();

            var isDocumentoAtividade = App.DB2.Query<DOAFAtividadeInscricaoDocumento>()
                            .InnerJoin<DOAFAtividadeInscricao>("tblAFAtividadeInscricaoDocumento.refAFAtividadeInscricao = tblAFAtividadeInscricao.ID")
                            .Where("tblAFAtividadeInscricao.refUtilizador = @uid AND tblAFAtividadeInscricaoDocumento.Ficheiro = @ficheiro")
                            .Parameters(new { uid = userID, ficheiro = nomeFicheiroBase })
                            .Any();

            var isFicheiroNormas = App.DB2.Query<DOCandidatura>()
                            .Where("FicheiroNormas = @ficheiro")
                            .Parameters(new { ficheiro = nomeFicheiroBase })
                            .Any();

            if (!isDocumentoCandidatura && !isDocumentoAtividade && !isFicheiroNormas)
            {
                // Names that are unknown and names owned by someone else both get the same 404.
                return HttpNotFound();
            }

            // All uploaded and rules files share the single Candidaturas folder under the
            // application root.
            var fullPath = Path.Combine(Path.Combine(appBaseDir, "Candidaturas"), nomeFicheiroBase);

            // The open stream is handed to the returned FileStreamResult, which writes it to the
            // response. The suggested download name is NomeFicheiro exactly as received.
            var stream = new FileStream(fullPath, FileMode.Open, FileAccess.Read);
            // The MIME type is inferred from the file extension.
            var mimeType = MimeMapping.GetMimeMapping(fullPath);

            return File(stream, mimeType, NomeFicheiro);
        }

        [MenuType(MainMenuTipos.Candidaturas)]
        public ActionResult GetCandidaturasDisponiveis([DataSourceRequest] DataSourceRequest request)
        {
            // Loads the applications open to the user, with the user's own form state joined in,
            // as a list so that entries can be removed in place by the cycle filter below.
            var candidaturas = DOCandidatura.GetCandidaturasDisponiveis(App.UtilizadorID)
                .Columns("tblCandidatura.ID", "tblCandidatura.Nome", "tblCandidatura.Descricao", "tblCandidatura.InformacaoLegal", "tblCandidatura.Tipo", "tblCandidatura.refAnoLectivo", "tblCandidatura.Inicio", "tblCandidatura.Fim", "tblCandidatura.FicheiroNormas", "tblCandidaturaFicha.Estado")
                .Convert<SIGE.Business.Data.Projections.Candidatura>().ToList();

            //Filtrar por ciclo, caso a candidatura esteja ligada a um ou mais ciclos.
            for (int i = 0; i < candidaturas.Count; i++)
            {
                // An application with no linked cycles stays visible to everyone. Otherwise it
                // stays only if the user's class has a refCiclo equal to one of the linked
                // refTurmaCiclo values. A user with no class loses every cycle-restricted entry.
                var cic = DOCandidaturaCiclo.GetByCandidatura(candidaturas[i].ID).ToList();
                var turmaUtilizador = DOTurma.GetTurmaByUtilizadorID(App.UtilizadorID);

                if (cic.Count == 0)
                {
                    continue;
                }
                else
                {
                    if (turmaUtilizador == null || cic.Any(x => x.refTurmaCiclo == turmaUtilizador.refCiclo) == false)
                    {
                        // RemoveAll drops every entry with that ID, and i-- makes the loop
                        // re-examine slot i, which now holds the next entry. For example, with
                        // [A,B,C] and B rejected at i=1, the list becomes [A,C], i drops to 0 and
                        // the increment brings the check to C.
                        candidaturas.RemoveAll(x => x.ID == candidaturas[i].ID);
                        i--;
                    }
                }
            }

            return Json(candidaturas.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [MenuType(MainMenuTipos.Candidaturas)]
        public ActionResult GetAFAtividadesDisponiveis([DataSourceRequest] DataSourceRequest request)
        {
            // IsNovaInscricao is computed in SQL. It is 1 when no enrolment row joins for the user
            // and 0 when the user already has an enrolment for that activity.
            var atividades = DOAFAtividade.GetAFAtividadesDisponiveis(App.UtilizadorID)
                .Columns("tblAFAtividade.ID", "tblAFAtividade.Nome", "tblAFAtividade.Descricao", "tblAFAtividade.refProduto", "tblAFAtividade.refAnoLectivo", "tblAFAtividade.Inicio", "tblAFAtividade.Fim", "tblAFAtividadeInscricao.Observacoes", "CAST(CASE WHEN tblAFAtividadeInscricao.ID IS NOT NULL THEN 0 ELSE 1 END AS BIT) AS IsNovaInscricao")
                .Convert<SIGE.Business.Data.Projections.AFAtividade>().ToList();

            //Filtrar por ciclo, caso a atividade esteja ligada a um ou mais ciclos.
            for (int i = 0; i < atividades.Count; i++)
            {
                // Applies the same cycle rule and the same in-place removal as the application
                // list above.
                var cic = DOAFAtividadeCiclo.GetByAtividade(atividades[i].ID).ToList();
                var turmaUtilizador = DOTurma.GetTurmaByUtilizadorID(App.UtilizadorID);

                if (cic.Count == 0)
                {
                    continue;
                }
                else
                {
                    if (turmaUtilizador == null || cic.Any(x => x.refTurmaCiclo == turmaUtilizador.refCiclo) == false)
                    {
                        atividades.RemoveAll(x => x.ID == atividades[i].ID);
                        i--;
                    }
                }
            }

            return Json(atividades.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetAFAtividadesPeriodos([DataSourceRequest] DataSourceRequest request, long refAFAtividade)
        {
            // Loads the activity's periods together with the user's selection state, then sorts
            // them by Ordem in memory before the grid step.
            var periodos = DOAFAtividadePeriodos.GetByAtividadeAndUtilizadorWithSelected(refAFAtividade, App.UtilizadorID)
                            .Convert<AFAtividadePeriodos>().ToList().OrderBy(x => x.Ordem);

            return Json(periodos.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        #endregion GetDocumentos

        #region Candidaturas_Lar

        private Result SaveCandidaturaFichaHistorico(long candidaturaFichaID)
        {
            // Appends a history row for the form, stamped with the current time and state Extra.
            // Every submission calls this as its last save, and the returned Result decides
            // whether the caller reports a failure.
            var his = new DOCandidaturaFichaHistorico
            {
                DataEstado = DateTime.Now,
                Estado = EstadoCandidaturaFichaTipos.Extra,
                refCandidaturaFicha = candidaturaFichaID
            };
            return App.DB2.Save(his);
        }

        /// <summary>
        /// Extensions accepted for uploads, in lower case; ExtensaoPermitida lower-cases the
        /// incoming extension before comparing, so ".PDF" matches ".pdf".
        /// </summary>
        private static readonly string[] ExtensoesPermitidas = { ".pdf", ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff", ".heic", ".heif", ".webp", ".doc", ".docx", ".odt", ".rtf", ".xls", ".xlsx", ".ods", ".txt" };

        private static bool ExtensaoPermitida(string fileName)
        {
            // Path.GetExtension keeps the leading dot and returns an empty string when the name
            // has none. Such a name passes the check. For example, "scan.JPG" gives ".jpg" and is
            // allowed, while "a.exe" is rejected.
            var ext = Path.GetExtension(fileName);
            return string.IsNullOrEmpty(ext) || ExtensoesPermitidas.Contains(ext.ToLowerInvariant());
        }


        public ActionResult SubmeterCandidaturaASE(IEnumerable<HttpPostedFileBase> ficheirosDeclaracao, CandidaturaFicha candidaturaFichaModel)
        {
            // Model-binding errors are all returned together, as a list of messages in
            // Result.Value, before anything is saved.
            if (!ModelState.IsValid)
            {
                var result = Result.Error<List<string>>("");
                result.Value = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();

                return Json(result);
            }

            // A household of zero or fewer members is rejected before the transaction opens.
            if (candidaturaFichaModel.CandidaturaASE.NumeroElementosAgregadoFamiliar <= 0)
                return Json(Result.Error("O número de elementos do agregado familiar tem de ser maior que 0."));

            // Every save below runs inside this scope. Each early return skips ts.Complete, and
            // disposing a TransactionScope that was not completed aborts its transaction.
            using (TransactionScope ts = App.DB2.GetTransationScope())
            {
                // Save returns the new form's ID in Value. That ID keys the ASE details, the
                // document rows and the history row.
                var candidaturaFichaResult = candidaturaFichaModel.Save();

                if (!candidaturaFichaResult.Ok)
                {
                    return Json(Result.Error(candidaturaFichaResult.Message));
                }

                // The ASE details are stored against the form ID together with FichaASECustomID,
                // which was set when the form model was built.
                var candidaturaASEResult = candidaturaFichaModel.CandidaturaASE.Save(candidaturaFichaResult.Value, candidaturaFichaModel.FichaASECustomID);

                if (!candidaturaASEResult.Ok)
                {
                    return Json(Result.Error(candidaturaASEResult.Message));
                }

                string pathBase = Server.MapPath("~/Candidaturas");

                // Creates the upload folder on first use; the second Exists check returns an error
                // Result if the folder is still missing.
                if (!Directory.Exists(pathBase))
                {
                    Directory.CreateDirectory(Server.MapPath("~/Candidaturas"));
                }

                if (!Directory.Exists(pathBase))
                {
                    return Json(Result.Error("Ocorreu um erro ao submeter o ficheiro."));
                }

                //Save ficheiros
                if (ficheirosDeclaracao != null && ficheirosDeclaracao.Any())
                {

                    // All files are checked before any is written, so one disallowed extension
                    // rejects the whole batch and nothing reaches the disk.
                    if (ficheirosDeclaracao.Any(f => f != null && !ExtensaoPermitida(f.FileName)))
                        return Json(Result.Error("O tipo de ficheiro não é permitido."));

                    // The counter keeps names distinct within one request even when every file
                    // gets the same second-precision timestamp, giving names such as
                    // <timestamp>_1_42.pdf and <timestamp>_2_42.jpg for user 42. Null entries are
                    // skipped without using up a number.
                    int i = 0;
                    foreach (var file in ficheirosDeclaracao)
                    {
                        if (file == null)
                            continue;

                        var oExtension = Path.GetExtension(file.FileName);
                        var oFileName = string.Format("{0}_{1}_{2}{3}", DateTime.Now.ToString("ddMMyyyyHHmmss"), ++i, candidaturaFichaModel.refUtilizador, oExtension);
                        var oPath = Path.Combine(pathBase, oFileName);
                        file.SaveAs(oPath);

                        //Registar ficheiro na BD
                        DOCandidaturaFichaDocumento canDoc = new DOCandidaturaFichaDocumento();
                        // Each file gets a Declaracao document row linked to the form. The row
                        // stores only the bare file name, which is what
                        // DownloadDocumentoCandidatura later looks up.
                        canDoc.refCandidaturaFicha = candidaturaFichaResult.Value;
                        canDoc.Tipo = CandidaturaFichaDocumentoTipos.Declaracao;
                        canDoc.Ficheiro = oFileName;

                        var resultDoc = App.DB2.Save(canDoc);

                        if (!resultDoc.Ok)
                        {
                            return Json(Result.Error(resultDoc.Message));
                        }
                    }
                }

                // History is written last, so it exists only after the form, the details and every
                // document row have been saved.
                var resultHistorico = SaveCandidaturaFichaHistorico(candidaturaFichaResult.Value);

                if (!resultHistorico.Ok)
                {
                    return Json(Result.Error(resultHistorico.Message));
                }

                // Reached only when every save has succeeded; commits the form, details, documents
                // and history together.
                ts.Complete();
            }

            return Json(Result.NewOk(Strings.CandidaturaSubmetidaComSucesso));
        }

        public ActionResult SubmeterCandidaturaMAF(IEnumerable<HttpPostedFileBase> ficheirosDeclaracao, CandidaturaFicha candidaturaFichaModel)
        {
            // Built up front but returned only when model validation fails.
            var result = Result.Error<List<string>>("");

            if (!ModelState.IsValid)
            {
                result.Value = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();

                return Json(result);
            }

            // The household count must be strictly positive, as in the ASE submission.
            if (!(candidaturaFichaModel.CandidaturaMAF.NumeroElementosAgregadoFamiliar > 0))
                return Json(Result.Error("O número de elementos do agregado familiar tem de ser maior que 0."));

            // Ticking allergies, or a special diet in the next check, requires the matching text,
            // and a null or empty text is rejected.
            if (candidaturaFichaModel.CandidaturaMAF.RefeicaoTemAlergias && string.IsNullOrEmpty(candidaturaFichaModel.CandidaturaMAF.RefeicaoAlergias))
                return Json(Result.Error("Tem de indicar as alergias."));

            if (candidaturaFichaModel.CandidaturaMAF.RefeicaoTemDietaAlimentar && string.IsNullOrEmpty(candidaturaFichaModel.CandidaturaMAF.RefeicaoDietaAlimentar))
                return Json(Result.Error("Tem de especificar a dieta."));

            // Requesting extended hours requires at least one of morning, afternoon or extra. For
            // example, ServicoProlongamentoHorario true with all three flags false is rejected.
            if (candidaturaFichaModel.CandidaturaMAF.ServicoProlongamentoHorario && !candidaturaFichaModel.CandidaturaMAF.ProlongamentoManha && !candidaturaFichaModel.CandidaturaMAF.ProlongamentoTarde && !candidaturaFichaModel.CandidaturaMAF.ProlongamentoExtra)
            {
                return Json(Result.Error("Tem de selecionar pelo menos um período de prolongamento."));
            }

            using (TransactionScope ts = App.DB2.GetTransationScope())
            {
                var candidaturaFichaResult = candidaturaFichaModel.Save();

                if (!candidaturaFichaResult.Ok)
                {
                    return Json(Result.Error(candidaturaFichaResult.Message));
                }

                // The MAF details are stored against the new form ID together with
                // FichaMAFCustomID.
                var candidaturaMAFResult = candidaturaFichaModel.CandidaturaMAF.Save(candidaturaFichaResult.Value, candidaturaFichaModel.FichaMAFCustomID);

                if (!candidaturaMAFResult.Ok)
                {
                    return Json(Result.Error(candidaturaMAFResult.Message));
                }

                string pathBase = Server.MapPath("~/Candidaturas");

                if (!Directory.Exists(pathBase))
                {
                    Directory.CreateDirectory(Server.MapPath("~/Candidaturas"));
                }

                if (!Directory.Exists(pathBase))
                {
                    return Json(Result.Error("Ocorreu um erro ao submeter o ficheiro."));
                }

                //Save ficheiros
                if (ficheirosDeclaracao != null && ficheirosDeclaracao.Any())
                {
                    // The whole batch is rejected before any file is written if one name has a
                    // disallowed extension.
                    if (ficheirosDeclaracao.Any(f => f != null && !ExtensaoPermitida(f.FileName)))
                        return Json(Result.Error("O tipo de ficheiro não é permitido."));

                    int i = 0;

                    foreach (var file in ficheirosDeclaracao)
                    {

                        if (file == null)
                            continue;

                        var oExtension = Path.GetExtension(file.FileName);
                        // Uses the same timestamp, counter and user naming as the ASE submission,
                        // so the download lookup works the same way.
                        var oFileName = string.Format("{0}_{1}_{2}{3}", DateTime.Now.ToString("ddMMyyyyHHmmss"), ++i, candidaturaFichaModel.refUtilizador, oExtension);
                        var oPath = Path.Combine(pathBase, oFileName);
                        file.SaveAs(oPath);

                        //Registar ficheiro na BD
                        var canDoc = new DOCandidaturaFichaDocumento();
                        canDoc.refCandidaturaFicha = candidaturaFichaResult.Value;
                        canDoc.Tipo = CandidaturaFichaDocumentoTipos.Declaracao;
                        canDoc.Ficheiro = oFileName;

                        var resultDoc = App.DB2.Save(canDoc);

                        if (!resultDoc.Ok)
                        {
                            return Json(Result.Error(resultDoc.Message));
                        }
                    }
                }

                var resultHistorico = SaveCandidaturaFichaHistorico(candidaturaFichaResult.Value);

                if (!resultHistorico.Ok)
                {
                    return Json(Result.Error(resultHistorico.Message));
                }

                // Commits the form, the MAF details, the documents and the history together.
                ts.Complete();
            }

            return Json(Result.NewOk(Strings.CandidaturaSubmetidaComSucesso));
        }

        /// <summary>
        /// Transport applications carry no files. The form, the TE details and the history are
        /// saved in sequence, and the first failure returns its message.
        /// </summary>
        public ActionResult SubmeterCandidaturaTE(CandidaturaFicha candidaturaFichaModel)
        {
            if (!ModelState.IsValid)
            {
                var result = Result.Error<List<string>>("");
                result.Value = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();

                return Json(result);
            }

            // Choosing Outro as the transport type requires the free-text description.
            if (candidaturaFichaModel.CandidaturaTE.TipoTransporte == TiposTransporte.Outro && string.IsNullOrEmpty(candidaturaFichaModel.CandidaturaTE.OutroTransporte))
                return Json(Result.Error("Tem de especificar o tipo de transporte."));

            var candidaturaFichaResult = candidaturaFichaModel.Save();

            if (!candidaturaFichaResult.Ok)
            {
                return Json(Result.Error(candidaturaFichaResult.Message));
            }

            var candidaturaTEResult = candidaturaFichaModel.CandidaturaTE.Save(candidaturaFichaResult.Value);

            if (!candidaturaTEResult.Ok)
            {
                return Json(Result.Error(candidaturaTEResult.Message));
            }

            var resultHistorico = SaveCandidaturaFichaHistorico(candidaturaFichaResult.Value);

            if (!resultHistorico.Ok)
            {
                return Json(Result.Error(resultHistorico.Message));
            }

            // Success returns an empty message, unlike the other two submissions.
            return Json(Result.NewOk(""));
        }

        private CandidaturaFicha CandidaturaFichaModel(long candidaturaID)
        {
            // Builds the initial form for the current user, prefilled from the user record and
            // from the first filiation record found. When there is no filiation record, every
            // parent field is an empty string.
            long userID = App.UtilizadorID;

            var filiacao = App.DB2.FindByReference<DOUtilizadorFiliacao>("refUtilizador", userID).FirstOrDefault();
            var user = App.DB2.FindByKey<DOUtilizador>(userID);

            var candidaturaFichaModel = new CandidaturaFicha();
            candidaturaFichaModel.refUtilizador = userID;
            candidaturaFichaModel.refCandidatura = candidaturaID;

            candidaturaFichaModel.Nome = user.NomeCompleto;
            candidaturaFichaModel.NIF = user.NContribuinte;
            candidaturaFichaModel.Morada = user.Morada;
            candidaturaFichaModel.CodigoPostal = user.CodigoPostal;
            candidaturaFichaModel.CodigoPostalExtensao = user.CodigoPostalExtencao;
            candidaturaFichaModel.CodigoPostalLocalidade = user.CodigoPostalDesignacao;

            candidaturaFichaModel.PaiNome = (filiacao == null) ? "" : filiacao.Pai;
            candidaturaFichaModel.PaiEmail = (filiacao == null) ? "" : filiacao.EmailPai;
            candidaturaFichaModel.PaiNIF = (filiacao == null) ? "" : filiacao.NIFPai;
            candidaturaFichaModel.PaiTelemovel = (filiacao == null) ? "" : filiacao.TelemovelPai;

            candidaturaFichaModel.MaeNome = (filiacao == null) ? "" : filiacao.Mae;
            candidaturaFichaModel.MaeEmail = (filiacao == null) ? "" : filiacao.EmailMae;
            candidaturaFichaModel.MaeNIF = (filiacao == null) ? "" : filiacao.NIFMae;
            candidaturaFichaModel.MaeTelemovel = (filiacao == null) ? "" : filiacao.TelemovelMae;


            // Each custom ID joins the user ID with the current time's culture-formatted text. The
            // models carry these IDs to SubmeterCandidaturaASE and SubmeterCandidaturaMAF.
            candidaturaFichaModel.FichaASECustomID = userID.ToString() + DateTime.Now.ToString();
            candidaturaFichaModel.FichaMAFCustomID = userID.ToString() + DateTime.Now.ToString();

            return candidaturaFichaModel;
        }

        public ActionResult CandidaturaASE(long candidaturaID)
        {
            // The three form views share the same prefilled model; only the view name differs.
            return View("CandidaturaASE", CandidaturaFichaModel(candidaturaID));
        }

        public ActionResult CandidaturaMAF(long candidaturaID)
        {
            return View("CandidaturaMAF", CandidaturaFichaModel(candidaturaID));
        }

        public ActionResult CandidaturaTE(long candidaturaID)
        {
            return View("CandidaturaTE", CandidaturaFichaModel(candidaturaID));
        }


        #endregion Candidaturas_Lar


        #region Candidaturas_AF_Atividade

        public ActionResult CandidaturaAFAtividade(long refAFAtividade)
        {
            var userID = App.UtilizadorID;
            // Loads the activity, the user and the activity's product so the form can show the
            // per-period price.
            var atividade = App.DB2.FindByKey<DOAFAtividade>(refAFAtividade);
            var utilizador = App.DB2.FindByKey<DOUtilizador>(userID);
            var produto = App.DB2.FindByKey<DOProduto>(atividade.refProduto);

            // True when the user has no enrolment for this activity yet.
            ViewBag.IsNovaInscricao = DOAFAtividadeInscricao.GetInscricoesByUtilizadorIDAndRefAFAtividade(userID, refAFAtividade).Any() ? false : true;

            // Price for the user's Educando account; SubmeterCandidaturaAtividade uses the same
            // call, so the price shown here matches the one charged.
            decimal precoProduto = produto.GetPrecoSeNaoForRefeicao(utilizador, UtilizadorContaTipos.Educando).Preco;
            
            var model = new CandidaturaAFAtividade
            {
                refAFAtividade = refAFAtividade,
                preco = precoProduto
            };

            return View("CandidaturaAFAtividade", model);
        }

        public ActionResult AtualizarCandidaturaAtividade(string periodos)
        {
            // Update path: reuses the submission with no files and isNovaInscricao false, passing
            // the periods JSON through as formData.
            return SubmeterCandidaturaAtividade(null, false, periodos);
        }

        public ActionResult SubmeterCandidaturaAtividade(IEnumerable<HttpPostedFileBase> ficheiroDeclaracao, bool isNovaInscricao = true, string formData = null)
        {
            // formData is a JSON list of AFAtividadePeriodos. At least one entry must be Selected
            // before anything else happens.
            List<AFAtividadePeriodos> periodos = JsonConvert.DeserializeObject<List<AFAtividadePeriodos>>(formData);

            if (!periodos.Any(p => p.Selected))
                return Json(Result.Error("Tem de selecionar pelo menos um período em que quer inscrever o seu educando."));

            long userID = App.UtilizadorID;
            // The activity ID is taken from the first period in the list.
            long refAFAtividade = periodos.Select(x => x.refAFAtividade).FirstOrDefault();
            var atividade = App.DB2.FindByKey<DOAFAtividade>(refAFAtividade);
            // Pending means ticked and not already approved or rejected. Decided periods are left
            // out of every count and price that follows.
            var periodosPendentes = periodos.Where(x => x.Selected && x.Estado != EstadoCandidaturaTipos.Aprovada && x.Estado != EstadoCandidaturaTipos.Rejeitada).ToList();
            // periodosPlaneados are the periods the user is already enrolled in;
            // periodosPendentesBD are the stored ones still awaiting a decision.
            var periodosPlaneados = DOAFAtividadePeriodos.GetByAtividadeAndUtilizador(refAFAtividade, userID).ToList();
            var periodosPendentesBD = DOAFAtividadePeriodos.GetByAtividadeAndUtilizadorPendentes(refAFAtividade, userID).ToList();
            var periodosSelecionadosGrid = periodos.Where(x => x.Selected && x.Estado != EstadoCandidaturaTipos.Aprovada && x.Estado != EstadoCandidaturaTipos.Rejeitada).Select(x => x.ID).ToList();

            var todosPeriodosPlaneados = periodosPlaneados == null ? Enumerable.Empty<long>() : periodosPlaneados.Select(x => x.ID);

            int periodosPendentesAssinaturaBD = periodosPendentesBD.ToList().Count();
            int periodosSelecionadosGridCount = periodosSelecionadosGrid.Count();
            // Only pending ticks that are not yet planned count as new enrolments. For example,
            // with ticks {1,2,3} and planned {2,3}, idsParaInscrever is {1}, so
            // periodosSelecionados holds only period 1 and the price covers one period.
            var idsParaInscrever = periodosSelecionadosGrid.Except(todosPeriodosPlaneados).ToList();
            var periodosSelecionados = periodosPendentes.Where(x => idsParaInscrever.Contains(x.ID)).ToList();

            // For an update, the user's existing enrolment for the activity is loaded; for a new
            // enrolment it stays null.
            var inscricao = isNovaInscricao ? null : DOAFAtividadeInscricao.GetInscricoesByUtilizadorIDAndRefAFAtividade(userID, refAFAtividade).FirstOrDefault();

            // upload ficheiros
            List<string> ficheiros = new List<string>();
            if (ficheiroDeclaracao != null)
            {
                // Extensions are checked for every file first. Each file is then named from the
                // timestamp, a counter starting at 0 and the user ID, with no separator between
                // timestamp and counter, for example <timestamp>0_42.pdf and <timestamp>1_42.jpg.
                if (ficheiroDeclaracao.Any(f => f != null && !ExtensaoPermitida(f.FileName)))
                    return Json(Result.Error("O tipo de ficheiro não é permitido."));

                int i = 0;
                string dataActual = DateTime.Now.ToString("ddMMyyyyHHmmss");

                foreach (var file2 in ficheiroDeclaracao)
                {
                    var oFileName = string.Format("{0}{1}_{2}{3}", dataActual, i++, userID, Path.GetExtension(file2.FileName));
                    // SaveFicheiro writes the file and records a document row only if an enrolment
                    // already exists. For a new enrolment, the names collected here are recorded
                    // by SaveNovaCandidatura.
                    SaveFicheiro(oFileName, userID, refAFAtividade, file2);
                    ficheiros.Add(oFileName);
                }
            }

            foreach (var periodo in periodosSelecionados)
            {
                var periodoBD = App.DB2.FindByKey<DOAFAtividadePeriodos>(periodo.ID);
                // A period is closed when today is on or after its start, or when fewer days
                // remain than LimiteDias. For example, with LimiteDias 3 and a start 5 days away,
                // 3 > 5 is false and the period is open; with a start 2 days away, 3 > 2 closes
                // it.
                bool periodoForaDePrazo = atividade.LimiteDias > Math.Abs((DateTime.Today - periodoBD.DiaInicio.Value).Days) || DateTime.Today >= periodoBD.DiaInicio.Value;
                if (periodoForaDePrazo)
                {
                    return Json(Result.Error("Já ultrapassou a data limite de inscrição para o período " + periodo.Nome + "."));
                }
            }

            var utilizador = App.DB2.FindByKey<DOUtilizador>(userID);
            var produto = App.DB2.FindByKey<DOProduto>(atividade.refProduto);
            var contaCartao = DOUtilizadorConta.GetByUserAndTipo(userID, UtilizadorContaTipos.Educando);
            decimal precoProduto = produto.GetPrecoSeNaoForRefeicao(utilizador, UtilizadorContaTipos.Educando).Preco;
            // The cost covers only the newly enrolled periods.
            decimal totalInscricao = periodosSelecionados.Count() * precoProduto;
            decimal saldoUtilizador = utilizador.GetSaldo(contaCartao);

            // When the user unticks stored pending periods, their price is credited back before
            // the balance check. For example, with price 10, balance 5 and 3 pending in the
            // database, a grid keeping 1 of them and adding 1 new one counts 2. Since 3 > 2, the
            // balance becomes 5 + 10×2 = 25 and a cost of 10 passes.
            if (periodosPendentesAssinaturaBD > periodosSelecionadosGridCount)//O utilizador desmarcou períodos pendentes
            {
                saldoUtilizador = saldoUtilizador + precoProduto * periodosPendentesBD.Count(x => !periodosSelecionadosGrid.Contains(x.ID));
                if (totalInscricao > saldoUtilizador)
                {
                    return Json(Result.Error("O aluno não tem saldo em cartão suficiente para realizar a inscrição."));
                }
            }
            else if (periodosPendentesAssinaturaBD != periodosSelecionadosGridCount)
            {
                if (totalInscricao > saldoUtilizador)
                {
                    return Json(Result.Error("O aluno não tem saldo em cartão suficiente para realizar a inscrição."));
                }
            }

            // The user's normal-account plan carries the balance hold in both paths.
            var plano = DOPlano.GetContaNormalByUtilizadorID(userID);

            //Nova inscrição, grava tudo do início
            if (isNovaInscricao)
            {
                // The full periods list is passed, and SaveNovaCandidatura enrols every Selected
                // entry.
                return SaveNovaCandidatura(plano, totalInscricao, ficheiros, userID, refAFAtividade, periodos);
            }
            else
            {
                // The update receives the pending ticks and the already planned periods.
                // saldoUtilizador may already include the credit added above.
                return UpdateCandidatura(inscricao, saldoUtilizador, plano, precoProduto, userID, refAFAtividade, periodosPendentes, periodosPlaneados);
            }
        }

        //Nova inscrição, grava tudo do início
        private JsonResult SaveNovaCandidatura(DOPlano plano, decimal totalInscricao, List<string> ficheiros, long utilizadorID, long refAFAtividade, List<AFAtividadePeriodos> periodos)
        {
            // The hold, the enrolment, the document rows and the period rows are saved in one
            // scope. An early return leaves the scope uncompleted, so none of them is committed.
            using (TransactionScope ts = App.DB2.GetTransationScope())
            {
                // The hold amount is the cost of the newly enrolled periods computed by the
                // caller.
                var planoCC = new DOPlanoCC
                {
                    refPlano = plano.PlanoID,
                    Data = DateTime.Now,
                    Descricao = "Cativação relativa à inscrição de uma atividade",
                    Mes = DateTime.Now.Month,
                    Valor = totalInscricao,
                    Igonar = false,
                    IsSaldoInicial = false
                };

                var rPlanoCC = App.DB2.Save(planoCC);
                if (!rPlanoCC.Ok)
                    return Json(Result.Error(rPlanoCC.Message));

                // The enrolment records the user's current class and points to the hold just saved
                // through refCativacao.
                var inscricao = new DOAFAtividadeInscricao
                {
                    DocumentoNome = "",
                    refUtilizador = utilizadorID,
                    refTurma = DOTurma.GetTurmaByUtilizadorID(utilizadorID).TurmaID,
                    refAFAtividade = refAFAtividade,
                    DataInscricao = DateTime.Now,
                    refCativacao = rPlanoCC.Value
                };

                var rInscricao = App.DB2.Save(inscricao);
                if (!rInscricao.Ok)
                    return Json(Result.Error(rInscricao.Message));

                // Adds document rows for the files that SaveFicheiro already wrote to disk.
                foreach (string ficheiro in ficheiros)
                {
                    var ficheiroDO = new DOAFAtividadeInscricaoDocumento
                    {
                        Ficheiro = ficheiro,
                        refAFAtividadeInscricao = rInscricao.Value
                    };

                    var rFicheiroDO = App.DB2.Save(ficheiroDO);
                    if (!rFicheiroDO.Ok)
                        return Json(Result.Error(rFicheiroDO.Message));
                }

                // Each ticked period becomes a row in PendenteAprovacao state, and unticked
                // entries are ignored.
                foreach (AFAtividadePeriodos periodo in periodos)
                {
                    if (periodo.Selected)
                    {
                        var inscPeriodos = new DOAFAtividadeInscricaoPeriodos();
                        inscPeriodos.refAFAtividadeInscricao = rInscricao.Value;
                        inscPeriodos.refAFAtividadePeriodos = periodo.ID;
                        inscPeriodos.Estado = EstadoCandidaturaTipos.PendenteAprovacao;
                        inscPeriodos.DataEstado = DateTime.Now;

                        var r = App.DB2.Save(inscPeriodos);
                        if (!r.Ok)
                            return Json(Result.Error(r.Message));
                    }

                }

                // Commits only after every row has been saved.
                ts.Complete();

                return Json(Result.NewOk(Strings.InscricaoSubmetidaComSucesso));
            }

        }

        //Atualizar candidatura existente
        private JsonResult UpdateCandidatura(DOAFAtividadeInscricao inscricao, decimal saldoUtilizador, DOPlano plano, decimal precoProduto, long utilizadorID, long refAFAtividade, List<AFAtividadePeriodos> periodosSelecionadosGrid, List<DOAFAtividadePeriodos> periodosSelecionadosBD)
        {
            // Works on the user's periods that are not yet invoiced. Any of them missing from the
            // pending ticks counts as unticked, and its enrolment row is soft-deleted below;
            // invoiced periods are not in this set.
            var periodosBDReais = DOAFAtividadePeriodos.GetByAtividadeAndUtilizadorExcetoFaturados(refAFAtividade, utilizadorID).ToList();

            var periodosQueUtilizadorDesmarcou = periodosBDReais.Where(x => !periodosSelecionadosGrid.Any(y => y.ID == x.ID)).ToList().Select(x => x.ID).ToList();
            var periodosInscricaoQueUtilizadorDesmarcou = DOAFAtividadeInscricaoPeriodos.GetByInscricaoAndPeriodos(inscricao.ID, periodosQueUtilizadorDesmarcou).ToList();

            // The size is taken before RemoveAll. The hold therefore covers every pending tick,
            // old and new, while the list keeps only the new ones for insertion.
            int periodosSelecionadosGridSize = periodosSelecionadosGrid.Count;
            periodosSelecionadosGrid.RemoveAll(periodo => periodosSelecionadosBD.Any(p => p.ID == periodo.ID));

            var cativacao = App.DB2.FindByKey<DOPlanoCC>(inscricao.refCativacao);
            // The hold is replaced rather than increased, so its current amount counts as
            // available. For example, with price 10, hold 20, balance 5 and three ticks, 30 > 25
            // is rejected; with two ticks, 20 ≤ 25 passes and the hold becomes 20.
            decimal valorProduto = (periodosSelecionadosGridSize * precoProduto);

            if (cativacao != null && (cativacao.Valor + saldoUtilizador) < valorProduto)
            {
                return Json(Result.Error("O aluno não tem saldo em cartão suficiente para realizar a inscrição."));
            }

            // With no earlier hold, a new DOPlanoCC is built on the user's plan, and its amount
            // must fit within the balance alone.
            if (cativacao == null)
            {
                if (valorProduto > saldoUtilizador)
                {
                    return Json(Result.Error("O aluno não tem saldo em cartão suficiente para realizar a inscrição."));
                }

                cativacao = new DOPlanoCC
                {
                    refPlano = plano.PlanoID,
                    Descricao = "Cativação relativa à inscrição de uma atividade",
                    Igonar = false,
                    IsSaldoInicial = false
                };
            }

            // Amount, date and month are refreshed on both an existing and a new hold before the
            // save.
            cativacao.Valor = valorProduto;
            cativacao.Data = DateTime.Now;
            cativacao.Mes = DateTime.Now.Month;

            using (TransactionScope ts = App.DB2.GetTransationScope())
            {
                var rcativacao = App.DB2.Save(cativacao);
                if (!rcativacao.Ok)
                    return Json(Result.Error(rcativacao.Message));

                // The saved hold's ID is written back to the enrolment, which links a newly
                // created hold for the first time.
                inscricao.refCativacao = rcativacao.Value;

                var rInscricao = App.DB2.Save(inscricao);
                if (!rInscricao.Ok)
                    return Json(Result.Error(rInscricao.Message));

                foreach (var periodo in periodosSelecionadosGrid)
                {
                    // Only periods not already planned get a new PendenteAprovacao row.
                    if (!periodosSelecionadosBD.Any(p => p.ID == periodo.ID))
                    {
                        var inscPeriodos = new DOAFAtividadeInscricaoPeriodos();
                        inscPeriodos.refAFAtividadeInscricao = rInscricao.Value;
                        inscPeriodos.refAFAtividadePeriodos = periodo.ID;
                        inscPeriodos.Estado = EstadoCandidaturaTipos.PendenteAprovacao;
                        inscPeriodos.DataEstado = DateTime.Now;

                        var r = App.DB2.Save(inscPeriodos);
                        if (!r.Ok)
                            return Json(Result.Error(r.Message));
                    }

                }

                //Deixa de estar selecionado, marcar como eliminado
                var removidosResult = App.DB2.SoftDeleteRange(periodosInscricaoQueUtilizadorDesmarcou);

                // Unticked periods are soft-deleted inside the same scope, so they are removed
                // only if every insertion succeeded.
                if (!removidosResult.Ok)
                {
                    return Json(Result.Error(removidosResult.Message));
                }

                ts.Complete();
            }

            return Json(Result.NewOk(Strings.InscricaoAtualizadaComSucesso));
        }

        /// <summary>
        /// Records the document row when an enrolment exists and then writes the file. A failed row
        /// save returns before the file is written.
        /// </summary>
        JsonResult SaveFicheiro(string fileName, long utilizadorID, long refAFAtividade, HttpPostedFileBase file)
        {
            //Recolher última referencia criada
            var candidaturaReference = DOAFAtividadeInscricao.GetInscricoesByUtilizadorIDAndRefAFAtividade(utilizadorID, refAFAtividade).FirstOrDefault();

            if (candidaturaReference != null)
            {
                var ficheiroDO = new DOAFAtividadeInscricaoDocumento
                {
                    Ficheiro = fileName,
                    refAFAtividadeInscricao = candidaturaReference.ID
                };

                var rFicheiroDO = App.DB2.Save(ficheiroDO);
                if (!rFicheiroDO.Ok)
                    return Json(Result.Error(rFicheiroDO.Message));
            }

            // Upload File
            var result = UploadFicheiro(fileName, file);
            if (!result.Ok)
                return Json(Result.Error(result.Message));

            return Json(Result.NewOk(Strings.InscricaoSubmetidaComSucesso));
        }

        private Result UploadFicheiro(string fileName, HttpPostedFileBase file)
        {
            //upload ficheiros
            string pathBase = Server.MapPath("~/Candidaturas");

            if (!Directory.Exists(pathBase))
            {
                Directory.CreateDirectory(Server.MapPath("~/Candidaturas"));
            }

            if (Directory.Exists(pathBase))
            {
                var path = Path.Combine(pathBase, fileName);
                file.SaveAs(path);
            }
            else
            {
                return Result.Error("Ocorreu um erro ao submeter o ficheiro.");
            }

            return Result.NewOk("");
        }

        #endregion Candidaturas_AF_Atividade


        #region Comprovativos

        [HttpGet]
        public ActionResult ComprovativoCandidaturaPDF(long id)
        {
            // Users flagged with PinInseguro receive an empty success JSON instead of the PDF.
            if (this.GetUserInfo().PinInseguro)
            {
                return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
            }

            // Finds the current user's form for the application id; the report parameter is this
            // form ID, not the application ID.
            var candidaturaID = App.DB2.Query<DOCandidaturaFicha>()
                .Where("refUtilizador=@refUtilizador AND refCandidatura=@refCandidatura")
                .Parameters(new { refUtilizador = App.UtilizadorID, refCandidatura = id })
                .FirstOrDefault()
                .ID;


            var candidatura = App.DB2.FindByKey<DOCandidatura>(id);
            // The report template name comes from the application and is read from the Forms
            // folder under ~/Reports.
            var reportName = candidatura.GetReportName();

            var parameters = new List<Telerik.Reporting.Parameter>()
                {
                    new Telerik.Reporting.Parameter("candidaturaID",candidaturaID)
                };

            var dir = Path.Combine(Server.MapPath("~/Reports"), "Forms");

            // Renders the report as PDF using the current request.
            var result = ReportsHelper.RenderReport(dir, reportName, new HttpRequestWrapper(System.Web.HttpContext.Current.Request), null, QuabeLor.Core.Enums.ReportFormat.PDF, parameters.ToArray());

            // The rendered bytes are copied into a MemoryStream whose buffer becomes the body of
            // the FileContentResult.
            MemoryStream myStream = new MemoryStream();
            myStream.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);
            myStream.Flush();

            var fileRes = new FileContentResult(myStream.GetBuffer(), result.MimeType);
            // The download name uses the form ID, for example Candidatura_57.pdf.
            fileRes.FileDownloadName = string.Format("Candidatura_{0}.pdf", candidaturaID);

            return fileRes;
        }

        #endregion Comprovativos
        
    }
}
