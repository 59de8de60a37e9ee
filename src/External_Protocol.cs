namespace QuameTix
{
    /// <summary>
    /// The protocol on the gateway's external (field device) side of a project.
    /// </summary>
    public enum External_Protocol
    {
        NOT_DEFINED = -1,
        KNX = 0,
        MBM = 1,
        MBUS = 2,
        ME = 3,
        SM = 4,
        FUJITSU = 5,
        DALI = 6,
        HISENSE = 7,
        HITACHI = 8,
        BACNET = 9,
        PROFINET = 10,
        LON = 11,
        PA = 12,
        MD = 13,
        MBSROUTER = 14,
        DUMMY = 15
    }
}
