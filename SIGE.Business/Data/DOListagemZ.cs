using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A Z report: the documents issued between two moments (a day's sales close).</summary>
    [Table("tblListagemZ")]
    public class DOListagemZ : DataObject
    {
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
    }
}
