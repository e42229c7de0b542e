/*
 * Enumerates three account types, numbered explicitly from zero.
 */
using System.Web;

namespace ElteTec.Enums
{
    public enum ContabilidateTipoConta
    {
        Todos = 0,
        Normal = 1, 
        SIGA = 2 
    }
}
