/*
 * UI tests that drive the CSV reader's main window end to end against a shared local FTP update
 * server. The constructor rewrites the server's update list and points this process's UpdateServer
 * setting at it before any window exists. `start` stores the new window in `frm`, which `get`,
 * `history` and `Dispose` all read. Generated logs go through `openFile`; settings saved on close
 * are read back by a second `start` in the same test.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using HybridCSVReader;
using P1_Plot;
using Xunit;

/// <summary>
/// xUnit builds one FtpServer for the whole class but a new instance of this class per test, so the
/// constructor and Dispose run around every test.
/// </summary>
public class ReaderTests : IClassFixture<FtpServer>, IDisposable
{
    private FtpServer ftp;
    private frmCSVReader frm;

    public ReaderTests(FtpServer ftp)
    {
        UI.Init();
        this.ftp = ftp;
        // No newer version: the check at start stays silent.
        serveVersions("0.9.0.0");
        setUpdateServer(ftp.Address);
    }

    public void Dispose()
    {
        // The update test may already have disposed the window; otherwise closing it here stops
        // windows from piling up across tests.
        if (frm != null && !frm.IsDisposed) frm.Close();
    }

    /// <summary>
    /// Points the UpdateServer setting of this process at the given address.
    /// </summary>
    private static void setUpdateServer(string address)
    {
        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        // Removing first leaves the key holding only the new address.
        config.AppSettings.Settings.Remove("UpdateServer");
        config.AppSettings.Settings.Add("UpdateServer", address);
        config.Save();
        // Forces the next read of appSettings to reload the saved file.
        ConfigurationManager.RefreshSection("appSettings");
        // Mono keeps the configuration it read first and ignores RefreshSection: drop it.
        object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
        // Each lookup is null-conditional, so where these private fields do not exist this does
        // nothing.
        system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(system, null);
    }

    /// <summary>
    /// The update info file on the server: versions only, no other attributes.
    /// </summary>
    private void serveVersions(params string[] versions)
    {
        File.WriteAllText(Path.Combine(ftp.Folder, "updates.xml"), "<updates>" + string.Concat(versions.Select(v =>
            "<version version=\"" + v + "\" file=\"Setup.exe\" notes=\"notes.txt\" license=\"license.txt\">Version " + v + "</version>")) + "</updates>");
    }

    /// <summary>
    /// The window as Program starts it, shown.
    /// </summary>
    private frmCSVReader start()
    {
        frm = new frmCSVReader();
        frm.Show();
        // Lets handlers queued by Show run before the test touches controls.
        Application.DoEvents();
        return frm;
    }

    private T get<T>(string field)
    {
        // Reads a private field by exact name; a misspelt name makes the reflection lookup return
        // null and the read throws.
        return UI.Get<T>(frm, field);
    }

    private ToolStripMenuItem history(int slot)
    {
        // Slot 1 holds the most recently opened file.
        return get<ToolStripMenuItem>("fileHistory" + slot + "ToolStripMenuItem");
    }

    /// <summary>
    /// 48 hourly rows from Monday 1.1.2024: generator on from 10:00 to 13:00 of day one.
    /// </summary>
    public static string TwoDays()
    {
        // Fuel stays at 500 throughout, so no consumption is logged.
        return Logs.Write(Logs.Header, Logs.Hourly(new DateTime(2024, 1, 1), 48, i => i >= 10 && i <= 13 ? "1" : "2", i => 500));
    }

    [Fact]
    public void OpenedLogPlotsWithToolbarAndTraceDialog()
    {
        start();
        frm.openFile(TwoDays());
        csvPlot plot = get<csvPlot>("csvPlot");
        Assert.Same(get<PlotToolStrip>("plotToolStrip"), plot.PlotToolBar);
        Assert.True(plot.AllowTraceDialog);
        Assert.Equal(8, ((TreeView)plot.Controls.Find("tvComponents", true)[0]).Nodes[0].Nodes.Count);

        // Pipe-separated signals; one is analog and one digital, hence one trace on each plot.
        plot.setAllDisplayedSignals("Load:Current|HCC:Run");
        PlotControl analog = (PlotControl)plot.Controls.Find("pcAnalog", true)[0];
        Assert.Equal(1, analog.Traces.Count);
        Assert.Equal(1, ((PlotControl)plot.Controls.Find("pcDigital", true)[0]).Traces.Count);

        // With a plot focused the menu shortcuts still work: Ctrl+O asks for a log.
        bool asked = false;
        // The step cancels the Open Log dialog, which lets the modal key press return.
        UI.Modal(() => PlotTests.key(analog, Keys.Control | Keys.O), f =>
        {
            if (f.Text != "Open Log") return false;
            asked = true;
            f.DialogResult = DialogResult.Cancel;
            return true;
        });
        Assert.True(asked);
    }

    /// <summary>
    /// Opens the log and waits for both statistics runs.
    /// </summary>
    private ListView statistics(string log)
    {
        start();
        frm.openFile(log);
        PlotControl pc = get<PlotControl>("pcStatistic");
        // A trace on the statistic plot marks the interval run; a non-empty renewable label marks
        // the overall run.
        Assert.True(UI.WaitFor(() => pc.Traces.Count == 1 && get<ToolStripStatusLabel>("tsslRenewable").Text != ""));
        return get<ListView>("lvStatistics");
    }

    [Fact]
    public void OverallStatisticsFillEveryRowAndTheShares()
    {
        ListView lv = statistics(TwoDays());
        Assert.Equal(22, lv.Items.Count);
        foreach (ListViewItem item in lv.Items)
            Assert.True(item.SubItems.Count >= 2 && item.SubItems[1].Text != "", item.Text);
        // Over 47 hourly steps FPV gives 23.5 kWh against 47 kWh from FMP, 23.5 of 70.5 = 33 %.
        // Three steps with the generator on at both ends out of 47 give 6 %.
        Assert.Equal("Renewable Energy: 33 %", get<ToolStripStatusLabel>("tsslRenewable").Text);
        Assert.Equal("Generator Operating Time: 6 %", get<ToolStripStatusLabel>("tsslGenOpHours").Text);
    }

    [Fact]
    public void IntervalStatisticsPlotEachFigureForEachInterval()
    {
        statistics(TwoDays());
        ComboBox figure = get<ComboBox>("cbFigure"), interval = get<ComboBox>("cbInterval");
        PlotControl pc = get<PlotControl>("pcStatistic");
        // Fitted while the Statistics tab was hidden: finite ranges around the series.
        PlotAxis ax = pc.AxisX.Active, ay = pc.AxisY.Active;
        Assert.All(pc.Traces.First().DataPoints, p => Assert.True(ax.MinValue <= p.X && p.X <= ax.MaxValue && ay.MinValue <= p.Y && p.Y <= ay.MaxValue));
        Assert.Equal(8, figure.Items.Count);
        Assert.Equal(3, interval.Items.Count);
        for (int f = 0; f < 8; f++)
            for (int i = 0; i < 3; i++)
            {
                // Clearing first means a count of one can only be the trace for this selection.
                pc.Traces.removeAll();
                figure.SelectedIndex = f;
                interval.SelectedIndex = i;
                Assert.True(UI.WaitFor(() => pc.Traces.Count == 1 && !UI.Get<bool>(frm, "StatisticsBusy")));
                // Daily gives one point per day; 1.1.2024 is a Monday, so the week and the month
                // each cover both days in one point.
                Assert.Equal(i == 0 ? 2 : 1, pc.Traces.First().DataPoints.Count);
                Assert.Equal(LineTypes.StairCase, pc.Traces.First().LineType);
            }
        // Gen hours, daily: three hours on day one, none on day two.
        figure.SelectedIndex = 6;
        interval.SelectedIndex = 0;
        // No traces are cleared here, so only the busy flag shows that the new run is done.
        Assert.True(UI.WaitFor(() => !UI.Get<bool>(frm, "StatisticsBusy")));
        Assert.Equal(new[] { 3.0, 0 }, pc.Traces.First().DataPoints.Select(p => Math.Round(p.Y, 6)));
    }

    [Fact]
    public void RecentFilesReopenAfterRestartAndDroppedWhenGone()
    {
        // Two separate temp files with distinct names.
        string a = TwoDays(), b = TwoDays();
        start();
        frm.openFile(a);
        frm.openFile(b);
        // Closing saves the history that the next start reads.
        frm.Close();

        start();
        Assert.True(get<ToolStripSeparator>("fileHistorySeparator").Available);
        Assert.Equal(Path.GetFileName(b), history(1).Text);
        Assert.Equal(Path.GetFileName(a), history(2).Text);
        File.Delete(a);
        Func<string> caption;
        // Clicking a missing file shows a message box titled Open File; answering OK drops the
        // entry.
        UI.Modal(() => { history(2).PerformClick(); return 0; }, UI.Answer(DialogResult.OK, out caption));
        Assert.Equal("Open File", caption());
        Assert.NotEqual(Path.GetFileName(a), history(2).Text);

        history(1).PerformClick();
        // The menu shows only the file name while the stored entry keeps the full path.
        Assert.Equal(b, AppSettings.getFileHistory(history(1)));
        Assert.Equal("Hybrid CSV Reader - " + Path.GetFileName(b), frm.Text);
        Assert.NotNull(get<csvPlot>("csvPlot").Reader);
    }

    [Fact]
    public void WindowPlaceAndFavoriteViewsComeBackAfterRestart()
    {
        start();
        frm.SetBounds(40, 30, 810, 620);
        csvPlot plot = get<csvPlot>("csvPlot");
        // Clearing first leaves exactly the one favourite that is saved.
        plot.listFavorites.Clear();
        plot.listFavorites.AddItem("Battery", "Bat:Voltage|Bat:Current");
        frm.Close();

        start();
        Assert.Equal(new System.Drawing.Rectangle(40, 30, 810, 620), frm.Bounds);
        plot = get<csvPlot>("csvPlot");
        Assert.Equal(1, plot.listFavorites.Count);
        Assert.Equal("Bat:Voltage|Bat:Current", plot.listFavorites.GetItemValueAt(0));
    }

    /// <summary>
    /// Serves, as Setup.exe, a program that writes the file marker.
    /// </summary>
    private void serveInstaller(string marker)
    {
        AssemblyName name = new AssemblyName("Setup");
        // Saved into the served folder, replacing the fixture's placeholder Setup.exe bytes.
        AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, ftp.Folder);
        ModuleBuilder mb = ab.DefineDynamicModule("Setup", "Setup.exe");
        TypeBuilder tb = mb.DefineType("Setup");
        MethodBuilder main = tb.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
        ILGenerator il = main.GetILGenerator();
        // Main writes "installed" to the marker path, so the test can see that the installer ran.
        il.Emit(OpCodes.Ldstr, marker);
        il.Emit(OpCodes.Ldstr, "installed");
        il.Emit(OpCodes.Call, typeof(File).GetMethod("WriteAllText", new[] { typeof(string), typeof(string) }));
        il.Emit(OpCodes.Ret);
        tb.CreateType();
        // Without an entry point the saved module would not run as an executable.
        ab.SetEntryPoint(main);
        ab.Save("Setup.exe");
    }

    /// <summary>
    /// The steps from UpdaterTests.ToLicense, then Next on the licence page.
    /// </summary>
    private static readonly Func<Form, bool>[] Wizard = UpdaterTests.ToLicense.Concat(new[] { UI.Click("bnNext", "Updater - Software License") }).ToArray();

    [Fact]
    public void UpdateCheckAtStartAndFromMenuRunsInstallerOnOk()
    {
        // A version above the running one, so the check offers it.
        serveVersions("1.2.0.0");
        // A unique temp path, so a marker left by an earlier run cannot pass the test.
        string marker = Path.Combine(Path.GetTempPath(), "installed" + Guid.NewGuid().ToString("N"));
        serveInstaller(marker);

        // At start: the question, then the wizard, cancelled: the program stays.
        Func<string> question = null;
        // The start-up check opens its dialogs during Show, so start itself runs as the modal
        // call. It returns once the question was seen and no form but the main window is visible.
        UI.Modal(() =>
        {
            start();
            return UI.WaitFor(() => question() != null && !Application.OpenForms.Cast<Form>().Any(f => f != frm && f.Visible));
        }, UI.Answer(DialogResult.Yes, out question), UI.Click("bnCancel", "Updater - Select Version"));
        Assert.Equal("Software update", question());
        Assert.True(frm.Visible);

        // From the menu: Cancel on the first page leaves the program open.
        UI.Modal(() => { get<ToolStripMenuItem>("checkForUpdatesToolStripMenuItem").PerformClick(); return 0; }, UI.Click("bnCancel", "Updater - Select Version"));
        Assert.True(frm.Visible);

        // From the menu: on OK the installer runs and the program closes.
        UI.Modal(() => { get<ToolStripMenuItem>("checkForUpdatesToolStripMenuItem").PerformClick(); return 0; }, Wizard);
        // Either outcome counts as the program closing after it hands over to the installer.
        Assert.True(frm.IsDisposed || !frm.Visible);
        // The installer runs as a separate process, so its marker may appear only after a delay;
        // up to 30 s is allowed.
        Assert.True(UI.WaitFor(() => File.Exists(marker), 30000));
    }
}
