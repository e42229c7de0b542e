namespace QuabeLor.Core.Hardware.MoneyReaders
{
    /// <summary>What a money reader took in: a coin (any other value, a note).</summary>
    public enum MoneyTypes
    {
        Coin = 0
    }
}
