/*
 * Models one DALI input instance and moves its settings between four forms: XML for saving, a list
 * of tagged single-byte XBL nodes, hex text lines that set or request parameters, and parsed reply
 * text that updates the fields. The shared state is the scalar properties plus the
 * OccupancyConfiguration and LightConfiguration objects, which hold the type-specific timings and
 * event flags. Type decides which of those two takes part in the text lines. Reply parsing in
 * UpdateInstanceConfigWithParam is the inverse of the set-line path, and both use the same
 * event-filter bit layout. ToXBLItemList can lower Resolution, so calling it before ToXML changes
 * what gets saved.
 */
using QuameTix.Enums;
using QuameTix.JalvirixUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace QuameTix.Protocols.DALI.Inputs
{
    public class DaliInstance
    {
        #region CONSTANTS

        /// <summary>
        /// Read parameter codes. GetAskParamsStringInstance and GetAskSensorStatusString request
        /// them, and UpdateInstanceConfigWithParam matches them against the hex number after the
        /// first character of a reply item.
        /// </summary>
        public const int CFG_R_ALL_RESOLUTION = 0x00;
        public const int CFG_R_ALL_STATUS = 0x01;
        public const int CFG_R_ALL_EVENTFILTER = 0x02;

        public const int CFG_R_OCC_HOLDTIME = 0x03;
        public const int CFG_R_OCC_REPORTTIME = 0x04;
        public const int CFG_R_OCC_DEADTIME = 0x05;

        public const int CFG_R_LGHT_REPORTTIME = 0x06;
        public const int CFG_R_LGHT_DEADTIME = 0x07;
        public const int CFG_R_LGHT_HYSMIN = 0x08;
        public const int CFG_R_LGHT_HYSTIME = 0x09;


        /// <summary>
        /// Write parameter codes used by GetInstanceParamString. They are not the read codes plus a
        /// fixed offset: hold time is read as 0x03 but written as 0x82, and 0x80 writes the active
        /// flag, which is read back through the status code 0x01.
        /// </summary>
        public const int CFG_W_ALL_ACTIVE = 0x80;
        public const int CFG_W_ALL_EVENTFILTER = 0x81;
        public const int CFG_W_OCC_HOLDTIME = 0x82;
        public const int CFG_W_OCC_REPORTTIME = 0x83;
        public const int CFG_W_OCC_DEADTIME = 0x84;
        public const int CFG_W_LGHT_REPORTTIME = 0x85;
        public const int CFG_W_LGHT_DEADTIME = 0x86;
        public const int CFG_W_LGHT_HYSMIN = 0x87;
        public const int CFG_W_LGHT_HYSTIME = 0x88;
         
        #endregion

        public int Index { get; set; }
        public int InstanceNumber { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// Set from bit 1 of a status reply and sent as 0 or 1 under CFG_W_ALL_ACTIVE.
        /// </summary>
        public bool InstanceActive { get; set; }
        /// <summary>
        /// Bit count of the raw level. GetRawLevelValue scales against 2^Resolution - 1, and
        /// ToXBLItemList may lower it to MAX_LIMITED_RESOLUTION.
        /// </summary>
        public int Resolution { get; set; }
        public DaliInstanceType Type { get; set; }
        /// <summary>
        /// Neither the XML constructor nor ToXML handles this property, so an instance loaded from
        /// XML has 0 here until it is assigned. It is sent as the first XBL node.
        /// </summary>
        public int ShortAddress { get; set; }

        public OccupancyConfiguration OccConfig { get; set; }
        public LightConfiguration LightConfig { get; set; }

        /// <summary>
        /// Every scalar is left at its default, so Resolution is 0 and Type is the enum's zero
        /// value.
        /// </summary>
        public DaliInstance()
        {
            this.OccConfig = new OccupancyConfiguration();
            this.LightConfig = new LightConfiguration();
        }

        /// <summary>
        /// The copy gets its own OccupancyConfiguration and LightConfiguration objects, built by
        /// their copy constructors, rather than sharing baseObject's.
        /// </summary>
        public DaliInstance(DaliInstance baseObject)
        {
            this.CopyFrom(baseObject);
        }

        /// <summary>
        /// Returns value as a percentage of full scale for Resolution bits. With Resolution 10 the
        /// maximum is 1023, so 1023 gives 100 and 511.5 gives 50. With Resolution 0 the maximum is
        /// 0, and the double division gives infinity or NaN instead of throwing.
        /// </summary>
        internal double GetRawLevelValue(double value)
        {
            //Scale to fit the requested resolution
            double maxValue = (int)Math.Pow(2, Resolution) - 1;
            return value * 100 / maxValue;
        }

        private void CopyFrom(DaliInstance baseObject)
        {
            this.Enabled = baseObject.Enabled;
            this.Index = baseObject.Index;
            this.InstanceNumber = baseObject.InstanceNumber;
            this.Type = baseObject.Type;
            this.ShortAddress = baseObject.ShortAddress;
            this.Resolution = baseObject.Resolution;
            this.InstanceActive = baseObject.InstanceActive;
            this.OccConfig = new OccupancyConfiguration(baseObject.OccConfig);
            this.LightConfig = new LightConfiguration(baseObject.LightConfig);
        }
        
        /// <summary>
        /// Creates a new instance from XML node
        /// </summary>
        /// <param name="instanceNode">XML node containing the instance configuration</param>
        public DaliInstance(XmlNode instanceNode)
        {
            // An absent attribute falls back to its default: 0 for numbers and False for flags. A
            // value that is present but malformed makes Convert throw out of the constructor.
            this.Index = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(instanceNode, "Index", "0"));
            this.InstanceNumber = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(instanceNode, "InstanceNumber", "0"));
            this.Enabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(instanceNode, "Enabled", "False"));
            this.InstanceActive = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(instanceNode, "InstanceActive", "False"));
            // Type is stored as its integer value, matching ToXML. The cast does not check that
            // the number is a defined DaliInstanceType.
            this.Type = (DaliInstanceType)Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(instanceNode, "Type", "0"));
            this.Resolution = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(instanceNode, "Resolution", "0"));
            // Children are found by element name. SelectSingleNode gives null for a missing child,
            // and that null is passed on to the configuration constructor.
            this.OccConfig = new OccupancyConfiguration(instanceNode.SelectSingleNode("OccupancyConfig"));
            this.LightConfig = new LightConfiguration(instanceNode.SelectSingleNode("LightConfig"));
        }

        /// <summary>
        /// Writes the same attributes the XmlNode constructor reads, with flags as True/False and
        /// Type as its number, so the scalar values load back unchanged. ShortAddress is left out.
        /// </summary>
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement instanceNode = xDoc.CreateElement("Instance");
            instanceNode.SetAttribute("Index", Index.ToString());
            instanceNode.SetAttribute("InstanceNumber", InstanceNumber.ToString());
            instanceNode.SetAttribute("Enabled", Enabled.ToString());
            instanceNode.SetAttribute("InstanceActive", InstanceActive.ToString());
            instanceNode.SetAttribute("Type", ((int)Type).ToString());
            instanceNode.SetAttribute("Resolution", Resolution.ToString());

            instanceNode.AppendChild(OccConfig.ToXML(xDoc));
            instanceNode.AppendChild(LightConfig.ToXML(xDoc));
            
            return instanceNode;
        }

        /// <summary>
        /// Builds the XBL items in a fixed order: short address, type code, instance number, the
        /// optional external-ID and conversion nodes, then resolution. The first XblNode argument
        /// runs 1 to 6 in that order, and the second always equals the byte array length.
        /// </summary>
        internal List<XblElement> ToXBLItemList(int portID, int instanceIndex, List<DaliObject> enabledDlbjects, bool insEvents, bool insPoll)
        {
            List<XblElement> xblElementList = new List<XblElement>();

            // BitConverter.GetBytes returns bytes in host order, so on little-endian machines
            // index 0 is the low byte. ShortAddress 0x12 is sent as 0x12, while a value above 255
            // keeps only its low 8 bits.
            XblNode instanceSAXBLNode = new XblNode(1, 1, new byte[1] { BitConverter.GetBytes(ShortAddress)[0] }, false);
            xblElementList.Add(instanceSAXBLNode);

            // An unknown Type maps to -1, whose low byte is 0xFF.
            XblNode InstanceTypeXBLNode = new XblNode(2, 1, new byte[1] { BitConverter.GetBytes(GetInstanceTypeXBLValue(Type))[0] }, false);
            xblElementList.Add(InstanceTypeXBLNode);

            XblNode instanceNumberXBLNode = new XblNode(3, 1, new byte[1] { BitConverter.GetBytes(InstanceNumber)[0] }, false);
            xblElementList.Add(instanceNumberXBLNode);

            // Nodes 4 and 5 are left out when the instance has no enabled signals. Node 5 is also
            // left out when the first signal's ConversionID is 0xFF.
            XblNode instanceExternalIDsXBLNode = CreateInstancesExternalIDsXBLNode(portID, instanceIndex, enabledDlbjects);
            if (instanceExternalIDsXBLNode != null)
            {
                xblElementList.Add(instanceExternalIDsXBLNode);
            }

            XblNode instanceConversionsXBLNode = CreateInstancesConversionsXBLNode(portID, instanceIndex, enabledDlbjects);
            if (instanceConversionsXBLNode != null)
            {
                xblElementList.Add(instanceConversionsXBLNode);
            }

            // Resolution is capped at MAX_LIMITED_RESOLUTION only when both events and polling are
            // included: 12 becomes 10, while 8 stays 8. The cap is written into the Resolution
            // property, so it also shows in later ToXML and GetRawLevelValue calls.
            if (insEvents && insPoll && (Resolution > DaliInstanceCalibration.MAX_LIMITED_RESOLUTION))
            {
                this.Resolution = DaliInstanceCalibration.MAX_LIMITED_RESOLUTION;
            }

            XblNode instanceResolutionXBLNode = new XblNode(6, 1, new byte[1] { BitConverter.GetBytes(Resolution)[0] }, false);
            xblElementList.Add(instanceResolutionXBLNode);

            return xblElementList;
        }

        /// <summary>
        /// Takes the external ID of the instance's signal with the lowest SignalIndex and encodes
        /// it together with that signal's UseLinkTable flag. The node length follows the encoded
        /// byte count.
        /// </summary>
        private XblNode CreateInstancesExternalIDsXBLNode(int portIndex, int instanceIndex, List<DaliObject> enabledObjects)
        {
            List<DaliObject> instanceObjects = JalvirixDali.GetSignalsInInstance(portIndex, enabledObjects, instanceIndex);

            //Sort ascending
            instanceObjects = instanceObjects.OrderBy(x => x.SignalIndex).ToList();

            if (!instanceObjects.Any())
            {
                return null;
            }

            byte[] ids = JalvirixBinaryOps.GetExternalIdBytes(instanceObjects[0].ExternalID, instanceObjects[0].UseLinkTable);

            return new XblNode(4, (uint)ids.Length, ids, false);
        }

        /// <summary>
        /// Selects signals the same way as the external-ID node. If the lowest-index signal's
        /// ConversionID is 0xFF, no node is produced; otherwise the low byte of that ID is sent.
        /// </summary>
        private XblNode CreateInstancesConversionsXBLNode(int portIndex, int instanceIndex, List<DaliObject> enabledObjects)
        {
            List<DaliObject> instanceObjects = JalvirixDali.GetSignalsInInstance(portIndex, enabledObjects, instanceIndex);

            //Sort ascending
            instanceObjects = instanceObjects.OrderBy(x => x.SignalIndex).ToList();

            if (!instanceObjects.Any() || instanceObjects[0].ConversionID == 0xFF)
            {
                return null;
            }

            return new XblNode(5, 1, new byte[1] { BitConverter.GetBytes(instanceObjects.First().ConversionID)[0] }, false);
        }

        /// <summary>
        /// Maps the enum to the numeric codes sent in XBL node 2; any other value returns -1.
        /// </summary>
        private int GetInstanceTypeXBLValue(DaliInstanceType type)
        {
            switch (type)
            {
                case DaliInstanceType.PUSH_BUTTONS: return 0x01;
                case DaliInstanceType.ABSOLUTE_ID: return 0x02;
                case DaliInstanceType.OCCUPANCY: return 0x03;
                case DaliInstanceType.LIGHT: return 0x04;
                default: return -1;
            }
        }

        /// <summary>
        /// Builds one set line with all numbers in uppercase hex. For sa 0x1F, InstanceNumber 2, an
        /// active light instance with illumination events on, it starts
        /// 'SA[1F]:IN[2];P80[1];P81[1];' and continues with P85 to P88. Push-button and absolute-ID
        /// instances get only P80 and P81, and their event filter is -1, which formats as FFFFFFFF.
        /// </summary>
        internal string GetAllParamSetConfigString(int sa)
        {
            string paramString = "";
            paramString += "SA[" + sa.ToString("X") + "]:IN[" + InstanceNumber.ToString("X") +"];";
            paramString += GetInstanceParamString(CFG_W_ALL_ACTIVE)+";";
            paramString += GetInstanceParamString(CFG_W_ALL_EVENTFILTER)+";";
            switch (Type)
            {
                case DaliInstanceType.OCCUPANCY:
                    // An empty result drops the whole P82 item, separator included.
                    if (GetInstanceParamString(CFG_W_OCC_HOLDTIME) != "")
                    { 
                        paramString += GetInstanceParamString(CFG_W_OCC_HOLDTIME) + ";";
                    }
                    paramString += GetInstanceParamString(CFG_W_OCC_REPORTTIME) + ";";
                    paramString += GetInstanceParamString(CFG_W_OCC_DEADTIME) + ";";

                    break;
                case DaliInstanceType.LIGHT:
                    paramString += GetInstanceParamString(CFG_W_LGHT_REPORTTIME) + ";";
                    paramString += GetInstanceParamString(CFG_W_LGHT_DEADTIME) + ";";
                    paramString += GetInstanceParamString(CFG_W_LGHT_HYSMIN) + ";";
                    paramString += GetInstanceParamString(CFG_W_LGHT_HYSTIME) + ";";

                    break;
            }

            return paramString;
        }

        /// <summary>
        /// Formats one item as 'P', the code in hex, '[', the value in hex, and ']'; for example
        /// 'P84[A]' when GetDeadTimeParamString returns 10. A code with no case yields an item with
        /// empty brackets. The hold-time case returns an empty string when its value is 255, and
        /// the caller skips the item.
        /// </summary>
        private string GetInstanceParamString(int signalIndex)
        {
            string instanceParamString = "P" + signalIndex.ToString("X") + "[";

            switch (signalIndex)
            {
                case CFG_W_ALL_ACTIVE:
                    // Convert.ToInt32 turns the flag into 1 or 0.
                    instanceParamString += Convert.ToInt32(InstanceActive).ToString("X");
                    break;
                case CFG_W_ALL_EVENTFILTER:
                    instanceParamString += GetEventFilterParamString().ToString("X");
                    break;
                case CFG_W_OCC_HOLDTIME:
                    if (OccConfig.GetHoldTimeParamString() == 255)
                    {
                        return "";
                    }
                    else
                    {
                        instanceParamString += OccConfig.GetHoldTimeParamString().ToString("X");
                    }
                    break;
                case CFG_W_OCC_DEADTIME:
                    instanceParamString += OccConfig.GetDeadTimeParamString().ToString("X");
                    break;
                case CFG_W_OCC_REPORTTIME:
                    instanceParamString += OccConfig.GetReportTimeParamString().ToString("X");
                    break;
                case CFG_W_LGHT_REPORTTIME:
                    instanceParamString += LightConfig.GetReportTimeParamString().ToString("X");
                    break;
                case CFG_W_LGHT_DEADTIME:
                    instanceParamString += LightConfig.GetDeadTimeParamString().ToString("X");
                    break;
                case CFG_W_LGHT_HYSMIN:
                    instanceParamString += LightConfig.GetHysteresisMinParamString().ToString("X");
                    break;
                case CFG_W_LGHT_HYSTIME:
                    instanceParamString += LightConfig.GetHysteresisTimeParamString().ToString("X");
                    break;
            }

            instanceParamString += "]";
            return instanceParamString;
        }

        /// <summary>
        /// Request counterpart of GetAllParamSetConfigString. It uses the same SA/IN header
        /// followed by read codes whose values GetEmptyParamString leaves empty. Every type asks
        /// for resolution, status and event filter; occupancy and light also ask for their own
        /// codes.
        /// </summary>
        public string GetAskParamsStringInstance(int sa)
        {
            string paramString = "";

            paramString += "SA[" + sa.ToString("X") + "]:IN[" + InstanceNumber.ToString("X") + "];";
            paramString += JalvirixDali.GetEmptyParamString(CFG_R_ALL_RESOLUTION) + ";";
            paramString += JalvirixDali.GetEmptyParamString(CFG_R_ALL_STATUS) + ";";
            paramString += JalvirixDali.GetEmptyParamString(CFG_R_ALL_EVENTFILTER) + ";";

            switch (Type)
            {
                case DaliInstanceType.OCCUPANCY:
                    paramString += JalvirixDali.GetEmptyParamString(CFG_R_OCC_HOLDTIME) + ";";
                    paramString += JalvirixDali.GetEmptyParamString(CFG_R_OCC_REPORTTIME) + ";";
                    paramString += JalvirixDali.GetEmptyParamString(CFG_R_OCC_DEADTIME) + ";";

                    break;
                case DaliInstanceType.LIGHT:
                    paramString += JalvirixDali.GetEmptyParamString(CFG_R_LGHT_REPORTTIME) + ";";
                    paramString += JalvirixDali.GetEmptyParamString(CFG_R_LGHT_DEADTIME) + ";";
                    paramString += JalvirixDali.GetEmptyParamString(CFG_R_LGHT_HYSMIN) + ";";
                    paramString += JalvirixDali.GetEmptyParamString(CFG_R_LGHT_HYSTIME) + ";";

                    break;
            }

            return paramString;
        }

        /// <summary>
        /// Asks only for the status code, the one ParseInstanceStatusFromLine reads InstanceActive
        /// from.
        /// </summary>
        public string GetAskSensorStatusString(int sa)
        {
            string paramString = "";
            paramString += "SA[" + sa.ToString("X") + "]:IN[" + InstanceNumber.ToString("X") + "];";
            paramString += JalvirixDali.GetEmptyParamString(CFG_R_ALL_STATUS) + ";";
            return paramString;
        }

        /// <summary>
        /// Applies one reply item such as 'P3[1E]'. The text between the first character and '[' is
        /// parsed as hex, here 3, which selects occupancy hold time, and the value from
        /// TypeUtils.ParseParameter goes to the matching parser. Sub-configuration cases return
        /// their parser's result. Resolution, status, event filter and unknown codes return true.
        /// </summary>
        internal bool UpdateInstanceConfigWithParam(string paramString)
        {
            try
            {
                // With no '[' in the string, IndexOf returns -1 and Substring gets a negative
                // length, which throws. That case, non-hex text and a null string all end in the
                // catch, which logs and returns false.
                int configParam = Convert.ToInt32(paramString.Substring(1, paramString.IndexOf('[') - 1), 16);
                string value = TypeUtils.ParseParameter(paramString);
                switch (configParam)
                {
                    case CFG_R_ALL_RESOLUTION:
                        // Resolution arrives in hex, so '0A' sets 10.
                        Resolution = Convert.ToInt32(value, 16);
                        break;
                    case CFG_R_ALL_STATUS:
                        ParseInstanceStatusFromLine(value);
                        break;
                    case CFG_R_ALL_EVENTFILTER:
                        ParseEventFilterFromLine(value);
                        break;
                    case CFG_R_OCC_HOLDTIME:
                        return OccConfig.ParseHoldTime(value);
                    case CFG_R_OCC_REPORTTIME:
                        return OccConfig.ParseReportTime(value);
                    case CFG_R_OCC_DEADTIME:
                        return OccConfig.ParseDeadTime(value);
                    case CFG_R_LGHT_REPORTTIME:
                        return LightConfig.ParseReportTime(value);
                    case CFG_R_LGHT_DEADTIME:
                        return LightConfig.ParseDeadTime(value);
                    case CFG_R_LGHT_HYSMIN:
                        return LightConfig.ParseHysteresisMin(value);
                    case CFG_R_LGHT_HYSTIME:
                        return LightConfig.ParseHysteresisTime(value);

                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to parse param: "+ex.Message, 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same bit layout as GetEventFilterParamString. For occupancy, bit 0 is occupied,
        /// bit 1 vacant, bit 2 repeat, bit 3 movement and bit 4 no-movement, so 0x13 turns on
        /// occupied, vacant and no-movement and turns off the other two. Light uses only bit 0.
        /// Other types leave both configurations unchanged.
        /// </summary>
        private void ParseEventFilterFromLine(string value)
        {
            int valueInt = Convert.ToInt32(value, 16);
            switch (Type)
            {
                case DaliInstanceType.OCCUPANCY:
                    OccConfig.OccEvEnabled = Convert.ToBoolean(valueInt & 0x01);
                    OccConfig.VacantEvEnabled = Convert.ToBoolean((valueInt & 0x02) >> 1);
                    OccConfig.RepeatEvEnabled = Convert.ToBoolean((valueInt & 0x04) >> 2);
                    OccConfig.MovementEvEnabled = Convert.ToBoolean((valueInt & 0x08) >> 3);
                    OccConfig.NoMovementEvEnabled = Convert.ToBoolean((valueInt & 0x10) >> 4);

                    break;
                case DaliInstanceType.LIGHT:
                    LightConfig.IlumEvEnabled = Convert.ToBoolean(valueInt & 0x01);
                    break;
            }
        }

        /// <summary>
        /// Only bit 1 is used: 0x02 or 0x03 marks the instance active, 0x01 inactive, and all other
        /// bits are ignored.
        /// </summary>
        private void ParseInstanceStatusFromLine(string value)
        {
            int valueInt = Convert.ToInt32(value, 16);
            InstanceActive = Convert.ToBoolean((valueInt & 0x02) >> 1);
        }

        /// <summary>
        /// Packs the flags into the layout ParseEventFilterFromLine reads; all five occupancy flags
        /// on gives 0x1F. Types other than occupancy and light get -1.
        /// </summary>
        private int GetEventFilterParamString()
        {
            switch (Type)
            {
                case DaliInstanceType.OCCUPANCY:
                    return (Convert.ToInt32(OccConfig.OccEvEnabled) + (Convert.ToInt32(OccConfig.VacantEvEnabled) << 1) + (Convert.ToInt32(OccConfig.RepeatEvEnabled) << 2) + (Convert.ToInt32(OccConfig.MovementEvEnabled) << 3) + (Convert.ToInt32(OccConfig.NoMovementEvEnabled) << 4));
                case DaliInstanceType.LIGHT:
                    return Convert.ToInt32(LightConfig.IlumEvEnabled);
            }
            return -1;
        }
        
    }
}
