// The users' portal carries the version of the portal it ships with (VersionInfo of SIGEPortal.dll): the start's
// migrations (VersaoSite), GetVersion and GetUpdateInfo tell that one.
[assembly: System.Reflection.AssemblyVersion(VersionInfo.Versao)]
[assembly: System.Reflection.AssemblyFileVersion(VersionInfo.Versao)]
