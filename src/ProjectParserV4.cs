using System.Collections.Generic;
using QuameTix.Projects;

namespace QuameTix
{
    /// <summary>
    /// Builds a project of this program from a project of the former configuration tool: the
    /// pair's default project, then each side read from the settings file and signals list.
    /// </summary>
    public class ProjectParserV4
    {
        public Project mProject;

        public bool InitializeProjectV4(V4Project v4Proj, out Project_Error_V4 error, bool initializeForm = true)
        {
            error = Project_Error_V4.NOT_SUPPORTED;
            string[] v6Project = JalvirixV4.GetV6Project(v4Proj);
            if (v6Project == null)
                return false;
            mProject = new ProjectParser().InitializeDefaultproject(v6Project[2], v6Project[3], out Project_Error projectError, initializeForm);
            if (mProject == null)
                return false;

            JalvirixIni iniFile = new JalvirixIni(JalvirixV4.GetIniFile(v4Proj.folderPath));
            string signalsFile = JalvirixV4.GetSignalsFile(v4Proj.folderPath);
            // Each side is told the former tool's name of the protocol on the other side.
            bool sameSides = v6Project[2] != "ASCII";
            if (!mProject.ParseInternalProtocolFromV4(iniFile, signalsFile, sameSides ? v4Proj.extV4Protocol : v4Proj.intV4Protocol))
            {
                error = Project_Error_V4.INVALID_INTERNAL;
                return false;
            }
            if (!mProject.ParseExternalProtocolFromV4(iniFile, signalsFile, sameSides ? v4Proj.intV4Protocol : v4Proj.extV4Protocol, out List<ConversionV4> conversions))
            {
                error = Project_Error_V4.INVALID_EXTERNAL;
                return false;
            }
            error = Project_Error_V4.OK;
            return true;
        }
    }
}
