/*
 * Holds one configured M-Bus device and converts it to two forms: an XML "Device" element, and a
 * list of XBL nodes for the device configuration. ToXML writes the element and the XmlNode
 * constructor reads it back. Only identity and matching fields go through XML; Baudrate,
 * FirstIndex, LastIndex, the three Idx values and UseLinkTables are not written and keep their
 * defaults after loading. GenerateXBLItem picks a primary or secondary addressing node from
 * IsPrimary and adds the external IDs and the device's index range. It relies on the private
 * builders for the address nodes and for packing the manufacturer code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Globalization;

namespace QuameTix.Protocols.MBUS
{
    public class MbusDevice
    {
        public int Index { get; set; }

        public String Name { get; set; }

        public bool Enabled { get; set; }

        public Int32 Baudrate { get; set; }

        public bool IsPrimary { get; set; }

        public int Address { get; set; }

        public String Identifier { get; set; }

        public String Manufacturer { get; set; }

        public Int32 SoftVersion { get; set; }

        public Int32 Medium { get; set; }

        /// <summary>
        /// When set, GetSecondaryConfigNode leaves the manufacturer out of the secondary address
        /// node; DisabledVersion and DisabledMedium do the same for version and medium.
        /// </summary>
        public bool DisabledMan { get; set; }

        public bool DisabledVersion { get; set; }

        public bool DisabledMedium { get; set; }

        /// <summary>
        /// FirstIndex and LastIndex are written together as two 16-bit values in tag 7 of
        /// GenerateXBLItem.
        /// </summary>
        public Int32 FirstIndex { get; set; }

        public Int32 LastIndex { get; set; }

        /// <summary>
        /// A value of -1 leaves the matching tag 4, 5 or 6 out of the XBL output; other values are
        /// encoded by JalvirixBinaryOps.GetExternalIdBytes.
        /// </summary>
        public Int32 IdxCommError { get; set; }

        public Int32 IdxStatus { get; set; }

        public Int32 IdxForceDevReading { get; set; }

        /// <summary>
        /// Passed to GetExternalIdBytes for each of the three external IDs.
        /// </summary>
        public bool UseLinkTables { get; set; }



        /****************************************************************************************************************/
        public MbusDevice()
        {

        }

        /// <summary>
        /// Copies every property of baseObject, the same set that CopyTo copies.
        /// </summary>
        public MbusDevice(MbusDevice baseObject)
        {
            Address = baseObject.Address;
            Baudrate = baseObject.Baudrate;
            DisabledMan = baseObject.DisabledMan;
            DisabledMedium = baseObject.DisabledMedium;
            DisabledVersion = baseObject.DisabledVersion;
            Enabled = baseObject.Enabled;
            FirstIndex = baseObject.FirstIndex;
            Identifier = baseObject.Identifier;
            IdxCommError = baseObject.IdxCommError;
            IdxForceDevReading = baseObject.IdxForceDevReading;
            IdxStatus = baseObject.IdxStatus;
            Index = baseObject.Index;
            IsPrimary = baseObject.IsPrimary;
            LastIndex = baseObject.LastIndex;
            Manufacturer = baseObject.Manufacturer;
            Medium = baseObject.Medium;
            Name = baseObject.Name;
            SoftVersion = baseObject.SoftVersion;
            UseLinkTables = baseObject.UseLinkTables;
        }
        /// <summary>
        /// Reads the attributes that ToXML writes. A missing attribute throws a
        /// NullReferenceException, and a malformed number or boolean throws a FormatException.
        /// Properties not stored in XML stay at 0 or false until set elsewhere.
        /// </summary>
        public MbusDevice(XmlNode devNode)
        {
            Index = Convert.ToInt32(devNode.Attributes["Index"].Value);
            Name = devNode.Attributes["Name"].Value.ToString();
            Enabled = Convert.ToBoolean(devNode.Attributes["Enabled"].Value);
            IsPrimary = Convert.ToBoolean(devNode.Attributes["IsPrimary"].Value);
            Identifier = devNode.Attributes["Identifier"].Value;
            Manufacturer = devNode.Attributes["Manufacturer"].Value;
            SoftVersion = Convert.ToInt32(devNode.Attributes["SoftVersion"].Value);
            Medium = Convert.ToInt32(devNode.Attributes["Medium"].Value);
            Address = Convert.ToInt32(devNode.Attributes["Address"].Value);
            DisabledMan = Convert.ToBoolean(devNode.Attributes["DisabledMan"].Value);
            DisabledVersion = Convert.ToBoolean(devNode.Attributes["DisabledVersion"].Value);
            DisabledMedium = Convert.ToBoolean(devNode.Attributes["DisabledMedium"].Value);
        }

        /// <summary>
        /// Returns a new device with every property copied, matching the copy constructor.
        /// </summary>
        public MbusDevice CopyTo()
        {
            MbusDevice returnValue = new MbusDevice
            {
                SoftVersion = this.SoftVersion,
                Name = this.Name,
                Medium = this.Medium,
                Manufacturer = this.Manufacturer,
                LastIndex = this.LastIndex,
                IsPrimary = this.IsPrimary,
                Index = this.Index,
                IdxStatus = this.IdxStatus,
                Address = this.Address,
                Baudrate = this.Baudrate,
                DisabledMan = this.DisabledMan,
                DisabledMedium = this.DisabledMedium,
                DisabledVersion = this.DisabledVersion,
                Enabled = this.Enabled,
                FirstIndex = this.FirstIndex,
                Identifier = this.Identifier,
                IdxCommError = this.IdxCommError,
                IdxForceDevReading = this.IdxForceDevReading,
                UseLinkTables = this.UseLinkTables
            };
            return returnValue;
        }

        /// <summary>
        /// Writes the identity and matching fields as attributes; a null Name, Identifier or
        /// Manufacturer makes its ToString call throw.
        /// </summary>
        internal XmlElement ToXML(XmlDocument xDoc)
        {
            XmlElement newElement = xDoc.CreateElement("Device");
            newElement.SetAttribute("Index", Index.ToString());
            newElement.SetAttribute("Name", Name.ToString());
            newElement.SetAttribute("Enabled", Enabled.ToString());
            newElement.SetAttribute("IsPrimary", IsPrimary.ToString());
            newElement.SetAttribute("Identifier", Identifier.ToString());
            newElement.SetAttribute("Manufacturer", Manufacturer.ToString());
            newElement.SetAttribute("SoftVersion", SoftVersion.ToString());
            newElement.SetAttribute("Medium", Medium.ToString());
            newElement.SetAttribute("Address", Address.ToString());
            newElement.SetAttribute("DisabledMan", DisabledMan.ToString());
            newElement.SetAttribute("DisabledVersion", DisabledVersion.ToString());
            newElement.SetAttribute("DisabledMedium", DisabledMedium.ToString());
            return newElement;
        }

        /// <summary>
        /// Builds the device's XBL nodes in tag order: tag 1 is the secondary flag, tag 2 or 3 the
        /// address node, tags 4 to 6 the external IDs that are not -1, and tag 7 the index range.
        /// </summary>
        internal List<XblElement> GenerateXBLItem()
        {
            List<XblElement> returnValue = new List<XblElement>();

            byte[] actualValue;

            // Secondary address - 01
            bool secondaryAddress = !IsPrimary;
            // BitConverter turns the bool into one byte: 1 for secondary addressing and 0 for
            // primary.
            returnValue.Add(new XblNode(1, 1, BitConverter.GetBytes(secondaryAddress), false));

            // Config ID - 01 + config value
            if (IsPrimary)
            {
                returnValue.Add(GetPrimaryConfigNode(this));
            }
            else
            {
                returnValue.Add(GetSecondaryConfigNode(this));
            }

            // If fixed register - 04 - External ID with 2 bytes lenght precision
            if (IdxCommError != -1)
            {
                byte[] aux = JalvirixBinaryOps.GetExternalIdBytes(IdxCommError, UseLinkTables);
                returnValue.Add(new XblNode(00000004, (uint)aux.Length, aux, false));
            }

            // If fixed register - 05 - External ID with 2 bytes lenght precision
            if (IdxStatus != -1)
            {
                byte[] aux = JalvirixBinaryOps.GetExternalIdBytes(IdxStatus, UseLinkTables);
                returnValue.Add(new XblNode(00000005, (uint)aux.Length, aux, false));
            }

            // If fixed register - 06 - External ID with 2 bytes lenght precision
            if (IdxForceDevReading != -1)
            {
                byte[] aux = JalvirixBinaryOps.GetExternalIdBytes(IdxForceDevReading, UseLinkTables);
                returnValue.Add(new XblNode(00000006, (uint)aux.Length, aux, false));
            }

            // 07 - First and last device index (4Bytes)
            actualValue = new byte[4];
            // Each index is cast to ushort, keeping its low 16 bits, and passed through
            // ReverseBytes before its two bytes are placed: FirstIndex in bytes 0-1 and LastIndex
            // in bytes 2-3.
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)FirstIndex)), 0, actualValue, 0, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)LastIndex)), 0, actualValue, 2, 2);
            /****************************/
            returnValue.Add(new XblNode(00000007, (uint)actualValue.Length, actualValue, false));


            return returnValue;
        }
        /// <summary>
        /// Builds the tag-3 secondary address container from dev, adding each child only when its
        /// data is there. Tag 1 holds the identifier when it parses as decimal, and tag 5 holds it
        /// when it parses as non-zero hex. Manufacturer, version and medium are added unless
        /// disabled. So an identifier of 12345678 yields tag 1 (decimal 12345678) and tag 5
        /// (0x12345678), 1A2B3C4D yields only tag 5, and 0 yields neither.
        /// </summary>
        private XblNode GetSecondaryConfigNode(MbusDevice dev)
        {
            XblNode devSecondary = new XblNode(0x00000003, (uint)0x00000000, null, true);

            //10 - Identifier
            int aux;
            if (Int32.TryParse(dev.Identifier, out aux))
            {
                byte[] actualValue = BitConverter.GetBytes(XBLParser.ReverseBytes((uint)aux));
                XblNode devSecondaryIdentifier = new XblNode(0x00000001, (uint)0x00000004, actualValue, false);
                devSecondary.Items.Add(devSecondaryIdentifier);
            }

            // 20 - Manufacturer
            if (!dev.DisabledMan)
            {
                // The packed code comes back in host byte order and the reverse flips it, giving
                // the high byte first on a little-endian host.
                byte[] actualValue = GetManufacturerArray(dev.Manufacturer);
                System.Array.Reverse(actualValue);
                XblNode devSecondaryMan = new XblNode(0x00000002, (uint)actualValue.Length, actualValue, false);
                devSecondary.Items.Add(devSecondaryMan);
            }


            // 30 - Version
            if (!dev.DisabledVersion)
            {
                // Convert.ToByte throws an OverflowException for values outside 0 to 255; the same
                // holds for Medium below and for Address in GetPrimaryConfigNode.
                byte[] actualValue = { Convert.ToByte(dev.SoftVersion) };
                XblNode devSecondaryVersion = new XblNode(0x00000003, (uint)0x00000001, actualValue, false);
                devSecondary.Items.Add(devSecondaryVersion);
            }

            // 40 - Medium
            if (!dev.DisabledMedium)
            {
                byte[] actualValue = { Convert.ToByte(dev.Medium) };
                XblNode devSecondaryMedium = new XblNode(0x00000004, (uint)0x00000001, actualValue, false);
                devSecondary.Items.Add(devSecondaryMedium);
            }

            // 50 - FDC content
            uint fdcTelegramContent;
            // A failed parse leaves the value at 0, which the check below treats as no content.
            uint.TryParse(dev.Identifier, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out fdcTelegramContent);
            if (fdcTelegramContent > 0)
            {
                byte[] actualValue = BitConverter.GetBytes(XBLParser.ReverseBytes(fdcTelegramContent));

                XblNode devSecondaryVersion = new XblNode(0x00000005, (uint)0x00000004, actualValue, false);
                devSecondary.Items.Add(devSecondaryVersion);
            }



            // Set length of parent node to actual children Items and also its data
            XBLParser.UpdateNodeLenghtAndData(ref devSecondary);
            /********************************************************************/
            return devSecondary;
        }
        /// <summary>
        /// Builds the tag-2 primary address container, which holds a single one-byte address child.
        /// </summary>
        private XblNode GetPrimaryConfigNode(MbusDevice dev)
        {
            XblNode devPrimary = new XblNode(0x00000002, (uint)0x00000000, null, true);
            // 1 - Primary address
            byte[] primaryAddress = { Convert.ToByte(dev.Address) };
            XblNode devPrimaryAdd = new XblNode(0x00000001, (uint)0x00000001, primaryAddress, false);
            devPrimary.Items.Add(devPrimaryAdd);


            // Set length of parent node to actual children Items lenth and also its data
            XBLParser.UpdateNodeLenghtAndData(ref devPrimary);
            /********************************************************************/

            return devPrimary;
        }
        /// <summary>
        /// Packs the first three characters into a 15-bit code, five bits each, with 'A' as 1:
        /// "ABC" gives 1*1024 + 2*32 + 3 = 1091 (0x0443). Fewer than three characters throw. Each
        /// five-bit field holds only characters from '@' (0) to '_' (31), a range that covers
        /// uppercase A to Z.
        /// </summary>
        private byte[] GetManufacturerArray(string manufacturer)
        {
            int byte1 = Convert.ToInt32(manufacturer[0]);
            int byte2 = Convert.ToInt32(manufacturer[1]);
            int byte3 = Convert.ToInt32(manufacturer[2]);

            int temp0 = (byte1 - 64) * 32 * 32;
            int temp1 = (byte2 - 64) * 32;
            int temp2 = byte3 - 64;


            return BitConverter.GetBytes((ushort)(temp0 + temp1 + temp2));
        }
    }

}
