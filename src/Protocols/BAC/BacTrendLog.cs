/*
 * Holds a trend log object's settings: name, type and instance, a derived object identifier, mode,
 * enabled and always-valid flags, start and stop times, interval, COV increment, stop-when-full
 * flag and a list of object IDs. It moves to and from a TrendLogObject XML element: the
 * constructor reads named children and ToXml writes the same names. A log that is saved and loaded
 * keeps its values, apart from ObjectId, which is rebuilt from type and instance on every load.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace QuameTix.Protocols.BAC
{
    public class BacTrendLog
    {
        /// <summary>
        /// A public field rather than a property. It is null after the default constructor, but
        /// ToXml and the copy constructor need it non-null.
        /// </summary>
        public List<int> ObjectIdList;
        public string Name { get; set; }

        public int ObjectId { get; set; }

        public BacnetType TypeIndex { get; set; }

        public int BacInstance { get; set; }

        public int TrendMode { get; set; }

        public bool Enabled { get; set; }

        public bool AlwaysValid { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime StopTime { get; set; }

        public int Interval { get; set; }

        public float CovIncrement { get; set; }

        public bool StopWhenFull { get; set; }

        /// <summary>
        /// ObjectIdList is rebuilt as a new list of the same ints, so later changes to either list
        /// stay separate. baseObject.ObjectIdList must not be null.
        /// </summary>
        public BacTrendLog(BacTrendLog baseObject)
        {
            BacInstance = baseObject.BacInstance;
            CovIncrement = baseObject.CovIncrement;
            Enabled = baseObject.Enabled;
            Interval = baseObject.Interval;
            Name = baseObject.Name;
            ObjectId = baseObject.ObjectId;
            ObjectIdList = new List<int>();
            foreach (int id in baseObject.ObjectIdList)
            {
                ObjectIdList.Add(id);
            }
            StartTime = baseObject.StartTime;
            StopWhenFull = baseObject.StopWhenFull;
            StopTime = baseObject.StopTime;
            TrendMode = baseObject.TrendMode;
            TypeIndex = baseObject.TypeIndex;
            AlwaysValid = baseObject.AlwaysValid;
        }
        /// <summary>
        /// Leaves Name and ObjectIdList null and both times at DateTime.MinValue. Name and
        /// ObjectIdList must be set before ToXml.
        /// </summary>
        public BacTrendLog()
        {

        }
        public BacTrendLog(XmlNode tlNode)
        {
            Name = tlNode.SelectSingleNode("Name").InnerText;
            TypeIndex = (BacnetType)Convert.ToInt32(tlNode.SelectSingleNode("TypeIndex").InnerText);
            BacInstance = Convert.ToInt32(tlNode.SelectSingleNode("BACInstance").InnerText);
            // Builds the identifier by writing the type in binary, appending 22 zeros to shift it
            // left 22 bits, then adding the instance. Type 3 gives 11 followed by 22 zeros, which
            // is 12582912, and instance 7 makes 12582919. The instance is not masked, so only
            // values below 4194304 leave the type bits unchanged. A type of 512 to 1023 gives a
            // 32-digit string that parses as a negative number, and 1024 or more gives 33 digits,
            // which overflows.
            var temp = Convert.ToString((int)TypeIndex, 2);
            temp += "0000000000000000000000";
            ObjectId = Convert.ToInt32(temp, 2) + BacInstance;
            // ToXml writes booleans with bool.ToString as True or False, and Convert.ToBoolean
            // reads them back without regard to case.
            Enabled = Convert.ToBoolean(tlNode.SelectSingleNode("Enabled").InnerText);
            AlwaysValid = Convert.ToBoolean(tlNode.SelectSingleNode("ValidAlways").InnerText);
            Interval = Convert.ToInt32(tlNode.SelectSingleNode("Interval").InnerText);
            CovIncrement = Convert.ToSingle(tlNode.SelectSingleNode("COVIncrement").InnerText, CultureInfo.InvariantCulture);
            TrendMode = Convert.ToInt32(tlNode.SelectSingleNode("Mode").InnerText);
            StopWhenFull = Convert.ToBoolean(tlNode.SelectSingleNode("StopFull").InnerText);
            // Start and stop times must match dd/MM/yyyy HH:mm:ss exactly, as ToXml writes them.
            // Seconds are the finest unit kept, so milliseconds are lost on a save and load.
            StartTime = DateTime.ParseExact(tlNode.SelectSingleNode("StartDateTime").InnerText, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            StopTime = DateTime.ParseExact(tlNode.SelectSingleNode("StopDateTime").InnerText, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

            ObjectIdList = new List<int>();
            var idNodes = tlNode.SelectSingleNode("ObjIds").SelectNodes("Id");
            foreach (XmlNode idNode in idNodes)
            {
                ObjectIdList.Add(Convert.ToInt32(idNode.InnerText));
            }
        }
        internal XmlNode ToXml(XmlDocument xDoc)
        {
            var tlNode = xDoc.CreateElement("TrendLogObject");

            var name = xDoc.CreateElement("Name");
            name.InnerText = Name.ToString();
            tlNode.AppendChild(name);

            var typeIndex = xDoc.CreateElement("TypeIndex");
            typeIndex.InnerText = ((int)TypeIndex).ToString();
            tlNode.AppendChild(typeIndex);

            var instanceNode = xDoc.CreateElement("BACInstance");
            instanceNode.InnerText = BacInstance.ToString();
            tlNode.AppendChild(instanceNode);

            var enableNode = xDoc.CreateElement("Enabled");
            enableNode.InnerText = Enabled.ToString();
            tlNode.AppendChild(enableNode);

            var validAlwaysNode = xDoc.CreateElement("ValidAlways");
            validAlwaysNode.InnerText = AlwaysValid.ToString();
            tlNode.AppendChild(validAlwaysNode);

            var intervalNode = xDoc.CreateElement("Interval");
            intervalNode.InnerText = Interval.ToString();
            tlNode.AppendChild(intervalNode);

            var covInerementNode = xDoc.CreateElement("COVIncrement");
            covInerementNode.InnerText = CovIncrement.ToString(CultureInfo.InvariantCulture);
            tlNode.AppendChild(covInerementNode);

            var modeNode = xDoc.CreateElement("Mode");
            modeNode.InnerText = TrendMode.ToString();
            tlNode.AppendChild(modeNode);

            var startTimenode = xDoc.CreateElement("StartDateTime");
            startTimenode.InnerText = StartTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            tlNode.AppendChild(startTimenode);

            var stopTimeNode = xDoc.CreateElement("StopDateTime");
            stopTimeNode.InnerText = StopTime.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            tlNode.AppendChild(stopTimeNode);

            var stopFullNode = xDoc.CreateElement("StopFull");
            stopFullNode.InnerText = StopWhenFull.ToString();
            tlNode.AppendChild(stopFullNode);

            var objidsNode = xDoc.CreateElement("ObjIds");
            foreach (var objId in ObjectIdList)
            {
                objidsNode.AppendChild(JalvirixBACnet.CreateObjectIdsNode(objId, xDoc));
            }
            tlNode.AppendChild(objidsNode);

            return tlNode;
        }
    }
}
