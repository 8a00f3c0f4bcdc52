namespace HybridCSVReader
{
    partial class frmCSVReader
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
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileHistorySeparator = new System.Windows.Forms.ToolStripSeparator();
            this.fileHistory1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileHistory2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileHistory3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileHistory4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileHistory5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plotToolStrip = new P1_Plot.PlotToolStrip();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpPlot = new System.Windows.Forms.TabPage();
            this.csvPlot = new P1_Plot.csvPlot();
            this.tpStatistics = new System.Windows.Forms.TabPage();
            this.splitStatistics = new System.Windows.Forms.SplitContainer();
            this.lvStatistics = new System.Windows.Forms.ListView();
            this.columnFigure = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnUnit = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnShare = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.pcStatistic = new P1_Plot.PlotControl();
            this.flpStatistic = new System.Windows.Forms.FlowLayoutPanel();
            this.labelFigure = new System.Windows.Forms.Label();
            this.cbFigure = new System.Windows.Forms.ComboBox();
            this.labelInterval = new System.Windows.Forms.Label();
            this.cbInterval = new System.Windows.Forms.ComboBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tsslRenewable = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslGenOpHours = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tpPlot.SuspendLayout();
            this.tpStatistics.SuspendLayout();
            this.splitStatistics.Panel1.SuspendLayout();
            this.splitStatistics.Panel2.SuspendLayout();
            this.splitStatistics.SuspendLayout();
            this.flpStatistic.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(984, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.fileHistorySeparator,
            this.fileHistory1ToolStripMenuItem,
            this.fileHistory2ToolStripMenuItem,
            this.fileHistory3ToolStripMenuItem,
            this.fileHistory4ToolStripMenuItem,
            this.fileHistory5ToolStripMenuItem,
            this.exitSeparator,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // fileHistorySeparator
            // 
            this.fileHistorySeparator.Name = "fileHistorySeparator";
            this.fileHistorySeparator.Size = new System.Drawing.Size(152, 6);
            // 
            // fileHistory1ToolStripMenuItem
            // 
            this.fileHistory1ToolStripMenuItem.Name = "fileHistory1ToolStripMenuItem";
            this.fileHistory1ToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.fileHistory1ToolStripMenuItem.Click += new System.EventHandler(this.fileHistoryToolStripMenuItem_Click);
            // 
            // fileHistory2ToolStripMenuItem
            // 
            this.fileHistory2ToolStripMenuItem.Name = "fileHistory2ToolStripMenuItem";
            this.fileHistory2ToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.fileHistory2ToolStripMenuItem.Click += new System.EventHandler(this.fileHistoryToolStripMenuItem_Click);
            // 
            // fileHistory3ToolStripMenuItem
            // 
            this.fileHistory3ToolStripMenuItem.Name = "fileHistory3ToolStripMenuItem";
            this.fileHistory3ToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.fileHistory3ToolStripMenuItem.Click += new System.EventHandler(this.fileHistoryToolStripMenuItem_Click);
            // 
            // fileHistory4ToolStripMenuItem
            // 
            this.fileHistory4ToolStripMenuItem.Name = "fileHistory4ToolStripMenuItem";
            this.fileHistory4ToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.fileHistory4ToolStripMenuItem.Click += new System.EventHandler(this.fileHistoryToolStripMenuItem_Click);
            // 
            // fileHistory5ToolStripMenuItem
            // 
            this.fileHistory5ToolStripMenuItem.Name = "fileHistory5ToolStripMenuItem";
            this.fileHistory5ToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.fileHistory5ToolStripMenuItem.Click += new System.EventHandler(this.fileHistoryToolStripMenuItem_Click);
            // 
            // exitSeparator
            // 
            this.exitSeparator.Name = "exitSeparator";
            this.exitSeparator.Size = new System.Drawing.Size(152, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdatesToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for &Updates...";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // plotToolStrip
            // 
            this.plotToolStrip.Location = new System.Drawing.Point(0, 24);
            this.plotToolStrip.Name = "plotToolStrip";
            this.plotToolStrip.Size = new System.Drawing.Size(984, 25);
            this.plotToolStrip.TabIndex = 1;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tpPlot);
            this.tabControl.Controls.Add(this.tpStatistics);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 49);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(984, 590);
            this.tabControl.TabIndex = 2;
            // 
            // tpPlot
            // 
            this.tpPlot.Controls.Add(this.csvPlot);
            this.tpPlot.Location = new System.Drawing.Point(4, 22);
            this.tpPlot.Name = "tpPlot";
            this.tpPlot.Size = new System.Drawing.Size(976, 564);
            this.tpPlot.TabIndex = 0;
            this.tpPlot.Text = "Plot";
            this.tpPlot.UseVisualStyleBackColor = true;
            // 
            // csvPlot
            // 
            this.csvPlot.AllowTraceDialog = true;
            this.csvPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.csvPlot.Location = new System.Drawing.Point(0, 0);
            this.csvPlot.Name = "csvPlot";
            this.csvPlot.PlotToolBar = this.plotToolStrip;
            this.csvPlot.Size = new System.Drawing.Size(976, 564);
            this.csvPlot.TabIndex = 0;
            // 
            // tpStatistics
            // 
            this.tpStatistics.Controls.Add(this.splitStatistics);
            this.tpStatistics.Location = new System.Drawing.Point(4, 22);
            this.tpStatistics.Name = "tpStatistics";
            this.tpStatistics.Size = new System.Drawing.Size(976, 564);
            this.tpStatistics.TabIndex = 1;
            this.tpStatistics.Text = "Statistics";
            this.tpStatistics.UseVisualStyleBackColor = true;
            // 
            // splitStatistics
            // 
            this.splitStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitStatistics.Location = new System.Drawing.Point(0, 0);
            this.splitStatistics.Name = "splitStatistics";
            // 
            // splitStatistics.Panel1
            // 
            this.splitStatistics.Panel1.Controls.Add(this.lvStatistics);
            // 
            // splitStatistics.Panel2
            // 
            this.splitStatistics.Panel2.Controls.Add(this.pcStatistic);
            this.splitStatistics.Panel2.Controls.Add(this.flpStatistic);
            this.splitStatistics.Size = new System.Drawing.Size(976, 564);
            this.splitStatistics.SplitterDistance = 420;
            this.splitStatistics.TabIndex = 0;
            // 
            // lvStatistics
            // 
            this.lvStatistics.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnFigure,
            this.columnValue,
            this.columnUnit,
            this.columnShare});
            this.lvStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStatistics.FullRowSelect = true;
            this.lvStatistics.Location = new System.Drawing.Point(0, 0);
            this.lvStatistics.Name = "lvStatistics";
            this.lvStatistics.Size = new System.Drawing.Size(420, 564);
            this.lvStatistics.TabIndex = 0;
            this.lvStatistics.UseCompatibleStateImageBehavior = false;
            this.lvStatistics.View = System.Windows.Forms.View.Details;
            // 
            // columnFigure
            // 
            this.columnFigure.Text = "Figure";
            this.columnFigure.Width = 180;
            // 
            // columnValue
            // 
            this.columnValue.Text = "Value";
            this.columnValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnValue.Width = 80;
            // 
            // columnUnit
            // 
            this.columnUnit.Text = "Unit";
            this.columnUnit.Width = 70;
            // 
            // columnShare
            // 
            this.columnShare.Text = "Share";
            this.columnShare.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnShare.Width = 60;
            // 
            // pcStatistic
            // 
            this.pcStatistic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcStatistic.Location = new System.Drawing.Point(0, 29);
            this.pcStatistic.Name = "pcStatistic";
            this.pcStatistic.Size = new System.Drawing.Size(552, 535);
            this.pcStatistic.TabIndex = 1;
            // 
            // flpStatistic
            // 
            this.flpStatistic.AutoSize = true;
            this.flpStatistic.Controls.Add(this.labelFigure);
            this.flpStatistic.Controls.Add(this.cbFigure);
            this.flpStatistic.Controls.Add(this.labelInterval);
            this.flpStatistic.Controls.Add(this.cbInterval);
            this.flpStatistic.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpStatistic.Location = new System.Drawing.Point(0, 0);
            this.flpStatistic.Name = "flpStatistic";
            this.flpStatistic.Size = new System.Drawing.Size(552, 29);
            this.flpStatistic.TabIndex = 0;
            // 
            // labelFigure
            // 
            this.labelFigure.AutoSize = true;
            this.labelFigure.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.labelFigure.Name = "labelFigure";
            this.labelFigure.Size = new System.Drawing.Size(39, 13);
            this.labelFigure.TabIndex = 0;
            this.labelFigure.Text = "Figure:";
            // 
            // cbFigure
            // 
            this.cbFigure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFigure.Name = "cbFigure";
            this.cbFigure.Size = new System.Drawing.Size(150, 21);
            this.cbFigure.TabIndex = 1;
            this.cbFigure.SelectedIndexChanged += new System.EventHandler(this.cbStatistic_SelectedIndexChanged);
            // 
            // labelInterval
            // 
            this.labelInterval.AutoSize = true;
            this.labelInterval.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new System.Drawing.Size(45, 13);
            this.labelInterval.TabIndex = 2;
            this.labelInterval.Text = "Interval:";
            // 
            // cbInterval
            // 
            this.cbInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInterval.Name = "cbInterval";
            this.cbInterval.Size = new System.Drawing.Size(100, 21);
            this.cbInterval.TabIndex = 3;
            this.cbInterval.SelectedIndexChanged += new System.EventHandler(this.cbStatistic_SelectedIndexChanged);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslRenewable,
            this.tsslGenOpHours});
            this.statusStrip.Location = new System.Drawing.Point(0, 639);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(984, 22);
            this.statusStrip.TabIndex = 3;
            // 
            // tsslRenewable
            // 
            this.tsslRenewable.Name = "tsslRenewable";
            this.tsslRenewable.Size = new System.Drawing.Size(200, 17);
            // 
            // tsslGenOpHours
            // 
            this.tsslGenOpHours.Name = "tsslGenOpHours";
            this.tsslGenOpHours.Size = new System.Drawing.Size(200, 17);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "CSV log (*.csv)|*.csv|All files (*.*)|*.*";
            this.openFileDialog.Title = "Open Log";
            // 
            // frmCSVReader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.plotToolStrip);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.statusStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "frmCSVReader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Hybrid CSV Reader";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tpPlot.ResumeLayout(false);
            this.tpStatistics.ResumeLayout(false);
            this.splitStatistics.Panel1.ResumeLayout(false);
            this.splitStatistics.Panel2.ResumeLayout(false);
            this.splitStatistics.Panel2.PerformLayout();
            this.splitStatistics.ResumeLayout(false);
            this.flpStatistic.ResumeLayout(false);
            this.flpStatistic.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator fileHistorySeparator;
        private System.Windows.Forms.ToolStripMenuItem fileHistory1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileHistory2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileHistory3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileHistory4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileHistory5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator exitSeparator;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private P1_Plot.PlotToolStrip plotToolStrip;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tpPlot;
        private P1_Plot.csvPlot csvPlot;
        private System.Windows.Forms.TabPage tpStatistics;
        private System.Windows.Forms.SplitContainer splitStatistics;
        private System.Windows.Forms.ListView lvStatistics;
        private System.Windows.Forms.ColumnHeader columnFigure;
        private System.Windows.Forms.ColumnHeader columnValue;
        private System.Windows.Forms.ColumnHeader columnUnit;
        private System.Windows.Forms.ColumnHeader columnShare;
        private P1_Plot.PlotControl pcStatistic;
        private System.Windows.Forms.FlowLayoutPanel flpStatistic;
        private System.Windows.Forms.Label labelFigure;
        private System.Windows.Forms.ComboBox cbFigure;
        private System.Windows.Forms.Label labelInterval;
        private System.Windows.Forms.ComboBox cbInterval;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel tsslRenewable;
        private System.Windows.Forms.ToolStripStatusLabel tsslGenOpHours;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
