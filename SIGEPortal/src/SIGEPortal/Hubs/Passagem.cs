/*
 * Rejects a serial seen again at the same terminal within TempoDuplaPassagem seconds: Check keeps
 * per-terminal lists of accepted passes under one lock and prunes expired entries on every call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Web;
using Microsoft.AspNet.SignalR;
using SIGE.Business.Apps;

namespace SIGEPortal.Hubs
{
    public class ListaDuplaPassagem : ConcurrentDictionary<long, List<SIGEPortal.Hubs.Passagem>>
    {
        private readonly object _sync = new object();

        public Boolean Check(Int64 terminalID, String serial)
        {
            lock (_sync)
            {
                DateTime dNow = DateTime.Now;
                bool allow;
                List<Passagem> list;
                Passagem pass;

                // The first call for a terminal always allows, since its list starts empty.
                if (!this.TryGetValue(terminalID, out list))
                {
                    list = new List<Passagem>();
                    this.TryAdd(terminalID, list);

                    allow = true;
                }
                else
                {
                    pass = list.Find(p => p.Serial == serial);
                    // With a window of 10, a pass 12 seconds ago is allowed and one 8 seconds ago
                    // is rejected.
                    allow = (pass == null) || ((dNow - pass.DateTime).TotalSeconds > App.Parametros.Acessos.TempoDuplaPassagem);
                }

                
                // Pruning runs across every terminal's list, not only this terminal's list.
                foreach (List<Passagem> l in this.Values)
                {
                    l.RemoveAll(p => (dNow - p.DateTime).TotalSeconds > App.Parametros.Acessos.TempoDuplaPassagem);
                }


                // A rejected attempt is not recorded, so retries do not extend the window.
                if (allow)
                {
                    list.Add(new Passagem() { DateTime = dNow, Serial = serial });
                }

                return allow;
            }
        }
    }

    public class Passagem
    {
        public String Serial { get; set; }
        public DateTime DateTime { get; set; }
    }
}
