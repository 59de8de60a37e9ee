using System;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.JalvirixUtils
{
    /// <summary>
    /// The open and save dialogs of the program, with the filter of each kind of file it reads or
    /// writes. The dialogs give the chosen path, or "" when cancelled.
    /// </summary>
    public static class FileUtils
    {
        public enum EDialogFilter
        {
            ProjectFile,
            ProjectFileGateways,
            UsbMapsProject,
            BinaryFile,
            FilterFW,
            EDE,
            Excel,
            BacMbmTemplate,
            MbsKnxTemplate,
            BacMbusTemplate,
            KnxMbusTemplate,
            MbsMbusTemplate,
            KnxEsf,
            KnxProject
        }

        /// <summary>
        /// Extension of the files that hold a configuration, its header and its zipped project, as
        /// they go to and come from a gateway's USB drive.
        /// </summary>
        public const string GATEWAY_PROJECT_EXTENSION = "gwprj";

        /// <summary>
        /// The dialog filter of a kind of file. A project file takes the project extensions it is
        /// given; without any it offers all files.
        /// </summary>
        public static string GetFilter(EDialogFilter filter, params string[] extensions)
        {
            switch (filter)
            {
                case EDialogFilter.ProjectFile:
                    string[] given = (extensions ?? new string[0]).Where(e => !string.IsNullOrEmpty(e)).Select(e => "*." + e.TrimStart('.')).ToArray();
                    return given.Length == 0 ? "All files (*.*)|*.*" : "Project file (" + string.Join(", ", given) + ")|" + string.Join(";", given);
                case EDialogFilter.ProjectFileGateways:
                case EDialogFilter.UsbMapsProject:
                    return Filter("Gateway project file", GATEWAY_PROJECT_EXTENSION);
                case EDialogFilter.BinaryFile:
                    return Filter("Configuration file", "bin");
                case EDialogFilter.FilterFW:
                    return Filter("Firmware file", "bin");
                case EDialogFilter.EDE:
                    return Filter("EDE file", "xlsx");
                case EDialogFilter.Excel:
                    return Filter("Excel file", "xlsx");
                case EDialogFilter.BacMbmTemplate:
                    return Filter("Modbus Device Template", "bacmbm");
                case EDialogFilter.MbsKnxTemplate:
                    return Filter("Modbus Device Template", "knxmbm");
                case EDialogFilter.BacMbusTemplate:
                    return Filter("M-BUS Device Template", "bacmbus");
                case EDialogFilter.KnxMbusTemplate:
                    return Filter("M-BUS Device Template", "knxmbus");
                case EDialogFilter.MbsMbusTemplate:
                    return Filter("M-BUS Device Template", "mbsmbus");
                case EDialogFilter.KnxEsf:
                    return Filter("KNX ESF file", "esf");
                case EDialogFilter.KnxProject:
                    return Filter("KNX project", "knxproj");
                default:
                    return "All files (*.*)|*.*";
            }
        }

        private static string Filter(string description, string extension)
        {
            return description + " (*." + extension + ")|*." + extension;
        }

        /// <summary>
        /// Called from another thread (a project received from a gateway), the dialog is shown on
        /// the main window's thread.
        /// </summary>
        public static string SaveFileDialog(string initialDirectory, string filter, string title, string fileName = "", bool overwritePrompt = false)
        {
            Form main = Program.GetMainForm();
            if (main != null && main.InvokeRequired)
                return (string)main.Invoke(new Func<string>(() => SaveFileDialog(initialDirectory, filter, title, fileName, overwritePrompt)));
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.InitialDirectory = initialDirectory;
                dialog.Filter = string.IsNullOrEmpty(filter) ? GetFilter(EDialogFilter.ProjectFile) : filter;
                dialog.Title = title;
                dialog.FileName = fileName ?? "";
                dialog.OverwritePrompt = overwritePrompt;
                dialog.RestoreDirectory = true;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
            }
        }

        public static string SaveFileDialog(string initialDirectory, EDialogFilter filter, string title, bool overwritePrompt, string fileName, params string[] extensions)
        {
            return SaveFileDialog(initialDirectory, GetFilter(filter, extensions), title, fileName, overwritePrompt);
        }

        /// <summary>
        /// With restoreDirectory false, the working folder stays where the user browsed to.
        /// </summary>
        public static string OpenFileDialog(string initialDirectory, EDialogFilter filter, string title, bool restoreDirectory = true)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = initialDirectory;
                dialog.Filter = GetFilter(filter);
                dialog.Title = title;
                dialog.CheckFileExists = true;
                dialog.RestoreDirectory = restoreDirectory;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
            }
        }
    }
}
