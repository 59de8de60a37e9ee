/*
 * Holds one register that the Modbus master reads or writes on a slave device, with the conversion
 * lists applied to its value. The copy constructor duplicates every field and gives the copy its
 * own filter and operation lists. ToXML writes the register's settings as child elements through
 * MbsObject.AddElement and its three flags as attributes of one "Virtual" child. RegistersCount
 * turns the bit length into the number of 16-bit registers the value spans.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace QuameTix.Protocols.MB
{
    /// <summary>
    /// One register read or written by the Modbus master on a slave device; saved as a "Signal"
    /// element of the external protocol. nodeIndex and deviceIndex name the device the same way
    /// MbmDevice.NodeIndex and MbmDevice.Index do.
    /// </summary>
    public class MbmObject
    {
        public short configID;
        public short externalID;
        public short conversionID;
        public int nodeIndex;
        public int deviceIndex;
        public FunctionCodes function;
        public int register;
        /// <summary>
        /// Length in bits: 16, 32, 48 or 64. A 32-bit value takes two registers.
        /// </summary>
        public int dataLength;
        public DataFormat format;
        public int bit;
        public MbsReadWrite readWrite;
        public bool isVirtual;
        public bool isFixed;
        public bool isGeneral;
        public bool useLinkTables;
        public List<ConversionId> filterIDs;
        public List<ConversionId> operationIDs;

        public MbmObject()
        {
            // Defaults are conversion id 255, one 16-bit register, bit -1 (outside the 0 to 15
            // range of a register's bits) and read/write access.
            conversionID = 255;
            dataLength = 16;
            bit = -1;
            readWrite = MbsReadWrite.READWRITE;
            filterIDs = new List<ConversionId>();
            operationIDs = new List<ConversionId>();
        }

        public MbmObject(MbmObject baseObject)
        {
            configID = baseObject.configID;
            externalID = baseObject.externalID;
            conversionID = baseObject.conversionID;
            nodeIndex = baseObject.nodeIndex;
            deviceIndex = baseObject.deviceIndex;
            function = baseObject.function;
            register = baseObject.register;
            dataLength = baseObject.dataLength;
            format = baseObject.format;
            bit = baseObject.bit;
            readWrite = baseObject.readWrite;
            isVirtual = baseObject.isVirtual;
            isFixed = baseObject.isFixed;
            isGeneral = baseObject.isGeneral;
            useLinkTables = baseObject.useLinkTables;
            // New list objects, so adding or removing conversions on the copy leaves the source's
            // lists unchanged.
            filterIDs = new List<ConversionId>(baseObject.filterIDs);
            operationIDs = new List<ConversionId>(baseObject.operationIDs);
        }

        internal XmlElement ToXML(XmlDocument xDoc)
        {
            // configID is written twice, as the ID attribute and as the idxConfig child.
            XmlElement newElement = xDoc.CreateElement("Signal");
            newElement.SetAttribute("ID", configID.ToString());
            MbsObject.AddElement(xDoc, newElement, "idxConfig", configID.ToString());
            MbsObject.AddElement(xDoc, newElement, "idxExternal", externalID.ToString());
            MbsObject.AddElement(xDoc, newElement, "NodeIndex", nodeIndex.ToString());
            MbsObject.AddElement(xDoc, newElement, "DeviceIndex", deviceIndex.ToString());
            // Enums are written as their integer values rather than their names.
            MbsObject.AddElement(xDoc, newElement, "Function", ((int)function).ToString());
            MbsObject.AddElement(xDoc, newElement, "Register", register.ToString());
            MbsObject.AddElement(xDoc, newElement, "LenBits", dataLength.ToString());
            MbsObject.AddElement(xDoc, newElement, "Format", ((int)format).ToString());
            MbsObject.AddElement(xDoc, newElement, "Bit", bit.ToString());
            MbsObject.AddElement(xDoc, newElement, "ReadWrite", ((int)readWrite).ToString());
            MbsObject.AddElement(xDoc, newElement, "IdxFilters", MbsObject.ConversionIDsToString(filterIDs));
            MbsObject.AddElement(xDoc, newElement, "IdxOperations", MbsObject.ConversionIDsToString(operationIDs));
            // Booleans are written with bool.ToString, giving "True" or "False".
            XmlElement flags = xDoc.CreateElement("Virtual");
            flags.SetAttribute("Status", isVirtual.ToString());
            flags.SetAttribute("Fixed", isFixed.ToString());
            flags.SetAttribute("General", isGeneral.ToString());
            newElement.AppendChild(flags);
            return newElement;
        }

        /// <summary>
        /// Registers the value takes: 16 bits per register, at least one (coils and bits take one).
        /// </summary>
        internal int RegistersCount()
        {
            // Integer division by 16: 16 gives 1, 32 gives 2, 48 gives 3 and 64 gives 4. A length
            // below 16, such as 1 for a coil, divides to 0 and Math.Max raises it to 1.
            return Math.Max(1, dataLength / 16);
        }
    }
}
