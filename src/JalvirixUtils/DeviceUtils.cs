using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace QuameTix.JalvirixUtils
{
    /// <summary>
    /// Reading the devices that answer a discovery, and the grid checks of the discovery forms.
    /// </summary>
    public static class DeviceUtils
    {
        /// <summary>
        /// Fills the device from a gateway's answer to INFO?: "name=value;" fields named as the
        /// fields of DiscoveredDevice (isSwap as 0/1), as the answer's lines arrive joined. Parts
        /// that are not a field, such as the closing END, are left out; the whole answer is kept in
        /// deviceInfo.
        /// </summary>
        public static void ExtractRelevantInformation(ref DiscoveredDevice device, string info)
        {
            device.deviceInfo = info;
            foreach (string part in (info ?? "").Split(new[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = part.IndexOf('=');
                if (equals <= 0) continue;
                string name = part.Substring(0, equals).Trim();
                string value = part.Substring(equals + 1).Trim();
                FieldInfo field = typeof(DiscoveredDevice).GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (field == null || name == "deviceInfo") continue;
                if (field.FieldType == typeof(bool))
                    field.SetValue(device, value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase));
                else if (field.FieldType == typeof(string))
                    field.SetValue(device, value);
            }
            device.appLicenseComment = IntesisLicense.GetLicenseComment(device.appLicense, device.appName);
        }

        /// <summary>
        /// True when a device with the same serial number and MAC address is already in the list,
        /// as when a gateway answers the same discovery twice.
        /// </summary>
        public static bool DeviceAlreadyDiscovered(DiscoveredDevice device, List<DiscoveredDevice> devices)
        {
            if (devices == null) return false;
            return devices.Exists(d => d.serialNumber == device.serialNumber && d.macAddress == device.macAddress);
        }

        /// <summary>
        /// The value for a row of the device information grid, whose rows are, in order: gateway
        /// name, serial number, application, license, license comment, application version,
        /// configuration date, MAC address, IP address, net mask, gateway address, DHCP, date and
        /// time, up time. An empty value shows "-".
        /// </summary>
        public static string ReturnCellValue(int rowIndex, DiscoveredDevice device)
        {
            string[] values =
            {
                device.gatewayName, device.serialNumber, device.appName, device.appLicense, device.appLicenseComment,
                device.appVersion, device.cfgFileDate, device.macAddress, device.ip, device.netMask, device.netGateway,
                device.dhcp, device.dateTime, device.upTime
            };
            if (rowIndex < 0 || rowIndex >= values.Length || string.IsNullOrEmpty(values[rowIndex])) return "-";
            return values[rowIndex];
        }

        /// <summary>
        /// True for a click in a cell of the grid's body, not in a row or column header.
        /// </summary>
        public static bool IsANonHeaderLinkCell(DataGridViewCellEventArgs e)
        {
            return e.RowIndex >= 0 && e.ColumnIndex >= 0;
        }
    }
}
