/*
 * Keeps a week of BacTimeValue entries as one list per day. A schedule is built either as a deep
 * copy of another schedule or from an XML node with one child element per day name. In the XML
 * constructor, index 0 is Monday and index 6 is Sunday.
 */
using System.Collections.Generic;
using System.Xml;

namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// Representation of a Weekly Schedule
    /// </summary>
    public class BacWeeklySchedule
    {
        public List<List<BacTimeValue>> WeekTimeValues { get; set; }

        /// <summary>
        /// Each entry is cloned through the BacTimeValue copy constructor, so editing the copy
        /// leaves the original's entries untouched.
        /// </summary>
        public BacWeeklySchedule(BacWeeklySchedule baseObject)
        {
            WeekTimeValues = new List<List<BacTimeValue>>();
            foreach (List<BacTimeValue> sublist in baseObject.WeekTimeValues)
            {
                List<BacTimeValue> newSublist = new List<BacTimeValue>();
                foreach (BacTimeValue tValue in sublist)
                {
                    newSublist.Add(new BacTimeValue(tValue));
                }
                WeekTimeValues.Add(newSublist);
            }
        }

        /// <summary>
        /// Starts with no day lists, unlike the XML constructor, so indexing a day here throws
        /// until lists are added.
        /// </summary>
        public BacWeeklySchedule()
        {
            WeekTimeValues = new List<List<BacTimeValue>>();
        }

        public BacWeeklySchedule(XmlNode node)
        {
            WeekTimeValues = new List<List<BacTimeValue>>();
            // All seven lists are created first, so a day with no TimeValue children still gets an
            // empty list.
            for (int i = 0; i < 7; i++)
            {
                WeekTimeValues.Add(new List<BacTimeValue>());
            }

            // Each day element must be present, or SelectSingleNode returns null and this throws.
            // Only the first six entries per day are kept: a day with eight TimeValue nodes keeps
            // the first six.
            foreach (XmlNode timeValueNode in node.SelectSingleNode("Monday").SelectNodes("TimeValue"))
                if (WeekTimeValues[0].Count < 6)
                    WeekTimeValues[0].Add(new BacTimeValue(timeValueNode));

            foreach (XmlNode timeValueNode in node.SelectSingleNode("Tuesday").SelectNodes("TimeValue"))
                if (WeekTimeValues[1].Count < 6)
                    WeekTimeValues[1].Add(new BacTimeValue(timeValueNode));

            foreach (XmlNode timeValueNode in node.SelectSingleNode("Wednesday").SelectNodes("TimeValue"))
                if (WeekTimeValues[2].Count < 6)
                    WeekTimeValues[2].Add(new BacTimeValue(timeValueNode));

            foreach (XmlNode timeValueNode in node.SelectSingleNode("Thursday").SelectNodes("TimeValue"))
                if (WeekTimeValues[3].Count < 6)
                    WeekTimeValues[3].Add(new BacTimeValue(timeValueNode));

            foreach (XmlNode timeValueNode in node.SelectSingleNode("Friday").SelectNodes("TimeValue"))
                if (WeekTimeValues[4].Count < 6)
                    WeekTimeValues[4].Add(new BacTimeValue(timeValueNode));

            foreach (XmlNode timeValueNode in node.SelectSingleNode("Saturday").SelectNodes("TimeValue"))
                if (WeekTimeValues[5].Count < 6)
                    WeekTimeValues[5].Add(new BacTimeValue(timeValueNode));

            foreach (XmlNode timeValueNode in node.SelectSingleNode("Sunday").SelectNodes("TimeValue"))
                if (WeekTimeValues[6].Count < 6)
                    WeekTimeValues[6].Add(new BacTimeValue(timeValueNode));
        }
    }
}
