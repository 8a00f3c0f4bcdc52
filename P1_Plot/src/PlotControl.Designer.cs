namespace P1_Plot
{
    partial class PlotControl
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
          this.components = new System.ComponentModel.Container();
          this.contextMenuTrace = new System.Windows.Forms.ContextMenuStrip(this.components);
          this.lineTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.solidToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.dotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.dashCaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.stairCaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.lineWidthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.point1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.point2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.point3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.point4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.point5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.lineColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.pointTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.noneToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
          this.rectangularToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.rombusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.triangleUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.triangleDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.circleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.pointSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.pointSize3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.pointSize5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.pointSize7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.pointSize9ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.pointColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.showLabelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
          this.colorDialog = new System.Windows.Forms.ColorDialog();
          this.contextMenuTrace.SuspendLayout();
          this.SuspendLayout();
          // 
          // contextMenuTrace
          // 
          this.contextMenuTrace.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineTypeToolStripMenuItem,
            this.lineWidthToolStripMenuItem,
            this.lineColorToolStripMenuItem,
            this.pointTypeToolStripMenuItem,
            this.pointSizeToolStripMenuItem,
            this.pointColorToolStripMenuItem,
            this.showLabelToolStripMenuItem});
          this.contextMenuTrace.Name = "contextMenuTrace";
          this.contextMenuTrace.Size = new System.Drawing.Size(153, 180);
          this.contextMenuTrace.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuTrace_Closed);
          // 
          // lineTypeToolStripMenuItem
          // 
          this.lineTypeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noneToolStripMenuItem,
            this.solidToolStripMenuItem,
            this.dotToolStripMenuItem,
            this.dashCaseToolStripMenuItem,
            this.stairCaseToolStripMenuItem});
          this.lineTypeToolStripMenuItem.Name = "lineTypeToolStripMenuItem";
          this.lineTypeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
          this.lineTypeToolStripMenuItem.Text = "Line Type";
          // 
          // noneToolStripMenuItem
          // 
          this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
          this.noneToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
          this.noneToolStripMenuItem.Tag = "None";
          this.noneToolStripMenuItem.Text = "None";
          this.noneToolStripMenuItem.Click += new System.EventHandler(this.lineTypeToolStripMenuItem_Click);
          // 
          // solidToolStripMenuItem
          // 
          this.solidToolStripMenuItem.Name = "solidToolStripMenuItem";
          this.solidToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
          this.solidToolStripMenuItem.Tag = "Solid";
          this.solidToolStripMenuItem.Text = "Solid";
          this.solidToolStripMenuItem.Click += new System.EventHandler(this.lineTypeToolStripMenuItem_Click);
          // 
          // dotToolStripMenuItem
          // 
          this.dotToolStripMenuItem.Name = "dotToolStripMenuItem";
          this.dotToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
          this.dotToolStripMenuItem.Tag = "Dot";
          this.dotToolStripMenuItem.Text = "Dot";
          this.dotToolStripMenuItem.Click += new System.EventHandler(this.lineTypeToolStripMenuItem_Click);
          // 
          // dashCaseToolStripMenuItem
          // 
          this.dashCaseToolStripMenuItem.Name = "dashCaseToolStripMenuItem";
          this.dashCaseToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
          this.dashCaseToolStripMenuItem.Tag = "Dash";
          this.dashCaseToolStripMenuItem.Text = "Dash";
          this.dashCaseToolStripMenuItem.Click += new System.EventHandler(this.lineTypeToolStripMenuItem_Click);
          // 
          // stairCaseToolStripMenuItem
          // 
          this.stairCaseToolStripMenuItem.Name = "stairCaseToolStripMenuItem";
          this.stairCaseToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
          this.stairCaseToolStripMenuItem.Tag = "StairCase";
          this.stairCaseToolStripMenuItem.Text = "Stair Case";
          this.stairCaseToolStripMenuItem.Click += new System.EventHandler(this.lineTypeToolStripMenuItem_Click);
          // 
          // lineWidthToolStripMenuItem
          // 
          this.lineWidthToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.point1ToolStripMenuItem,
            this.point2ToolStripMenuItem,
            this.point3ToolStripMenuItem,
            this.point4ToolStripMenuItem,
            this.point5ToolStripMenuItem});
          this.lineWidthToolStripMenuItem.Name = "lineWidthToolStripMenuItem";
          this.lineWidthToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
          this.lineWidthToolStripMenuItem.Tag = "1";
          this.lineWidthToolStripMenuItem.Text = "Line Width";
          // 
          // point1ToolStripMenuItem
          // 
          this.point1ToolStripMenuItem.Name = "point1ToolStripMenuItem";
          this.point1ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
          this.point1ToolStripMenuItem.Tag = "1";
          this.point1ToolStripMenuItem.Text = "1 Point";
          this.point1ToolStripMenuItem.Click += new System.EventHandler(this.lineWidthToolStripMenuItem_Click);
          // 
          // point2ToolStripMenuItem
          // 
          this.point2ToolStripMenuItem.Name = "point2ToolStripMenuItem";
          this.point2ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
          this.point2ToolStripMenuItem.Tag = "2";
          this.point2ToolStripMenuItem.Text = "2 Points";
          this.point2ToolStripMenuItem.Click += new System.EventHandler(this.lineWidthToolStripMenuItem_Click);
          // 
          // point3ToolStripMenuItem
          // 
          this.point3ToolStripMenuItem.Name = "point3ToolStripMenuItem";
          this.point3ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
          this.point3ToolStripMenuItem.Tag = "3";
          this.point3ToolStripMenuItem.Text = "3 Points";
          this.point3ToolStripMenuItem.Click += new System.EventHandler(this.lineWidthToolStripMenuItem_Click);
          // 
          // point4ToolStripMenuItem
          // 
          this.point4ToolStripMenuItem.Name = "point4ToolStripMenuItem";
          this.point4ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
          this.point4ToolStripMenuItem.Tag = "4";
          this.point4ToolStripMenuItem.Text = "4 Points";
          this.point4ToolStripMenuItem.Click += new System.EventHandler(this.lineWidthToolStripMenuItem_Click);
          // 
          // point5ToolStripMenuItem
          // 
          this.point5ToolStripMenuItem.Name = "point5ToolStripMenuItem";
          this.point5ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
          this.point5ToolStripMenuItem.Tag = "5";
          this.point5ToolStripMenuItem.Text = "5 Points";
          this.point5ToolStripMenuItem.Click += new System.EventHandler(this.lineWidthToolStripMenuItem_Click);
          // 
          // lineColorToolStripMenuItem
          // 
          this.lineColorToolStripMenuItem.Name = "lineColorToolStripMenuItem";
          this.lineColorToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
          this.lineColorToolStripMenuItem.Text = "Line Color...";
          this.lineColorToolStripMenuItem.Click += new System.EventHandler(this.lineColorToolStripMenuItem_Click);
          // 
          // pointTypeToolStripMenuItem
          // 
          this.pointTypeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noneToolStripMenuItem1,
            this.rectangularToolStripMenuItem,
            this.rombusToolStripMenuItem,
            this.triangleUpToolStripMenuItem,
            this.triangleDownToolStripMenuItem,
            this.circleToolStripMenuItem});
          this.pointTypeToolStripMenuItem.Name = "pointTypeToolStripMenuItem";
          this.pointTypeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
          this.pointTypeToolStripMenuItem.Text = "Point Type";
          // 
          // noneToolStripMenuItem1
          // 
          this.noneToolStripMenuItem1.Name = "noneToolStripMenuItem1";
          this.noneToolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
          this.noneToolStripMenuItem1.Tag = "None";
          this.noneToolStripMenuItem1.Text = "None";
          this.noneToolStripMenuItem1.Click += new System.EventHandler(this.pointTypeToolStripMenuItem_Click);
          // 
          // rectangularToolStripMenuItem
          // 
          this.rectangularToolStripMenuItem.Name = "rectangularToolStripMenuItem";
          this.rectangularToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
          this.rectangularToolStripMenuItem.Tag = "Rectangular";
          this.rectangularToolStripMenuItem.Text = "Rectangular";
          this.rectangularToolStripMenuItem.Click += new System.EventHandler(this.pointTypeToolStripMenuItem_Click);
          // 
          // rombusToolStripMenuItem
          // 
          this.rombusToolStripMenuItem.Name = "rombusToolStripMenuItem";
          this.rombusToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
          this.rombusToolStripMenuItem.Tag = "Rombus";
          this.rombusToolStripMenuItem.Text = "Rombus";
          this.rombusToolStripMenuItem.Click += new System.EventHandler(this.pointTypeToolStripMenuItem_Click);
          // 
          // triangleUpToolStripMenuItem
          // 
          this.triangleUpToolStripMenuItem.Name = "triangleUpToolStripMenuItem";
          this.triangleUpToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
          this.triangleUpToolStripMenuItem.Tag = "TriangleUp";
          this.triangleUpToolStripMenuItem.Text = "Triangle Up";
          this.triangleUpToolStripMenuItem.Click += new System.EventHandler(this.pointTypeToolStripMenuItem_Click);
          // 
          // triangleDownToolStripMenuItem
          // 
          this.triangleDownToolStripMenuItem.Name = "triangleDownToolStripMenuItem";
          this.triangleDownToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
          this.triangleDownToolStripMenuItem.Tag = "TriangleDown";
          this.triangleDownToolStripMenuItem.Text = "Triangle Down";
          this.triangleDownToolStripMenuItem.Click += new System.EventHandler(this.pointTypeToolStripMenuItem_Click);
          // 
          // circleToolStripMenuItem
          // 
          this.circleToolStripMenuItem.Name = "circleToolStripMenuItem";
          this.circleToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
          this.circleToolStripMenuItem.Tag = "Circle";
          this.circleToolStripMenuItem.Text = "Circle";
          this.circleToolStripMenuItem.Click += new System.EventHandler(this.pointTypeToolStripMenuItem_Click);
          // 
          // pointSizeToolStripMenuItem
          // 
          this.pointSizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pointSize3ToolStripMenuItem,
            this.pointSize5ToolStripMenuItem,
            this.pointSize7ToolStripMenuItem,
            this.pointSize9ToolStripMenuItem});
          this.pointSizeToolStripMenuItem.Name = "pointSizeToolStripMenuItem";
          this.pointSizeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
          this.pointSizeToolStripMenuItem.Text = "Point Size";
          // 
          // pointSize3ToolStripMenuItem
          // 
          this.pointSize3ToolStripMenuItem.Name = "pointSize3ToolStripMenuItem";
          this.pointSize3ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
          this.pointSize3ToolStripMenuItem.Tag = "3";
          this.pointSize3ToolStripMenuItem.Text = "3 Points";
          this.pointSize3ToolStripMenuItem.Click += new System.EventHandler(this.pointSizeToolStripMenuItem_Click);
          // 
          // pointSize5ToolStripMenuItem
          // 
          this.pointSize5ToolStripMenuItem.Name = "pointSize5ToolStripMenuItem";
          this.pointSize5ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
          this.pointSize5ToolStripMenuItem.Tag = "5";
          this.pointSize5ToolStripMenuItem.Text = "5 Points";
          this.pointSize5ToolStripMenuItem.Click += new System.EventHandler(this.pointSizeToolStripMenuItem_Click);
          // 
          // pointSize7ToolStripMenuItem
          // 
          this.pointSize7ToolStripMenuItem.Name = "pointSize7ToolStripMenuItem";
          this.pointSize7ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
          this.pointSize7ToolStripMenuItem.Tag = "7";
          this.pointSize7ToolStripMenuItem.Text = "7 Points";
          this.pointSize7ToolStripMenuItem.Click += new System.EventHandler(this.pointSizeToolStripMenuItem_Click);
          // 
          // pointSize9ToolStripMenuItem
          // 
          this.pointSize9ToolStripMenuItem.Name = "pointSize9ToolStripMenuItem";
          this.pointSize9ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
          this.pointSize9ToolStripMenuItem.Tag = "9";
          this.pointSize9ToolStripMenuItem.Text = "9 Points";
          this.pointSize9ToolStripMenuItem.Click += new System.EventHandler(this.pointSizeToolStripMenuItem_Click);
          // 
          // pointColorToolStripMenuItem
          // 
          this.pointColorToolStripMenuItem.Name = "pointColorToolStripMenuItem";
          this.pointColorToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
          this.pointColorToolStripMenuItem.Text = "Point Color...";
          this.pointColorToolStripMenuItem.Click += new System.EventHandler(this.pointColorToolStripMenuItem_Click);
          // 
          // showLabelToolStripMenuItem
          // 
          this.showLabelToolStripMenuItem.Name = "showLabelToolStripMenuItem";
          this.showLabelToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
          this.showLabelToolStripMenuItem.Text = "Show Label";
          this.showLabelToolStripMenuItem.Click += new System.EventHandler(this.showLabelToolStripMenuItem_Click);
          // 
          // PlotControl
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.DoubleBuffered = true;
          this.Name = "PlotControl";
          this.Size = new System.Drawing.Size(200, 150);
          this.contextMenuTrace.ResumeLayout(false);
          this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuTrace;
        private System.Windows.Forms.ToolStripMenuItem lineColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lineWidthToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem point1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem point2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem point3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem point4ToolStripMenuItem;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.ToolStripMenuItem lineTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem solidToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dotToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dashCaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stairCaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem rectangularToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rombusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem triangleUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem triangleDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem circleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showLabelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem point5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointSize3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointSize5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointSize7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointSize9ToolStripMenuItem;
    }
}
