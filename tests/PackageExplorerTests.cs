/*
 * Each test gets its own temporary folder, filled through Write with fake package.json trees and
 * data files and removed again in Dispose. The tests drive a shown MainForm through FormDriver, or
 * call DataFile, TrackedPackageSet and ListViewSorter directly. The count that Click returns is
 * the number of message boxes closed, so asserting it checks whether the form reported something
 * to the user.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RalneNia.Controls;
using SPClientPackageExplorer;
using Xunit;
using static Tests.FormDriver;

namespace Tests
{
    public class PackageExplorerTests : IDisposable
    {
        /// <summary>
        /// The Guid gives every test instance a separate folder, so files left by one test never
        /// reach another.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "explorer-" + Guid.NewGuid().ToString("N"));

        public PackageExplorerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes the data files that the forms saved.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Missing parent directories are created first, so nested paths such as
        /// site/node_modules/lib/package.json can be written in one call.
        /// </summary>
        private string Write(string relativePath, string text)
        {
            string path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Each row becomes the texts of its subitems; the assertions read column 0 as the package
        /// name and column 1 as its version.
        /// </summary>
        private static string[][] Rows(MainForm form)
        {
            return Find<ListViewEx>(form, "lvPackages").Items.Cast<ListViewItem>()
                .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        private static MainForm Show(string dataFilename)
        {
            var form = new MainForm();
            form.Show();
            Find<TextBox>(form, "txtDataFile").Text = dataFilename;
            return form;
        }

        [Fact]
        public void AddSaveLoadAndRemovePackages()
        {
            string root = Path.Combine(folder, "site");
            Write("site/package.json", "{\"version\": \"1.0.0\"}");
            Write("site/node_modules/lib/package.json", "{\"name\": \"lib\", \"version\": \"1.9.0\"}");
            // Both copies of lib fold into one row, and its version must be 1.10.0; as text, 1.9.0
            // would come out larger.
            Write("site/node_modules/other/node_modules/lib/package.json", "{\"name\": \"lib\", \"version\": \"1.10.0\"}");
            Write("site/node_modules/other/package.json", "{\"name\": \"other\", \"version\": \"2.0.0\"}");
            string dataFilename = Path.Combine(folder, "data.json");

            using (MainForm form = Show(dataFilename))
            {
                Assert.Equal(1, Click(form, "btnLoad")); // No data file yet: shown, and the form goes on.
                Find<TextBox>(form, "txtRootFolder").Text = root;
                // Zero means scanning the root folder raised no message box.
                Assert.Equal(0, Click(form, "btnAddRootFolder"));
                Assert.Equal(new[] { "lib", "other" }, Rows(form).Select(r => r[0]));
                Assert.Equal("1.10.0", Rows(form)[0][1]);
                Assert.Equal(0, Click(form, "btnSave"));
            }

            // A new form reads the file that the first form saved, which checks the round trip.
            using (MainForm form = Show(dataFilename))
            {
                Assert.Equal(0, Click(form, "btnLoad"));
                Assert.Equal(new[] { root }, Find<ListBox>(form, "lstRootFolders").Items.Cast<string>());
                Assert.Equal(new[] { "lib", "other" }, Rows(form).Select(r => r[0]));
                Assert.Equal("1.10.0", Rows(form)[0][1]);

                // The first row is lib, so removing it leaves only other, and the save below
                // writes a file without lib.
                Find<ListViewEx>(form, "lvPackages").Items[0].Selected = true;
                Click(form, "btnRemove");
                Assert.Equal(new[] { "other" }, Rows(form).Select(r => r[0]));
                Click(form, "btnSave");
            }
            Assert.DoesNotContain("\"lib\"", File.ReadAllText(dataFilename));
        }

        [Fact]
        public void DataFileRules()
        {
            // This file has no Version field and no Starred field; its numeric Publisher 2 and
            // ApiContract 1 must map to Microsoft and Internal, and Starred must default to false.
            var dataFile = new DataFile { Filename = Write("v1000.json",
                "{\"RootFolders\": [\"c:\\\\site\"], \"TrackedPackageSet\": {\"Packages\": [" +
                "{\"Name\": \"lib\", \"Publisher\": 2, \"UsedInBrowser\": true, \"ApiContract\": 1, \"UsedVersions\": [\"1.0.0\"]}]}}") };
            dataFile.LoadFromFile();
            TrackedPackage package = dataFile.TrackedPackageSet.TrackedPackages.Single();
            Assert.Equal(TrackedPackagePublisher.Microsoft, package.Publisher);
            Assert.Equal(TrackedPackageApiContract.Internal, package.ApiContract);
            Assert.False(package.Starred);

            // A package named twice fails the load and leaves nothing half-read behind.
            dataFile.Filename = Write("twice.json",
                "{\"Version\": 1003, \"RootFolders\": [\"c:\\\\site\"], \"TrackedPackageSet\": {\"Packages\": [" +
                "{\"Name\": \"lib\", \"Publisher\": 0, \"UsedInBrowser\": false, \"ApiContract\": 0, \"Starred\": true, \"UsedVersions\": []}," +
                "{\"Name\": \"lib\", \"Publisher\": 0, \"UsedInBrowser\": false, \"ApiContract\": 0, \"Starred\": true, \"UsedVersions\": []}]}}");
            // ThrowsAny accepts any exception type, not just Exception itself.
            Assert.ThrowsAny<Exception>(() => dataFile.LoadFromFile());
            Assert.Empty(dataFile.RootFolders);
            Assert.Empty(dataFile.TrackedPackageSet.TrackedPackages);
        }

        [Fact]
        public void MaxVersionIsNumericOnlyWhenEveryVersionParses()
        {
            var set = new TrackedPackageSet();
            set.AddPackage(new PackageJson { Name = "lib", Version = "1.9.0" });
            set.AddPackage(new PackageJson { Name = "lib", Version = "1.10.0" });
            // Compared as numbers, the minor part 10 beats 9.
            Assert.Equal("1.10.0", set.TrackedPackagesByName["lib"].MaxVersion);

            // The tag makes one version unparsable. The expected 1.9.0 then matches a
            // character-by-character comparison, where '9' follows '1' at the third character.
            set.AddPackage(new PackageJson { Name = "lib", Version = "1.10.0-beta" });
            Assert.Equal("1.9.0", set.TrackedPackagesByName["lib"].MaxVersion);
        }

        [Fact]
        public void ColumnClicksSortNumbersAscendingThenDescending()
        {
            using (var listView = new ListViewEx())
            {
                // Only the constructor is called and no reference is kept; the column clicks below
                // still sort through it.
                new ListViewSorter(listView);
                listView.CreateControl(); // A list view sorts only once it has its window.
                foreach (var row in new[] { new[] { "9", "b" }, new[] { "10", "c" }, new[] { "2", "a" } })
                {
                    listView.Items.Add(new ListViewItem(row));
                }
                // OnColumnClick is protected, so reflection is used to raise the column click as a
                // header click would.
                MethodInfo columnClick = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                Func<int, string[]> click = column =>
                {
                    columnClick.Invoke(listView, new object[] { new ColumnClickEventArgs(column) });
                    return listView.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
                };

                // Numeric order gives 2, 9, 10, where text order would give 10, 2, 9.
                Assert.Equal(new[] { "2", "9", "10" }, click(0));
                // Clicking the same column again reverses the order.
                Assert.Equal(new[] { "10", "9", "2" }, click(0));
                // A new column starts ascending again, and its letters a, b, c put the rows back
                // as 2, 9, 10.
                Assert.Equal(new[] { "2", "9", "10" }, click(1));
            }
        }
    }
}
