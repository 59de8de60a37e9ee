namespace QuameTix.Projects
{
    /// <summary>
    /// Compatibility identifier of a gateway application (one per app name of IntesisLicense), and
    /// the hardware identifiers a gateway reports as compID in its discovery answer.
    /// </summary>
    public enum CompId
    {
        NOT_DEF = 0,
        IBOX_BAC_KNX = 1,
        IBOX_BAC_MBM = 2,
        UTY_VBGX = 3,
        IBOX_KNX_MBM = 4,
        IBOX_BAC_MBUS = 5,
        ME_AC_KNX = 6,
        IBOX_MBS_KNX = 7,
        ME_AC_MBS = 8,
        IBOX_MBS_MBUS = 9,
        IBOX_MQTT_MBM = 10,
        IBOX_MBS_DALI = 11,
        SM_ACN_BAC = 12,
        SM_ACN_MBS = 13,
        SM_ACN_KNX = 14,
        HS_AC_BAC = 15,
        IBOX_KNX_BAC = 16,
        HS_AC_KNX = 17,
        IBOX_KNX_MBUS = 18,
        IBOX_MBS_BAC = 19,
        IBOX_BAC_DALI = 20,
        IBOX_MBTCP_DALI_i = 21,
        IBOX_ASCII_BAC = 22,
        IBOX_BAC_PRT = 23,
        IBOX_KNX_DALI = 24,
        IBOX_MBTCP_MBUS = 25,
        IBOX_BAC_RTR = 26,
        HS_AC_MBS = 27,
        FJ_AC_KNX = 28,
        FJ_AC_MBS = 29,
        IBOX_BAC_LON = 30,
        HI_AC_BAC = 31,
        HI_AC_KNX = 32,
        HI_AC_MBS = 33,
        IBOX_BACIP_MBM = 34,
        PA_AC_BAC = 35,
        IBOX_ASCII_KNX = 36,
        IBOX_BACIP_DALI = 37,
        /// <summary>
        /// On-board V6 gateway: the low limitations (media, advanced functions) apply to it.
        /// </summary>
        GATEWAY_V6_ONBOARD = 38,
        IBOX_MBTCP_DALI = 40,
        IBOX_BACIP_MBUS = 41,
        IBOX_MBS_ROUTER = 42,
        PA_AC_MBS = 43,
        PA_AC_KNX = 44,
        MD_AC_BAC = 45,
        IBOX_BAC_KNX_D = 46,
        SCY_1DALI = 47,
        SCY_2DALI = 48
    }
}
