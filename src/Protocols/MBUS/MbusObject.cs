/*
 * Holds one M-Bus signal object: the device it belongs to, its code and register, its external and
 * configuration IDs, and the lists of conversion references used as operations and filters. It
 * round-trips through an XML "Object" element, writing each conversion list as "index,inverted"
 * pairs joined by ';'. GenerateXBLItem turns it into tagged binary nodes. UseLinkTables and
 * ConversionID are not kept in XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace QuameTix.Protocols.MBUS
{
    public class MbusObject
    {
        public Int32 DeviceIndex { get; set; }

        public MbusCode Code { get; set; }

        public Int32 Register { get; set; }

        public Int32 ExternalID { get; set; }

        public Int32 ConfigID { get; set; }

        public List<ConversionId> OperationIDs { get; set; }

        public List<ConversionId> FilterIDs { get; set; }

        public Int32 ConversionID { get; set; }

        public bool IsVirtual { get; set; }

        /// <summary>
        /// Fixed objects show "-" instead of a register number in GetRegisterString.
        /// </summary>
        public bool IsFixed { get; set; }

        public bool IsGeneral { get; set; }

        public bool UseLinkTables { get; set; }
        /****************************************************************************************************/
        public MbusObject(MbusObject baseObject)
        {
            // The operation and filter lists are shared with baseObject, not copied, so changes
            // made to them through either object show in both.
            Code = baseObject.Code;
            ConfigID = baseObject.ConfigID;
            ConversionID = baseObject.ConversionID;
            DeviceIndex = baseObject.DeviceIndex;
            ExternalID = baseObject.ExternalID;
            FilterIDs = baseObject.FilterIDs;
            IsFixed = baseObject.IsFixed;
            IsGeneral = baseObject.IsGeneral;
            IsVirtual = baseObject.IsVirtual;
            OperationIDs = baseObject.OperationIDs;
            Register = baseObject.Register;
            UseLinkTables = baseObject.UseLinkTables;
        }
        public MbusObject()
        {
            // Starts with empty conversion lists so that ToXML and UpdateConversionIdxObjects can
            // loop over them without null checks.
            OperationIDs = new List<ConversionId>();
            FilterIDs = new List<ConversionId>();
        }

        /// <summary>
        /// Reads the "Object" element that ToXML writes; ConversionID starts at 0xFF (none) and
        /// is set again when the configuration is built.
        /// </summary>
        public MbusObject(XmlNode objectNode)
        {
            ConfigID = Convert.ToInt32(objectNode.SelectSingleNode("idxConfig").InnerText);
            ExternalID = Convert.ToInt32(objectNode.SelectSingleNode("idxExternal").InnerText);
            // ParseConversionIDs reads the "index,inverted;..." text that ToXML writes.
            FilterIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxFilters").InnerText);
            OperationIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxOperations").InnerText);
            ConversionID = 0xFF;
            DeviceIndex = Convert.ToInt32(objectNode.SelectSingleNode("DeviceIndex").InnerText);
            // Code is stored as its integer value, matching how ToXML writes it.
            Code = (MbusCode)Convert.ToInt32(objectNode.SelectSingleNode("Code").InnerText);
            Register = Convert.ToInt32(objectNode.SelectSingleNode("Register").InnerText);

            XmlNode virtualNode = objectNode.SelectSingleNode("Virtual");
            // The Virtual element carries the three flags as attributes; a missing element or
            // attribute throws.
            IsVirtual = Convert.ToBoolean(virtualNode.Attributes["Status"].Value);
            IsFixed = Convert.ToBoolean(virtualNode.Attributes["Fixed"].Value);
            IsGeneral = Convert.ToBoolean(virtualNode.Attributes["General"].Value);
        }

        internal XmlElement ToXML(XmlDocument xDoc)
        {
            XmlElement newElement = xDoc.CreateElement("Object");
            newElement.SetAttribute("ID", ConfigID.ToString());
            XmlElement element;


            element = xDoc.CreateElement("idxConfig");
            element.InnerText = ConfigID.ToString();
            newElement.AppendChild(element);


            // idxExternal is written from ExternalID.
            element = xDoc.CreateElement("idxExternal");
            element.InnerText = ExternalID.ToString();
            newElement.AppendChild(element);


            element = xDoc.CreateElement("IdxOperations");
            StringBuilder strBuilder = new StringBuilder();
            // Each reference becomes "index,flag", with flag 1 when inverted, and the pairs are
            // joined by ';' with no trailing separator. For example, index 3 inverted and index 7
            // not inverted give "3,1;7,0", and an empty list gives an empty element.
            for (int i = 0; i < OperationIDs.Count; i++)
            {
                strBuilder.Append(OperationIDs[i].ConversionIndex.ToString());
                if (OperationIDs[i].IsInverted) strBuilder.Append(",1");
                else strBuilder.Append(",0");

                if (i != OperationIDs.Count - 1) strBuilder.Append(";");
            }
            element.InnerText = strBuilder.ToString();
            newElement.AppendChild(element);


            // The same builder is reused for the filters, so it is cleared first.
            strBuilder.Clear();
            element = xDoc.CreateElement("IdxFilters");
            for (int i = 0; i < FilterIDs.Count; i++)
            {
                strBuilder.Append(FilterIDs[i].ConversionIndex.ToString());
                if (FilterIDs[i].IsInverted) strBuilder.Append(",1");
                else strBuilder.Append(",0");

                if (i != FilterIDs.Count - 1) strBuilder.Append(";");
            }
            element.InnerText = strBuilder.ToString();
            newElement.AppendChild(element);



            element = xDoc.CreateElement("DeviceIndex");
            element.InnerText = DeviceIndex.ToString();
            newElement.AppendChild(element);


            element = xDoc.CreateElement("Code");
            element.InnerText = ((Int32)Code).ToString();
            newElement.AppendChild(element);


            element = xDoc.CreateElement("Register");
            element.InnerText = Register.ToString();
            newElement.AppendChild(element);



            element = xDoc.CreateElement("Virtual");
            element.SetAttribute("Status", IsVirtual.ToString());
            element.SetAttribute("Fixed", IsFixed.ToString());
            element.SetAttribute("General", IsGeneral.ToString());
            newElement.AppendChild(element);


            return newElement;
        }

        internal List<XblElement> GenerateXBLItem()
        {
            List<XblElement> returnValue = new List<XblElement>();

            // 01 - DEVICE INDEX
            byte[] actualValue = new byte[1];
            // Only the first byte of the 32-bit value is kept, which on a little-endian host is
            // the low byte, so device indices above 255 wrap.
            Buffer.BlockCopy(BitConverter.GetBytes((uint)DeviceIndex), 0, actualValue, 0, 1);
            returnValue.Add(new XblNode(0x00000001, (uint)actualValue.Length, actualValue, false));
            /**********************************************************************************************/

            // 02 - REGISTER 
            actualValue = new byte[2];
            // The register is cast to ushort, keeping its low 16 bits, and passed through
            // ReverseBytes before it is written.
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)Register)), 0, actualValue, 0, 2);
            returnValue.Add(new XblNode(0x00000002, (uint)actualValue.Length, actualValue, false));
            /**********************************************************************************************/

            // 03 - External ID with 2 bytes lenght precision
            if (ExternalID != -1)
            {
                byte[] aux = JalvirixBinaryOps.GetExternalIdBytes(ExternalID, UseLinkTables);
                returnValue.Add(new XblNode(00000003, (uint)aux.Length, aux, false));
            }

            // 04 - Configuration id
            actualValue = new byte[2];
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)ConfigID)), 0, actualValue, 0, 2);

            /********************************************************
                JalvirixBox doesn't accept 2 bytes in this parameter, 
                first-byte is always 0x00, and so we remove the byte 
                and reduce the byte length for that value
            **********************************************************/
            if (actualValue[0] == 0x00)
            {
                // The remaining byte moves to the front before the array shrinks to one element;
                // when the first byte is non-zero, both bytes are kept.
                actualValue[0] = actualValue[1];
                Array.Resize(ref actualValue, 1);
            }

            returnValue.Add(new XblNode(00000004, (uint)actualValue.Length, actualValue, false));
            /**********************************************************************************************/

            // 05 - Conversion ID - Alarms have 0xFF
            if (ConversionID != 0xFF)
            {
                actualValue = new byte[1];
                // Only the first byte of ConversionID is sent, which is the low byte on a
                // little-endian host.
                actualValue[0] = BitConverter.GetBytes(ConversionID)[0];
                returnValue.Add(new XblNode(00000005, (uint)actualValue.Length, actualValue, false));
            }
            return returnValue;
        }
    }
}
