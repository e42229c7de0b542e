/*
 * Serves the access-history wizard, which reads and annotates single rows of tblUtilizadorAcesso.
 * GetInfoAcesso loads one access as a flattened view model and only finds accesses at points
 * configured for this porter post. GetInfoUtilizador merges an access record with a user's
 * profile, card and access flags. Submeter stores a Matricula in the access's
 * DOUtilizadorAcessoInfo side row and creates that row on first use. Every action goes through
 * App.DB2, and the actions keep no state between requests.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using MioResources;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Acessos;
using SIGEPorteiro.Models;
using SIGEPorteiro.Models.Wizards;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;
using X = QuabeLor.Pages.Extensions.KendoExtensions;



namespace SIGEPorteiro.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    [Authorize]
    [Export(typeof(IController))]
    public class WizardHistoricoDeAcessosController : Controller
    {
        private Logger Log = LogManager.GetCurrentClassLogger();

        public ActionResult Index()
        {
            return PartialView("_HistoricoDeAcessosWizardForm");
        }

        /// <summary>
        /// Writes only when both a non-zero access ID and a non-empty Matricula arrive. Otherwise
        /// it returns an empty OK result without touching the database, so blanking the field
        /// leaves any stored Matricula unchanged.
        /// </summary>
        public ActionResult Submeter(HistoricoDeAcessosWizardModel model)
        {
            if (model.ID != 0 && !string.IsNullOrEmpty(model.Matricula))
            {
                var obsAcesso = DOUtilizadorAcessoInfo.GetByUtilizadorAcesso(model.ID);
                // An existing info row for the access is updated in place. When there is none, a
                // new row is linked to the access before the save.
                if (obsAcesso == null)
                {
                    obsAcesso = new DOUtilizadorAcessoInfo();
                    obsAcesso.refUtilizadorAcesso = model.ID;
                }

                obsAcesso.Matricula = model.Matricula;

                // The Save result goes back to the client as JSON, including any validation
                // failure.
                return Json(App.DB2.Save(obsAcesso));
            }

            return Json(Result.NewOk(""));
        }

        /// <summary>
        /// Looks up one access and returns it as a PorteiroAcessosViewModel wrapped in a Result.
        /// When no row qualifies, it returns an error Result with the user-not-found message.
        /// </summary>
        [HttpGet]
        public ActionResult GetInfoAcesso(long ID)
        {

            // ID = Id do acesso da tabela tblUtilizadorAcesso

            var pontosQuery = DOConfigPorteiroPostoLocal.GetPorteiroByPosto(App.PostoID)
                .Columns("refLocal")
                .Where("refLocal is not null");

            // The inner join with pontosQuery restricts matches to locals configured for
            // App.PostoID, so an access at any other point comes back as not found. The left joins
            // keep the row when the user, card, class or camera is absent, and COALESCE then gives
            // Name "", CardNumber -1 and UtilizadorID 0. The camera subquery is distinct per
            // point, so it cannot duplicate the access row. TemCamara is true only when the point
            // has a camera and the caller holds VerVideoDeAcessos. Granted is 1 only when
            // TipoAcesso is 0.
            var queryV = App.DB2.Query<DOUtilizadorAcesso>()
                .InnerJoin<DOAcessoPonto>("tblUtilizadorAcesso.refPontoAcesso=AcessoPontoID")
                .InnerJoin<DOConfigPorteiroPostoLocal>(pontosQuery, "pontos", "tblUtilizadorAcesso.refPontoAcesso=pontos.refLocal")
                .LeftJoin<DOUtilizador>("tblUtilizadorAcesso.refUtilizador = UtilizadorID")
                .LeftJoin<DOCartao>("tblCartao.CartaoID = tblUtilizadorAcesso.refCartao")
                .LeftJoin<DOTurma>(DOTurma.GetFirstTurmas(), "turmas", "turmas.refUtilizador = tblUtilizadorAcesso.refUtilizador")
                .LeftJoin<DOPontoAcessoCamera>(
                    App.DB2.Query<DOPontoAcessoCamera>()
                        .Columns("refAcessoPonto as TemC")
                        .Distinct()
                , "Cm", "Cm.TemC = tblUtilizadorAcesso.refPontoAcesso"
                )
                .Columns("turmas.NomeTurma as ClassName", "tblUtilizadorAcesso.InOut as Direction", "COALESCE(tblUtilizador.Nome, '') as Name", "COALESCE(CardNumber, -1) as CardNumber",
                    "tblUtilizador.Tipo as TipoUtilizador",
                    "COALESCE(UtilizadorID, 0) as UtilizadorID", "cast(case when TipoAcesso=0 then 1 else 0 end as Bit) as Granted", "tblUtilizadorAcesso.Motivo as Reason", "tblUtilizadorAcesso.Obs", "Hora as Time",
                    "tblUtilizador.refImagem as refImage", "tblAcessoPonto.Nome as PontoAcesso", "case when Cast(coalesce(Cm.TemC,0) as bit)=1 and @PodeVerCamara=1 then  cast(1 as bit) else cast(0 as bit) end  as TemCamara"
                    , "tblUtilizadorAcesso.UtilizadorAcessoID as ID")
         .Where("tblUtilizadorAcesso.ID = @ID")
         .Parameters(new { PodeVerCamara = App.CheckSecurity("VerVideoDeAcessos"), ID = ID });

            var model = queryV.

                        FirstOrDefault<PorteiroAcessosViewModel>();

            if (model == null)
            {
                return Json(Result.Error(Strings.Utilizador_nao_encontrado), JsonRequestBehavior.AllowGet);
            }

            return Json(Result.NewOk(model), JsonRequestBehavior.AllowGet);
        }

        // Depois de se criar o acesso, para preencher o formulário com a imagem, dados do aluno ou encarregado de educação, etc...
        // AcessoID = Id do acesso da tabela tblUtilizadorAcesso
        [HttpGet]
        public ActionResult GetInfoUtilizador(long AcessoID = 0)
        {
            // The user comes from a separate "ID" request parameter, independent of AcessoID. That
            // parameter must be present and parse as an int, or int.Parse throws before any
            // lookup.
            var UtilizadorID = int.Parse(Request.Params["ID"]);

            HistoricoDeAcessosWizardModel model = new HistoricoDeAcessosWizardModel();
            var card = default(DOCartao);
            var acesso = new AccessResult();
            // AcessoID defaults to 0. When no record matches, the access fields keep their
            // defaults and only the user data is filled.
            var accessoRecord = App.DB2.FindByKey<DOUtilizadorAcesso>(AcessoID);

            if (accessoRecord != null)
            {
                model.ID = accessoRecord.ID;
                model.Time = accessoRecord.Data.GetValueOrDefault();
                // Joins the InOut enum name, " - " and Motivo. For example, an InOut member named
                // X with Motivo "Y" gives "X - Y".
                model.Reason = accessoRecord.InOut.ToString() + " - " + accessoRecord.Motivo;
                model.Granted = accessoRecord.IsValidated;
                model.PontoAcesso = App.DB2.FindByKey<DOAcessoPonto>(accessoRecord.refPontoAcesso).Nome;
                model.Local = App.DB2.FindByKey<DOAcessoLocal>(accessoRecord.refLocal).Nome;
                model.Obs = accessoRecord.Obs;

                var accessI = DOUtilizadorAcessoInfo.GetByUtilizadorAcesso(AcessoID);
                if (accessI != null)
                {
                    model.Matricula = accessI.Matricula;
                    // The URL is set only when the info row holds an image, so a null URL tells
                    // the client there is none.
                    if (accessI.Imagem != null)
                        model.ImagemMatriculaUrl = Url.Action("Imagem", "UtilizadorAcesso", new { AcessoID = AcessoID });
                }
            }

            // Set before the lookup so that it stays false when the user is not found.
            model.IsAluno = false;
            var usr = DOUtilizador.GetById(UtilizadorID);

            if (usr != null)
            {
                // check first the valid cards, only them return info about them
                card = usr.CartaoAtivo;
                if (card == null)
                {
                    // When there is no active card, the card with the latest DataValidade is used.
                    // OrderBy sorts null dates first, so any dated card wins over an undated one.
                    card = usr.Cartoes.OrderBy(p => p.DataValidade).LastOrDefault();
                }

                model.UserId = usr.ID;

                if (usr.BI != null)
                    model.BI = usr.BI.Trim();

                // With no card at all, CardNumber becomes 0 and ValidDate gets the fixed year-1900
                // value. A card without DataValidade takes the database's current time instead.
                model.CardNumber = card == null ? 0 : card.CardNumber.Value;

                model.ImageURL = Url.Action("View", "Imagem", new { id = usr.refImagem });
                model.Name = usr.Nome;
                model.ValidDate = card == null ? new DateTime(1900, 1, 1) : card.DataValidade.GetValueOrDefault(App.DB2.Now);

                // Extra Info
                model.Regras = string.Join(",", usr.RegrasAcesso.Select(p => p.Nome).ToArray());
                // A null Tipo is translated as Grupo.
                model.Tipo = EnumTranslator.Translate(usr.Tipo ?? UtilizadorGrupoTipos.Grupo);
                model.Grupos = string.Join(",", usr.Grupos.Select(p => p.Nome).ToArray());
                model.IsAluno = usr.Tipo == UtilizadorGrupoTipos.Aluno;

                // The access flags and classes are copied only when a school-year record exists;
                // otherwise they keep the model's defaults. Each unset nullable flag becomes
                // false.
                if (usr.UtilizadorAnoLetivo != null)
                {
                    model.AcessoAlmoco = usr.AcessoAlmoco.GetValueOrDefault();
                    model.AcessoFuros = usr.AcessoFuros.GetValueOrDefault();
                    model.AcessoUltimoTempo = usr.AcessoUltimoTempo.GetValueOrDefault();
                    model.AcessoLivre = usr.AcessoLivre.GetValueOrDefault();
                    model.AcessoIntervalos = usr.AcessoIntervalos.GetValueOrDefault();
                    model.SaidaAcompanhado = usr.SaidaAcompanhado.GetValueOrDefault();

                    model.AcessoAlmocoDom = usr.AlmocoDom.GetValueOrDefault();
                    model.AcessoAlmocoSeg = usr.AlmocoSeg.GetValueOrDefault();
                    model.AcessoAlmocoTer = usr.AlmocoTer.GetValueOrDefault();
                    model.AcessoAlmocoQua = usr.AlmocoQua.GetValueOrDefault();
                    model.AcessoAlmocoQui = usr.AlmocoQui.GetValueOrDefault();
                    model.AcessoAlmocoSex = usr.AlmocoSex.GetValueOrDefault();
                    model.AcessoAlmocoSab = usr.AlmocoSab.GetValueOrDefault();

                    model.Turmas = string.Join(",", usr.GetTurmas().Select(p => p.AnoTurma).ToArray());
                }
            }

            return Json(Result.NewOk(model), JsonRequestBehavior.AllowGet);
        }
    }
}
