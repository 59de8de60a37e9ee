/*
 * Models one exception entry of a schedule: a name and index, a type, a single date, a date range,
 * month, week-of-month and weekday numbers, a calendar ID, a priority and a list of time values.
 * It is built empty with non-null dates and list, or copied with its time values rebuilt. It is
 * written to an Exception XML element whose child names match what the BacSchedule XML constructor
 * reads back.
 */
using System.Collections.Generic;
using System.Xml;

namespace QuameTix.Protocols.BAC
{
    public class BacExceptionEvent
    {

        public string Name { get; set; }
        public int Index { get; set; }
        public ExceptionType Type { get; set; }
        public BacnetDateEntry SingleDate { get; set; }
        public BacnetDateEntry DateFrom { get; set; }
        public BacnetDateEntry DateTo { get; set; }
        public int Month { get; set; }
        public int WeekMonth { get; set; }
        public int WeekDay { get; set; }
        public int CalendarId { get; set; }
        public List<BacTimeValue> TimeValues { get; set; }

        public int ExceptionPriority { get; set; }

        /// <summary>
        /// Time values are rebuilt one by one through the BacTimeValue copy constructor into a new
        /// list, so adding or removing entries on the copy leaves the source's list alone. The
        /// three dates are assigned as they are. baseObject.TimeValues must not be null.
        /// </summary>
        public BacExceptionEvent(BacExceptionEvent baseObject)
        {
            CalendarId = baseObject.CalendarId;
            SingleDate = baseObject.SingleDate;
            DateFrom = baseObject.DateFrom;
            DateTo = baseObject.DateTo;
            ExceptionPriority = baseObject.ExceptionPriority;
            Index = baseObject.Index;
            Month = baseObject.Month;
            Name = baseObject.Name;
            TimeValues = new List<BacTimeValue>();
            foreach (BacTimeValue tv in baseObject.TimeValues)
            {
                TimeValues.Add(new BacTimeValue(tv));
            }
            Type = baseObject.Type;
            WeekDay = baseObject.WeekDay;
            WeekMonth = baseObject.WeekMonth;
        }
        /// <summary>
        /// Gives non-null dates and an empty time-value list, which ToXml relies on. Name stays
        /// null and must be set before ToXml, which calls Name.ToString().
        /// </summary>
        public BacExceptionEvent()
        {
            InitializeObjects();
        }
        internal XmlNode ToXml(XmlDocument xDoc)
        {
            var exceptNode = xDoc.CreateElement("Exception");

            var name = xDoc.CreateElement("Name");
            name.InnerText = Name.ToString();
            exceptNode.AppendChild(name);

            var index = xDoc.CreateElement("Id");
            index.InnerText = Index.ToString();
            exceptNode.AppendChild(index);

            var type = xDoc.CreateElement("Type");
            // Type is written as its integer value, which the BacSchedule reader casts back to
            // ExceptionType.
            type.InnerText = ((int)Type).ToString();
            exceptNode.AppendChild(type);

            var sDate = xDoc.CreateElement("Date");
            sDate.InnerText = SingleDate.ToDefString();
            exceptNode.AppendChild(sDate);

            var dateFrom = xDoc.CreateElement("DateFrom");
            dateFrom.InnerText = DateFrom.ToDefString();
            exceptNode.AppendChild(dateFrom);

            var dateTo = xDoc.CreateElement("DateTo");
            dateTo.InnerText = DateTo.ToDefString();
            exceptNode.AppendChild(dateTo);

            var weekday = xDoc.CreateElement("WeekDay");
            weekday.InnerText = WeekDay.ToString();
            exceptNode.AppendChild(weekday);

            var weeekMonthNode = xDoc.CreateElement("WeekMonth");
            weeekMonthNode.InnerText = WeekMonth.ToString();
            exceptNode.AppendChild(weeekMonthNode);

            var monthNode = xDoc.CreateElement("Month");
            monthNode.InnerText = Month.ToString();
            exceptNode.AppendChild(monthNode);

            var calIdNode = xDoc.CreateElement("CalendarID");
            calIdNode.InnerText = CalendarId.ToString();
            exceptNode.AppendChild(calIdNode);

            var priorityNode = xDoc.CreateElement("Priority");
            priorityNode.InnerText = ExceptionPriority.ToString();
            exceptNode.AppendChild(priorityNode);

            var timeValuesNode = xDoc.CreateElement("TimeValues");
            // Time values are written in list order. The BacSchedule reader keeps only the first
            // six, so a seventh or later entry does not survive a save and load.
            foreach (var tv in TimeValues)
            {
                timeValuesNode.AppendChild(tv.ToXml(xDoc));
            }
            exceptNode.AppendChild(timeValuesNode);

            return exceptNode;
        }

        private void InitializeObjects()
        {
            TimeValues = new List<BacTimeValue>();
            SingleDate = new BacnetDateEntry();
            DateFrom = new BacnetDateEntry();
            DateTo = new BacnetDateEntry();
        }
    }
}
