/*
 * Server side of a SignalR hub that links card and biometric terminals to browser screens for
 * canteens, access points and card login. Terminal calls such as SupremaVerificaUtilizador and
 * SupremaAcessoRefeirorio compute a meal result and push it as NewAcess to groups named by a
 * prefix constant plus a canteen ID or posto name. Browsers first call the JoinGroups methods,
 * which add the connection to those groups and record its posto and selected meal period and turn
 * in the shared _browserConectionsPorteiroAndRefeitorio registry. The terminal paths later read
 * that registry, and OnDisconnected removes the connection's entries from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using QuabeLor.Core.Types;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using NLog;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Hardware.Suprema;
using MioResources;
using SIGE.Business.Logica.Refeicoes;
using SIGE.Business.Enums;


namespace SIGEPortal.Hubs
{
    // Quando a página é carregada faz a conexão
    // JoinGroup
    // browser envia o nome da maquina
    // Browser envia o cardSerial
    // valida a device ou maquina no sige
    // Enviar para os browser a info do acesso atraves do maquina, dispositivo.
    
    // Quando a página fecha faz o disconnect e fecha as conexões.

    public partial class HardwareHub : Hub
    {
        #region Hardware

        /// <summary>
        /// Called by a terminal after a card read. For a terminal in a canteen mode it also
        /// computes the meal result and broadcasts it before answering. The returned pair is
        /// (false, null) when the serial matches no card or the card has no user, and otherwise
        /// (true, the user's blob).
        /// </summary>
        public Tuple<bool, UserBlob> SupremaVerificaUtilizador(long terminalID, string cardSerial, long refeitorioID)
        {
            DOBioTerminal terminal = DOBioTerminal.GetById(terminalID);
            // An unknown serial leaves cartao null, so Utilizador is also null through the
            // null-conditional access and the method returns false at the end.
            DOCartao cartao = DOCartao.GetBySerial(cardSerial);
            DOUtilizador Utilizador = cartao?.Utilizador;
            UserBlob ub;

            // Se for de terminais ou Dispositivos para grupo de Postos
            if (terminal.Modo == CanCardModes.PontoRefeitorio || terminal.Modo == CanCardModes.Refeitorio)
            {
                // Se for modo de refeitorio -> envia directamente para o refeitorio
                SignalRClientInfo clienteInfo = _browserConectionsPorteiroAndRefeitorio.GetRefeitorioClientsByRefeitorioAndPeriodoETurnoSelected(refeitorioID).FirstOrDefault();
                // PontoRefeitorio maps to the PontoRefeitorio canteen mode. The only other mode
                // that reaches this point, Refeitorio, maps to Refeitorio.
                RefeitorioModos RefeitorioModo = (terminal.Modo == CanCardModes.PontoRefeitorio ? RefeitorioModos.PontoRefeitorio : RefeitorioModos.Refeitorio);
                RefeicaoResult refeicaoResultado = new RefeicaoResult() ;
                // A browser screen registered for this canteen supplies its selected period and
                // turn. FirstOrDefault uses only the first screen when several are registered.
                if (clienteInfo != null)
                {
                    // Without a registered screen, the else branch uses the first period that
                    // matches the current time, or 0 when none matches, together with turn -1.
                    refeicaoResultado = GetRefeicaoResultByRefeitorio(refeitorioID,
                                                                      clienteInfo.RefeicaoPeriodoIDSelected,
                                                                      clienteInfo.RefeicaoTurnoIDSelected, 
                                                                      "", 
                                                                      cartao,
                                                                      RefeitorioModo);
                }
                else
                {
                    // Encontrar o periodo da HoraActual
                    long prodPeriodoID = DOProdPeriodo.GetPeriodoByHoraActual().FirstOrDefault()?.ProdPeriodoID ?? 0;
                    // 0 RefeicaoPeriodoSelected e o -1 é o RefeicaoTurnoSelecte, porque não importa qual é o turno
                    refeicaoResultado = GetRefeicaoResultByRefeitorio(refeitorioID, prodPeriodoID, -1, "", cartao, RefeitorioModo);
                }

                
                // OthersInGroup leaves the calling terminal connection out of the canteen group.
                // The result is sent even when no screen was found above, because the group may
                // simply be empty.
                Clients.OthersInGroup(StartGroupNameRefeitorio + refeitorioID.ToString()).NewAcess(refeicaoResultado);
                LogDebug($"{refeicaoResultado.ToString()} ---> Sent to: {StartGroupNameRefeitorio + refeitorioID.ToString()}");
            }

            // This check applies to every terminal mode, so the canteen broadcast above never
            // changes the returned value.
            if (Utilizador == null)
                return new Tuple<bool, UserBlob>(false, null);
            ub = LoadUserBlob(Utilizador, 0);
                        
            return new Tuple<bool, UserBlob>(true, ub);

        }

        /// <summary>
        /// Returns, as decimal strings, the IDs of users who still have meals to eat today in this
        /// canteen during the period that matches the current time. The list is empty when no
        /// period matches.
        /// </summary>
        public List<string> SupremaRefeicoesParaConsumir(long refeitorioID)
        {
            var refeicoesParaConsumir = new List<string>();

            var refeitorio = App.DB2.FindByKey<DORefeitorio>(refeitorioID, true);
            var periodoTurno = DOProdPeriodo.GetPeriodoByHoraActual().FirstOrDefault();

            if (periodoTurno == null)
                return refeicoesParaConsumir;

            // Both date bounds are today. The text filter keeps meals with portions left: 1
            // consumed of 2 booked is kept, 2 of 2 is dropped.
            var refeicoesQuery = DORefeicao.GetRefeicoes(DateTime.Now.Date, DateTime.Now.Date, null, refeitorio, null, periodoTurno, null).Where("RefeicoesConsumidas < RefeicoesMarcadas");

            // Joining users to the filtered meal query keeps only users who have at least one such
            // meal row.
            var utilizadores = App.DB2.Query<DOUtilizador>()
                                      .InnerJoin<DORefeicao>(refeicoesQuery, "refeicoes", "refeicoes.refUtilizador = tblUtilizador.UtilizadorID")
                                      .ToList();

            foreach (var utilizador in utilizadores)
            {
                refeicoesParaConsumir.Add(utilizador.ID.ToString());
            }

            return refeicoesParaConsumir;
        }

        /// <summary>
        /// Called by a terminal with the user ID as text. A non-numeric value is only logged.
        /// Either way the method returns true, so the caller cannot tell whether a result was sent.
        /// </summary>
        public bool SupremaAcessoRefeirorio(long terminalID, long refeitorioID, string user)
        {
            RefeitorioModos RefeitorioModo;
            RefeicaoResult refeicaoResultado;

            long userUtilizadorID;

            if (long.TryParse(user, out userUtilizadorID))
            {

                DOBioTerminal terminal = DOBioTerminal.GetById(terminalID);
                DOUtilizador Utilizador = DOUtilizador.GetById(userUtilizadorID);
                DOProdPeriodo prodPeriodoActual = DOProdPeriodo.GetPeriodoByHoraActual().FirstOrDefault();
                // The mapping is the reverse of the one in SupremaVerificaUtilizador. Refeitorio
                // maps to Refeitorio, and every other terminal mode maps to PontoRefeitorio.
                RefeitorioModo = (terminal.Modo == CanCardModes.Refeitorio ? RefeitorioModos.Refeitorio : RefeitorioModos.PontoRefeitorio);
                // This overload receives no canteen ID. It gets the current period, or 0 when none
                // matches, and turn 0. refeitorioID is used only to name the target group.
                refeicaoResultado = GetRefeicaoResultByRefeitorio(prodPeriodoActual?.ID ?? 0, 0, Utilizador, RefeitorioModo);

                DOAcessoTerminal entAcessoTerminal = DOAcessoTerminal.FindBioterminal(terminalID);

                // By default the target group is the canteen ID group. When the terminal's access
                // record names a canteen posto, the group is switched to prefix plus that posto's
                // name. JoinGroupsRefeitorios uses the same form for a browser's own posto.
                var machineName = StartGroupNameRefeitorio + refeitorioID.ToString();
                if (entAcessoTerminal.refPostoRefeitorio.HasValue)
                {
                    var posto = DOPosto.GetByID(entAcessoTerminal.refPostoRefeitorio.Value);

                    machineName = StartGroupNameRefeitorio + posto.Nome;
                }

                // Clients.Group includes the caller, unlike the OthersInGroup broadcast in
                // SupremaVerificaUtilizador.
                Clients.Group(machineName).NewAcess(refeicaoResultado);

                LogDebug($"{refeicaoResultado.ToString()} ---> Sent to: {machineName}");

            }
            else
            { 
                Log.Debug("Erro ao no utilizador: " + user);
            }
            return true;
        }

        #region Suprema
        /// <summary>
        /// Cachear os acessos de um terminal local para Receirdar a duplicação de um acesso para varios servidores
        /// </summary>
        private DateTime CacheEventByTerminal(long terminalID, DateTime lastEventTime)
        {
            // Rebuilds the event cache for one terminal from the logs stored since lastEventTime.
            // The returned time is the Data of the first log in the list, or the current time when
            // there are none. A log without Data gives DateTime.MinValue.
            List<DOBioLogAcesso> ListLog = DOBioLogAcesso.GetByTerminal(terminalID, lastEventTime);
            Dictionary<string, DateTime> DictLog = new Dictionary<string, DateTime>();


            DateTime dtMax = DateTime.Now;
            if (ListLog.Count > 0)
            {
                dtMax = ListLog[0].Data.GetValueOrDefault();
                foreach(DOBioLogAcesso Log in ListLog)
                {
                    // Logs are keyed by GetKey, and the first log with a given key wins. A second
                    // log with the same key is skipped and does not overwrite the date.
                    if(!DictLog.ContainsKey(Log.GetKey()))
                        DictLog.Add(Log.GetKey(), Log.Data.GetValueOrDefault());
                }
            }


            // The indexer replaces any earlier dictionary for this terminal. When no logs were
            // found, it stores an empty one.
            SupremaLogEventos[terminalID] = DictLog;

            return dtMax;
        }

        
        #endregion


        /// <summary>
        /// stopCalled is true when the client closed the connection itself and false when SignalR
        /// timed it out. Registry cleanup runs in both cases.
        /// </summary>
        public override Task OnDisconnected(bool stopCalled)
        {
            if (stopCalled)
            {
                Log.Debug(String.Format("HardwareHub Client {0} explicitly closed the connection.", Context.ConnectionId));
            }
            else
            {
                Log.Debug(String.Format("HardwareHub Client {0} timed out .", Context.ConnectionId));
                // This can be used to detect unintentional disconnects, i.e. it is 
                // likely that the client is trying to reconnect. For example, for 
                // transports such as 'serverSentEvents' and 'longPolling' we will 
                // notice that the client is attempting to reconnect by monitoring 
                // the network traffic. We can check if we detect a lack of reconnect 
                // before the timeout ends and then force to client connection end.
            }

            // Remove first because we don't need to wait for client timeout removal
            // when we already know there is no connection or the transport (e.g. websocket)
            // tells us the connection has timed out
            _browserConectionsPorteiroAndRefeitorio.RemoveByConnectionID(Context.ConnectionId);

            return base.OnDisconnected(stopCalled);
        }

        /// <summary>
        /// Quando uma conexão é efectuada é chamado logo de seguida o JoinGroup
        /// </summary>
        /// <returns></returns>
        public override Task OnConnected()
        {
            // Only logs. Group membership and registry entries come later, from the JoinGroup
            // methods the client calls after connecting.
            Log.Debug(String.Format("HardwareHub Client {0} connected.", Context.ConnectionId));
            return base.OnConnected();
        }
        

        /// <summary>
        /// Identifies the caller, in this order: the "hostname" cookie of the current HTTP request,
        /// then the "machineName" query value, then a machineName property set on the caller. When
        /// none is present the result is "Desconhecido". Every read repeats this lookup and logs
        /// it, and the result names posto groups and drives configuration lookups.
        /// </summary>
        public string ClientName
        {
            get
            {

                // o ClientName do browser é enviado atraves do Cookie
                if (HttpContext.Current != null && HttpContext.Current.Request != null && HttpContext.Current.Request.Cookies["hostname"] != null)
                {
                    Log.Debug("HttpContext.Current.Request.Cookies:" + HttpContext.Current.Request.Cookies["hostname"].Value.ToString());
                    return HttpContext.Current.Request.Cookies["hostname"].Value.ToString();
                }
                else if (Context.QueryString.Any(p => p.Key == "machineName")) // o ClientName do dispositivo é enviado atraves do querystring
                {
                    Log.Debug("Context.QueryString:" + Context.QueryString["machineName"]);
                    return Context.QueryString["machineName"];
                }
                else if (Clients.Caller.machineName != null) // O cliente foi criado programaticamente
                {
                    Log.Debug("Clients.Caller.machineName:" + (string)Clients.Caller.machineName );
                    return (string)Clients.Caller.machineName;
                }
                else
                    return "Desconhecido";
            }
        }
        /// <summary>
        /// The "app" query value is lower-cased, so "Browser" and "BROWSER" both compare equal to
        /// "browser" in IsBrowser.
        /// </summary>
        public string ClientType
        {
            get
            {
                return Context.QueryString["app"].ToLower();
            }
        }
        /// <summary>
        /// All the canteen, access-point and login join and leave methods below check this.
        /// Non-browser callers get an error or are silently ignored.
        /// </summary>
        public bool IsBrowser
        {
            get
            {
                return Context.QueryString["app"].ToLower() == "browser";
            }
        }


        #region JoinGroup

        #region JoinGroup To AvisosHardware
        /// <summary>
        /// Adiciona a um grupo de HardwareID para receber Reposta das operações sob cartões
        /// </summary>
        /// <param name="hardwareIdOrComputerName">Passei a receber o nome do computador para entrar no grupo 
        /// estico porque para enviar a msg em realtime, o Hardware só tem acesso ao nome do Computador </param>
        /// <returns></returns>
        public Task JoinGroupHardwareService(string hardwareIdOrComputerName, NotificacaoCartaoTipos notificacaoCartaoTipo)
        {
            // Only the name or ID goes into the group name. The card notification type is logged
            // and has no effect on membership.
            string groupName = StartGroupHardwareHub + hardwareIdOrComputerName;
            LogDebug(String.Format("JoinGroupHardwareService:hardwareId={0}, NotificacaoCartaoTipo={1} => Group: {2}", hardwareIdOrComputerName, notificacaoCartaoTipo.ToString(), groupName));
            return Groups.Add(Context.ConnectionId, groupName);
        }

        public Task LeaveGroupHardwareService(string hardwareIdOrComputerName, NotificacaoCartaoTipos notificacaoCartaoTipo)
        {
            // To leave the group, the caller must pass the same value it used to join.
            string groupName = StartGroupHardwareHub + hardwareIdOrComputerName;
            LogDebug(String.Format("LeaveGroupHardwareService (Explicitly):hardwareId={0}, NotificacaoCartaoTipo={1} => Group: {2}", hardwareIdOrComputerName, notificacaoCartaoTipo.ToString(), groupName));
            return Groups.Remove(Context.ConnectionId, groupName);
        }

        public Task JoinGroupHardwareBiomini(long hardwareID)
        {
            // Every caller joins one shared group whatever hardwareID it sends. The ID appears
            // only in the log.
            string groupName = "HardwareHub-Biomini";
            LogDebug(String.Format("JoinGroupHardwareBiomini:hardwareId={0} => Group: {1}", hardwareID, groupName));
            return Groups.Add(Context.ConnectionId, groupName);
        }

        public Task LeaveGroupHardwareBiomini(long hardwareID)
        {
            string groupName = "HardwareHub-Biomini";
            LogDebug(String.Format("LeaveGroupHardwareBiomini (Explicitly):hardwareId={0} => Group: {1}", hardwareID, groupName));
            return Groups.Remove(Context.ConnectionId, groupName);
        }


        #endregion

        #region JoinGroup To Refeitorios
        /// <summary>
        /// Adds a browser to its own posto group and registers the connection with the selected
        /// period and turn, which the terminal paths later read. It then joins one group per
        /// configured canteen. The posto group and the registry entry stay in place even when the
        /// method returns the no-canteens error.
        /// </summary>
        public Result<int> JoinGroupsRefeitorios(long periodoId, long turnoId)
        {
            if (IsBrowser) // Se a app for browser
            {
                string postoName = ClientName;
                string groupName = StartGroupNameRefeitorio + postoName;
                // The membership tasks are not awaited here, so the method returns without waiting
                // for them to finish.
                Groups.Add(Context.ConnectionId, groupName);

                _browserConectionsPorteiroAndRefeitorio.AddOrUpdate(new SignalRClientInfo { ConnectionID = Context.ConnectionId,
                                                                                            NotificacaoCartaoTipo = NotificacaoCartaoTipos.Refeitorio, 
                                                                                            PostoName = postoName,
                                                                                            RefeicaoPeriodoIDSelected = periodoId,
                                                                                            RefeicaoTurnoIDSelected = turnoId
                                                                                        });

                List<DOConfigPorteiroPostoLocal> listaConfig = DOConfigPorteiroPostoLocal.GetByMachineName(postoName);

                if (listaConfig.Count == 0)
                {
                    return Result.Error<int>(Strings.Posto_sem_refeitorios_para_visualizar);
                }
                else
                {
                    foreach (DOConfigPorteiroPostoLocal config in listaConfig)
                    {
                        // Rows with no canteen or canteen 0 are skipped but still counted in the
                        // result. For example, three rows with one lacking a canteen join two
                        // groups and return 3.
                        if (config.refRefeitorio.GetValueOrDefault() != 0)
                        {
                            string groupSendNameRefeitorio = StartGroupNameRefeitorio + config.refRefeitorio.ToString();
                            Groups.Add(Context.ConnectionId, groupSendNameRefeitorio);

                            LogDebug(String.Format("JoinGroupRefeitorios: Group: {0}", groupSendNameRefeitorio));
                        }
                    }

                    return Result.NewOk(listaConfig.Count);
                }
            }
            else
            {
                return Result.Error<int>("Tipo de cliente não suportado (não é browser).");
            }
        }


        /// <summary>
        /// Unlike the join, this count covers only rows that name a canteen. Three rows with one
        /// lacking a canteen return 2 here.
        /// </summary>
        public Result<int> LeaveGroupsRefeitorios()
        {
            if (IsBrowser) // Se a app for browser
            {
                string postoName = ClientName;
                string groupName = StartGroupNameRefeitorio + postoName;
                Groups.Remove(Context.ConnectionId, groupName);

                // ClientName is read again, which repeats the cookie, query and caller lookup.
                List<DOConfigPorteiroPostoLocal> listaConfig = DOConfigPorteiroPostoLocal.GetByMachineName(ClientName);

                if (listaConfig.Count > 0)
                {
                    int configsCount = 0;

                    foreach (DOConfigPorteiroPostoLocal config in listaConfig)
                    {
                        if (config.refRefeitorio.GetValueOrDefault() != 0)
                        {
                            string groupSendNameRefeitorio = StartGroupNameRefeitorio + config.refRefeitorio.ToString();
                            Groups.Remove(Context.ConnectionId, groupSendNameRefeitorio);

                            // The registry entry is removed once for each canteen row, with an
                            // entry built from the connection, type and posto only. When no row
                            // names a canteen, nothing is removed here, and the removal by
                            // connection ID in OnDisconnected still applies.
                            _browserConectionsPorteiroAndRefeitorio.Remove(new SignalRClientInfo
                            {
                                ConnectionID = Context.ConnectionId,
                                NotificacaoCartaoTipo = NotificacaoCartaoTipos.Refeitorio,
                                PostoName = ClientName
                            });

                            LogDebug(String.Format("LeaveGroupRefeitorios: Group: {0}", groupSendNameRefeitorio));

                            configsCount++;
                        }
                    }

                    return Result.NewOk<int>(configsCount);
                }
                else
                {
                    return Result.Error<int>(Strings.Posto_sem_refeitorios_para_visualizar);
                }
            }
            else
            {
                return Result.Error<int>("Tipo de cliente não suportado (não é browser).");
            }
        }
        #endregion
     

        #region JoinGroup To PontosAcesso
        public Result<string> GetPontoAcesso()
        {
            // Reads the caller posto's "RegistaAssiduidadePonto" parameter through a bound
            // @refPosto value.
            DOConfigParam valorConfigParam = App.DB2.Query<DOConfigParam>()
                                                     .Where("corConfigParam.Chave='RegistaAssiduidadePonto' AND corConfigParam.refPosto=@refPosto")
                                                     .Parameters(new { refPosto = DOPosto.GetByName(ClientName).PostoID })
                                                     .FirstOrDefault();
            // Valor is parsed as an access-point ID, and long.Parse throws on non-numeric text.
            // When no parameter row exists, the result is Ok with a null description.
            string valorConfigParamDescricao = (valorConfigParam != null ? DOAcessoPonto.GetDescricaoById((long.Parse(valorConfigParam.Valor))) : null);
            return Result.NewOk(valorConfigParamDescricao);
        }

        /// <summary>
        /// Joins one group per configured access location, named by prefix plus refLocal. Unlike
        /// the canteen join, no posto-name group is joined. The registry entry with type
        /// AcessoRejeitado is written once for each matching row, with the same values each time.
        /// </summary>
        public Result<int> JoinGroupsPontosAcesso()
        {
            if (IsBrowser) // Se a app for browser
            {
                

                List<DOConfigPorteiroPostoLocal> listaConfig = DOConfigPorteiroPostoLocal.GetByMachineName(ClientName);

                if (listaConfig.Count > 0)
                {
                    int configsCount = 0;

                    foreach (DOConfigPorteiroPostoLocal config in listaConfig)
                    {
                        // Rows without a location are skipped and not counted, so the result
                        // equals the number of groups joined.
                        if (config.refLocal.GetValueOrDefault() != 0)
                        {
                            string groupSendNamePontoAcesso = StartGroupNamePontoAcesso + config.refLocal.ToString();
                            Groups.Add(Context.ConnectionId, groupSendNamePontoAcesso);

                            _browserConectionsPorteiroAndRefeitorio.AddOrUpdate(new SignalRClientInfo
                            {
                                ConnectionID = Context.ConnectionId,
                                NotificacaoCartaoTipo = NotificacaoCartaoTipos.AcessoRejeitado,
                                PostoName = ClientName
                            });
                            LogDebug(String.Format("JoinGroupPontosAcesso: Group: {0}", groupSendNamePontoAcesso));

                            configsCount++;
                        }
                    }

                    return Result.NewOk(configsCount);
                }
                else
                {
                    return Result.Error<int>(Strings.PostoSemPontosDeAcessoAVisualizar);
                }

            }
            else
            {
                return Result.Error<int>(Strings.Tipo_de_cliente_nao_suportado);
            }
        }


        public Result<int> LeaveGroupsPontosAcesso()
        {
            if (IsBrowser) // Se a app for browser
            {
                
                // Mirrors the join. Each row with a location leaves its group and removes the
                // AcessoRejeitado registry entry, and the result counts those rows.
                List<DOConfigPorteiroPostoLocal> listaConfig = DOConfigPorteiroPostoLocal.GetByMachineName(ClientName);

                if (listaConfig.Count > 0)
                {
                    int configsCount = 0;

                    foreach (DOConfigPorteiroPostoLocal config in listaConfig)
                    {
                        if (config.refLocal.GetValueOrDefault() != 0)
                        {
                            string groupSendNamePontoAcesso = StartGroupNamePontoAcesso + config.refLocal.ToString();
                            Groups.Remove(Context.ConnectionId, groupSendNamePontoAcesso);

                            _browserConectionsPorteiroAndRefeitorio.Remove(new SignalRClientInfo
                            {
                                ConnectionID = Context.ConnectionId,
                                NotificacaoCartaoTipo = NotificacaoCartaoTipos.AcessoRejeitado,
                                PostoName = ClientName
                            });
                            LogDebug(String.Format("LeaveGroupsPontosAcesso: Group: {0}", groupSendNamePontoAcesso));

                            configsCount++;
                        }
                    }

                    return Result.NewOk(configsCount);
                }
                else
                {
                    return Result.Error<int>(Strings.PostoSemPontosDeAcessoAVisualizar);
                }

            }
            else
            {
                return Result.Error<int>(Strings.Tipo_de_cliente_nao_suportado);
            }
        }
        #endregion

        #region JoinGroup To SigeWeb
        /// <summary>
        /// Adiciona a um grupo de HardwareID para receber Reposta das operações sob cartões
        /// </summary>
        /// <param name="cardReaderId">Identificador do leitor de cartões</param>
        /// <returns></returns>
        public void JoinGroupLogin(string cardReaderId)
        {
            // The group name is built before the browser check, and non-browser callers return
            // with no effect. IdentifiedUser sends NewCardLogin to this prefix plus the hardware
            // ID, so the reader's hardware ID is what a browser passes here.
            string groupName = StartGroupNameSigeWebLogin + cardReaderId;

            if (IsBrowser)
            {
                Groups.Add(Context.ConnectionId, groupName);
                LogDebug(String.Format("JoinGroupLogin: Group: {0}", groupName));
            }
        }

        public void LeaveGroupLogin(string posto)
        {
            // Uses the same prefix as JoinGroupLogin, so the value passed must equal the
            // cardReaderId used at join.
            string groupName = StartGroupNameSigeWebLogin + posto;

            if (IsBrowser)
            {
                Groups.Remove(Context.ConnectionId, groupName);
                LogDebug(String.Format("LeaveGroupLogin: Group: {0}", groupName));
            }
        }

        /// <summary>
        /// Adiciona a um grupo de HardwareID para receber Reposta das operações sob cartões na aplicação Android
        /// </summary>
        /// <param name="id">Identifica da tentativa de login efetuada</param>
        /// <returns></returns>
        public void JoinGroupLoginApp(string id)
        {
            // Keys the group by a login-attempt ID instead of a reader. The same browser gate
            // applies, and the log line reads like JoinGroupLogin's.
            string groupName = StartGroupNameSigeWebLoginApp + id;

            if (IsBrowser)
            {
                Groups.Add(Context.ConnectionId, groupName);
                LogDebug(String.Format("JoinGroupLogin: Group: {0}", groupName));
            }
        }

        public void LeaveGroupLoginApp(string id)
        {
            // The ID must match the one passed to JoinGroupLoginApp. A non-browser caller is
            // ignored.
            string groupName = StartGroupNameSigeWebLoginApp + id;

            if (IsBrowser)
            {
                Groups.Remove(Context.ConnectionId, groupName);
                LogDebug(String.Format("LeaveGroupLogin: Group: {0}", groupName));
            }
        }
        #endregion
        #endregion


        #endregion






    }

}
