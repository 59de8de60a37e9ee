namespace QuameTix
{
    /// <summary>
    /// A device template of the template service: its manufacturer, the device model it describes,
    /// its own version and the address of the file to download.
    /// </summary>
    public class TemplateResult
    {
        public int id { get; set; }
        public ManufacturerResult manufacturer { get; set; }
        public TemplateModel model { get; set; }
        public string version { get; set; }
        public string file { get; set; }

        public class TemplateModel
        {
            public string name { get; set; }
            public string version { get; set; }
        }
    }
}
