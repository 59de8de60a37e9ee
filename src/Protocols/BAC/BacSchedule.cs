/*
 * Holds a BACnet schedule object and moves it to and from a BACnetSchedulerObject XML element. The
 * XML constructor reads named child elements, builds the weekly schedule from WeeklyScheduler,
 * parses each Exception into a BacExceptionEvent and collects the listed object IDs. ToXml writes
 * the same element names back, taking the weekly part from CreateWeeklyScheduleNode and each
 * exception from BacExceptionEvent.ToXml. Dates pass through JalvirixBACnet.GetDateEntryFromString
 * on read and ToDefString on write, and the default value uses the invariant culture both ways, so
 * the text does not depend on the machine's locale. The copy constructor rebuilds the lists and
 * the weekly schedule instead of sharing them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;

namespace QuameTix.Protocols.BAC
{
    public class BacSchedule
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public int ObjectID { get; set; }

        public BacnetType TypeIndex { get; set; }

        public int BacInstance { get; set; }

        public int ValueType { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// Neither read nor written by the XML members, so a schedule loaded from XML has false
        /// here.
        /// </summary>
        public bool SchedulerDefaultNull { get; set; }

        public float ScheduleDefault { get; set; }

        public BacnetDateEntry EffectiveFrom { get; set; }

        public BacnetDateEntry EffectiveTo { get; set; }

        public List<BacExceptionEvent> ExceptionEventList { get; set; }

        public List<int> ObjIds { get; set; }

        public BacWeeklySchedule WeekSchedule { get; set; }

        /// <summary>
        /// Exceptions are copied through their own copy constructor, ObjIds into a new list, and
        /// the weekly schedule through the BacWeeklySchedule copy constructor, so list changes on
        /// the copy do not reach the source. The effective dates are assigned as they are.
        /// ExceptionEventList and ObjIds on baseObject must be non-null.
        /// </summary>
        public BacSchedule(BacSchedule baseObject)
        {
            BacInstance = baseObject.BacInstance;
            Description = baseObject.Description;
            EffectiveFrom = baseObject.EffectiveFrom;
            EffectiveTo = baseObject.EffectiveTo;
            ExceptionEventList = new List<BacExceptionEvent>();
            foreach (BacExceptionEvent exception in baseObject.ExceptionEventList)
            {
                ExceptionEventList.Add(new BacExceptionEvent(exception));
            }
            Name = baseObject.Name;
            ObjectID = baseObject.ObjectID;
            ObjIds = new List<int>();
            foreach (int id in baseObject.ObjIds)
            {
                ObjIds.Add(id);
            }
            Priority = baseObject.Priority;
            ScheduleDefault = baseObject.ScheduleDefault;
            SchedulerDefaultNull = baseObject.SchedulerDefaultNull;
            TypeIndex = baseObject.TypeIndex;
            ValueType = baseObject.ValueType;
            WeekSchedule = new BacWeeklySchedule(baseObject.WeekSchedule);
        }


        public BacSchedule()
        {
          InitializeArrays();
        }

        /// <summary>
        /// Each child element read here must exist, because SelectSingleNode returns null for a
        /// missing one and .InnerText then throws. The numbers must parse as integers, except
        /// DefaultValue, which must parse as an invariant-culture float.
        /// </summary>
        public BacSchedule(XmlNode schNode)
        {
            InitializeArrays();
            WeekSchedule.WeekTimeValues = new List<List<BacTimeValue>>();
            for (int i = 0; i < 7; i++)
            {
                WeekSchedule.WeekTimeValues.Add(new List<BacTimeValue>());
            }
            ExceptionEventList = new List<BacExceptionEvent>();
            ObjIds = new List<int>();
            Name = schNode.SelectSingleNode("Name").InnerText;
            BacInstance = Convert.ToInt32(schNode.SelectSingleNode("BACInstance").InnerText);
            // TypeIndex is fixed to SCH and ObjectID is derived from it and the instance, so the
            // ObjectID and TypeIndex elements that ToXml writes are not read back.
            TypeIndex = BacnetType.SCH;
            ObjectID = JalvirixBACnet.GetObjectID(TypeIndex, BacInstance);
            ValueType = Convert.ToInt32(schNode.SelectSingleNode("ObjectType").InnerText);
            Priority = Convert.ToInt32(schNode.SelectSingleNode("Priority").InnerText);
            ScheduleDefault = Convert.ToSingle(schNode.SelectSingleNode("DefaultValue").InnerText,CultureInfo.InvariantCulture);
            EffectiveFrom = JalvirixBACnet.GetDateEntryFromString(schNode.SelectSingleNode("EffectiveDateFrom").InnerText);
            EffectiveTo = JalvirixBACnet.GetDateEntryFromString(schNode.SelectSingleNode("EffectiveDateTo").InnerText);

            var weekSchNode = schNode.SelectSingleNode("WeeklyScheduler");
            // Replaces both the instance made by InitializeArrays and the seven empty day lists
            // above with a schedule built from the WeeklyScheduler element.
            WeekSchedule = new BacWeeklySchedule(weekSchNode);

            // The Exceptions element must exist. If it has no Exception children, the list stays
            // empty.
            var exceptionsNodes = schNode.SelectSingleNode("Exceptions").SelectNodes("Exception");
            foreach (XmlNode exceptNode in exceptionsNodes)
            {
                // Starts from the default constructor, so the dates are non-null before the parsed
                // ones overwrite them.
                var except = new BacExceptionEvent();
                except.TimeValues = new List<BacTimeValue>();
                except.Name = exceptNode.SelectSingleNode("Name").InnerText;
                except.Index = Convert.ToInt32(exceptNode.SelectSingleNode("Id").InnerText); ;
                except.Type = (ExceptionType)Convert.ToInt32(exceptNode.SelectSingleNode("Type").InnerText);
                except.SingleDate = JalvirixBACnet.GetDateEntryFromString(exceptNode.SelectSingleNode("Date").InnerText);
                except.DateFrom = JalvirixBACnet.GetDateEntryFromString(exceptNode.SelectSingleNode("DateFrom").InnerText);
                except.DateTo = JalvirixBACnet.GetDateEntryFromString(exceptNode.SelectSingleNode("DateTo").InnerText);
                except.WeekDay = Convert.ToInt32(exceptNode.SelectSingleNode("WeekDay").InnerText);
                except.WeekMonth = Convert.ToInt32(exceptNode.SelectSingleNode("WeekMonth").InnerText);
                except.Month = Convert.ToInt32(exceptNode.SelectSingleNode("Month").InnerText);
                except.CalendarId = Convert.ToInt32(exceptNode.SelectSingleNode("CalendarID").InnerText);
                except.ExceptionPriority = Convert.ToInt32(exceptNode.SelectSingleNode("Priority").InnerText);
                var timeValuesNodes = exceptNode.SelectSingleNode("TimeValues").SelectNodes("TimeValue");
                foreach (XmlNode timeValNode in timeValuesNodes)
                {
                    // Keeps at most six time values per exception and drops the rest without an
                    // error: eight TimeValue elements give a list of the first six in document
                    // order.
                    if (except.TimeValues.Count < 6)
                    {
                        except.TimeValues.Add(new BacTimeValue(timeValNode));
                    }
                }
                ExceptionEventList.Add(except);
            }

            // Each Id child of ObjIds must hold an integer. ToXml writes these through
            // JalvirixBACnet.CreateObjectIdsNode, whose output must be Id elements for the list to
            // survive a save and load.
            var objIdNodes = schNode.SelectSingleNode("ObjIds").SelectNodes("Id");
            foreach (XmlNode objId in objIdNodes)
            {
                ObjIds.Add(Convert.ToInt32(objId.InnerText));
            }
        }

        /// <summary>
        /// Gives a schedule built without XML non-null dates, events, week schedule and object
        /// ID list.
        /// </summary>
        private void InitializeArrays()
        {
            WeekSchedule = new BacWeeklySchedule();
            EffectiveFrom = new BacnetDateEntry();
            EffectiveTo = new BacnetDateEntry();
            ExceptionEventList = new List<BacExceptionEvent>();
            ObjIds = new List<int>();
        }
        /// <summary>
        /// Builds the element with its children in a fixed order. Name must not be null, and the
        /// weekly schedule must hold seven day lists for CreateWeeklyScheduleNode.
        /// </summary>
        internal XmlNode ToXml(XmlDocument xDoc)
        {
            var schNode = xDoc.CreateElement("BACnetSchedulerObject");

            var name = xDoc.CreateElement("Name");
            name.InnerText = Name.ToString();
            schNode.AppendChild(name);

            var objectIdNode = xDoc.CreateElement("ObjectID");
            objectIdNode.InnerText = ObjectID.ToString();
            schNode.AppendChild(objectIdNode);

            var typeIndex = xDoc.CreateElement("TypeIndex");
            typeIndex.InnerText = ((int)TypeIndex).ToString();
            schNode.AppendChild(typeIndex);

            var instanceNode = xDoc.CreateElement("BACInstance");
            instanceNode.InnerText = BacInstance.ToString();
            schNode.AppendChild(instanceNode);

            var valueType = xDoc.CreateElement("ObjectType");
            valueType.InnerText = ValueType.ToString();
            schNode.AppendChild(valueType);

            var priorityNode = xDoc.CreateElement("Priority");
            priorityNode.InnerText = Priority.ToString();
            schNode.AppendChild(priorityNode);

            var defaultValueNode = xDoc.CreateElement("DefaultValue");
            // The invariant culture keeps a decimal point to match the parse in the XML
            // constructor, so 21.5 is written as 21.5 under any locale.
            defaultValueNode.InnerText = ScheduleDefault.ToString(CultureInfo.InvariantCulture);
            schNode.AppendChild(defaultValueNode);

            var effectiveFromNode = xDoc.CreateElement("EffectiveDateFrom");
            effectiveFromNode.InnerText = EffectiveFrom.ToDefString();
            schNode.AppendChild(effectiveFromNode);
          
            var effectiveToNode = xDoc.CreateElement("EffectiveDateTo");
            effectiveToNode.InnerText = EffectiveTo.ToDefString();
            schNode.AppendChild(effectiveToNode);

            var schWeeklyNode = CreateWeeklyScheduleNode(xDoc);
            schNode.AppendChild(schWeeklyNode);

            var exceptionsNode = xDoc.CreateElement("Exceptions");
            foreach (var except in ExceptionEventList)
            {
                exceptionsNode.AppendChild(except.ToXml(xDoc));
            }
            schNode.AppendChild(exceptionsNode);

            var objidsNode = xDoc.CreateElement("ObjIds");
            foreach (var objId in ObjIds)
            {
                objidsNode.AppendChild(JalvirixBACnet.CreateObjectIdsNode(objId, xDoc));
            }
            schNode.AppendChild(objidsNode);

            return schNode;
        }

        /// <summary>
        /// Writes one element per weekday, mapping WeekTimeValues index 0 to Monday through index 6
        /// to Sunday. Fewer than seven lists makes an index throw. Each day keeps its time values
        /// in list order.
        /// </summary>
        private XmlElement CreateWeeklyScheduleNode(XmlDocument xDoc)
        {
            var weeklyNode = xDoc.CreateElement("WeeklyScheduler");

            var mondayNode = xDoc.CreateElement("Monday");
            foreach (var tv in WeekSchedule.WeekTimeValues[0])
            {
                mondayNode.AppendChild(tv.ToXml(xDoc));
            }

            weeklyNode.AppendChild(mondayNode);
            var tuesdayNode = xDoc.CreateElement("Tuesday");
            foreach (var tv in WeekSchedule.WeekTimeValues[1])
            {
                tuesdayNode.AppendChild(tv.ToXml(xDoc));
            }

            weeklyNode.AppendChild(tuesdayNode);
            var weddnesdayNode = xDoc.CreateElement("Wednesday");
            foreach (var tv in WeekSchedule.WeekTimeValues[2])
            {
                weddnesdayNode.AppendChild(tv.ToXml(xDoc));
            }

            weeklyNode.AppendChild(weddnesdayNode);
            var thursdayNode = xDoc.CreateElement("Thursday");
            foreach (var tv in WeekSchedule.WeekTimeValues[3])
            {
                thursdayNode.AppendChild(tv.ToXml(xDoc));
            }

            weeklyNode.AppendChild(thursdayNode);
            var fridayNode = xDoc.CreateElement("Friday");
            foreach (var tv in WeekSchedule.WeekTimeValues[4])
            {
                fridayNode.AppendChild(tv.ToXml(xDoc));
            }

            weeklyNode.AppendChild(fridayNode);
            var saturdayNode = xDoc.CreateElement("Saturday");
            foreach (var tv in WeekSchedule.WeekTimeValues[5])
            {
                saturdayNode.AppendChild(tv.ToXml(xDoc));
            }

            weeklyNode.AppendChild(saturdayNode);
            var sundayNode = xDoc.CreateElement("Sunday");
            foreach (var tv in WeekSchedule.WeekTimeValues[6])
            {
                sundayNode.AppendChild(tv.ToXml(xDoc));
            }

            weeklyNode.AppendChild(sundayNode);

            return weeklyNode;
        }
    }
}
