/*
 * Holds the settings for a BACnet explorer run as plain properties. The IP side has an instance
 * range, a step, Tout and Iterations, plus optional MS/TP slave scanning behind an IP network
 * number. The MS/TP side has its own range and slave settings, and `mode` sets the mode. Every
 * property is an int or a bool, and the copy constructor carries each member across one by one.
 */
namespace QuameTix.Protocols.BAC
{
    public class BACNetExplorerConfig
    {
        public int IpStartInstance { get; set; }
        public int IpEndInstance { get; set; }
        public int IpStep { get; set; }
        public int IpTout { get; set; }
        public int Iterations { get; set; }

        public bool IpScanMSTPSlaves { get; set; }
        public int IpMSTPnetNumber { get; set; }
        public int IpSlavesStartMAC { get; set; }
        public int IpSlavesEndMAC { get; set; }
        public int IpSlavesTout { get; set; }



        public int MstpStartInstance { get; set; }
        public int MstpEndInstance { get; set; }
        public int MstpStep { get; set; }
        public int MstpTout { get; set; }
        public bool MstpEnableSlaves { get; set; }
        public int MstpSlavesStartMAC { get; set; }
        public int MstpSlavesEndMAC { get; set; }
        public int MstpSlavesTout { get; set; }

        /// <summary>
        /// This is a public field, unlike the other members, which are properties; the copy
        /// constructor still copies it.
        /// </summary>
        public BacnetExplorerMode mode;

        public BACNetExplorerConfig()
        {
        }

        /// <summary>
        /// Copies every member by hand. If a member is added to the class but not here, copies fall
        /// back to that member's default value.
        /// </summary>
        public BACNetExplorerConfig(BACNetExplorerConfig baseObject)
        {
            IpEndInstance = baseObject.IpEndInstance;
            IpMSTPnetNumber = baseObject.IpMSTPnetNumber;
            IpScanMSTPSlaves = baseObject.IpScanMSTPSlaves;
            IpSlavesEndMAC = baseObject.IpSlavesEndMAC;
            IpSlavesStartMAC = baseObject.IpSlavesStartMAC;
            IpSlavesTout = baseObject.IpSlavesTout;
            IpStartInstance = baseObject.IpStartInstance;
            IpStep = baseObject.IpStep;
            IpTout = baseObject.IpTout;
            Iterations = baseObject.Iterations;
            mode = baseObject.mode;
            MstpEnableSlaves = baseObject.MstpEnableSlaves;
            MstpEndInstance = baseObject.MstpEndInstance;
            MstpSlavesEndMAC = baseObject.MstpSlavesEndMAC;
            MstpSlavesStartMAC = baseObject.MstpSlavesStartMAC;
            MstpSlavesTout = baseObject.MstpSlavesTout;
            MstpStartInstance = baseObject.MstpStartInstance;
            MstpStep = baseObject.MstpStep;
            MstpTout = baseObject.MstpTout;
        }
    }
}
