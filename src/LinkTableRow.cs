/*
 * Holds two small records: a link-table row of integer indexes with a last-row flag, and a
 * recent-project entry.
 */
namespace QuameTix
{
    public class LinkTableItem
    {
        public int idxLink;
        public int idxProtocol;
        public int idxExternal;
        public int idxConversion;
        public bool isLast;
    }

    public struct RecentProject
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public System.DateTime Date { get; set; }
    }
}
