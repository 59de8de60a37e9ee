/*
 * Resolves a product's application name string to a CompId and answers per-product questions from
 * that id: whether a device's app name fits a project's id, which project class formats the
 * license comment, whether USB host and USB connection apply, what template name to show, and
 * which default order codes exist. Most methods first call GetCompIdFromAppName, so a null or
 * unknown name becomes CompId.NOT_DEF and falls to the default branch of the later switch. The
 * class keeps no state beyond its string constants. Adding a product means updating the constants,
 * the name switch and each per-id switch together.
 */
using System.Collections.Generic;
using QuameTix.Common_classes.Models;
using QuameTix.Projects;

namespace QuameTix
{
    public class IntesisLicense
    {
        //corresponds with the interfaces or license option
        // please add order to InitializeAllOrderCodes() after those changes
        public const string S_IBOX_BAC_KNX = "IBOX-BAC-KNX";

        /// <summary>
        /// Each constant is matched exactly and case-sensitively by the switch in
        /// GetCompIdFromAppName, so a new constant must also get a case there or its name resolves
        /// to NOT_DEF.
        /// </summary>
        public const string S_IBOX_BAC_MBM = "IBOX-BAC-MBM";
        public const string S_UTY_VBGX = "UTY-VBGX";
        public const string S_IBOX_KNX_MBM = "IBOX-KNX-MBM";
        public const string S_IBOX_BAC_MBUS = "IBOX-BAC-MBUS";
        public const string S_ME_AC_KNX = "ME-AC-KNX";
        public const string S_IBOX_MBS_KNX = "IBOX-MBS-KNX";
        public const string S_ME_AC_MBS = "ME-AC-MBS";
        public const string S_IBOX_MBS_MBUS = "IBOX-MBS-MBUS";
        public const string S_IBOX_MQTT_MBM = "IBOX-MQTT-MBM";
        public const string S_IBOX_MBS_DALI = "IBOX-MBS-DALI";
        public const string S_SM_ACN_BAC = "SM-ACN-BAC";
        public const string S_SM_ACN_MBS = "SM-ACN-MBS";
        public const string S_SM_ACN_KNX = "SM-ACN-KNX";
        public const string S_HS_AC_BAC = "HS-AC-BAC";
        public const string S_IBOX_KNX_BAC = "IBOX-KNX-BAC";
        public const string S_HS_AC_KNX = "HS-AC-KNX";
        public const string S_IBOX_KNX_MBUS = "IBOX-KNX-MBUS";
        public const string S_IBOX_MBS_BAC = "IBOX-MBS-BAC";
        public const string S_IBOX_BAC_DALI = "IBOX-BAC-DALI";
        /// <summary>
        /// Differs from S_IBOX_MBTCP_DALI only by the "-i" suffix, yet it resolves to its own id,
        /// which gets different USB, license comment and template handling.
        /// </summary>
        public const string S_IBOX_MBTCP_DALI_i = "IBOX-MBTCP-DALI-i";
        public const string S_IBOX_ASCII_BAC = "IBOX-ASCII-BAC";
        public const string S_IBOX_BAC_PRT = "IBOX-BAC-PRT";
        public const string S_IBOX_KNX_DALI = "IBOX-KNX-DALI";
        public const string S_IBOX_MBTCP_MBUS = "IBOX-MBTCP-MBUS";
        public const string S_IBOX_BAC_RTR = "IBOX-BAC-RTR";
        public const string S_HS_AC_MBS = "HS-AC-MBS";
        public const string S_FJ_AC_KNX = "FJ-AC-KNX";
        public const string S_FJ_AC_MBS = "FJ-AC-MBS";
        public const string S_IBOX_BAC_LON = "IBOX-BAC-LON";
        public const string S_HI_AC_BAC = "HI-AC-BAC";
        public const string S_HI_AC_KNX = "HI-AC-KNX";
        public const string S_HI_AC_MBS = "HI-AC-MBS";
        public const string S_IBOX_BACIP_MBM = "IBOX-BACIP-MBM";
        public const string S_PA_AC_BAC = "PA-AC-BAC";
        public const string S_IBOX_ASCII_KNX = "IBOX-ASCII-KNX";

        /// <summary>
        /// The constant name does not follow the pattern of the others, but its value resolves to
        /// CompId.IBOX_BACIP_DALI like the other BACIP names.
        /// </summary>
        public const string S_BACNETIP_DALI = "IBOX-BACIP-DALI";

        public const string S_IBOX_MBTCP_DALI = "IBOX-MBTCP-DALI";

        public const string S_IBOX_BACIP_MBUS = "IBOX-BACIP-MBUS";
        public const string S_IBOX_MBS_ROUTER = "IBOX-MBS-ROUTER";
        public const string S_PA_AC_MBS = "PA-AC-MBS";
        public const string S_PA_AC_KNX = "PA-AC-KNX";
        public const string S_MD_AC_BAC = "MD-AC-BAC";
        /// <summary>
        /// The "-d" name resolves to IBOX_BAC_KNX_D, which CheckDeviceAppname accepts for a project
        /// whose id is IBOX_BAC_KNX.
        /// </summary>
        public const string S_IBOX_BAC_KNX_DELTA = "IBOX-BAC-KNX-d";
        public const string S_SCY_1DALI = "SCY-1DALI";
        public const string S_SCY_2DALI = "SCY-2DALI";

        /// <summary>
        /// Returns true when appName resolves to id itself or to a replacement id accepted for it
        /// in the switch, then optionally requires matching licenses. For example, id IBOX_BAC_MBM
        /// with appName "IBOX-BACIP-MBM" passes, but the reverse (id IBOX_BACIP_MBM, appName
        /// "IBOX-BAC-MBM") reaches the default case and fails, because each replacement is accepted
        /// in one direction only. The -1 defaults skip the license test.
        /// </summary>
        internal static bool CheckDeviceAppname(CompId id, string appName, int devLicense = -1, int projLicense = -1)
        {
            bool result = false;
            // A null or unknown appName gives NOT_DEF, so when id is also NOT_DEF the two compare
            // equal and the name check passes.
            CompId idNew = GetCompIdFromAppName(appName);

            // Normal check of the App Name and its ID.
            if (id == idNew)
                result = true;
            else
            {
                // Check replaced APP Name against ID
                switch (id)
                {
                    case CompId.IBOX_BAC_MBM: result = idNew == CompId.IBOX_BACIP_MBM; break;
                    case CompId.IBOX_MBS_MBUS: result = idNew == CompId.IBOX_MBTCP_MBUS; break;
                    case CompId.IBOX_MBS_DALI: result = idNew == CompId.IBOX_MBTCP_DALI; break;
                    case CompId.IBOX_BAC_DALI: result = idNew == CompId.IBOX_BACIP_DALI; break;
                    case CompId.IBOX_BAC_MBUS: result = idNew == CompId.IBOX_BACIP_MBUS; break;
                    case CompId.IBOX_BAC_KNX: result = idNew == CompId.IBOX_BAC_KNX_D; break;
                    // The two SCY ids accept different names: SCY_2DALI accepts the BAC-DALI name,
                    // while SCY_1DALI accepts the BACIP-DALI name.
                    case CompId.SCY_2DALI: result = idNew == CompId.IBOX_BAC_DALI; break;
                    case CompId.SCY_1DALI: result = idNew == CompId.IBOX_BACIP_DALI; break;
                    // Returns at once without the license test, since nothing after this point
                    // could turn the result to true.
                    default:
                        return false;
                }

            }

            // Also check device license if needed
            if (projLicense != -1 && devLicense != projLicense)
                return false;

            return result;
        }

        /// <summary>
        /// Reports every id as released, NOT_DEF included, so the string overload also returns true
        /// for an unknown or null name.
        /// </summary>
        public static bool ProjectInRelease(CompId id)
        {
            return true;
        }

        public static bool ProjectInRelease(string appName)
        {
            // Resolves the name first, so both overloads give the same answer for a name and its
            // id.
            return ProjectInRelease(GetCompIdFromAppName(appName));
        }

        /// <summary>
        /// Turns a product name into its CompId by exact, case-sensitive comparison against the
        /// constants. "IBOX-BAC-KNX" gives IBOX_BAC_KNX, whereas "ibox-bac-knx", an empty string or
        /// null gives NOT_DEF.
        /// </summary>
        public static CompId GetCompIdFromAppName(string appName)
        {
            if (appName != null)
            {
                switch (appName)
                {
                    case S_IBOX_BAC_KNX: return CompId.IBOX_BAC_KNX;
                    case S_IBOX_BAC_MBM: return CompId.IBOX_BAC_MBM;
                    case S_UTY_VBGX: return CompId.UTY_VBGX;
                    case S_IBOX_KNX_MBM: return CompId.IBOX_KNX_MBM;
                    case S_IBOX_BAC_MBUS: return CompId.IBOX_BAC_MBUS;
                    case S_ME_AC_KNX: return CompId.ME_AC_KNX;
                    case S_IBOX_MBS_KNX: return CompId.IBOX_MBS_KNX;
                    case S_ME_AC_MBS: return CompId.ME_AC_MBS;
                    case S_IBOX_MBS_MBUS: return CompId.IBOX_MBS_MBUS;
                    case S_IBOX_MQTT_MBM: return CompId.IBOX_MQTT_MBM;
                    case S_IBOX_MBS_DALI: return CompId.IBOX_MBS_DALI;
                    case S_SM_ACN_BAC: return CompId.SM_ACN_BAC;
                    case S_SM_ACN_MBS: return CompId.SM_ACN_MBS;
                    case S_SM_ACN_KNX: return CompId.SM_ACN_KNX;
                    case S_HS_AC_BAC: return CompId.HS_AC_BAC;
                    case S_IBOX_KNX_BAC: return CompId.IBOX_KNX_BAC;
                    case S_HS_AC_KNX: return CompId.HS_AC_KNX;
                    case S_IBOX_KNX_MBUS: return CompId.IBOX_KNX_MBUS;
                    case S_IBOX_MBS_BAC: return CompId.IBOX_MBS_BAC;
                    case S_IBOX_BAC_DALI: return CompId.IBOX_BAC_DALI;
                    case S_IBOX_MBTCP_DALI_i: return CompId.IBOX_MBTCP_DALI_i;
                    case S_IBOX_ASCII_BAC: return CompId.IBOX_ASCII_BAC;
                    case S_IBOX_BAC_PRT: return CompId.IBOX_BAC_PRT;
                    case S_IBOX_KNX_DALI: return CompId.IBOX_KNX_DALI;
                    case S_IBOX_MBTCP_MBUS: return CompId.IBOX_MBTCP_MBUS;
                    case S_IBOX_BAC_RTR: return CompId.IBOX_BAC_RTR;
                    case S_HS_AC_MBS: return CompId.HS_AC_MBS;
                    case S_FJ_AC_KNX: return CompId.FJ_AC_KNX;
                    case S_FJ_AC_MBS: return CompId.FJ_AC_MBS;
                    case S_IBOX_BAC_LON: return CompId.IBOX_BAC_LON;
                    case S_HI_AC_BAC: return CompId.HI_AC_BAC;
                    case S_HI_AC_KNX: return CompId.HI_AC_KNX;
                    case S_HI_AC_MBS: return CompId.HI_AC_MBS;
                    case S_IBOX_BACIP_MBM: return CompId.IBOX_BACIP_MBM;
                    case S_IBOX_BACIP_MBUS: return CompId.IBOX_BACIP_MBUS;
                    case S_PA_AC_BAC: return CompId.PA_AC_BAC;
                    case S_IBOX_ASCII_KNX: return CompId.IBOX_ASCII_KNX;
                    case S_BACNETIP_DALI: return CompId.IBOX_BACIP_DALI;
                    case S_IBOX_MBTCP_DALI: return CompId.IBOX_MBTCP_DALI;
                    case S_IBOX_MBS_ROUTER: return CompId.IBOX_MBS_ROUTER;
                    case S_PA_AC_MBS: return CompId.PA_AC_MBS;
                    case S_PA_AC_KNX: return CompId.PA_AC_KNX;
                    case S_IBOX_BAC_KNX_DELTA: return CompId.IBOX_BAC_KNX_D;
                    case S_MD_AC_BAC: return CompId.MD_AC_BAC;
                    case S_SCY_1DALI: return CompId.SCY_1DALI;
                    case S_SCY_2DALI: return CompId.SCY_2DALI;
                    default: break;
                }
            }

            // NOT_DEF is the single result for a null name and for every name with no case above,
            // and callers rely on it to reach their default branches.
            return CompId.NOT_DEF;
        }

        /// <summary>
        /// Starts from true, so every id not listed below, NOT_DEF included, reports a USB host.
        /// SCY_1DALI reports none, while SCY_2DALI keeps the default true.
        /// </summary>
        internal static bool USBHostAvailable(CompId compatibilityID)
        {
            bool result = true;
            switch (compatibilityID)
            {
                case CompId.UTY_VBGX: result = false; break;
                case CompId.IBOX_MBTCP_DALI_i: result = false; break;
                case CompId.IBOX_MBTCP_MBUS: result = false; break;
                case CompId.IBOX_BAC_RTR: result = false; break;
                case CompId.IBOX_BACIP_DALI: result = false; break;
                case CompId.IBOX_BACIP_MBM: result = false; break;
                case CompId.IBOX_BACIP_MBUS: result = false; break;
                case CompId.IBOX_MBTCP_DALI: result = false; break;
                case CompId.IBOX_MBS_ROUTER: result = false; break;
                case CompId.SCY_1DALI: result = false; break;
                default: break;
            }

            return result;
        }

        public static string GetLicenseComment(string appLicense, string appName)
        {
            switch (GetCompIdFromAppName(appName))
            {
                case CompId.IBOX_BAC_KNX: return Projects.ProjectBacNetKnx.GetLicenseComment(appLicense);
                case CompId.IBOX_BAC_MBM: return Projects.ProjectBacnetMbm.GetLicenseComment(appLicense);
                case CompId.IBOX_KNX_MBM: return Projects.ProjectKnxMbm.GetLicenseComment(appLicense);
                case CompId.IBOX_BAC_MBUS: return Projects.ProjectBacnetMbus.GetLicenseComment(appLicense);
                case CompId.ME_AC_KNX: return Projects.ProjectKnxMe.GetLicenseComment(appLicense);
                case CompId.IBOX_MBS_KNX: return Projects.ProjectMBSKNX.GetLicenseComment(appLicense);
                case CompId.ME_AC_MBS: return Projects.ProjectMbsMe.GetLicenseComment(appLicense);
                case CompId.IBOX_MBS_MBUS: return Projects.ProjectMbsMbus.GetLicenseComment(appLicense);
                case CompId.IBOX_MBS_DALI: return Projects.ProjectMbsDali.GetLicenseComment(appLicense);
                case CompId.SM_ACN_BAC: return Projects.ProjectBacnetSm.GetLicenseComment(appLicense);
                case CompId.SM_ACN_MBS: return Projects.ProjectMbsSm.GetLicenseComment(appLicense);
                case CompId.SM_ACN_KNX: return Projects.ProjectKnxSm.GetLicenseComment(appLicense);
                case CompId.HS_AC_BAC: return Projects.ProjectBacnetHs.GetLicenseComment(appLicense);
                case CompId.IBOX_KNX_BAC: return Projects.ProjectKnxBacnet.GetLicenseComment(appLicense);
                case CompId.HS_AC_KNX: return Projects.ProjectKnxHs.GetLicenseComment(appLicense);
                case CompId.IBOX_KNX_MBUS: return Projects.ProjectKnxMbus.GetLicenseComment(appLicense);
                case CompId.IBOX_MBS_BAC: return Projects.ProjectMbsBacnet.GetLicenseComment(appLicense);
                case CompId.IBOX_BAC_DALI: return Projects.ProjectBacnetDali.GetLicenseComment(appLicense);
                case CompId.IBOX_MBTCP_DALI_i: return Projects.ProjectMbsDali.GetLicenseComment(appLicense);
                case CompId.IBOX_ASCII_BAC: return Projects.ProjectAsciiBacnet.GetLicenseComment(appLicense);
                case CompId.IBOX_BAC_PRT: return Projects.ProjectBacnetPrt.GetLicenseComment(appLicense);
                case CompId.IBOX_KNX_DALI: return Projects.ProjectKnxDali.GetLicenseComment(appLicense);
                case CompId.IBOX_MBTCP_MBUS: return Projects.ProjectMbsMbus.GetLicenseComment(appLicense);
                case CompId.HS_AC_MBS: return Projects.ProjectMbsHs.GetLicenseComment(appLicense);
                case CompId.PA_AC_BAC: return Projects.ProjectBACnetPA.GetLicenseComment(appLicense);
                case CompId.PA_AC_MBS: return Projects.ProjectMBSPA.GetLicenseComment(appLicense);
                case CompId.PA_AC_KNX: return Projects.ProjectKnxPA.GetLicenseComment(appLicense);
                case CompId.FJ_AC_MBS: return Projects.ProjectMbsFj.GetLicenseComment(appLicense);
                case CompId.MD_AC_BAC: return Projects.ProjectBACnetMD.GetLicenseComment(appLicense);
                case CompId.SCY_1DALI: return Projects.ProjectBacnetDali.GetLicenseComment(appLicense);
                case CompId.SCY_2DALI: return Projects.ProjectBacnetDali.GetLicenseComment(appLicense);
                // Ids with no case above, such as UTY_VBGX, IBOX_BACIP_MBM, IBOX_MBTCP_DALI and
                // NOT_DEF, get "-" instead of a formatted comment, and appLicense is not read for
                // them.
                default: return "-";
            }
        }

        /// <summary>
        /// Only IBOX_MBTCP_DALI_i and SCY_1DALI hide the USB connection. Both are also among the
        /// ids for which USBHostAvailable returns false.
        /// </summary>
        public static bool HideConnectionUSB(CompId compatibilityID)
        {
            bool result = false;
            switch (compatibilityID)
            {
                case CompId.IBOX_MBTCP_DALI_i: result = true; break;
                case CompId.SCY_1DALI: result = true; break;
                default: break;
            }

            return result;
        }

        /// <summary>
        /// Builds a display name in two passes. The first pass folds several IP variants onto their
        /// serial-family id. The second appends the license for the DALI and PA families. For
        /// example, "IBOX-BACIP-DALI" with license "64" becomes IBOX_BAC_DALI and then
        /// "IBOX_BAC_DALI (64)". The text comes from the enum's ToString, so it uses the
        /// underscored id name, not the hyphenated app name.
        /// </summary>
        internal static string GetTemplateAppname(string appName, string appLicense)
        {
            string result = "";

            CompId compatibilityID = IntesisLicense.GetCompIdFromAppName(appName);
            switch (compatibilityID)
            {
                case CompId.IBOX_BACIP_MBM: compatibilityID = CompId.IBOX_BAC_MBM; break;
                case CompId.IBOX_BACIP_DALI: compatibilityID = CompId.IBOX_BAC_DALI; break;
                case CompId.IBOX_BACIP_MBUS: compatibilityID = CompId.IBOX_BAC_MBUS; break;
                case CompId.IBOX_MBTCP_DALI: compatibilityID = CompId.IBOX_MBS_DALI; break;
                case CompId.IBOX_MBTCP_MBUS: compatibilityID = CompId.IBOX_MBS_MBUS; break;
                // These two cases, like the default, leave the id unchanged, so PA_AC_BAC and
                // IBOX_ASCII_KNX pass to the second switch as they are.
                case CompId.PA_AC_BAC: break;
                case CompId.IBOX_ASCII_KNX: break;
                default: break;
            }

            switch (compatibilityID)
            {
                // Because the first pass folded IBOX_MBTCP_DALI to IBOX_MBS_DALI, that name also
                // gets the license appended, while IBOX_MBTCP_DALI_i is not folded and is shown
                // without a license.
                case CompId.IBOX_MBS_DALI:
                case CompId.IBOX_BAC_DALI:
                case CompId.IBOX_KNX_DALI:
                case CompId.PA_AC_BAC:
                case CompId.PA_AC_KNX:
                case CompId.PA_AC_MBS:
                    result = string.Format("{0} ({1})", compatibilityID.ToString(), appLicense);
                    break;
                default:
                    // An unknown name reaches this branch as NOT_DEF, so its template name is the
                    // text of that enum value, and appLicense is ignored.
                    result = compatibilityID.ToString();
                    break;
            }


            return result;
        }

        /// <summary>
        /// Write here all Projects and their default license, as displayed in the XML ORDER_CODE tag in IntesisAppsMAPS.xml
        /// </summary>
        internal static List<IntesisOrderCode> InitializeAllOrderCodes()
        {
            // A new list is built on every call, so a caller that adds or removes entries does not
            // change what later calls return. Each string is passed unchanged to the
            // IntesisOrderCode constructor.
            return new List<IntesisOrderCode>()
            {
                new IntesisOrderCode("INASCBACcccvvoo") ,
                new IntesisOrderCode("INASCKNXcccvvoo") ,
                new IntesisOrderCode("INBACKNXcccvvoo") ,
                new IntesisOrderCode("INBACDAL064vvoo") ,
                new IntesisOrderCode("INBACDAL128vvoo") ,
                new IntesisOrderCode("INBACHITcccOvoo") ,
                new IntesisOrderCode("INBACHIScccOvoo") ,
                new IntesisOrderCode("INBACLONcccvvoo") ,
                new IntesisOrderCode("INBACMBMcccvvoo") ,
                new IntesisOrderCode("INBACMEBcccvvoo") ,
                new IntesisOrderCode("INBACMID004I000") ,
                new IntesisOrderCode("INBACPANcccOvoo") ,
                new IntesisOrderCode("INBACRTRcccvvoo") ,
                new IntesisOrderCode("INBACSAMcccOvoo") ,
                new IntesisOrderCode("INKNXBACcccvvoo") ,
                new IntesisOrderCode("INKNXDAL064vvoo") ,
                new IntesisOrderCode("INKNXFGLcccOvoo") ,
                new IntesisOrderCode("INKNXHITcccOvoo") ,
                new IntesisOrderCode("INKNXHIScccOvoo") ,
                new IntesisOrderCode("INKNXMBMcccvvoo") ,
                new IntesisOrderCode("INKNXMEBcccvvoo") ,
                new IntesisOrderCode("INKNXMITcccCvoo") ,
                new IntesisOrderCode("INKNXPANcccOvoo") ,
                new IntesisOrderCode("INKNXSAMcccOvoo") ,
                new IntesisOrderCode("INMBSBACcccvvoo") ,
                new IntesisOrderCode("INMBSDAL064vvoo") ,
                new IntesisOrderCode("INMBSDAL128vvoo") ,
                new IntesisOrderCode("INMBSFGLcccOvoo") ,
                new IntesisOrderCode("INMBSHITcccOvoo") ,
                new IntesisOrderCode("INMBSHIScccOvoo") ,
                new IntesisOrderCode("INMBSKNXcccvvoo") ,
                new IntesisOrderCode("INMBSMEBcccvvoo") ,
                new IntesisOrderCode("INMBSMITcccCvoo") ,
                new IntesisOrderCode("INMBSPANcccOv00") ,
                new IntesisOrderCode("INMBSRTRxxx0000") ,
                new IntesisOrderCode("INMBSSAMcccOvoo")
                };
        }

    }
}
