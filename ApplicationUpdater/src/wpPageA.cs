/*
 * One wizard page serves two steps, picked from the form's shared State each time it becomes
 * visible. In VersionSelection it downloads the update info file and lists the offered versions.
 * In any other step it downloads the chosen installer and shows its progress. Next stores the
 * chosen version's release notes, licence and installer file names on the form for the later
 * steps, then moves to ReleaseNotes.
 */
using System.Windows.Forms;
using System;
using ApplicationUpdater.Controls;

namespace ApplicationUpdater {
    /// <summary>
    /// Wizard page for the version selection and, after release notes and licence, the download
    /// of the chosen installer.
    /// </summary>
    internal class wpPageA : WizardPage {
        private Label lblTitle;
        private Label lblInfo;
        /// <summary>
        /// Set to owner-draw with variable item heights in the layout; each item holds two lines,
        /// the version and its description.
        /// </summary>
        private MultiLineListBox lbVersions;
        private ProgressBar pbDownload;
        private Button bnNext;
        private Button bnCancel;

        // versions listed in lbVersions, in the same order
        private string[] Versions;

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            if (!Visible) { return; }

            bool selection = (UpdaterForm.State == UpdaterState.VersionSelection);
            lbVersions.Visible = selection;
            pbDownload.Visible = !selection;
            if (selection) { showVersions(); }
            else { downloadInstaller(); }
        }

        private void showVersions() {
            lblTitle.Text = "Select the version to install";
            lblInfo.Text = "Looking for updates...";
            lbVersions.Items.Clear();
            bnNext.Text = "Next >";
            bnNext.Enabled = false;
            // Refresh paints the waiting texts before the download call, which only returns its
            // result once it has finished.
            Refresh();

            // The || short-circuits, so versions are only parsed after the info file has
            // downloaded; either failure leaves Next disabled.
            if (!UpdaterForm.downloadFile(UpdaterForm.UpdateInfoFileName) || !UpdaterForm.getUtilityVersions(out Versions)) {
                lblInfo.Text = "The update server could not be reached.";
                return;
            }
            if (Versions[0] == "0.0.0.0") {
                lblInfo.Text = "There is no newer version than " + UpdaterForm.BaseVersion + ".";
                return;
            }

            lblInfo.Text = "Installed version: " + UpdaterForm.BaseVersion;
            foreach (string v in Versions) {
                lbVersions.Items.Add("Version " + v + "\r\n" + UpdaterForm.getVersionAttribute(v, frmUpdater.VersionAttribute.DESCRIPTION).Trim());
            }
            // Preselecting the first entry gives bnNext_Click a valid index before Next is
            // enabled.
            lbVersions.SelectedIndex = 0;
            bnNext.Enabled = true;
        }

        private void downloadInstaller() {
            lblTitle.Text = "Downloading the installer";
            lblInfo.Text = UpdaterForm.InstallerFileName;
            // In this step Next doubles as Retry and is enabled only after a failure.
            bnNext.Text = "Retry";
            bnNext.Enabled = false;
            Refresh();

            if (UpdaterForm.downloadFile(UpdaterForm.InstallerFileName)) {
                changeState(UpdaterState.Exit_Successful);
                return;
            }
            // the error was shown by downloadFile; the user may try again or cancel
            lblInfo.Text = "The download of " + UpdaterForm.InstallerFileName + " failed.";
            bnNext.Enabled = true;
        }

        /// <summary>
        /// Shows the progress of every download of the form's ftp client. Also raised by the
        /// silent update check on its worker thread, before this page has a window: ignored then.
        /// </summary>
        internal void ftp_DownloadProgress(object sender, ftpClient.ftpEventArgs e) {
            if (!IsHandleCreated || InvokeRequired) { return; }

            // A size of zero or less gives no scale, so the bar is only reset.
            if (e.BytesToRead <= 0) {
                pbDownload.Value = 0;
            }
            else {
                // Clamping before the casts keeps large sizes in range: 3,000,000,000 bytes gives
                // a Maximum of 2,147,483,647. Value is also held at Maximum, because a ProgressBar
                // rejects a Value above it.
                pbDownload.Maximum = (int)Math.Min(e.BytesToRead, int.MaxValue);
                pbDownload.Value = (int)Math.Min(e.BytesRead, pbDownload.Maximum);
            }
            pbDownload.Refresh();
        }

        private void bnNext_Click(object sender, EventArgs e) {
            // Here the button reads Retry and repeats the installer download.
            if (UpdaterForm.State == UpdaterState.DownloadApplication) {
                downloadInstaller();
                return;
            }

            // Versions is in list order, so the selected index picks the matching version string.
            string v = Versions[lbVersions.SelectedIndex];
            UpdaterForm.ReleaseNotesFileName = UpdaterForm.getVersionAttribute(v, frmUpdater.VersionAttribute.RELEASE_NOTES);
            UpdaterForm.LicenseFileName = UpdaterForm.getVersionAttribute(v, frmUpdater.VersionAttribute.LICENSE);
            UpdaterForm.InstallerFileName = UpdaterForm.getVersionAttribute(v, frmUpdater.VersionAttribute.INSTALLER);
            // The three file names must be stored before this state change, because the next page
            // reads them as soon as it shows.
            changeState(UpdaterState.ReleaseNotes);
        }

        private void bnCancel_Click(object sender, EventArgs e) {
            changeState(UpdaterState.Exit_Cancel);
        }

        #region Form layout

        protected override void InitializeComponent() {
            base.InitializeComponent();
            this.lblTitle = new Label();
            this.lblInfo = new Label();
            this.lbVersions = new MultiLineListBox();
            this.pbDownload = new ProgressBar();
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
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 40);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(546, 20);
            this.lblInfo.TabIndex = 1;
            // 
            // lbVersions
            // 
            this.lbVersions.DrawMode = DrawMode.OwnerDrawVariable;
            this.lbVersions.Location = new System.Drawing.Point(12, 68);
            this.lbVersions.Name = "lbVersions";
            this.lbVersions.Size = new System.Drawing.Size(546, 310);
            this.lbVersions.TabIndex = 2;
            // 
            // pbDownload
            // 
            this.pbDownload.Location = new System.Drawing.Point(12, 68);
            this.pbDownload.Name = "pbDownload";
            this.pbDownload.Size = new System.Drawing.Size(546, 23);
            this.pbDownload.TabIndex = 3;
            // 
            // bnNext
            // 
            this.bnNext.Location = new System.Drawing.Point(402, 395);
            this.bnNext.Name = "bnNext";
            this.bnNext.Size = new System.Drawing.Size(75, 23);
            this.bnNext.TabIndex = 4;
            this.bnNext.Text = "Next >";
            this.bnNext.Click += new EventHandler(this.bnNext_Click);
            // 
            // bnCancel
            // 
            this.bnCancel.Location = new System.Drawing.Point(483, 395);
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.Size = new System.Drawing.Size(75, 23);
            this.bnCancel.TabIndex = 5;
            this.bnCancel.Text = "Cancel";
            this.bnCancel.Click += new EventHandler(this.bnCancel_Click);
            // 
            // wpPageA
            // 
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lbVersions);
            this.Controls.Add(this.pbDownload);
            this.Controls.Add(this.bnNext);
            this.Controls.Add(this.bnCancel);
            this.Name = "wpPageA";
            this.Size = new System.Drawing.Size(570, 430);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
