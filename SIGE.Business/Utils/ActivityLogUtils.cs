/*
 * Writes one activity-log row for each read. The entity is named by T's short type name, and the
 * row is stamped with the server's local time.
 */
using System;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Business.Utils
{
    /// <summary>Logs who read which record (tblActivityLog).</summary>
    public static class ActivityLogUtils
    {
        public static void LogRead<T>(ActivityType tipo, string chave)
        {
            App.DB2.Insert(new DOActivityLog { Tipo = (int)tipo, Entidade = typeof(T).Name, Chave = chave, Operacao = "Read", Data = DateTime.Now });
        }
    }
}
