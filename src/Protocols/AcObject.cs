using System;
using System.Collections.Generic;
using System.Xml;
using QuameTix.Protocols.MB;

namespace QuameTix.Protocols
{
    /// <summary>
    /// One signal of an air-conditioner bus: the unit it belongs to (its index in the bus's unit
    /// list), its index in the table of signals of that unit, its IDs and its conversions. The
    /// objects of each bus (FJObject, HsObject, PAObject) are of this shape.
    /// </summary>
    public class AcObject
    {
        public int configID;
        public short externalID;
        public int unitID;
        public int signalIndex;
        public bool isStatus;
        public bool isVirtual;
        public bool isFixed;
        public short conversionID;
        public List<ConversionId> filterIDs;
        public List<ConversionId> operationIDs;

        public AcObject()
        {
            unitID = -1;
            conversionID = 0xFF;
            filterIDs = new List<ConversionId>();
            operationIDs = new List<ConversionId>();
        }

        /// <summary>
        /// Copy constructor. The conversion lists are shared with baseObject.
        /// </summary>
        public AcObject(AcObject baseObject)
        {
            configID = baseObject.configID;
            externalID = baseObject.externalID;
            unitID = baseObject.unitID;
            signalIndex = baseObject.signalIndex;
            isStatus = baseObject.isStatus;
            isVirtual = baseObject.isVirtual;
            isFixed = baseObject.isFixed;
            conversionID = baseObject.conversionID;
            filterIDs = baseObject.filterIDs;
            operationIDs = baseObject.operationIDs;
        }

        /// <summary>
        /// Reads a node written by ToXML. The conversion ID is not stored: it is made again when
        /// the configuration is built.
        /// </summary>
        public AcObject(XmlNode objectNode)
        {
            configID = Convert.ToInt32(objectNode.SelectSingleNode("idxConfig").InnerText);
            externalID = Convert.ToInt16(objectNode.SelectSingleNode("idxExternal").InnerText);
            filterIDs = JalvirixConversion.ParseConversionIDs(JalvirixXML.GetInnerTextWithDefault(objectNode, "IdxFilters", ""));
            operationIDs = JalvirixConversion.ParseConversionIDs(JalvirixXML.GetInnerTextWithDefault(objectNode, "IdxOperations", ""));
            conversionID = 0xFF;
            unitID = Convert.ToInt32(objectNode.SelectSingleNode("UnitIndex").InnerText);
            signalIndex = Convert.ToInt32(objectNode.SelectSingleNode("SignalIndex").InnerText);
            isStatus = Convert.ToBoolean(objectNode.SelectSingleNode("IsStatus").InnerText);
            XmlNode virtualNode = objectNode.SelectSingleNode("Virtual");
            if (virtualNode != null)
            {
                isVirtual = Convert.ToBoolean(virtualNode.Attributes["Status"].Value);
                isFixed = Convert.ToBoolean(virtualNode.Attributes["Fixed"].Value);
            }
        }

        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement xRoot = xDoc.CreateElement("Signal");
            xRoot.SetAttribute("ID", configID.ToString());
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "idxConfig", configID.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "idxExternal", externalID.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "IdxOperations", MbsObject.ConversionIDsToString(operationIDs), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "IdxFilters", MbsObject.ConversionIDsToString(filterIDs), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "UnitIndex", unitID.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "SignalIndex", signalIndex.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "IsStatus", isStatus.ToString(), xDoc);
            XmlElement xVirtual = xDoc.CreateElement("Virtual");
            xVirtual.SetAttribute("Status", isVirtual.ToString());
            xVirtual.SetAttribute("Fixed", isFixed.ToString());
            xRoot.AppendChild(xVirtual);
            return xRoot;
        }

        /// <summary>
        /// A status signal is the one the gateway writes on the other side.
        /// </summary>
        internal bool IsWriteable()
        {
            return isStatus;
        }
    }
}
