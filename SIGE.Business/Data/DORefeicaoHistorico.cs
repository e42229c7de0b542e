using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A meal eaten (or its voucher sold, refDocumentoLinha): the booked meal, when and where.</summary>
    [Table("tblRefeicaoHistorico")]
    public class DORefeicaoHistorico : DataObject
    {
        public long refRefeicao { get; set; }
        public long? refDocumentoLinha { get; set; }
        public long? refRefeitorio { get; set; }
        public DateTime Data { get; set; }
        public int Quantidade { get; set; }

        public DORefeicao Refeicao
        {
            get { return App.DB2.FindByKey<DORefeicao>(refRefeicao); }
        }
    }
}
