namespace ApplicationUpdater
{
    /// <summary>
    /// Steps of the update wizard; the two Exit states close it.
    /// </summary>
    internal enum UpdaterState
    {
        VersionSelection,
        DownloadApplication,
        ReleaseNotes,
        LicenseCheck,
        Exit_Successful,
        Exit_Cancel
    }
}
