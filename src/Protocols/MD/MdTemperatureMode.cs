namespace QuameTix.Protocols.MD
{
    /// <summary>
    /// Temperature unit of the bus values; the value is the index in the settings combo box.
    /// </summary>
    public enum MdTemperatureMode
    {
        CELSIUS = 0,
        FAHRENHEIT = 1
    }
}
