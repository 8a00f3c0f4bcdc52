using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ApplicationUpdater;

namespace HybridCSVReader
{
    /// <summary>
    /// Main window: plots a hybrid power plant log, shows its statistics and keeps recent files,
    /// views and window place in the application settings.
    /// </summary>
    public partial class frmCSVReader : Form
    {
        private HybridStatistics Statistics;

        /// <summary>
        /// Set while a statistics run goes on. Both runs share the state of HybridStatistics, so
        /// a run asked for meanwhile waits as pending until the running one has completed.
        /// </summary>
        private bool StatisticsBusy;
        private bool OverallPending;
        private bool IntervalPending;

        public frmCSVReader()
        {
            InitializeComponent();

            Statistics = new HybridStatistics(csvPlot, lvStatistics, pcStatistic);
            Statistics.calcOverallStatsCompleted += new EventHandler(Statistics_calcOverallStatsCompleted);
            Statistics.calcIntervalStatsCompleted += new EventHandler(Statistics_calcIntervalStatsCompleted);
            cbFigure.Items.AddRange(Enum.GetNames(typeof(HybridStatistics.StatisticFigures)));
            cbFigure.SelectedItem = Statistics.StatisticFigure.ToString();
            cbInterval.Items.AddRange(Enum.GetNames(typeof(HybridStatistics.StatisticIntervals)));
            cbInterval.SelectedItem = Statistics.StatisticInterval.ToString();

            // Slot 0 is the header of the recent files, shown only while there are some.
            AppSettings.setFileHistoryMenuItems(new ToolStripItem[] {
                fileHistorySeparator,
                fileHistory1ToolStripMenuItem,
                fileHistory2ToolStripMenuItem,
                fileHistory3ToolStripMenuItem,
                fileHistory4ToolStripMenuItem,
                fileHistory5ToolStripMenuItem});
            AppSettings.getAppFormLocation(this);
            AppSettings.getFavoriteViews(csvPlot.listFavorites);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Updater updater = createUpdater();
            updater.OnUpdatesAvailable += new EventHandler(updater_OnUpdatesAvailable);
            updater.checkSilentlyForUpdates();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            AppSettings.setAppFormLocation(this);
            AppSettings.setFavoriteViews(csvPlot.listFavorites);
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Loads a log into the plot, puts it on top of the recent files and starts its
        /// statistics.
        /// </summary>
        internal void openFile(string FileName)
        {
            csvPlot.init(FileName, Path.GetFileName(FileName));
            AppSettings.updateFileHistory(FileName);
            this.Text = "Hybrid CSV Reader - " + Path.GetFileName(FileName);

            OverallPending = true;
            runStatistics();
        }

        #region *** Statistics ***

        /// <summary>
        /// Starts the pending run, the overall one first, unless a run goes on.
        /// </summary>
        private void runStatistics()
        {
            if (StatisticsBusy || csvPlot.Reader == null)
                return;

            if (OverallPending)
            {
                OverallPending = false;
                StatisticsBusy = true;
                Statistics.calcOverallStatistic();
            }
            else if (IntervalPending)
            {
                IntervalPending = false;
                StatisticsBusy = true;
                // The choice is handed over only here, since a running interval pass reads it.
                Statistics.StatisticFigure = (HybridStatistics.StatisticFigures)cbFigure.SelectedIndex;
                Statistics.StatisticInterval = (HybridStatistics.StatisticIntervals)cbInterval.SelectedIndex;
                Statistics.calcIntervalStatistic();
            }
        }

        private void Statistics_calcOverallStatsCompleted(object sender, EventArgs e)
        {
            tsslRenewable.Text = "Renewable Energy: " + Statistics.RenewableEnergy_rel.ToString("0") + " %";
            tsslGenOpHours.Text = "Generator Operating Time: " + Statistics.GenOpHours_rel.ToString("0") + " %";

            StatisticsBusy = false;
            IntervalPending = true;
            runStatistics();
        }

        private void Statistics_calcIntervalStatsCompleted(object sender, EventArgs e)
        {
            StatisticsBusy = false;
            runStatistics();
        }

        private void cbStatistic_SelectedIndexChanged(object sender, EventArgs e)
        {
            IntervalPending = true;
            runStatistics();
        }

        #endregion

        #region *** Updates ***

        /// <summary>
        /// A new Updater for each wizard run, pointed at the update server of the settings.
        /// </summary>
        private Updater createUpdater()
        {
            Updater updater = new Updater();
            updater.AppDataPath = AppSettings.getUserDataPath();
            updater.BaseVersion = AppSettings.getAppVersion();
            string Server = ConfigurationManager.AppSettings["UpdateServer"];
            if (!string.IsNullOrEmpty(Server))
                updater.ftpServerIP = Server;
            return updater;
        }

        /// <summary>
        /// Runs the update wizard; on success starts the downloaded installer and closes.
        /// </summary>
        private void showUpdater(Updater updater)
        {
            DialogResult result = updater.ShowDialog();
            string InstallerFile = result == DialogResult.OK ? updater.InstallerFile : null;
            updater.Dispose();
            if (result != DialogResult.OK)
                return;

            Process.Start(InstallerFile);
            Close();
        }

        private void updater_OnUpdatesAvailable(object sender, EventArgs e)
        {
            showUpdater((Updater)sender);
        }

        #endregion

        #region *** Menu ***

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                openFile(openFileDialog.FileName);
        }

        private void fileHistoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem Item = (ToolStripMenuItem)sender;
            string FileName = AppSettings.getFileHistory(Item);
            if (!File.Exists(FileName))
            {
                MessageBox.Show("The file " + FileName + " does not exist anymore.", "Open File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                AppSettings.removeFileHistory(Item);
                return;
            }
            openFile(FileName);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showUpdater(createUpdater());
        }

        #endregion
    }
}
