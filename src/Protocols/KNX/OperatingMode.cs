namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Operating mode settings of a KNX HVAC project: the base DPT of the mode objects and which
    /// extra mode objects are created.
    /// </summary>
    public class OperatingMode
    {
        public Base_Dpt_Hvac OpmodeDpt { get; set; }
        public bool Dpt5001Enabled { get; set; }
        public bool Dpt1100Enabled { get; set; }
        public bool BitControlEnabled { get; set; }
        public bool BitStatusEnabled { get; set; }
        public bool EnableSetback { get; set; }
    }
}
