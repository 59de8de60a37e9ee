/*
 * Holds the settings of one unit: index, indoor flag, enabled flag, refrigerant and unit IDs,
 * description, power monitor value, master link, manual flag and a list of extra parameters.
 * Copies made through the copy constructor or CopyTo copy each field, but the extraParameters list
 * is shared by reference, so adding or removing a parameter on the copy also changes the source.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuameTix.Protocols.FJ
{
    public class FjAirUnit
    {
        public int idx;
        public bool isIndoor;
        public bool enabled;

        public int refrigID;
        public int unitID;
        public string description;

        //Power monitoring
        public int POWER_MONITOR;

        public bool isMaster;
        public int masterID;

        public bool isManual;
        

        /// <summary>
        /// Only the parameterless constructor creates this list; both copy paths reuse the source
        /// object's list instead of building a new one.
        /// </summary>
        public List<FJAirUnitParam> extraParameters;

        /// <summary>
        /// masterID is copied here and in CopyTo, so a copy keeps its link to the master unit.
        /// </summary>
        private void CopyFrom(FjAirUnit baseObject)
        {
            idx = baseObject.idx;
            isIndoor = baseObject.isIndoor;
            enabled = baseObject.enabled;
            refrigID = baseObject.refrigID;
            unitID = baseObject.unitID;
            description = baseObject.description;

            POWER_MONITOR = baseObject.POWER_MONITOR;

            isMaster = baseObject.isMaster;
            masterID = baseObject.masterID;
            isManual = baseObject.isManual;
            extraParameters = baseObject.extraParameters;
        }

        /// <summary>
        /// The parameterless constructor first creates an empty list, and the initializer then
        /// replaces it with this unit's own list reference, so the two units share extraParameters.
        /// </summary>
        public FjAirUnit CopyTo()
        {
            return new FjAirUnit()
            {
                idx = idx,
                isIndoor = isIndoor,
                enabled = enabled,
                refrigID = refrigID,
                unitID = unitID,
                description = description,
                POWER_MONITOR = POWER_MONITOR,
                isMaster = isMaster,
                masterID = masterID,
                isManual = isManual,
                extraParameters = extraParameters,
            };
        }

        /// <summary>
        /// No list is created here, so extraParameters is whatever the base object holds, including
        /// null.
        /// </summary>
        public FjAirUnit(FjAirUnit baseObject)
        {
            CopyFrom(baseObject);
        }

        public FjAirUnit()
        {
            extraParameters = new List<FJAirUnitParam>();
        }

    }
}
