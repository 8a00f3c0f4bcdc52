namespace P1_Plot
{
    partial class csvPlot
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel3 = new P1_Plot.DbTableLayoutPanel();
            this.tableLayoutPanel6 = new P1_Plot.DbTableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pcDigital = new P1_Plot.PlotControl();
            this.pcAnalog = new P1_Plot.PlotControl();
            this.labelTitle = new System.Windows.Forms.Label();
            this.cbDigital = new System.Windows.Forms.CheckBox();
            this.labelTitleX = new System.Windows.Forms.Label();
            this.cbAnalog = new System.Windows.Forms.CheckBox();
            this.bnCollapse = new System.Windows.Forms.Button();
            this.bnCollapseFavorites = new System.Windows.Forms.Button();
            this.pSigSelection = new System.Windows.Forms.Panel();
            this.tableLayoutPanel5 = new P1_Plot.DbTableLayoutPanel();
            this.lvSignals = new P1_Plot.ListViewXP();
            this.label4 = new System.Windows.Forms.Label();
            this.tvComponents = new System.Windows.Forms.TreeView();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tlpFavorites = new System.Windows.Forms.TableLayoutPanel();
            this.listFavorites = new P1_Plot.ListFavorites();
            this.bnAddView = new System.Windows.Forms.Button();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pSigSelection.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tlpFavorites.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel6, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.pSigSelection, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.tlpFavorites, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(724, 520);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 5;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.Controls.Add(this.splitContainer1, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.labelTitle, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.cbDigital, 2, 0);
            this.tableLayoutPanel6.Controls.Add(this.labelTitleX, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.cbAnalog, 3, 0);
            this.tableLayoutPanel6.Controls.Add(this.bnCollapse, 4, 0);
            this.tableLayoutPanel6.Controls.Add(this.bnCollapseFavorites, 0, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(130, 5);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 3;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.Size = new System.Drawing.Size(365, 510);
            this.tableLayoutPanel6.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.tableLayoutPanel6.SetColumnSpan(this.splitContainer1, 5);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(1, 23);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(1);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pcDigital);
            this.splitContainer1.Panel1MinSize = 100;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pcAnalog);
            this.splitContainer1.Panel2MinSize = 100;
            this.splitContainer1.Size = new System.Drawing.Size(363, 470);
            this.splitContainer1.SplitterDistance = 139;
            this.splitContainer1.TabIndex = 0;
            // 
            // pcDigital
            // 
            this.pcDigital.ActiveAxisTitleX = "Axis";
            this.pcDigital.ActiveAxisTitleY = "Axis";
            this.pcDigital.AllowTraceDialog = false;
            this.pcDigital.ChartAreaColor = System.Drawing.Color.White;
            this.pcDigital.ChartAreaShadowColor = System.Drawing.Color.FromArgb(240, 240, 250);
            this.pcDigital.ChartAreaShadowWidth = 6;
            this.pcDigital.ChartOffsetBottom = 25;
            this.pcDigital.ChartOffsetLeft = 60;
            this.pcDigital.ChartOffsetRight = 10;
            this.pcDigital.ChartOffsetTop = 10;
            this.pcDigital.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcDigital.Location = new System.Drawing.Point(0, 0);
            this.pcDigital.Name = "pcDigital";
            this.pcDigital.PlotToolBar = null;
            this.pcDigital.Size = new System.Drawing.Size(363, 139);
            this.pcDigital.SuspendRefresh = false;
            this.pcDigital.SynchronizedPlots = new P1_Plot.PlotControl[] {
        this.pcAnalog};
            this.pcDigital.TabIndex = 0;
            this.pcDigital.OnTraceClicked += new System.EventHandler<P1_Plot.PlotControl.PlotControlEventArgs>(this.OnTraceClicked);
            // 
            // pcAnalog
            // 
            this.pcAnalog.ActiveAxisTitleX = "Axis";
            this.pcAnalog.ActiveAxisTitleY = "Axis";
            this.pcAnalog.AllowTraceDialog = false;
            this.pcAnalog.ChartAreaColor = System.Drawing.Color.White;
            this.pcAnalog.ChartAreaShadowColor = System.Drawing.Color.FromArgb(240, 240, 250);
            this.pcAnalog.ChartAreaShadowWidth = 6;
            this.pcAnalog.ChartOffsetBottom = 25;
            this.pcAnalog.ChartOffsetLeft = 60;
            this.pcAnalog.ChartOffsetRight = 10;
            this.pcAnalog.ChartOffsetTop = 10;
            this.pcAnalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcAnalog.Location = new System.Drawing.Point(0, 0);
            this.pcAnalog.Name = "pcAnalog";
            this.pcAnalog.PlotToolBar = null;
            this.pcAnalog.Size = new System.Drawing.Size(363, 327);
            this.pcAnalog.SuspendRefresh = false;
            this.pcAnalog.SynchronizedPlots = new P1_Plot.PlotControl[] {
        this.pcDigital};
            this.pcAnalog.TabIndex = 0;
            this.pcAnalog.OnTraceClicked += new System.EventHandler<P1_Plot.PlotControl.PlotControlEventArgs>(this.OnTraceClicked);
            // 
            // labelTitle
            // 
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(20, 0);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Padding = new System.Windows.Forms.Padding(38, 0, 5, 0);
            this.labelTitle.Size = new System.Drawing.Size(189, 22);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "Results";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDigital
            // 
            this.cbDigital.AutoSize = true;
            this.cbDigital.Checked = true;
            this.cbDigital.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDigital.Location = new System.Drawing.Point(215, 3);
            this.cbDigital.Margin = new System.Windows.Forms.Padding(3, 3, 10, 0);
            this.cbDigital.Name = "cbDigital";
            this.cbDigital.Size = new System.Drawing.Size(55, 17);
            this.cbDigital.TabIndex = 1;
            this.cbDigital.Text = "Digital";
            this.cbDigital.UseVisualStyleBackColor = true;
            this.cbDigital.CheckedChanged += new System.EventHandler(this.cbDigital_CheckedChanged);
            // 
            // labelTitleX
            // 
            this.labelTitleX.AutoSize = true;
            this.tableLayoutPanel6.SetColumnSpan(this.labelTitleX, 5);
            this.labelTitleX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitleX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleX.Location = new System.Drawing.Point(0, 494);
            this.labelTitleX.Margin = new System.Windows.Forms.Padding(0);
            this.labelTitleX.Name = "labelTitleX";
            this.labelTitleX.Padding = new System.Windows.Forms.Padding(60, 0, 10, 3);
            this.labelTitleX.Size = new System.Drawing.Size(365, 16);
            this.labelTitleX.TabIndex = 2;
            this.labelTitleX.Text = "Time";
            this.labelTitleX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbAnalog
            // 
            this.cbAnalog.AutoSize = true;
            this.cbAnalog.Checked = true;
            this.cbAnalog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAnalog.Location = new System.Drawing.Point(283, 3);
            this.cbAnalog.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.cbAnalog.Name = "cbAnalog";
            this.cbAnalog.Size = new System.Drawing.Size(59, 17);
            this.cbAnalog.TabIndex = 1;
            this.cbAnalog.Text = "Analog";
            this.cbAnalog.UseVisualStyleBackColor = true;
            this.cbAnalog.CheckedChanged += new System.EventHandler(this.cbAnalog_CheckedChanged);
            // 
            // bnCollapse
            // 
            this.bnCollapse.BackgroundImage = global::P1_Plot.Properties.Resources.doublearrowright;
            this.bnCollapse.FlatAppearance.BorderSize = 0;
            this.bnCollapse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bnCollapse.Location = new System.Drawing.Point(347, 2);
            this.bnCollapse.Margin = new System.Windows.Forms.Padding(2);
            this.bnCollapse.Name = "bnCollapse";
            this.bnCollapse.Size = new System.Drawing.Size(16, 18);
            this.bnCollapse.TabIndex = 0;
            this.bnCollapse.UseVisualStyleBackColor = true;
            this.bnCollapse.Click += new System.EventHandler(this.bnCollapse_Click);
            // 
            // bnCollapseFavorites
            // 
            this.bnCollapseFavorites.BackgroundImage = global::P1_Plot.Properties.Resources.doublearrowleft;
            this.bnCollapseFavorites.FlatAppearance.BorderSize = 0;
            this.bnCollapseFavorites.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bnCollapseFavorites.Location = new System.Drawing.Point(2, 2);
            this.bnCollapseFavorites.Margin = new System.Windows.Forms.Padding(2);
            this.bnCollapseFavorites.Name = "bnCollapseFavorites";
            this.bnCollapseFavorites.Size = new System.Drawing.Size(16, 18);
            this.bnCollapseFavorites.TabIndex = 0;
            this.bnCollapseFavorites.UseVisualStyleBackColor = true;
            this.bnCollapseFavorites.Click += new System.EventHandler(this.bnCollapseFavorites_Click);
            // 
            // pSigSelection
            // 
            this.pSigSelection.AutoSize = true;
            this.pSigSelection.Controls.Add(this.tableLayoutPanel5);
            this.pSigSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pSigSelection.Location = new System.Drawing.Point(501, 3);
            this.pSigSelection.Margin = new System.Windows.Forms.Padding(1);
            this.pSigSelection.Name = "pSigSelection";
            this.pSigSelection.Size = new System.Drawing.Size(220, 514);
            this.pSigSelection.TabIndex = 0;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel5.Controls.Add(this.lvSignals, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.tvComponents, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.label6, 1, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(220, 514);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // lvSignals
            // 
            this.lvSignals.CheckBoxes = true;
            this.lvSignals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSignals.FullRowSelect = true;
            this.lvSignals.HideSelection = false;
            this.lvSignals.Location = new System.Drawing.Point(143, 41);
            this.lvSignals.MultiSelect = false;
            this.lvSignals.Name = "lvSignals";
            this.lvSignals.Size = new System.Drawing.Size(74, 470);
            this.lvSignals.TabIndex = 1;
            this.lvSignals.UseCompatibleStateImageBehavior = false;
            this.lvSignals.View = System.Windows.Forms.View.List;
            this.lvSignals.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvSignals_ItemCheck);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.tableLayoutPanel5.SetColumnSpan(this.label4, 2);
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 3);
            this.label4.Margin = new System.Windows.Forms.Padding(3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(214, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Trace Selection";
            // 
            // tvComponents
            // 
            this.tvComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvComponents.FullRowSelect = true;
            this.tvComponents.HideSelection = false;
            this.tvComponents.Location = new System.Drawing.Point(3, 41);
            this.tvComponents.Name = "tvComponents";
            this.tvComponents.PathSeparator = ".";
            this.tvComponents.Size = new System.Drawing.Size(134, 470);
            this.tvComponents.TabIndex = 1;
            this.tvComponents.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvComponents_AfterSelect);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 22);
            this.label5.Margin = new System.Windows.Forms.Padding(3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Component";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(143, 22);
            this.label6.Margin = new System.Windows.Forms.Padding(3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Signal(s)";
            // 
            // tlpFavorites
            // 
            this.tlpFavorites.ColumnCount = 1;
            this.tlpFavorites.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFavorites.Controls.Add(this.listFavorites, 0, 1);
            this.tlpFavorites.Controls.Add(this.bnAddView, 0, 0);
            this.tlpFavorites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFavorites.Location = new System.Drawing.Point(2, 2);
            this.tlpFavorites.Margin = new System.Windows.Forms.Padding(0);
            this.tlpFavorites.Name = "tlpFavorites";
            this.tlpFavorites.RowCount = 2;
            this.tlpFavorites.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFavorites.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFavorites.Size = new System.Drawing.Size(123, 516);
            this.tlpFavorites.TabIndex = 2;
            // 
            // listFavorites
            // 
            this.listFavorites.BackColor = System.Drawing.SystemColors.Window;
            this.listFavorites.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listFavorites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listFavorites.ImageButton1 = global::P1_Plot.Properties.Resources.delete;
            this.listFavorites.ImageButton2 = global::P1_Plot.Properties.Resources.arrow;
            this.listFavorites.ItemHeight = 20;
            this.listFavorites.Location = new System.Drawing.Point(3, 32);
            this.listFavorites.Name = "listFavorites";
            this.listFavorites.Size = new System.Drawing.Size(117, 481);
            this.listFavorites.TabIndex = 0;
            this.listFavorites.Button2_Clicked += new System.EventHandler<P1_Plot.ListFavorites.ListFavoritesEventArgs>(this.listFavorites_Button2_Clicked);
            // 
            // bnAddView
            // 
            this.bnAddView.Image = global::P1_Plot.Properties.Resources.star;
            this.bnAddView.Location = new System.Drawing.Point(3, 3);
            this.bnAddView.Name = "bnAddView";
            this.bnAddView.Size = new System.Drawing.Size(90, 23);
            this.bnAddView.TabIndex = 1;
            this.bnAddView.Text = "Add View...";
            this.bnAddView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bnAddView.UseVisualStyleBackColor = true;
            this.bnAddView.Click += new System.EventHandler(this.bnAddView_Click);
            // 
            // csvPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel3);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "csvPlot";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(730, 526);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.pSigSelection.ResumeLayout(false);
            this.pSigSelection.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tlpFavorites.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pSigSelection;
        private System.Windows.Forms.TreeView tvComponents;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private PlotControl pcDigital;
        private PlotControl pcAnalog;
        private System.Windows.Forms.Button bnCollapse;
        private System.Windows.Forms.CheckBox cbDigital;
        private System.Windows.Forms.CheckBox cbAnalog;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelTitleX;
        private DbTableLayoutPanel tableLayoutPanel3;
        private DbTableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private DbTableLayoutPanel tableLayoutPanel6;
        private ListViewXP lvSignals;
        private System.Windows.Forms.Button bnCollapseFavorites;
        private System.Windows.Forms.TableLayoutPanel tlpFavorites;
        private System.Windows.Forms.Button bnAddView;
        public ListFavorites listFavorites;
    }
}
