namespace QuameTix.Protocols.PRT
{
    /// <summary>
    /// Data types of the PROFINET signals, valued by the type numbers of the gateway's fieldbus
    /// interface; the types combo shows them as "N: text" (JalvirixPrt.AddPRTTypesToCombo).
    /// </summary>
    public enum AbDataType
    {
        ABP_UINT16 = 5,
        ABP_FLOAT = 18,
        ABP_BIT1 = 65
    }
}
