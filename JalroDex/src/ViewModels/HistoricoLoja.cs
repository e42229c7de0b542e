/*
 * Describes one purchase for a history listing: buyer, order number, delivery point, total, dates
 * and state, plus a readable state label computed from the stored state.
 */
using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Pages.ViewModels.Gestor;
using SIGE.Pages.ViewModels;
using SIGE.Business.ViewModels;

namespace JalroDex.ViewModels
{
    public class HistoricoLoja
    {
        public long ID { get; set; }
        public long? refDocumento { get; set; }
        public long? refEntidade { get; }
        public long? refUtilizador { get; set; }
        public string Utilizador { get; set; }
        public EstadoVendaPortal? Estado { get; set; }
        public string EstadoDescricao
        {
            get
            {
                // Only emprocessamento gets a hand-written label with spaces; every other state
                // falls back to the enum member name, and a null Estado gives an empty string
                // because ToString on an empty nullable returns "".
                if (Estado == EstadoVendaPortal.emprocessamento) return "Em processamento";
                return Estado.ToString();
            }
        }
        public DateTime? DataCompra { get; set; }
        public DateTime? DataEstado { get; set; }
        public long? NumeroPedido { get; set; }
        public string PontoEntrega { get; set; }
        public decimal? Total { get; set; }
    }
}
