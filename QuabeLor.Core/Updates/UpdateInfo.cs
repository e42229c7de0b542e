namespace QuabeLor.Core.Updates
{
    /// <summary>What the updater needs to know of an installed application.</summary>
    public class UpdateInfo
    {
        public string ApplicationID { get; set; }
        public string Folder { get; set; }
        public string UpdateFolder { get; set; }
        public string ApplicationName { get; set; }
        public string Version { get; set; }
    }
}
