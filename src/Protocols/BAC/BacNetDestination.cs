/*
 * Describes one recipient entry for notifications. It holds the days and time window in which the
 * entry is valid, which transitions it covers, the process ID, whether notifications are
 * confirmed, and how the recipient is addressed. The address can be a device instance, an MS/TP
 * address, an IP and port, or raw other bytes, together with a network number and broadcast flags.
 * An entry is built from saved XML by the `XmlNode` constructor, filled from a binary record by
 * `UpdateFromXBL`, and written back with `ToXml`. `UpdateFromXBL` resets the address fields its
 * `RecipientType` does not use to fixed defaults, and the XML reader uses port 80 and a fixed IP
 * text for missing elements.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using QuameTix.JalvirixUtils;

namespace QuameTix.Protocols.BAC
{
    public class BacNetDestination
    {
        public string Name { get; set; }
        public int ValidDays { get; set; }

        public int Transitions { get; set; }

        public DateTime FromTime { get; set; }
        public DateTime ToTime { get; set; }

        public int RecipientID { get; set; }
        public int ProcessID { get; set; }

        public bool IssueConfirmedNotifications { get; set; }
        public BacRecipientType RecipientType { get; set; }
        /// <summary>
        /// `IsMSTP` and `RecipientMacAddress` are not read or written by the XML methods or by
        /// `UpdateFromXBL`; only the copy constructor sets them.
        /// </summary>
        public bool IsMSTP { get; set; }
        public Int32 RecipientAddressMSTP { get; set; }
        public string RecipientAddressIP { get; set; }
        public int RecipientAddressPort { get; set; }
        public byte[] RecipientMacAddress { get; set; }
        public byte[] RecipientOtherAddress { get; set; }

        public int RecipientNetworkNumber { get; set; }
        public int RecipientInstance { get; set; }

        public bool IsGlobalBroadcast { get; set; }
        public bool IsBroadcast { get; set; }

        /// <summary>
        /// Copies every property. The byte arrays are shared with the source, not duplicated.
        /// </summary>
        public BacNetDestination(BacNetDestination baseObject)
        {
            IsMSTP = baseObject.IsMSTP;
            RecipientType = baseObject.RecipientType;
            IsBroadcast = baseObject.IsBroadcast;
            FromTime = baseObject.FromTime;
            IsGlobalBroadcast = baseObject.IsGlobalBroadcast;
            Name = baseObject.Name;
            ProcessID = baseObject.ProcessID;
            RecipientID = baseObject.RecipientID;
            RecipientAddressIP = baseObject.RecipientAddressIP;
            RecipientAddressMSTP = baseObject.RecipientAddressMSTP;
            RecipientAddressPort = baseObject.RecipientAddressPort;
            RecipientInstance = baseObject.RecipientInstance;
            RecipientMacAddress = baseObject.RecipientMacAddress;
            RecipientNetworkNumber = baseObject.RecipientNetworkNumber;
            ToTime = baseObject.ToTime;
            Transitions = baseObject.Transitions;
            ValidDays = baseObject.ValidDays;
            RecipientOtherAddress = baseObject.RecipientOtherAddress;
            IssueConfirmedNotifications = baseObject.IssueConfirmedNotifications;

        }

        public BacNetDestination()
        {
            
        }

        /// <summary>
        /// `Name`, `ValidDays`, `FromTime`, `ToTime`, `RecipientID`, `ProcID`,
        /// `IssueConfNotifications`, `Transitions`, `RecipientInstance` and `RecipientNetwork` are
        /// required. `SelectSingleNode` returns null for a missing child, and `.InnerText` then
        /// throws. The remaining elements have fallbacks.
        /// </summary>
        public BacNetDestination(XmlNode destNode)
        {
            Name = destNode.SelectSingleNode("Name").InnerText;
            ValidDays = JalvirixBACnet.ParseValidDaysFromString(destNode.SelectSingleNode("ValidDays").InnerText);
            // Both times must match the `dd/MM/yyyy HH:mm:ss` pattern exactly under the invariant
            // culture, or `ParseExact` throws a `FormatException`. `ToXml` writes the same
            // pattern.
            FromTime = DateTime.ParseExact(destNode.SelectSingleNode("FromTime").InnerText,
                "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            ToTime = DateTime.ParseExact(destNode.SelectSingleNode("ToTime").InnerText,
                "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            RecipientID = Convert.ToInt32(destNode.SelectSingleNode("RecipientID").InnerText);
            ProcessID = Convert.ToInt32(destNode.SelectSingleNode("ProcID").InnerText);
            IssueConfirmedNotifications = Convert.ToBoolean(destNode.SelectSingleNode("IssueConfNotifications").InnerText);
            Transitions = Convert.ToInt32(destNode.SelectSingleNode("Transitions").InnerText);
            //handles backward compatibility for true and false. recipient type device is 0.
            var sType = JalvirixXML.GetInnerTextWithDefault(destNode, "RecipientIsAddress", "0");
            // "true" or "false" in any letter case maps to `DEVICE`. Anything else must be integer
            // text that is cast to the enum, and a missing element uses the fallback text "0".
            if (sType.ToLower() == "true" || sType.ToLower() == "false")
            {
                RecipientType = BacRecipientType.DEVICE;
            }
            else
            {
                RecipientType = (BacRecipientType)Convert.ToInt32(sType);
            }

            RecipientInstance = Convert.ToInt32(destNode.SelectSingleNode("RecipientInstance").InnerText);
            RecipientOtherAddress = QuameTix.JalvirixUtils.TypeUtils.StringToByteArray(
                JalvirixXML.GetInnerTextWithDefault(destNode, "RecipientAddressOther", "FF"));

            // There are two ways to read the MS/TP text. If `TypeUtils.IsValidHexByteArray`
            // accepts it and its hex value is above 255 (for example 0A0B = 2571), it is stored as
            // raw bytes in `RecipientOtherAddress`. In that case `RecipientAddressMSTP` becomes 0
            // and an `ADDRESS_MSTP` type turns into `ADDRESS_OTHER`. Otherwise the text is parsed
            // as a decimal integer.
            if (destNode.SelectSingleNode("RecipientAddressMSTP") != null)
            {
                long currVal;
                if (TypeUtils.IsValidHexByteArray(destNode.SelectSingleNode("RecipientAddressMSTP").InnerText)
                    && long.TryParse(destNode.SelectSingleNode("RecipientAddressMSTP").InnerText, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out currVal)
                    && currVal > 255)
                {
                    RecipientAddressMSTP = 0;
                    RecipientType = RecipientType == BacRecipientType.ADDRESS_MSTP ? BacRecipientType.ADDRESS_OTHER : RecipientType;
                    RecipientOtherAddress = QuameTix.JalvirixUtils.TypeUtils.StringToByteArray(
                        destNode.SelectSingleNode("RecipientAddressMSTP").InnerText);
                }
                else
                {
                    RecipientAddressMSTP = Convert.ToInt32(destNode.SelectSingleNode("RecipientAddressMSTP").InnerText);
                }
            }
            else if (destNode.SelectSingleNode("RecipientAddress") != null)
            {
                RecipientAddressMSTP = Convert.ToInt32(destNode.SelectSingleNode("RecipientAddress").InnerText);
            }
            else
            {
                RecipientAddressMSTP = 0;
            }


            // A missing port element gives 80, and a missing IP element gives a fixed IP text.
            if (destNode.SelectSingleNode("RecipientAddressPort") != null)
            {
                RecipientAddressPort = Convert.ToInt32(destNode.SelectSingleNode("RecipientAddressPort").InnerText);
            }
            else
            {
                RecipientAddressPort = 80;
            }
            if (destNode.SelectSingleNode("RecipientAddressIP") != null)
            {
                RecipientAddressIP = destNode.SelectSingleNode("RecipientAddressIP").InnerText;
            }
            else
            {
                RecipientAddressIP= "192.168.1.1";
            }
            RecipientNetworkNumber = Convert.ToInt32(destNode.SelectSingleNode("RecipientNetwork").InnerText);
            // Both broadcast flags are read only when `Broadcast` exists, and in that case
            // `GlobalBroadcast` must exist too. Without `Broadcast`, both flags are false.
            if (destNode.SelectSingleNode("Broadcast") != null)
            {
                IsGlobalBroadcast = Convert.ToBoolean(destNode.SelectSingleNode("GlobalBroadcast").InnerText);
                IsBroadcast = Convert.ToBoolean(destNode.SelectSingleNode("Broadcast").InnerText);
            }
            else
            {
                IsGlobalBroadcast = false;
                IsBroadcast = false;
            }
        }

        /// <summary>
        /// Reads one record from `rawContent`, starting at `offset`. The layout relative to
        /// `offset` is: bytes 0-3 `ProcessID`, byte 4 `ValidDays`, bytes 5-8 `FromTime`, bytes 9-12
        /// `ToTime`, byte 13 the confirmed flag, byte 14 `Transitions`, byte 15 `RecipientType`,
        /// bytes 16-19 the recipient object ID, bytes 20-21 the network number, byte 22 the address
        /// length, then that many address bytes. Multi-byte integers are stored high byte first and
        /// are reversed before `BitConverter` reads them in machine order. `Name` and `RecipientID`
        /// are left unchanged. `Buffer.BlockCopy` throws if the record runs past the end of
        /// `rawContent`.
        /// </summary>
        internal void UpdateFromXBL(int offset, byte[] rawContent)
        {
            byte[] auxArray = new byte[4];

            Buffer.BlockCopy(rawContent, offset, auxArray, 0, 4);
            Array.Reverse(auxArray);
            ProcessID = BitConverter.ToInt32(auxArray, 0);

            auxArray = new byte[1];
            Buffer.BlockCopy(rawContent, offset + 4, auxArray, 0, 1);
            ValidDays = auxArray[0];

            auxArray = new byte[4];
            Buffer.BlockCopy(rawContent, offset + 5, auxArray, 0, 4);
            FromTime = GetTimeFromArrayXBL(auxArray);

            auxArray = new byte[4];
            Buffer.BlockCopy(rawContent, offset + 9, auxArray, 0, 4);
            ToTime = GetTimeFromArrayXBL(auxArray);

            auxArray = new byte[1];
            Buffer.BlockCopy(rawContent, offset + 13, auxArray, 0, 1);
            // Any nonzero byte gives true.
            IssueConfirmedNotifications = Convert.ToBoolean(auxArray[0]);

            auxArray = new byte[1];
            Buffer.BlockCopy(rawContent, offset + 14, auxArray, 0, 1);
            Transitions = auxArray[0];

            auxArray = new byte[1];
            Buffer.BlockCopy(rawContent, offset + 15, auxArray, 0, 1);
            RecipientType = (BacRecipientType)auxArray[0];

            auxArray = new byte[4];
            Buffer.BlockCopy(rawContent, offset + 16, auxArray, 0, 4);
            Array.Reverse(auxArray);
            // The 4-byte object ID is converted by `JalvirixBACnet.GetDeviceInstanceFromObjectID`,
            // so `RecipientInstance` holds its result rather than the raw ID.
            int instanceObjID = BitConverter.ToInt32(auxArray, 0);
            RecipientInstance = JalvirixBACnet.GetDeviceInstanceFromObjectID(instanceObjID);

            auxArray = new byte[2];
            Buffer.BlockCopy(rawContent, offset + 20, auxArray, 0, 2);
            Array.Reverse(auxArray);
            // Read as a signed 16-bit value, so the bytes FF FF give -1 rather than 65535.
            RecipientNetworkNumber = BitConverter.ToInt16(auxArray, 0);

            auxArray = new byte[1];
            Buffer.BlockCopy(rawContent, offset + 22, auxArray, 0, 1);
            Int32 recipientAdressLenght = auxArray[0];

            
            // `DEVICE` records return here without copying any address bytes. The length byte goes
            // unused, and every address field gets its default.
            if (RecipientType == BacRecipientType.DEVICE)
            {
                RecipientAddressIP = "192.168.1.1";
                RecipientAddressPort = 80;
                RecipientAddressMSTP = 0;
                RecipientOtherAddress = new byte[] { 255 };
                return;
            }

            // The address bytes start at offset + 23, right after the length byte.
            auxArray = new byte[recipientAdressLenght];
            Buffer.BlockCopy(rawContent, offset + 23, auxArray, 0, recipientAdressLenght);
            
            // MS/TP bytes are not reversed, so they are read in machine order. A one-byte address
            // 05 becomes {05,00,00,00}, which is 5 on a little-endian machine. Bytes beyond the
            // fourth are dropped.
            if (RecipientType == BacRecipientType.ADDRESS_MSTP)
            {
                RecipientType = BacRecipientType.ADDRESS_MSTP;
                // Up to 4 address bytes are read; shorter addresses are padded with zeros.
                byte[] mstpBytes = new byte[4];
                Buffer.BlockCopy(auxArray, 0, mstpBytes, 0, Math.Min(4, auxArray.Length));
                RecipientAddressMSTP = BitConverter.ToInt32(mstpBytes, 0);
                RecipientAddressIP = "192.168.1.1";
                RecipientAddressPort = 80;
                RecipientOtherAddress = new byte[] { 255 };
                return;
            }
            // The first four address bytes form the IPv4 address, and bytes 4-5 hold the port,
            // high byte first.
            if (RecipientType == BacRecipientType.ADDRESS_IP)
            {
                RecipientType = BacRecipientType.ADDRESS_IP;
                RecipientAddressMSTP = 0;
                RecipientAddressIP = ByteArrayToIP(auxArray);
                RecipientAddressPort = ByteArrayToPort(auxArray);
                RecipientOtherAddress = new byte[] { 255 };
                return;
            }


            // Any other type, including a byte with no matching enum member, is stored as
            // `ADDRESS_OTHER` with the address bytes kept exactly as read.
            RecipientType = BacRecipientType.ADDRESS_OTHER;
            RecipientAddressMSTP = 0;
            RecipientAddressIP = "192.168.1.1";
            RecipientAddressPort = 80;
            RecipientOtherAddress = auxArray;
        }

        /// <summary>
        /// Element names match what the `XmlNode` constructor reads. `RecipientType` is written
        /// into `RecipientIsAddress` as an integer, which the reader's numeric branch parses.
        /// `RecipientAddressMSTP` is written in decimal, and times use the same invariant pattern
        /// the reader expects.
        /// </summary>
        internal XmlNode ToXml(XmlDocument xDoc)
        {
            var xNode = xDoc.CreateElement("BACnetDestinationObject");
            var xElem = xDoc.CreateElement("Name");
            xElem.InnerText = Name;
            xNode.AppendChild(xElem);
            
            xElem = xDoc.CreateElement("ValidDays");
            xElem.InnerText = ValidDays.ToString();
            xNode.AppendChild(xElem);
            
            xElem = xDoc.CreateElement("Transitions");
            xElem.InnerText = Transitions.ToString();
            xNode.AppendChild(xElem);
            
            xElem = xDoc.CreateElement("FromTime");
            // This uses the invariant culture, the same one the reader parses with.
            xElem.InnerText = FromTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            xNode.AppendChild(xElem);
            
            xElem = xDoc.CreateElement("ToTime");
            xElem.InnerText = ToTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            xNode.AppendChild(xElem);
            
            xElem = xDoc.CreateElement("RecipientID");
            xElem.InnerText = RecipientID.ToString();
            xNode.AppendChild(xElem);
            
            xElem = xDoc.CreateElement("ProcID");
            xElem.InnerText = ProcessID.ToString();
            xNode.AppendChild(xElem);
            
            xElem = xDoc.CreateElement("IssueConfNotifications");
            xElem.InnerText = IssueConfirmedNotifications.ToString();
            xNode.AppendChild(xElem);

            xElem = xDoc.CreateElement("RecipientIsAddress");
            xElem.InnerText = ((int) RecipientType).ToString();
            xNode.AppendChild(xElem);
            
            xElem = xDoc.CreateElement("RecipientInstance");
            xElem.InnerText = RecipientInstance.ToString();
            xNode.AppendChild(xElem);

            xElem = xDoc.CreateElement("IssueConfNotifications");
            xElem.InnerText = IssueConfirmedNotifications.ToString();
            xNode.AppendChild(xElem);

            xElem = xDoc.CreateElement("RecipientAddressMSTP");
            xElem.InnerText = RecipientAddressMSTP.ToString();
            xNode.AppendChild(xElem);

            xElem = xDoc.CreateElement("RecipientAddressOther");
            xElem.InnerText = RecipientOtherAddress.ByteArrayToString();
            xNode.AppendChild(xElem);

            xElem = xDoc.CreateElement("RecipientAddressIP");
            xElem.InnerText = RecipientAddressIP;
            xNode.AppendChild(xElem);

            xElem = xDoc.CreateElement("RecipientAddressPort");
            xElem.InnerText = RecipientAddressPort.ToString();
            xNode.AppendChild(xElem);


            xElem = xDoc.CreateElement("RecipientNetwork");
            xElem.InnerText = RecipientNetworkNumber.ToString();
            xNode.AppendChild(xElem);
            
            xElem = xDoc.CreateElement("Broadcast");
            xElem.InnerText = IsBroadcast.ToString();
            xNode.AppendChild(xElem);

            xElem = xDoc.CreateElement("GlobalBroadcast");
            xElem.InnerText = IsGlobalBroadcast.ToString();
            xNode.AppendChild(xElem);
            xNode.AppendChild(xElem);
            return xNode;
        }

        /// <summary>
        /// Uses bytes 0-2 as hour, minute and second on today's local date; byte 3 is not read. An
        /// hour above 23, or a minute or second above 59, makes the `DateTime` constructor throw
        /// `ArgumentOutOfRangeException`.
        /// </summary>
        private DateTime GetTimeFromArrayXBL(byte[] auxArray)
        {
            int hours = Convert.ToInt32(auxArray[0]);
            int minutes = Convert.ToInt32(auxArray[1]);
            int seconds = Convert.ToInt32(auxArray[2]);

            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hours, minutes, seconds);
        }


        /// <summary>
        /// The port is in bytes 4 and 5, high byte first: 1F 90 gives (0x1F &lt;&lt; 8) | 0x90 =
        /// 8080. An address shorter than six bytes throws an index error, which is caught here and
        /// gives port 0.
        /// </summary>
        private int ByteArrayToPort(byte[] auxArray)
        {
            try
            {
                return (auxArray[4] << 8) | auxArray[5];
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Uses only the first four bytes. `IPAddress` needs four or sixteen bytes, so an address
        /// of one to three bytes makes the constructor throw.
        /// </summary>
        private String ByteArrayToIP(byte[] auxArray)
        {
            return new System.Net.IPAddress(auxArray.Take(4).ToArray()).ToString();
        }
    }
}
