using System;
using System.IO;
using QuameTix.JalvirixUtils;

namespace QuameTix
{
    /// <summary>
    /// Reads a complete file received from the gateway: keeps its configuration (XBL) and unzips its
    /// project into the temporary folder, from where it is moved to where the user saves it.
    /// </summary>
    public class RecProjectParser
    {
        private string _tempProjectPath;

        public byte[] XBLData { get; private set; }

        public string ProjectPath { get; private set; }

        public bool InitializeProject(byte[] completeData, out Project_Rec_Error error)
        {
            byte[] zippedProject;
            try
            {
                XBLData = ProjectUtils.ExtractXBLDataFromComplete(completeData);
                zippedProject = ProjectUtils.ExtractProjectData(completeData, 0);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Received project not valid", ex);
                error = Project_Rec_Error.ERR_INVALID_BYTES;
                return false;
            }

            string projectPath = "";
            if (!ProjectUtils.SaveProjectFileData(zippedProject, ref projectPath))
            {
                error = Project_Rec_Error.ERR_INVALID_ZIP;
                return false;
            }

            _tempProjectPath = projectPath;
            ProjectPath = projectPath;
            error = Project_Rec_Error.NONE;
            return true;
        }

        /// <summary>
        /// Moves the received project to its place, replacing a file already there.
        /// </summary>
        public void MoveProjectFile(string destinationPath)
        {
            if (File.Exists(destinationPath))
                File.Delete(destinationPath);
            File.Move(ProjectPath, destinationPath);
            ProjectPath = destinationPath;
            _tempProjectPath = null;
        }

        /// <summary>
        /// Deletes the unzipped project if it is still in the temporary folder.
        /// </summary>
        public void ClearFiles()
        {
            if (!string.IsNullOrEmpty(_tempProjectPath) && File.Exists(_tempProjectPath))
                File.Delete(_tempProjectPath);
            _tempProjectPath = null;
        }
    }
}
