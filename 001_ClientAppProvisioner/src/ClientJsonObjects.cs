/*
 * Json.NET-serializable request bodies: an upload-and-deploy body nesting a manifest with preload
 * flags, and a field-creation body. Subclasses of the abstract base emit a "__metadata" object
 * carrying a type string they supply. Constructors allocate nested objects so callers can set
 * their properties without null checks.
 */
using Newtonsoft.Json;

namespace ClientAppProvisioner
{
    [JsonObject]
    class ClientJsonMetadata
    {
        public ClientJsonMetadata(string type)
        {
            Type = type;
        }

        [JsonProperty("type")]
        public string Type { get; private set; }
    }

    /// <summary>
    /// OptOut serializes every public member unless excluded, so the read-only Metadata property
    /// appears in each subclass's output.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    abstract class ClientJsonObjectBase
    {
        protected abstract string MetadataTypeName { get; }

        [JsonProperty(PropertyName = "__metadata")]
        public ClientJsonMetadata Metadata
        {
            get
            {
                // A fresh metadata object is built on each read, taking its type string from the
                // subclass's MetadataTypeName override.
                return new ClientJsonMetadata(MetadataTypeName);
            }
        }
    }

    [JsonObject]
    class PagePreloadCommandsJson
    {
        public bool ShouldPreloadWeb { get; set; }
        public bool ShouldPreloadUser { get; set; }
        public bool ShouldPreloadList { get; set; }
        public bool ShouldPreloadItem { get; set; }
    }

    [JsonObject]
    class UploadAndDeployManifestJson
    {
        public UploadAndDeployManifestJson()
        {
            PreloadCommands = new PagePreloadCommandsJson();
        }

        public string ApplicationId { get; set; }
        public string BootstrapModuleName { get; set; }
        public string LoaderConfig { get; set; }
        public PagePreloadCommandsJson PreloadCommands { get; private set; }
    }

    [JsonObject]
    class UploadAndDeployBodyJson
    {
        public UploadAndDeployBodyJson()
        {
            Manifest = new UploadAndDeployManifestJson();
        }

        [JsonProperty(PropertyName = "manifest")]
        public UploadAndDeployManifestJson Manifest { get; private set; }
    }

    [JsonObject]
    class CreateFieldBodyJson : ClientJsonObjectBase
    {
        public CreateFieldBodyJson(){}

        protected override string MetadataTypeName
        {
            get { return "SP.Field"; }
        }

        public int FieldTypeKind { get; set; }
        public string Title { get; set; }
        public string SchemaXml { get; set; }

        public static class FieldType
        {
            /// <summary>
            /// Constant meant for assignment to FieldTypeKind.
            /// </summary>
            public const int Text = 2;
        }
    }
}
