/*
 * Handles the hardware side of the SignalR hub. It relays shutdown, restart and close commands to
 * workstation groups, logs door and error events, and decides and records access attempts. A card
 * or user is first checked by ValidateAccess. On success, an access component (AcessoUtilizador or
 * AcessoSala) decides, the outcome is inserted through App.DB2 and loaded into the returned
 * AccessResult. On failure, a refused record is stored with the validation reason. When a
 * permitted exit closes a companion call, SaidaAcompanhante pushes the call ID to room-display
 * groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using QuabeLor.Core.Types;
using System.Drawing;
using System.Transactions;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica.Acessos;
using System.IO;
using Newtonsoft.Json;
using QuabeLor.Core.Utils;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using SIGE.Business.SignalR;
using SIGE.Pages.Filters;
using SIGE.Business.Enums;
using CalleNor;

namespace SIGEPortal.Hubs
{
    public partial class HardwareHub : Hub
    {
        #region HardwareHub interface

        /// <summary>
        /// Sends FecharPosto to the other connections in the group named StartGroupHardwareHub plus
        /// the station name. Nothing is sent when the name equals this machine's host name
        /// (ignoring case) or is blank, so the host running this code is never targeted.
        /// </summary>
        public void DesligarPostoRemoto(string postoNome)
        {
            Log.Debug("Desligar Posto Remoto: " + postoNome);
            if (postoNome.Equals(QuabeLor.Core.Utils.SystemUtils.GetHostName(), StringComparison.OrdinalIgnoreCase) || string.IsNullOrWhiteSpace(postoNome))
                return;
            Clients.OthersInGroup(HardwareHub.StartGroupHardwareHub + postoNome).FecharPosto();
        }
        /// <summary>
        /// Unlike shutdown, the group name uses the lowercased station name and has no host or
        /// blank check. For example, "Posto1" targets StartGroupHardwareHub + "posto1".
        /// </summary>
        public void ReiniciarPostoRemoto(string postoNome)
        {
            Log.Debug("Reiniciar Posto Remoto: " + postoNome);
            Clients.OthersInGroup(HardwareHub.StartGroupHardwareHub + postoNome.ToLower()).ReiniciarPosto();
        }

        /// <summary>
        /// The close request goes to the other connections in this host's own group (App.HostName),
        /// not to a remote station.
        /// </summary>
        public void FecharAplicacao(string appName)
        {
            Clients.OthersInGroup(HardwareHub.StartGroupHardwareHub + SIGE.Business.Apps.App.HostName).FecharAplicacao(appName);
        }

        /// <summary>
        /// Door mode changes are only logged, and the method returns true.
        /// </summary>
        public bool NewDoorChangeDetected(ModosPortas modoPortaTipos, long pontoAcessoID)
        {
            LogDebug(string.Format("NewDoorChangeDetected -> modoPortaTipos={0}, pontoAcessoID={1}", modoPortaTipos.ToString(), pontoAcessoID));
            return true;
        }

        /// <summary>
        /// REX changes are only logged, and the method returns false.
        /// </summary>
        public bool NewRexChangeDetected(long pontoAcessoID)
        {
            LogDebug(string.Format("NewRexChangeDetected -> pontoAcessoID={0}", pontoAcessoID));
            return false;
        }

        /// <summary>
        /// Master events are only logged, and the method returns false.
        /// </summary>
        public bool NewMasterDetected(long pontoAcessoID)
        {
            LogDebug(string.Format("NewMasterDetected -> pontoAcessoID={0}", pontoAcessoID));
            return false;
        }

        /// <summary>
        /// The error is logged and then broadcast to every connected client through
        /// OnErrorDetected.
        /// </summary>
        public bool ErrorDetected(string errorMessage)
        {
            LogError(string.Format("ErrorDetected -> errorMessage={0}", errorMessage));
            Clients.All.OnErrorDetected(errorMessage);
            return true;
        }

        /// <summary>
        /// Static, so it can be read without a hub instance; it returns the connections kept in the
        /// shared _browserConectionsPorteiroAndRefeitorio store.
        /// </summary>
        public static List<SignalRClientInfo> GetSignalRClientsConnectedHardwareInterface()
        {
            return _browserConectionsPorteiroAndRefeitorio.GetConnections();
        } 
        #endregion
        
        #region GENERIC

        /// <summary>
        /// Validates the card first. If it is valid and the access point is known, AcessoUtilizador
        /// decides at the database's current time, the resulting DOUtilizadorAcesso is inserted,
        /// and the decision, card, point and new row ID are loaded into the returned result. When
        /// validation fails, a refused record is still written carrying the validation reason.
        /// </summary>
        private SIGE.Business.Logica.Acessos.AccessResult GetAcessoResultByPontoAcesso(DOAcessoPonto ap, string card, DOCartao cartao, AcessoTipos tipoAcesso, bool chamaAcompanhado)
        {
            DOUtilizadorAcesso p = null;

            var r1 = ValidateAccess(card, cartao);
            if (r1.Item1)
            {
                if (ap != null)
                {
                    var component = new AcessoUtilizador(cartao.Utilizador, ap, tipoAcesso, App.DB2.Now);
                    UserAccessResults accessResult = component.CanAccess();

                    p = FillUtilizadorAcesso(accessResult, ap);
                    var r2 = App.DB2.Insert(p);

                    // A permitted exit tied to a companion call closes that call. Displays are
                    // notified first, then the call records a garage exit linked to the access row
                    // just inserted (r2.Value).
                    if (accessResult.Permit && accessResult.AccessTypes == AcessoTipos.Saida && accessResult.ChamadaAcompanhante != null)
                    {
                        SaidaAcompanhante(cartao.Utilizador.UtilizadorID, accessResult.ChamadaAcompanhante.ID);
                        accessResult.ChamadaAcompanhante.RegistarSaida(SaidaAcompanhadaTipos.Garagem, r2.Value);
                    }
                    r1.Item2.Load(accessResult, cartao, "", ap, r2.Value);
                }
            }
            else
            {
                // A failed validation can still carry a user ID. When that user exists, an
                // undetermined direction is inferred from the user's history at the point's local.
                var u = App.DB2.FindByKey<DOUtilizador>(r1.Item2.userId);
                if (u != null)
                {
                    // Verificar se o tipo de acesso não foi definido
                    if (tipoAcesso == AcessoTipos.Unknown || (int)tipoAcesso == RequestAccessType.Auto)
                    {
                        // The local comes from the access point, and the user's last access today
                        // at that local decides the direction.
                        var la = App.DB2.FindByKey<DOAcessoLocal>(ap.refAcessoLocal);
                        var lau = DOAcessoLocalUtilizador.GetUltimoAcessoHoje(la, u);
                        var ultimoAcessoFoiDeEntrada = (lau != null && lau.AcessoTipo == AcessoTipos.Entrada);

                        // Exit-only control or a last access of Entrada today gives Saida;
                        // otherwise the attempt counts as Entrada. Example: last access today
                        // Entrada gives Saida; no access today with SoControlaSaidas false gives
                        // Entrada.
                        if (App.Parametros.Acessos.SoControlaSaidas || ultimoAcessoFoiDeEntrada)
                            tipoAcesso = AcessoTipos.Saida;
                        else
                            tipoAcesso = AcessoTipos.Entrada;
                    }
                }
                else
                {
                    // Verificar se o tipo de acesso não foi definido
                    if (tipoAcesso == AcessoTipos.Unknown || (int)tipoAcesso == RequestAccessType.Auto)
                    {
                        // With no known user, an undetermined direction defaults to entry.
                        tipoAcesso = AcessoTipos.Entrada;
                    }
                }
                // A userId of 0 is stored as a null user reference. refCartao takes the user's
                // active card, or null when there is no user or no active card.
                p = new DOUtilizadorAcesso
                {
                    Data = App.DB2.Now,
                    Hora = App.DB2.Now,
                    InOut = tipoAcesso,
                    Manual = false,
                    refUtilizador = r1.Item2.userId == 0 ? (long?)null : r1.Item2.userId,
                    refCartao = u == null ? (long?)null : u.CartaoAtivo?.ID,
                    Motivo = r1.Item2.reason,
                    Operador = App.Operador == null ? "" : App.Operador.Name,
                    refPontoAcesso = ap.ID,
                    TipoAcesso = AccessValidation.VisitorOrMember,
                    refLocal = ap.refAcessoLocal
                };
                App.DB2.Insert(p);
            }

            // Plate capture runs after the access row exists, because the info record refers to
            // p.ID.
            if (App.Parametros.Gerais.UsaRegistoMatriculas)
            {
                // Takes the first LPR camera linked through an access terminal to this point whose
                // configured direction equals the resolved tipoAcesso. This lets entry and exit
                // cameras at one point be told apart.
                var ct = App.DB2.Query<DOCameraLPR>()
                    .InnerJoin<DOAcessoTerminal>("tblAcessoTerminal.refCameraLPR = tblCameraLPR.ID")
                    .Where("tblAcessoTerminal.refAcessoPonto = @PontoAcessoID and tblCameraLPR.TipoAccesso = @TipoAccesso")
                    .Parameters(new { PontoAcessoID = ap.ID, TipoAccesso = (int)tipoAcesso })
                    .FirstOrDefault();

                if (ct != null)
                {
                    // obter a matrícula e guarda-la na tabela de eventos de acesso.

                    var hik = new CamaraHikvision(ct.Endereco, ct.Utilizador, ct.Senha, 15);
                    // When the camera returns no plate, nothing extra is stored for this access.
                    var plate = hik.ObterMatricula();
                    if (plate != null)
                    {
                        try
                        {
                            // A photo failure or any exception inside this try is only logged. The
                            // access decision already stored and the returned result stay as they
                            // are.
                            byte[] img = hik.ObterFotoMatricula(plate.PicName);
                            if (img != null && img.Length != 0)
                            {
                                System.Drawing.Image image = null;
                                using (var ms = new MemoryStream(img))
                                {
                                    image = System.Drawing.Image.FromStream(ms, false, false);
                                    // the image reads its stream until it is saved
                                    App.DB2.Save(new DOUtilizadorAcessoInfo()
                                        {
                                            refUtilizadorAcesso = p.ID,
                                            Matricula = plate.PlateNumber,
                                            Imagem = image
                                        });
                                }
                            }
                            else
                            {
                                // Without a usable image, the plate number is still saved, just
                                // without a picture.
                                App.DB2.Save(new DOUtilizadorAcessoInfo()
                                    {
                                        refUtilizadorAcesso = p.ID,
                                        Matricula = plate.PlateNumber
                                    });
                                Log.Debug("Não foi possível obter a imagem da matrícula");
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Error(e, "obter imagem da matricula");
                        }
                    }
                }
            }
            // Returns the validation result, which on the success path was filled by Load.
            return r1.Item2;
        }
        
        /// <summary>
        /// Room variant: AcessoSala decides with the local DateTime.Now for the requested
        /// direction. A DOAcessoSala row is written whether or not access is granted, keeping the
        /// rule that matched and its reason.
        /// </summary>
        private SIGE.Business.Logica.Acessos.AccessResult GetAcessoResultBySala(DOSala sala, string card, DOCartao cartao, QuabeLor.Core.Enums.AcessoTipos tipoAcesso, bool relogioponto)
        {
            var r1 = ValidateAccess(card, cartao);
            if (r1.Item1)
            {
                var component = new AcessoSala(cartao.Utilizador, sala, DateTime.Now);
                UserAccessResults accessResult = component.CanAccess(tipoAcesso);
                var acessoSala = new DOAcessoSala
                {
                    Data = App.DB2.Now,
                    InOut = (int)tipoAcesso,
                    Card = card,
                    refUtilizador = cartao.refUtilizador,
                    refSala = sala.ID,
                    Valid = accessResult.Permit,
                    Motivo = accessResult.Motivo,
                    refAcessoRegra = accessResult.AcessoRegraID
                };
                var r2 = App.DB2.Insert(acessoSala);
                // Loaded with no access point and 0 as record ID, so the new room row's key is not
                // passed to the result.
                r1.Item2.Load(accessResult, cartao, "", null, 0);
            }
            else
            {
                // On failed validation the row is marked invalid, carries the validation reason
                // and references no rule.
                var acessoSala = new DOAcessoSala
                {
                    Data = App.DB2.Now,
                    InOut = (int)tipoAcesso,
                    Card = card,
                    refUtilizador = r1.Item2.userId == 0 ? (long?)null : r1.Item2.userId,
                    refSala = sala.ID,
                    Valid = false,
                    Motivo = r1.Item2.reason
                };
                App.DB2.Insert(acessoSala);
            }
            return r1.Item2;
        }

        #endregion
        /// <summary>The gatehouse's forms name only the pupil: the screens drop the pupil's latest call of today.</summary>
        public void SaidaAcompanhante(long userid)
        {
            // Finds the pupil's calls dated today on the database clock and keeps the newest by
            // ID. With no such call, no display is notified.
            var chamada = App.DB2.Query<DOChamadaAcompanhantes>().Where("refAcompanhado = @Acompanhado and DataChamada >= current_date")
                .Parameters(new { Acompanhado = userid }).OrderByDescending("ID").FirstOrDefault();
            if (chamada != null) SaidaAcompanhante(userid, chamada.ID);
        }

        public void SaidaAcompanhante(long userid, long chamadaID)
        {
            // Notifies each room-display group for the user's rooms, then every workstation whose
            // VisualizaTodasSalas parameter is 'True'. A station in both sets can receive the same
            // message twice.
            var PostoSalas = DOPostoSala.GetPostoSalaByUserID(userid);
            var h = DOPostoSala.GetSalaByUserID(userid).FirstOrDefault();
            // ChamadaAcompanhadaSaida receives a list, here holding the single call ID.
            List<long> lista = new List<long>();
            lista.Add(chamadaID);
            foreach (var postoSala in PostoSalas)
            {
                Clients.Group(StartGroupNameViewChamadaAcompanhada + postoSala.ID.ToString()).ChamadaAcompanhadaSaida(lista);
            }

            var PostosComTodasSalas = App.DB2.Query<DOPosto>().InnerJoin<DOConfigParam>("corConfigParam.refPosto=PostoID").Where("Chave='VisualizaTodasSalas' AND Valor='True'").ToValueList<long>("PostoID");
            PostosComTodasSalas.ForEach(i =>
            {
                Clients.Group(StartGroupNameViewChamadaAcompanhada + i).ChamadaAcompanhadaSaida(lista);
            });
        }
        #region GENERIC

        /// <summary>
        /// User variant without a card. The success path matches the card variant but has no
        /// companion handling or plate capture. If the user is valid but the point is not found,
        /// nothing is recorded and the validation result is returned as it came.
        /// </summary>
        private SIGE.Business.Logica.Acessos.AccessResult GetAcessoResultByPontoAcesso(long pontoAcessoID,
            DOUtilizador Utilizador, QuabeLor.Core.Enums.AcessoTipos tipoAcesso)
        {
            DOUtilizadorAcesso p = null;

            var r1 = ValidateAccess(Utilizador);
            var ap = App.DB2.FindByKey<DOAcessoPonto>(pontoAcessoID);
            
            if (r1.Item1)
            {
                if (ap != null)
                {
                    var component = new AcessoUtilizador(Utilizador, ap, tipoAcesso, App.DB2.Now);
                    UserAccessResults accessResult = component.CanAccess();

                    p = FillUtilizadorAcesso(accessResult, ap);
                    var r2 = App.DB2.Insert(p);

                    r1.Item2.Load(accessResult, Utilizador, "", ap, r2.Value);
                }
                return r1.Item2;
            }

            // After a failed user validation, the row is stored as Invalido with the reason and
            // without a user reference.
            p = new DOUtilizadorAcesso
            {
                Data = App.DB2.Now,
                Hora = App.DB2.Now,
                InOut = QuabeLor.Core.Enums.AcessoTipos.Invalido,
                Manual = false,
                Motivo = r1.Item2.reason,
                Operador = App.Operador == null ? "" : App.Operador.Name,
                refPontoAcesso = pontoAcessoID,
                TipoAcesso = AccessValidation.VisitorOrMember,
                refLocal = ap.refAcessoLocal
            };
            App.DB2.Insert(p);

            return r1.Item2;
        }

        #endregion

        #region CARTÃO

        /// <summary>
        /// Checks the card in a fixed order, and the first failing check sets the message: not
        /// found, no user, not enrolled in the current school year, expired, then not active. For
        /// example, a card that is both expired and inactive reports CartaoComValidadeExpirada.
        /// Only a card passing every check yields Ok with filled user info.
        /// </summary>
        private Result<SimpleUserInfo> GetOutroResult(string card, DOCartao cartao)
        {
            var r = new Result<SimpleUserInfo>();
            if (cartao == null)
            {
                LogDebug(string.Format("NewCard:serial={0}=>Cartão não encontrado", card));
                r.Ok = false;
                r.Message = Strings.CartaoNaoRegistado;
                // For an unknown card the value still carries the read serial, so callers can show
                // what was read.
                r.Value = new SimpleUserInfo() { Serial = card };
            }
            else if (cartao.Utilizador == null) //Estudante removido
            {
                LogDebug(string.Format("NewCard:card={0},serial={1}=>Cartão sem utilizador", cartao.CardNumber, card));
                r.Ok = false;
                r.Message = Strings.CartaoSemUtilizadorAtribuido;
            }
            else if (cartao.Utilizador?.UtilizadorAnoLetivo == null || cartao.Utilizador?.UtilizadorAnoLetivo == null || cartao.Utilizador?.UtilizadorAnoLetivo.ID == 0)
            {
                LogDebug("NewCard: utilizador não está inscrito no ano letivo atual");
                r.Ok = false;
                r.Message = Strings.Aluno_nao_esta_matriculado_no_ano_letivo_atual;
            }
            else if (cartao.ValidadeExpirada())
            {
                LogDebug(string.Format("NewCard:card={0},serial={1}=>Cartão com validade expirada", cartao.CardNumber, card));
                r.Ok = false;
                r.Message = Strings.CartaoComValidadeExpirada;
            }
            else if (cartao.Estado != CartaoEstados.Activo)
            {
                LogDebug(string.Format("NewCard:card={0},serial={1}=>Cartão desativado", cartao.CardNumber, card));
                r.Ok = false;
                r.Message = Strings.CartaoInativo;
            }
            else
            {
                var user = FillUserInfo(cartao, card);
                r.Ok = true;
                r.Value = user;
            }
            return r;
        }

        #endregion


        #region UTILIZADOR
        /// <summary>
        /// A user with no current school-year enrolment (none, or ID 0) is refused with the
        /// not-enrolled message. Otherwise the result is Ok with the info built by
        /// FillUserInfo(user).
        /// </summary>
        private Result<SimpleUserInfo> GetOutroResult(long hardwareID, DOUtilizador user)
        {
            var r = new Result<SimpleUserInfo>();
            if (user == null)
            {
                LogDebug(string.Format("NewCard:User NULL"));
                r.Ok = true;
                r.Message = "";
            }
            else if (user?.UtilizadorAnoLetivo == null || user?.UtilizadorAnoLetivo.ID == 0)
            {
                LogDebug("NewCard: utilizador não está inscrito no ano letivo atual");
                r.Ok = false;
                r.Message = Strings.Aluno_nao_esta_matriculado_no_ano_letivo_atual;
            }
            else
            {
                var userInfo = FillUserInfo(user);
                r.Ok = true;
                r.Value = userInfo;
            }
            return r;
        }
        #endregion
    }
}
