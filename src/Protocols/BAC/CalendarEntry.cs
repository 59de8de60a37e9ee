/*
 * Holds one calendar entry: a type number, a description, a single date, a date range, and month,
 * week-of-month and weekday numbers. It moves to and from a CalendarEntry XML element whose child
 * names the constructor and ToXml share.
 */
using System;
using System.Xml;

namespace QuameTix.Protocols.BAC
{
    public class CalendarEntry
    {
        public string Description { get; set; }

        public int Type { get; set; }

        public BacnetDateEntry SingleDate { get; set; }

        public BacnetDateEntry DateTo { get; set; }

        public BacnetDateEntry DateFrom { get; set; }

        public int Month { get; set; }

        public int WeekMonth { get; set; }

        /// <summary>
        /// Stored in the WeekDay element, not in one named DayOfWeek.
        /// </summary>
        public int DayOfWeek { get; set; }

        /// <summary>
        /// Copies every property. The three dates are assigned as they are.
        /// </summary>
        public CalendarEntry(CalendarEntry baseObject)
        {
            SingleDate = baseObject.SingleDate;
            DateFrom = baseObject.DateFrom;
            DateTo = baseObject.DateTo;
            Description = baseObject.Description;
            Month = baseObject.Month;
            Type = baseObject.Type;
            DayOfWeek = baseObject.DayOfWeek;
            WeekMonth = baseObject.WeekMonth;
        }

        /// <summary>
        /// Leaves the dates and Description null, but ToXml needs them set.
        /// </summary>
        public CalendarEntry()
        {

        }
        /// <summary>
        /// Every child element must be present, because a missing one yields null before .InnerText
        /// is read. Type, WeekDay, WeekMonth and Month must be integers. The dates go through
        /// JalvirixBACnet.GetDateEntryFromString, the counterpart of the ToDefString calls in
        /// ToXml.
        /// </summary>
        public CalendarEntry(XmlNode entryNode)
        {
            Type = Convert.ToInt32(entryNode.SelectSingleNode("Type").InnerText);
            Description = entryNode.SelectSingleNode("Description").InnerText;
            SingleDate = JalvirixBACnet.GetDateEntryFromString(entryNode.SelectSingleNode("Date").InnerText);
            DateFrom = JalvirixBACnet.GetDateEntryFromString(entryNode.SelectSingleNode("DateFrom").InnerText);
            DateTo = JalvirixBACnet.GetDateEntryFromString(entryNode.SelectSingleNode("DateTo").InnerText);
            DayOfWeek = Convert.ToInt32(entryNode.SelectSingleNode("WeekDay").InnerText);
            WeekMonth = Convert.ToInt32(entryNode.SelectSingleNode("WeekMonth").InnerText);
            Month = Convert.ToInt32(entryNode.SelectSingleNode("Month").InnerText);
        }

        /// <summary>
        /// Writes Month before WeekMonth and WeekDay, in a different order from the reads. The
        /// constructor selects each child by name, so the order does not affect loading.
        /// </summary>
        internal XmlNode ToXml(XmlDocument xDoc)
        {
            var calEntryNode = xDoc.CreateElement("CalendarEntry");

            var typeNode = xDoc.CreateElement("Type");
            typeNode.InnerText = Type.ToString();
            calEntryNode.AppendChild(typeNode);

            var descripNode = xDoc.CreateElement("Description");
            descripNode.InnerText = Description.ToString();
            calEntryNode.AppendChild(descripNode);

            var dateNode = xDoc.CreateElement("Date");
            dateNode.InnerText = SingleDate.ToDefString();
            calEntryNode.AppendChild(dateNode);

            var dateFromNode = xDoc.CreateElement("DateFrom");
            dateFromNode.InnerText = DateFrom.ToDefString();
            calEntryNode.AppendChild(dateFromNode);

            var dateToNode = xDoc.CreateElement("DateTo");
            dateToNode.InnerText = DateTo.ToDefString();
            calEntryNode.AppendChild(dateToNode);
            
            var monthNode = xDoc.CreateElement("Month");
            monthNode.InnerText = Month.ToString();
            calEntryNode.AppendChild(monthNode);

            var weekMonthNode = xDoc.CreateElement("WeekMonth");
            weekMonthNode.InnerText = WeekMonth.ToString();
            calEntryNode.AppendChild(weekMonthNode);

            var weekDayNode = xDoc.CreateElement("WeekDay");
            weekDayNode.InnerText = DayOfWeek.ToString();
            calEntryNode.AppendChild(weekDayNode);

            return calEntryNode;
        }
    }
}
