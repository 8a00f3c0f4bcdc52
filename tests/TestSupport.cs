using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Windows Forms runs on one thread with one message loop: no tests in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class UI
{
    /// <summary>
    /// Lets background workers report to this thread, as in a running program.
    /// </summary>
    public static void Init()
    {
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
    }

    /// <summary>
    /// Pumps messages until cond holds; false after ms milliseconds.
    /// </summary>
    public static bool WaitFor(Func<bool> cond, int ms = 20000)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!cond())
        {
            if (sw.ElapsedMilliseconds > ms) return false;
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return true;
    }

    public static void Pump(int ms)
    {
        WaitFor(() => false, ms);
    }

    /// <summary>
    /// Runs show (a modal call) while a timer hands the topmost open form to each step in turn,
    /// until the step returns true.
    /// </summary>
    public static T Modal<T>(Func<T> show, params Func<Form, bool>[] steps)
    {
        int i = 0;
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 100;
        timer.Tick += (s, e) =>
        {
            int n = Application.OpenForms.Count;
            if (i < steps.Length && n > 0 && steps[i](Application.OpenForms[n - 1])) i++;
        };
        timer.Start();
        try { return show(); }
        finally { timer.Stop(); timer.Dispose(); }
    }

    /// <summary>
    /// A step that clicks the named button of the form once it is enabled. The click is posted,
    /// so a modal loop it opens does not block the timer.
    /// </summary>
    public static Func<Form, bool> Click(string button, string title = null)
    {
        return f =>
        {
            Button b = (Button)f.Controls.Find(button, true).FirstOrDefault(c => c.Visible && c.Enabled);
            if (b == null || (title != null && f.Text != title)) return false;
            f.BeginInvoke((Action)(() => b.PerformClick()));
            return true;
        };
    }

    /// <summary>
    /// A step that closes a message box (any form without the named control) with the result.
    /// </summary>
    public static Func<Form, bool> Answer(DialogResult result, out Func<string> text)
    {
        string seen = null;
        text = () => seen;
        return f =>
        {
            if (!f.GetType().Name.Contains("MessageBox")) return false;
            seen = f.Text;
            f.DialogResult = result;
            return true;
        };
    }

    public static string AllText(Control c)
    {
        string s = c.Text;
        foreach (Control child in c.Controls) s += "\n" + AllText(child);
        return s;
    }

    public static T Get<T>(object o, string field)
    {
        return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }
}

static class Logs
{
    public const string Header = "Time:dd.MM.yyyy HH:mm,Bat:Voltage,Bat:Current,Bat:Ah,Bat:Temperature,FMP:Current,FPV:Current,FPW:Current,Load:Current,Gen:Fuel,HCC:GenState,HCC:BatState,Cir.Sub.R1:Voltage,HCC:Run#1,HCC:Alarm#4";

    /// <summary>
    /// Writes a log in a new temp file: the header lines, then one line per row.
    /// </summary>
    public static string Write(string header, params string[] rows)
    {
        string f = Path.Combine(Path.GetTempPath(), "log" + Guid.NewGuid().ToString("N") + ".csv");
        File.WriteAllText(f, "Rows: " + rows.Length + "\nDate: 01.01.2024 00:00\n" + header + "\n" + string.Join("\n", rows) + "\n");
        return f;
    }

    /// <summary>
    /// Rows of the standard header every hour from start: voltage 50 V, FPV 10 A, load 20 A,
    /// the rest from the delegates.
    /// </summary>
    public static string[] Hourly(DateTime start, int count, Func<int, string> genState, Func<int, double> fuel)
    {
        string[] rows = new string[count];
        for (int i = 0; i < count; i++)
            rows[i] = start.AddHours(i).ToString("dd.MM.yyyy HH:mm") + ",50,0,-100,25,20,10,0,20," + fuel(i).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + genState(i) + ",1,12," + (i % 2) + "," + (i % 3 == 0 ? 4 : 0);
        return rows;
    }
}

/// <summary>
/// The update server of stubs/ftpserver.py on a free loopback port, serving a folder with an
/// update info file, notes, licence and one installer.
/// </summary>
public class FtpServer : IDisposable
{
    public readonly string Address;
    public readonly string Folder;
    public readonly byte[] Installer = { 1, 2, 3, 4, 5 };
    private Process server;

    public FtpServer()
    {
        Folder = Path.Combine(Path.GetTempPath(), "ftp" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        File.WriteAllText(Path.Combine(Folder, "updates.xml"),
            "<updates>" +
            "<version version=\"1.2.0.0\" file=\"Setup.exe\" notes=\"notes.txt\" license=\"license.txt\">New plot toolbar</version>" +
            "<version version=\"0.9.0.0\" file=\"Old.exe\" notes=\"notes.txt\" license=\"license.txt\">Old</version>" +
            "<version version=\"1.3.0.0\" file=\"Missing.exe\" notes=\"notes.txt\" license=\"license.txt\">Not uploaded</version>" +
            "</updates>");
        File.WriteAllText(Path.Combine(Folder, "notes.txt"), "Release notes");
        File.WriteAllText(Path.Combine(Folder, "license.txt"), "License terms");
        File.WriteAllBytes(Path.Combine(Folder, "Setup.exe"), Installer);

        int port = FreePort();
        string script = Path.Combine(Root(), "stubs", "ftpserver.py");
        server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + script + "\" \"" + Folder + "\" " + port) { UseShellExecute = false, RedirectStandardError = true });
        server.BeginErrorReadLine();
        Address = "127.0.0.1:" + port;
        Stopwatch sw = Stopwatch.StartNew();
        while (true)
        {
            try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); break; }
            catch { if (sw.ElapsedMilliseconds > 10000) throw; Thread.Sleep(100); }
        }
    }

    public static int FreePort()
    {
        System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    private static string Root()
    {
        string d = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(d, "stubs", "ftpserver.py"))) d = Path.GetDirectoryName(d.TrimEnd('/'));
        return d;
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
    }
}
