using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace QuameTix
{
    /// <summary>
    /// The program's log: one text file a day, yyyyMMdd.log, in the Logs folder of the program's
    /// data folder, where its settings file is too. Each line holds the time, the level and the
    /// text. Writing never throws, so a full disk or a locked file cannot break the job that logs.
    /// </summary>
    public static class JalvirixLog
    {
        private static readonly object _fileLock = new object();

        public static string LogFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    JalvirixOem.ApplicationName, "Logs");
            }
        }

        public static string CurrentLogFile
        {
            get { return Path.Combine(LogFolder, DateTime.Now.ToString("yyyyMMdd") + ".log"); }
        }

        public static void WriteError(Exception ex)
        {
            if (ex == null) return;
            Write("ERROR", ex.GetType().Name + ": " + ex.Message + Environment.NewLine + ex.StackTrace);
        }

        public static void WriteError(string message, Exception ex)
        {
            Write("ERROR", ex == null ? message : message + " -> " + ex.GetType().Name + ": " + ex.Message);
        }

        public static void WriteError(string message, ConsoleLog level = ConsoleLog.ERROR)
        {
            Write(level.ToString(), message);
        }

        public static void WriteWarning(string message, ActionType type)
        {
            Write("WARNING", "[" + type + "] " + message);
        }

        public static void WriteMessage(string message, ActionKind kind, ActionType type)
        {
            Write("INFO", "[" + type + "/" + kind + "] " + message);
        }

        /// <summary>
        /// Writes one action with its detail lines, joined by the separator (a new line puts each
        /// detail on a line of its own).
        /// </summary>
        public static void WriteAction(ActionKind kind, ActionType type, string[] lines, string separator = "; ")
        {
            string details = lines == null ? "" : string.Join(separator, lines);
            Write("ACTION", "[" + type + "/" + kind + "]" + (details.Length > 0 ? separator + details : ""));
        }

        /// <summary>
        /// The lines that identify a device in the log, one field a line, for the fields it
        /// reported.
        /// </summary>
        public static string[] GetDeviceInfo(DiscoveredDevice device)
        {
            List<string> lines = new List<string>();
            if (device == null) return lines.ToArray();
            AddInfo(lines, "Gateway", device.gatewayName);
            AddInfo(lines, "Serial number", device.serialNumber);
            AddInfo(lines, "MAC", device.macAddress);
            AddInfo(lines, "IP", device.ip);
            AddInfo(lines, "Port", string.IsNullOrEmpty(device.comPort) ? device.port : device.comPort);
            AddInfo(lines, "Application", device.appName);
            AddInfo(lines, "Version", device.appVersion);
            AddInfo(lines, "License", device.appLicense);
            AddInfo(lines, "Configuration date", device.cfgFileDate);
            return lines.ToArray();
        }

        private static void AddInfo(List<string> lines, string name, string value)
        {
            if (!string.IsNullOrEmpty(value)) lines.Add(name + ": " + value);
        }

        private static void Write(string level, string text)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + text + Environment.NewLine;
            try
            {
                lock (_fileLock)
                {
                    Directory.CreateDirectory(LogFolder);
                    File.AppendAllText(CurrentLogFile, line, Encoding.UTF8);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Log not written: " + e.Message + " " + line);
            }
        }
    }
}
