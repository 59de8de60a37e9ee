using QuameTix.Protocols.MB;
using System.Collections.Generic;
using System.Xml;

namespace QuameTix.Protocols.ASCII
{
    /// <summary>
    /// One signal of the ASCII server, reached by the client through its ASCII string; saved as a
    /// "Signal" element of the project file and sent to the gateway as one entry of the signals
    /// array.
    /// </summary>
    public class AsciiObject
    {
        public int configID;
        public short externalID;
        public short conversionID;
        public string description;
        public bool isEnabled;
        public string asciiString;
        public AsciiReadWrite rwMode;
        public AsciiAdMode adMode;
        /// <summary>
        /// The gateway sends the value to the client, unasked, when it changes.
        /// </summary>
        public bool sponsEnabled;
        public bool isVirtual;
        public bool isFixed;
        public List<ConversionId> filterIDs;
        public List<ConversionId> operationIDs;

        public AsciiObject()
        {
            description = "";
            asciiString = "";
            conversionID = 255;
            filterIDs = new List<ConversionId>();
            operationIDs = new List<ConversionId>();
        }

        /// <summary>
        /// Copies every field; the conversion lists are copied too.
        /// </summary>
        public AsciiObject(AsciiObject baseObject)
        {
            configID = baseObject.configID;
            externalID = baseObject.externalID;
            conversionID = baseObject.conversionID;
            description = baseObject.description;
            isEnabled = baseObject.isEnabled;
            asciiString = baseObject.asciiString;
            rwMode = baseObject.rwMode;
            adMode = baseObject.adMode;
            sponsEnabled = baseObject.sponsEnabled;
            isVirtual = baseObject.isVirtual;
            isFixed = baseObject.isFixed;
            filterIDs = new List<ConversionId>(baseObject.filterIDs);
            operationIDs = new List<ConversionId>(baseObject.operationIDs);
        }

        /// <summary>
        /// The "Signal" element that InternalAscii.ParseProtocolXML reads back.
        /// </summary>
        internal XmlElement ToXML(XmlDocument xDoc)
        {
            XmlElement newElement = xDoc.CreateElement("Signal");
            newElement.SetAttribute("ID", configID.ToString());
            MbsObject.AddElement(xDoc, newElement, "idxConfig", configID.ToString());
            MbsObject.AddElement(xDoc, newElement, "idxExternal", externalID.ToString());
            MbsObject.AddElement(xDoc, newElement, "Description", description);
            MbsObject.AddElement(xDoc, newElement, "Active", isEnabled.ToString());
            MbsObject.AddElement(xDoc, newElement, "AsciiString", asciiString);
            MbsObject.AddElement(xDoc, newElement, "ReadWrite", ((int)rwMode).ToString());
            MbsObject.AddElement(xDoc, newElement, "AD", ((int)adMode).ToString());
            MbsObject.AddElement(xDoc, newElement, "Spontaneous", sponsEnabled.ToString());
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
