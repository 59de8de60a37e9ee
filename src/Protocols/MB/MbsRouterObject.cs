/*
 * Holds one counter of the Modbus router together with the conversion lists applied to its value.
 * The copy constructor duplicates every field and gives the copy its own filter and operation
 * lists. ToXML writes the counter as child elements through MbsObject.AddElement, with the virtual
 * and fixed flags as attributes of a "Virtual" child; ExternalMBSRouter.ParseRouterObject reads
 * these same names back.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace QuameTix.Protocols.MB
{
    /// <summary>
    /// One diagnostic counter of the Modbus router, paired by position with a register of the
    /// router project's slave map; saved as a "Signal" element of the external protocol.
    /// </summary>
    public class MbsRouterObject
    {
        public short configID;
        public short externalID;
        public short conversionID;
        /// <summary>
        /// Which router counter the signal reads (0 TCP connections ... 7 RTU exception responses).
        /// </summary>
        public int signalIndex;
        public int signalSpecIndex;
        public bool isEnabled;
        public bool isVirtual;
        public bool isFixed;
        public List<ConversionId> filterIDs;
        public List<ConversionId> operationIDs;

        public MbsRouterObject()
        {
            // conversionID starts at 255, which ExternalMBSRouter treats as no conversion when it
            // builds the binary node.
            conversionID = 255;
            filterIDs = new List<ConversionId>();
            operationIDs = new List<ConversionId>();
        }

        public MbsRouterObject(MbsRouterObject baseObject)
        {
            configID = baseObject.configID;
            externalID = baseObject.externalID;
            conversionID = baseObject.conversionID;
            signalIndex = baseObject.signalIndex;
            signalSpecIndex = baseObject.signalSpecIndex;
            isEnabled = baseObject.isEnabled;
            isVirtual = baseObject.isVirtual;
            isFixed = baseObject.isFixed;
            // New list objects, so changing the copy's conversion lists leaves the source's
            // unchanged.
            filterIDs = new List<ConversionId>(baseObject.filterIDs);
            operationIDs = new List<ConversionId>(baseObject.operationIDs);
        }

        internal XmlElement ToXML(XmlDocument xDoc)
        {
            XmlElement newElement = xDoc.CreateElement("Signal");
            newElement.SetAttribute("ID", configID.ToString());
            MbsObject.AddElement(xDoc, newElement, "idxConfig", configID.ToString());
            MbsObject.AddElement(xDoc, newElement, "idxExternal", externalID.ToString());
            MbsObject.AddElement(xDoc, newElement, "SignalIndex", signalIndex.ToString());
            MbsObject.AddElement(xDoc, newElement, "SignalSpecIndex", signalSpecIndex.ToString());
            // isEnabled is saved as "Active" in "True"/"False" form, which Convert.ToBoolean reads
            // back.
            MbsObject.AddElement(xDoc, newElement, "Active", isEnabled.ToString());
            MbsObject.AddElement(xDoc, newElement, "IdxFilters", MbsObject.ConversionIDsToString(filterIDs));
            MbsObject.AddElement(xDoc, newElement, "IdxOperations", MbsObject.ConversionIDsToString(operationIDs));
            XmlElement flags = xDoc.CreateElement("Virtual");
            flags.SetAttribute("Status", isVirtual.ToString());
            flags.SetAttribute("Fixed", isFixed.ToString());
            newElement.AppendChild(flags);
            return newElement;
        }
    }
}
