/*
 * The hub serves biometric terminal clients. It returns their configuration, records their online
 * state, and hands out user records (card, PIN, validity dates, fingerprint and face templates) to
 * load. RetrieveSupremaConfig primes the per-terminal event cache in SupremaLogEventos for V1
 * terminals, and SupremaAcessos reads it to skip events it has already stored. Pending work flows
 * in two steps: SupremaAcoesPendentes names the terminals with untransferred rows,
 * SupremaUtilizadores turns those rows into UserBlobs carrying the row ID, and
 * SupremaUtilizadoresResult uses that ID to mark each row transferred or cancelled. SupremaAcessos
 * stores each terminal event as a BioLogAcesso row, adds a user access record when the user is
 * resolved, and advances the terminal's last-event markers.
 */
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Hardware.Suprema;
using Microsoft.AspNet.SignalR;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Pages.Filters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
namespace SIGEPortal.Hubs
{
    [AppDataFilter()]
    public partial class HardwareHub : Hub
    {
        public const string StartGroupHardwareHub = "HardwareHub-";
        public const string StartGroupNameRefeitorio = "Refeitorio-";
        public const string StartGroupNamePontoAcesso = "PontoAcesso-";
        public const string StartGroupNameSigeWebLogin = "SigeWebGroupNameLogin-";
        public const string StartGroupNameSigeWebCardSerial = "SigeWebGroupNameCardSerial-";
        public const string StartGroupNameViewChamadaAcompanhada = "SigeWebGroupNameChamadaAcompanhada-";
        public const string StartGroupNameUpdateNotifications = "UpdateNotifications-";
        public const string StartGroupNameSigeWebLoginApp = "SigeWebGroupNameLoginApp-";

        /// <summary>
        /// Loads the terminals of the workstation with that name. For each V1 terminal, it fills
        /// the event cache from eight hours before the terminal's last event time, so
        /// SupremaAcessos can recognise events in that window that were already stored.
        /// </summary>
        public List<SupremaModel> RetrieveSupremaConfig(string nomePosto)
        {
            var result = DOBioTerminal.GetByPosto(DOPosto.GetByName(nomePosto));
            foreach(var t in result.FindAll(o => o.IsV1()))
            {
                // Example: a LastEventTime of 14:00 caches events from 06:00 onward.
                CacheEventByTerminal(t.ID, t.LastEventTime.AddHours(-8));
            }


            return result;
        }

        /// <summary>
        /// When online, both last-event time fields get the same value together with the log ID,
        /// and a completed transfer also sets CountOnlineTransferDone to 1 and clears LastState.
        /// When offline, only IsOnline changes and the event markers are left as they were. The
        /// method returns true on every path.
        /// </summary>
        public bool SupremaAtualizaEstado(long terminalID, bool online, DateTime data, long lastEventLogID, bool Transferido)
        {
            if (online)
            {
                App.DB2.UpdateProperties<DOBioActualizarUPD>(new { LastEventTime = data, LastEventLocalTime = data, LastEventLogID = lastEventLogID }, string.Format("refTerminalID = {0}", terminalID));
                if (Transferido)
                    App.DB2.UpdateProperties<DOBioTerminalInfo2>(new { IsOnline = true, CountOnlineTransferDone = 1, LastState = "" }, string.Format("refTerminal = {0}", terminalID));
                else
                    App.DB2.UpdateProperties<DOBioTerminalInfo2>(new { IsOnline = true }, string.Format("refTerminal = {0}", terminalID));
            }
            else
            {
                App.DB2.UpdateProperties<DOBioTerminalInfo2>(new { IsOnline = false }, string.Format("refTerminal = {0}", terminalID));
            }
            return true;
        }

        public Task<List<UserBlob>> SupremaUtilizadoresTodos(long terminalID)
        {
            var result = new List<UserBlob>();
            var utilizadores = DOAnoLectivo.GetUtilizadoresAnoLetivoActivo();
            foreach (var u in utilizadores)
            {
                // Passes 0 as the transfer ID, unlike SupremaUtilizadores, which passes the ID of
                // the pending DOBioTerminalTransfer row.
                result.Add(LoadUserBlob(u, 0));
            }
            return Task.FromResult(result);
        }

        public List<long> SupremaAcoesPendentes()
        {
            // Groups the rows with Transferido = 0 by terminal, so each terminal with pending work
            // appears once.
            return App.DB2.Query<DOBioTerminalTransfer>().Where("BioTerminalTransfer.Transferido = @Transferido").Parameters(new { Transferido = 0 }).Columns("refTerminal").GroupBy("refTerminal").ToValueList<long>("refTerminal", true).Select(o => o.Value).ToList();
        }

        /// <summary>
        /// Only users of the active school year with a nonzero fingerprint count are included, and
        /// a null count counts as zero. If an exception occurs, it is logged and the users
        /// collected before it are still returned.
        /// </summary>
        public List<UserFingerprint> SupremaFingerprints(long terminalID)
        {
            var result = new List<UserFingerprint>();
            try
            {
                var utilizadores = DOAnoLectivo.GetUtilizadoresAnoLetivoActivo();
                foreach (var u in utilizadores)
                {
                    if (!u.FingerPrintNumber.GetValueOrDefault(0).Equals(0))
                    {
                        result.Add(LoadUserFingerprint(u));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }


            return result;
        }

        /// <summary>
        /// FingerPrint is read as consecutive 768-byte templates. For example, a count of 2 takes
        /// bytes 0–767 and 768–1535. If the array is too short, Array.Copy throws, the error is
        /// logged at debug level, and the templates copied before it are kept. A null count skips
        /// the loop.
        /// </summary>
        private UserFingerprint LoadUserFingerprint(DOUtilizador utilizador)
        {
            var result = new UserFingerprint();
            result.utilizadorID = utilizador.ID;
            try
            {
                result.fingerprints = new List<byte[]>();
                for (byte i = 0; i < utilizador.FingerPrintNumber; i++)
                {
                    var fingerprint = new byte[768];
                    Array.Copy(utilizador.FingerPrint, i * 768, fingerprint, 0, 768);
                    result.fingerprints.Add(fingerprint);
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex);
            }
            return result;
        }

        /// <summary>
        /// Each pending transfer row for the terminal becomes a blob carrying the row's ID, so the
        /// terminal's answer can be matched back in SupremaUtilizadoresResult. If the row's user no
        /// longer exists, the row is marked cancelled with a reason and no blob is produced.
        /// </summary>
        public List<UserBlob> SupremaUtilizadores(long terminalID)
        {
            var result = new List<UserBlob>();

            try
            {
                var utilizadores = DOBioTerminalTransfer.UtilizadoresNaoTransferido(terminalID, 100);
                foreach (var u in utilizadores)
                {
                    var utilizador = DOUtilizador.GetById(u.refutilizador.GetValueOrDefault(0));
                    if (utilizador == null)
                    {
                        u.SetTransferenciaAnulada(DOBioUtilizadorTerminalInfo.GetByTerminalUtilizador(u.refTerminal.Value, u.refutilizador.Value).FirstOrDefault(), "utilizador não encontrado");
                        continue;
                    }
                    result.Add(LoadUserBlob(utilizador, u.ID));
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Builds the record a terminal stores for one user. The name is left out when the
        /// biometrics parameter hides names.
        /// </summary>
        private UserBlob LoadUserBlob(DOUtilizador utilizador, long bioTerminalTransferID)
        {
            var result = new UserBlob();
            result.bioTerminalTransferID = bioTerminalTransferID;
            result.utilizadorID = utilizador.ID;
            result.userID = utilizador.ID.ToString();
            if (!App.Parametros.Biometria.BiometriaOcultarNome)
                result.name = utilizador.Nome;
            result.pin = utilizador.CustomUtilizador.PassBio;
            // Missing start or end dates become 1970 and are then raised to 2000-01-01. When
            // UsaBioData is not true, the end date is replaced by 2030-01-01 whatever was stored.
            // Example: a null DataFBio with UsaBioData true gives an end date of 2000-01-01.
            result.startTime = utilizador.CustomUtilizador.DataIBio.GetValueOrDefault(new DateTime(1970, 1, 1));
            if (result.startTime < new DateTime(2000, 1, 1))
                result.startTime = new DateTime(2000, 1, 1);
            result.endTime = utilizador.CustomUtilizador.DataFBio.GetValueOrDefault(new DateTime(1970, 1, 1));
            if (result.endTime < new DateTime(2000, 1, 1))
                result.endTime = new DateTime(2000, 1, 1);
            if (!utilizador.CustomUtilizador.UsaBioData.GetValueOrDefault())
                result.endTime = new DateTime(2030, 1, 1);

            result.TipoBio = BiometriaModoTipos.Normal;

            DOCartao cartao = utilizador.CartaoAtivo;
            if(utilizador != null && cartao != null && !string.IsNullOrEmpty(cartao.Serial))
            {
                // Only the active card is sent, so this list always holds exactly that one card.
                List<DOCartao> cartoes = new List<DOCartao>()
                {
                    utilizador.CartaoAtivo
                };
                if (cartoes.Count > 0)
                {
                    result.cards = new List<string>();
                    for (int i = 0; i < cartoes.Count; i++)
                    {
                        // With the 125 reader parameter the serial is sent unchanged; otherwise
                        // its two-character pairs are reversed. A serial that SerialReverse cannot
                        // reverse comes back empty and is not added.
                        string serial = App.Parametros.Biometria.BiometriaLeitor125 ? cartoes[i].Serial : SerialReverse(cartoes[i].Serial);
                        if (!string.IsNullOrEmpty(serial))
                            result.cards.Add(serial);
                    }
                }
            }


            // Both checksums start at zero and are overwritten only after every template has been
            // copied. If anything fails, the template list is emptied, so a blob never carries a
            // partial set of templates.
            result.fingerChecksum = new ushort[2];
            result.fingerChecksum[0] = 0;
            result.fingerChecksum[1] = 0;
            if (utilizador.FingerPrintNumber > 0)
            {
                try
                {
                    result.fingerprints = new List<Fingerprint>();
                    for (byte i = 0; i < utilizador.FingerPrintNumber; i++)
                    {
                        var fingerprint = new byte[768];
                        Array.Copy(utilizador.FingerPrint, i * 768, fingerprint, 0, 768);
                        Fingerprint fp = new Fingerprint();
                        fp.data = fingerprint;
                        result.fingerprints.Add(fp);
                    }
                    result.fingerChecksum[0] = (ushort)utilizador.Checksum1.Value;
                    result.fingerChecksum[1] = (ushort)utilizador.Checksum2.Value;
                }
                catch (Exception ex)
                {
                    Log.Debug(ex);
                    result.fingerprints = new List<Fingerprint>();
                }
            }


            // Each face's image and template are turned into bytes through
            // ConverteImagemParaByteArray.
            var faces = DOBioUtilizadorFace.GetByUtilizador(utilizador.ID);
            if (faces.Count > 0)
            {
                result.faces = new List<Face>();
                foreach(var face in faces)
                {
                    Face supremaFace = new Face();
                    supremaFace.faceIndex = Convert.ToByte(face.FaceIndex);
                    supremaFace.numOfTemplate = Convert.ToByte(face.FaceNumOfTemplates);
                    supremaFace.flag = Convert.ToByte(face.FaceFlag);
                    supremaFace.imageLen = (ushort)face.FaceImageLen.Value;
                    supremaFace.imageData = ConverteImagemParaByteArray(face.FaceImageData);
                    supremaFace.templateData = ConverteImagemParaByteArray(face.FaceTemplateData);
                    result.faces.Add(supremaFace);
                }
            }

            result.accessGroupMask = 0xffffffff;

            return result;
        }

        /// <summary>
        /// Reverses the order of two-character pairs, for example "A1B2C3" becomes "C3B2A1". An odd
        /// length makes the last Substring throw, and a null serial throws as well. Both cases are
        /// caught and return an empty string.
        /// </summary>
        private static string SerialReverse(string serial)
        {
            try
            {
                string inverse = "";
                for (int i = 0; i < serial.Length; i = i + 2)
                {
                    inverse = serial.Substring(i, 2) + inverse;
                }
                return inverse;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Applies the same pair reversal and then parses the result as hexadecimal. For example,
        /// "0A0B" becomes "0B0A", which is 2826. Any failure, including an odd length, a non-hex
        /// character, an empty string or a value beyond 64 bits, returns 0.
        /// </summary>
        private static ulong SerialToLong(string serial)
        {
            try
            {
                string inverse = "";
                for (int i = 0; i < serial.Length; i = i + 2)
                {
                    inverse = serial.Substring(i, 2) + inverse;
                }
                return ulong.Parse(inverse, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Writes the image in its own stored format into a memory stream and returns the stream's
        /// bytes.
        /// </summary>
        private byte[] ConverteImagemParaByteArray(System.Drawing.Image img)
        {
            using (var ms = new MemoryStream())
            {
                img.Save(ms, img.RawFormat);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Each result is matched to its transfer row by key, and results whose row is gone are
        /// skipped. The user's terminal info (the first match, or null) is passed to the success or
        /// cancellation call, and failures keep the terminal's message. The method always returns
        /// true.
        /// </summary>
        public bool SupremaUtilizadoresResult(long terminalID, List<TerminalTransferResult> lista)
        {
            foreach (var l in lista)
            {
                var terminalTransfer = App.DB2.FindByKey<DOBioTerminalTransfer>(l.TerminalTransferID, true);
                if (terminalTransfer == null)
                    continue;
                if (l.Ok)
                    terminalTransfer.SetTransferido(DOBioUtilizadorTerminalInfo.GetByTerminalUtilizador(terminalID, l.UtilizadorID).FirstOrDefault());
                else
                    terminalTransfer.SetTransferenciaAnulada(DOBioUtilizadorTerminalInfo.GetByTerminalUtilizador(terminalID, l.UtilizadorID).FirstOrDefault(), l.Info);
            }
            return true;
        }

        public bool SupremaAcessos(long terminalID, long pontoAcessoID, List<Event> eventos)
        {
        
            DOBioTerminal terminal = DOBioTerminal.GetById(terminalID);
            DOAcessoPonto pontoAcesso = DOAcessoPonto.GetById(pontoAcessoID);
            // The TNA codes are loaded once for all events, because ObterTipoAcesso reads them for
            // each event.
            List<DOBioCodigoTna> tnas = App.DB2.Query<DOBioCodigoTna>().ToList();
            // A time of 1970 means no event has been processed yet, so the marker update at the
            // end is skipped. The cache's lower bound starts at now and drops to the earliest
            // cached time.
            long terminalEventsLastId = 0;
            DateTime terminalEventsLastTime = new DateTime(1970, 1, 1);
            DateTime dataMinimaNaCache = DateTime.Now;

            bool isV1 = SupremaModel.IsV1(terminal.Tipo);
            if(isV1)
            {
                if(SupremaLogEventos.ContainsKey(terminal.ID))
                {
                    var props = SupremaLogEventos[terminal.ID];
                    var currentItens = props.ToList();
                    if (currentItens.Count > 0)
                        dataMinimaNaCache = SupremaLogEventos[terminal.ID].Min(o => o.Value);
                }
            }

            foreach (var e in eventos)
            {
                if(isV1)
                {
                    // An event older than anything cached triggers a reload starting one hour
                    // before it. Example: with the cache starting at 08:00, an event at 07:30
                    // reloads from 06:30, and the returned date becomes the new lower bound.
                    if (dataMinimaNaCache > e.Time)
                    {
                        dataMinimaNaCache = CacheEventByTerminal(terminal.ID, e.Time.AddMinutes(-60));
                    }

                    if(SupremaLogEventos[terminal.ID].ContainsKey(e.GetKey()))
                    {
                        continue;
                    }
                }

                DOUtilizador utilizador = null;
                long utilizadorID = 0;
                if (!string.IsNullOrEmpty(e.UserID))
                {
                    var v = long.Parse(e.UserID);
                    if (v > 0)
                    {   
                        // A terminal set to Cartao or Processo decides how the identifier is read.
                        // Otherwise the school parameters decide: if both options are set, the
                        // call returns false and leaves the remaining events unprocessed, with
                        // earlier events already stored; if only one is set, that one is used; if
                        // neither is set, the identifier is the user number.
                        BioSincronizacaoTipos sincToUse = BioSincronizacaoTipos.NrUtilizador;

                        if (terminal.TipoSincronizacao == (int)BioSincronizacaoTipos.Cartao)
                        {
                            sincToUse = BioSincronizacaoTipos.Cartao;
                        }
                        else
                        {
                            if (terminal.TipoSincronizacao == (int)BioSincronizacaoTipos.Processo)
                            {
                                sincToUse = BioSincronizacaoTipos.Processo;
                            }
                            else
                            {
                                //Parametrizacao da escola lida como default 
                                if (App.Parametros.Biometria.BiometriaUsaVariosCartoes && App.Parametros.Biometria.BiometriaUsaProcesso)
                                {
                                    Log.Warn("Falha na configuração do identificador na biometria: Parametro > Biometria");
                                    return false;
                                }

                                if (App.Parametros.Biometria.BiometriaUsaVariosCartoes)
                                {
                                    sincToUse = BioSincronizacaoTipos.Cartao;
                                }

                                if (App.Parametros.Biometria.BiometriaUsaProcesso)
                                {
                                    sincToUse = BioSincronizacaoTipos.Processo;
                                }
                            }
                        }


                        if (sincToUse == BioSincronizacaoTipos.Cartao)
                        {
                            var cartao = DOCartao.GetByCardNumber(v);
                            if (cartao != null && cartao.Utilizador != null)
                                utilizador = cartao.Utilizador;
                        }
                        else if (sincToUse == BioSincronizacaoTipos.Processo)
                        {
                            utilizador = DOUtilizador.GetByProcesso(v);
                        }
                        else
                            utilizador = DOUtilizador.GetById(v);
                        // When no user is found, the log row keeps the identifier negated. For
                        // example, a process number 1234 that matches no user is stored as -1234,
                        // and an event without any identifier is stored as 0.
                        if (utilizador != null)
                            utilizadorID = utilizador.ID;
                        else
                            utilizadorID = -v;
                    }
                }
                DOBioLogAcesso dobioEvento = new DOBioLogAcesso()
                {
                    refUtilizadorID = utilizadorID,
                    TnaEvento = e.TnaKey.HasValue ? (int?)e.TnaKey.Value : null,
                    Data = e.Time,
                    Evento = (int)e.Code,
                    refTerminal = terminal.ID,
                    SupremaLogID = e.ID,
                    IsImagem = e.Image,
                    TipoTerminal = (int)terminal.Tipo
                };
                // If the log row fails to insert, the event is skipped entirely: it is not cached
                // and the last-event markers do not move.
                var evento = App.DB2.Insert(dobioEvento);
                if (!evento.Ok)
                {
                    Log.Warn("Erro ao registar evento na BioLogAcesso: " + evento.Message);
                    continue;
                }
                // Events without a resolved user keep only their log row. Because of this
                // continue, they are also not cached and do not advance the markers.
                if (utilizador == null) // Utilizador desactivado, utilizador enviado com processo t no inicio
                    continue;
                // The event's own direction is passed first and the terminal's configured
                // direction second, so ObterTipoAcesso decides which one wins.
                var inOut = ObterTipoAcesso(tnas, e.TnaKey, e.InOut, terminal.Sentido.GetValueOrDefault(), pontoAcesso.refAcessoLocal.GetValueOrDefault(), utilizador.ID, e.Time);
                DOUtilizadorAcesso acesso = new DOUtilizadorAcesso()
                {
                    Data = e.Time,
                    Hora = e.Time,
                    Manual = false,
                    refUtilizador = utilizador == null ? (long?)null : utilizador.ID,
                    Motivo = "",
                    InOut = inOut,
                    refPontoAcesso = pontoAcesso.ID,
                    refLocal = pontoAcesso.refAcessoLocal,
                    TipoAcesso = e.AccessAllowed.Value ? AccessValidation.Nenhuma : AccessValidation.Desconhecido,
                    Obs = ""
                };
                // The result of this insert is not checked, so the event is cached and the markers
                // advance either way.
                var ev = App.DB2.Insert(acesso);


                if (isV1)
                {
                    //Adiciona Log á cache
                    SupremaLogEventos[terminal.ID][e.GetKey()] = e.Time;
                }
               
                // A time-clock record is written only for an allowed access, when a usage key
                // exists for that licence, and when the access point counts as a time clock for
                // this user.
                if (e.AccessAllowed.Value && DOLicenca.GetChaveUtilizacao(AppIDs.MinhaEscola) != null)
                {
                    if (pontoAcesso.IsRelogioPonto(utilizador.ID))
                        DORelogioRegisto.AddRelogioRegisto(utilizador == null ? (long?)null : utilizador.ID, pontoAcesso.ID, false, "", e.Time, inOut.GetValueOrDefault());
                }

                terminalEventsLastId = e.ID;
                terminalEventsLastTime = e.Time;
            }
            // The markers hold the last event in list order, which is not necessarily the latest
            // time.
            if(terminalEventsLastTime > new DateTime(1970, 1, 1))
                App.DB2.UpdateProperties<DOBioActualizarUPD>(new { LastEventTime = terminalEventsLastTime, LastEventLogID = terminalEventsLastId }, string.Format("refTerminalID = {0}", terminalID));
            return true;
        }

        /// <summary>
        /// Checks run in this priority order. The event's own Entrada or Fora wins. Next, for
        /// NadaOuUltimo, the matching TNA code's type is used. Then the terminal's forced Entrada
        /// or Fora applies, and a forced Ultimo uses the user's previous access at that place
        /// before the given time. If none of these applies, the event's direction is returned
        /// unchanged. Example: NadaOuUltimo with no matching code and a forced Ultimo gives the
        /// previous access type.
        /// </summary>
        private AcessoTipos? ObterTipoAcesso(List<DOBioCodigoTna> tnaEventos, int? tna, AcessoTipos sentido, AcessoTipos forcaSentido, long localID, long utilizadorID, DateTime data)
        {
            if (sentido == AcessoTipos.Entrada || sentido == AcessoTipos.Fora)
                return sentido;//Resultado final

            if (sentido == AcessoTipos.NadaOuUltimo)
            {
                if (tnaEventos.Count > 0)
                {
                    DOBioCodigoTna tnaEvento = tnaEventos.Find(o => o.Codigo == tna);
                    if (tnaEvento != null)
                        return tnaEvento.TipoAcesso;//Resultado final
                }
            }

            if (forcaSentido == AcessoTipos.Entrada || forcaSentido == AcessoTipos.Fora)
                return forcaSentido;//Resultado final

            if (forcaSentido == AcessoTipos.Ultimo)
                return DOAcessoLocalUtilizador.GetAcessoTipoAnteriorA(localID, utilizadorID, data);//Resultado final

            return sentido;
        }
    }
}
