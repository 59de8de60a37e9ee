/*
 * Holds what is known about one device found on the network or a serial port, as public fields
 * with no behaviour. Every value is kept as text, even numbers, dates and flags, apart from
 * isSwap.
 */
using System.Security.Cryptography;

using System.Windows.Forms;
using System.Management;


namespace QuameTix
{
    public class DiscoveredDevice
    {
        public string serialNumber;
        public string macAddress;
        public string netMask;
        public string netGateway;
        public string cpuID;
        public string compID;
        public string upTime;
        public string dateTime;
        public string rtcDisabled;
        public string rtcBattery;
        public string gatewayName;
        public string appName;
        public string appLicense;
        public string appVersion;
        public string cfgFileDate;
        public string externalChanged;
        /// <summary>
        /// The one non-string field; it is false unless set.
        /// </summary>
        public bool isSwap;
        public string numXBLErrors;
        public string dhcp;
        public string internalProtocol;
        public string externalProtocol;
        public string deviceInfo;
        public string ip;
        public string port;
        public string comPort;
        public string appLicenseComment;
        public string pcbID;
    }
}
