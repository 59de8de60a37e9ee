/*
 * Holds the alarm and event settings an object uses with a notification class, and turns them into
 * XML attributes or a packed byte block. XML reading and writing use the same attribute names and
 * invariant-culture floats, so a written element reads back to the same values.
 * UpdateAlarmValuesId and UpdateFaultValuesId turn the value lists into indexes into shared string
 * tables. GetAlarmConfigStruct then packs those indexes, the limits or the feedback value, chosen
 * by object type, after a common 8-byte header.
 */
using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using QuameTix.Protocols.DALI.External.Inputs;

namespace QuameTix.Protocols.BAC
{
    public class NotificationClassConfig
    {
        #region Properties
        public int NotificationIndex { get; set; }
        public bool IsEvent { get; set; }
        public int NotificationTimeDelay { get; set; }
        public int EventEnabled { get; set; }
        public float HighLimit { get; set; }
        public float LowLimit { get; set; }
        public float DeadBand { get; set; }
        public bool LowLimitEnabled { get; set; }
        public bool HighLimitEnabled { get; set; }
        public bool AlarmValueActive { get; set; }
        public int AlarmValuesId { get; set; }
        public int FaultValuesId { get; set; }
        public List<int> AlarmValues { get; set; }
        public List<int> FaultValues { get; set; }
        public int FeedbackValue { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// NotificationIndex -1 marks that no notification class is linked, and
        /// GetAlarmConfigStruct then returns null. EventEnabled starts at 224 here, but stays 0 in
        /// the XML constructor when the node is null.
        /// </summary>
        public NotificationClassConfig()
        {
            AlarmValues = new List<int>();
            FaultValues = new List<int>();
            NotificationIndex = -1;
            EventEnabled = 224;
        }
        public NotificationClassConfig(XmlNode ncNode)
        {
            AlarmValues = new List<int>();
            FaultValues = new List<int>();
            NotificationIndex = -1;

            // A null node leaves the defaults. A non-null node must carry every attribute read
            // below except FeedbackValue; otherwise the indexer returns null and reading .Value
            // throws.
            if (ncNode != null)
            {
                this.NotificationIndex = Convert.ToInt32(ncNode.Attributes["Id"].Value);
                this.IsEvent = Convert.ToBoolean(ncNode.Attributes["AlarmNotify"].Value);
                this.NotificationTimeDelay = Convert.ToInt32(ncNode.Attributes["TimeDelay"].Value);
                this.EventEnabled = Convert.ToInt32(ncNode.Attributes["EventEnable"].Value);
                // InvariantCulture makes "1.5" parse the same under any locale, matching how ToXml
                // writes the three floats.
                this.HighLimit = Convert.ToSingle(ncNode.Attributes["HighLimit"].Value, System.Globalization.CultureInfo.InvariantCulture);
                this.LowLimit = Convert.ToSingle(ncNode.Attributes["LowLimit"].Value, System.Globalization.CultureInfo.InvariantCulture);
                this.HighLimitEnabled = Convert.ToBoolean(ncNode.Attributes["HighLimitEnabled"].Value);
                this.LowLimitEnabled = Convert.ToBoolean(ncNode.Attributes["LowLimitEnabled"].Value);
                this.DeadBand = Convert.ToSingle(ncNode.Attributes["DeadBand"].Value, System.Globalization.CultureInfo.InvariantCulture);
                this.AlarmValueActive = Convert.ToBoolean(ncNode.Attributes["AlarmValueActive"].Value);
                this.AlarmValuesId = Convert.ToInt32(ncNode.Attributes["AlarmValuesId"].Value);
                this.FaultValuesId = Convert.ToInt32(ncNode.Attributes["FaultValuesId"].Value);
                this.AlarmValues = ParseDestinationListFromString(ncNode.Attributes["AlarmValues"].Value);
                this.FaultValues = ParseDestinationListFromString(ncNode.Attributes["FaultValues"].Value);
                this.FeedbackValue = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(ncNode, "FeedbackValue", "1"));

                // FeedbackValue ends up at least 1: a missing attribute defaults to 1, and 0 or a
                // negative value is raised to 1.
                FeedbackValue = FeedbackValue <= 0 ? 1 : FeedbackValue;
            }
        }
        /// <summary>
        /// AlarmValues and FaultValues are assigned by reference, so the copy shares both lists
        /// with the source.
        /// </summary>
        public NotificationClassConfig(NotificationClassConfig baseObject)
        {
            AlarmValueActive = baseObject.AlarmValueActive; 
            AlarmValues = baseObject.AlarmValues; 
            AlarmValuesId = baseObject.AlarmValuesId; 
            DeadBand = baseObject.DeadBand; 
            EventEnabled = baseObject.EventEnabled; 
            FaultValues = baseObject.FaultValues;
            FeedbackValue = baseObject.FeedbackValue; 
            FaultValuesId = baseObject.FaultValuesId; 
            HighLimit = baseObject.HighLimit; 
            HighLimitEnabled = baseObject.HighLimitEnabled; 
            IsEvent = baseObject.IsEvent;
            LowLimit = baseObject.LowLimit; 
            LowLimitEnabled = baseObject.LowLimitEnabled; 
            NotificationIndex  = baseObject.NotificationIndex;
            NotificationTimeDelay = baseObject.NotificationTimeDelay; 
        }
        #endregion

        #region Other
        /// <summary>
        /// Booleans are written as "True" or "False", which Convert.ToBoolean reads back in the XML
        /// constructor.
        /// </summary>
        public XmlElement ToXml(XmlDocument xDoc)
        {
            XmlElement notificationConfig = xDoc.CreateElement("NotificationClass");

            notificationConfig.SetAttribute("Id", this.NotificationIndex.ToString());
            notificationConfig.SetAttribute("AlarmNotify", this.IsEvent.ToString());
            notificationConfig.SetAttribute("TimeDelay", this.NotificationTimeDelay.ToString());
            notificationConfig.SetAttribute("EventEnable", this.EventEnabled.ToString());
            notificationConfig.SetAttribute("HighLimit", this.HighLimit.ToString(System.Globalization.CultureInfo.InvariantCulture));
            notificationConfig.SetAttribute("LowLimit", this.LowLimit.ToString(System.Globalization.CultureInfo.InvariantCulture));
            notificationConfig.SetAttribute("HighLimitEnabled", this.HighLimitEnabled.ToString());
            notificationConfig.SetAttribute("LowLimitEnabled", this.LowLimitEnabled.ToString());
            notificationConfig.SetAttribute("DeadBand", this.DeadBand.ToString(System.Globalization.CultureInfo.InvariantCulture));
            notificationConfig.SetAttribute("AlarmValueActive", this.AlarmValueActive.ToString());
            notificationConfig.SetAttribute("AlarmValuesId", this.AlarmValuesId.ToString());
            notificationConfig.SetAttribute("FaultValuesId", this.FaultValuesId.ToString());
            notificationConfig.SetAttribute("AlarmValues", this.GetStringFromIntList(AlarmValues));
            notificationConfig.SetAttribute("FaultValues", this.GetStringFromIntList(FaultValues));
            notificationConfig.SetAttribute("FeedbackValue", FeedbackValue.ToString());

            return notificationConfig;
        }

        /// <summary>
        /// Reads a semicolon-separated id list: "3;7" gives [3, 7] and "" gives an empty list. Any
        /// empty or non-numeric part, such as one left by a trailing semicolon, throws
        /// FormatException.
        /// </summary>
        private List<int> ParseDestinationListFromString(string innerText)
        {
            List<int> retVal = new List<int>();

            if (innerText == "")
            {
                return retVal;
            }
            else
            {
                //Parse the string to get the destinations
                var resultSplit = innerText.Split(';');

                foreach (var id in resultSplit)
                {
                    retVal.Add(Convert.ToInt32(id));
                }
            }

            return retVal;
        }

        /// <summary>
        /// Inverse of ParseDestinationListFromString: [3, 7] gives "3;7", and an empty list gives
        /// "".
        /// </summary>
        private string GetStringFromIntList(List<int> destList)
        {
            string retString = "";
            bool first = true;

            foreach (int dest in destList)
            {
                if (first)
                {
                    retString = dest.ToString();
                    first = false;
                    continue;
                }

                retString = retString + ";" + dest.ToString();
            }

            return retString;
        }

        /// <summary>
        /// Joins AlarmValues the same way GetStringFromIntList does, then stores the index of that
        /// string in the caller's shared table, appending the string when it is absent, so configs
        /// with equal alarm lists get one index. With the table ["1;2", "3"], AlarmValues [3] gives
        /// 1, while [4, 5] appends "4;5" and gives 2.
        /// </summary>
        internal void UpdateAlarmValuesId(List<string> alarmStringValues)
        {
            string retString = "";
            int tempValPos = -1;

            AlarmValuesId = tempValPos;

            bool first = true;

            foreach (int dest in AlarmValues)
            {
                if (first)
                {
                    retString = dest.ToString();
                    first = false;
                    continue;
                }

                retString = retString + ";" + dest.ToString();
            }

            // There is no break, so if the table holds the string more than once, the last match
            // wins.
            for (int i = 0; i < alarmStringValues.Count; i++)
            {
                if (retString == alarmStringValues[i])
                {
                    tempValPos = i;
                }
            }

            if (tempValPos == -1)
            {
                alarmStringValues.Add(retString);
                tempValPos = alarmStringValues.Count - 1;
            }

            AlarmValuesId = tempValPos;
        }

        /// <summary>
        /// Same lookup and append as UpdateAlarmValuesId, run on FaultValues against the fault
        /// string table.
        /// </summary>
        internal void UpdateFaultValuesId(List<string> faultStringValues)
        {
            string retString = "";
            int tempValPos = -1;

            FaultValuesId = tempValPos;

            bool first = true;

            foreach (int dest in FaultValues)
            {
                if (first)
                {
                    retString = dest.ToString();
                    first = false;
                    continue;
                }

                retString = retString + ";" + dest.ToString();
            }

            for (int i = 0; i < faultStringValues.Count; i++)
            {
                if (retString == faultStringValues[i])
                {
                    tempValPos = i;
                }
            }

            if (tempValPos == -1)
            {
                faultStringValues.Add(retString);
                tempValPos = faultStringValues.Count - 1;
            }

            FaultValuesId = tempValPos;
        }

        #region ToByteArray for SXB
        /// <summary>
        /// Returns null when no class is linked or when no entry in ncList has a BacInstance equal
        /// to NotificationIndex. Otherwise it builds an 8-byte header (4-byte instance, 1-byte
        /// alarm notify, 2-byte time delay, 1-byte event enable) followed by a type-specific block.
        /// Analog objects give 21 bytes in total, binary 9, multistate 10 and other types 8.
        /// </summary>
        internal XblNode GetAlarmConfigStruct(BacnetType objectType, List<NotificationClassObject> ncList)
        {
            if (NotificationIndex < 0)
            {
                return null;
            }
            //bacnet notification
            byte[] ba = new byte[8];
            byte[] configBa;
            int bacInstanceNCIndex = ncList.FindIndex(x => x.BacInstance == NotificationIndex);

            if (bacInstanceNCIndex < 0)
            {
                return null;
            }

            // The instance, and the time delay two lines below, pass through
            // XBLParser.ReverseBytes before their bytes are copied.
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((uint)ncList[bacInstanceNCIndex].BacInstance)), 0, ba, 0, 4);//bacnet notification
            // IsEvent becomes 0 or 1, and only the first byte of its Int16 form is copied.
            Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(Convert.ToByte(this.IsEvent))), 0, ba, 4, 1);//AlarmNotify
            // The cast to UInt16 keeps only the low 16 bits of NotificationTimeDelay.
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt16)this.NotificationTimeDelay)), 0, ba, 5, 2);//Timedelay
            // Only the first byte of the four-byte int is copied, which on little-endian hosts is
            // its low byte.
            Buffer.BlockCopy(BitConverter.GetBytes(this.EventEnabled), 0, ba, 7, 1);//BACnet EventEnable

            switch (objectType)
            {
                case BacnetType.AI:
                case BacnetType.AO:
                case BacnetType.AV:
                    configBa = new byte[13];
                    // Array.Reverse flips BitConverter's host-order bytes, so on little-endian
                    // hosts each float is stored most significant byte first.
                    var high = BitConverter.GetBytes(this.HighLimit);
                    Array.Reverse(high);
                    Buffer.BlockCopy(high, 0, configBa, 0, 4);//HighLimit
                    var low = BitConverter.GetBytes(this.LowLimit);
                    Array.Reverse(low);
                    Buffer.BlockCopy(low, 0, configBa, 4, 4);//LowLimit
                    var dead = BitConverter.GetBytes(this.DeadBand);
                    Array.Reverse(dead);
                    Buffer.BlockCopy(dead, 0, configBa, 8, 4);//DeadBand
                    // The limit-enable byte closes the 13-byte analog block at offset 12.
                    Buffer.BlockCopy(GetLimitEnableByte(this.HighLimitEnabled, this.LowLimitEnabled), 0, configBa, 12, 1);//LimitEnable
                    break;
                case BacnetType.BI:
                case BacnetType.BO:
                case BacnetType.BV:
                    configBa = new byte[1];
                    Buffer.BlockCopy(BitConverter.GetBytes(this.AlarmValueActive), 0, configBa, 0, 1);//AlarmValue
                    break;
                case BacnetType.MO:
                    configBa = new byte[2];
                    var mo = BitConverter.GetBytes((UInt16)this.FeedbackValue);
                    Array.Reverse(mo);
                    Buffer.BlockCopy(mo, 0, configBa, 0, 2);//FeedbackValue
                    break;
                case BacnetType.MI:
                case BacnetType.MV:
                    configBa = new byte[2];
                    // Each index keeps only its first byte, the low byte on little-endian hosts,
                    // so index 257 is stored as 1.
                    Buffer.BlockCopy(BitConverter.GetBytes(this.AlarmValuesId), 0, configBa, 0, 1);//AlarmValuesId
                    Buffer.BlockCopy(BitConverter.GetBytes(this.FaultValuesId), 0, configBa, 1, 1);//FaultValuesId
                    break;
                default:
                    configBa = new byte[0];
                    break;
            }

            var buffer = new byte[ba.Length + configBa.Length];

            Buffer.BlockCopy(ba, 0, buffer, 0, ba.Length);
            Buffer.BlockCopy(configBa, 0, buffer, ba.Length, configBa.Length);

            return new XblNode(6, (UInt32)buffer.Length, buffer, false);
        }
        /// <summary>
        /// Builds an 8-character bit string where position 0 is the most significant bit. Low limit
        /// sets the 128 bit and high limit the 64 bit, so both enabled give "11000000" = 192. The
        /// four-byte result is returned, and GetAlarmConfigStruct copies only its first byte.
        /// </summary>
        internal byte[] GetLimitEnableByte(bool highLimitEnabled, bool lowLimitEnabled)
        {
            char[] onlyZeroes = new char[] { '0', '0', '0', '0', '0', '0', '0', '0' };

            if (lowLimitEnabled) onlyZeroes[0] = '1';
            if (highLimitEnabled) onlyZeroes[1] = '1';
            return BitConverter.GetBytes(Convert.ToInt32(new string(onlyZeroes), 2));
        }
        #endregion
        #endregion
    }
}
