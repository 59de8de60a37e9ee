namespace QuameTix.Protocols.KNX.Internal.HVAC
{
    /// <summary>
    /// Which texts the vane panel of the KNX HVAC page shows: vane position or air louver, each
    /// with auto/stop or auto/swing and stop/swing labels.
    /// </summary>
    public enum KNXVanePositionTextMode
    {
        VANEPOS_AUTO,
        VANEPOS_STOP,
        VANEPOS_AUTOSWING,
        VANEPOS_STOPSWING,
        AIRLOUVER_AUTO,
        AIRLOUVER_STOP,
        AIRLOUVER_AUTOSWING,
        AIRLOUVER_STOPSWING
    }
}
