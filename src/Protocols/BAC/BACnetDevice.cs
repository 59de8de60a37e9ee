/*
 * Describes one configured BACnet device: how it is read, its write priority, its COV lifetime and
 * keep-alive, and how its recipient is addressed. The address is given by type, network number, IP
 * and port, MS/TP address, instance or raw other address. The `XmlNode` constructor and `ToXml`
 * use the same attribute names to load and save a device. The copy constructor clones it, and
 * `GetExplorerRow` renders it as a five-cell grid row.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using QuameTix.JalvirixUtils;

namespace QuameTix.Protocols.BAC
{
    public class BACnetDevice
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public BacDeviceReadType ReadType { get; set; }
        public int WritePriority { get; set; }
        public int LifeTimeCOV { get; set; }
        public int KeepAliveCOV { get; set; }
        public Int32 TimeInterFrame { get; set; }
        public BacRecipientType RecipientType { get; set; }
        public int RecipientNetworkNumber { get; set; }
        public string RecipientAddressIP { get; set; }
        public int RecipientAddressPort { get; set; }
        public Int32 RecipientAddressMSTP { get; set; }
        public int RecipientInstance { get; set; }
        public byte[] RecipientOtherAddress { get; set; }
      

        /// <summary>
        /// `IndexFirst`, `IndexLast` and `ErrExternalID` are neither read from nor written to XML.
        /// Only the copy constructor carries them over.
        /// </summary>
        public int IndexFirst { get; set; }
        public int IndexLast { get; set; }
        public int ErrExternalID { get; set; }
        

        /// <summary>
        /// Copies every property. `RecipientOtherAddress` is assigned by reference, so both devices
        /// share one byte array.
        /// </summary>
        public BACnetDevice(BACnetDevice baseObject)
        {
            Enabled = baseObject.Enabled;
            ErrExternalID = baseObject.ErrExternalID;
            Index = baseObject.Index;
            IndexFirst = baseObject.IndexFirst;
            IndexLast = baseObject.IndexLast;
            KeepAliveCOV = baseObject.KeepAliveCOV;
            LifeTimeCOV = baseObject.LifeTimeCOV;
            Name = baseObject.Name;
            ReadType = baseObject.ReadType;
            RecipientAddressIP = baseObject.RecipientAddressIP;
            RecipientAddressMSTP = baseObject.RecipientAddressMSTP;
            RecipientAddressPort = baseObject.RecipientAddressPort;
            RecipientInstance = baseObject.RecipientInstance;
            RecipientNetworkNumber = baseObject.RecipientNetworkNumber;
            RecipientOtherAddress = baseObject.RecipientOtherAddress;
            RecipientType = baseObject.RecipientType;
            TimeInterFrame = baseObject.TimeInterFrame;
            WritePriority = baseObject.WritePriority;
        }

        public BACnetDevice()
        {
        }


        /// <summary>
        /// Required attributes are read directly. A missing one makes `Attributes[...]` return
        /// null, and `.Value` then throws a `NullReferenceException`; text that is not a number or
        /// boolean makes `Convert` throw a `FormatException`. Only `OtherAddress`, `KeepAlive` and
        /// `TimeInterFrame` may be absent; they are read through
        /// `JalvirixXML.GetAttributeWithDefault` with the fallbacks `FF`, `1` and `0`.
        /// </summary>
        public BACnetDevice(XmlNode devNode)
        {
            Index = Convert.ToInt32(devNode.Attributes["Index"].Value);
            Enabled = Convert.ToBoolean(devNode.Attributes["Enabled"].Value);
            Name = devNode.Attributes["Name"].Value.ToString();
            // `RecType` and `ReadType` are stored as plain integers and cast straight to the
            // enums. A number with no matching enum member still casts without error.
            RecipientType = (BacRecipientType) Convert.ToInt32(devNode.Attributes["RecType"].Value);
            RecipientNetworkNumber = Convert.ToInt32(devNode.Attributes["NetNumber"].Value);
            RecipientAddressMSTP = Convert.ToInt32(devNode.Attributes["MSTPAddress"].Value);
            RecipientOtherAddress =
                QuameTix.JalvirixUtils.TypeUtils.StringToByteArray(
                JalvirixXML.GetAttributeWithDefault(devNode, "OtherAddress", "FF"));
            RecipientInstance = Convert.ToInt32(devNode.Attributes["ObjInstance"].Value);
            RecipientAddressIP = devNode.Attributes["Ip"].Value;
            RecipientAddressPort = Convert.ToInt32(devNode.Attributes["Port"].Value);
            ReadType = (BacDeviceReadType) Convert.ToInt32(devNode.Attributes["ReadType"].Value);
            WritePriority = Convert.ToInt32(devNode.Attributes["WritePriority"].Value);
            LifeTimeCOV = Convert.ToInt32(devNode.Attributes["LifeTime"].Value);
            KeepAliveCOV = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(devNode,"KeepAlive", "1"));
            TimeInterFrame = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(devNode, "TimeInterFrame", "0"));
            // A keep-alive of 0, whether written in the file or not, is raised to 1, so a loaded
            // device never holds 0 here. Negative values are kept as they are.
            if (KeepAliveCOV == 0)
            {
                KeepAliveCOV = 1;
            }
        }

        /// <summary>
        /// Writes the same attribute names the `XmlNode` constructor reads, with enums written as
        /// their integer values. `Name`, `RecipientAddressIP` and `RecipientOtherAddress` must be
        /// non-null, or the calls made on them throw.
        /// </summary>
        internal XmlElement ToXml(XmlDocument xDoc)
        {
            var xNode = xDoc.CreateElement("BACnetDevice");
            xNode.SetAttribute("Index", Index.ToString());
            xNode.SetAttribute("Enabled", Enabled.ToString());
            xNode.SetAttribute("Name", Name.ToString());
            xNode.SetAttribute("RecType", ((int)RecipientType).ToString());
            xNode.SetAttribute("NetNumber", RecipientNetworkNumber.ToString());
            xNode.SetAttribute("MSTPAddress", RecipientAddressMSTP.ToString());
            xNode.SetAttribute("OtherAddress", RecipientOtherAddress.ByteArrayToString());
            xNode.SetAttribute("ObjInstance", RecipientInstance.ToString());
            xNode.SetAttribute("Ip", RecipientAddressIP.ToString());
            xNode.SetAttribute("Port", RecipientAddressPort.ToString());
            xNode.SetAttribute("ReadType", ((int)ReadType).ToString());
            xNode.SetAttribute("WritePriority", WritePriority.ToString());
            xNode.SetAttribute("LifeTime", LifeTimeCOV.ToString());
            xNode.SetAttribute("KeepAlive", KeepAliveCOV.ToString());
            xNode.SetAttribute("TimeInterFrame", TimeInterFrame.ToString());
            return xNode;
        }

        /// <summary>
        /// Builds five text cells in this order: the row number passed in (not `Index`), `Name`,
        /// `RecipientInstance`, `RecipientAddressIP` and `RecipientAddressMSTP`.
        /// `BACnetScannedDevice.GetExplorerRow` builds the same five columns for scanned devices.
        /// </summary>
        internal DataGridViewRow GetExplorerRow(int index)
        {
            DataGridViewRow row = new DataGridViewRow();
            DataGridViewCell textCell = new DataGridViewTextBoxCell();

            textCell.Value = index.ToString();
            row.Cells.Add(textCell);

            textCell = new DataGridViewTextBoxCell();
            textCell.Value = Name.ToString();
            row.Cells.Add(textCell);

            textCell = new DataGridViewTextBoxCell();
            textCell.Value = RecipientInstance.ToString();
            row.Cells.Add(textCell);


            textCell = new DataGridViewTextBoxCell();
            textCell.Value = RecipientAddressIP.ToString();
            row.Cells.Add(textCell);


            textCell = new DataGridViewTextBoxCell();
            textCell.Value = RecipientAddressMSTP.ToString();
            row.Cells.Add(textCell);

            return row;
        }
    }
}
