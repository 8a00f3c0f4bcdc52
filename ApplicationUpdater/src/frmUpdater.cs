/*
 * Wizard form that hosts two pages and switches between them through a shared UpdaterState: a page
 * sets State and raises OnStateChange, and the form's handler hides that page and shows the one
 * for the new state, or closes the dialog on an exit state. It owns the FTP client, whose progress
 * events go to page A, and reads the downloaded update-info XML. getUtilityVersions lists versions
 * newer than BaseVersion, getVersionAttribute reads one field of a version entry, and
 * checkSilentlyForUpdates combines the download and the list for the background check.
 */
using System.Windows.Forms;
using System.Xml;
using System.Net.Cache;
using System.IO;
using System;
using System.Collections.Generic;
using ApplicationUpdater.Controls;
using System.Text;

namespace ApplicationUpdater {
    internal class frmUpdater : Form {
        private wpPageA wpA;
        private wpPageB wpB;

        private System.ComponentModel.IContainer components = null;

        internal string UpdateFilePath;
        internal string UpdateInfoFileName;
        internal string LicenseFileName;
        internal string ReleaseNotesFileName;
        internal string InstallerFileName;
        internal string BaseVersion;

        /// <summary>
        /// Written by the pages through changeState before they raise OnStateChange, and read by
        /// the handler to pick the next page.
        /// </summary>
        internal UpdaterState State;

        internal ftpClient ftp;

        public frmUpdater() {
            InitializeComponent();

            ftp = new ftpClient();

            State = UpdaterState.VersionSelection;

            wpA = new wpPageA();
            AddPage(wpA);
            wpA.OnStateChange += new EventHandler(OnStateChange);

            wpB = new wpPageB();
            AddPage(wpB);
            wpB.OnStateChange += new EventHandler(OnStateChange);

            ftp.DownloadProgress += new EventHandler<ftpClient.ftpEventArgs>(wpA.ftp_DownloadProgress);
        }

        /// <summary>
        /// The sender is hidden first and may be shown again at once; when page A moves from
        /// VersionSelection to DownloadApplication it is hidden and then made visible again.
        /// Setting DialogResult on the exit states also ends ShowDialog.
        /// </summary>
        internal void OnStateChange(object sender, EventArgs e) {

            ((WizardPage)sender).Visible = false;

            switch (State) {
                case UpdaterState.VersionSelection:           this.Text = "Updater - Select Version";   wpA.Visible = true; break;
                case UpdaterState.DownloadApplication:        this.Text = "Updater - Download Installer"; wpA.Visible = true; break;
                case UpdaterState.ReleaseNotes:               this.Text = "Updater - Release Notes";    wpB.Visible = true; break;
                case UpdaterState.LicenseCheck:               this.Text = "Updater - Software License"; wpB.Visible = true; break;
                case UpdaterState.Exit_Successful:            this.DialogResult = DialogResult.OK;      this.Close(); break;
                case UpdaterState.Exit_Cancel:                this.DialogResult = DialogResult.Cancel;  this.Close(); break;
            }
        }

        /// <summary>
        /// On failure the FTP error text is shown to the user and false is returned.
        /// </summary>
        internal bool downloadFile(string FileName) {
            if (ftp.Download(UpdateFilePath, FileName)) {
                return true;
            }
            else {
                MessageBox.Show(ftp.LastError, "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        internal bool checkSilentlyForUpdates() {
            if (!ftp.Download(UpdateFilePath, UpdateInfoFileName)) {
                return false;
            }
            string[] list;
            getUtilityVersions(out list);
            if( list[0] != "0.0.0.0") {
                return true;
            }
            else {
                return false;
            }
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            // Passing wpB as the sender hides it and shows the page for the current State, which
            // starts as VersionSelection, so page A appears first.
            OnStateChange(wpB, EventArgs.Empty);
        }


        #region Non Standard Updater Code
        
        /// <summary>
        /// Pages are added hidden and fill the client area; only OnStateChange makes one visible.
        /// </summary>
        private void AddPage(WizardPage wp) {
            this.SuspendLayout();
            this.Controls.Add(wp);
            wp.Dock = DockStyle.Fill;
            wp.Visible = false;
            this.ResumeLayout(false);
        }

        #endregion

        #region XML file methods for version file interpretation

        /// <summary>
        /// A missing file returns false instead of throwing; the path is joined with a backslash.
        /// </summary>
        private bool loadXmlFile(ref XmlDocument XmlDoc) {
            string FullFilePath = UpdateFilePath + "\\" + UpdateInfoFileName;
            if (!System.IO.File.Exists(FullFilePath)) {
                return false;
            }

            XmlDoc.Load(FullFilePath);
            return true;
        }

        internal bool getUtilityVersions( out string[] list ) {
            list = null;
            XmlDocument doc = new XmlDocument();
            if (!loadXmlFile(ref doc)) {
                return false;
            }

            XmlNodeList xlist = doc.SelectNodes("updates/version");

            StringBuilder s = new StringBuilder();
            string newVersion;
            foreach (XmlNode node in xlist) {
                newVersion = node.Attributes["version"].Value;
                if (compareVersions(newVersion, BaseVersion)) {                        // only add if newer than current version
                    s.Append(newVersion);
                    s.Append("\n");
                }
            }
            if( s.Length == 0 ) {
                s.Append("0.0.0.0");
                s.Append("\n");
            }

            // Dropping the trailing newline keeps Split from adding an empty last element.
            s.Remove(s.ToString().LastIndexOf('\n'), 1);
            list = s.ToString().Split('\n');
            return true;
        }

        internal enum VersionAttribute { 
            RELEASE_NOTES,
            LICENSE,
            INSTALLER,
            DESCRIPTION
        }
        
        /// <summary>
        /// Returns "" when the file is missing or no entry matches; the first matching entry wins.
        /// DESCRIPTION is the element's inner text, and a missing attribute makes the indexer
        /// return null, so reading its Value throws.
        /// </summary>
        internal string getVersionAttribute(string Version, VersionAttribute attr)
        {
            XmlDocument doc = new XmlDocument();
            if (!loadXmlFile(ref doc)) {
                return "";
            }

            XmlNodeList xlist = doc.SelectNodes("updates/version");
            
            string ver;
            string att;
            foreach (XmlNode node in xlist) {
                ver = node.Attributes["version"].Value;

                if (ver == Version) {
                    switch (attr) {
                        case VersionAttribute.DESCRIPTION: att = node.InnerText; break;
                        case VersionAttribute.INSTALLER: att = node.Attributes["file"].Value; break;
                        case VersionAttribute.RELEASE_NOTES: att = node.Attributes["notes"].Value; break;
                        case VersionAttribute.LICENSE: att = node.Attributes["license"].Value; break;
                        default: att = ""; break;
                    }
                    return att;
                }
            }

            return "";
        }

        private bool compareVersions(string s1, string s2) {
            int[] v1 = getVersionNumbers(s1); // extracts the version number into four ints (1.0.0.0 = [1,0,0,0])
            int[] v2 = getVersionNumbers(s2);

            if (v1[0] > v2[0]) { return true; }             // major version check
            else if (v1[0] < v2[0]) { return false; }

            if (v1[1] > v2[1]) { return true; }             // minor version check
            else if (v1[1] < v2[1]) { return false; }

            if (v1[2] > v2[2]) { return true; }             // release version check
            else if (v1[2] < v2[2]) { return false; }

            if (v1[3] > v2[3]) { return true; }             // build version check
            else { return false; }
        }

        private int[] getVersionNumbers(string s) {

            int[] arr = { 0,0,0,0 };

            string[] sub = s.Split('.');
            if (sub.Length != 4) { return arr; }                // error, illegal format

            for (int i = 0; i < sub.Length; i++) {
                arr[i] = Convert.ToInt32(sub[i]);
            }

            return arr;
        }

        #endregion

        #region Form layout

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A fixed 570x430 dialog with no control box, so it has no close button and ends only
        /// through the pages' exit states.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 430);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmUpdater";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Updater";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
