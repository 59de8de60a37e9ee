/*
 * Holds a calendar object made of a name, a BACnet instance and a list of calendar entries, and
 * moves it between XML and memory. The XmlNode constructor reads a node and builds one
 * CalendarEntry per child entry. ToXml writes the entries back under a BACnetCalendarObject
 * element. The copy constructor builds an independent entry list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace QuameTix.Protocols.BAC
{
    public class BACCalendar
    {
        #region Properties
        public string Name { get; set; }
        public int ObjectID { get; set; }
        public BacnetType TypeIndex { get; set; }
        public int BacInstance { get; set; }

        public List<CalendarEntry> CalEntries { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Deep-copies the entry list by building a new CalendarEntry from each source entry, so
        /// editing the copy's entries leaves the source alone; baseObj.CalEntries must not be null.
        /// </summary>
        public BACCalendar(BACCalendar baseObj)
        {
            BacInstance = baseObj.BacInstance;
            CalEntries = new List<CalendarEntry>();

            foreach(CalendarEntry tempCalEntry in baseObj.CalEntries)
            {
                this.CalEntries.Add(new CalendarEntry(tempCalEntry));
            }

            this.Name = baseObj.Name;
            this.ObjectID = baseObj.ObjectID;
            TypeIndex = baseObj.TypeIndex;
        }
        /// <summary>
        /// Leaves CalEntries and Name null, so set them before copying this object or calling
        /// ToXml.
        /// </summary>
        public BACCalendar()
        {

        }
        public BACCalendar(XmlNode calNode)
        {
            Name = calNode.SelectSingleNode("Name").InnerText;
            BacInstance = Convert.ToInt32(calNode.SelectSingleNode("BACInstance").InnerText);
            // The type is fixed to CAL and ObjectID is derived from it and the instance, so the
            // ObjectID and TypeIndex values written by ToXml are never read back here.
            TypeIndex = BacnetType.CAL;
            ObjectID = JalvirixBACnet.GetObjectID(TypeIndex, BacInstance);
            CalEntries = new List<CalendarEntry>();

            // A missing CalendarEntries element makes SelectSingleNode return null and the
            // constructor throw; an element with no CalendarEntry children gives an empty list.
            var calEntryList = calNode.SelectSingleNode("CalendarEntries").SelectNodes("CalendarEntry");

            foreach (XmlNode calEntry in calEntryList)
            {
                CalendarEntry calEntryIndex = new CalendarEntry(calEntry);
                
                CalEntries.Add(calEntryIndex);
            }
        }
        #endregion

        #region Other functions
        internal XmlNode ToXml(XmlDocument xDoc)
        {
            XmlElement calNode = xDoc.CreateElement("BACnetCalendarObject");

            XmlElement element = xDoc.CreateElement("Name");
            element.InnerText = Name.ToString();
            calNode.AppendChild(element);

            element = xDoc.CreateElement("ObjectID");
            element.InnerText = ObjectID.ToString();
            calNode.AppendChild(element);

            element = xDoc.CreateElement("TypeIndex");
            // The enum is written as its integer value, not its name.
            element.InnerText = ((int)TypeIndex).ToString();
            calNode.AppendChild(element);

            element = xDoc.CreateElement("BACInstance");
            element.InnerText = BacInstance.ToString();
            calNode.AppendChild(element);

            element = xDoc.CreateElement("CalendarEntries");
            foreach (var child in CalEntries)
            {
                element.AppendChild(child.ToXml(xDoc));
            }
            calNode.AppendChild(element);

            return calNode;
        }
        #endregion
    }
}
