using System;
using System.IO;
using QuameTix.Common_classes.Models;

namespace QuameTix
{
    /// <summary>
    /// Communication log of a project: the diagnostic windows hand it the lines they show, sent and
    /// received, and it writes each with its time, its window and its direction to the log file in the
    /// given folder.
    /// </summary>
    public class JalvirixCommLog
    {
        private readonly string _logFilePath;
        private readonly string _internalTabName;
        private readonly string _externalTabName;
        private readonly object _fileLock = new object();

        /// <summary>
        /// While true no line is added to the log. The diagnostic windows clear it when their log is
        /// switched on.
        /// </summary>
        public bool stopLogThread = true;

        /// <summary>
        /// Set while the logs of all the diagnostic windows were switched on together.
        /// </summary>
        public bool isAutoLogMode;

        /// <summary>
        /// When the log was last switched on.
        /// </summary>
        public DateTime autoLogInitialized;

        public JalvirixCommLog(string path, string fileName, string internalTabName, string externalTabName)
        {
            string name = string.IsNullOrEmpty(fileName) ? "project" : Path.GetFileNameWithoutExtension(fileName);
            _logFilePath = Path.Combine(path, name + "_comm.log");
            _internalTabName = internalTabName;
            _externalTabName = externalTabName;
        }

        /// <summary>
        /// Adds one line: received tells a line that came from the device from one sent to it.
        /// </summary>
        public void AppendLog(string text, LogType type, bool received)
        {
            if (stopLogThread)
                return;

            string source;
            switch (type)
            {
                case LogType.INTERNAL:
                    source = _internalTabName;
                    break;
                case LogType.EXTERNAL:
                    source = _externalTabName;
                    break;
                default:
                    source = "Console";
                    break;
            }

            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + source + "] "
                + (received ? MessageCategory.MSG_RX : MessageCategory.MSG_TX) + " " + text + Environment.NewLine;
            lock (_fileLock)
            {
                File.AppendAllText(_logFilePath, line);
            }
        }
    }
}
