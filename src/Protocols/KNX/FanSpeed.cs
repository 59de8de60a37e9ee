namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Fan speed settings of a KNX HVAC project.
    /// </summary>
    public class FanSpeed
    {
        public DptFanSpeed DptValue { get; set; }
        public bool AutoEnabled { get; set; }
        public bool BitControlEnabled { get; set; }
        public bool BitStatusEnabled { get; set; }
    }
}
