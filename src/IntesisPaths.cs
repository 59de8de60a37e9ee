/*
 * Keeps the last folder used by each file dialog as mutable static strings, all starting at the
 * user's Documents folder. SavePaths writes them into the configuration under fixed keys in the
 * "SW" section, and LoadPaths reads them back with the same keys, so both key lists must stay in
 * step. Both catch any exception, log it and report false.
 */
using System;

namespace QuameTix
{
    public static class IntesisPaths
    {
        public static string _PATH_LOADPROJECT = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string _PATH_SAVEPROJECT = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string _PATH_FWFILE = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string _PATH_EXPORTFILE = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string _PATH_IMPORTFILE = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string _PATH_V4FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string _PATH_EDE = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string _PATH_LOGSZIP = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// This one is not among the keys written by SavePaths or read by LoadPaths, so it is not
        /// kept in the configuration and holds the Documents folder until assigned.
        /// </summary>
        public static string _PATH_USBHOST = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string _PATH_KNXPROJ = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string _PATH_KNXESF = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>
        /// Returns true only when all ten values were passed to SaveConfigParam without an
        /// exception; a failure part way leaves the earlier keys already written.
        /// </summary>
        public static bool SavePaths(JalvirixConfig mConfig)
        {
            try
            {
                mConfig.SaveConfigParam("PathLoadProj", _PATH_LOADPROJECT, "SW");
                mConfig.SaveConfigParam("PathSaveProj", _PATH_SAVEPROJECT, "SW");
                mConfig.SaveConfigParam("PathLoadFW", _PATH_FWFILE, "SW");
                mConfig.SaveConfigParam("PathExport", _PATH_EXPORTFILE, "SW");
                mConfig.SaveConfigParam("PathImport", _PATH_IMPORTFILE, "SW");
                mConfig.SaveConfigParam("PathV4Folder", _PATH_V4FOLDER, "SW");
                mConfig.SaveConfigParam("PathEDE", _PATH_EDE, "SW");
                mConfig.SaveConfigParam("PathLogsZip", _PATH_LOGSZIP, "SW");
                mConfig.SaveConfigParam("PathKNXProj", _PATH_KNXPROJ, "SW");
                mConfig.SaveConfigParam("PathKNXEsf", _PATH_KNXESF, "SW");

                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Each read passes the field's current value as the default argument of GetConfigParam. If
        /// one read throws, the fields before it are already updated, the rest keep their values,
        /// and false is returned.
        /// </summary>
        public static bool LoadPaths(JalvirixConfig mConfig)
        {
            try
            {
                _PATH_LOADPROJECT = mConfig.GetConfigParam("PathLoadProj", _PATH_LOADPROJECT, "SW");
                _PATH_SAVEPROJECT = mConfig.GetConfigParam("PathSaveProj", _PATH_SAVEPROJECT, "SW");
                _PATH_FWFILE = mConfig.GetConfigParam("PathLoadFW", _PATH_FWFILE, "SW");
                _PATH_EXPORTFILE = mConfig.GetConfigParam("PathExport", _PATH_EXPORTFILE, "SW");
                _PATH_IMPORTFILE = mConfig.GetConfigParam("PathImport", _PATH_IMPORTFILE, "SW");
                _PATH_V4FOLDER = mConfig.GetConfigParam("PathV4Folder", _PATH_V4FOLDER, "SW");
                _PATH_EDE = mConfig.GetConfigParam("PathEDE", _PATH_EDE, "SW");
                _PATH_LOGSZIP = mConfig.GetConfigParam("PathLogsZip", _PATH_LOGSZIP, "SW");
                _PATH_KNXPROJ = mConfig.GetConfigParam("PathKNXProj", _PATH_KNXPROJ, "SW");
                _PATH_KNXESF = mConfig.GetConfigParam("PathKNXEsf", _PATH_KNXESF, "SW");

                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }
    }
}
