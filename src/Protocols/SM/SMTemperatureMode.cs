namespace QuameTix.Protocols.SM
{
    /// <summary>
    /// Temperature unit of the bus values; the value is the index in the settings combo box.
    /// </summary>
    public enum SMTemperatureMode
    {
        CELSIUS = 0,
        FAHRENHEIT = 1
    }
}
