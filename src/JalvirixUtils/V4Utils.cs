namespace QuameTix.JalvirixUtils
{
    /// <summary>
    /// Reading the settings of projects made by the earlier generation of the program.
    /// </summary>
    public static class V4Utils
    {
        /// <summary>
        /// The value of a setting of an earlier project. Settings chosen from a list were saved as
        /// "value-description" ("9600-9600 bps" gives "9600"); plain settings keep their text. An
        /// empty setting gives "0".
        /// </summary>
        public static string ExtractV4Value(bool withDescription, string v4Value)
        {
            string value = (v4Value ?? "").Trim();
            if (withDescription && value.Contains("-"))
                value = value.Substring(0, value.IndexOf('-')).Trim();
            return value.Length == 0 ? "0" : value;
        }
    }
}
