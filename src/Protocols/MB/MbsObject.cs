using System;
using System.Collections.Generic;
using System.Xml;

namespace QuameTix.Protocols.MB
{
    /// <summary>
    /// One register of the Modbus slave map; saved as a "Signal" element of the project file and
    /// sent to the gateway as one entry of the slave objects array.
    /// </summary>
    public class MbsObject
    {
        public short configID;
        public int externalID;
        public short conversionID;
        public string description;
        public bool isEnabled;
        public int lenBits;
        public int format;
        public int address;
        /// <summary>
        /// Bit of the register the signal takes, or -1 (or 255) when it takes the whole register.
        /// </summary>
        public int bit;
        public MbsReadWrite readWrite;
        public bool isFixed;
        public bool isVirtual;
        public bool isGeneral;
        public bool useLinkTables;
        public List<ConversionId> filterIDs;
        public List<ConversionId> operationIDs;

        public MbsObject()
        {
            description = "";
            bit = -1;
            conversionID = 255;
            filterIDs = new List<ConversionId>();
            operationIDs = new List<ConversionId>();
        }

        /// <summary>
        /// Copies every field. The conversion lists are copied too, so editing the copy's lists
        /// leaves the source as it was.
        /// </summary>
        public MbsObject(MbsObject baseObject)
        {
            configID = baseObject.configID;
            externalID = baseObject.externalID;
            conversionID = baseObject.conversionID;
            description = baseObject.description;
            isEnabled = baseObject.isEnabled;
            lenBits = baseObject.lenBits;
            format = baseObject.format;
            address = baseObject.address;
            bit = baseObject.bit;
            readWrite = baseObject.readWrite;
            isFixed = baseObject.isFixed;
            isVirtual = baseObject.isVirtual;
            isGeneral = baseObject.isGeneral;
            useLinkTables = baseObject.useLinkTables;
            filterIDs = new List<ConversionId>(baseObject.filterIDs);
            operationIDs = new List<ConversionId>(baseObject.operationIDs);
        }

        /// <summary>
        /// Reads a "Signal" element written by ToXML.
        /// </summary>
        internal XmlElement ToXML(XmlDocument xDoc)
        {
            XmlElement newElement = xDoc.CreateElement("Signal");
            newElement.SetAttribute("ID", configID.ToString());
            AddElement(xDoc, newElement, "idxConfig", configID.ToString());
            AddElement(xDoc, newElement, "idxExternal", externalID.ToString());
            AddElement(xDoc, newElement, "Description", description);
            AddElement(xDoc, newElement, "Active", isEnabled.ToString());
            AddElement(xDoc, newElement, "LenBits", lenBits.ToString());
            AddElement(xDoc, newElement, "Format", format.ToString());
            AddElement(xDoc, newElement, "Address", address.ToString());
            AddElement(xDoc, newElement, "Bit", bit.ToString());
            AddElement(xDoc, newElement, "ReadWrite", ((int)readWrite).ToString());
            AddElement(xDoc, newElement, "IdxFilters", ConversionIDsToString(filterIDs));
            AddElement(xDoc, newElement, "IdxOperations", ConversionIDsToString(operationIDs));
            XmlElement flags = xDoc.CreateElement("Virtual");
            flags.SetAttribute("Status", isVirtual.ToString());
            flags.SetAttribute("Fixed", isFixed.ToString());
            flags.SetAttribute("General", isGeneral.ToString());
            newElement.AppendChild(flags);
            return newElement;
        }

        internal static void AddElement(XmlDocument xDoc, XmlElement parent, string name, string value)
        {
            XmlElement element = xDoc.CreateElement(name);
            element.InnerText = value;
            parent.AppendChild(element);
        }

        /// <summary>
        /// "index,inverted" pairs joined by ';', e.g. "3,1;7,0", the text ParseConversionIDs reads.
        /// </summary>
        internal static string ConversionIDsToString(List<ConversionId> ids)
        {
            List<string> parts = new List<string>();
            foreach (ConversionId id in ids)
            {
                parts.Add(id.ConversionIndex.ToString() + (id.IsInverted ? ",1" : ",0"));
            }
            return string.Join(";", parts);
        }

        /// <summary>
        /// Number of registers the signal takes: 16 bits or less take one, 32 bits two.
        /// </summary>
        internal int RegistersCount()
        {
            return Math.Max(1, (lenBits + 15) / 16);
        }
    }
}
