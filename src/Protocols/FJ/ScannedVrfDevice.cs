using System.Collections.Generic;

namespace QuameTix.Protocols.FJ
{
    /// <summary>
    /// A unit found by a bus scan, as its scan lines describe it: refrigerant system, unit number
    /// and indoor or outdoor, master or slave of its refrigerant system and the master's unit
    /// number, the texts of its SYSTEM_TYPE, DISPLAY_ICON, CAPACITY and RB_GA items, and its other
    /// items as extra parameters. enabled: the unit is selected to be saved.
    /// </summary>
    public struct ScannedVrfDevice
    {
        public int refrigerantID;
        public int unitID;
        public bool isIndoor;
        public bool enabled;
        public bool isMaster;
        public int masterID;
        public string master_slave;
        public string system_type;
        public string display_icon;
        public string capacity_iu;
        public string rb_ga;
        public List<FJAirUnitParam> extraParameters;
    }
}
