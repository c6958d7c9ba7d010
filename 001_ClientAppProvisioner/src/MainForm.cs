/*
 * Collects a site URL, optional credentials and an app id, keeps them in a JSON settings file
 * beside the executable, and on a button click prepares a SharePoint Pages library in two stages:
 * it makes sure a text column exists, then uploads a starter page and merges field values into
 * that page's list item. Settings are loaded once in OnShown and saved at the start of each click.
 * Every REST call goes through GetRequest or PostRequest into PerformRequest, which reads the URL
 * and credential controls at call time, adds a form digest for non-GET calls, and turns failures
 * into exceptions that carry the server's response text. The legacy checkbox picks both the column
 * name and the page base class.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ClientAppProvisioner
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Matches text whose first non-whitespace character is '[', '{' or a double quote, as a
        /// quick test before trying to parse JSON; "  {\"a\":1}" matches, "&lt;html&gt;" does not.
        /// </summary>
        private static readonly Regex jsonRegex = new Regex(@"^\s*[\[{\""]", RegexOptions.Compiled);

        /// <summary>
        /// Replaced as a whole by LoadSettings and refilled from the controls by
        /// ReadSettingsFromControls before each save.
        /// </summary>
        private WorkbenchSettings workbenchSettings = new WorkbenchSettings();

        public MainForm()
        {
            this.InitializeComponent();
            // Brings the credential boxes and word wrap in line with the designer's checkbox
            // states before any settings are loaded.
            this.UpdateUI();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            try
            {
                // A missing settings file or bad JSON throws here and is reported through
                // Program.ShowApplicationException instead of stopping the form.
                this.LoadSettings();
            }
            catch (Exception ex)
            {
                Program.ShowApplicationException(ex);
            }
        }

        private void btnProvisionSite_Click(object sender, EventArgs e)
        {
            // Runs first, so the inputs, including the protected password, are saved even if
            // provisioning fails later.
            this.SaveSettings();

            // requiredColumn is used for the field lookup, the field creation and the final item
            // update, so all three always use the same name.
            string requiredColumn = chkLegacyMode.Checked
                ? "ClientAppPageId"
                : "ClientSideApplicationId";
            string pageType = chkLegacyMode.Checked
                ? "ClientRenderedPage"
                : "ClientSidePage";


            txtResult.Text = "";
            try
            {
                this.LogResult($"Checking {requiredColumn} column on Pages library...");

                // Example: http://example.com/sites/PubSite/_api/web/lists/GetByTitle('Pages')/Fields?$filter=InternalName eq 'ClientAppPageId'
                string url = "/_api/web/lists/GetByTitle('Pages')/Fields?$select=Id,Title,InternalName&$filter=InternalName eq '" + requiredColumn + "'";

                // The $filter on InternalName returns an object whose "value" array holds the
                // matching fields; exactly one match means the column is already there.
                string requestResult = GetRequest(url);

                var requestJson = JsonConvert.DeserializeObject<JObject>(requestResult);

                var values = (JArray) requestJson["value"];
                // Any count other than one, including zero, leads to a create call; if the
                // response has no "value" array, the exception lands in the catch below, which
                // only logs it.
                if (values.Count == 1)
                {
                    LogResult("The column already exists.");
                }
                else
                {
                    this.LogResult($"Creating {requiredColumn} column on Pages library...");

                    // The interpolated name fills every name attribute in SchemaXml, so the new
                    // field's InternalName is the one the filter above looks for.
                    var data = new CreateFieldBodyJson()
                    {
                        FieldTypeKind = CreateFieldBodyJson.FieldType.Text,
                        Title = requiredColumn,
                        SchemaXml = 
$@"
<Field
    Type=""Text""
    Name=""{requiredColumn}""
    Description=""The Client Rendered App Page definition""
    DisplayName=""{requiredColumn}""
    StaticName=""{requiredColumn}""
    InternalName=""{requiredColumn}""
    Hidden=""FALSE""
    Required=""TRUE""
    Sealed=""FALSE""
    ShowInDisplayForm=""TRUE""
    ShowInEditForm=""TRUE""
    ShowInListSettings=""TRUE""
    ShowInNewForm=""TRUE"">
</Field>
"
                    };
                    var postBody = JsonConvert.SerializeObject(data, Formatting.Indented);
                    url = "/_api/web/lists/GetByTitle('Pages')/fields";
                    PostRequest(url, postBody);

                    LogResult("Successfully created " + requiredColumn + " column.");
                }
            }
            catch (Exception ex)
            {
                // Errors in the column stage are logged but not rethrown, so the page upload below
                // still runs.
                LogResult("ERROR: " + ex.Message + "\r\n");
            }

            try
            {
                // Used only in the log; the upload itself uses the relative REST path below.
                string starterPageUrl = txtSiteUrl.Text + "/Pages/ClientApp.aspx";

                LogResult("\r\nUploading starter page:\r\n    " + starterPageUrl +"\r\n");

                // The page body is a single Page directive whose Inherits class is chosen by
                // pageType.
                string fileContent = "<%@ Page language=\"C#\" Inherits=\"Microsoft.SharePoint.WebControls."
                    + pageType
                    + ", Microsoft.SharePoint, Version=16.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c\" %>";

                // overwrite=true replaces an existing ClientApp.aspx, and
                // $expand=ListItemAllFields puts the list item in the response so its ID can be
                // read.
                string url = "/_api/web/lists/GetByTitle('Pages')/RootFolder/Files/add(url='ClientApp.aspx',overwrite=true)?$expand=ListItemAllFields";
                string requestResult = PostRequest(url, fileContent);

                JObject parsed = JsonConvert.DeserializeObject<JObject>(requestResult);
                var jsonListItemAllFields = parsed["ListItemAllFields"];
                // Throws if the response has no ListItemAllFields.ID, which sends control to the
                // catch below before any update is made.
                int listItemId = jsonListItemAllFields["ID"].Value<int>();


                LogResult("Successfully created with ID=" + listItemId + "\r\n");

                LogResult("Setting page contents...");

                url = "/_api/web/lists/GetByTitle('Pages')/Items(" + listItemId + ")";

                // Throws FormatException on a blank or malformed App ID. ToString gives the
                // lowercase hyphenated form, so "{ABCDEF01-...}" is stored without braces and in
                // lowercase.
                string appId = Guid.Parse(txtAppId.Text).ToString();

                // Verbose OData update bodies name the entity type through __metadata.type.
                var metadata = new JObject();
                metadata["type"] = "SP.Data.PagesItem";

                var data = new JObject();
                data["__metadata"] = metadata;
                data[requiredColumn] = appId;
                data["Title"] = "Welcome to the world of client side applications!";
                data["PublishingPageContent"] = "(Start writing your rich text here.)";

                // X-HTTP-Method MERGE turns the POST into a partial update of only the listed
                // fields, and If-Match "*" applies it whatever the item's current version.
                var requestHeaders = new System.Collections.Generic.Dictionary<string, string>();
                requestHeaders.Add("X-HTTP-Method", "MERGE");
                requestHeaders.Add("If-Match", "*");

                string postBody = JsonConvert.SerializeObject(data, Formatting.Indented);

                PostRequest(url, postBody, requestHeaders);

                LogResult("\r\nSuccess!");

                // Reached only when the upload, the ID read and the update have all succeeded.
                MessageBox.Show("The operation completed successfully.", "Client App Provisioner", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex)
            {
                LogResult("ERROR: " + ex.Message + "\r\n");

                // The second stage both logs the error and shows a dialog, unlike the first stage,
                // which only logs.
                Program.ShowApplicationException(ex);
            }

        }

        /// <summary>
        /// Requests run on the UI thread, so the explicit Refresh calls are what make each line
        /// appear before the next blocking call. Moving the caret to the end and scrolling keeps
        /// the newest line in view.
        /// </summary>
        private void LogResult(string message)
        {
            txtResult.Text += message + "\r\n";
            this.txtResult.Refresh();

            txtResult.SelectionStart = txtResult.Text.Length;
            txtResult.ScrollToCaret();

            this.Refresh();
        }
        /// <summary>
        /// POSTs an empty body to /_api/contextinfo, asks for XML and returns the first
        /// FormDigestValue element in the data services namespace; First throws if no such element
        /// exists. The credential choice matches PerformRequest. It is called once for each non-GET
        /// request, so every POST makes two round trips.
        /// </summary>
        private static string GetFormDigest(string siteAbsoluteUrl, ICredentials credential)
        {
            string webUri = siteAbsoluteUrl + "/_api/contextinfo";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(webUri);
            request.Method = "POST";

            request.ContentLength = 0;
            request.Accept = "application/xml;odata=verbose";
            request.Headers.Add("OData-Version", "3.0");
            if (credential != null)
            {
                request.Credentials = credential;
            }
            else
            {
                request.UseDefaultCredentials = true;
            }

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                XDocument responseDoc = XDocument.Load(response.GetResponseStream());
                XNamespace d = "http://schemas.microsoft.com/ado/2007/08/dataservices";
                return responseDoc.Descendants(d + "FormDigestValue").First().Value;
            }
        }
        /// <summary>
        /// Reformats server error bodies for the log: "{\"error\":1}" becomes indented multi-line
        /// JSON, while text that fails the regex test or fails to parse is returned unchanged.
        /// </summary>
        private string GetAutoIndented(string text)
        {
            if (jsonRegex.IsMatch(text))
            {
                try
                {
                    dynamic parsedJson = JsonConvert.DeserializeObject(text);
                    return JsonConvert.SerializeObject(parsedJson, Formatting.Indented);
                }
                catch (Exception)
                {
                    // This could happen if the server returns invalid JSON
                }
            }

            return text;
        }

        #region Event handling

        private void chkSpecifyCredentials_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Shared by the constructor and both checkbox handlers; the login and password boxes are
        /// enabled only while "Specify Credentials" is checked.
        /// </summary>
        private void UpdateUI()
        {
            this.txtLoginUser.Enabled = this.chkSpecifyCredentials.Checked;
            this.txtPassword.Enabled = this.chkSpecifyCredentials.Checked;
            this.txtResult.WordWrap = this.chkResponseWordWrap.Checked;
        }

        private void chkResponseWordWrap_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        #endregion

        #region Load / save settings

        /// <summary>
        /// Copies the controls into workbenchSettings, leaves out null properties, and overwrites
        /// the whole file on each save.
        /// </summary>
        private void SaveSettings()
        {
            string filename = GetSettingsFilename();
            this.ReadSettingsFromControls();

            JsonSerializerSettings jsonSettings = new JsonSerializerSettings();
            jsonSettings.NullValueHandling = NullValueHandling.Ignore;

            string serialized = JsonConvert.SerializeObject(this.workbenchSettings, Formatting.Indented, jsonSettings);

            using (StreamWriter writer = new StreamWriter(filename))
            {
                writer.WriteLine(serialized);
            }
        }

        /// <summary>
        /// With no settings file, a ".example" sibling is copied into its place. If neither exists,
        /// the StreamReader throws FileNotFoundException, which OnShown reports.
        /// </summary>
        private void LoadSettings()
        {
            string filename = GetSettingsFilename();

            if (!File.Exists(filename))
            {
                string exampleFilename = filename + ".example";
                if (File.Exists(exampleFilename))
                {
                    File.Copy(exampleFilename, filename);
                }
            }


            string serialized;
            using (StreamReader reader = new StreamReader(filename))
            {
                serialized = reader.ReadToEnd();
            }

            this.workbenchSettings = JsonConvert.DeserializeObject<WorkbenchSettings>(serialized);

            WriteSettingsToControls();
        }

        private void ReadSettingsFromControls()
        {
            this.workbenchSettings.SiteUrl = txtSiteUrl.Text;

            this.workbenchSettings.SpecifyCredentials = chkSpecifyCredentials.Checked;
            this.workbenchSettings.LoginUser = txtLoginUser.Text;

            // Reset first, so clearing the password box also clears the stored value.
            this.workbenchSettings.EncryptedPassword = "";
            if (this.txtPassword.Text != "")
            {
                // Step 1: Encrypt for the current user
                byte[] passwordBytes = Encoding.UTF8.GetBytes(this.txtPassword.Text);
                // The bytes are protected twice, first per user and then per machine, so reading
                // them back needs both the same user and the same machine, unwrapped in reverse
                // order.
                byte[] tempEncrypted = ProtectedData.Protect(passwordBytes, null, DataProtectionScope.CurrentUser);

                // Step 2: Encrypt again for the local machine
                byte[] finalEncrypted = ProtectedData.Protect(tempEncrypted, null, DataProtectionScope.LocalMachine);
                this.workbenchSettings.EncryptedPassword = Convert.ToBase64String(finalEncrypted);
            }

            this.workbenchSettings.AppId = this.txtAppId.Text;
        }
        private void WriteSettingsToControls()
        {
            this.txtSiteUrl.Text = this.workbenchSettings.SiteUrl;

            this.chkSpecifyCredentials.Checked = this.workbenchSettings.SpecifyCredentials;
            this.txtLoginUser.Text = this.workbenchSettings.LoginUser;

            this.txtPassword.Text = "";
            // A whitespace-only stored value counts as no password.
            if (!string.IsNullOrWhiteSpace(this.workbenchSettings.EncryptedPassword))
            {
                try
                {
                    // Step 1: Decrypt for LocalMachine
                    byte[] finalEncrypted = Convert.FromBase64String(this.workbenchSettings.EncryptedPassword);
                    // The LocalMachine layer is removed first because it was applied last.
                    byte[] tempEncrypted = ProtectedData.Unprotect(finalEncrypted, null, DataProtectionScope.LocalMachine);

                    // Step 2: Decrypt for the current user
                    byte[] passwordBytes = ProtectedData.Unprotect(tempEncrypted, null, DataProtectionScope.CurrentUser);
                    this.txtPassword.Text = Encoding.UTF8.GetString(passwordBytes);
                }
                catch (Exception)
                {
                    // The decryption fails if the password was encrypted by a different user.
                    // If this happens the user will have to reenter the password.
                }
            }

            this.txtAppId.Text = this.workbenchSettings.AppId;
        }

        private static string GetSettingsFilename()
        {
            // The file lives beside the executable, so SaveSettings needs write access to that
            // folder.
            string folder = Path.GetDirectoryName(Application.ExecutablePath);
            string filename = Path.Combine(folder, "WorkbenchSettings.json");
            return filename;
        }

        /// <summary>
        /// Acts only on Ctrl+A with no other modifiers, because Modifiers must equal exactly
        /// Keys.Control; Ctrl+Shift+A is ignored.
        /// </summary>
        private void TextBoxSelectAllBehavior_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox != null)
            {
                if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
                {
                    e.Handled = true;
                    textbox.SelectAll();
                }
            }
        }

        #endregion

        #region Web requests

        private string PostRequest(string commandSuffix, string postBody, System.Collections.Generic.Dictionary<string, string> extraHeaders = null)
        {
            return PerformRequest("POST", commandSuffix, postBody, extraHeaders);
        }

        /// <summary>
        /// Passes a null body, so PerformRequest writes no request stream for GETs.
        /// </summary>
        private string GetRequest(string commandSuffix, System.Collections.Generic.Dictionary<string, string> extraHeaders = null)
        {
            return PerformRequest("GET", commandSuffix, postBody: null, extraHeaders: extraHeaders);
        }

        /// <summary>
        /// Builds and sends one REST request against the site URL currently in the text box and
        /// returns the response body, or "" for 204 No Content. Any WebException that carries a
        /// response is rethrown as an Exception whose message includes the response body.
        /// </summary>
        private string PerformRequest(string method, string commandSuffix, string postBody, System.Collections.Generic.Dictionary<string, string> extraHeaders)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                this.txtSiteUrl.Text = this.txtSiteUrl.Text.TrimEnd('/');
                string siteUrl = this.txtSiteUrl.Text;

                ICredentials credential = null;
                // A new credential is built from the current box contents on every call; otherwise
                // the process user's default credentials are used.
                if (chkSpecifyCredentials.Checked)
                {
                    credential = new NetworkCredential(this.txtLoginUser.Text, this.txtPassword.Text);
                }

                string webUri = siteUrl + commandSuffix;

                System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();

                // The digest is fetched before the main request for every non-GET method.
                if (method != "GET")
                {
                    string requestDigest = GetFormDigest(siteUrl, credential);
                    headers.Add("X-RequestDigest", requestDigest);
                }

                // This setting causes many REST queries to return the older OData v3 response format.
                headers.Add("OData-Version", "3.0");

                // Custom headers
                if (extraHeaders != null)
                {
                    foreach(var kvp in extraHeaders)
                    {
                        // Assigning through the indexer lets caller headers replace defaults such
                        // as OData-Version instead of throwing on a duplicate key.
                        headers[kvp.Key] = kvp.Value;
                    }
                }

                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(webUri);

                request.Method = method;
                request.ContentType = "application/json;odata=verbose;charset=utf-8";
                request.Accept = "application/json";

                foreach (var kvp in headers)
                {
                    request.Headers.Add(kvp.Key, kvp.Value);
                }

                if (credential != null)
                {
                    request.Credentials = credential;
                }
                else
                {
                    request.UseDefaultCredentials = true;
                }

                // ContentLength is the UTF-8 byte count, not the character count; "é" counts as 2.
                if (postBody != null)
                {
                    var encoding = new UTF8Encoding();
                    byte[] buffer = encoding.GetBytes(postBody);
                    request.ContentLength = buffer.Length;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(buffer, 0, buffer.Length);
                    }
                }

                using (HttpWebResponse httpWebResponse = (HttpWebResponse) request.GetResponse())
                {
                    string retval = string.Empty;
                    // HttpWebRequest throws WebException for error statuses, so this check only
                    // rejects success codes other than 200, 201 and 204, such as 202.
                    if (httpWebResponse.StatusCode == HttpStatusCode.NoContent)
                    {
                        retval = "";
                    }
                    else if (httpWebResponse.StatusCode != HttpStatusCode.OK && httpWebResponse.StatusCode != HttpStatusCode.Created)
                    {
                        string exceptionMessage = string.Format("Request failed. Received HTTP {0}", httpWebResponse.StatusCode);
                        throw new ApplicationException(exceptionMessage);
                    }
                    else
                    {
                        using (Stream responseStream = httpWebResponse.GetResponseStream())
                        {
                            // A null stream leaves the result as the empty string.
                            if (responseStream != null)
                            {
                                using (StreamReader streamReader = new StreamReader(responseStream))
                                {
                                    retval = streamReader.ReadToEnd();
                                }
                            }
                        }
                    }
                    return retval;
                }
            }
            catch (WebException ex)
            {
                string message = ex.Message;
                // With no response, such as a failed connection, the inner exception is thrown if
                // there is one, otherwise the original.
                if (ex.Response == null)
                {
                    if (ex.InnerException != null)
                    {
                        throw ex.InnerException;
                    }
                    else
                        throw;
                }
                else
                {
                    // Appends the server's error body, indented when it is JSON, after a blank
                    // line following the WebException message.
                    using (Stream responseStream = ex.Response.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            using (StreamReader readStream = new StreamReader(responseStream))
                            {
                                string responseText = (readStream.ReadToEnd() ?? "").Trim();
                                if (!string.IsNullOrEmpty(responseText))
                                {
                                    message += "\r\n\r\n" + GetAutoIndented(responseText);
                                }
                            }
                        }
                    }
                    // The WebException is kept as the inner exception, while callers display only
                    // the combined message.
                    throw new Exception(message, ex);
                }
            }
            finally
            {
                // Restores the cursor on every exit, including thrown exceptions.
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
    }


}
