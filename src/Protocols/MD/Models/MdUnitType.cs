namespace QuameTix.Protocols.MD.Models
{
    /// <summary>
    /// Model of an indoor unit, numbered by the model code that a bus scan reports (MODEL[..]);
    /// an unknown code reads as V4_UNKNOWNIU.
    /// </summary>
    public enum MdUnitType
    {
        V4_UNKNOWNIU = 0,
        CASSETE_4WAY = 1,
        WALL_MOUNTED = 2,
        MIDDLE_PRESS_DUCT = 3,
        DUCT_A5 = 4,
        DUCT_AHU = 5,
        DUCT_HIGHPRESS = 6,
        CASSETE_4WAY_COMPACT = 7,
        CEILING_FLOOR = 8,
        FLOOR_STAND_F3 = 9,
        FLOOR_STAND_F4 = 10,
        FRESH_AIRDUCT = 11,
        ERV = 12,
        V4_WALLMOUNTED = 13,
        V4_FLOOR_STAND = 14,
        V4_CASETTE = 15,
        V4_DUCT = 16,
        V4_CEILING_FLOOR = 17,
        V4_AC_ACCESSORY = 18,
        V4_LCAC_UNIT = 19
    }
}
