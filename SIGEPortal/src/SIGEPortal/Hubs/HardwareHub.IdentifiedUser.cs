/*
 * Processes a card read reported by a hardware device and sends the outcome to SignalR clients for
 * up to four purposes, in order: access-point control, canteen meal validation, a general
 * card-detected notice and card login. The access-point part can end the method early, on a
 * repeated pass or after a companion/accompanied terminal has handled the card. Each broadcast
 * branches on IsBrowser. A browser caller's message goes to the whole group or back to Caller,
 * while a hardware caller's message goes only to the other group members. Exceptions inside the
 * try block are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using Microsoft.AspNet.SignalR;
using Newtonsoft.Json;
using NLog;
using SIGE.Business;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Impressao.Acessos;
using SIGE.Business.Logica;
using SIGE.Business.Logica.Acessos;
using SIGE.Business.Logica.ChamadaAcompanhada;
using SIGE.Business.Logica.Refeicoes;
using SIGE.Pages.Filters;
using System.Diagnostics;

namespace SIGEPortal.Hubs
{
	public partial class HardwareHub : Hub
	{
		/// <summary>
		/// hardwareID is the key of the DOPostoHardware row, cartao may be null for an unknown
		/// card, and card is the raw card string handed to every result builder below.
		/// </summary>
		private void IdentifiedUser(long hardwareID, DOUtilizador utilizador, DOCartao cartao, string card)
		{
            // The elapsed time is written to debug output twice: after a normal terminal access
            // and at the very end.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            Log.Debug("NewCard Start");
			try
			{
				var hw = App.DB2.FindByKey<DOPostoHardware>(hardwareID, notifyOnNotFound: true);

				LogDebug("Card is null = " + (cartao == null).ToString());
				LogDebug("PostoHardware is null = " + (hw == null).ToString());

				// When the hardware has a nonzero access point and DuplaPassagem.Check returns
				// false, the read is ignored completely, so no canteen, card-detected or login
				// message is sent either.
				if (hw != null && hw.refAcessoPonto.HasValue && hw.refAcessoPonto.Value != 0 &&
					!DuplaPassagem.Check(hw.refAcessoPonto.Value, card))
				{
					Log.Debug("Dupla passagem ignorar");
					return;
				}

				// Only terminal hardware with a nonzero access point reaches this branch. Any
				// other hardware logs the message below and goes on to the canteen step.
				if (hw != null && hw.IsTerminal.GetValueOrDefault() && hw.refAcessoPonto.HasValue && (hw.refAcessoPonto.Value != 0))
				{
					var atEntrada = false;

					var acessoPonto = App.DB2.FindByKey<DOAcessoPonto>(hw.refAcessoPonto);
					var local = App.DB2.FindByKey<DOAcessoLocal>(acessoPonto.refAcessoLocal);

					if ((cartao?.Utilizador != null))
					{
						var ultimoAcesso = DOAcessoLocalUtilizador.GetUltimoAcessoHoje(local, cartao.Utilizador);
						if (ultimoAcesso != null && ultimoAcesso.AcessoTipo == AcessoTipos.Entrada)
						{
							atEntrada = true;
						}
					}
					
					// When InOut equals the cast value -2 and the card is known, the card takes
					// the companion/accompanied flow instead of a normal access result. The method
					// then returns, skipping the canteen, card-detected and login steps.
					if (cartao != null && hw.InOut == (AcessoTipos)(-2))
					{
						if (cartao.Utilizador.IsAcompanhante())
						{
							// With this parameter on, every person accompanied by the companion is
							// called at once. Each returned entry notifies its post, and the toast
							// counts distinct call IDs, so three entries sharing two calls show "2
							// aluno(s) chamado(s)".
							if (App.Parametros.Acessos.ChamaTodosAcompanhadosAutomaticamente)
							{
								Result<List<ChamadaAcompanhadaPosto>> resultChamadaAcompanhada =
									ChamadaAcompanhadaHelpers.ChamarTodosAcompanhados(cartao.Utilizador, hw.refAcessoPonto);

                                foreach (var c in resultChamadaAcompanhada.Value)
                                {
                                    ChamadaAcompanhadaChamada(c.PostoID, c.ChamadaAcompanhada);
                                }

								var chamados = resultChamadaAcompanhada.Value.Select(x => x.ChamadaAcompanhada.ID).Distinct().Count();
							    
								
								if (IsBrowser)
								{
									Clients.Group(StartGroupNamePontoAcesso + hw.refAcessoPonto)
									       .ShowToast(chamados + " aluno(s) chamado(s)");
								}
								else
								{
									Clients.OthersInGroup(StartGroupNamePontoAcesso + hw.refAcessoPonto)
									       .ShowToast(chamados + " aluno(s) chamado(s)");
								}
							    
							    return;
							}
							else
							{
								// With automatic calling off, the access-point group only receives
								// the companion's user ID and state.
								if (IsBrowser)
								{
									Clients.Group(StartGroupNamePontoAcesso + hw.refAcessoPonto)
										   .NewAcessAcompanhante(cartao.Utilizador.ID, cartao.Utilizador.Estado);
								}
								else
								{
									Clients.OthersInGroup(StartGroupNamePontoAcesso + hw.refAcessoPonto)
										   .NewAcessAcompanhante(cartao.Utilizador.ID, cartao.Utilizador.Estado);
								}
							}
						}
						else
						{
							//Avisar web do novo acesso
							if (IsBrowser)
							{
								Clients.Group(StartGroupNamePontoAcesso + hw.refAcessoPonto)
								       .NewAcessAcompanhado(cartao.Utilizador.ID, cartao.Utilizador.Estado);
							}
							else
							{
								Clients.OthersInGroup(StartGroupNamePontoAcesso + hw.refAcessoPonto)
								       .NewAcessAcompanhado(cartao.Utilizador.ID, cartao.Utilizador.Estado);
							}
						}
						return;
					}
					else
					{
						LogDebug("HardwareID:" + hardwareID.ToString() + ", IsTerminal");
						// This instance is replaced by the result computed two lines below.
						var resultAcesso = new SIGE.Business.Logica.Acessos.AccessResult();

						LogDebug($"GetAcessoResultByPontoAcesso pontoAcesso={hw.AcessoPonto.AcessoPontoID} cartao={(cartao == null ? "NULL" : cartao.CartaoID.ToString())}");

						resultAcesso = GetAcessoResultByPontoAcesso(hw.AcessoPonto, card, cartao, hw.InOut.Value, true);

						LogDebug($"resultAcesso={resultAcesso.reason}");

						// A ticket is printed only when printing is enabled, the access was
						// granted with direction "E", and the stored access record can be loaded.
						// One copy goes to the default printer.
						if (App.Parametros.Porteiro.ImprimeAcesso)
						{
							DOUtilizadorAcesso doAcesso = App.DB2.FindByKey<DOUtilizadorAcesso>(resultAcesso.ID, true);
							if (resultAcesso.granted && resultAcesso.direction == "E" && doAcesso != null)
								PrintTextTicketServer(
									App.Parametros.QuabeLor.PrinterDefaultName,
									1,
									new TicketAcesso(doAcesso).GetDocString()
									);
						}

						if (IsBrowser)
						{
							Clients.Group(StartGroupNamePontoAcesso + hw.AcessoPonto.AcessoPontoID).NewAcess(resultAcesso);
						}
						else
						{
							Clients.OthersInGroup(StartGroupNamePontoAcesso + hw.AcessoPonto.AcessoPontoID).NewAcess(resultAcesso);
						}						

						LogDebug($"{resultAcesso.ToString()} ---> Sent to: {(StartGroupNamePontoAcesso + hw.AcessoPonto.AcessoPontoID)}");
                        Debug.WriteLine("NewCard1;" + sw.Elapsed.ToString());
                    }
                }
				else
				{
					LogDebug($"Hardware com ID={hardwareID} não está configurado como ponto de acesso.");
				}

				// The canteen step runs whatever the access outcome was. It uses the first canteen
				// client registered under this hub's ClientName and is skipped when there is none.
				var connectedClient = _browserConectionsPorteiroAndRefeitorio.GetRefeitorioClientsByPosto(ClientName)
					.FirstOrDefault();
				
				if (connectedClient != null)
				{
					var refeitorioList = DORefeitorio.GetRefeitorioIDsByHardwareId(hardwareID);
					var refeitorioModo = App.Parametros.Refeitorio.RefeitorioModo;

					var resultRefeicao = new RefeicaoResult();
					
					// Se o hardware tiver mais que um refeitorio associado vai usar a deteção automática
					if (refeitorioList.Count > 1)
					{
						resultRefeicao = GetRefeicaoResultByRefeitorio(connectedClient.RefeicaoPeriodoIDSelected, connectedClient.RefeicaoTurnoIDSelected, card, cartao, refeitorioModo);
					}
					// Se não tiver mais que um quer dizer que é single e vai encontrar o unico 
					else
					{
						resultRefeicao = GetRefeicaoResultByRefeitorio(refeitorioList.FirstOrDefault(), connectedClient.RefeicaoPeriodoIDSelected, connectedClient.RefeicaoTurnoIDSelected, card, cartao, refeitorioModo);
					}

					var groupNameRefeitorio = StartGroupNameRefeitorio + ClientName;

					if (IsBrowser)
					{
						Clients.Group(groupNameRefeitorio).NewAcess(resultRefeicao);
					}
					else
					{
						Clients.OthersInGroup(groupNameRefeitorio).NewAcess(resultRefeicao);
					}
					
					LogDebug($"{resultRefeicao.ToString()} ---> Sent to: {groupNameRefeitorio}");
				}
				else
				{
					LogDebug("Sem cliente SignalR com refeitorio configurado (RefeitorioID, PeriodoIDSelected and TurnoIDSelected)");
				}

				// The general card result is built for every read that reaches this point, whether
				// or not the card is known.
				var result = GetOutroResult(card, cartao);
				
				if (IsBrowser)
				{
					Clients.Caller.NewCardDetected(result);
				}
				else
				{
					// For a hardware caller, an extra configuration row with a non-empty
					// Identificador redirects the notice to the app group named after the post's
					// lowercased name. Otherwise the notice goes to the group for this hardware
					// ID.
					var hwExtra = App.DB2.Query<DOPostoHardwareExtra>()
						.Where("refPostoHardware = @PostoHardwareID")
						.Parameters(new { PostoHardwareID = hw.ID })
						.FirstOrDefault();

					if (hwExtra != null
						&& !string.IsNullOrEmpty(hwExtra.Identificador)
						)
					{
						Clients.OthersInGroup("HardwareHub-app-" + hw.Posto.Nome.ToLower()).NewCardDetected(result);
					}
					else
					{
						//Avisar web do novo cartão
						Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).NewCardDetected(result);
					}
				}

				LogDebug($"Result<ExtendedUserInfoAndDate> Ok:{result.Ok.ToString()}, Message:{result.Message}, Value:{(result.Value != null ? result.Value.ToString() : "-")} ---> Sent to: {(StartGroupHardwareHub + hardwareID)}");

				// Login is attempted only after a successful card result, so an unknown card stops
				// here.
				if (!result.Ok)
					return;

				Log.Debug("GetLoginResult");
				Result<NameTypeIdentity<string>> loginResult = GetLoginResult(cartao);

				if (IsBrowser)
				{
					Log.Debug("Card login browser");
					Clients.Caller.NewCardLogin(loginResult);
				}
				else
				{
					Log.Debug("Card login hardware");
					// A hardware caller's login result goes to the web-login group for this
					// hardware ID.
					Clients.OthersInGroup(StartGroupNameSigeWebLogin + hardwareID).NewCardLogin(loginResult);
				}
				LogDebug($"Result<NameTypeIdentity<string>> Ok:{loginResult.Ok.ToString()}, Message:{loginResult.Message}, Value.CardNumber:{(loginResult.Value != null ? loginResult.Value.Name : "-")} ---> Sent to: {(StartGroupNameSigeWebLogin + hardwareID)}");
			}
			catch (Exception ex)
			{
				// The exception is only logged. The end log and the timing line below still run.
				Log.DebugException("NewCard", ex);
			}
			Log.Debug("NewCard End");
            Debug.WriteLine("NewCard2;" + sw.Elapsed.ToString());
        }
    }
}
