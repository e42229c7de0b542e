/*
 * Holds only mapped columns and has no queries. Each row of tblAcessoEscolar is one logged change,
 * tied to the user and the school year by refUtilizador and refAnoLetivo.
 */
using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A change of a pupil's exit permissions for a school year, as logged.</summary>
    [Table("tblAcessoEscolar")]
    public class DOAcessoEscolar : DataObject
    {
        public bool AcessoLivre { get; set; }
        public bool AcessoUltimoTempo { get; set; }
        public bool AcessoFuros { get; set; }
        public bool AcessoIntervalos { get; set; }
        public bool AcessoAlmoco { get; set; }
        /// <summary>
        /// Only Monday to Friday have a flag; there is none for weekend days.
        /// </summary>
        public bool AcessoSeg { get; set; }
        public bool AcessoTer { get; set; }
        public bool AcessoQua { get; set; }
        public bool AcessoQui { get; set; }
        public bool AcessoSex { get; set; }
        public long refUtilizador { get; set; }
        public long refAnoLetivo { get; set; }
        public DateTime Data { get; set; }
        public int Tipo { get; set; }
    }
}
