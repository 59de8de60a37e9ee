using System;
using System.Linq;

namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// Helpers of the ME bus: the group type and fan speed of a scanned group, and the address of
    /// a signal in the gateway.
    /// </summary>
    public static class JalvirixMe
    {
        public const string NAME_CONTROLLER = "Controller ";

        /// <summary>
        /// Group type from the model a scan reports: IC is an indoor unit group; a model that
        /// names no group type is a system component.
        /// </summary>
        public static MEGroupType GetModelIdxFromString(string model)
        {
            switch (model)
            {
                case "IC":
                case "IU":
                    return MEGroupType.IU;
                case "LC":
                    return MEGroupType.LC;
                case "FU":
                    return MEGroupType.FU;
                case "AU":
                    return MEGroupType.AU;
                case "BU":
                    return MEGroupType.BU;
                case "WH":
                    return MEGroupType.WH;
                case "CEH":
                    return MEGroupType.CEH;
            }
            return MEGroupType.SYS_COMPONENT;
        }

        /// <summary>
        /// Fan speed stages from the scan's fan speed switch ("4STAGES", "3", ...); the extra low
        /// switch adds its stage, up to 4. No stage reads as 0 (no fan speed).
        /// </summary>
        public static int GetFanSpeedFromString(string fanSpeed, string fanExlow)
        {
            string digits = new string((fanSpeed ?? "").Where(char.IsDigit).ToArray());
            int stages;
            if (!int.TryParse(digits, out stages) || stages < 2)
                return 0;
            if (fanExlow == "1" || fanExlow == "ON" || fanExlow == "ENABLED")
                stages++;
            return Math.Min(stages, 4);
        }

        /// <summary>
        /// Address of a signal in the gateway: bit 15 a controller signal (no group), the
        /// controller in bits 12-14, the group in bits 6-11 and the signal index in bits 0-5.
        /// </summary>
        public static int ConstructMEExternalID(MeObject meObject)
        {
            int address = (meObject.g50ID & 0x7) << 12;
            if (meObject.groupID == -1)
                address |= 0x8000;
            else
                address |= (meObject.groupID & 0x3F) << 6;
            return address | (meObject.signalIndex & 0x3F);
        }
    }
}
