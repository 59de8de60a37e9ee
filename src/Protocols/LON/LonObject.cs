using System.Collections.Generic;

namespace QuameTix.Protocols.LON
{
    /// <summary>
    /// One network variable of a LON device, or (virtual, snvtNumber -1) the communication error
    /// signal of the device.
    /// </summary>
    public class LonObject
    {
        public short configID;
        public short externalID;
        public short conversionID;
        /// <summary>
        /// Index of the device in the project's device list, -1 for none.
        /// </summary>
        public int deviceIndex;
        public string nvName;
        /// <summary>
        /// Index of the network variable in its device.
        /// </summary>
        public int nvIndex;
        /// <summary>
        /// Standard network variable type number, -1 for the virtual signal.
        /// </summary>
        public int snvtNumber;
        public LonReadWrite rwMode;
        public bool isVirtual;
        public bool isFixed;
        public List<ConversionId> filterIDs;
        public List<ConversionId> operationIDs;

        public LonObject()
        {
            nvName = "";
            deviceIndex = -1;
            nvIndex = -1;
            snvtNumber = -1;
            conversionID = 255;
            filterIDs = new List<ConversionId>();
            operationIDs = new List<ConversionId>();
        }

        public LonObject(LonObject baseObject)
        {
            configID = baseObject.configID;
            externalID = baseObject.externalID;
            conversionID = baseObject.conversionID;
            deviceIndex = baseObject.deviceIndex;
            nvName = baseObject.nvName;
            nvIndex = baseObject.nvIndex;
            snvtNumber = baseObject.snvtNumber;
            rwMode = baseObject.rwMode;
            isVirtual = baseObject.isVirtual;
            isFixed = baseObject.isFixed;
            filterIDs = new List<ConversionId>(baseObject.filterIDs);
            operationIDs = new List<ConversionId>(baseObject.operationIDs);
        }
    }
}
