/*
 * Models a notification class with its priorities, an acknowledgement setting and a list of
 * destinations, and keeps it in step with two formats. One format is an XML element, read by one
 * constructor and written by ToXml. The other is a binary block that UpdateFromXBL decodes into
 * the existing object. UpdateFromXBL reuses destination objects by position and hands each one its
 * slice of the bytes through ParseBACDestinationFromXBL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace QuameTix.Protocols.BAC
{
    public class NotificationClassObject
    {
        public int ConfigID { get; set; }
        public string Name { get; set; }
        public int ObjectId { get; set; }
        public BacnetType TypeIndex { get; set; }
        public int BacInstance { get; set; }
        public int[] Priority { get; set; }
        public int AckRequired { get; set; }
        public List<BacNetDestination> BacDestinationArray { get; set; }

        public NotificationClassObject() { }

        /// <summary>
        /// Copy constructor. The destinations are copied one by one, and Priority gets its own
        /// array, so UpdateFromXBL on either object changes only that object's priority set.
        /// </summary>
        public NotificationClassObject(NotificationClassObject baseObject)
        {
            this.AckRequired = baseObject.AckRequired;
            BacDestinationArray = new List<BacNetDestination>();
            foreach (BacNetDestination dest in baseObject.BacDestinationArray)
            {
                this.BacDestinationArray.Add(new BacNetDestination(dest));
            }
            this.BacInstance = baseObject.BacInstance;
            this.ConfigID = baseObject.ConfigID;
            this.Name = baseObject.Name;
            this.ObjectId = baseObject.ObjectId;
            this.Priority = baseObject.Priority == null ? null : (int[])baseObject.Priority.Clone();
            this.TypeIndex = baseObject.TypeIndex;
        }

        /// <summary>
        /// TypeIndex is fixed to NC and ObjectId is computed from it and the instance, so the
        /// ObjectID and TypeIndex elements that ToXml writes are not read back. A missing
        /// BACNetDestinations element gives an empty destination list.
        /// </summary>
        public NotificationClassObject(XmlNode ncNode)
        {
            ConfigID = Convert.ToInt32(ncNode.SelectSingleNode("Id").InnerText);
            Name = ncNode.SelectSingleNode("Name").InnerText;
            TypeIndex = BacnetType.NC;
            BacInstance = Convert.ToInt32(ncNode.SelectSingleNode("BACInstance").InnerText);
            ObjectId = JalvirixBACnet.GetObjectID(TypeIndex, BacInstance);
            Priority = JalvirixBACnet.ParsePriorityFromString(ncNode.SelectSingleNode("Priority").InnerText);
            AckRequired = JalvirixBACnet.ParseAckRequiredFromString(ncNode.SelectSingleNode("AckRequired").InnerText);
            ParseBACDestination(ncNode.SelectSingleNode("BACNetDestinations"));
        }

        private void ParseBACDestination(XmlNode auxNode)
        {
            BacDestinationArray = new List<BacNetDestination>();
            if (auxNode == null)
                return;

            foreach (XmlNode destNode in auxNode.SelectNodes("BACnetDestinationObject"))
                BacDestinationArray.Add(new BacNetDestination(destNode));
        }

        /// <summary>
        /// Decodes a block laid out as three priority bytes, one acknowledgement byte, one
        /// destination count byte, then 31 bytes per destination. Priority must already hold at
        /// least three entries, because the bytes are written into the existing array.
        /// </summary>
        internal void UpdateFromXBL(byte[] rawContent)
        {
            byte[] prio = new byte[3];
            Buffer.BlockCopy(rawContent, 0, prio, 0, 3);
            // The priority bytes are stored in reverse order, so rawContent bytes 2, 1 and 0
            // become Priority[0], [1] and [2].
            Array.Reverse(prio);
            this.Priority[0] = prio[0];
            this.Priority[1] = prio[1];
            this.Priority[2] = prio[2];

            byte[] ackreq = new byte[1];
            Buffer.BlockCopy(rawContent, 3, ackreq, 0, 1);
            this.AckRequired = ackreq[0];

            // The old destinations are copied out before clearing, so the one at each index can be
            // updated in place rather than replaced. Old entries past the new count are dropped.
            var oldBACnetDestinations = BacDestinationArray.ToList();
            BacDestinationArray.Clear();
            uint numDestinations;
            byte[] nrObj = new byte[1];
            Buffer.BlockCopy(rawContent, 4, nrObj, 0, 1);
            numDestinations = nrObj[0];
            for (int i = 0; i < numDestinations; i++)
            {
                // Destination i starts at 5 + 31 * i: the first at byte 5, the second at 36, the
                // third at 67.
                int offset = i * 31 + 5;//Offset (31 bytes per destination object) + Index in binaray array
                BacNetDestination dest = this.ParseBACDestinationFromXBL(offset, rawContent, i, oldBACnetDestinations);
                // A destination with no name is named after its position in the rebuilt list, so
                // the third one becomes BACDestination_2.
                if(dest.Name == null)
                    dest.Name = "BACDestination_" + BacDestinationArray.Count.ToString();
                this.BacDestinationArray.Add(dest);
            }
        }

        /// <summary>
        /// Returns the old destination at destIndex if one exists, otherwise a new one, after it
        /// reads its fields from rawContent at offset.
        /// </summary>
        private BacNetDestination ParseBACDestinationFromXBL(int offset, byte[] rawContent, int destIndex, List<BacNetDestination> oldBACnetDestinations)
        {
            BacNetDestination dest;
            if (oldBACnetDestinations.Count > destIndex)
                dest = oldBACnetDestinations[destIndex];
            else
                dest = new BacNetDestination();

            dest.UpdateFromXBL(offset, rawContent);
            return dest;
        }


        /// <summary>
        /// Uses the element names the XML constructor reads, and writes the destinations under
        /// BACNetDestinations in list order.
        /// </summary>
        internal XmlNode ToXml(XmlDocument xDoc)
        {
            XmlElement ncItem = xDoc.CreateElement("NotificationClassObject");

            XmlElement element = xDoc.CreateElement("Id");
            element.InnerText = ConfigID.ToString();
            ncItem.AppendChild(element);
            element = xDoc.CreateElement("Name");
            element.InnerText = Name;
            ncItem.AppendChild(element);
            element = xDoc.CreateElement("ObjectID");
            element.InnerText = ObjectId.ToString();
            ncItem.AppendChild(element);
            element = xDoc.CreateElement("TypeIndex");
            element.InnerText = ((int)TypeIndex).ToString();
            ncItem.AppendChild(element);
            element = xDoc.CreateElement("BACInstance");
            element.InnerText = BacInstance.ToString();
            ncItem.AppendChild(element);
            element = xDoc.CreateElement("Priority");
            element.InnerText = GetPriorityString();
            ncItem.AppendChild(element);
            element = xDoc.CreateElement("AckRequired");
            element.InnerText = AckRequired.ToString();
            ncItem.AppendChild(element);

            element = xDoc.CreateElement("BACNetDestinations");
            for (int i = 0; i < BacDestinationArray.Count; i++)
            {
                element.AppendChild(BacDestinationArray[i].ToXml(xDoc));
            }
            ncItem.AppendChild(element);

            return ncItem;
        }

        /// <summary>
        /// Joins only the first three priorities with semicolons, so 3, 5 and 7 give 3;5;7.
        /// </summary>
        private string GetPriorityString()
        {
            return Priority[0].ToString() + ";" + Priority[1].ToString() + ";" + Priority[2].ToString();
        }
    }
}
