using System;
using System.IO;
using System.Windows.Forms;
using MetroFramework;
using QuameTix.JalvirixUtils;

namespace QuameTix
{
    /// <summary>
    /// The program's own update: asks the update server for the last version of the program
    /// (JalvirixServer.GetSoftwareLastVersion) and, when it is newer than this one, downloads its
    /// installer, starts it and closes the program so that the installer can replace it.
    /// </summary>
    public static class IntesisUpdater
    {
        /// <param name="updateUrl">The update server's address as the edition names it, for the log.</param>
        /// <param name="userAsked">True when the user has already asked for the update, so a newer
        /// version is downloaded without asking again.</param>
        public static void Start(string updateUrl, bool userAsked)
        {
            IWin32Window owner = Program.GetMainForm();
            ServerError error;
            UpdateInfoEventArgs update = CheckForUpdate(out error);
            if (update == null)
            {
                JalvirixLog.WriteError(string.Format("Unable to check for updates at {0}: {1}", updateUrl, error));
                MetroMessageBox.Show(owner, "Unable to connect to the update server.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (!update.IsUpdateAvailable)
            {
                MetroMessageBox.Show(owner, string.Format("{0} {1} is up to date.", JalvirixOem.ApplicationName, update.InstalledVersion), "",
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (!userAsked && MetroMessageBox.Show(owner, string.Format("{0} {1} is available. Download and install it now?", JalvirixOem.ApplicationName, update.CurrentVersion), "",
                                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            using (var download = new frmDownloadUpdateDlg(update.DownloadURL, true, Path.GetFileName(new Uri(update.DownloadURL).LocalPath)))
            {
                if (download.ShowDialog() == DialogResult.OK)
                    Application.Exit();
            }
        }

        /// <summary>
        /// The last version that the update server offers against the one running; null when the
        /// server gives no usable answer, and error tells why.
        /// </summary>
        public static UpdateInfoEventArgs CheckForUpdate(out ServerError error)
        {
            SoftwareResult software = JalvirixServer.GetSoftwareLastVersion("MAPS", out error);
            Version current;
            if (software == null || !Version.TryParse(software.version, out current))
            {
                if (error == ServerError.NO_ERROR)
                    error = ServerError.ERROR_JSON;
                return null;
            }

            Version installed = Version.Parse(VersioningUtils.GetSWVersion());
            return new UpdateInfoEventArgs
            {
                IsUpdateAvailable = current > installed,
                DownloadURL = software.url,
                ChangelogURL = software.changelog,
                CurrentVersion = current,
                InstalledVersion = installed
            };
        }
    }
}
