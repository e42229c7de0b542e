using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A session of a workstation's money readers: the user whose account the money tops up (0: a direct sale),
    /// and the top-up document it ended in.</summary>
    [Table("tblMoneySession")]
    public class DOMoneySession : DataObject
    {
        public long refUtilizador { get; set; }
        public DateTime Data { get; set; }
        public long? CarregamentoDocumentoID { get; set; }

        public DOMoneySession()
        {
            Data = DateTime.Now;
        }

        /// <summary>The session's user (Value1) and the money put in not yet loaded (Value2: the top-up's event takes it out); null when there is no such session.</summary>
        public static Pair<long?, decimal> GetValorACarregar(long sessionID)
        {
            return App.DB2.Query<DOMoneySession>().Where("tblMoneySession.ID = @Session").Parameters(new { Session = sessionID })
                .Columns("tblMoneySession.refUtilizador as Value1", "(" + ValorInseridoSql + ") as Value2").FirstOrDefault<Pair<long?, decimal>>();
        }

        /// <summary>The money put in during the session.</summary>
        public static decimal GetValorVendaDireta(long sessionID)
        {
            return App.DB2.Query<DOMoneySession>().Where("tblMoneySession.ID = @Session").Parameters(new { Session = sessionID })
                .Columns("(" + ValorInseridoSql + ")").Scalar<decimal>();
        }

        const string ValorInseridoSql = "select coalesce(sum(e.Valor), 0) from tblMoneySessionEvent e " +
                                        "where e.refMoneySession = tblMoneySession.ID and e.deleted = false";
    }
}
