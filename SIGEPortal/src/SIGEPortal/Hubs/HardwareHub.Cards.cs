/*
 * Hub methods for card readers, QR readers, alarm boards and the browser screens that listen to
 * them. Browser connections join or leave named groups: card-serial capture per reader, update
 * notifications per machine, and accompanied-call views per posto. The reader-facing methods push
 * to those groups, mostly with OthersInGroup so the sender is left out. Card numbers, serials,
 * user QR codes and user IDs are resolved to a user and card and passed to IdentifiedUser. QR
 * containers of type 1 take the AtendimentoEE entry and exit path instead.
 */
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Newtonsoft.Json;
using IntegracoesDeDados.Logica.Inovar;
using IntegracoesDeDados.Logica.Inovar.Models;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using CalteviaResources;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica.Acessos;
using SIGE.Business.Logica.PontosAcesso;
using SIGE.Business.QRCode;
using SIGE.Pages.Filters;
using System.Collections.Generic;
using System.Diagnostics;

using DOUtilizadorAcesso = SIGE.Business.Data.DOUtilizadorAcesso;
using DOPostoHardware = SIGE.Business.Data.DOPostoHardware;
using SIGE.Business.Data;
using SIGE.Business.Logica.ChamadaAcompanhada;

namespace SIGEPortal.Hubs
{
    public partial class HardwareHub : Hub
    {
        #region hub funtions
        /// <summary>
        /// Only browser connections are added, and other callers are silently ignored. NewCard
        /// sends raw serials to this group under the hardware ID, so cardReaderId must be that ID
        /// as text.
        /// </summary>
        public void JoinGroupCardSerial(string cardReaderId)
        {
            var groupName = StartGroupNameSigeWebCardSerial + cardReaderId;
            if (IsBrowser)
            {
                Groups.Add(Context.ConnectionId, groupName);
                LogDebug(string.Format("JoinGroupCardSerial: Group: {0}", groupName));
            }
        }

        /// <summary>
        /// The machine name is lowercased here and in LeaveGroupUpdateNotifications, so join and
        /// leave resolve to the same group whatever casing callers send.
        /// </summary>
        public void JoinGroupUpdateNotifications(string machineName)
        {
            var groupName = StartGroupNameUpdateNotifications + machineName.ToLower();

            if (IsBrowser)
            {
                Groups.Add(Context.ConnectionId, groupName);
                LogDebug(string.Format("JoinGroupUpdateNotifications: Group: {0}", groupName));
            }
        }

        public void LeaveGroupUpdateNotifications(string machineName)
        {
            var groupName = StartGroupNameUpdateNotifications + machineName.ToLower();

            if (IsBrowser)
            {
                Groups.Remove(Context.ConnectionId, groupName);
                LogDebug(string.Format("LeaveGroupUpdateNotifications: Group: {0}", groupName));
            }
        }

        /// <summary>
        /// Per-posto group for accompanied-call views. ChamadaAcompanhadaChamada and
        /// ChamadaAcompanhadaSaida send to the same name, and AccessDetected reaches it when a card
        /// is read in call mode.
        /// </summary>
        public void JoinGroupChamadaAcompanhada(long posto)
        {
            var groupName = StartGroupNameViewChamadaAcompanhada + posto.ToString();

            if (IsBrowser)
            {
                Groups.Add(Context.ConnectionId, groupName);
                LogDebug(string.Format("JoinGroupUpdateNotifications: Group: {0}", groupName));
            }
        }

        public void LeaveGroupChamadaAcompanhada(long posto)
        {
            var groupName = StartGroupNameViewChamadaAcompanhada + posto.ToString();

            if (IsBrowser)
            {
                Groups.Remove(Context.ConnectionId, groupName);
                LogDebug(string.Format("LeaveGroupUpdateNotifications: Group: {0}", groupName));
            }
        }

        /// <summary>
        /// Sends the IDs that left to the posto's view. There is no browser check here, and the
        /// caller is excluded.
        /// </summary>
        public void ChamadaAcompanhadaSaida(long posto, List<long> ids)
        {
            var groupName = StartGroupNameViewChamadaAcompanhada + posto.ToString();

            Clients.OthersInGroup(groupName)
                .ChamadaAcompanhadaSaida(ids);

            LogDebug(string.Format("ChamadaAcompanhadaSaida: Group: {0}", groupName));
        }

        public void ChamadaAcompanhadaChamada(long posto, ChamadaAcompanhada newItem)
        {
            var groupName = StartGroupNameViewChamadaAcompanhada + posto.ToString();

            Clients.OthersInGroup(groupName)
                .ChamadaAcompanhadaChamada(newItem);

            LogDebug(string.Format("ChamadaAcompanhadaChamada: Group: {0} > {1}", groupName, JsonConvert.SerializeObject(newItem)));
        }

        /// <summary>
        /// Records a panic alert from a board. When the card value matches a user's external ID,
        /// the alert goes to every other connection with the user's class ("-" without one), photo
        /// URL or placeholder, name, and card number (0 without an active card or number). The
        /// alert row is inserted either way, linked to the user only when one was found.
        /// </summary>
        public void NewAlert(long hardwareID, string card)
        {
            var now = SIGE.Business.Apps.App.DB2.Now;

            var posto = SIGE.Business.Apps.App.DB2.FindByKey<DOPostoHardware>(hardwareID, true);

            var user = DOUtilizador.GetByExternalID(card);

            if (user != null)
            {
                SIGE.Business.Apps.App.DB2.Insert(new DOAlertas()
                {
                    BoardID = card,
                    Data = now,
                    refUtilizador = user.ID
                });

                var result = new AccessResult()
                {
                    className = user.GetTurma() == null ? "-" : user.GetTurma().AnoTurma,
                    dateAccess = now,
                    imageUrl = (user.refImagem > 0 && user.Imagem.Foto != null) ? ("../Imagem/View/" + user.refImagem) : "../Content/images/utilizador_foto_desconhecido_padding.svg",
                    name = user.Nome,
                    number = user.CartaoAtivo != null ? (user.CartaoAtivo.CardNumber ?? 0) : 0,
                    userId = user.ID,
                    granted = false,
                    reason = CalteviaResources.Strings.AlarmedePanico
                };
                
                Clients.Others
                    .NewAlert(result);
            }
            else
            {
                SIGE.Business.Apps.App.DB2.Insert(new DOAlertas()
                {
                    BoardID = card,
                    Data = now
                });

                LogError("Endereço da placa: " + card + ", não está associada a nenhum utilizador");
            }
        }

        public string GetSysID(long hardwareID)
        {
            return SIGE.Business.Data.DOLicenca.SysID();
        }

        /// <summary>
        /// The card must exist, since its Serial is read without a check. The number read then
        /// reuses NewCard's serial path, and the result is always Ok with an empty message.
        /// </summary>
        public Result NewCardByCardNumber(long hardwareID, long cardNumber)
        {
            var card = SIGE.Business.Data.DOCartao.GetByCardNumber(cardNumber);

            NewCard(hardwareID, card.Serial, true);

            return Result.NewOk("");
        }

        /// <summary>
        /// Recebe a informação de um QRCode do Utilizador
        /// </summary>
        /// <param name="hardwareID"></param>
        /// <param name="code"></param>
        public void NewCardQRCode(long hardwareID, string code)
        {
            // Codes that QRCodeContainer recognises end here and never reach the user lookup
            // below. Type 1 is an AtendimentoEE code, and other types are dropped. A type 1 code
            // with an open entry records the exit; otherwise its value is validated through
            // InovarApiService and the outcome is sent as an entry. Any exception in this part is
            // logged and ends the call.
            try
            {
                var container = QRCodeContainer.GetQRCode(code);

                if (container != null)
                {
                    if (container.Tipo == 1)
                    {
                        var id = AcessoAtendimentoEE.GetIdUtilizadorUltimaEntrada(code);

                        if (id.HasValue)
                        {
                            DaSaidaAtendimentoEE(hardwareID, id.Value, code);
                        }
                        else
                        {
                            using (var service = new InovarApiService(false))
                            {
                                var res = service.AtendimentoEE_ValidaByChave(container.Valor);

                                DaEntradaAtendimentoEE(hardwareID, res);
                            }
                        }
                    }

                    return;
                }
            }
            catch (System.Exception ex)
            {
                Log.Error(ex);

                return;
            }

            // Other codes are read as user QR codes. An invalid code or unknown user only logs and
            // returns, so the reader's screens get nothing.
            var result = QRCodeAccess.GetUtilizadorID(code);

            if (!result.Ok)
            {
                Log.Debug("NewCardQRCode>" + result.Message);

                return;
            }

            var user = DOUtilizador.GetById(result.Value.Value);

            if (user == null)
            {
                Log.Debug("NewCardQRCode>Utilizador ou cartão null");

                return;
            }

            IdentifiedUser(hardwareID, user, user.CartaoAtivo, code);
        }

        /// <summary>
        /// Serial reads are first echoed to the reader's card-serial group, so a browser
        /// registering a card gets the raw serial even if no card matches. Non-serial values must
        /// parse as long. When no card matches, IdentifiedUser gets null for both user and card,
        /// along with the raw value.
        /// </summary>
        public void NewCard(long hardwareID, string card, bool serial)
        {
            var watch = new Stopwatch();
            watch.Start();

            Log.Debug("NewCard Start");

            // para os utilizadores que são registados no SIGE-Web directamente
            if (serial)
            {
                Clients.OthersInGroup(StartGroupNameSigeWebCardSerial + hardwareID.ToString())
                    .NewSerialReceived(card);
            }

            LogDebug(string.Format("NewCard:serial={0},HardwareID={1}", card, hardwareID));

            DOCartao cartao = null;
            if (serial)
            {
                cartao = DOCartao.GetBySerial(card);
            }
            else
            {
                cartao = DOCartao.GetByCardNumber(long.Parse(card));
            }
            IdentifiedUser(hardwareID, cartao?.Utilizador, cartao, card);
        }

        /// <summary>
        /// Records an exit for the user whose open AtendimentoEE entry matched the code. The
        /// decision comes from AcessoUtilizador at the manual porter access point. The access row
        /// keeps that decision's rule, group and occupancy flag, and a DOUtilizadorAcessoInfo
        /// linked by the new row's ID stores the QR code. The user must exist, since it is
        /// dereferenced.
        /// </summary>
        public void DaSaidaAtendimentoEE(long hardwareID, long userId, string code)
        {
            // insere o acesso manual na tabela DOUtilizadorAcesso
            var user = SIGE.Business.Data.DOUtilizador.GetById(userId);

            var acessoUtilizador = new AcessoUtilizador(user, App.Parametros.Porteiro.PorteiroLocalManual, AcessoTipos.SOUT, App.DB2.Now, false);

            var access = acessoUtilizador.CanAccess();

            var entity = new SIGE.Business.Data.DOUtilizadorAcesso
            {
                TipoAcesso = SIGE.Business.Enums.AccessValidation.ValidaQrCode,
                refUtilizador = userId,
                Data = App.DB2.Now,
                Hora = App.DB2.Now,
                InOut = AcessoTipos.SOUT,
                Manual = false,
                Motivo = "",
                refCartao = user.CartaoAtivo == null ? 0 : user.CartaoAtivo.ID,
                refLocal = App.Parametros.Porteiro.PorteiroLocalManual.refAcessoLocal,
                refAcessoRegra = access.AcessoRegraID,
                refGrupoUtilizador = access.UtilizadorGrupoID,
                refPontoAcesso = App.Parametros.Porteiro.PorteiroLocalManual.ID,
                ContaLotacao = access.ContaLotacao
            };

            var res = App.DB2.Insert(entity);

            var entityInfo = new DOUtilizadorAcessoInfo()
            {
                refUtilizadorAcesso = res.Value,
                QRCode = code
            };

            var resInfo = App.DB2.Save(entityInfo);

            var info = new AccessResult();

            // The screen result is built from the same decision and the new row ID; direction is
            // set to S because this path only records exits.
            info.Load(access, user, "", App.Parametros.Porteiro.PorteiroLocalManual, res.Value);
            info.direction = "S";

            var posto = SIGE.Business.Apps.App.DB2.FindByKey<DOPostoHardware>(hardwareID, true);

            // Without a hardware record the exit is stored but not shown on any screen.
            if (posto == null) return;

            // A browser caller is included in the broadcast through Group, while a device caller
            // is left out through OthersInGroup.
            if (IsBrowser)
            {
                Clients.Group(StartGroupNamePontoAcesso + posto.AcessoPonto.AcessoPontoID.ToString())
                        .NewAcess(info);
            }
            else
            {
                Clients.OthersInGroup(StartGroupNamePontoAcesso + posto.AcessoPonto.AcessoPontoID.ToString())
                        .NewAcess(info);
            }


            LogDebug(string.Format("DaSaidaAtendimentoEE: Group: {0}", StartGroupHardwareHub + hardwareID.ToString()));
        }

        /// <summary>
        /// Sends the result of validating a new AtendimentoEE entry. It goes back to the caller
        /// when that is a browser, otherwise to the hardware's group without the calling device.
        /// </summary>
        public void DaEntradaAtendimentoEE(long hardwareID, Result<InovarPedidoAtendimentoEE> res)
        {
            if (IsBrowser)
            {
                Clients.Caller.NewAtendimentoEE(res);
            }
            else
            {
                Clients.OthersInGroup(StartGroupHardwareHub + hardwareID.ToString())
                            .NewAtendimentoEE(res);
            }

            LogDebug(string.Format("DaEntradaAtendimentoEE: Group: {0}", StartGroupHardwareHub + hardwareID.ToString()));
        }

        /// <summary>
        /// Identifies a user by ID with their active card and an empty read value; the user must
        /// exist, since CartaoAtivo is read without a check.
        /// </summary>
        public void NewUser(long hardwareID, long utilizadorId)
        {
            var user = SIGE.Business.Data.DOUtilizador.GetById(utilizadorId);

            IdentifiedUser(hardwareID, user, user.CartaoAtivo, "");
        }
        #endregion
    }
}
