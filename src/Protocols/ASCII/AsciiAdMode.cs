namespace QuameTix.Protocols.ASCII
{
    /// <summary>
    /// Kind of value an ASCII signal carries: an analog number or a digital (binary) state.
    /// </summary>
    public enum AsciiAdMode
    {
        ANALOG = 0,
        DIGITAL = 1
    }
}
