using QuameTix.Protocols.PRT.External;
using System.Xml;

namespace QuameTix.Protocols.PRT
{
    class GsdCreator
    {
        ExternalPrt _externalPRT;
        Internal_Protocol _intProtocol;

        string _filePath;

        public GsdCreator(ExternalPrt prtProtocol, Internal_Protocol intProtocol, string filePath)
        {
            _externalPRT = prtProtocol;
            _intProtocol = intProtocol;
            _filePath = filePath;
        }

        /// <summary>
        /// Only a null path is rejected. The boolean and error code do not report whether writing
        /// the file succeeded.
        /// </summary>
        public bool GenerateGSDFile(out GsdError error)
        {
            if (_filePath == null)
            {
                error = GsdError.MISSING_PARAMS;
                return false;
            }

            var xmlFile = new XmlDocument();
            // The declaration is created as ISO-8859-1 and then switched to UTF-8, so the file
            // declares UTF-8.
            XmlDeclaration xmlDeclaration = xmlFile.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            xmlDeclaration.Encoding = "UTF-8";

            xmlFile.AppendChild(xmlDeclaration);

            xmlFile.AppendChild(CreateISO15745Profile(xmlFile));

            JalvirixXML.SaveXMLToFile(xmlFile, _filePath, false);

            error = GsdError.NO_ERROR;
            return true;
        }

        #region VARIOS
        private XmlNode CreateISO15745Profile(XmlDocument xmlFile)
        {
            // Child elements are created without a namespace, so they are not in this default
            // namespace.
            string ns = "http://www.profibus.com/GSDML/2003/11/DeviceProfile";
            var xmlMainNode = xmlFile.CreateElement("ISO15745Profile", ns);


            xmlMainNode.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // The schema path is relative to the written file, so it only resolves where an xsd
            // folder sits beside it.
            xmlMainNode.SetAttribute("xsi:schemaLocation", "http://www.profibus.com/GSDML/2003/11/DeviceProfile ..\\xsd\\GSDML-DeviceProfile-V2.32.xsd");

            xmlMainNode.AppendChild(CreateProfileHeader(xmlFile));

            xmlMainNode.AppendChild(CreateProfileBody(xmlFile));

            return xmlMainNode;
        }

        private XmlNode CreateProfileHeader(XmlDocument xmlFile)
        {
            var header = xmlFile.CreateElement("ProfileHeader");
            header.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileIdentification", "PROFINET Device Profile"));
            header.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileRevision", "1.00"));
            header.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileName", "Device Profile for PROFINET Devices"));
            header.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileSource", "PROFIBUS Nutzerorganisation e. V. (PNO)"));
            header.AppendChild(JalvirixXML.SetNodeInnerText(xmlFile, "ProfileClassID", "Device"));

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


        private XmlNode CreateProfileBody(XmlDocument xmlFile)
        {
            var node = xmlFile.CreateElement("ProfileBody");

            node.AppendChild(CreateDeviceEntity(xmlFile));
            node.AppendChild(CreateDeviceFunction(xmlFile));

            return node;
        }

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

        private XmlNode CreateDeviceFunction(XmlDocument xmlFile)
        {
            var node = xmlFile.CreateElement("DeviceFunction");

            var familyNode = xmlFile.CreateElement("Family");
            familyNode.SetAttribute("MainFamily", "General");
            familyNode.SetAttribute("ProductFamily", "Anybus CompactCom 40 PIR");

            node.AppendChild(familyNode);

            return node;
        }
        #endregion


    }
}
