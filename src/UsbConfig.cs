namespace QuameTix
{
    /// <summary>
    /// What the gateway does with a USB memory plugged into it, and the log levels it uses. Stored
    /// in the USBConfig node of a project file.
    /// </summary>
    public class UsbConfig
    {
        public bool getLogEnabled;
        public bool getProjEnabled;
        public bool saveProjEnabled;
        public bool saveFirmEnabled;
        public bool sponsEnabled;
        public bool commsEnabled;
        public short debugLevel;
        public short verboseLevel;
    }
}
