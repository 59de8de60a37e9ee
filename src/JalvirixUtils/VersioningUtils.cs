using System;
using System.Reflection;

namespace QuameTix.JalvirixUtils
{
    /// <summary>
    /// The program's own version and the rule that tells released versions from test builds.
    /// </summary>
    public static class VersioningUtils
    {
        /// <summary>
        /// The program's version, "major.minor.build.revision", from its assembly.
        /// </summary>
        public static string GetSWVersion()
        {
            return typeof(VersioningUtils).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Released versions carry no revision number: "2.1.0" and "2.1.0.0" are official, while
        /// "2.1.0.7" is a test build. A text that is not a version is not official.
        /// </summary>
        public static bool IsOfficialVersion(string version)
        {
            Version parsed;
            if (!Version.TryParse(version, out parsed)) return false;
            return parsed.Revision <= 0;
        }
    }
}
