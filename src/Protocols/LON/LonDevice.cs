namespace QuameTix.Protocols.LON
{
    /// <summary>
    /// A LON node the gateway polls and writes, addressed by its neuron ID or by its subnet and
    /// node in the domain of the network.
    /// </summary>
    public class LonDevice
    {
        /// <summary>
        /// Position in the project's device list; the signals name their device by it.
        /// </summary>
        public int index;
        public string name;
        public bool enabled;
        /// <summary>
        /// The 6 bytes of the neuron ID.
        /// </summary>
        public byte[] neuronID;
        public int subnet;
        public int node;

        public LonDevice()
        {
            name = "";
            enabled = true;
            neuronID = new byte[6];
        }

        public LonDevice(LonDevice baseDevice)
        {
            index = baseDevice.index;
            name = baseDevice.name;
            enabled = baseDevice.enabled;
            neuronID = (byte[])baseDevice.neuronID.Clone();
            subnet = baseDevice.subnet;
            node = baseDevice.node;
        }
    }
}
