namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// Protocol generation of a controller, in the order of the settings list; the new model
    /// speaks IS2, which carries the dual setpoint.
    /// </summary>
    public enum CompatibilityMode
    {
        OLD_MODEL = 0,
        NEW_MODEL = 1,
        IS2 = NEW_MODEL
    }
}
