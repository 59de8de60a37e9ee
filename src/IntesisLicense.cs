using System.Collections.Generic;
using QuameTix.Common_classes.Models;
using QuameTix.Projects;

namespace QuameTix
{
    public partial class IntesisLicense
    {
        /// <summary>
        /// An appName that maps to an id with no case here, including NOT_DEF, gives "-" rather
        /// than null. Several ids share one project's description, for example the MBTCP variants
        /// and both SCY ids.
        /// </summary>
        public static string GetLicenseComment(string appLicense, string appName)
        {
            switch (GetCompIdFromAppName(appName))
            {
                case CompId.IBOX_BAC_KNX: return Projects.GalneVanBacNetKnx.GetLicenseComment(appLicense);
                case CompId.IBOX_BAC_MBM: return Projects.GalneVanBacnetMbm.GetLicenseComment(appLicense);
                case CompId.IBOX_KNX_MBM: return Projects.GalneVanKnxMbm.GetLicenseComment(appLicense);
                case CompId.IBOX_BAC_MBUS: return Projects.GalneVanBacnetMbus.GetLicenseComment(appLicense);
                case CompId.ME_AC_KNX: return Projects.GalneVanKnxMe.GetLicenseComment(appLicense);
                case CompId.IBOX_MBS_KNX: return Projects.GalneVanMBSKNX.GetLicenseComment(appLicense);
                case CompId.ME_AC_MBS: return Projects.GalneVanMbsMe.GetLicenseComment(appLicense);
                case CompId.IBOX_MBS_MBUS: return Projects.GalneVanMbsMbus.GetLicenseComment(appLicense);
                case CompId.IBOX_MBS_DALI: return Projects.GalneVanMbsDali.GetLicenseComment(appLicense);
                case CompId.SM_ACN_BAC: return Projects.GalneVanBacnetSm.GetLicenseComment(appLicense);
                case CompId.SM_ACN_MBS: return Projects.GalneVanMbsSm.GetLicenseComment(appLicense);
                case CompId.SM_ACN_KNX: return Projects.GalneVanKnxSm.GetLicenseComment(appLicense);
                case CompId.HS_AC_BAC: return Projects.GalneVanBacnetHs.GetLicenseComment(appLicense);
                case CompId.IBOX_KNX_BAC: return Projects.GalneVanKnxBacnet.GetLicenseComment(appLicense);
                case CompId.HS_AC_KNX: return Projects.GalneVanKnxHs.GetLicenseComment(appLicense);
                case CompId.IBOX_KNX_MBUS: return Projects.GalneVanKnxMbus.GetLicenseComment(appLicense);
                case CompId.IBOX_MBS_BAC: return Projects.GalneVanMbsBacnet.GetLicenseComment(appLicense);
                case CompId.IBOX_BAC_DALI: return Projects.GalneVanBacnetDali.GetLicenseComment(appLicense);
                // The MBTCP variants reuse the description of their Modbus serial counterparts.
                case CompId.IBOX_MBTCP_DALI_i: return Projects.GalneVanMbsDali.GetLicenseComment(appLicense);
                case CompId.IBOX_ASCII_BAC: return Projects.GalneVanAsciiBacnet.GetLicenseComment(appLicense);
                case CompId.IBOX_BAC_PRT: return Projects.GalneVanBacnetPrt.GetLicenseComment(appLicense);
                case CompId.IBOX_KNX_DALI: return Projects.GalneVanKnxDali.GetLicenseComment(appLicense);
                case CompId.IBOX_MBTCP_MBUS: return Projects.GalneVanMbsMbus.GetLicenseComment(appLicense);
                case CompId.HS_AC_MBS: return Projects.GalneVanMbsHs.GetLicenseComment(appLicense);
                case CompId.PA_AC_BAC: return Projects.GalneVanBACnetPA.GetLicenseComment(appLicense);
                case CompId.PA_AC_MBS: return Projects.GalneVanMBSPA.GetLicenseComment(appLicense);
                case CompId.PA_AC_KNX: return Projects.GalneVanKnxPA.GetLicenseComment(appLicense);
                case CompId.FJ_AC_MBS: return Projects.GalneVanMbsFj.GetLicenseComment(appLicense);
                case CompId.MD_AC_BAC: return Projects.GalneVanBACnetMD.GetLicenseComment(appLicense);
                // Both SCY ids use the BACnet DALI description.
                case CompId.SCY_1DALI: return Projects.GalneVanBacnetDali.GetLicenseComment(appLicense);
                case CompId.SCY_2DALI: return Projects.GalneVanBacnetDali.GetLicenseComment(appLicense);
                default: return "-";
            }
        }

    }
}
