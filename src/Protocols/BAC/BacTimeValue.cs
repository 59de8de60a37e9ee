/*
 * Holds one scheduled value for a day of the week: a start time, an optional end time and the
 * value to apply. It converts to and from an XML TimeValue element. The XML constructor and ToXml
 * use the same element names, so a node written by ToXml can be read back. Name and CalendarItem
 * are neither read nor written in XML, so they stay at their defaults after such a round trip.
 */
using System;
using System.Xml;

namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// Representation of a Time Value object
    /// </summary>
    public class BacTimeValue
    {
        public string Name { get; set; }
        public int StartHour { get; set; }
        public int StartMinute { get; set; }
        public int StartSecond { get; set; }
        public bool HasEndTime { get; set; }
        public int FinishHour { get; set; }
        public int FinishMinute { get; set; }
        public int FinishSecond { get; set; }
        public float Value { get; set; }
        /// <summary>
        /// Read from and written to the DayOfWeek element as a plain integer, with no range check.
        /// </summary>
        public int WeekDay { get; set; }
        public CalendarItem CalendarItem { get; set; }

        public BacTimeValue(BacTimeValue baseObject)
        {
            this.CalendarItem = baseObject.CalendarItem;
            this.FinishHour = baseObject.FinishHour;
            this.FinishMinute = baseObject.FinishMinute;
            this.FinishSecond = baseObject.FinishSecond;
            this.HasEndTime = baseObject.HasEndTime;
            this.Name = baseObject.Name;
            this.StartHour = baseObject.StartHour;
            this.StartMinute = baseObject.StartMinute;
            this.StartSecond = baseObject.StartSecond;
            this.Value = baseObject.Value;
            this.WeekDay = baseObject.WeekDay;
        }

        public BacTimeValue() { }

        /// <summary>
        /// Every child element read below must exist, since SelectSingleNode returns null for a
        /// missing one and reading its InnerText then throws. The integers parse with the current
        /// culture, but Value uses the invariant culture, so 21.5 reads as 21.5 on any machine.
        /// </summary>
        public BacTimeValue(XmlNode timeValueNode)
        {
            // Convert.ToBoolean accepts True or False in any letter case, which matches what
            // bool.ToString writes in ToXml.
            HasEndTime = Convert.ToBoolean(timeValueNode.SelectSingleNode("HasEndTime").InnerText);
            StartHour = Convert.ToInt32(timeValueNode.SelectSingleNode("StartHour").InnerText);
            StartMinute = Convert.ToInt32(timeValueNode.SelectSingleNode("StartMinute").InnerText);
            StartSecond = Convert.ToInt32(timeValueNode.SelectSingleNode("StartSecond").InnerText);
            // The XML names the end time EndHour, EndMinute and EndSecond, while the properties
            // use Finish.
            FinishHour = Convert.ToInt32(timeValueNode.SelectSingleNode("EndHour").InnerText);
            FinishMinute = Convert.ToInt32(timeValueNode.SelectSingleNode("EndMinute").InnerText);
            FinishSecond = Convert.ToInt32(timeValueNode.SelectSingleNode("EndSecond").InnerText);
            WeekDay = Convert.ToInt32(timeValueNode.SelectSingleNode("DayOfWeek").InnerText);
            Value = Convert.ToSingle(timeValueNode.SelectSingleNode("Value").InnerText, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a detached TimeValue element that the caller must append. Value is written with
        /// the invariant culture to match the parsing above, so 21.5 is never written as 21,5.
        /// </summary>
        internal XmlNode ToXml(XmlDocument xDoc)
        {
            XmlElement timeValue = xDoc.CreateElement("TimeValue");
            XmlElement element = xDoc.CreateElement("HasEndTime");
            element.InnerText = HasEndTime.ToString();
            timeValue.AppendChild(element);

            element = xDoc.CreateElement("StartHour");
            element.InnerText = StartHour.ToString();
            timeValue.AppendChild(element);

            element = xDoc.CreateElement("StartMinute");
            element.InnerText = StartMinute.ToString();
            timeValue.AppendChild(element);

            element = xDoc.CreateElement("StartSecond");
            element.InnerText = StartSecond.ToString();
            timeValue.AppendChild(element);

            element = xDoc.CreateElement("EndHour");
            element.InnerText = FinishHour.ToString();
            timeValue.AppendChild(element);

            element = xDoc.CreateElement("EndMinute");
            element.InnerText = FinishMinute.ToString();
            timeValue.AppendChild(element);

            element = xDoc.CreateElement("EndSecond");
            element.InnerText = FinishSecond.ToString();
            timeValue.AppendChild(element);

            element = xDoc.CreateElement("DayOfWeek");
            element.InnerText = WeekDay.ToString();
            timeValue.AppendChild(element);

            element = xDoc.CreateElement("Value");
            element.InnerText = Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            timeValue.AppendChild(element);

            return timeValue;
        }
    }
}
