namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Whether a KNX HVAC project takes the room temperature from a KNX sensor object.
    /// </summary>
    public class KnxTempSensor
    {
        public bool Enabled { get; set; }
    }
}
