namespace QuameTix.Protocols.DALI.Inputs
{
    /// <summary>
    /// Instance type of a DALI input device, as the gateway reports it in a scan and as saved in
    /// the project file: 1 push buttons, 2 absolute input, 3 occupancy sensor, 4 light sensor.
    /// </summary>
    public enum DaliInstanceType
    {
        UNKNOWN = 0,
        PUSH_BUTTONS = 1,
        ABSOLUTE_ID = 2,
        OCCUPANCY = 3,
        LIGHT = 4
    }
}
