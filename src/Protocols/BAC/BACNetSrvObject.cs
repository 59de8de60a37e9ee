/*
 * Holds the configuration of one BACnet server object: its type, naming, units, instance and
 * identifier numbers, change-of-value and relinquish values, lookup and map indexes, conversion
 * and filter lists and notification-class settings. An instance is either built empty, which only
 * allocates the units, or copied from another instance property by property.
 */
using System.Collections.Generic;
using QuameTix.Protocols.BAC;

namespace QuameTix.Protocols.BAC
{
    public class BACNetSrvObject
    {
        public BacnetType TypeIndex { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Prefix { get; set; }

        public bool Active { get; set; }

        public BACUnits BacUnits { get; set; }

        public int BacInstance { get; set; }
        public int ObjectID { get; set; }
        public bool Polarity { get; set; }
        public float Cov { get; set; }
        public float RelinquishDefault { get; set; }
        public int LutIndex { get; set; }
        public int StatesCount { get; set; }

        public int MapIndex { get; set; }
        public int ExternalID { get; set; }
        public short ConfigID { get; set; }

        public List<ConversionId> OperationIDs { get; set; }
        public List<ConversionId> FilterIDs { get; set; }
        public short ConversionID { get; set; }
        public bool UseLinkTables { get; set; }
        public NotificationClassConfig NcConfig { get; set; }
        public bool IsVirtual { get; set; }
        public bool IsFixed { get; set; }
        public bool IsGeneral { get; set; }

        /// <summary>
        /// Copies every property from baseObject. OperationIDs, FilterIDs and BacUnits are assigned
        /// by reference, so the copy and the source share those instances: adding a filter ID, or
        /// changing the units index, through one shows in the other. A null baseObject throws.
        /// </summary>
        public BACNetSrvObject(BACNetSrvObject baseObject)
        {
            Active = baseObject.Active;
            BacInstance = baseObject.BacInstance;
            ConfigID = baseObject.ConfigID;
            ConversionID = baseObject.ConversionID;
            Cov = baseObject.Cov;
            Description = baseObject.Description;
            ExternalID = baseObject.ExternalID;
            FilterIDs = baseObject.FilterIDs;
            IsFixed = baseObject.IsFixed;
            IsGeneral = baseObject.IsGeneral;
            IsVirtual = baseObject.IsVirtual;
            LutIndex = baseObject.LutIndex;
            MapIndex = baseObject.MapIndex;
            Name = baseObject.Name;
            StatesCount = baseObject.StatesCount;
            ObjectID = baseObject.ObjectID;
            OperationIDs = baseObject.OperationIDs;
            Polarity = baseObject.Polarity;
            Prefix = baseObject.Prefix;
            RelinquishDefault = baseObject.RelinquishDefault;
            TypeIndex = baseObject.TypeIndex;
            BacUnits = baseObject.BacUnits;
            UseLinkTables = baseObject.UseLinkTables;
            NcConfig = baseObject.NcConfig;
        }

        /// <summary>
        /// Only BacUnits is allocated here. OperationIDs, FilterIDs, NcConfig and the strings stay
        /// null until a caller assigns them.
        /// </summary>
        public BACNetSrvObject()
        {
            BacUnits = new BACUnits();
        }
    }
}
