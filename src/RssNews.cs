/*
 * Reads an RSS or Atom feed into a list of simple news items with a title, date, summary text and
 * link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Xml;

namespace QuameTix
{
    [Serializable()]
    public class RssNews
    {
        public String Title;
        public DateTime PublicationDate;
        public String Description;
        public String Link;

        /// <summary>
        /// The items of the RSS feed at that address (JalvirixOem.RSSFeed), in the feed's order;
        /// none when the feed cannot be read.
        /// </summary>
        public static List<RssNews> ReadFeed(string feedAddress)
        {
            try
            {
                using (XmlReader reader = XmlReader.Create(feedAddress))
                {
                    // ToList runs the projection inside the using block, before the reader is
                    // closed. Missing titles or summaries become empty strings, only the first
                    // link is kept, and PublishDate.DateTime drops the time-zone offset.
                    return SyndicationFeed.Load(reader).Items.Select(item => new RssNews
                    {
                        Title = item.Title == null ? "" : item.Title.Text,
                        PublicationDate = item.PublishDate.DateTime,
                        Description = item.Summary == null ? "" : item.Summary.Text,
                        Link = item.Links.Count > 0 ? item.Links[0].Uri.AbsoluteUri : ""
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Any failure, from download to parsing, gives an empty list, the same result as a
                // feed with no items.
                JalvirixLog.WriteError("Unable to read the news feed " + feedAddress, ex);
                return new List<RssNews>();
            }
        }
    }
}
