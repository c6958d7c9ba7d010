/*
 * Keeps a list of root folders and a tracked package set and stores them as one indented JSON
 * object with Version, RootFolders and TrackedPackageSet properties. Saving always stamps the
 * latest version. Loading clears the object, reads whatever version the file holds, hands the
 * package section to the set's own reader, and also ends at the latest version. Filename must be
 * set before either call.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace SPClientPackageExplorer
{
    class DataFile
    {
        public string Filename;

        public DataFileVersion Version { get; set; }

        public List<string> RootFolders = new List<string>();

        public readonly TrackedPackageSet TrackedPackageSet = new TrackedPackageSet();

        public DataFile()
        {
        }

        public void Clear()
        {
            this.Version = DataFileVersion.LATEST;
            this.RootFolders.Clear();
            this.TrackedPackageSet.Clear();
        }

        public void SaveToFile()
        {
            // Files are always written in the latest layout, whatever version was loaded.
            this.Version = DataFileVersion.LATEST;

            using (StringWriter stringWriter = new StringWriter())
            {
                using (JsonWriter writer = new JsonTextWriter(stringWriter))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartObject();

                    writer.WritePropertyName("Version");
                    writer.WriteValue((int)this.Version);

                    writer.WritePropertyName("RootFolders");
                    writer.WriteStartArray();
                    foreach (string path in RootFolders)
                        writer.WriteValue(path);
                    writer.WriteEndArray();

                    writer.WritePropertyName("TrackedPackageSet");
                    this.TrackedPackageSet.WriteJson(writer);

                    writer.WriteEndObject();
                }

                // The JSON is built in memory first, so the file is written in one call only after
                // serialization succeeds.
                stringWriter.Flush();
                File.WriteAllText(this.Filename, stringWriter.ToString());
            }
        }

        public void LoadFromFile()
        {
            this.Clear();

            try
            {
                dynamic root = JsonConvert.DeserializeObject(File.ReadAllText(Filename));

                // Files without a Version property are read as V1000. The version is set before
                // ReadJson, which is given this object.
                if (root["Version"] != null)
                    this.Version = (DataFileVersion)root.Version;
                else
                    this.Version = DataFileVersion.V1000;

                foreach (var path in root.RootFolders)
                    this.RootFolders.Add((string)path);

                this.TrackedPackageSet.ReadJson(root.TrackedPackageSet, this);

                this.Version = DataFileVersion.LATEST;
            }
            catch
            {
                // On any failure the partly loaded data is cleared, and the exception still
                // reaches the caller.
                this.Clear();
                throw;
            }
        }
    }
}
