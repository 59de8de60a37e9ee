/*
 * Holds one device found by a network scan: its instance, name, vendor, network number, MAC
 * address text and discovered objects. It turns that data into `DataGridView` rows. `MacAddress`
 * is tested with `TypeUtils.ConvertHexStringToIPPort`. When that succeeds the device is treated as
 * reached by IP and port; otherwise the text is shown raw and parsed as a hex MS/TP address.
 * `AssignIndex` links the device to a configured `BACnetDevice` by its position in the user's
 * list, with -1 meaning no link. The combo cell built in `GetScannedRow` and
 * `SetAssignIndexFromCell` both follow that list order.
 */
using QuameTix.JalvirixUtils;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC
{
    public class BACnetScannedDevice
    {
        public int DevInstance { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public string MacAddress { get; set; }
        public int NetNumber { get; set; }
        public string Vendor { get; set; }
        public BacnetExplorerMode ExplorerMode { get; set; }
        public List<BACNetClientObject> objects;
        public int AssignIndex { get; set; }

        /// <summary>
        /// `objects` gets a new list holding the same `BACNetClientObject` references, so adding or
        /// removing objects on the copy leaves the source list alone. `baseObject.objects` must not
        /// be null.
        /// </summary>
        public BACnetScannedDevice(BACnetScannedDevice baseObject)
        {
            DevInstance = baseObject.DevInstance;
            Enabled = baseObject.Enabled;
            MacAddress = baseObject.MacAddress;
            ExplorerMode = baseObject.ExplorerMode;
            Name = baseObject.Name;
            NetNumber = baseObject.NetNumber;
            objects = baseObject.objects.ToList();
            Vendor = baseObject.Vendor;
            AssignIndex = baseObject.AssignIndex;

        }

        public BACnetScannedDevice()
        {
            // -1 marks a device not yet tied to any configured device. It is the same value
            // `FindIndex` returns when nothing matches.
            AssignIndex = -1;
            objects = new List<BACNetClientObject>();
        }

        /// <summary>
        /// Builds the same five columns as `BACnetDevice.GetExplorerRow`: the row number passed in,
        /// `Name`, `DevInstance`, then the ip:port text and the MAC text.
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
            textCell.Value = DevInstance.ToString();
            row.Cells.Add(textCell);

            textCell = new DataGridViewTextBoxCell();
            textCell.Value = GetIPPortText();
            row.Cells.Add(textCell);

            textCell = new DataGridViewTextBoxCell();
            textCell.Value = GetMACAddressText();
            row.Cells.Add(textCell);

            return row;
        }

        /// <summary>
        /// `GetIPPortText` and `GetMACAddressText` run the same conversion test with opposite
        /// outcomes. When the conversion succeeds this column shows ip:port and the MAC column
        /// shows "-"; when it fails this column shows "-" and the MAC column shows the raw text.
        /// </summary>
        string GetIPPortText()
        {
            string ip;
            ushort port;
            if (TypeUtils.ConvertHexStringToIPPort(
                    MacAddress, 
                    out ip, 
                    out port))
            {
                return ip + @":" + port.ToString();
            }
            return "-";
        }

        object GetMACAddressText()
        {
            string ip;
            ushort port;
            if (TypeUtils.ConvertHexStringToIPPort(
                    MacAddress,
                    out ip,
                    out port))
            {
                return "-";
            }
            return MacAddress;
        }

        /// <summary>
        /// Returns the decoded port when `MacAddress` converts to IP and port. Otherwise it falls
        /// back to the hex literal `BAC0`, which `Convert.ToInt32` with base 16 turns into 47808.
        /// </summary>
        internal int GetPort()
        {
            string ip;
            ushort port;
            if (!TypeUtils.ConvertHexStringToIPPort(
                    MacAddress,
                    out ip,
                    out port))
                return System.Convert.ToInt32("BAC0", 16);

            return port;

        }

        /// <summary>
        /// Returns the decoded IP when `MacAddress` converts to IP and port. Otherwise it returns
        /// the caller's fallback unchanged.
        /// </summary>
        internal string GetIPAddress(string defaultIP)
        {
            string ip;
            ushort port;
            if (!TypeUtils.ConvertHexStringToIPPort(
                    MacAddress,
                    out ip,
                    out port))
                return defaultIP;

            return ip;
        }

        /// <summary>
        /// Makes the opposite choice to `GetIPAddress`: for text in IP form the caller's default is
        /// returned. Otherwise the whole `MacAddress` is parsed as hex, so "1A" gives 26. Text that
        /// is not hex, or that overflows `Int32`, makes `Convert.ToInt32` throw.
        /// </summary>
        internal int GetMSTPAddress(int defaultMSTP)
        {
            string ip;
            ushort port;
            if (TypeUtils.ConvertHexStringToIPPort(
                    MacAddress,
                    out ip,
                    out port))
                return defaultMSTP;

            return System.Convert.ToInt32(MacAddress, 16);
        }

        /// <summary>
        /// The cells come in this order: an enabled check box labelled "Name (DevInstance)",
        /// ip:port, MAC text, `NetNumber`, `Vendor`, the assignment combo, a Discover button and
        /// the object count. Code that reads these cells by position depends on this order.
        /// `Vendor` must be non-null, or its `ToString` call throws.
        /// </summary>
        internal DataGridViewRow GetScannedRow(List<BACnetDevice> userDevices)
        {
           
            DataGridViewRow row = new DataGridViewRow()
            {
                Cells =
                {
                    new DataGridViewCheckAndTextCell()
                    {
                        Value = Enabled,
                        Text = Name + @" (" + DevInstance.ToString() + @")"
                    },
                    new DataGridViewTextBoxCell()
                    {
                        Value =  GetIPPortText()
                    },
                    new DataGridViewTextBoxCell()
                    {
                        Value = GetMACAddressText()
                    },
                    new DataGridViewTextBoxCell()
                    {
                        Value = NetNumber.ToString()
                    },
                    new DataGridViewTextBoxCell()
                    {
                        Value = Vendor.ToString()
                    }

                }
            };

            // The combo lists "-" followed by every user device name in list order. It starts at
            // "-", so a new row is unassigned; `SetAssignIndexFromCell` later maps the chosen name
            // back to a list position.
            DataGridViewComboBoxCell devAssignXonf = new DataGridViewComboBoxCell();
            devAssignXonf.DropDownWidth = 50;

            devAssignXonf = AddDevicesToCombo(userDevices, devAssignXonf);
            devAssignXonf.FlatStyle = FlatStyle.Flat;
            // `Nothing` draws the cell without a drop-down button, so it looks like plain text
            // until it is edited.
            devAssignXonf.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            devAssignXonf.Value = "-";
            row.Cells.Add(devAssignXonf);
            devAssignXonf.ReadOnly = false;
            
            row.Cells.Add(new DataGridViewDisableButtonCell
                          {
                              Value = "Discover",
                              Enabled = true
                          });

            row.Cells.Add(new DataGridViewTextBoxCell()
            {
                Value = this.objects.Count
            });
            return row;
            
        }

        /// <summary>
        /// Fills and returns the same cell it was given. A null `userDevices` list leaves "-" as
        /// the only item.
        /// </summary>
        DataGridViewComboBoxCell AddDevicesToCombo(List<BACnetDevice> userDevices, DataGridViewComboBoxCell cellCombo)
        {
            cellCombo.Items.Add("-");
            if (userDevices != null)
            {
                foreach (var dev in userDevices)
                {
                    cellCombo.Items.Add(dev.Name);
                }
            }
            return cellCombo;
        }

        /// <summary>
        /// `FindIndex` matches on `Name`. Choosing "-" or a name that is not in the list gives -1,
        /// and when names repeat the first match wins. `userDevices` must not be null.
        /// </summary>
        internal void SetAssignIndexFromCell(string devName, List<BACnetDevice> userDevices)
        {
            this.AssignIndex = userDevices.FindIndex(x=> x.Name == devName);
        }
    }
}
