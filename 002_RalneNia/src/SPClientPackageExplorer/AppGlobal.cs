using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Newtonsoft.Json;

namespace SPClientPackageExplorer
{
    /// <summary>
    /// Enum representing the state of the Data File's loaded version.
    /// They are essentially a wrapper around the Semantic Versioning of this App and are used to control execution flow based on Data File capabilities.
    /// </summary>
    public enum DataFileVersion
    {
        /// <summary>
        /// Each value is stored in the data file and compared with "&gt;" when reading, so new
        /// versions need larger numbers and LATEST must move to the newest one.
        /// </summary>
        V1000 = 1000,
        V1001 = 1001,
        V1002 = 1002,
        V1003 = 1003,
        LATEST = V1003
    };

    /// <summary>
    /// Enum representing the state of the Tracked Package's API Contract.
    /// </summary>
    enum TrackedPackageApiContract
    {
        /// <summary>
        /// The integer value of each member is saved to the data file; add new members only at the
        /// end.
        /// </summary>
        Unknown,
        Internal,
        PublicStatic,
        PublicDynamic
    }

    /// <summary>
    /// Enum representing the state of the Tracked Package's Publisher.
    /// </summary>
    enum TrackedPackagePublisher
    {
        /// <summary>
        /// The integer value of each member is saved to the data file; add new members only at the
        /// end.
        /// </summary>
        Unknown,
        SharePoint,
        Microsoft,
        External,
        NotApplicable
    }

    /// <summary>
    /// Represents a Tracked Package.
    /// A Tracked Package is the browser-safe modification of a SharePoint Package.
    /// It contains basic information the Package Name, API Contract, which npm versions of that Package were used within the SharePoint Client Side Page, etc.
    /// </summary>
    class TrackedPackage
    {
        public string Name { get; private set; }

        public TrackedPackagePublisher Publisher { get; set; }
        public bool UsedInBrowser;
        /// <summary>
        /// Readonly so the collection can be filled but never swapped out; ReadJson adds to it
        /// rather than replacing it.
        /// </summary>
        public readonly HashSet<string> UsedVersions = new HashSet<string>();
        public string Note = "";
        public TrackedPackageApiContract ApiContract;
        public bool Starred;

        public TrackedPackage(string name)
        {
            this.Name = name;
            Publisher = TrackedPackagePublisher.Unknown;
        }

        /// <summary>
        /// Gets the most recent version of this Tracked Package that was used within this SharePoint Client Side Page.
        /// The most recent version is determined by parsing the lists of known package versions in this page, selecting the one that has the highest System.Version, and returning it.
        /// If any version fails to parse into a System.Version, the comparision fails and the list is queried by string for the max string-comparison.
        /// </summary>
        public string MaxVersion
        {
            get {
                var parsedVersions = new List<Version>(10);
                foreach (var version in UsedVersions)
                {
                    if (!Version.TryParse(version, out var parsedVersion))
                    {
                        // One unparsable entry switches the whole result to ordinal string
                        // comparison, where "1.9.0" beats "1.10.0"; this also throws on an empty
                        // set.
                        return UsedVersions.Max();
                    }
                    parsedVersions.Add(parsedVersion);
                }
                // Only reached when every entry parsed as a Version, so the comparison is numeric:
                // "1.10.0" beats "1.9.0" here. With no versions at all, Max on the empty list
                // throws InvalidOperationException.
                return parsedVersions.Max().ToString();
            }
        }

        /// <summary>
        /// Writes this Tracked Package's data to a Data File using the provided JSON Writer.
        /// </summary>
        /// <param name="jsonWriter">The JSON Writer to use when writing this Tracked Package's data.</param>
        internal void WriteJson(JsonWriter jsonWriter)
        {
            jsonWriter.WriteStartObject();

            jsonWriter.WritePropertyName("Name");
            jsonWriter.WriteValue(Name);
            jsonWriter.WritePropertyName("Publisher");
            // Enums are stored as their integer values, so reordering or inserting members of
            // TrackedPackagePublisher or TrackedPackageApiContract changes the meaning of existing
            // data files.
            jsonWriter.WriteValue((int)Publisher);
            jsonWriter.WritePropertyName("UsedInBrowser");
            jsonWriter.WriteValue(UsedInBrowser);
            jsonWriter.WritePropertyName("ApiContract");
            jsonWriter.WriteValue(ApiContract);
            jsonWriter.WritePropertyName("Starred");
            jsonWriter.WriteValue(Starred);
            // Skipping blank notes keeps files small; ReadJson depends on this being optional.
            if (!string.IsNullOrWhiteSpace(Note))
            {
                jsonWriter.WritePropertyName("Note");
                jsonWriter.WriteValue(Note);
            }

            jsonWriter.WritePropertyName("UsedVersions");
            jsonWriter.WriteStartArray();
            foreach (var version in UsedVersions)
            {
                jsonWriter.WriteValue(version);
            }
            jsonWriter.WriteEndArray();

            jsonWriter.WriteEndObject();
        }

        /// <summary>
        /// Reads this Tracked Package's data from the provided Data File JSON.
        /// </summary>
        /// <param name="trackedPackageJson">The JSON object holding this Tracked Package's data.</param>
        /// <param name="dataFile">The Data File being read.</param>
        internal void ReadJson(dynamic trackedPackageJson, DataFile dataFile)
        {
            Publisher = (TrackedPackagePublisher)trackedPackageJson.Publisher;
            UsedInBrowser = trackedPackageJson.UsedInBrowser;
            ApiContract = (TrackedPackageApiContract)trackedPackageJson.ApiContract;
            // Starred is read only from files newer than V1000, so a V1000 file leaves it false
            // instead of failing on the missing property.
            if (dataFile.Version > DataFileVersion.V1000)
            {
                Starred = trackedPackageJson.Starred;
            }
            Note = "";
            // Note is written only when it holds non-whitespace text, so its absence is normal and
            // must fall back to an empty string rather than a null from the dynamic access.
            if (null != trackedPackageJson["Note"]) Note = trackedPackageJson.Note;

            foreach (string version in trackedPackageJson.UsedVersions)
            {
                UsedVersions.Add(version);
            }
        }
    }

    class TrackedPackageSet
    {
        readonly Dictionary<string, TrackedPackage> trackedPackagesByName = new Dictionary<string, TrackedPackage>();

        /// <summary>
        /// Each read wraps the live dictionary, so the view follows later changes but cannot be
        /// used to modify the set.
        /// </summary>
        public ReadOnlyDictionary<string, TrackedPackage> TrackedPackagesByName
        { get => new ReadOnlyDictionary<string, TrackedPackage>(trackedPackagesByName); }

        /// <summary>
        /// Gets this Tracked Package Set's underlying Tracked Package's as a list, sorted, by name.
        /// </summary>
        public ReadOnlyCollection<TrackedPackage> TrackedPackages
        {
            // Sorting here also fixes the order packages are written in by WriteJson, so saved
            // files come out the same for the same data.
            get => new ReadOnlyCollection<TrackedPackage>(trackedPackagesByName.Values.OrderBy(x => x.Name).ToArray());
        }

        /// <summary>
        /// Reads this Tracked Package Set's data from the provided Data File JSON.
        /// </summary>
        /// <param name="trackedPackageSetJson">The JSON object holding this Tracked Package Set's data.</param>
        /// <param name="dataFile">The Data File being read.</param>
        internal void ReadJson(dynamic trackedPackageSetJson, DataFile dataFile)
        {
            // Reading replaces the set rather than merging into it.
            Clear();

            foreach (dynamic trackedPackageJson in trackedPackageSetJson.Packages)
            {
                var trackedPackage = new TrackedPackage(trackedPackageJson.Name.ToString());
                trackedPackage.ReadJson(trackedPackageJson, dataFile);

                // Add throws on a repeated name, so a data file naming the same package twice
                // fails to load, and whatever was read before the throw stays in the set.
                trackedPackagesByName.Add(trackedPackage.Name, trackedPackage);
            }
        }

        /// <summary>
        /// Writes this Tracked Package Set's data to a Data File using the provided JSON Writer.
        /// </summary>
        /// <param name="jsonWriter">The JSON Writer to use when writing this Tracked Package Set's data.</param>
        internal void WriteJson(JsonWriter jsonWriter)
        {
            jsonWriter.WriteStartObject();
            {
                jsonWriter.WritePropertyName("Packages");
                jsonWriter.WriteStartArray();
                {
                    foreach (var package in TrackedPackages)
                    {
                        package.WriteJson(jsonWriter);
                    }
                }
                jsonWriter.WriteEndArray();
            }
            jsonWriter.WriteEndObject();
        }

        /// <summary>
        /// Add a new Tracked Package to this Set.
        /// If a Tracked Package with the specified Package.Name is not already present, then a new Traked Package is created and added.
        /// Then, whether or not the Tracked Package is already present, the specified Package.Version is added to that Tracked Package.
        /// </summary>
        /// <param name="packageJson">The Package to add to this Set.</param>
        public void AddPackage(PackageJson packageJson)
        {
            // Names are matched exactly and case-sensitively by the default string comparer.
            if(!trackedPackagesByName.TryGetValue(packageJson.Name, out var trackedPackage))
            {
                trackedPackage = new TrackedPackage(packageJson.Name);
                trackedPackagesByName.Add(packageJson.Name, trackedPackage);
            }

            // The set ignores a version that is already recorded, so adding the same package twice
            // causes no duplicates.
            trackedPackage.UsedVersions.Add(packageJson.Version);
        }

        /// <summary>
        /// Remove all members of this Set.
        /// </summary>
        public void Clear()
        {
            trackedPackagesByName.Clear();
        }

        /// <summary>
        /// Remove the Tracked Package with the specified name from this Set.
        /// </summary>
        /// <param name="nameToRemove">The name of the Tracked Package to remove.</param>
        /// <returns>True if a Tracked Package was removed.</returns>
        public bool RemovePackage(string nameToRemove)
        {
            return trackedPackagesByName.Remove(nameToRemove);
        }
    }
}
