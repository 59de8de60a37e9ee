using System;

namespace QuameTix
{
    /// <summary>
    /// One news feed item; it is marked Serializable so it can be stored with binary or XML
    /// serializers.
    /// </summary>
    [Serializable()]
    public class RssNews
    {
        public String Title;
        public DateTime PublicationDate;
        public String Description;
        public String Link;
    }
}
