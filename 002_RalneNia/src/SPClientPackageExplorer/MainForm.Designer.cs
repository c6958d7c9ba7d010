using System.Windows.Forms;
using RalneNia.Controls;

namespace SPClientPackageExplorer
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
            this.label1 = new System.Windows.Forms.Label();
            this.txtDataFile = new System.Windows.Forms.TextBox();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtRootFolder = new System.Windows.Forms.TextBox();
            this.btnAddRootFolder = new System.Windows.Forms.Button();
            this.lstRootFolders = new System.Windows.Forms.ListBox();
            this.lvPackages = new RalneNia.Controls.ListViewEx();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colMaxVersion = new System.Windows.Forms.ColumnHeader();
            this.colPublisher = new System.Windows.Forms.ColumnHeader();
            this.colApiContract = new System.Windows.Forms.ColumnHeader();
            this.colUsedInBrowser = new System.Windows.Forms.ColumnHeader();
            this.colStarred = new System.Windows.Forms.ColumnHeader();
            this.colNote = new System.Windows.Forms.ColumnHeader();
            this.btnRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Data file:";
            // 
            // txtDataFile
            // 
            this.txtDataFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDataFile.Location = new System.Drawing.Point(90, 12);
            this.txtDataFile.Name = "txtDataFile";
            this.txtDataFile.Size = new System.Drawing.Size(420, 20);
            this.txtDataFile.TabIndex = 1;
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.Location = new System.Drawing.Point(516, 10);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(75, 23);
            this.btnLoad.TabIndex = 2;
            this.btnLoad.Text = "&Load";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(597, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Root folder:";
            // 
            // txtRootFolder
            // 
            this.txtRootFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRootFolder.Location = new System.Drawing.Point(90, 41);
            this.txtRootFolder.Name = "txtRootFolder";
            this.txtRootFolder.Size = new System.Drawing.Size(501, 20);
            this.txtRootFolder.TabIndex = 5;
            // 
            // btnAddRootFolder
            // 
            this.btnAddRootFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddRootFolder.Location = new System.Drawing.Point(597, 39);
            this.btnAddRootFolder.Name = "btnAddRootFolder";
            this.btnAddRootFolder.Size = new System.Drawing.Size(75, 23);
            this.btnAddRootFolder.TabIndex = 6;
            this.btnAddRootFolder.Text = "&Add";
            this.btnAddRootFolder.UseVisualStyleBackColor = true;
            this.btnAddRootFolder.Click += new System.EventHandler(this.btnAddRootFolder_Click);
            // 
            // lstRootFolders
            // 
            this.lstRootFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstRootFolders.Location = new System.Drawing.Point(90, 68);
            this.lstRootFolders.Name = "lstRootFolders";
            this.lstRootFolders.Size = new System.Drawing.Size(582, 56);
            this.lstRootFolders.TabIndex = 7;
            // 
            // lvPackages
            // 
            this.lvPackages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPackages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colMaxVersion,
            this.colPublisher,
            this.colApiContract,
            this.colUsedInBrowser,
            this.colStarred,
            this.colNote});
            this.lvPackages.FullRowSelect = true;
            this.lvPackages.HideSelection = false;
            this.lvPackages.Location = new System.Drawing.Point(12, 134);
            this.lvPackages.Name = "lvPackages";
            this.lvPackages.Size = new System.Drawing.Size(660, 286);
            this.lvPackages.TabIndex = 8;
            this.lvPackages.UseCompatibleStateImageBehavior = false;
            this.lvPackages.View = System.Windows.Forms.View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 180;
            // 
            // colMaxVersion
            // 
            this.colMaxVersion.Text = "Max Version";
            this.colMaxVersion.Width = 80;
            // 
            // colPublisher
            // 
            this.colPublisher.Text = "Publisher";
            this.colPublisher.Width = 80;
            // 
            // colApiContract
            // 
            this.colApiContract.Text = "API Contract";
            this.colApiContract.Width = 80;
            // 
            // colUsedInBrowser
            // 
            this.colUsedInBrowser.Text = "Used In Browser";
            this.colUsedInBrowser.Width = 90;
            // 
            // colStarred
            // 
            this.colStarred.Text = "Starred";
            this.colStarred.Width = 50;
            // 
            // colNote
            // 
            this.colNote.Text = "Note";
            this.colNote.Width = 90;
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Location = new System.Drawing.Point(597, 426);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 9;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 461);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtDataFile);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtRootFolder);
            this.Controls.Add(this.btnAddRootFolder);
            this.Controls.Add(this.lstRootFolders);
            this.Controls.Add(this.lvPackages);
            this.Controls.Add(this.btnRemove);
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "MainForm";
            this.Text = "SharePoint Client Package Explorer";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Label label1;
        private TextBox txtDataFile;
        private Button btnLoad;
        private Button btnSave;
        private Label label2;
        private TextBox txtRootFolder;
        private Button btnAddRootFolder;
        private ListBox lstRootFolders;
        private ListViewEx lvPackages;
        private ColumnHeader colName;
        private ColumnHeader colMaxVersion;
        private ColumnHeader colPublisher;
        private ColumnHeader colApiContract;
        private ColumnHeader colUsedInBrowser;
        private ColumnHeader colStarred;
        private ColumnHeader colNote;
        private Button btnRemove;
    }
}
