/*
 * Builds a GSDML device description as an XmlDocument and saves it to the path given to the
 * constructor. GenerateGSDFile checks the path, adds the XML declaration and then the
 * ISO15745Profile root, whose builder methods each create a small subtree and hand it back to be
 * appended. The header, identity and family use fixed values. The application process is the only
 * part built from the protocol: it turns the signal offsets and blob sizes of the ExternalPrt into
 * the Input and Output data blocks. Those offsets are read as they stand, so they have to be
 * computed before generation.
 */
using QuameTix.Protocols.PRT.External;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace QuameTix.Protocols.PRT
{
    class GsdCreator
    {
        /// <summary>
        /// Source of the data layout: its _prtObjects offsets and its inputBlobSize and
        /// outputBlobSize become the IOData blocks.
        /// </summary>
        ExternalPrt _externalPRT;
        Internal_Protocol _intProtocol;

        /// <summary>
        /// A null path makes GenerateGSDFile fail with MISSING_PARAMS before any XML is built; an
        /// empty path is not rejected here.
        /// </summary>
        string _filePath;

        public GsdCreator(ExternalPrt prtProtocol, Internal_Protocol intProtocol, string filePath)
        {
            _externalPRT = prtProtocol;
            _intProtocol = intProtocol;
            _filePath = filePath;
        }

        /// <summary>
        /// Builds the whole document in memory, then writes it once through
        /// JalvirixXML.SaveXMLToFile and reports NO_ERROR with true after that call returns; the
        /// null path check is the only false result produced here.
        /// </summary>
        public bool GenerateGSDFile(out GsdError error)
        {
            if (_filePath == null)
            {
                error = GsdError.MISSING_PARAMS;
                return false;
            }

            var xmlFile = new XmlDocument();
            XmlDeclaration xmlDeclaration = xmlFile.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            // The declaration is created with one encoding and then switched, so the header that
            // gets written names UTF-8.
            xmlDeclaration.Encoding = "UTF-8";

            xmlFile.AppendChild(xmlDeclaration);

            // The declaration is appended before the root because XmlDocument accepts a
            // declaration only as its first node.
            xmlFile.AppendChild(CreateISO15745Profile(xmlFile));

            JalvirixXML.SaveXMLToFile(xmlFile, _filePath, false);

            error = GsdError.NO_ERROR;
            return true;
        }

        #region VARIOS
        private XmlNode CreateISO15745Profile(XmlDocument xmlFile)
        {
            // Child elements are created without a namespace and are then moved into this default
            // namespace.
            string ns = "http://www.profibus.com/GSDML/2003/11/DeviceProfile";
            var xmlMainNode = xmlFile.CreateElement("ISO15745Profile", ns);


            xmlMainNode.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            xmlMainNode.SetAttribute("xsi:schemaLocation", "http://www.profibus.com/GSDML/2003/11/DeviceProfile ..\\xsd\\GSDML-DeviceProfile-V2.32.xsd");

            // The header goes in before the body, and each subtree is rebuilt in the profile
            // namespace as it is attached.
            xmlMainNode.AppendChild(InNamespace(xmlFile, CreateProfileHeader(xmlFile), ns));

            xmlMainNode.AppendChild(InNamespace(xmlFile, CreateProfileBody(xmlFile), ns));

            return xmlMainNode;
        }

        /// <summary>
        /// Recursively rebuilds an element and all its descendants in ns, so no child is written
        /// with an empty namespace under the default-namespace root. Nodes that are not elements,
        /// such as the text of leaf elements, are returned unchanged. Attributes are copied by name
        /// and value only. The source element is emptied along the way.
        /// </summary>
        private static XmlNode InNamespace(XmlDocument xmlFile, XmlNode node, string ns)
        {
            var source = node as XmlElement;
            if (source == null)
                return node;
            var element = xmlFile.CreateElement(source.LocalName, ns);
            foreach (XmlAttribute attribute in source.Attributes)
                element.SetAttribute(attribute.Name, attribute.Value);
            // Children are detached from the front one at a time, which keeps document order and
            // ends the loop once the source has no children left.
            while (source.HasChildNodes)
            {
                var child = source.FirstChild;
                source.RemoveChild(child);
                element.AppendChild(InNamespace(xmlFile, child, ns));
            }
            return element;
        }

        /// <summary>
        /// Only fixed text is used here; nothing in the header depends on the protocol data.
        /// </summary>
        private XmlNode CreateProfileHeader(XmlDocument xmlFile)
        {
            var header = xmlFile.CreateElement("ProfileHeader");
            header.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileIdentification", "PROFINET Device Profile"));
            header.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileRevision", "1.00"));
            header.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileName", "Device Profile for PROFINET Devices"));
            header.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileSource", "PROFIBUS Nutzerorganisation e. V. (PNO)"));
            header.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileClassID", "Device"));

            // The reference block is nested inside the header, after the five text elements.
            header.AppendChild(CreateISO15745Reference(xmlFile));

            return header;
        }

        private XmlNode CreateISO15745Reference(XmlDocument xmlFile)
        {
            var node = xmlFile.CreateElement("ISO15745Reference");
            node.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ISO15745Part", "4"));
            node.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ISO15745Edition", "1"));
            node.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileTechnology", "GSDML"));
            return node;
        }


        /// <summary>
        /// Body order is identity, then device function, then application process.
        /// </summary>
        private XmlNode CreateProfileBody(XmlDocument xmlFile)
        {
            var node = xmlFile.CreateElement("ProfileBody");

            node.AppendChild(CreateDeviceEntity(xmlFile));
            node.AppendChild(CreateDeviceFunction(xmlFile));
            node.AppendChild(CreateApplicationProcess(xmlFile));

            return node;
        }

        /// <summary>
        /// The element is named DeviceIdentity and carries fixed vendor and device ids, a text
        /// reference and a vendor name.
        /// </summary>
        private XmlNode CreateDeviceEntity(XmlDocument xmlFile)
        {
            var node = xmlFile.CreateElement("DeviceIdentity");
            node.SetAttribute("VendorID", "0x010C");
            node.SetAttribute("DeviceID", "0x001D");

            var infoTextNode = xmlFile.CreateElement("InfoText");
            infoTextNode.SetAttribute("TextId", "T_ID_DEV_DESCRIPTION");
            node.AppendChild(infoTextNode);

            var vendorName = xmlFile.CreateElement("VendorName");
            vendorName.SetAttribute("Value", "HMS Industrial Networks");
            node.AppendChild(vendorName);

            return node;
        }

        /// <summary>
        /// One fixed Family element; nothing here depends on the protocol.
        /// </summary>
        private XmlNode CreateDeviceFunction(XmlDocument xmlFile)
        {
            var node = xmlFile.CreateElement("DeviceFunction");

            var familyNode = xmlFile.CreateElement("Family");
            familyNode.SetAttribute("MainFamily", "General");
            familyNode.SetAttribute("ProductFamily", "Anybus CompactCom 40 PIR");

            node.AppendChild(familyNode);

            return node;
        }

        /// <summary>
        /// One module whose input and output data are the cyclic data blocks of the PROFINET
        /// signals, as ExternalPrt laid them out.
        /// </summary>
        private XmlNode CreateApplicationProcess(XmlDocument xmlFile)
        {
            var node = xmlFile.CreateElement("ApplicationProcess");
            var moduleList = xmlFile.CreateElement("ModuleList");
            var module = xmlFile.CreateElement("ModuleItem");
            module.SetAttribute("ID", "IDM_IO");
            module.SetAttribute("ModuleIdentNumber", "0x00000001");
            var moduleInfo = xmlFile.CreateElement("ModuleInfo");
            var name = xmlFile.CreateElement("Name");
            name.SetAttribute("TextId", "T_ID_MOD_IO");
            moduleInfo.AppendChild(name);
            module.AppendChild(moduleInfo);

            var submoduleList = xmlFile.CreateElement("VirtualSubmoduleList");
            var submodule = xmlFile.CreateElement("VirtualSubmoduleItem");
            submodule.SetAttribute("ID", "IDSM_IO");
            submodule.SetAttribute("SubmoduleIdentNumber", "0x00000001");
            var ioData = xmlFile.CreateElement("IOData");
            // Only signals that were given an input byte offset (not -1) take part, each paired
            // with {byte offset, bit offset}; non-bit signals carry a bit offset of -1.
            ioData.AppendChild(CreateDataBlock(xmlFile, "Input", _externalPRT._prtObjects.Where(x => x.inputByteOffset != -1)
                .Select(x => new KeyValuePair<PrtObject, int[]>(x, new[] { x.inputByteOffset, x.inputBitOffset })).ToList(), _externalPRT.inputBlobSize));
            // The output block is built the same way from the output offsets and the output blob
            // size.
            ioData.AppendChild(CreateDataBlock(xmlFile, "Output", _externalPRT._prtObjects.Where(x => x.outputByteOffset != -1)
                .Select(x => new KeyValuePair<PrtObject, int[]>(x, new[] { x.outputByteOffset, x.outputBitOffset })).ToList(), _externalPRT.outputBlobSize));
            submodule.AppendChild(ioData);
            submoduleList.AppendChild(submodule);
            module.AppendChild(submoduleList);
            moduleList.AppendChild(module);
            node.AppendChild(moduleList);
            return node;
        }

        /// <summary>
        /// The data items of a block of blobSize bytes, in offset order: a float or an unsigned 16
        /// bit signal at its byte, the bits that share a byte as one byte used as bits, and the
        /// bytes that the alignment leaves free as octet strings. signals pairs each signal with
        /// its byte and bit offsets in the block.
        /// </summary>
        private XmlNode CreateDataBlock(XmlDocument xmlFile, string blockName, List<KeyValuePair<PrtObject, int[]>> signals, int blobSize)
        {
            var node = xmlFile.CreateElement(blockName);
            int position = 0;
            // Signals are grouped by byte offset in ascending order; position is the first byte
            // not yet described and starts at 0.
            foreach (var byteGroup in signals.GroupBy(x => x.Value[0]).OrderBy(x => x.Key))
            {
                // Any gap before this byte becomes a reserved padding item. In ALIGNMENT_32 mode,
                // for example, a UINT16 at byte 0 leaves position at 2, so a float at byte 4 is
                // preceded by a 2 byte padding item.
                AppendPadding(xmlFile, node, byteGroup.Key - position);
                // In the layout from CalculateOffsets, each float or UINT16 has a byte of its own,
                // so the first signal of the group names the item. For a byte of bits, its type
                // leads to the default branch.
                PrtObject first = byteGroup.First().Key;
                var dataItem = xmlFile.CreateElement("DataItem");
                dataItem.SetAttribute("TextId", first.name);
                switch (first.dataType)
                {
                    case AbDataType.ABP_FLOAT:
                        dataItem.SetAttribute("DataType", "Float32");
                        position = byteGroup.Key + 4;
                        break;
                    case AbDataType.ABP_UINT16:
                        dataItem.SetAttribute("DataType", "Unsigned16");
                        position = byteGroup.Key + 2;
                        break;
                    default:
                        dataItem.SetAttribute("DataType", "Unsigned8");
                        dataItem.SetAttribute("UseAsBits", "true");
                        // The item's TextId is replaced by a label built from the block name and
                        // byte, for example "Input bits 3", because the byte holds several
                        // signals.
                        dataItem.SetAttribute("TextId", blockName + " bits " + byteGroup.Key);
                        // Each bit becomes a child in ascending bit offset order and keeps its own
                        // signal name.
                        foreach (var bit in byteGroup.OrderBy(x => x.Value[1]))
                        {
                            var bitItem = xmlFile.CreateElement("BitDataItem");
                            bitItem.SetAttribute("BitOffset", bit.Value[1].ToString());
                            bitItem.SetAttribute("TextId", bit.Key.name);
                            dataItem.AppendChild(bitItem);
                        }
                        // A byte of bits always counts as one byte, however many of its bits are
                        // used.
                        position = byteGroup.Key + 1;
                        break;
                }
                node.AppendChild(dataItem);
            }
            // The block is padded out to blobSize; for example, with blobSize 8 and position 6, a
            // 2 byte padding item is added.
            AppendPadding(xmlFile, node, blobSize - position);
            return node;
        }

        /// <summary>
        /// A zero or negative length appends nothing, so items that touch, or a position already at
        /// or past the end, get no padding.
        /// </summary>
        private static void AppendPadding(XmlDocument xmlFile, XmlNode node, int length)
        {
            if (length > 0)
            {
                var padding = xmlFile.CreateElement("DataItem");
                padding.SetAttribute("DataType", "OctetString");
                padding.SetAttribute("Length", length.ToString());
                padding.SetAttribute("TextId", "T_ID_RESERVED");
                node.AppendChild(padding);
            }
        }
        #endregion


    }
}
