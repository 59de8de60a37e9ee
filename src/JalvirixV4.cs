using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuameTix
{
    /// <summary>
    /// Projects of the former configuration tool. Such a project is a folder that holds its
    /// settings file (.ini), whose first section is named after the internal protocol and whose
    /// second after the external one ([BACNET], [MBus] ...), and its tab-separated signals list
    /// (.txt), as the pair classes read them (ParseInternalProtocolFromV4 /
    /// ParseExternalProtocolFromV4).
    /// </summary>
    public static class JalvirixV4
    {
        /// <summary>
        /// The pairs that can be imported: the internal and external names of the former tool,
        /// then the internal and external names of the pair in this program.
        /// </summary>
        public static readonly List<string[]> SupportedProjects = new List<string[]>
        {
            new[] { "BACNET", "KNX", "BACnet Server", "KNX" },
            new[] { "BACNET", "Modbus", "BACnet Server", "Modbus Master" },
            new[] { "BACNET", "Modbus_TCP", "BACnet Server", "Modbus Master" },
            new[] { "BACNET", "MBus", "BACnet Server", "M-Bus" },
            new[] { "BACNET", "ASCI-INT", "ASCII", "BACnet Client" },
            new[] { "EIB", "Modbus", "KNX", "Modbus Master" },
            new[] { "EIB", "Modbus_TCP", "KNX", "Modbus Master" },
            new[] { "EIB", "ASCII", "ASCII", "KNX" },
            new[] { "MODBUS", "KNX", "Modbus Slave", "KNX" },
        };

        public static string GetIniFile(string folderPath)
        {
            return Directory.GetFiles(folderPath, "*.ini").FirstOrDefault();
        }

        public static string GetSignalsFile(string folderPath)
        {
            return Directory.GetFiles(folderPath, "*.txt").FirstOrDefault();
        }

        /// <summary>
        /// Fills v4Proj from the project folder; false when the folder holds no settings file
        /// naming two protocols, or no signals list.
        /// </summary>
        public static bool LoadV4ProjectFromPath(ref V4Project v4Proj, string folderPath)
        {
            try
            {
                string iniFile = GetIniFile(folderPath);
                if (iniFile == null || GetSignalsFile(folderPath) == null)
                    return false;
                string[] sections = new JalvirixIni(iniFile).GetSectionNames().Where(x => x != "").ToArray();
                if (sections.Length < 2)
                    return false;
                v4Proj.folderPath = folderPath;
                v4Proj.folderName = Path.GetFileName(folderPath.TrimEnd(Path.DirectorySeparatorChar));
                v4Proj.projectName = Path.GetFileNameWithoutExtension(iniFile);
                v4Proj.intV4Protocol = sections[0];
                v4Proj.extV4Protocol = sections[1];
                v4Proj.modifiedDate = File.GetLastWriteTime(iniFile).ToString("g");
                v4Proj.sentDate = File.GetLastWriteTime(GetSignalsFile(folderPath)).ToString("g");
                v4Proj.linkBoxVersion = new JalvirixIni(iniFile).IniReadValue(sections[0], "Version", "-");
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// The pair of this program that a project of the former tool becomes, or null.
        /// </summary>
        public static string[] GetV6Project(V4Project v4Proj)
        {
            return SupportedProjects.FirstOrDefault(x => x[0] == v4Proj.intV4Protocol && x[1] == v4Proj.extV4Protocol);
        }

        public static bool IsV6Supported(V4Project v4Proj)
        {
            return GetV6Project(v4Proj) != null;
        }
    }
}
