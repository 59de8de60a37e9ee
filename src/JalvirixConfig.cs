/*
 * Keeps program settings in an INI file under the user's roaming application-data folder. The
 * folder and an empty file are created when missing, and named values are read or written through
 * JalvirixIni, in section "SW" unless another section is given.
 */
using System;
using System.IO;

namespace QuameTix
{
    public class JalvirixConfig
    {
        string _iniPath;
        JalvirixIni _iniFile;

        public JalvirixConfig()
        {
            // The path is ApplicationData, then a folder named JalvirixOem.ApplicationName, then a
            // file named RecentFilesCode followed by ".config.ini".
            _iniPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + JalvirixOem.ApplicationName + "\\" + JalvirixOem.RecentFilesCode + ".config.ini";
            InitializeConfigFile();
        }

        void InitializeConfigFile()
        {            
            if (!File.Exists(_iniPath))
            {
                if (!Directory.Exists(Path.GetDirectoryName(_iniPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_iniPath));
                }

                // File.Create returns an open stream. Disposing it at once releases the handle so
                // JalvirixIni can use the file.
                File.Create(_iniPath).Dispose();
            }
            _iniFile = new JalvirixIni(_iniPath);
        }

        /// <summary>
        /// A read failure is logged and defaultValue is returned in its place.
        /// </summary>
        public string GetConfigParam(string paramName, string defaultValue, string sectionName = "SW")
        {
            try
            {
                return _iniFile.IniReadValue(sectionName, paramName, defaultValue);
            } catch (Exception e)
            {
                JalvirixLog.WriteError("Unable to GetConfigParam. " + e.StackTrace, 0);
                return defaultValue;
            }
        }

        public void SaveConfigParam(string paramName, string paramValue, string sectionName = "SW")
        {
            // Initialising again recreates the file if it was deleted after construction. A write
            // failure is only logged.
            InitializeConfigFile();
            try
            {
                _iniFile.IniWriteValue(sectionName, paramName, paramValue);
            } catch (Exception e)
            {
                JalvirixLog.WriteError(e);
            }
        }
    }
}
