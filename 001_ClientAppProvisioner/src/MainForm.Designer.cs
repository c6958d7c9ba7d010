using System.Drawing;
using System.Windows.Forms;

namespace ClientAppProvisioner
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtSiteUrl = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtLoginUser = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.chkSpecifyCredentials = new System.Windows.Forms.CheckBox();
            this.tabControlBottom = new System.Windows.Forms.TabControl();
            this.tabResponse = new System.Windows.Forms.TabPage();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkResponseWordWrap = new System.Windows.Forms.CheckBox();
            this.chkDates = new System.Windows.Forms.CheckBox();
            this.ctlToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.txtAppId = new System.Windows.Forms.TextBox();
            this.btnProvisionSite = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkLegacyMode = new System.Windows.Forms.CheckBox();
            this.tabControlBottom.SuspendLayout();
            this.tabResponse.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSiteUrl
            // 
            this.txtSiteUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSiteUrl.Location = new System.Drawing.Point(113, 12);
            this.txtSiteUrl.Name = "txtSiteUrl";
            this.txtSiteUrl.Size = new System.Drawing.Size(536, 20);
            this.txtSiteUrl.TabIndex = 1;
            this.txtSiteUrl.Text = "http://example.com/sites/PubSite";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Site URL:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(231, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "User:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(379, 41);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Password:";
            // 
            // txtLoginUser
            // 
            this.txtLoginUser.Location = new System.Drawing.Point(269, 38);
            this.txtLoginUser.Name = "txtLoginUser";
            this.txtLoginUser.Size = new System.Drawing.Size(104, 20);
            this.txtLoginUser.TabIndex = 4;
            this.txtLoginUser.Text = "example\\jdoe";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(441, 38);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '●';
            this.txtPassword.Size = new System.Drawing.Size(162, 20);
            this.txtPassword.TabIndex = 6;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 439);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(684, 22);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // chkSpecifyCredentials
            // 
            this.chkSpecifyCredentials.AutoSize = true;
            this.chkSpecifyCredentials.Checked = true;
            this.chkSpecifyCredentials.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSpecifyCredentials.Location = new System.Drawing.Point(113, 40);
            this.chkSpecifyCredentials.Name = "chkSpecifyCredentials";
            this.chkSpecifyCredentials.Size = new System.Drawing.Size(119, 17);
            this.chkSpecifyCredentials.TabIndex = 2;
            this.chkSpecifyCredentials.Text = "Specify Credentials:";
            this.chkSpecifyCredentials.UseVisualStyleBackColor = true;
            this.chkSpecifyCredentials.CheckedChanged += new System.EventHandler(this.chkSpecifyCredentials_CheckedChanged);
            // 
            // tabControlBottom
            // 
            this.tabControlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlBottom.Controls.Add(this.tabResponse);
            this.tabControlBottom.Location = new System.Drawing.Point(12, 176);
            this.tabControlBottom.Name = "tabControlBottom";
            this.tabControlBottom.SelectedIndex = 0;
            this.tabControlBottom.Size = new System.Drawing.Size(657, 249);
            this.tabControlBottom.TabIndex = 9;
            // 
            // tabResponse
            // 
            this.tabResponse.Controls.Add(this.txtResult);
            this.tabResponse.Controls.Add(this.panel1);
            this.tabResponse.Location = new System.Drawing.Point(4, 22);
            this.tabResponse.Name = "tabResponse";
            this.tabResponse.Padding = new System.Windows.Forms.Padding(3);
            this.tabResponse.Size = new System.Drawing.Size(649, 223);
            this.tabResponse.TabIndex = 0;
            this.tabResponse.Text = "Response";
            this.tabResponse.UseVisualStyleBackColor = true;
            // 
            // txtResult
            // 
            this.txtResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtResult.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtResult.Location = new System.Drawing.Point(3, 3);
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtResult.Size = new System.Drawing.Size(643, 192);
            this.txtResult.TabIndex = 0;
            this.txtResult.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxSelectAllBehavior_KeyUp);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.chkResponseWordWrap);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 195);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(643, 25);
            this.panel1.TabIndex = 1;
            // 
            // chkResponseWordWrap
            // 
            this.chkResponseWordWrap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkResponseWordWrap.AutoSize = true;
            this.chkResponseWordWrap.Checked = true;
            this.chkResponseWordWrap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkResponseWordWrap.Location = new System.Drawing.Point(559, 6);
            this.chkResponseWordWrap.Name = "chkResponseWordWrap";
            this.chkResponseWordWrap.Size = new System.Drawing.Size(81, 17);
            this.chkResponseWordWrap.TabIndex = 0;
            this.chkResponseWordWrap.Text = "Word Wrap";
            this.chkResponseWordWrap.UseVisualStyleBackColor = true;
            this.chkResponseWordWrap.CheckedChanged += new System.EventHandler(this.chkResponseWordWrap_CheckedChanged);
            // 
            // chkDates
            // 
            this.chkDates.AutoSize = true;
            this.chkDates.Checked = true;
            this.chkDates.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDates.Location = new System.Drawing.Point(140, 118);
            this.chkDates.Name = "chkDates";
            this.chkDates.Size = new System.Drawing.Size(119, 17);
            this.chkDates.TabIndex = 16;
            this.chkDates.Text = "Specify Credentials:";
            this.chkDates.UseVisualStyleBackColor = true;
            // 
            // ctlToolTip
            // 
            this.ctlToolTip.AutomaticDelay = 100;
            this.ctlToolTip.AutoPopDelay = 30000;
            this.ctlToolTip.InitialDelay = 100;
            this.ctlToolTip.ReshowDelay = 20;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 35);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "App ID:";
            // 
            // txtAppId
            // 
            this.txtAppId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAppId.Location = new System.Drawing.Point(101, 32);
            this.txtAppId.Name = "txtAppId";
            this.txtAppId.Size = new System.Drawing.Size(536, 20);
            this.txtAppId.TabIndex = 1;
            // 
            // btnProvisionSite
            // 
            this.btnProvisionSite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProvisionSite.Location = new System.Drawing.Point(528, 58);
            this.btnProvisionSite.Name = "btnProvisionSite";
            this.btnProvisionSite.Size = new System.Drawing.Size(109, 24);
            this.btnProvisionSite.TabIndex = 2;
            this.btnProvisionSite.Text = "&Provision Site";
            this.btnProvisionSite.UseVisualStyleBackColor = true;
            this.btnProvisionSite.Click += new System.EventHandler(this.btnProvisionSite_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.chkLegacyMode);
            this.groupBox1.Controls.Add(this.txtAppId);
            this.groupBox1.Controls.Add(this.btnProvisionSite);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Location = new System.Drawing.Point(12, 64);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(657, 97);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Provision SharePoint Objects";
            // 
            // chkLegacyMode
            // 
            this.chkLegacyMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkLegacyMode.AutoSize = true;
            this.chkLegacyMode.Location = new System.Drawing.Point(299, 63);
            this.chkLegacyMode.Name = "chkLegacyMode";
            this.chkLegacyMode.Size = new System.Drawing.Size(223, 17);
            this.chkLegacyMode.TabIndex = 3;
            this.chkLegacyMode.Text = "My TDS box is older than 16.0.4927.1200";
            this.chkLegacyMode.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(684, 461);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tabControlBottom);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSiteUrl);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtLoginUser);
            this.Controls.Add(this.chkSpecifyCredentials);
            this.Controls.Add(this.statusStrip1);
            this.MinimumSize = new System.Drawing.Size(700, 400);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Client App Provisioner";
            this.tabControlBottom.ResumeLayout(false);
            this.tabResponse.ResumeLayout(false);
            this.tabResponse.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private TextBox txtSiteUrl;
        private Label label1;
        private Label label3;
        private Label label4;
        private TextBox txtLoginUser;
        private TextBox txtPassword;
        private StatusStrip statusStrip1;
        private CheckBox chkSpecifyCredentials;
        private TextBox txtResult;
        private CheckBox chkDates;
        private TabControl tabControlBottom;
        private TabPage tabResponse;
        private CheckBox chkResponseWordWrap;
        private Panel panel1;
        private ToolTip ctlToolTip;
        private Label label5;
        private TextBox txtAppId;
        private Button btnProvisionSite;
        private GroupBox groupBox1;
        private CheckBox chkLegacyMode;
    }
}
