/*
 * Serves the bus client: it lists the buses tied to an operator's user, the routes planned for
 * that user today and a route's stops in order, and it checks boardings by serial number, card
 * number or QR code. The three Valida endpoints resolve a user, or none with a reason, and pass it
 * to ValidaAcesso. ValidaAcesso decides the outcome from the user's school-year record and
 * assigned routes, saves a DOAutocarroAcesso event whatever the outcome, and hands it to
 * ConverteResposta for the reply. GetHistorico pages back through the saved events of one bus,
 * newest first.
 */
using Magic;
using Magic.Models;
using MagicAPI.Models;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.QRCode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace MagicAPI.Controllers
{
    public class AutocarroController : ApiController
    {
        /// <summary>
        /// Static NLog logger shared by all instances; only ValidaAcessoQRCode writes to it,
        /// logging the raw QR text at debug level.
        /// </summary>
        private static Logger Log = LogManager.GetCurrentClassLogger();

        [ApiSecurity]
        [HttpGet]
        public Result<List<ApiAutocarro>> GetAutocarros(long operadorID)
        {
            // Buses are found through driver assignments: tblBusAutocarroMotorista links a bus to
            // a user, and corOperador maps that user to the given operator, so an operator with no
            // assignments gets an empty list.
            var lista = App.DB2.Query<DOBusAutocarro>()
                          .InnerJoin<DOBusAutocarroMotorista>("tblBusAutocarroMotorista.refBusAutocarro = tblBusAutocarro.ID")
                          .InnerJoin<DOOperador>("corOperador.refUtilizador = tblBusAutocarroMotorista.refUtilizador")
                          .Columns("tblBusAutocarro.ID",
                                    "tblBusAutocarro.Designacao as Nome",
                                    "tblBusAutocarro.Matricula",
                                    "tblBusAutocarro.Lotacao")
                          .Where("corOperador.OperadorID = @OperadorID")
                          .Parameters(new { OperadorID = operadorID })
                          .ToList<ApiAutocarro>();
            return Result.NewOk(lista);
        }

        [ApiSecurity]
        [HttpGet]
        public Result<List<NamedItem>> GetPercursos(long operadorID)
        {
            // The operator is loaded first because planning rows are keyed by its refUtilizador,
            // not by the operator ID; an unknown operator yields an empty list rather than an
            // error.
            var op = DOOperador.GetOperadorById(operadorID);
            if(op == null)
                return Result.NewOk(new List<NamedItem>());

            // Routes planned for that user on today's date, taken from server local time truncated
            // to midnight, so a plan matches only when its Data equals that date.
            var lst = App.DB2.Query<DOBuslPrecurso>()
                         .InnerJoin<DOBusPlaneamentoPercurso>("tblBusPlaneamentoPercurso.refPercurso = tblBuslPrecurso.PrecursoID")
                         .Where(" tblBusPlaneamentoPercurso.refUtilizador = @UtilizadorID and tblBusPlaneamentoPercurso.Data = @Hoje")
                         .Parameters(new { UtilizadorID = op.refUtilizador, Hoje = DateTime.Now.Date })
                         .Columns("tblBuslPrecurso.PrecursoID as ID", "tblBuslPrecurso.Designacao as Name")
                         .ToList<NamedItem>();
            if (lst.Count > 0)
                return Result.NewOk(lst);

            // Fallback when nothing is planned for today: the general route list from
            // DOBuslPrecurso.GetPercursos is returned instead.
            lst = DOBuslPrecurso.GetPercursos();
            return Result.NewOk(lst);
        }

        [ApiSecurity]
        [HttpGet]
        public Result<List<ApiAutocarroParagem>> GetParagens(long percursoID)
        {
            // Stops of one route in the route's Ordem sequence, each carrying the requested route
            // as refPercurso; an unknown route gives an empty list.
            var lista = App.DB2.Query<DOBusParagem>()
                    .InnerJoin<DOBusPrecursoParagem>("tblBusPrecursoParagem.refParagem = tblBusParagem.ID")
                    .Where("tblBusPrecursoParagem.refPrecurso = @percursoID")
                    .Parameters(new { percursoID = percursoID })
                    .Columns("tblBusParagem.ID",
                            "tblBusParagem.Designacao as Nome",
                            "tblBusParagem.Latitude",
                            "tblBusParagem.Longitude",
                            "tblBusPrecursoParagem.refPrecurso as refPercurso")
                    .OrderBy("tblBusPrecursoParagem.Ordem")
                    .ToList<ApiAutocarroParagem>();
            return Result.NewOk(lista);
        }

        [ApiSecurity]
        [HttpGet]
        public Result<ApiPorteiroAcessoResposta> ValidaAcessoSerial(long operadorID, 
                                                                    long autocarroID, 
                                                                    long percursoID, 
                                                                    long paragemID, 
                                                                    double latitude, 
                                                                    double longitude, 
                                                                    AcessoTipos tipo,
                                                                    string serial)
        {
            // An unknown serial gives a null card, so ValidaAcesso gets a null user plus the 'not
            // registered' reason, which it keeps and records.
            var cartao = DOCartao.GetBySerial(serial);
            return this.ValidaAcesso(cartao?.Utilizador, operadorID, autocarroID, percursoID, paragemID, latitude, longitude, tipo, cartao == null ? "Cartão não registado" : "", false);
        }

        [ApiSecurity]
        [HttpGet]
        public Result<ApiPorteiroAcessoResposta> ValidaAcessoCartao(long operadorID, 
                                                                    long autocarroID,
                                                                    long percursoID,
                                                                    long paragemID,
                                                                    double latitude, 
                                                                    double longitude,
                                                                    AcessoTipos tipo,
                                                                    long numeroCartao)
        {
            // Same as the serial path but looked up by card number, and the event is saved with
            // Manual set to true.
            var cartao = DOCartao.GetByCardNumber(numeroCartao);
            return this.ValidaAcesso(cartao?.Utilizador, operadorID, autocarroID, percursoID, paragemID, latitude, longitude, tipo, cartao == null ? "Cartão não registado" : "", true);
        }

        [ApiSecurity]
        [HttpGet]
        public Result<ApiPorteiroAcessoResposta> ValidaAcessoQRCode(long operadorID,
                                                                    long autocarroID,
                                                                    long percursoID,
                                                                    long paragemID,
                                                                    double latitude,
                                                                    double longitude,
                                                                    AcessoTipos tipo,
                                                                    string qrcode)
        {
            Log.Debug("ValidaAcessoQRCode: " + qrcode);
            // When the QR text cannot be resolved to a user ID, a rejected event is still
            // recorded, with no user.
            var res = QRCodeAccess.GetUtilizadorID(qrcode);
            if (!res.Ok)
                return this.ValidaAcesso(null, operadorID, autocarroID, percursoID, paragemID, latitude, longitude, tipo, "QRCode não é válido", false);

            // A resolved ID that matches no user is recorded as a rejection with its own reason.
            var utilizador = DOUtilizador.GetById(res.Value.Value);
            return this.ValidaAcesso(utilizador, operadorID, autocarroID, percursoID, paragemID, latitude, longitude, tipo, utilizador == null ? "Utilizador invalido" : "", false);
        }

        /// <summary>
        /// Decides and records one access attempt; each failing check overwrites motivo, while a
        /// null user keeps the caller's reason. Only the route is compared: bus, stop and
        /// coordinates are just stored with the event.
        /// </summary>
        private Result<ApiPorteiroAcessoResposta> ValidaAcesso(DOUtilizador utilizador,
                                                               long operadorID,
                                                               long autocarroID,
                                                               long percursoID, 
                                                               long paragemID,
                                                               double latitude,
                                                               double longitude,
                                                               AcessoTipos tipo,
                                                               string motivo = "",
                                                               bool manual = false)

        {
            // PercursoErrado is the stored outcome for every rejection, so TipoAcesso alone does
            // not say which check failed; Motivo carries that.
            var validado = AccessValidation.PercursoErrado;
            if (utilizador != null)
            {
                if (utilizador?.UtilizadorAnoLetivo == null)
                    motivo = "Sem matricula no ano letivo";
                else
                {
                    var percursos = App.DB2.FindByReference<DOUtilizadorPercurso>("refUtilizador", utilizador.ID).ToList();
                    if (percursos.Count == 0)
                        motivo = "Não tem percurso atribuído";
                    else
                    {
                        // Example: a user assigned routes 4 and 7 boarding on percursoID 7 is Ok
                        // with an empty reason; boarding on route 5, the event is stored as
                        // 'Percurso errado'.
                        if (percursos.Exists((o) => o.refBusPercurso == percursoID))
                        {
                            validado = AccessValidation.Ok;
                            motivo = "";
                        }
                        else
                            motivo = "Percurso errado";
                    }
                }
            }
            // The event is built for every attempt, accepted or not; Data is server local time and
            // refUtilizador stays null when no user was resolved.
            DOAutocarroAcesso evento = new DOAutocarroAcesso()
            {
                refMotorista = operadorID,
                refUtilizador = utilizador?.ID,
                refBusPercurso = percursoID,
                refBusParagem = paragemID,
                refBusAutocarro = autocarroID,
                TipoAcesso = validado,
                Motivo = motivo,
                Data = DateTime.Now,
                InOut = tipo,
                Manual = manual,
                Latitude = latitude,
                Longitude = longitude,
            };

            // If saving fails, the caller gets an error result instead of a decision, so no
            // authorization is returned for an attempt that was not stored.
            var res = App.DB2.Save<DOAutocarroAcesso>(evento);
            if (!res.Ok)
                return Result.Error<ApiPorteiroAcessoResposta>("Erro ao registar o evento");

            return ConverteResposta(evento, utilizador);
        }

        /// <summary>
        /// Data and InOut are read with .Value, which holds for events built in ValidaAcesso
        /// because both are set there; the user fields stay null when no user was resolved.
        /// </summary>
        private Result<ApiPorteiroAcessoResposta> ConverteResposta(DOAutocarroAcesso evento, DOUtilizador utilizador)
        {
            ApiPorteiroAcessoResposta resposta = new ApiPorteiroAcessoResposta()
            {
                Autorizado = evento.TipoAcesso == AccessValidation.Ok,
                Data = evento.Data.Value,
                ID = evento.ID,
                Motivo = evento.Motivo,
                Sentido = evento.InOut.Value.Translate().SafeLeft(1),
                Tipo = evento.InOut.Value,
                UtilizadorID = utilizador?.ID,
                ImagemID = utilizador?.refImagem,
                Processo = utilizador?.Processo,
                Nome = utilizador?.Nome

            };

            return Result.NewOk(resposta);
        }

        [ApiSecurity]
        [HttpGet]
        public Result<List<ApiAutocarroAcesso>> GetHistorico(long OperadorID, long autocarroID, long percursoID, int linesPerPage, int page)
        {
            // Events of one bus that are not flagged deleted, newest first and paged by Page. Left
            // joins keep events with no user or stop, leaving Nome, Processo and Paragem null. The
            // SQL maps InOut 1 to 'Entrada', 9 to 'Saída' and anything else to 'Indefinido', and
            // marks a row Autorizado only when TipoAcesso is 0.
            Page<ApiAutocarroAcesso> lista = App.DB2.Query<ApiAutocarroAcesso>()
                                                     .LeftJoin<DOUtilizador>("tblAutocarroAcesso.refUtilizador = tblUtilizador.UtilizadorID")
                                                     .LeftJoin<DOBusParagem>("tblBusParagem.ID = tblAutocarroAcesso.refBusParagem")
                                                     .Where($"tblAutocarroAcesso.deleted=0 and tblAutocarroAcesso.refBusAutocarro = @autocarroID")
                                                     .Columns(
                                                        "tblAutocarroAcesso.ID",
                                                        "tblAutocarroAcesso.Data",
                                                        "tblUtilizador.Nome",
                                                        "tblUtilizador.Processo",
                                                         "CASE tblAutocarroAcesso.InOut WHEN 1 THEN 'Entrada' When 9 THEN 'Saída' ELSE 'Indefinido' END as Sentido",
                                                         "tblAutocarroAcesso.Motivo as Resultado",
                                                         "CASE tblAutocarroAcesso.TipoAcesso WHEN 0 THEN CAST(1 as BIT) ELSE  CAST(0 as BIT) END as Autorizado",
                                                         "tblBusParagem.Designacao as Paragem")
                                                     .OrderByDescending("tblAutocarroAcesso.Data")
                                                     .Parameters(new { autocarroID = autocarroID })
                                                     .Page(linesPerPage, page);
            return Result.NewOk((List<ApiAutocarroAcesso>)lista);

        }

    }
}
