namespace SPClientPackageExplorer
{
    /// <summary>
    /// A package.json file as read with Newtonsoft.Json, which matches "name" and "version" to
    /// these properties.
    /// </summary>
    class PackageJson
    {
        public string Name { get; set; }
        public string Version { get; set; }
    }
}
