using System.Collections.Generic;

namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// A group as the controller's scan reports it: its addresses, model and fan switches.
    /// </summary>
    public struct ScannedGroup
    {
        public int groupID;
        public bool enabled;
        public List<int> addresses;
        public string model;
        public string fanSpeed;
        public string fanAuto;
        public string fanExlow;
        public bool urc;
    }
}
