/*
 * Holds one meter found by a bus scan, including the baud rates it answered at, with the copy
 * helpers that the merging in ParseScannedMeter uses.
 */
using System;
using System.Collections.Generic;

namespace QuameTix.Protocols.MBUS
{
    public class MbusScannedMeter
    {
        public Int32 Address { get; set; }

        public String Man { get; set; }

        public string Identifier { get; set; }

        public Int32 Medium { get; set; }

        public Int32 Version { get; set; }

        public string Description { get; set; }

        public string Name { get; set; }

        public List<Int32> Baudrates { get; set; }

        public bool Enabled { get; set; }
        /********************************************************************************************/
        public MbusScannedMeter(MbusScannedMeter baseObject)
        {
            CopyFrom(baseObject);
        }
        public MbusScannedMeter() { }

        /// <summary>
        /// Copies all nine properties into a new meter. Baudrates is shared, not copied, so adding
        /// a rate through the copy also adds it to this meter.
        /// </summary>
        public MbusScannedMeter CopyTo()
        {
            MbusScannedMeter returnValue = new MbusScannedMeter
            {
                Version = this.Version,
                Name = this.Name,
                Medium = this.Medium,
                Man = this.Man,
                Identifier = this.Identifier,
                Enabled = this.Enabled,
                Description = this.Description,
                Baudrates = this.Baudrates,
                Address = this.Address
            };
            return returnValue;
        }

        /// <summary>
        /// Overwrites every property from baseObject and shares its Baudrates list, as CopyTo does.
        /// </summary>
        public void CopyFrom(MbusScannedMeter baseObject)
        {
            Address = baseObject.Address;
            Baudrates = baseObject.Baudrates;
            Description = baseObject.Description;
            Enabled = baseObject.Enabled;
            Identifier = baseObject.Identifier;
            Man = baseObject.Man;
            Medium = baseObject.Medium;
            Name = baseObject.Name;
            Version = baseObject.Version;
        }
    }
}
