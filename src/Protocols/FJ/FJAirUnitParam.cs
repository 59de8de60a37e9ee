namespace QuameTix.Protocols.FJ
{
    /// <summary>
    /// One extra parameter of an air unit, by the name the gateway reports it under (for example
    /// POWER_MONITOR[1] in a scan line), with its value.
    /// </summary>
    public class FJAirUnitParam
    {
        public string name;
        public int value;

        public FJAirUnitParam(string name, int value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
