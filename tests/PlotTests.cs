/*
 * Drives the plot controls through a real form. Each test either loads a written log into a
 * csvPlot or builds a PlotControl with two crossing lines. It then calls the controls' non-public
 * mouse, key and click handlers by reflection and checks axes, traces, cursors, saved views,
 * favorites and the trace dialog. UI.Modal is given an action that opens a dialog, followed by
 * functions that act on the forms it shows, such as UI.Click on OK or Cancel. Every test gets a
 * new form from the constructor, and Dispose closes that form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using P1_Plot;
using P1_Plot.csvReader;
using Xunit;

public class PlotTests : IDisposable
{
    private Form frm;

    public PlotTests()
    {
        UI.Init();
        frm = new Form();
        frm.Size = new Size(1000, 700);
    }

    public void Dispose()
    {
        frm.Close();
        frm.Dispose();
    }

    private static readonly string[] Rows =
    {
        "01.01.2024 00:00,48,10,-100,25,0,0,0,20,500,2,1,12,0,0",
        "01.01.2024 01:00,49,12,-110,25,0,0,0,20,500,2,1,13,1,4",
        "01.01.2024 02:00,50,-5,-120,25,0,0,0,20,500,2,1,14,1,6",
        "01.01.2024 03:00,51,-7,-130,25,0,0,0,20,500,2,1,15,0,2"
    };

    private csvPlot load(string signals = null)
    {
        csvPlot p = new csvPlot();
        p.Dock = DockStyle.Fill;
        frm.Controls.Add(p);
        frm.Show();
        // With signals null nothing is plotted at first, as the first test shows; a '|' separated
        // list plots those signals at load.
        p.init(Logs.Write(Logs.Header, Rows), "Log", signals);
        // DoEvents lets pending layout and paint messages run before the test reads any sizes or
        // positions.
        Application.DoEvents();
        return p;
    }

    private static T find<T>(Control root, string name) where T : Control
    {
        return (T)root.Controls.Find(name, true)[0];
    }

    private static void invoke(object o, string method, params object[] args)
    {
        // The method is found by the runtime types of the arguments, so a MouseEventArgs selects
        // the OnMouseDown(MouseEventArgs) overload; a wrong name or type gives null here, and the
        // Invoke call then throws.
        o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);
    }

    internal static bool key(PlotControl pc, Keys k)
    {
        // A key press reaches the plot as WM_KEYDOWN on its window.
        Message m = Message.Create(pc.Handle, 0x100, IntPtr.Zero, IntPtr.Zero);
        // ProcessCmdKey sees the key first, as it would in a form. OnKeyDown is called only when
        // ProcessCmdKey returns false, and the key then counts as handled only if that handler
        // sets Handled.
        MethodInfo cmd = typeof(PlotControl).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
        object[] args = { m, k };
        if ((bool)cmd.Invoke(pc, args)) return true;
        KeyEventArgs e = new KeyEventArgs(k);
        invoke(pc, "OnKeyDown", e);
        return e.Handled;
    }

    private static void mouse(Control pc, string what, MouseButtons b, int x, int y, int delta = 0)
    {
        invoke(pc, what, new MouseEventArgs(b, 1, x, y, delta));
    }

    [Fact]
    public void LogLoadsIntoTreeAndSignalsPlotAndUnplot()
    {
        csvPlot p = load();
        TreeView tv = find<TreeView>(p, "tvComponents");
        ListView lv = find<ListView>(p, "lvSignals");
        PlotControl analog = find<PlotControl>(p, "pcAnalog");
        PlotControl digital = find<PlotControl>(p, "pcDigital");

        TreeNode root = tv.Nodes[0];
        // Root components appear in header order with "Cir" last; its path "Cir.Sub.R1" gives the
        // nodes Cir, Sub and R1, each one below the other.
        Assert.Equal(new[] { "Bat", "FMP", "FPV", "FPW", "Load", "Gen", "HCC", "Cir" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("R1", root.Nodes[7].Nodes[0].Nodes[0].Text);

        tv.SelectedNode = root.Nodes[0];
        Assert.Equal(new[] { "Voltage", "Current", "Ah", "Temperature" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text));
        lv.Items[0].Checked = true;
        lv.Items[1].Checked = true;
        lv.Items[2].Checked = true;
        // Voltage, Current and Ah fall into three different axis groups, so each checked signal
        // brings its own Y axis.
        Assert.Equal(3, analog.Traces.Count);
        Assert.Equal(3, analog.AxisY.Count);
        Assert.Equal(new[] { 48.0, 49, 50, 51 }, analog.Traces.First().DataPoints.Select(d => d.Y));

        tv.SelectedNode = root.Nodes[6];
        // Run is digital, so it lands on pcDigital and leaves the analog plot unchanged.
        lv.Items.Cast<ListViewItem>().First(i => i.Text == "Run").Checked = true;
        Assert.Equal(1, digital.Traces.Count);
        Assert.Equal(3, analog.Traces.Count);

        tv.SelectedNode = root.Nodes[0];
        // Selecting the Bat node again rebuilds the list with the boxes of the plotted signals
        // checked.
        Assert.True(lv.Items[1].Checked);
        lv.Items[1].Checked = false;
        Assert.Equal(2, analog.Traces.Count);
        Assert.Equal(2, analog.AxisY.Count);
        // Each view entry starts with the signal name before ';'; here the analog traces come
        // before the digital one.
        Assert.Equal("Bat:Voltage|Bat:Ah|HCC:Run", string.Join("|", p.getAllDisplayedSignals().Split('|').Select(s => s.Split(';')[0])));
    }

    [Fact]
    public void AxisSplitGroupsVoltageCurrentAndOther()
    {
        csvPlot p = load("Bat:Temperature|Cir.Sub.R1:Voltage|Bat:Current|Bat:Voltage");
        PlotControl analog = find<PlotControl>(p, "pcAnalog");
        Assert.Equal(3, analog.AxisY.Count);
        Assert.Equal("Voltage [V]", analog.AxisY["Y1"].AxisTitleText);
        Assert.Equal("Current [A]", analog.AxisY["Y2"].AxisTitleText);
        Assert.Equal("Signals", analog.AxisY["Y3"].AxisTitleText);
        // Axis names follow the group, not the order of the signals: Temperature comes first yet
        // goes to Y3.
        Assert.Equal(new[] { "Y3", "Y1", "Y2", "Y1" }, analog.Traces.Select(t => t.AxisY.Name));

        // Only "other" signals left: one axis that holds them.
        p.setAllDisplayedSignals("Bat:Temperature");
        Assert.Equal(1, analog.AxisY.Count);
        Assert.Equal("Signals", analog.AxisY.Active.AxisTitleText);
    }

    [Fact]
    public void ViewsRoundTripAndFavoritesAddRecallDelete()
    {
        csvPlot p = load("Bat:Voltage|HCC:Alarm");
        PlotControl analog = find<PlotControl>(p, "pcAnalog");
        analog.Traces.First().LineWidth = 3;
        analog.Traces.First().LineColor = Color.Green;
        string view = p.getAllDisplayedSignals();
        // A view entry holds name, axis, line type, width, colour, point type and point size,
        // followed by more fields; '|' separates the traces.
        Assert.StartsWith("Bat:Voltage;Y1;Solid;3;Green;None;5;", view);
        Assert.Contains("|HCC:Alarm;Y1;Solid;1;Blue;", view);

        UI.Modal(() =>
        {
            // The dialog offers "View1" as the first name; the test renames the view and confirms
            // with OK.
            invoke(p, "bnAddView_Click", p, EventArgs.Empty);
            return 0;
        }, f =>
        {
            if (!(f is frmAddView)) return false;
            Assert.Equal("View1", ((frmAddView)f).ViewName);
            ((frmAddView)f).ViewName = "Mine";
            return UI.Click("bnOK")(f);
        });
        Assert.Equal(1, p.listFavorites.Count);
        Assert.Equal("Mine", p.listFavorites.GetItemNameAt(0));

        // Plotting another signal set replaces the whole display, so the recall below has
        // something to restore.
        p.setAllDisplayedSignals("Bat:Current");
        Assert.Equal("Bat:Current", p.getAllDisplayedSignals().Split(';')[0]);

        // Over row 0 the arrow (button 2) recalls the view, the cross (button 1) deletes it.
        ListFavorites lf = p.listFavorites;
        int right = lf.ClientSize.Width;
        // Move, down and up together make a full click at each spot.
        foreach (string m in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
            mouse(lf, m, MouseButtons.Left, right - 32, 10);
        // Recalling restores the exact view string, including the changed width and colour.
        Assert.Equal(view, p.getAllDisplayedSignals());
        foreach (string m in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
            mouse(lf, m, MouseButtons.Left, right - 12, 10);
        Assert.Equal(0, lf.Count);
        // A second click on the same spot finds no row there.
        mouse(lf, "OnMouseDown", MouseButtons.Left, right - 12, 10);
        mouse(lf, "OnMouseUp", MouseButtons.Left, right - 12, 10);
        Assert.Equal(0, lf.Count);
    }

    /// <summary>
    /// A shown plot with trace 0 (y = x) and trace 1 (y = 10 - x) on x = 0..10, fully scaled.
    /// </summary>
    private PlotControl plot()
    {
        PlotControl pc = new PlotControl();
        pc.Dock = DockStyle.Fill;
        frm.Controls.Add(pc);
        frm.Show();
        double[] x = Enumerable.Range(0, 11).Select(i => (double)i).ToArray();
        pc.Traces[pc.Traces.add(LineTypes.Solid, Color.Red, 1, "up", false)].loadPoints(x, x);
        pc.Traces[pc.Traces.add(LineTypes.Solid, Color.Blue, 1, "down", false)].loadPoints(x, x.Select(v => 10 - v).ToArray());
        // scaleXY(true, true) fits both axes to the data, so X runs from 0 to 10 and the two lines
        // cross at (5, 5).
        pc.scaleXY(true, true);
        pc.Refresh();
        Application.DoEvents();
        return pc;
    }

    private static Point pix(PlotControl pc, double x, double y)
    {
        // Val2Pix turns axis values into client pixels on the active axes, so the tests can aim
        // their mouse events at data points.
        return new Point(pc.AxisX.Active.Val2Pix(x), pc.AxisY.Active.Val2Pix(y));
    }

    [Fact]
    public void PlotControlDragWheelKeysAndUndo()
    {
        PlotControl pc = plot();
        PlotAxis ax = pc.AxisX.Active, ay = pc.AxisY.Active;
        Assert.Equal(0, ax.MinValue);
        Assert.Equal(10, ax.MaxValue);

        Point c = pix(pc, 5, 5);
        mouse(pc, "OnMouseDown", MouseButtons.Left, c.X, c.Y);
        mouse(pc, "OnMouseMove", MouseButtons.Left, c.X + 40, c.Y);
        mouse(pc, "OnMouseUp", MouseButtons.Left, c.X + 40, c.Y);
        // Dragging 40 pixels to the right moves the visible range toward smaller x, so both ends
        // drop.
        Assert.True(ax.MaxValue < 10 && ax.MinValue < 0);

        // Undo returns to the range saved before the drag.
        pc.undoScaling();
        Assert.Equal(0, ax.MinValue, 6);
        Assert.Equal(10, ax.MaxValue, 6);

        double ymin = ay.MinValue;
        mouse(pc, "OnMouseWheel", MouseButtons.None, c.X, c.Y, 120);
        // One wheel step up over the centre zooms Y in, which raises the lower end.
        Assert.True(ay.MinValue > ymin);

        Assert.True(key(pc, Keys.A));
        Assert.Equal(ymin, ay.MinValue, 6);
        Assert.True(key(pc, Keys.O));
        Assert.True(ax.MaxValue - ax.MinValue > 10);
        Assert.True(key(pc, Keys.I));
        Assert.Equal(10, ax.MaxValue - ax.MinValue, 6);
        Assert.True(key(pc, Keys.Right));
        Assert.True(ax.MinValue > 0);
        Assert.True(key(pc, Keys.Shift | Keys.Right));
        Assert.True(ax.MaxValue - ax.MinValue < 10);

        // The new Y axis becomes the active one; Y steps to the next axis and wraps to Y1, while X
        // keeps the only X axis.
        pc.AxisY.add();
        Assert.Equal("Y2", pc.AxisY.Active.Name);
        Assert.True(key(pc, Keys.Y));
        Assert.Equal("Y1", pc.AxisY.Active.Name);
        Assert.True(key(pc, Keys.X));
        Assert.Same(ax, pc.AxisX.Active);
    }

    [Fact]
    public void CursorsStepPeaksAndLabelBox()
    {
        PlotControl pc = plot();
        PlotCursorCollection cc = pc.Cursor12;

        // C cycles the cursors: the first press turns on cursor 1 on the first trace, the second
        // adds cursor 2 and makes it active, and the third turns both off.
        Assert.True(key(pc, Keys.C));
        Assert.True(cc.Cursor1.isOn && !cc.Cursor2.isOn);
        Assert.Equal(pc.Traces.First().ID, cc.Cursor1.TraceID);
        // The cursor line, which crosses the whole chart, is drawn in the cursor's colour.
        cc.Cursor1.CursorColor = Color.Lime;
        using (Bitmap bmp = new Bitmap(pc.Width, pc.Height))
        {
            pc.DrawToBitmap(bmp, pc.ClientRectangle);
            int y = pix(pc, 5, 5).Y;
            Assert.Contains(Enumerable.Range(0, bmp.Width), x => bmp.GetPixel(x, y).ToArgb() == Color.Lime.ToArgb());
        }
        // P moves the cursor to the trace's peak, 10 at x = 10 on y = x; N moves it to the
        // minimum, 0; Up moves it to the next trace.
        Assert.True(key(pc, Keys.P));
        Assert.Equal(10, cc.Cursor1.ValueY, 6);
        Assert.True(key(pc, Keys.N));
        Assert.Equal(0, cc.Cursor1.ValueY, 6);
        Assert.True(key(pc, Keys.Up));
        Assert.Equal(pc.Traces.Last().ID, cc.Cursor1.TraceID);

        Assert.True(key(pc, Keys.C));
        Assert.True(cc.Cursor2.isActive && !cc.Cursor1.isActive);
        // Tab gives the active state back to cursor 1; D is checked only for being handled.
        Assert.True(key(pc, Keys.Tab));
        Assert.True(cc.Cursor1.isActive && !cc.Cursor2.isActive);
        Assert.True(key(pc, Keys.D));

        Rectangle box = cc.LabelBox;
        mouse(pc, "OnMouseDown", MouseButtons.Left, box.X + 5, box.Y + 5);
        mouse(pc, "OnMouseMove", MouseButtons.Left, box.X + 5, box.Y - 30);
        mouse(pc, "OnMouseUp", MouseButtons.Left, box.X + 5, box.Y - 30);
        // The box follows the pointer: it moves from 5 pixels below its top to 30 pixels above it,
        // a step of 35 pixels up.
        Assert.Equal(box.Y - 35, cc.LabelBox.Y);

        Assert.True(key(pc, Keys.C));
        Assert.False(cc.areOn());
    }

    [Fact]
    public void TraceClickHighlightAndRightClickMenu()
    {
        PlotControl pc = plot();
        int clicked = -2;
        pc.OnTraceClicked += (s, e) => clicked = e.TraceID;
        // The point (2, 8) lies on y = 10 - x, so the click names the "down" trace.
        Point p = pix(pc, 2, 8);
        mouse(pc, "OnMouseDown", MouseButtons.Left, p.X, p.Y);
        mouse(pc, "OnMouseUp", MouseButtons.Left, p.X, p.Y);
        Assert.Equal(pc.Traces.Last().ID, clicked);

        // Releasing the right button over a trace highlights it and opens its menu. The third
        // entry of the width submenu sets width 3, and closing the menu clears the highlight.
        mouse(pc, "OnMouseUp", MouseButtons.Right, p.X, p.Y);
        PlotTrace t = pc.Traces.Last();
        Assert.True(t.HighLighted);
        ContextMenuStrip menu = UI.Get<ContextMenuStrip>(pc, "contextMenuTrace");
        ToolStripMenuItem width = (ToolStripMenuItem)menu.Items[1];
        width.DropDownItems[2].PerformClick();
        menu.Close();
        Assert.Equal(3, t.LineWidth);
        Assert.False(t.HighLighted);
    }

    [Fact]
    public void ToolbarButtonsActOnFocusedPlotAndOpenDialogs()
    {
        PlotControl pc = plot();
        PlotToolStrip ts = new PlotToolStrip();
        frm.Controls.Add(ts);
        pc.PlotToolBar = ts;
        pc.AllowTraceDialog = true;
        // The toolbar stays disabled until Enable ties it to a plot.
        Assert.False(ts.Enabled);
        ts.Enable(pc, pc.AllowTraceDialog);

        ts.Items["ZoomIn"].PerformClick();
        Assert.True(pc.AxisX.Active.MaxValue - pc.AxisX.Active.MinValue < 10);
        ts.Items["Undo"].PerformClick();
        Assert.Equal(10, pc.AxisX.Active.MaxValue - pc.AxisX.Active.MinValue, 6);
        ts.Items["Cursors"].PerformClick();
        Assert.True(pc.Cursor12.areOn());
        ts.Items["Grid"].PerformClick();
        // Grid lines start on, so one click turns them off.
        Assert.False(pc.AxisX.Active.GridLinesVisible);

        ts.Items["Help"].PerformClick();
        // Help opens a modeless form, so the test finds it among the open forms and closes it
        // itself.
        Form help = Application.OpenForms.OfType<PlotHelpForm>().Single();
        Assert.Contains("Ctrl + Drag", UI.AllText(help) + string.Join(" ", ((ListView)help.Controls[0]).Items.Cast<ListViewItem>().Select(i => i.Text)));
        help.Close();

        UI.Modal(() => { ts.Items["Traces"].PerformClick(); return 0; }, UI.Click("bnCancel"));
        // Cancel in the traces dialog leaves every trace visible.
        Assert.True(pc.Traces.All(t => t.Visible));
    }

    [Fact]
    public void TracesDialogWritesEditsBackOnOkOnly()
    {
        PlotControl pc = plot();
        pc.AllowTraceDialog = true;
        Func<Form, bool> edit = f =>
        {
            ListView lv = (ListView)f.Controls.Find("lvTraces", true)[0];
            ListViewItem item = lv.Items[1];
            // The "down" row shows its label, its line type, its width, an empty colour cell whose
            // colour sits in BackColor, and the offset 0 in the "0.0##" format.
            Assert.Equal(new[] { "down", "Solid", "1", "", "0.0" }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text));
            item.Checked = false;
            item.SubItems[1].Text = "Dash";
            item.SubItems[2].Text = "4";
            item.SubItems[3].BackColor = Color.Green;
            // The offset text uses the current culture, as the parse on OK does.
            item.SubItems[4].Text = (2.5).ToString();
            return true;
        };
        // T opens the traces dialog; the same edits are made twice, first dropped with Cancel and
        // then written back with OK.
        UI.Modal(() => key(pc, Keys.T), edit, UI.Click("bnCancel"));
        PlotTrace t = pc.Traces.Last();
        Assert.True(t.Visible);
        Assert.Equal(LineTypes.Solid, t.LineType);

        UI.Modal(() => key(pc, Keys.T), edit, UI.Click("bnOK"));
        Assert.False(t.Visible);
        Assert.Equal(LineTypes.Dash, t.LineType);
        Assert.Equal(4, t.LineWidth);
        Assert.Equal(Color.Green.ToArgb(), t.LineColor.ToArgb());
        Assert.Equal(2.5, t.yOffset);
        // Only the edited row changes; the first trace keeps its line type.
        Assert.Equal(LineTypes.Solid, pc.Traces.First().LineType);
    }

    [Fact]
    public void TracesDialogEditorsKeepUnknownTypesAndFollowTheScrolledCell()
    {
        PlotControl pc = plot();
        pc.AllowTraceDialog = true;
        UI.Modal(() => key(pc, Keys.T), f =>
        {
            ListViewXP lv = (ListViewXP)f.Controls.Find("lvTraces", true)[0];
            ListViewItem item = lv.Items[0];
            Action<int> click = x =>
            {
                mouse(lv, "OnMouseDown", MouseButtons.Left, x, item.Bounds.Y + 5);
                invoke(lv, "OnClick", EventArgs.Empty);
            };

            // A line type typed into the box that names no type leaves the cell as it was.
            click(item.SubItems[1].Bounds.X + 5);
            ComboBox types = UI.Get<ComboBox>(lv, "cBox");
            types.SelectedIndex = -1;
            types.Text = "Wavy";
            // Losing focus commits the box, and text that names no line type leaves the old value
            // in place.
            invoke(types, "OnLostFocus", EventArgs.Empty);
            Assert.Equal("Solid", item.SubItems[1].Text);

            // Scrolled right by the first column, a click on the width cell opens the width box
            // over that cell.
            f.Width = 250;
            Application.DoEvents();
            // The ListView's horizontal scroll bar is read from a private field and moved by the
            // width of the first column.
            ScrollBar bar = (ScrollBar)typeof(ListView).GetField("h_scroll", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lv);
            bar.Value = lv.Columns[0].Width;
            Application.DoEvents();
            // After that scroll the width cell starts at the second column's width from the left
            // edge, so a click just past that point hits the width cell.
            click(lv.Columns[1].Width + 5);
            Assert.Equal(item.SubItems[2].Bounds.Location, UI.Get<NumericUpDown>(lv, "nBox").Location);
            return UI.Click("bnCancel")(f);
        });
    }

    [Fact]
    public void TraceIdsStayValidAfterRemovalAndDigitalTracesRestack()
    {
        PlotControl pc = new PlotControl();
        int a = pc.Traces.add(LineTypes.Solid, Color.Red, 1, "a", true);
        int b = pc.Traces.add(LineTypes.Solid, Color.Red, 1, "b", true);
        int c = pc.Traces.add(LineTypes.Solid, Color.Red, 1, "c", true);
        // Digital traces are stacked 1.5 apart in the order they are added: 0, 1.5 and 3.
        Assert.Equal(new[] { 0, 1.5, 3 }, pc.Traces.Select(t => t.yOffset));

        pc.Traces.remove(b);
        // Removal leaves a null slot under the old ID; the other IDs and offsets stay as they
        // were.
        Assert.Null(pc.Traces[b]);
        Assert.Equal("c", pc.Traces[c].TraceLabel);
        Assert.Equal(1.5, pc.Traces[c].yOffset);
        int d = pc.Traces.add(LineTypes.Solid, Color.Red, 1, "d", false);
        Assert.NotEqual(b, d);
        // An analog trace gets offset 0 and a new ID, not the freed one.
        Assert.Equal(0, pc.Traces[d].yOffset);

        // Stepping skips the removed ID and wraps from a to c to d and back to a; -1 starts at the
        // first trace.
        Assert.Equal(c, pc.Traces.nxtTrace(a));
        Assert.Equal(a, pc.Traces.nxtTrace(d));
        Assert.Equal(d, pc.Traces.prvTrace(a));
        Assert.Equal(a, pc.Traces.nxtTrace(-1));

        pc.Traces.removeAll();
        Assert.Equal(0, pc.Traces.Count);
        Assert.Equal(-1, pc.Traces.nxtTrace(a));
        // After removeAll the next ID is still above d, so an old ID does not name the new trace.
        Assert.True(pc.Traces.add(LineTypes.Solid, Color.Red, 1) > d);
    }

    [Fact]
    public void NearestTraceWithinFewPixelsOnlyVisible()
    {
        PlotControl pc = plot();
        PlotTrace up = pc.Traces.First(), down = pc.Traces.Last();
        Point p = pix(pc, 2, 2);
        // A point two pixels off a line still finds that line; at (2, 5) both lines are 3 units
        // away in Y, which is too far, so -1 comes back.
        Assert.Equal(up.ID, pc.Traces.getTraceWithMinDistanceTo(p.X + 2, p.Y));
        Point q = pix(pc, 2, 8);
        Assert.Equal(down.ID, pc.Traces.getTraceWithMinDistanceTo(q.X, q.Y + 2));
        Point mid = pix(pc, 2, 5);
        Assert.Equal(-1, pc.Traces.getTraceWithMinDistanceTo(mid.X, mid.Y));
        // A hidden trace is not found, even right on its line.
        up.Visible = false;
        Assert.Equal(-1, pc.Traces.getTraceWithMinDistanceTo(p.X, p.Y));
    }

    [Fact]
    public void UndoPopsRangesInReverseAndStopsWhenEmpty()
    {
        PlotControl pc = plot();
        PlotAxis ax = pc.AxisX.Active;
        pc.scaleX(1, 2);
        pc.scaleX(3, 4);
        // scaleX orders its two ends, so (6, 5) gives the range 5 to 6.
        pc.scaleX(6, 5);
        Assert.Equal(5, ax.MinValue);
        pc.undoScaling();
        Assert.Equal(3, ax.MinValue);
        pc.undoScaling();
        Assert.Equal(1, ax.MinValue);
        // Each scaleX saves the range it replaces; undo pops these newest first and does nothing
        // once none are left.
        pc.undoScaling();
        Assert.Equal(0, ax.MinValue);
        pc.undoScaling();
        Assert.Equal(0, ax.MinValue);
        Assert.Equal(10, ax.MaxValue);

        // The ring keeps the last ten ranges only.
        for (int i = 1; i <= 12; i++) pc.scaleX(i, i + 1);
        // The twelve calls save (0, 10) and then (1, 2) up to (11, 12). Only the last ten, from
        // (2, 3) on, are kept, so ten undos end at a minimum of 2 and the last two do nothing.
        for (int i = 0; i < 12; i++) pc.undoScaling();
        Assert.Equal(2, ax.MinValue);
    }

    [Fact]
    public void TraceConfigurationRoundTripAddsNamedAxes()
    {
        PlotControl pc = new PlotControl();
        PlotTrace t = pc.Traces[pc.Traces.add(LineTypes.Dot, Color.Orange, 2, "Bat:Voltage", false)];
        t.PointType = PointTypes.Circle;
        t.PointSize = 7;
        t.TraceLabelVisible = false;
        string config = t.getTraceConfiguration();
        // The fields are name, Y axis, line type, width, colour, point type, point size, a second
        // colour and label visibility.
        Assert.Equal("Bat:Voltage;Y1;Dot;2;Orange;Circle;7;Black;False", config);

        PlotTrace copy = pc.Traces[pc.Traces.add(config.Replace(";Y1;", ";Y3;"), false)];
        // Naming Y3 adds axes until Y3 exists, which makes three Y axes.
        Assert.Equal(3, pc.AxisY.Count);
        Assert.Equal(config.Replace(";Y1;", ";Y3;"), copy.getTraceConfiguration());

        // A field that does not parse stops there; the fields before it stay applied.
        PlotTrace partial = pc.Traces[pc.Traces.add("Part;Y2;Dash;x;Red", false)];
        Assert.Equal("Y2", partial.AxisY.Name);
        Assert.Equal(LineTypes.Dash, partial.LineType);
        // Parsing stops at the width "x": Y2 and Dash are applied, the width stays 1 and the
        // colour stays Black, so "Red" is not read.
        Assert.Equal(1, partial.LineWidth);
        Assert.Equal(Color.Black.ToArgb(), partial.LineColor.ToArgb());
    }
}
