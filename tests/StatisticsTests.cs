using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using HybridCSVReader;
using P1_Plot;
using Xunit;

public class StatisticsTests
{
    private csvPlot plot = new csvPlot();
    private ListView list = new ListView();
    private PlotControl pc = new PlotControl();
    private HybridStatistics stats;

    public StatisticsTests()
    {
        UI.Init();
        stats = new HybridStatistics(plot, list, pc);
    }

    /// <summary>
    /// Runs the overall pass on the log and returns the value column by figure name.
    /// </summary>
    private Func<string, string> overall(string log)
    {
        plot.init(log, "Log");
        bool done = false;
        stats.calcOverallStatsCompleted += (s, e) => done = true;
        stats.calcOverallStatistic();
        Assert.True(UI.WaitFor(() => done));
        return name => list.Items.Cast<ListViewItem>().Single(i => i.Text == name).SubItems[1].Text;
    }

    /// <summary>
    /// Runs the interval pass and returns its points.
    /// </summary>
    private PointD[] interval(string log, HybridStatistics.StatisticFigures figure, HybridStatistics.StatisticIntervals interval)
    {
        plot.init(log, "Log");
        bool done = false;
        stats.calcIntervalStatsCompleted += (s, e) => done = true;
        stats.StatisticFigure = figure;
        stats.StatisticInterval = interval;
        stats.calcIntervalStatistic();
        Assert.True(UI.WaitFor(() => done));
        return pc.Traces.Single().DataPoints.ToArray();
    }

    private static string f(double v, string format)
    {
        return v.ToString(format);
    }

    [Fact]
    public void TrapezoidEnergySplitsGeneratorAndGridAndCountsGeneratorRuns()
    {
        // Hourly, 50 V: FMP and load 20 A, FPV 10 A; generator on 10:00-13:00 and 20:00-21:00.
        Func<string, string> v = overall(Logs.Write(Logs.Header, Logs.Hourly(new DateTime(2024, 1, 1), 24,
            i => (i >= 10 && i <= 13) || (i >= 20 && i <= 21) ? "1" : "2", i => 500)));
        // A step counts for the generator when either end has it on: 5 + 3 steps of 1 kWh.
        Assert.Equal("8", v("Generator Energy (FMP)"));
        Assert.Equal("15", v("Grid Energy (FMP)"));
        Assert.Equal(f(11.5, "0"), v("Solar Energy (FPV)"));
        Assert.Equal("23", v("Load Energy Consumption"));
        Assert.Equal(f(1.0, "0.0"), v("Average Load"));
        Assert.Equal("2", v("Generator Turn-On Count"));
        // Hours with the generator on at both ends: 3 + 1.
        Assert.Equal(f(4.0, "0.0"), v("Generator Operating Time"));
        Assert.Equal((float)(100.0 * 11.5 / 34.5), stats.RenewableEnergy_rel, 3);
        Assert.Equal((float)(100.0 * 4 / 23), stats.GenOpHours_rel, 3);
    }

    [Fact]
    public void FuelFilterSeparatesBurnRefillAndLoss()
    {
        // A slow burn of 0.5 l/h (10 h, then 4 h), a refill of 300 l at hour 20, a loss of 200 l at hour 30.
        Func<int, double> fuel = i => 500 - 0.5 * (Math.Min(Math.Max(i - 5, 0), 10) + Math.Min(Math.Max(i - 34, 0), 4))
            + (i >= 20 ? 300 : 0) - (i >= 30 ? 200 : 0);
        Func<string, string> v = overall(Logs.Write(Logs.Header, Logs.Hourly(new DateTime(2024, 1, 1), 45, i => "1", fuel)));
        Assert.Equal("7", v("Total Fuel Consumption"));
        Assert.Equal("1", v("Fuel Tank Refill Count"));
        Assert.Equal("200", v("Fuel Loss"));
        // 7 l over 44 generator hours.
        Assert.Equal(f(7.0 / 44, "0.0"), v("Average Fuel Consumption"));
    }

    [Fact]
    public void FuelPerIntervalStartsFromEachIntervalsBaseline()
    {
        // Day one burns 1 l/h from 10:00 to 14:00, day two nothing.
        Func<int, double> fuel = i => 500 - Math.Min(Math.Max(i - 10, 0), 4);
        PointD[] days = interval(Logs.Write(Logs.Header, Logs.Hourly(new DateTime(2024, 1, 1), 48, i => "2", fuel)),
            HybridStatistics.StatisticFigures.Fuel_Consumption, HybridStatistics.StatisticIntervals.Daily);
        Assert.Equal(new[] { 4.0, 0 }, days.Select(p => Math.Round(p.Y, 6)));
    }

    [Fact]
    public void BatteryCyclesCountTurningPointsAndUseLife()
    {
        // Ah at the changes of the battery state: 0, -500, -495 (within 20 Ah: cancels), -500, 0, -500, 0.
        double[] ah = { 0, -500, -495, -500, 0, -500, 0 };
        int[] state = { 1, 2, 1, 2, 1, 2, 1 };
        double[] current = { 10, 10, -30, -30, 10, 10, 10 };
        string[] rows = new string[ah.Length];
        for (int i = 0; i < rows.Length; i++)
            rows[i] = new DateTime(2024, 1, 1).AddHours(i).ToString("dd.MM.yyyy HH:mm") + ",50," + current[i] + "," + ah[i] + "," + (20 + i) + ",0,0,0,0,500,2," + state[i] + ",0,0,0";
        Func<string, string> v = overall(Logs.Write(Logs.Header, rows));
        Assert.Equal("2", v("Battery Cycle Count"));
        // Two cycles of 500 Ah around -250 Ah: each uses 1 / (-2273 * 0.5 + 2500) of the life.
        Assert.Equal(f(200.0 / 1363.5, "0.0"), v("Battery Life Used"));
        Assert.Equal(f(-100.0 * ah.Average() / 1000, "0.0"), v("Battery Avg DoD"));
        Assert.Equal(f(23, "0.0"), v("Battery Avg Temperature"));
        // Trapezoid Ah per step: 10, -10, -30, -10, 10, 10: discharged 50 over charged 30.
        Assert.Equal(f(100.0 * 50 / 30, "0"), v("Battery Efficiency"));
    }

    [Fact]
    public void IntervalsStartAtMidnightMondayAndFirstOfMonth()
    {
        // Every six hours from Saturday 27.1.2024 to Tuesday 6.2.2024.
        DateTime start = new DateTime(2024, 1, 27);
        string log = Logs.Write(Logs.Header, Logs.Hourly(start, 41, i => "2", i => 500).Select((r, i) =>
            start.AddHours(6 * i).ToString("dd.MM.yyyy HH:mm") + r.Substring(16)).ToArray());
        Func<HybridStatistics.StatisticIntervals, DateTime[]> starts = iv =>
            interval(log, HybridStatistics.StatisticFigures.Load_Energy, iv).Select(p => new DateTime((long)p.X)).ToArray();

        Assert.Equal(Enumerable.Range(0, 11).Select(d => start.AddDays(d)), starts(HybridStatistics.StatisticIntervals.Daily));
        Assert.Equal(new[] { new DateTime(2024, 1, 22), new DateTime(2024, 1, 29), new DateTime(2024, 2, 5) }, starts(HybridStatistics.StatisticIntervals.Weekly));
        Assert.Equal(new[] { new DateTime(2024, 1, 1), new DateTime(2024, 2, 1) }, starts(HybridStatistics.StatisticIntervals.Monthly));
        // Load 20 A at 50 V: 1 kWh an hour, 18 h within the first day (4 samples, 3 steps).
        Assert.Equal(18.0, interval(log, HybridStatistics.StatisticFigures.Load_Energy, HybridStatistics.StatisticIntervals.Daily)[0].Y, 6);
    }

    [Fact]
    public void RecentFileListShiftsDownDropsOldestAndPacksOnRemoval()
    {
        ToolStripMenuItem[] items = Enumerable.Range(0, 4).Select(i => new ToolStripMenuItem()).ToArray();
        AppSettings.setFileHistoryMenuItems(items);
        foreach (string file in new[] { "/a/1.csv", "/a/2.csv", "/a/3.csv", "/a/2.csv", "/a/4.csv" })
            AppSettings.updateFileHistory(file);
        Assert.Equal(new[] { "4.csv", "2.csv", "3.csv" }, items.Skip(1).Select(i => i.Text));
        Assert.Equal("/a/2.csv", AppSettings.getFileHistory(items[2]));

        AppSettings.removeFileHistory(items[1]);
        Assert.Equal(new[] { "2.csv", "3.csv", "" }, items.Skip(1).Select(i => i.Text));
        Assert.False(items[3].Visible);
        AppSettings.removeFileHistory(items[1]);
        AppSettings.removeFileHistory(items[1]);
        Assert.False(items[0].Visible);
        Assert.Equal("", AppSettings.getFileHistory(items[1]));
    }
}
