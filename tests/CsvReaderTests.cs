/*
 * Checks the csv log reader and its header parser. Logs written by Logs.Write under a fixed header
 * are read back as analog values, as digital edge traces and as one event per row. Unknown names,
 * a missing file, an unreadable row count and a log without rows are checked for what they fall
 * back to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using P1_Plot;
using P1_Plot.csvReader;
using Xunit;

public class CsvReaderTests
{
    /// <summary>
    /// T0 and H are the tick values of the first row's time and of one hour, so the rows at 00:00
    /// to 03:00 map to T0, T0 + H, T0 + 2H and T0 + 3H.
    /// </summary>
    private static readonly long T0 = new DateTime(2024, 1, 1).Ticks;
    private static readonly long H = TimeSpan.FromHours(1).Ticks;

    private static CSV_Reader reader(params string[] rows)
    {
        // Run uses mask 1 and Alarm uses mask 4; the rows give Run the raw values 0, 1, 1, 0 and
        // Alarm the raw values 0, 4, 6, 2.
        return new CSV_Reader(Logs.Write("Time:dd.MM.yyyy HH:mm,Bat:Voltage,HCC:Run#1,HCC:Alarm#4", rows));
    }

    private static readonly string[] Rows =
    {
        "01.01.2024 00:00,48.5,0,0",
        "01.01.2024 01:00,49,1,4",
        "01.01.2024 02:00,50,1,6",
        "01.01.2024 03:00,51,0,2"
    };

    [Fact]
    public void GetTraceReadsAnalogValuesAndDigitalEdges()
    {
        CSV_Reader r = reader(Rows);
        double[] x, y;
        Assert.True(r.getTrace(out x, out y, "Bat:Voltage"));
        Assert.Equal(new double[] { T0, T0 + H, T0 + 2 * H, T0 + 3 * H }, x);
        Assert.Equal(new[] { 48.5, 49, 50, 51 }, y);

        // Each edge gives the old and the new level at its time; the last row closes the trace.
        double[] edges = { T0, T0 + H, T0 + H, T0 + 3 * H, T0 + 3 * H, T0 + 3 * H };
        // Run goes 0, 1, 1, 0: the rise in row 1 adds (T0 + H, 0) and (T0 + H, 1), the fall in row
        // 3 adds (T0 + 3H, 1) and (T0 + 3H, 0), and the closing point repeats (T0 + 3H, 0).
        double[] levels = { 0, 0, 1, 1, 0, 0 };
        Assert.True(r.getTrace(out x, out y, "HCC:Run"));
        Assert.Equal(edges, x);
        Assert.Equal(levels, y);
        // Mask 4 on 0, 4, 6, 2: the same pulse.
        Assert.True(r.getTrace(out x, out y, "HCC:Alarm"));
        // 4 & 4 and 6 & 4 are set while 0 & 4 and 2 & 4 are not, so the levels are 0, 1, 1, 0, as
        // for Run.
        Assert.Equal(edges, x);
        Assert.Equal(levels, y);

        Assert.True(r.isXaxisDateTime());
        // A date-time x column has no unit text, unlike the "[s]" that a "Time:s" column gives
        // further down.
        Assert.Equal("", r.getXaxisUnit());
    }

    [Fact]
    public void ProcessDataRaisesOneEventPerRow()
    {
        CSV_Reader r = reader(Rows);
        List<double[]> seen = new List<double[]>();
        r.csvProcessData += (s, e) => seen.Add((double[])e.values.Clone());
        // The unknown "No:Such" still takes a slot, which reads 0, so each event carries three
        // values in the order they were asked for.
        r.processData(new[] { "Time", "Bat:Voltage", "No:Such" });
        Assert.Equal(4, seen.Count);
        Assert.Equal(new double[] { T0 + 2 * H, 50, 0 }, seen[2]);
    }

    [Fact]
    public void HeaderParsingAndUnknownNames()
    {
        TraceList list = new TraceList();
        // The last field has no ':' and is skipped, so four items are added and HCC:Flags keeps
        // column 3.
        list.AddRange("Time:dd.MM.yyyy HH:mm,Cir.Sub.R1:Voltage,Cir.C2:Current,HCC:Flags#12,junk\r", ',');
        TraceItem time = list["Time"];
        Assert.Equal("dd.MM.yyyy HH:mm", time.Signal);
        Assert.Equal(0, time.col);
        Assert.Equal(3, list["HCC:Flags"].col);
        Assert.True(list.isDigital("HCC:Flags"));
        Assert.Equal(12, list["HCC", "Flags"].mask);
        Assert.False(list.isDigital("Cir.C2:Current"));

        Assert.Equal(new[] { "Cir", "HCC" }, list.getRootComponents());
        Assert.Equal(new[] { "Sub", "C2" }, list.getChildComponents("Cir"));
        Assert.Empty(list.getChildComponents("HCC"));
        Assert.Equal(new[] { "Voltage" }, list.getSignals("Cir.Sub.R1"));

        // A missing signal, a name without ':' and an unknown pair each give a fresh invalid item,
        // and none of them is added, as the count of four afterwards shows.
        foreach (TraceItem unknown in new[] { list["Cir.Sub.R1:Current"], list["nocolon"], list["X", "Y"] })
        {
            Assert.False(unknown.Valid);
            Assert.Equal(-1, unknown.col);
            Assert.Equal("Undefined", unknown.RefDes);
        }
        Assert.Equal(4, list.Count);
    }

    [Fact]
    public void UnknownSignalMissingFileAndRowCap()
    {
        CSV_Reader r = reader(Rows);
        double[] x, y;
        Assert.False(r.getTrace(out x, out y, "Bat:Current"));
        // The test expects a failed lookup to leave x as an array of one element rather than null.
        Assert.Single(x);

        CSV_Reader missing = new CSV_Reader(Path.Combine(Path.GetTempPath(), "no_such_log.csv"));
        // A missing file leaves one Undefined item in Traces, and no trace can be read from it.
        Assert.Equal(1, missing.Traces.Count);
        Assert.Equal("Undefined", missing.Traces[0].RefDes);
        Assert.False(missing.getTrace(out x, out y, "Bat:Voltage"));

        // An unreadable row count is capped, then shrunk to the rows the file holds.
        string f = Logs.Write("Time:s,Bat:Voltage", "0,1", "1,2", "2,3");
        // Logs.Write puts a "Rows: 3" line into the file; replacing the number with text makes the
        // count unreadable.
        File.WriteAllText(f, File.ReadAllText(f).Replace("Rows: 3", "Rows: many"));
        CSV_Reader capped = new CSV_Reader(f);
        Assert.True(capped.getTrace(out x, out y, "Bat:Voltage"));
        Assert.Equal(new double[] { 0, 1, 2 }, x);
        Assert.Equal("[s]", capped.getXaxisUnit());

        // A log without data rows has a time range of 0 to 0.
        File.WriteAllText(f, "Rows: 0\nDate: 01.01.2024 00:00\nTime:s,Bat:Voltage\n");
        double min, max;
        new CSV_Reader(f).getXaxisMinMax(out min, out max);
        Assert.Equal(0, min);
        Assert.Equal(0, max);
    }
}
