namespace P1_Plot
{
    partial class PlotTracesForm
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
            this.lvTraces = new P1_Plot.ListViewXP();
            this.columnTrace = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnLineType = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnLineWidth = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnLineColor = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnOffsetY = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.bnOK = new System.Windows.Forms.Button();
            this.bnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvTraces
            // 
            this.lvTraces.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvTraces.CheckBoxes = true;
            this.lvTraces.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTrace,
            this.columnLineType,
            this.columnLineWidth,
            this.columnLineColor,
            this.columnOffsetY});
            this.lvTraces.FullRowSelect = true;
            this.lvTraces.HideSelection = false;
            this.lvTraces.Location = new System.Drawing.Point(12, 12);
            this.lvTraces.MultiSelect = false;
            this.lvTraces.Name = "lvTraces";
            this.lvTraces.Size = new System.Drawing.Size(480, 218);
            this.lvTraces.TabIndex = 0;
            this.lvTraces.UseCompatibleStateImageBehavior = false;
            this.lvTraces.View = System.Windows.Forms.View.Details;
            // 
            // columnTrace
            // 
            this.columnTrace.Text = "Trace (Visible)";
            this.columnTrace.Width = 170;
            // 
            // columnLineType
            // 
            this.columnLineType.Tag = "2";
            this.columnLineType.Text = "Line Type";
            this.columnLineType.Width = 90;
            // 
            // columnLineWidth
            // 
            this.columnLineWidth.Tag = "3";
            this.columnLineWidth.Text = "Line Width";
            this.columnLineWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnLineWidth.Width = 70;
            // 
            // columnLineColor
            // 
            this.columnLineColor.Tag = "4";
            this.columnLineColor.Text = "Line Color";
            this.columnLineColor.Width = 70;
            // 
            // columnOffsetY
            // 
            this.columnOffsetY.Tag = "1";
            this.columnOffsetY.Text = "Y Offset";
            this.columnOffsetY.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnOffsetY.Width = 70;
            // 
            // bnOK
            // 
            this.bnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bnOK.Location = new System.Drawing.Point(336, 238);
            this.bnOK.Name = "bnOK";
            this.bnOK.Size = new System.Drawing.Size(75, 23);
            this.bnOK.TabIndex = 1;
            this.bnOK.Text = "OK";
            this.bnOK.UseVisualStyleBackColor = true;
            this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
            // 
            // bnCancel
            // 
            this.bnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnCancel.Location = new System.Drawing.Point(417, 238);
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.Size = new System.Drawing.Size(75, 23);
            this.bnCancel.TabIndex = 2;
            this.bnCancel.Text = "Cancel";
            this.bnCancel.UseVisualStyleBackColor = true;
            // 
            // PlotTracesForm
            // 
            this.AcceptButton = this.bnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnCancel;
            this.ClientSize = new System.Drawing.Size(504, 273);
            this.Controls.Add(this.bnCancel);
            this.Controls.Add(this.bnOK);
            this.Controls.Add(this.lvTraces);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlotTracesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Traces";
            this.ResumeLayout(false);

        }

        #endregion

        private ListViewXP lvTraces;
        private System.Windows.Forms.ColumnHeader columnTrace;
        private System.Windows.Forms.ColumnHeader columnLineType;
        private System.Windows.Forms.ColumnHeader columnLineWidth;
        private System.Windows.Forms.ColumnHeader columnLineColor;
        private System.Windows.Forms.ColumnHeader columnOffsetY;
        private System.Windows.Forms.Button bnOK;
        private System.Windows.Forms.Button bnCancel;
    }
}
