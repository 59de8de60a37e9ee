using System;
using System.Xml;

namespace QuameTix.Protocols.MB
{
    /// <summary>
    /// A slave device polled by the Modbus master; saved as a "Device" element of the project
    /// file. NodeIndex 0 is the serial line, NodeIndex k (k >= 1) the TCP node k - 1, and Index is
    /// the device's position in the list of that line or node.
    /// </summary>
    public class MbmDevice
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string Manufacturer { get; set; }
        public bool Enabled { get; set; }
        public int SlaveIndex { get; set; }
        public int Timeout { get; set; }
        public int NodeIndex { get; set; }
        public int Port { get; set; }
        /// <summary>
        /// External id of the device's communication error signal, -1 when it has none.
        /// </summary>
        public int ErrExternalID { get; set; }

        public MbmDevice()
        {
            Name = "";
            Manufacturer = "";
            Timeout = 1000;
            ErrExternalID = -1;
        }

        public MbmDevice(MbmDevice baseObject)
        {
            Index = baseObject.Index;
            Name = baseObject.Name;
            Manufacturer = baseObject.Manufacturer;
            Enabled = baseObject.Enabled;
            SlaveIndex = baseObject.SlaveIndex;
            Timeout = baseObject.Timeout;
            NodeIndex = baseObject.NodeIndex;
            Port = baseObject.Port;
            ErrExternalID = baseObject.ErrExternalID;
        }

        public MbmDevice(XmlNode devNode)
        {
            Index = Convert.ToInt32(devNode.Attributes["Index"].Value);
            Name = devNode.Attributes["Name"].Value;
            Manufacturer = devNode.Attributes["Manufacturer"].Value;
            Enabled = Convert.ToBoolean(devNode.Attributes["Enabled"].Value);
            SlaveIndex = Convert.ToInt32(devNode.Attributes["SlaveIndex"].Value);
            Timeout = Convert.ToInt32(devNode.Attributes["Timeout"].Value);
            NodeIndex = Convert.ToInt32(devNode.Attributes["NodeIndex"].Value);
            Port = NodeIndex;
            ErrExternalID = -1;
        }

        internal XmlElement ToXML(XmlDocument xDoc)
        {
            XmlElement newElement = xDoc.CreateElement("Device");
            newElement.SetAttribute("Index", Index.ToString());
            newElement.SetAttribute("Name", Name);
            newElement.SetAttribute("Manufacturer", Manufacturer);
            newElement.SetAttribute("Enabled", Enabled.ToString());
            newElement.SetAttribute("SlaveIndex", SlaveIndex.ToString());
            newElement.SetAttribute("Timeout", Timeout.ToString());
            newElement.SetAttribute("NodeIndex", NodeIndex.ToString());
            return newElement;
        }
    }
}
