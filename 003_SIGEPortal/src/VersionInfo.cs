public static class VersionInfo
{
    /// <summary>
    /// Kept as a constant so it can be read without loading assembly metadata.
    /// </summary>
    public const string Versao = "3.6.1.538";
}
