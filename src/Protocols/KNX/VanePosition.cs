namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Vane position settings of a KNX HVAC project.
    /// </summary>
    public class VanePosition
    {
        public DptVanePosition DptValue { get; set; }
        public bool AutoEnabled { get; set; }
        public bool BitControlEnabled { get; set; }
        public bool BitStatusEnabled { get; set; }
    }
}
