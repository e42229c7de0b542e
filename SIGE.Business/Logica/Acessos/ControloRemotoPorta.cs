using System;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using SIGE.Business.SignalR;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>Opens a door from afar: the hub tells the access point's controller (through its workstation's group) to open.</summary>
    public class ControloRemotoPorta
    {
        public Result AbrirPorta(long pontoAcessoID, AcessoTipos sentido)
        {
            try
            {
                return HardwareHubInvoker.Instance.OpenDoor(pontoAcessoID, sentido);
            }
            catch (Exception e)
            {
                return Result.Error("Não foi possível abrir a porta: " + e.Message);
            }
        }
    }
}
