using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QuameTix.Common_classes.Models;

namespace QuameTix
{
    /// <summary>
    /// Communication log of a project: the diagnostic windows hand it the lines they show, sent and
    /// received, and a writer thread adds each, with its time, its window and its direction, to the
    /// log file in the given folder.
    /// </summary>
    public class JalvirixCommLog
    {
        /// <summary>
        /// Wait before the writer thread takes the pending lines, so that a line handed over just
        /// before the log is switched on (its opening marker) is written with the lines after it.
        /// </summary>
        private const int WRITE_DELAY = 200;

        private readonly List<Tuple<string, bool>> _pending = new List<Tuple<string, bool>>();
        private bool _writerRunning;
        private readonly string _logFilePath;
        private readonly string _internalTabName;
        private readonly string _externalTabName;
        private readonly object _fileLock = new object();

        /// <summary>
        /// While true the writer thread leaves out the lines handed over meanwhile. The diagnostic
        /// windows clear it when their log is switched on.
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
                + (received ? MessageCategory.MSG_RX : MessageCategory.MSG_TX) + " " + text;
            lock (_pending)
            {
                _pending.Add(Tuple.Create(line, !stopLogThread));
                if (_writerRunning)
                    return;
                _writerRunning = true;
            }
            new Thread(WritePending) { IsBackground = true, Name = "Communication log" }.Start();
        }

        /// <summary>
        /// Writes the pending lines that were handed over while the log was on, or that the log is on
        /// for now.
        /// </summary>
        private void WritePending()
        {
            Thread.Sleep(WRITE_DELAY);
            List<string> lines;
            lock (_pending)
            {
                lines = _pending.Where(p => p.Item2 || !stopLogThread).Select(p => p.Item1).ToList();
                _pending.Clear();
                _writerRunning = false;
            }
            if (lines.Count == 0)
                return;
            lock (_fileLock)
            {
                File.AppendAllLines(_logFilePath, lines);
            }
        }
    }
}
