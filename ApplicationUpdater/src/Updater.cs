/*
 * Public entry point that wraps the internal updater form, which is created in the constructor and
 * released through Dispose. Its properties forward settings into the form and the form's FTP
 * client, ShowDialog runs the wizard, and checkSilentlyForUpdates runs the form's version check on
 * a background worker. When that check finds a newer version, the user is asked, and on Yes
 * OnUpdatesAvailable is raised.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net.Cache;
using System.ComponentModel;

namespace ApplicationUpdater
{
    public class Updater
    {
        private frmUpdater frm;

        #region Properties

        public string BaseVersion
        {
            get { return this.frm.BaseVersion; }
            set { this.frm.BaseVersion = value; }
        }

        public string AppDataPath
        {
            // Write-only: downloads go into an "Updates" subfolder of the given path.
            set { this.frm.UpdateFilePath = System.IO.Path.Combine(value, "Updates"); }
        }

        public string InstallerFile
        {
            // Local path where the downloaded installer is expected; ShowDialog checks that it
            // exists.
            get { return System.IO.Path.Combine(this.frm.UpdateFilePath, this.frm.InstallerFileName); }
        }

        #endregion

        #region Infomation of Server

        public string UpdateInfoFileName
        {
            get { return this.frm.UpdateInfoFileName; }
            set { this.frm.UpdateInfoFileName = value; }
        }

        public string ftpServerIP
        {
            get { return frm.ftp.ftpServerIP; }
            set { frm.ftp.ftpServerIP = value; }
        }

        public string ftpUserID
        {
            get { return frm.ftp.ftpUserID; }
            set { frm.ftp.ftpUserID = value; }
        }

        public string ftpPassword
        {
            get { return frm.ftp.ftpPassword; }
            set { frm.ftp.ftpPassword = value; }
        }
        #endregion

        /// <summary>
        /// Defaults that callers replace through the properties before showing the dialog or
        /// starting a check.
        /// </summary>
        public Updater()
        {
            frm = new frmUpdater();

            AppDataPath = "C:";
            BaseVersion = "1.0.0.0";
            UpdateInfoFileName = "updates.xml";

            ftpServerIP = "updates.example";
            ftpUserID = "updateuser";
            ftpPassword = "PASSWORD_PLACEHOLDER";
        }

        public DialogResult ShowDialog()
        {
            DialogResult result = frm.ShowDialog();

            // even if it thinks it was successful try to make sure the expected file is actually there
            if (result == DialogResult.OK && !File.Exists(InstallerFile)) {
                result = DialogResult.Cancel;
            }
            
            return result;
        }

        public void Dispose() {
            frm.Dispose();
        }

        #region BackgroundWorker methods (for silent checking for updates)

        /// <summary>
        /// When started from the UI thread, the completion handler runs back on that thread, so its
        /// message box is shown there.
        /// </summary>
        public void checkSilentlyForUpdates() {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(this.bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_OnDone);
            bw.RunWorkerAsync();
        }

        public event EventHandler OnUpdatesAvailable;

        private void bw_DoWork(object sender, DoWorkEventArgs e) {
            // Any exception during the check counts as no update available.
            try {
                e.Result = frm.checkSilentlyForUpdates();
            }
            catch {
                e.Result = false;
            }
        }

        private void bw_OnDone(object sender, RunWorkerCompletedEventArgs e) {
            if ((bool)e.Result == false) {
                return;
            }

            DialogResult result = MessageBox.Show(
                "A new version of this software is available.\r\nDo you want to upgrade now?",
                "Software update",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result == DialogResult.No) {
                return;
            }

            // Raised only after the user answers Yes.
            if (OnUpdatesAvailable != null) {
                OnUpdatesAvailable(this, EventArgs.Empty);
            }
        }


        #endregion
    }
}
