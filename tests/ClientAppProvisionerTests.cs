/*
 * xUnit tests that drive ClientAppProvisioner's MainForm through its controls against an
 * in-process SharePointServer. xUnit creates a new instance of the class for each test, so each
 * test gets its own server on a free loopback port, with only Title and PublishingPageContent as
 * fields, and Dispose stops that server. The settings file beside the test host is shared by all
 * tests, so a test that provisions leaves its values behind for the next form to load.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ClientAppProvisioner;
using Newtonsoft.Json.Linq;
using SharePointStub;
using Xunit;
using static Tests.FormDriver;

namespace Tests
{
    public class ClientAppProvisionerTests : IDisposable
    {
        /// <summary>
        /// Given with braces and in upper case; the tests expect it stored on the item in lower
        /// case without braces.
        /// </summary>
        private const string AppId = "{0F8FAD5B-D9CB-469F-A165-70867728950E}";

        // MainForm keeps its settings beside the running exe, which under a test is the test host.
        private static readonly string SettingsFilename = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WorkbenchSettings.json");

        /// <summary>
        /// Shows a MainForm, which loads its settings; returns it and how many message boxes it opened.
        /// </summary>
        private static MainForm Show(out int messageBoxes)
        {
            // The settings are loaded while the form is shown, so any message box they cause opens
            // inside this call and is counted.
            var form = new MainForm();
            messageBoxes = ClosingMessageBoxes(form, form.Show);
            return form;
        }

        private readonly SharePointServer server = new SharePointServer();
        private readonly string siteUrl;

        public ClientAppProvisionerTests()
        {
            // Binding port 0 lets the OS choose a free port. Stopping the probe frees that port so
            // HttpListener can register a prefix on it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            server.Start(prefix);
            // Any site path works here, because the stub looks only at the part of the path after
            // /_api/.
            siteUrl = prefix + "sites/PubSite";
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Fills the boxes and clicks Provision Site; returns the Response box's log.
        /// </summary>
        private string Provision(MainForm form, string appId, bool legacy)
        {
            Find<TextBox>(form, "txtSiteUrl").Text = siteUrl;
            Find<CheckBox>(form, "chkSpecifyCredentials").Checked = true;
            Find<TextBox>(form, "txtLoginUser").Text = "example\\jdoe";
            Find<TextBox>(form, "txtPassword").Text = "s3cret";
            Find<TextBox>(form, "txtAppId").Text = appId;
            Find<CheckBox>(form, "chkLegacyMode").Checked = legacy;
            Click(form, "btnProvisionSite");
            // The Response box holds the log of the whole run, which the tests search for
            // "Success!", "ERROR" and step messages.
            return Find<TextBox>(form, "txtResult").Text;
        }

        [Fact]
        public void FirstStartCopiesTheExampleSettingsIntoTheBoxes()
        {
            // Deleting the settings file makes this start look like a first start.
            File.Delete(SettingsFilename);
            string example = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WorkbenchSettings.json.example");
            // When the test output folder is the exe folder, the example is already in place, and
            // copying a file onto itself would fail.
            if (Path.GetFullPath(example) != Path.GetFullPath(SettingsFilename + ".example"))
            {
                File.Copy(example, SettingsFilename + ".example", true);
            }
            JObject values = JObject.Parse(File.ReadAllText(example));

            using (MainForm form = Show(out int messageBoxes))
            {
                // A missing settings file must be handled quietly, with no error box.
                Assert.Equal(0, messageBoxes);
                Assert.True(File.Exists(SettingsFilename));
                Assert.Equal((string)values["SiteUrl"], Find<TextBox>(form, "txtSiteUrl").Text);
                Assert.Equal((bool)values["SpecifyCredentials"], Find<CheckBox>(form, "chkSpecifyCredentials").Checked);
                Assert.Equal((string)values["LoginUser"], Find<TextBox>(form, "txtLoginUser").Text);
                Assert.Equal((string)values["AppId"], Find<TextBox>(form, "txtAppId").Text);
            }
        }

        [Fact]
        public void ProvisionSiteCreatesTheColumnPageAndItemAndKeepsTheSettings()
        {
            using (MainForm form = Show(out _))
            {
                string log = Provision(form, AppId, legacy: false);
                Assert.Contains("Success!", log);
            }

            Assert.Contains(server.Fields, f => (string)f["InternalName"] == "ClientSideApplicationId");
            SharePointServer.PagesFile page = server.Files["ClientApp.aspx"];
            Assert.Contains("Inherits=\"Microsoft.SharePoint.WebControls.ClientSidePage,", page.Content);
            var item = server.Items[page.ItemId];
            // Worked example: the AppId {0F8FAD5B-D9CB-469F-A165-70867728950E} is expected here as
            // 0f8fad5b-d9cb-469f-a165-70867728950e.
            Assert.Equal("0f8fad5b-d9cb-469f-a165-70867728950e", item["ClientSideApplicationId"]);
            Assert.Equal("Welcome to the world of client side applications!", item["Title"]);
            Assert.Equal("(Start writing your rich text here.)", item["PublishingPageContent"]);

            // A second form reloads the file written by the first, so this checks that the values,
            // the password included, survive a restart.
            using (MainForm form = Show(out _))
            {
                Assert.Equal(siteUrl, Find<TextBox>(form, "txtSiteUrl").Text);
                Assert.Equal("example\\jdoe", Find<TextBox>(form, "txtLoginUser").Text);
                Assert.Equal("s3cret", Find<TextBox>(form, "txtPassword").Text);
                Assert.Equal(AppId, Find<TextBox>(form, "txtAppId").Text);
            }
        }

        [Fact]
        public void LegacyModeUsesClientAppPageIdAndKeepsAnExistingColumn()
        {
            using (MainForm form = Show(out _))
            {
                Assert.Contains("Creating ClientAppPageId column", Provision(form, AppId, legacy: true));
                // The second run, on the same form and the same server, finds the column that the
                // first run made and must still succeed.
                string log = Provision(form, AppId, legacy: true);
                Assert.Contains("The column already exists.", log);
                Assert.Contains("Success!", log);
            }

            // Single also proves that no second ClientAppPageId field was added, which the stub
            // would reject as a duplicate anyway.
            Assert.Single(server.Fields, f => (string)f["InternalName"] == "ClientAppPageId");
            SharePointServer.PagesFile page = server.Files["ClientApp.aspx"];
            Assert.Contains("Inherits=\"Microsoft.SharePoint.WebControls.ClientRenderedPage,", page.Content);
            Assert.Equal("0f8fad5b-d9cb-469f-a165-70867728950e", server.Items[page.ItemId]["ClientAppPageId"]);
        }

        [Fact]
        public void MalformedAppIdIsLoggedAsAnErrorAndNotSet()
        {
            using (MainForm form = Show(out _))
            {
                string log = Provision(form, "not-a-guid", legacy: false);
                Assert.Contains("ERROR", log);
                Assert.DoesNotContain("Success!", log);
            }

            // The page is still uploaded, so a malformed id fails only at the item update, and the
            // item is left without the column.
            SharePointServer.PagesFile page = server.Files["ClientApp.aspx"];
            Assert.False(server.Items[page.ItemId].ContainsKey("ClientSideApplicationId"));
        }
    }
}
