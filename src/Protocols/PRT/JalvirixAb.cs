namespace QuameTix.Protocols.PRT
{
    /// <summary>
    /// Texts of the data types of the gateway's fieldbus interface.
    /// </summary>
    public static class JalvirixAb
    {
        /// <summary>
        /// The "N: text" of the type, as the types combo shows it; "-" for an unknown type.
        /// </summary>
        public static string ConvertDataTypeToString(AbDataType dataType)
        {
            switch (dataType)
            {
                case AbDataType.ABP_UINT16:
                    return "5: Unsigned 16 bit integer";
                case AbDataType.ABP_FLOAT:
                    return "18: Floating point/real number";
                case AbDataType.ABP_BIT1:
                    return "65: 1 bit boolean";
                default:
                    return "-";
            }
        }
    }
}
