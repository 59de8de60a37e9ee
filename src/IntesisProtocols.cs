/*
 * Maps protocol enum values to display text: a two-letter prefix, a full name and a short name.
 * Each method is a plain switch, and any value without a case yields an empty string rather than
 * an error, so callers must treat an empty result as unknown.
 */
namespace QuameTix
{
    public static class IntesisProtocols
    {
        /// <summary>
        /// KNX and KNX_HVAC share the prefix "KX", so the prefix alone cannot tell them apart;
        /// BACNETROUTER has no case and gives an empty prefix.
        /// </summary>
        internal static string GetProtocolPrefix(Internal_Protocol _internalProtocol)
        {
            switch (_internalProtocol)
            {
                case Internal_Protocol.MBS: return "MS";
                case Internal_Protocol.BACNET: return "BS";
                case Internal_Protocol.KNX: return "KX";
                case Internal_Protocol.ASCII: return "AS";
                case Internal_Protocol.KNX_HVAC: return "KX";
                default: return "";
            }
        }

        /// <summary>
        /// Covers fewer values than GetProtocolShortName: KNX_HVAC and BACNETROUTER have no case
        /// here and give an empty name, while the short name maps them to "KNX" and "BACnet
        /// Router".
        /// </summary>
        public static string GetProtocolName(Internal_Protocol _internalProtocol)
        {
            switch (_internalProtocol)
            {
                case Internal_Protocol.MBS: return "Modbus Slave";
                case Internal_Protocol.BACNET: return "BACnet Server";
                case Internal_Protocol.KNX: return "KNX";
                case Internal_Protocol.ASCII: return "ASCII";
                default: return "";
            }
        }

        /// <summary>
        /// Long names for the external protocols; for example, SM gives "Samsung NASA" where the
        /// short name is "Samsung".
        /// </summary>
        public static string GetProtocolName(External_Protocol _externalProtocol)
        {
            switch (_externalProtocol)
            {
                case External_Protocol.BACNET: return "BACnet Client";
                case External_Protocol.DALI: return "DALI";
                case External_Protocol.FUJITSU: return "Fujitsu VRF";
                case External_Protocol.KNX: return "KNX";
                case External_Protocol.MBUS: return "M-Bus";
                case External_Protocol.ME: return "Mitsubishi Electric";
                case External_Protocol.SM: return "Samsung NASA";
                case External_Protocol.MBM: return "Modbus Master";
                case External_Protocol.HISENSE: return "Hisense";
                case External_Protocol.HITACHI: return "Hitachi";
                case External_Protocol.PROFINET: return "Profinet";
                default: return "";
            }
        }

        /// <summary>
        /// Both KNX variants map to "KNX", and this is the only internal mapping that names
        /// BACNETROUTER.
        /// </summary>
        internal static string GetProtocolShortName(Internal_Protocol _internalProtocol)
        {
            switch (_internalProtocol)
            {
                case Internal_Protocol.MBS: return "Modbus";
                case Internal_Protocol.BACNET: return "BACnet";
                case Internal_Protocol.KNX: return "KNX";
                case Internal_Protocol.KNX_HVAC: return "KNX";
                case Internal_Protocol.ASCII: return "ASCII";
                case Internal_Protocol.BACNETROUTER: return "BACnet Router";
                default: return "";
            }
        }

        /// <summary>
        /// Has the same cases as the external GetProtocolName but with shorter text; for example,
        /// ME gives "ME", and MBM gives "Modbus", the same text MBS gives on the internal side.
        /// </summary>
        internal static string GetProtocolShortName(External_Protocol _externalProtocol)
        {
            switch (_externalProtocol)
            {
                case External_Protocol.BACNET: return "BACnet";
                case External_Protocol.DALI: return "DALI";
                case External_Protocol.FUJITSU: return "Fujitsu";
                case External_Protocol.KNX: return "KNX";
                case External_Protocol.MBUS: return "M-Bus";
                case External_Protocol.ME: return "ME";
                case External_Protocol.SM: return "Samsung";
                case External_Protocol.MBM: return "Modbus";
                case External_Protocol.HISENSE: return "Hisense";
                case External_Protocol.HITACHI: return "Hitachi";
                case External_Protocol.PROFINET: return "Profinet";
                default: return "";
            }
        }

        /// <summary>
        /// Short name of the extra protocol; NONE gives an empty string.
        /// </summary>
        internal static string GetProtocolShortName(Extra_Protocol _extraProtocol)
        {
            switch (_extraProtocol)
            {
                case Extra_Protocol.MBS: return "Modbus";
                default: return "";
            }
        }
    }
}
