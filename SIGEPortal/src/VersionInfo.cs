// The portal's assembly carries this version (the build generates no version attributes), so the sign-in page, GetVersion
// and ServerInfo/GetUpdateInfo tell the same one.
[assembly: System.Reflection.AssemblyVersion(VersionInfo.Versao)]
[assembly: System.Reflection.AssemblyFileVersion(VersionInfo.Versao)]

public static class VersionInfo
{
    /// <summary>
    /// Kept as a constant so it can be read without loading assembly metadata.
    /// </summary>
    public const string Versao = "3.6.1.538";
}
