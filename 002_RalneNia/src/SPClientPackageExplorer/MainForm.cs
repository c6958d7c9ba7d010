/*
 * Builds a list of packages from the package.json files found under chosen root folders, and loads
 * and saves that list with its folders through a single DataFile. Every button hands its work to
 * RunAndRefresh as a lambda. RunAndRefresh shows any exception in a message box and then refills
 * both on-screen lists from the DataFile, whether the action failed or not. The DataFile is the
 * form's only state: the root-folder list box and the package list view are never edited directly,
 * only rebuilt from it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using RalneNia.Controls;

namespace SPClientPackageExplorer
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Lives as long as the form, and every button works on this one instance.
        /// </summary>
        private readonly DataFile dataFile = new DataFile();

        public MainForm()
        {
            this.InitializeComponent();
            // The sorter hooks itself to the list view's column clicks.
            new ListViewSorter(this.lvPackages);
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            this.RunAndRefresh(() =>
            {
                // The path is read from the box on each click, so Load and Save use whatever the
                // box holds at that moment.
                this.dataFile.Filename = this.txtDataFile.Text;
                this.dataFile.LoadFromFile();
            });
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            this.RunAndRefresh(() =>
            {
                this.dataFile.Filename = this.txtDataFile.Text;
                this.dataFile.SaveToFile();
            });
        }

        private void btnAddRootFolder_Click(object sender, EventArgs e)
        {
            this.RunAndRefresh(() =>
            {
                // GetFiles runs before the folder is recorded, so a missing or unreadable folder
                // throws and is not added. A bad package.json later in the loop throws after the
                // folder and the earlier packages were added, and those stay.
                string folder = this.txtRootFolder.Text;
                // Every package.json below the folder counts, those in node_modules included.
                string[] files = Directory.GetFiles(folder, "package.json", SearchOption.AllDirectories);
                this.dataFile.RootFolders.Add(folder);
                foreach (string file in files)
                {
                    PackageJson packageJson = JsonConvert.DeserializeObject<PackageJson>(File.ReadAllText(file));
                    // A file that deserializes to null, or one with no name or an empty name, is
                    // skipped.
                    if (!string.IsNullOrEmpty(packageJson?.Name))
                    {
                        this.dataFile.TrackedPackageSet.AddPackage(packageJson);
                    }
                }
            });
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            this.RunAndRefresh(() =>
            {
                foreach (ListViewItem item in this.lvPackages.SelectedItems)
                {
                    // item.Text is the first column, which holds the package name.
                    this.dataFile.TrackedPackageSet.RemovePackage(item.Text);
                }
            });
        }

        /// <summary>
        /// An error is shown to the user and the form goes on; the lists are refilled either way.
        /// </summary>
        private void RunAndRefresh(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // These refills run after the action even when it threw, so the lists show what the
            // DataFile holds after a partial change.
            this.lstRootFolders.Items.Clear();
            foreach (string folder in this.dataFile.RootFolders)
            {
                this.lstRootFolders.Items.Add(folder);
            }

            // BeginUpdate holds off redrawing until EndUpdate, so a long list is drawn once rather
            // than once per item.
            this.lvPackages.BeginUpdate();
            this.lvPackages.Items.Clear();
            foreach (TrackedPackage package in this.dataFile.TrackedPackageSet.TrackedPackages)
            {
                // The seven values follow the designer's column order: Name, Max Version,
                // Publisher, API Contract, Used In Browser, Starred, Note.
                this.lvPackages.Items.Add(new ListViewItem(new[]
                {
                    package.Name,
                    package.MaxVersion,
                    package.Publisher.ToString(),
                    package.ApiContract.ToString(),
                    package.UsedInBrowser.ToString(),
                    package.Starred.ToString(),
                    package.Note
                }));
            }
            this.lvPackages.EndUpdate();
        }
    }
}
