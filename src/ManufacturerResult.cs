namespace QuameTix
{
    /// <summary>
    /// A manufacturer of device templates, as the template service lists it.
    /// </summary>
    public class ManufacturerResult
    {
        public int id { get; set; }
        public string name { get; set; }
    }
}
