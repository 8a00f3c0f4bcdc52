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
        p.init(Logs.Write(Logs.Header, Rows), "Log", signals);
        Application.DoEvents();
        return p;
    }

    private static T find<T>(Control root, string name) where T : Control
    {
        return (T)root.Controls.Find(name, true)[0];
    }

    private static void invoke(object o, string method, params object[] args)
    {
        o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);
    }

    private static bool key(PlotControl pc, Keys k)
    {
        Message m = new Message();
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
        Assert.Equal(new[] { "Bat", "FMP", "FPV", "FPW", "Load", "Gen", "HCC", "Cir" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("R1", root.Nodes[7].Nodes[0].Nodes[0].Text);

        tv.SelectedNode = root.Nodes[0];
        Assert.Equal(new[] { "Voltage", "Current", "Ah", "Temperature" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text));
        lv.Items[0].Checked = true;
        lv.Items[1].Checked = true;
        lv.Items[2].Checked = true;
        Assert.Equal(3, analog.Traces.Count);
        Assert.Equal(3, analog.AxisY.Count);
        Assert.Equal(new[] { 48.0, 49, 50, 51 }, analog.Traces.First().DataPoints.Select(d => d.Y));

        tv.SelectedNode = root.Nodes[6];
        lv.Items.Cast<ListViewItem>().First(i => i.Text == "Run").Checked = true;
        Assert.Equal(1, digital.Traces.Count);
        Assert.Equal(3, analog.Traces.Count);

        tv.SelectedNode = root.Nodes[0];
        Assert.True(lv.Items[1].Checked);
        lv.Items[1].Checked = false;
        Assert.Equal(2, analog.Traces.Count);
        Assert.Equal(2, analog.AxisY.Count);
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
        Assert.StartsWith("Bat:Voltage;Y1;Solid;3;Green;None;5;", view);
        Assert.Contains("|HCC:Alarm;Y1;Solid;1;Blue;", view);

        UI.Modal(() =>
        {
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

        p.setAllDisplayedSignals("Bat:Current");
        Assert.Equal("Bat:Current", p.getAllDisplayedSignals().Split(';')[0]);

        // Over row 0 the arrow (button 2) recalls the view, the cross (button 1) deletes it.
        ListFavorites lf = p.listFavorites;
        int right = lf.ClientSize.Width;
        foreach (string m in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
            mouse(lf, m, MouseButtons.Left, right - 32, 10);
        Assert.Equal(view, p.getAllDisplayedSignals());
        foreach (string m in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
            mouse(lf, m, MouseButtons.Left, right - 12, 10);
        Assert.Equal(0, lf.Count);
    }
}
