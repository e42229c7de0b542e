// Stand-in for the device layer of HardwareInterface (card readers, coin and note acceptors, ticket and card printers, the
// cash drawer): devices are not part of this build, so Start and Stop only log, no device is opened, and what the hub
// sends to the printers and the drawer, and its orders to restart or shut down the workstation or close an application (the
// machine's work), is written to the log instead.
using System.Collections.Generic;
using System.Linq;
using NLog;
using QuabeLor.Core.Impressao.Grafic;

namespace HardwareInterface
{
    public class HardwareInterfaceComponent
    {
        private static Logger Log = LogManager.GetCurrentClassLogger();

        public void Start()
        {
            Log.Info("HardwareInterfaceComponent: iniciado (sem dispositivos)");
        }

        public void Stop()
        {
            Log.Info("HardwareInterfaceComponent: parado");
        }

        /// <summary>What the printer would print.</summary>
        public static void Imprime(string impressora, int copias, string texto)
        {
            Log.Info("Impressora {0} ({1} cópia(s)):\n{2}", impressora, copias, texto);
        }

        public static void ImprimeGrafico(string impressora, int copias, List<ItemDraw> linhas)
        {
            Imprime(impressora, copias, string.Join("\n", linhas.Select(l => l.Texto)));
        }

        public static void ImprimeCartoes(string impressora, string relatorio, int[] pedidos)
        {
            Log.Info("Impressora {0}: cartões {1} dos pedidos {2}", impressora, relatorio, string.Join(", ", pedidos));
        }

        public static void AbreGaveta(string impressora)
        {
            Log.Info("Impressora {0}: gaveta aberta", impressora);
        }

        /// <summary>What the workstation would do: restart, shut down, close the application.</summary>
        public static void ReiniciaPosto()
        {
            Log.Info("Posto: reiniciar");
        }

        public static void DesligaPosto()
        {
            Log.Info("Posto: desligar");
        }

        public static void FechaAplicacao(string aplicacao)
        {
            Log.Info("Aplicação {0}: fechar", aplicacao);
        }
    }
}
