/*
 * Tests for an updater, run through its dialogs against a shared FTP server fixture. Each test
 * builds a fresh Updater with its own temporary app-data folder, then shows it modally while a
 * list of form handlers, taken in order, clicks buttons or answers message boxes. Other tests call
 * frmUpdater's version lookup and FTP download directly. The appData field holds the folder of the
 * most recently built updater, so a test reads it right after building one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApplicationUpdater;
using Xunit;

public class UpdaterTests : IClassFixture<FtpServer>
{
    private FtpServer ftp;
    /// <summary>
    /// Overwritten by every updater() call; only valid for the updater built last.
    /// </summary>
    private string appData;

    public UpdaterTests(FtpServer ftp)
    {
        // xUnit creates a new class instance for each test, so this runs before every test.
        UI.Init();
        this.ftp = ftp;
    }

    private Updater updater(string baseVersion = "1.0.0.0", string server = null)
    {
        Updater u = new Updater();
        // The "N" format gives 32 hex digits with no hyphens, so each updater gets a fresh folder
        // name.
        appData = Path.Combine(Path.GetTempPath(), "app" + Guid.NewGuid().ToString("N"));
        u.AppDataPath = appData;
        u.BaseVersion = baseVersion;
        u.ftpServerIP = server ?? ftp.Address;
        return u;
    }

    /// <summary>
    /// Runs the silent check for a few seconds; answers a question with Yes. Returns whether the
    /// question came and whether OnUpdatesAvailable was raised.
    /// </summary>
    private static Tuple<bool, bool> checkSilently(Updater u)
    {
        bool raised = false;
        Func<string> question;
        Func<Form, bool> yes = UI.Answer(DialogResult.Yes, out question);
        u.OnUpdatesAvailable += (s, e) => raised = true;
        // The modal body returns 0 only because Modal needs a result; it waits up to 3000 for the
        // event before the dialog run ends.
        UI.Modal(() => { u.checkSilentlyForUpdates(); UI.WaitFor(() => raised, 3000); return 0; }, yes);
        // Item1 is true only if the answered question had the caption "Software update".
        return Tuple.Create(question() == "Software update", raised);
    }

    [Fact]
    public void SilentCheckAsksOnlyForNewerVersionOnReachableServer()
    {
        Assert.Equal(Tuple.Create(true, true), checkSilently(updater()));
        Assert.Equal(Tuple.Create(false, false), checkSilently(updater("1.3.0.0")));
        Assert.Equal(Tuple.Create(false, false), checkSilently(updater("1.0.0.0", "127.0.0.1:" + FtpServer.FreePort())));
    }

    /// <summary>
    /// A handler returns false while the current form is not the page it expects, so it waits for
    /// that page.
    /// </summary>
    internal static readonly Func<Form, bool>[] ToLicense =
    {
        UI.Click("bnNext", "Updater - Select Version"),
        UI.Click("bnNext", "Updater - Release Notes"),
        f =>
        {
            CheckBox accept = (CheckBox)f.Controls.Find("cbAccept", true)[0];
            if (f.Text != "Updater - Software License" || !accept.Enabled) return false;
            Assert.Contains("License terms", UI.AllText(f));
            // Next must stay unusable until the license is accepted.
            Assert.DoesNotContain(f.Controls.Find("bnNext", true), b => b.Visible && b.Enabled);
            accept.Checked = true;
            return true;
        }
    };

    [Fact]
    public void WizardWalksVersionsNotesLicenseToInstallerDownload()
    {
        Updater u = updater();
        // Adds a Next click on the license page, which starts the installer download into an
        // Updates folder.
        DialogResult r = UI.Modal(() => u.ShowDialog(), ToLicense.Concat(new[] { UI.Click("bnNext", "Updater - Software License") }).ToArray());
        Assert.Equal(DialogResult.OK, r);
        Assert.EndsWith(Path.Combine("Updates", "Setup.exe"), u.InstallerFile);
        Assert.Equal(ftp.Installer, File.ReadAllBytes(u.InstallerFile));
    }

    [Fact]
    public void CancelOnAnyPageReturnsCancel()
    {
        // Page 0 cancels at once, 1 after the version page, 2 after the release notes page.
        for (int page = 0; page < 3; page++)
        {
            Updater u = updater();
            DialogResult r = UI.Modal(() => u.ShowDialog(), ToLicense.Take(page).Concat(new[] { UI.Click("bnCancel") }).ToArray());
            Assert.Equal(DialogResult.Cancel, r);
            // appData belongs to the updater built in this iteration.
            Assert.False(File.Exists(Path.Combine(appData, "Updates", "Setup.exe")));
        }
    }

    [Fact]
    public void MissingInstallerShowsConnectionErrorAndRetryDownloadsItOnceUploaded()
    {
        Updater u = updater();
        string upload = Path.Combine(ftp.Folder, "Missing.exe");
        Func<string> error, retryError;
        Func<Form, bool> pick = f =>
        {
            ListBox versions = (ListBox)f.Controls.Find("lbVersions", true)[0];
            // Wait until both versions are loaded.
            if (versions.Items.Count < 2) return false;
            Assert.Equal(new[] { "Version 1.2.0.0\r\nNew plot toolbar", "Version 1.3.0.0\r\nNot uploaded" }, versions.Items.Cast<string>());
            versions.SelectedIndex = 1;
            return true;
        };
        // After the license, the download fails. OK closes the error box, the next handler uploads
        // the file, and Next on the download page retries.
        DialogResult r = UI.Modal(() => u.ShowDialog(), new[] { pick }.Concat(ToLicense).Concat(new[]
        {
            UI.Click("bnNext", "Updater - Software License"),
            UI.Answer(DialogResult.OK, out error),
            f => { File.WriteAllBytes(upload, ftp.Installer); return true; },
            UI.Click("bnNext", "Updater - Download Installer"),
            // Only reached when the retry fails too.
            UI.Answer(DialogResult.OK, out retryError),
            UI.Click("bnCancel", "Updater - Download Installer")
        }).ToArray());
        // Removed so that later tests still find Missing.exe absent on the server.
        File.Delete(upload);
        Assert.Equal("Connection Error", error());
        // Null means the second error box never appeared, so the retry succeeded.
        Assert.Null(retryError());
        Assert.Equal(DialogResult.OK, r);
        Assert.Equal(ftp.Installer, File.ReadAllBytes(u.InstallerFile));
    }

    private static frmUpdater infoForm(string xml)
    {
        frmUpdater f = new frmUpdater();
        f.UpdateFilePath = Path.Combine(Path.GetTempPath(), "info" + Guid.NewGuid().ToString("N"));
        f.UpdateInfoFileName = "updates.xml";
        f.BaseVersion = "1.2.3.4";
        Directory.CreateDirectory(f.UpdateFilePath);
        File.WriteAllText(Path.Combine(f.UpdateFilePath, f.UpdateInfoFileName), "<updates>" + xml + "</updates>");
        return f;
    }

    [Fact]
    public void OnlyVersionsNewerThanBaseAreListed()
    {
        string[] list;
        frmUpdater f = infoForm(
            "<version version='1.2.3.5'/><version version='1.3.0.0'/><version version='2.0.0.0'/>" +
            "<version version='1.2.3.4'/><version version='1.2.3.3'/><version version='1.1.9.9'/><version version='0.9.9.9'/>" +
            "<version version='9.9'/>");
        Assert.True(f.getUtilityVersions(out list));
        Assert.Equal(new[] { "1.2.3.5", "1.3.0.0", "2.0.0.0" }, list);

        Assert.True(infoForm("<version version='1.2.3.4'/>").getUtilityVersions(out list));
        Assert.Equal(new[] { "0.0.0.0" }, list);

        f.UpdateInfoFileName = "missing.xml";
        Assert.False(f.getUtilityVersions(out list));
    }

    [Fact]
    public void VersionAttributesAreLookedUpByVersion()
    {
        frmUpdater f = infoForm("<version version='1.3.0.0' file='A.exe' notes='a.txt' license='l.txt'>Text</version>");
        Assert.Equal("A.exe", f.getVersionAttribute("1.3.0.0", frmUpdater.VersionAttribute.INSTALLER));
        Assert.Equal("a.txt", f.getVersionAttribute("1.3.0.0", frmUpdater.VersionAttribute.RELEASE_NOTES));
        Assert.Equal("l.txt", f.getVersionAttribute("1.3.0.0", frmUpdater.VersionAttribute.LICENSE));
        Assert.Equal("Text", f.getVersionAttribute("1.3.0.0", frmUpdater.VersionAttribute.DESCRIPTION));
        // An unknown version yields an empty string, not null.
        Assert.Equal("", f.getVersionAttribute("1.4.0.0", frmUpdater.VersionAttribute.INSTALLER));
    }

    [Fact]
    public void DownloadRefusesNamesOutsideItsFolderAndKeepsLastError()
    {
        frmUpdater f = UI.Get<frmUpdater>(updater(), "frm");
        string dir = Path.Combine(Path.GetTempPath(), "dl" + Guid.NewGuid().ToString("N"));

        // A name that climbs out of the download folder is refused before any transfer.
        Assert.False(f.ftp.Download(dir, "../notes.txt"));
        Assert.Contains("does not refer to a file in the download folder", f.ftp.LastError);

        Assert.False(f.ftp.Download(dir, "Missing.exe"));
        string error = f.ftp.LastError;
        // 550 is the FTP reply for an unavailable file.
        Assert.Contains("550", error);
        Assert.True(f.ftp.Download(dir, "notes.txt"), f.ftp.LastError);
        // A successful download leaves LastError as it was after the earlier failure.
        Assert.Equal(error, f.ftp.LastError);
    }
}
