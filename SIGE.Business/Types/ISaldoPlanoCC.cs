using System;

namespace SIGE.Business.Types
{
    /// <summary>A movement of a ledger account whose balance after it (Saldo) can be filled in.</summary>
    public interface ISaldoPlanoCC
    {
        DateTime Data { get; }
        decimal Saldo { get; set; }
    }
}
