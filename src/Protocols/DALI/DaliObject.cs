/*
 * Describes one signal that ties configuration and external ids to a gear, group, binary input,
 * input device or instance, together with lists of operation and filter conversions. The XML
 * constructor reads child elements of a signal node, and ToXMLNode writes the same element names
 * back, so values survive a round trip. ConversionID and UseLinkTable are not part of that XML:
 * ConversionID is always 255 after parsing and UseLinkTable is false. CopyFrom copies every
 * property, but the two conversion lists are shared by reference with the source.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace QuameTix.Protocols.DALI
{
    public class DaliObject
    {
        #region Properties

        /// <summary>
        /// Optional index fields such as BiIndex, InputDeviceIndex, InstanceIndex and
        /// SignalSpecIndex read as -1 when their element is missing, while PortIndex reads as 0.
        /// </summary>
        public int EcgIndex { get; set; }

        public int InputDeviceIndex { get; set; }

        public int InstanceIndex { get; set; }

        public int GroupIndex { get; set; }

        public int BiIndex { get; set; }

        public int PortIndex { get; set; }

        public DaliReadType TriggerPoll { get; set; }

        public DaliSignalType Type { get; set; }

        public int ExternalID { get; set; }

        public int ConfigID { get; set; }

        public bool UseLinkTable { get; set; }

        public List<ConversionId> OperationIDs { get; set; }

        public List<ConversionId> FilterIDs { get; set; }

        public int ConversionID { get; set; }

        public bool Virtual { get; set; }

        public bool Fixed { get; set; }

        public bool IsStatus { get; set; }

        public int SignalIndex { get; set; }

        public int SignalSpecIndex { get; set; }

        #endregion Properties

        /// <summary>
        /// OperationIDs and FilterIDs are assigned by reference, so changing a list in the copy
        /// also changes it in baseObject.
        /// </summary>
        public void CopyFrom(DaliObject baseObject)
        {
            UseLinkTable = baseObject.UseLinkTable;
            Type = baseObject.Type;
            TriggerPoll = baseObject.TriggerPoll;
            SignalIndex = baseObject.SignalIndex;
            SignalSpecIndex = baseObject.SignalSpecIndex;
            PortIndex = baseObject.PortIndex;
            OperationIDs = baseObject.OperationIDs;
            Virtual = baseObject.Virtual;
            IsStatus = baseObject.IsStatus;
            Fixed = baseObject.Fixed;
            GroupIndex = baseObject.GroupIndex;
            FilterIDs = baseObject.FilterIDs;
            ExternalID = baseObject.ExternalID;
            EcgIndex = baseObject.EcgIndex;
            ConversionID = baseObject.ConversionID;
            ConfigID = baseObject.ConfigID;
            BiIndex = baseObject.BiIndex;
            InputDeviceIndex = baseObject.InputDeviceIndex;
            InstanceIndex = baseObject.InstanceIndex;
        }

        public DaliObject(DaliObject baseObject)
        {
            CopyFrom(baseObject);
        }

        /// <summary>
        /// Leaves OperationIDs and FilterIDs null, and ToXMLNode needs both lists to be set.
        /// </summary>
        public DaliObject()
        {
        }

        /// <summary>
        /// Element names must match case exactly ("idxConfig" but "IdxFilters"). Required elements
        /// throw when they are missing because SelectSingleNode returns null. ConfigID and
        /// ExternalID are parsed as 16-bit values, so text outside -32768..32767 throws an
        /// OverflowException.
        /// </summary>
        public DaliObject(XmlNode node)
        {
            ConfigID = Convert.ToInt16(node.SelectSingleNode("idxConfig").InnerText);
            ExternalID = Convert.ToInt16(node.SelectSingleNode("idxExternal").InnerText);
            FilterIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxFilters").InnerText);
            OperationIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxOperations").InnerText);
            // Not read from XML; every parsed signal starts with 255.
            ConversionID = 255;
            IsStatus = Convert.ToBoolean(node.SelectSingleNode("IsStatus").InnerText);
            SignalIndex = Convert.ToInt32(node.SelectSingleNode("SignalIndex").InnerText);
            SignalSpecIndex = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "SignalSpecIndex", "-1"));
            EcgIndex = Convert.ToInt32(node.SelectSingleNode("ECGIndex").InnerText);
            PortIndex = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "PortIndex", "0"));
            TriggerPoll = (DaliReadType)Convert.ToInt32(node.SelectSingleNode("TriggerPoll").InnerText);
            GroupIndex = Convert.ToInt32(node.SelectSingleNode("GroupIndex").InnerText);
            Type = (DaliSignalType)Convert.ToInt32(node.SelectSingleNode("SignalType").InnerText);
            BiIndex = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "BinInputIndex", "-1"));
            InputDeviceIndex = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "InputDeviceIndex", "-1"));
            InstanceIndex = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "InstanceIndex", "-1"));
            // Without a Virtual element, both flags are false. With one, both the Status and Fixed
            // attributes are required.
            XmlNode virtualNode = node.SelectSingleNode("Virtual");
            if (virtualNode != null)
            {
                Virtual = Convert.ToBoolean(virtualNode.Attributes["Status"].Value);
                Fixed = Convert.ToBoolean(virtualNode.Attributes["Fixed"].Value);
            }
            else
            {
                Virtual = false;
                Fixed = false;
            }
        }

        #region Methods

        /// <summary>
        /// The root "Signal" carries ConfigID twice, once as the ID attribute and once in
        /// idxConfig. Each conversion list becomes "index,flag" pairs joined by ";", where the flag
        /// is 1 for inverted; e.g. (3, not inverted) and (7, inverted) give "3,0;7,1", and an empty
        /// list gives an empty string.
        /// </summary>
        internal XmlNode ToXMLNode(XmlDocument xDoc)
        {
            XmlElement eleSignal = xDoc.CreateElement("Signal");
            eleSignal.SetAttribute("ID", ConfigID.ToString());
            XmlElement eleIdx = xDoc.CreateElement("idxConfig");
            eleIdx.InnerText = ConfigID.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("idxExternal");
            eleIdx.InnerText = ExternalID.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("IdxOperations");
            StringBuilder strbldr = new StringBuilder();
            for (int i = 0; i < OperationIDs.Count; i++)
            {
                strbldr.Append(OperationIDs[i].ConversionIndex.ToString());
                strbldr.Append(OperationIDs[i].IsInverted ? ",1" : ",0");
                if (i != (OperationIDs.Count - 1)) strbldr.Append(";");
            }
            eleIdx.InnerText = strbldr.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("IdxFilters");
            // The same builder is reused, so it must be cleared before the filter list is written.
            strbldr.Clear();
            for (int i = 0; i < FilterIDs.Count; i++)
            {
                strbldr.Append(FilterIDs[i].ConversionIndex.ToString());
                strbldr.Append(FilterIDs[i].IsInverted ? ",1" : ",0");
                if (i != (FilterIDs.Count - 1)) strbldr.Append(";");
            }
            eleIdx.InnerText = strbldr.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("ECGIndex");
            eleIdx.InnerText = EcgIndex.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("PortIndex");
            eleIdx.InnerText = PortIndex.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("TriggerPoll");
            eleIdx.InnerText = ((int)TriggerPoll).ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("GroupIndex");
            eleIdx.InnerText = GroupIndex.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("BinInputIndex");
            eleIdx.InnerText = BiIndex.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("SignalType");
            eleIdx.InnerText = ((int)Type).ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("Virtual");
            eleIdx.SetAttribute("Status", Virtual.ToString());
            eleIdx.SetAttribute("Fixed", Fixed.ToString());
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("IsStatus");
            eleIdx.InnerText = IsStatus.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("SignalIndex");
            eleIdx.InnerText = SignalIndex.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("SignalSpecIndex");
            eleIdx.InnerText = SignalSpecIndex.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("InputDeviceIndex");
            eleIdx.InnerText = InputDeviceIndex.ToString();
            eleSignal.AppendChild(eleIdx);
            eleIdx = xDoc.CreateElement("InstanceIndex");
            eleIdx.InnerText = InstanceIndex.ToString();
            eleSignal.AppendChild(eleIdx);
            return eleSignal;
        }

        #endregion Methods
    }
}
