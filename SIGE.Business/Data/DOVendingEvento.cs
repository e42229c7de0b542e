using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An event of a vending machine (started, sale cancelled, session ended, error).</summary>
    [Table("tblVendingEvento")]
    public class DOVendingEvento : DataObject
    {
        public long refVending { get; set; }
        public DateTime Data { get; set; }
        public string Descricao { get; set; }

        public static void Log(long vendingID, string descricao)
        {
            App.DB2.Insert(new DOVendingEvento { refVending = vendingID, Data = App.DB2.Now, Descricao = descricao });
        }
    }
}
