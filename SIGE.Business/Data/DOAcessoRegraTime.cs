/*
 * Maps a named time profile of tblAcessoRegraTime. It only holds data, and its key column is
 * AcessoRegraTimeID rather than ID.
 */
using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A time profile: all day or between two hours, on which weekdays, on holidays and in school holidays.</summary>
    [Table("tblAcessoRegraTime")]
    public class DOAcessoRegraTime : DataObject
    {
        [Key]
        public long AcessoRegraTimeID { get; set; }

        /// <summary>
        /// ID is not mapped; it reads and writes AcessoRegraTimeID, so shared code that uses ID
        /// works on the real key.
        /// </summary>
        [NotMapped]
        public override long ID
        {
            get { return AcessoRegraTimeID; }
            set { AcessoRegraTimeID = value; }
        }

        public string Nome { get; set; }
        public bool AllDay { get; set; }
        public TimeSpan? HoraInicio { get; set; }
        public TimeSpan? HoraFim { get; set; }
        public bool Feriados { get; set; }
        public bool Ferias { get; set; }
        public bool DowDom { get; set; }
        public bool DowSeg { get; set; }
        public bool DowTer { get; set; }
        public bool DowQua { get; set; }
        public bool DowQui { get; set; }
        public bool DowSex { get; set; }
        public bool DowSab { get; set; }
    }
}
