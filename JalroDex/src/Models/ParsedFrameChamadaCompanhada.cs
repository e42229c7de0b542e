/*
 * Plain set of fields filled from one parsed frame: post, call, result code, timestamp, user,
 * AcessoTipos value, access point, card and a Manual flag.
 */
using System;
using QuabeLor.Core.Enums;

namespace JalroDex.Models
{
    public class ParsedFrameChamadaCompanhada
    {
        public Int64 PostoID { get; set; }

        public long ChamadaID { get; set; }

        public int Result { get; set; }

        public DateTime Data { get; set; }

        public Int64 UtilizadorID { get; set; }

        public AcessoTipos Tipo { get; set; }

        public Int64 AcessoPontoID { get; set; }

        public Int64 CartaoID { get; set; }

        public bool Manual { get; set; }
    }
}
