/*
 * Holds the fixed branding and feature settings of this build: names, colors, logo and icon,
 * project file extension, which features and device types are enabled, and which update and news
 * addresses are used. Most members return constants. RSSFeed and UpdateURL take a value from
 * JalvirixServer.ConfiguredAddress, with a fallback, and CheckProjectCompatibilityOEM compares a
 * project's OEM attribute with Code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MetroFramework.Forms;
using System.Drawing;
using QuameTix.Projects;

namespace QuameTix
{
    public static class JalvirixOem
    {
        public static string GetAssemblyName()
        {
            return "SOLSTYCE";
        }

        #region MetroUI colors
        public static Color CorporativeColor { get { return Color.FromArgb(71, 76, 85); } }
        public static Color CorporativeColorDark { get { return Color.FromArgb(89, 95, 107); } }
        public static Color CorporativeColorPressed { get { return Color.FromArgb(57, 59, 64); } }
        /// <summary>
        /// Connected state uses the same color as CorporativeColor.
        /// </summary>
        public static Color CorporativeColorConnected { get { return CorporativeColor; } }
        public static Color DisabledColor { get { return Color.FromArgb(77, 76, 76); } }
        #endregion

        public static string ApplicationName
        {
            get { return "SOLSTYCE Configuration"; }
        }

        public static string ProjectExtension { get { return "dimaps"; } }
        public static string ProjectExtraExtension { get { return string.Empty; } }
        public static string LanguagesSupported { get { return "0"; } }
        public static string RecentFilesCode { get { return "Braretix"; } }
        public static string ManufacturerName { get { return "Braretix"; } }

        /// <summary>
        /// Maps a numeric code to a display name; any code outside 0 to 4 gives "-".
        /// </summary>
        public static string GetManufacturerName(int OemCode)
        {
            switch (OemCode)
            {
                case 0:
                    return "Jalvirix";
                case 1:
                    return "Pelvitia General Limited";
                case 2:
                    return "Northbridge Automation Group";
                case 3:
                    return "Dalletro";
                case 4:
                    return "Braretix Controls Inc.";
                default:
                    return "-";
            }
        }

        public static Bitmap GetLogo
        {
            get { return Properties.Resources.Logo_Braretix; }
        }

        public static Size GetLogoSize
        {
            get { return new Size(175, 50); }
        }

        /// <summary>
        /// Compared as an int with the codes in a project file by CheckProjectCompatibilityOEM.
        /// </summary>
        public static OemCode Code { get { return OemCode.BRARETIX; } }
        public static Icon Icon { get { return Properties.Resources.dist_icon; } }
        public static bool ExtraProtocoAvailable { get { return false; } }
        public static bool CheckUpdatesAvailable { get { return false; } }
        /// <summary>
        /// Empty feed and news addresses go with the update checks that are turned off above; the
        /// config file's NewsFeedAddress gives the feed one.
        /// </summary>
        public static string RSSFeed { get { return JalvirixServer.ConfiguredAddress("NewsFeedAddress", ""); } }
        public static string NewsURL { get { return ""; } }
        public static bool ImportAvailable { get { return false; } }
        public static bool AnalyticsEnabled { get { return false; } }
        public static bool UpdateAvailable { get { return true; } }
        public static bool CheckForUpdateAvailable { get { return false; } }
        public static bool AutoUpdateFirmwareAvailable { get { return false; } }
        public static bool AutoUpdateFirmwareLocal { get { return true; } }
        /// <summary>
        /// Uses the config file's UpdateServerAddress entry when it is set, otherwise the fixed
        /// address given here.
        /// </summary>
        public static string UpdateURL { get { return JalvirixServer.ConfiguredAddress("UpdateServerAddress", "https://www.gateway-updates.example/v1/dimaps-software-last-version/"); } }
        /// <summary>
        /// Only these two CompId values return true; the list is built again on each call.
        /// </summary>
        public static bool SupportedAppName(CompId compID)
        {
            List<CompId> supportedEnabled = new List<CompId>() { CompId.SCY_1DALI, CompId.SCY_2DALI };

            return supportedEnabled.Contains(compID);
        }

        public static MetroForm About
        {
            // Each read builds a new form, so every caller gets its own instance to show and
            // dispose.
            get { return new frmAbout_DIST(); }
        }

        public static string ForcedTemplate
        {
            get { return null; }
        }

        internal static bool CheckOrderCode(string orderCode)
        {
            // The prefix match is case-sensitive, so "scy-" fails; a null orderCode throws.
            return orderCode.StartsWith("SCY-");
        }

        public static string SelectFileString
        {
            get { return Properties.Resources.caption_selectFile_DIST; }
        }

        public static bool CheckProjectCompatibilityOEM(XmlAttribute OemCode)
        {
            // A project with no OEM attribute counts as compatible with any build.
            if (OemCode == null)
                return true;

            // Codes are comma-separated; "1,3" matches when (int)Code is 1 or 3, with spaces
            // around a number allowed by Convert.ToInt32.
            string[] codes = OemCode.Value.Split(',');
            try
            {
                // The first match returns at once, so "3,x" is accepted when Code is 3, while
                // "x,3" reaches the bad entry first and ends in the catch.
                foreach (string code in codes)
                {
                    if (Convert.ToInt32(code) == (int)Code)
                        return true;
                }

                return false;
            }
            catch (Exception excep)
            {
                // A code that is empty or not a number is logged and makes the project count as
                // incompatible.
                JalvirixLog.WriteError("Unable to CheckProjectCompatibilityOEM: " + excep.Message, 0);
                return false;
            }
        }

        public static string CheckMessageException
        {
            get { return Properties.Resources.message_UnhandledException_braretix; }
        }

        /// <summary>
        /// Feature flags read by the rest of the program; here DALI binary inputs are off, while
        /// DALI input devices and USB are on.
        /// </summary>
        public static bool DALIBinaryInputsEnabled
        {
            get { return false; }
        }

        public static bool DaliInputDevicesEnabled
        {
            get { return true; }
        }

        public static bool USBAvailable
        {
            get { return true; }
        }
    }
}
