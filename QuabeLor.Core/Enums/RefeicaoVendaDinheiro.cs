namespace QuabeLor.Core.Enums
{
    /// <summary>Whether and how the canteen sells meals for money (the setting RefeicaoVendaDinheiro).</summary>
    public enum RefeicaoVendaDinheiro
    {
        No = 0,
        Faturacao = 1,
        ToPatio = 2
    }
}
