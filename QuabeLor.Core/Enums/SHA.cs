namespace QuabeLor.Core.Enums
{
    /// <summary>The hash a password or PIN is stored with.</summary>
    public enum SHA
    {
        Sha1,
        Sha512,
        SHA1 = Sha1
    }
}
