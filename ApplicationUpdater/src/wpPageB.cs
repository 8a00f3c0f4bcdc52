/*
 * One page serves both the ReleaseNotes and LicenseCheck steps, picked from State whenever it
 * becomes visible. It downloads the file whose name the version page stored on the form and shows
 * the copy read from UpdateFilePath. Next moves from release notes to the licence, and from the
 * licence to the installer download.
 */
using System.Windows.Forms;
using System;
using System.IO;
using ApplicationUpdater.Controls;

namespace ApplicationUpdater {
    /// <summary>
    /// Wizard page that shows the release notes and then the licence of the chosen version.
    /// </summary>
    internal class wpPageB : WizardPage {
        private Label lblTitle;
        private TextBox tbText;
        private CheckBox cbAccept;
        private Button bnNext;
        private Button bnCancel;

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            if (!Visible) { return; }

            bool license = (UpdaterForm.State == UpdaterState.LicenseCheck);
            lblTitle.Text = license ? "Software license" : "Release notes";
            cbAccept.Visible = license;
            // Clearing the box each time stops an earlier acceptance from carrying over.
            cbAccept.Checked = false;
            // Release notes need no consent; in the licence step Next waits for the box.
            bnNext.Enabled = !license;
            tbText.Text = "";
            Refresh();

            string FileName = license ? UpdaterForm.LicenseFileName : UpdaterForm.ReleaseNotesFileName;
            bool loaded = UpdaterForm.downloadFile(FileName);
            if (loaded) {
                tbText.Text = File.ReadAllText(Path.Combine(UpdaterForm.UpdateFilePath, FileName));
            }
            // a licence that could not be read cannot be accepted
            cbAccept.Enabled = loaded;
        }

        private void cbAccept_CheckedChanged(object sender, EventArgs e) {
            // The box only controls Next in the licence step, where the page disables Next until
            // it is checked.
            if (UpdaterForm.State == UpdaterState.LicenseCheck) {
                bnNext.Enabled = cbAccept.Checked;
            }
        }

        private void bnNext_Click(object sender, EventArgs e) {
            if (UpdaterForm.State == UpdaterState.ReleaseNotes) {
                changeState(UpdaterState.LicenseCheck);
            }
            else {
                changeState(UpdaterState.DownloadApplication);
            }
        }

        private void bnCancel_Click(object sender, EventArgs e) {
            changeState(UpdaterState.Exit_Cancel);
        }

        #region Form layout

        protected override void InitializeComponent() {
            base.InitializeComponent();
            this.lblTitle = new Label();
            this.tbText = new TextBox();
            this.cbAccept = new CheckBox();
            this.bnNext = new Button();
            this.bnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(546, 20);
            this.lblTitle.TabIndex = 0;
            // 
            // tbText
            // 
            this.tbText.BackColor = System.Drawing.SystemColors.Window;
            this.tbText.Location = new System.Drawing.Point(12, 40);
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.ReadOnly = true;
            this.tbText.ScrollBars = ScrollBars.Vertical;
            this.tbText.Size = new System.Drawing.Size(546, 320);
            this.tbText.TabIndex = 1;
            // 
            // cbAccept
            // 
            this.cbAccept.AutoSize = true;
            this.cbAccept.Location = new System.Drawing.Point(12, 368);
            this.cbAccept.Name = "cbAccept";
            this.cbAccept.Size = new System.Drawing.Size(200, 17);
            this.cbAccept.TabIndex = 2;
            this.cbAccept.Text = "I accept the terms of the license";
            this.cbAccept.CheckedChanged += new EventHandler(this.cbAccept_CheckedChanged);
            // 
            // bnNext
            // 
            this.bnNext.Location = new System.Drawing.Point(402, 395);
            this.bnNext.Name = "bnNext";
            this.bnNext.Size = new System.Drawing.Size(75, 23);
            this.bnNext.TabIndex = 3;
            this.bnNext.Text = "Next >";
            this.bnNext.Click += new EventHandler(this.bnNext_Click);
            // 
            // bnCancel
            // 
            this.bnCancel.Location = new System.Drawing.Point(483, 395);
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.Size = new System.Drawing.Size(75, 23);
            this.bnCancel.TabIndex = 4;
            this.bnCancel.Text = "Cancel";
            this.bnCancel.Click += new EventHandler(this.bnCancel_Click);
            // 
            // wpPageB
            // 
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.cbAccept);
            this.Controls.Add(this.bnNext);
            this.Controls.Add(this.bnCancel);
            this.Name = "wpPageB";
            this.Size = new System.Drawing.Size(570, 430);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
