/*
 * Handles escorted-person calls and exits through the SignalR hub. A companion starts a call
 * either by email and pin or by the escorted person's ID. Each call inserts a
 * DOChamadaAcompanhantes row with Finalizado 0 and pushes the escorted person to the
 * ChamadaAcompanhada view group of every post in that person's rooms, and to every post whose
 * VisualizaTodasSalas config value is 'True'. DarSaidaAcompanhados later closes that row by its
 * key, setting DataSaida and Finalizado 1, and sends a granted exit result to the manual porter's
 * access-point group. When ChamadaAcompanhaRegistaSaida is off, the exit methods also insert an
 * accepted exit DOUtilizadorAcesso at the manual porter location, using rule and group IDs from
 * CanAccess.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using Microsoft.AspNet.SignalR;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica;
using SIGE.Business.Logica.Acessos;
using SIGE.Business.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SIGEPortal.Hubs
{
    public partial class HardwareHub : Hub
    {
        //------ Main------
        //Close - hardware fechou a ligação
        public void Close(long hardwareID)
        {
            // Relays the close to the other connections in this hardware's group; OthersInGroup
            // leaves out the calling connection.
            Clients.OthersInGroup(StartGroupHardwareHub + hardwareID.ToString()).Close(hardwareID);
        }

        // Chamada Acompanhados
        public void ChamadaAcompanhados(string email, string pin)
        {
            Log.Debug("ChamadaAcompanhados Email=" + email);

            // Looks up the companion user by email; only its ID is used further down, as
            // refAcompanhante on every call row inserted in the loop.
            var acomp = App.DB2.Query<DOUtilizador>()
                   .Where("Email=@Email")
                   .Parameters(new { Email = email })
                   .FirstOrDefault();

            // The email and pin are passed on to select the escorted people; an empty list means
            // no rows are inserted and nothing is sent.
            List<IvAcompanhados> acompanhados = DOAcessosAcompanhados.GetAcompanhadosByAcompanhanteEmail(email, pin);

            Log.Debug("ChamadaAcompanhados acompanhados:" + acompanhados.Count);

            //Para cada aompanhado lanço uma chamada nos postos das salas onde ele está

            acompanhados.ForEach((acompanhado) =>
            {
                // Every post of every room the person is in gets the notification below, whichever
                // room ends up saved on the row.
                List<DOPosto> postos = DOPostoSala.GetPostoSalaByUserID(acompanhado.ID);
                // Only the first room is kept for the call row; refSala falls back to 0 when the
                // person is in no room, so a call is still recorded.
                DOSala sala = DOPostoSala.GetSalaByUserID(acompanhado.ID).FirstOrDefault();

                //Registar na tabela Chamada Acompamhados
                DOChamadaAcompanhantes chamadaAco = new DOChamadaAcompanhantes();
                chamadaAco.refAcompanhado = acompanhado.ID;
                chamadaAco.refSala = sala == null ? 0 : sala.ID;
                chamadaAco.DataChamada = App.DB2.Now;
                chamadaAco.refAcompanhante = acomp.ID;
                // Finalizado 0 marks the call as open; DarSaidaAcompanhados acts only on rows
                // still at 0 and then sets them to 1.
                chamadaAco.Finalizado = 0;
                // The row is inserted before any client is notified; DarSaidaAcompanhados later
                // finds it by its key.
                App.DB2.Insert(chamadaAco);

                //envia a ordem para os postos para que estes troquem a página
                foreach (DOPosto posto in postos)
                {
                    Log.Debug("ChamadaAcompanhados acompnhado:" + acompanhado.Nome);
                    // OthersInGroup skips the calling connection, unlike ChamadaAcompanhadosByID,
                    // which uses Group and so also reaches the caller if it is a member.
                    Clients.OthersInGroup(StartGroupNameViewChamadaAcompanhada + posto.ID).ChamadaAcompanhada(acompanhado);
                }

                //enviar também para a página se a configuração de todas as chamdas estiver ativa
                var postosAll = App.DB2.Query<DOPosto>()
                                .InnerJoin<DOConfigParam>("corConfigParam.refPosto=PostoID", "")
                                .Where("Chave='VisualizaTodasSalas' AND Valor='True'")
                                .ToValueList<long>("PostoID");

                // Posts whose VisualizaTodasSalas value is stored as the exact string 'True' get
                // every call regardless of room; a post that is also in the person's rooms
                // receives the message twice.
                postosAll.ForEach((posto) =>
                {
                    Clients.OthersInGroup(StartGroupNameViewChamadaAcompanhada + posto).ChamadaAcompanhada(acompanhado);
                });

            });

        }

        /// <summary>
        /// Variant for a known escorted-person ID: the companion comes in directly as
        /// acompanhanteID, and nomePai is passed through to the lookup of the escorted person's
        /// view data.
        /// </summary>
        public void ChamadaAcompanhadosByID(long id, string nomePai, long acompanhanteID)
        {
            List<DOPosto> postos = DOPostoSala.GetPostoSalaByUserID(id);
            DOSala sala = DOPostoSala.GetSalaByUserID(id).FirstOrDefault();

            // If this lookup returns null, the call row is still inserted and the room loop sends
            // nothing, but the all-rooms broadcast below still sends the null value.
            IvAcompanhados acomp = DOAcessosAcompanhados.GetAcompanhadosByID(id, nomePai);

            DOChamadaAcompanhantes chamadaAco = new DOChamadaAcompanhantes();
            chamadaAco.refAcompanhado = id;
            chamadaAco.Finalizado = 0;
            chamadaAco.refSala = sala == null ? 0 : sala.ID;
            chamadaAco.DataChamada = App.DB2.Now;
            chamadaAco.refAcompanhante = acompanhanteID;
            App.DB2.Insert(chamadaAco);

            //envia a ordem para os postos das salas que ele está para que estes troquem a página
            foreach (DOPosto posto in postos)
            {
                // posto is checked as well as acomp, so a null entry in the post list is skipped.
                if ((acomp != null) && (posto != null))
                {
                    Clients.Group(StartGroupNameViewChamadaAcompanhada + posto.ID).ChamadaAcompanhada(acomp);
                }
            }

            //enviar também para a página se a configuração de todas as chamdas estiver ativa
            var postosAll = App.DB2.Query<DOPosto>()
                            .InnerJoin<DOConfigParam>("corConfigParam.refPosto=PostoID", "")
                            .Where("Chave='VisualizaTodasSalas' AND Valor='True'")
                            .ToValueList<long>("PostoID");

            postosAll.ForEach((posto) =>
            {
                Clients.Group(StartGroupNameViewChamadaAcompanhada + posto).ChamadaAcompanhada(acomp);
            });
        }

        //Saida Acompanhados
        public void DarSaidaAcompanhados(long id)
        {
            // id is the key of a DOChamadaAcompanhantes row, not a user ID; the user IDs come from
            // the row's refAcompanhado and refAcompanhante.
            var chamada = App.DB2.FindByKey<DOChamadaAcompanhantes>(id);

            // Only an open call is processed, so a repeated exit request for the same row writes
            // nothing and sends nothing.
            if (chamada.Finalizado == 0)

            {
                // GetValueOrDefault turns a null reference into 0 before the user lookup.
                DOUtilizador acompanhado = DOUtilizador.GetById(chamada.refAcompanhado.GetValueOrDefault());
                DOUtilizador acompanhante = DOUtilizador.GetById(chamada.refAcompanhante.GetValueOrDefault());


                //regista saida caso não esteja definido no parãmetro de acompanhados
                if (!App.Parametros.Acessos.ChamadaAcompanhaRegistaSaida)
                {
                    // The exit is evaluated at the manual porter location at the current database
                    // time. When ChamadaAcompanhaRegistaSaida is true, this whole block is skipped
                    // and no access row is written here.
                    AcessoUtilizador accessSaida = new AcessoUtilizador(
                                                acompanhado,
                                                App.Parametros.Porteiro.PorteiroLocalManual,
                                                AcessoTipos.Saida,
                                                App.DB2.Now,
                                                false
                                                );

                    // CanAccess is used only for its rule, group and occupancy values; the record
                    // below is always stored as Aceite, whatever the result says.
                    UserAccessResults resultSaida = accessSaida.CanAccess();

                    // Obs joins the companion resource label, a hyphen and the companion's full
                    // name; refCartao is 0 when the escorted person has no active card.
                    var doSaida = new DOUtilizadorAcesso
                    {
                        TipoAcesso = AccessValidation.Aceite,
                        refUtilizador = acompanhado.ID,
                        Data = App.DB2.Now,
                        Hora = App.DB2.Now,
                        Operador = App.DOOperador.Nome,
                        InOut = AcessoTipos.Saida,
                        Manual = false,
                        Motivo = MioResources.Strings.Acompanhado,
                        Obs = MioResources.Strings.Acompanhante + "-" + acompanhante.NomeCompleto,
                        refCartao = acompanhado.CartaoAtivo == null ? 0 : acompanhado.CartaoAtivo.ID,
                        refLocal = App.Parametros.Porteiro.PorteiroLocalManual.refAcessoLocal,
                        refAcessoRegra = resultSaida.AcessoRegraID,
                        refGrupoUtilizador = resultSaida.UtilizadorGrupoID,
                        refPontoAcesso = App.Parametros.Porteiro.PorteiroLocalManual.ID,
                        ContaLotacao = resultSaida.ContaLotacao
                    };

                    App.DB2.Insert(doSaida);
                }

                //envia ordem de saída ao hardware
                AccessResult result = new AccessResult()
                {
                    granted = true,
                    number = acompanhado.CardNumber == null ? 0 : int.Parse(acompanhado.CardNumber),
                    imageUrl = acompanhado.refImagem > 0 && acompanhado.Imagem.Foto != null ? "../Imagem/View/" + acompanhado.refImagem : "../Content/images/utilizador_foto_desconhecido_padding.svg",
                    userId = acompanhado.ID,
                    name = acompanhado.Nome,
                    dateAccess = App.DB2.Now,
                    direction = "S"
                };


                //registar hora de saída

                chamada.DataSaida = App.DB2.Now;
                chamada.Finalizado = 1;
                // The call row is saved as finished before the hardware notification is sent.
                App.DB2.Save(chamada);

                // The granted exit result, direction S, goes to the access-point group of the
                // manual porter location. The card number is the CardNumber string parsed as int,
                // or 0 when it is null. The image falls back to the default picture unless
                // refImagem is positive and a photo exists.
                Clients.Group(StartGroupNamePontoAcesso + App.Parametros.Porteiro.PorteiroLocalManual.ID).NewAcess(result);
            }
        }

        //Saida do acompanhante
        public void DarSaidaAcompanhantes(long id)
        {
            // Here id is a user ID; unlike DarSaidaAcompanhados, there is no call row to close and
            // no hardware notification, only the optional access record.
            DOUtilizador acompanhante = DOUtilizador.GetById(id);

            // Same switch as in DarSaidaAcompanhados: the exit record is written only when
            // ChamadaAcompanhaRegistaSaida is false.
            if (!App.Parametros.Acessos.ChamadaAcompanhaRegistaSaida)
            {
                AcessoUtilizador accessAcompanhante = new AcessoUtilizador(
                                        acompanhante,
                                        App.Parametros.Porteiro.PorteiroLocalManual,
                                        AcessoTipos.Saida,
                                        App.DB2.Now,
                                        false
                                        );

                UserAccessResults resultAcompanhante = accessAcompanhante.CanAccess();

                // Motivo is left empty and no Obs is set, unlike the escorted person's record.
                var doAcompanhante = new DOUtilizadorAcesso
                {
                    TipoAcesso = AccessValidation.Aceite,
                    refUtilizador = id,
                    Data = App.DB2.Now,
                    Hora = App.DB2.Now,
                    Operador = App.DOOperador.Nome,
                    InOut = AcessoTipos.Saida,
                    Manual = false,
                    Motivo = "",
                    refCartao = acompanhante.CartaoAtivo == null ? 0 : acompanhante.CartaoAtivo.ID,
                    refLocal = App.Parametros.Porteiro.PorteiroLocalManual.refAcessoLocal,
                    refAcessoRegra = resultAcompanhante.AcessoRegraID,
                    refGrupoUtilizador = resultAcompanhante.UtilizadorGrupoID,
                    refPontoAcesso = App.Parametros.Porteiro.PorteiroLocalManual.ID,
                    ContaLotacao = resultAcompanhante.ContaLotacao
                };

                App.DB2.Insert(doAcompanhante);
            }
        }

        //Saida acompanhados ao clicar no botão
        public void DarSaidaAcompanhados2(long id)
        {
            // Button variant: always writes the exit record, without reading
            // ChamadaAcompanhaRegistaSaida, without closing any call row and without notifying the
            // hardware.
            DOUtilizador acompanhado = DOUtilizador.GetById(id);

            AcessoUtilizador accessSaida = new AcessoUtilizador(
                                        acompanhado,
                                        App.Parametros.Porteiro.PorteiroLocalManual,
                                        AcessoTipos.Saida,
                                        App.DB2.Now,
                                        false
                                        );

            UserAccessResults resultSaida = accessSaida.CanAccess();

            // Same record shape as in DarSaidaAcompanhados, but without the companion note in Obs.
            var doSaida = new DOUtilizadorAcesso
            {
                TipoAcesso = AccessValidation.Aceite,
                refUtilizador = id,
                Data = App.DB2.Now,
                Hora = App.DB2.Now,
                Operador = App.DOOperador.Nome,
                InOut = AcessoTipos.Saida,
                Manual = false,
                Motivo = MioResources.Strings.Acompanhado,
                refCartao = acompanhado.CartaoAtivo == null ? 0 : acompanhado.CartaoAtivo.ID,
                refLocal = App.Parametros.Porteiro.PorteiroLocalManual.refAcessoLocal,
                refAcessoRegra = resultSaida.AcessoRegraID,
                refGrupoUtilizador = resultSaida.UtilizadorGrupoID,
                refPontoAcesso = App.Parametros.Porteiro.PorteiroLocalManual.ID,
                ContaLotacao = resultSaida.ContaLotacao
            };

            App.DB2.Insert(doSaida);
        }

        /*-------Proxy Methods-----*/
        public void NewAccessProxy(string grupo, AccessResult result)
        {
            // The proxy methods push a payload unchanged to any group name the caller gives; Group
            // includes the caller if it is a member.
            Clients.Group(grupo).NewAcess(result);
        }

        public void NewAcessAcompanhanteProxy(string grupo, long ID)
        {
            Clients.Group(grupo).NewAcessAcompanhante(ID);
        }

        public void SaidaAcompanhanteProxy(string grupo, long id)
        {
            // ChamadaAcompanhadaSaida is sent a list, so the single id is wrapped in a one-element
            // list.
            List<long> lst = new List<long>();
            lst.Add(id);
            Clients.Group(grupo).ChamadaAcompanhadaSaida(lst);
        }
    }
}
