/*
 * Builds the KNX and DALI signal objects for one DALI input instance and maps signal spec indexes
 * to KNX datapoint-type labels. CreateInstanceSignals keeps the KNX list (mInternal._knxObjects)
 * and the DALI list (mExternal._dlObjects) in step. It opens a gap in both at the same ConfigID
 * position and fills it. It then re-sorts both lists by ConfigID and refreshes their cached
 * counts. CreateDALIKNXObject builds one KNX object, taking its DPT text from GetDPTString and its
 * description and allowed values from the port's FailSignalMode.
 */
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.KNX.Internal;
using System.Linq;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.DALI;

namespace QuameTix.Projects
{
    public partial class ProjectKnxDali : Project
    {
        #region Inputs

        #region DALI
        /// <summary>
        /// Order matters here: the insertion point and the signal count are worked out first.
        /// Existing objects in both protocols are then shifted by that count, starting from the
        /// same position, so that KNX and DALI objects at the same ConfigID still belong together.
        /// Only after that are the new signals created at calculatedIdx.
        /// </summary>
        private void CreateInstanceSignals(int portIndex, int inputDeviceIndex, QuameTix.Protocols.DALI.Inputs.DaliInstance instance)
        {
            var calculatedIdx = CalculteIdToInsertInstance(portIndex, inputDeviceIndex, instance);
            var signalsToAdd = GetSignalsToAddInstance();

            // The same start (calculatedIdx - 1) and the same count are applied to both lists.
            // Using different values would break the row-by-row pairing that the signals grid
            // depends on.
            mInternal.IncrementIdxConfig(calculatedIdx - 1, signalsToAdd);
            mExternal.IncrementIdxConfig(calculatedIdx - 1, signalsToAdd);

            CreateSignalsWithParamsInstance(portIndex, inputDeviceIndex, instance, calculatedIdx);

            // Re-sorting makes list position match ConfigID order again, wherever the new objects
            // landed. Grid rows and DeleteObject address objects by position, so this step must
            // run before anything reads the lists.
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList();
            // objectsCount is a cached copy of the list length, and grid population loops over it,
            // so it has to be refreshed after every insert.
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
        }
        
        /// <summary>
        /// Builds a single KNX object for one DALI signal. configID is passed in both of the first
        /// two positions, and the U/T/Ri/W/R flags are forwarded unchanged. The description is the
        /// signal name plus a space plus its allowed-values text. Both depend on the FailSignalMode
        /// of the port at idxPort, so idxPort must be a valid index into mExternal._portsList.
        /// </summary>
        private void CreateDALIKNXObject(int idxECG, int idxGroup, int idxInstance, int idxSignal, int idxPort, int configID, bool active, bool U, bool T, bool Ri, bool W, bool R, bool isVirtual, bool isGeneral, int conversionID = -1, bool conversionInverted = false)
        {
            mInternal.CreateKNXObject(configID, configID, GetDPTString(idxSignal), GetSignalName(idxSignal, mExternal._portsList[idxPort].FailSignalMode) + " " + GetAllowedValues(idxSignal, mExternal._portsList[idxPort].FailSignalMode), U, T, Ri, W, R, active, 0, 0, GetKNXAddressInOrder(idxECG, idxGroup, idxPort, idxSignal, idxInstance), "", true, isVirtual, isGeneral, GetAllowedValues(idxSignal, mExternal._portsList[idxPort].FailSignalMode), conversionID, conversionInverted);
        }



        /// <summary>
        /// Maps a signal spec index to the KNX datapoint-type label shown in the grid. For example,
        /// 6 gives "5.001: percentage (0..100%)" and 46 gives "8.x: (2-byte, Signed Value)". Any
        /// index without a case, such as 1–3 or 31–34, falls through to the empty string. A newly
        /// added signal therefore needs its own case here, or its DPT column will be blank.
        /// </summary>
        private string GetDPTString(int signalSpecIndex)
        {
            switch (signalSpecIndex)
            {
                case 0: return "1.005: alarm";

                case 4: return "1.001: switch";
                case 5: return "5.x: (8-bit, Unsigned Value)";
                case 6: return "5.001: percentage (0..100%)";
                case 7: return "5.x: (8-bit, Unsigned Value)";
                case 8: return "5.001: percentage (0..100%)";
                case 9: return "5.001: percentage (0..100%)";
                case 10: return "5.001: percentage (0..100%)";
                case 11: return "5.001: percentage (0..100%)";
                case 12: return "5.001: percentage (0..100%)";
                case 13: return "5.x: (8-bit, Unsigned Value)";
                case 14: return "5.x: (8-bit, Unsigned Value)";
                case 15: return "5.001: percentage (0..100%)";

                case 16: return "1.001: switch";
                case 17: return "1.007: step";
                case 18: return "1.010: start/stop";
                case 19: return "1.010: start/stop";
                case 20: return "5.x: (8-bit, Unsigned Value)";
                case 21: return "5.x: (8-bit, Unsigned Value)";
                case 22: return "5.x: (8-bit, Unsigned Value)";
                case 23: return "5.x: (8-bit, Unsigned Value)";
                case 24: return "5.x: (8-bit, Unsigned Value)";
                case 25: return "5.x: (8-bit, Unsigned Value)";
                case 26: return "5.x: (8-bit, Unsigned Value)";
                case 27: return "5.001: percentage (0..100%)";
                case 28: return "5.001: percentage (0..100%)";
                case 29: return "5.001: percentage (0..100%)";
                case 30: return "5.001: percentage (0..100%)";

                case 35: return "5.x: (8-bit, Unsigned Value)";
                case 42: return "5.x: (8-bit, Unsigned Value)";
                case 43: return "5.x: (8-bit, Unsigned Value)";
                case 44: return "5.x: (8-bit, Unsigned Value)";
                case 45: return "5.001: percentage (0..100%)";
                case 46: return "8.x: (2-byte, Signed Value)";
                case 47: return "8.x: (2-byte, Signed Value)";
                case 48: return "5.x: (8-bit, Unsigned Value)";
                case 49: return "5.x: (8-bit, Unsigned Value)";
                case 50: return "5.x: (8-bit, Unsigned Value)";
                case 51: return "5.x: (8-bit, Unsigned Value)";
                case 52: return "8.x: (2-byte, Signed Value)";
                case 53: return "8.x: (2-byte, Signed Value)";
                case 54: return "5.001: percentage (0..100%)";
                case 55: return "5.001: percentage (0..100%)";
                case 56: return "5.001: percentage (0..100%)";
                case 57: return "8.x: (2-byte, Signed Value)";
                case 58: return "5.x: (8-bit, Unsigned Value)";
                case 59: return "5.x: (8-bit, Unsigned Value)";

                case 60: return "1.010: start/stop";
                case 61: return "1.010: start/stop";
                case 62: return "1.010: start/stop";
                case 63: return "1.010: start/stop";
                case 64: return "1.010: start/stop";
                case 65: return "1.010: start/stop";
                case 66: return "1.010: start/stop";
                case 67: return "1.010: start/stop";
                case 68: return "1.010: start/stop";
                case 69: return "5.x: (8-bit, Unsigned Value)";
                case 70: return "5.x: (8-bit, Unsigned Value)";
                case 71: return "5.x: (8-bit, Unsigned Value)";
                case 72: return "5.x: (8-bit, Unsigned Value)";
                case 73: return "5.001: percentage (0..100%)";

                case 80: return "5.x: (8-bit, Unsigned Value)";
                case 81: return "5.x: (8-bit, Unsigned Value)";
                case 82: return "1.x: (1-bit)";
                case 83: return "5.x: (8-bit, Unsigned Value)";
                case 84: return "5.x: (8-bit, Unsigned Value)";

                case 85: return "1.002: boolean";
                case 86: return "1.003: enable";
                case 87: return "5.x: (8-bit, Unsigned Value)";
                case 88: return "5.x: (8-bit, Unsigned Value)";
                case 89: return "5.x: (8-bit, Unsigned Value)";
                case 90: return "1.010: start/stop";
                case 91: return "1.003: enable";
                case 92: return "1.x: (1-bit)";
                case 93: return "5.x: (8-bit, Unsigned Value)";

                // The 6400–6415 block and the 6800–6815 block map offset for offset to the same
                // labels. For example, 6402 and 6802 both give "1.007: step". A change to one
                // block will usually need the same change in the other.
                case 6400: return "5.001: percentage (0..100%)";
                case 6401: return "1.001: switch";
                case 6402: return "1.007: step";
                case 6403: return "1.010: start/stop";
                case 6404: return "1.010: start/stop";
                case 6405: return "5.x: (8-bit, Unsigned Value)";
                case 6406: return "5.x: (8-bit, Unsigned Value)";
                case 6407: return "5.x: (8-bit, Unsigned Value)";
                case 6408: return "5.x: (8-bit, Unsigned Value)";
                case 6409: return "5.x: (8-bit, Unsigned Value)";
                case 6410: return "5.001: percentage (0..100%)";
                case 6411: return "5.001: percentage (0..100%)";
                case 6412: return "5.001: percentage (0..100%)";
                case 6413: return "5.001: percentage (0..100%)";
                case 6414: return "1.010: start/stop";
                case 6415: return "1.010: start/stop";

                case 6800: return "5.001: percentage (0..100%)";
                case 6801: return "1.001: switch";
                case 6802: return "1.007: step";
                case 6803: return "1.010: start/stop";
                case 6804: return "1.010: start/stop";
                case 6805: return "5.x: (8-bit, Unsigned Value)";
                case 6806: return "5.x: (8-bit, Unsigned Value)";
                case 6807: return "5.x: (8-bit, Unsigned Value)";
                case 6808: return "5.x: (8-bit, Unsigned Value)";
                case 6809: return "5.x: (8-bit, Unsigned Value)";
                case 6810: return "5.001: percentage (0..100%)";
                case 6811: return "5.001: percentage (0..100%)";
                case 6812: return "5.001: percentage (0..100%)";
                case 6813: return "5.001: percentage (0..100%)";
                case 6814: return "1.010: start/stop";
                case 6815: return "1.010: start/stop";

                // These are the only two indexes that map to 8-bit and 2-byte unsigned types in
                // this range. 14001 is the only case that returns a 7.x label.
                case 14000: return "5.x: (8-bit, Unsigned Value)";
                case 14001: return "7.x: (2-byte, Unsigned Value)";
                default: return "";
            }
        }
        #endregion
        #endregion
    }
}
