using System.Collections.Generic;

namespace SIGEPortal.Hubs
{
    // Stands in for the one member of the SignalR hub (src/SIGEPortal/Hubs, src/SignalRRefeitorioClients.cs) that the
    // rest of the portal calls, while the hub is out of the build (a later issue brings it in; this file goes then).
    // With no hub there are no connected clients, so the list is empty.
    public partial class HardwareHub
    {
        public static List<object> GetSignalRClientsConnectedHardwareInterface()
        {
            return new List<object>();
        }
    }
}
