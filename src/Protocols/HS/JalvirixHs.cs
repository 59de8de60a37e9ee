namespace QuameTix.Protocols.HS
{
    /// <summary>
    /// Helpers of the bus that serves both makers: Hisense and Hitachi units speak it alike, and
    /// the gateway tells them apart by the prefix of its lines.
    /// </summary>
    internal static class JalvirixHs
    {
        public static string GetHSHIName(bool isHitachi)
        {
            return isHitachi ? "Hitachi" : "Hisense";
        }

        /// <summary>
        /// The prefix of the gateway's lines for the bus: "1HS:CMD:BUSSCAN" scans a Hisense bus.
        /// </summary>
        public static string GetHSHIPrefix(bool isHitachi)
        {
            return isHitachi ? "HI" : "HS";
        }

        public static string GetTypeTextFromIndex(HsUnitType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// "OU" is an outdoor unit; any other model an indoor unit.
        /// </summary>
        public static HsUnitType GetTypeFromText(string text)
        {
            return text == "OU" ? HsUnitType.OU : HsUnitType.IU;
        }
    }
}
