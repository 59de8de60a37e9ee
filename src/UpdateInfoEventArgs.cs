/*
 * Carries the result of an update check: whether an update exists, the download and changelog
 * links, and two versions.
 */
using System;

namespace QuameTix
{
    public class UpdateInfoEventArgs : EventArgs
    {
        public bool IsUpdateAvailable { get; set; }

        public string DownloadURL { get; set; }

        public string ChangelogURL { get; set; }

        public Version CurrentVersion { get; set; }

        public Version InstalledVersion { get; set; }
    }
}
