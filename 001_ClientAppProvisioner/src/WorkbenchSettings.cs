namespace ClientAppProvisioner
{
    /// <summary>
    /// The values MainForm keeps in WorkbenchSettings.json beside the exe.
    /// </summary>
    class WorkbenchSettings
    {
        public string SiteUrl { get; set; }
        public bool SpecifyCredentials { get; set; }
        public string LoginUser { get; set; }
        public string EncryptedPassword { get; set; }
        public string AppId { get; set; }
    }
}
