/*
 * Creates, positions and deletes the paired Modbus and DALI objects behind a Modbus-slave-to-DALI
 * project. Three shared lists are involved: mInternal.MbsObjects, mExternal._dlObjects and
 * mOperations, which holds conversions that objects refer to by position. Creating an instance
 * adds one entry to each object list, plus a conversion when the light calibration yields one. The
 * Calculate methods give the number of signals an element adds and the ConfigID where its block
 * must go, so objects stay grouped by port, then by kind, then by index. The delete methods remove
 * matching objects through DeleteObject; instance deletion also removes their conversions and
 * renumbers every later conversion reference.
 */
using System;
using System.Linq;
using QuameTix.Protocols;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.DALI.Inputs;
using System.Data;
using QuameTix.Common;

namespace QuameTix.Projects
{
    /// <summary>
    /// The Modbus slave to DALI project
    /// </summary>
    public partial class ProjectMbsDali : Project
    {
        #region Methods

        #region General create

        /// <summary>
        /// Adds the Modbus object and the matching DALI object for one input-device instance. Only
        /// OCCUPANCY and LIGHT instances produce objects; any other type adds nothing to either
        /// list.
        /// </summary>
        private void CreateSignalsWithParamsInstance(int portIndex, int inputDeviceIndex, DaliInstance instance, int configID)
        {
            int confIndex;
            // A configID of -1 means append, so the position is the current length of the list.
            // For example, with 40 Modbus objects the new one gets confIndex 40. Any other value
            // inserts at that ConfigID in both lists.
            if (configID == -1)
                confIndex = mInternal.MbsObjects.Count;
            else
                confIndex = configID;

            if (instance.Type == DaliInstanceType.OCCUPANCY)
                CreateDALIMBSObject(inputDeviceIndex, SIG_DALI_INSTANCE_OCC_INPUTAVALUE, portIndex, confIndex, instance.Index, DaliSignalType.INSTANCE, 0, false, false, -1, false);
            else if (instance.Type == DaliInstanceType.LIGHT)
                CreateDALIMBSObject(inputDeviceIndex, SIG_DALI_INSTANCE_LIGHT_INPUTAVALUE, portIndex, confIndex, instance.Index, DaliSignalType.INSTANCE, 0, false, false, -1, false);

            // The append position for the DALI side comes from _dlObjects' own count, not from the
            // Modbus count used above.
            if (configID == -1)
                confIndex = mExternal._dlObjects.Count;
            else
                confIndex = configID;


            // The occupancy and light DALI objects differ only in the numeric argument (0 here, 1
            // for light), the signal constant and the conversion ID. Occupancy never gets a
            // conversion.
            if (instance.Type == DaliInstanceType.OCCUPANCY)
                mExternal.CreateDaliObject(confIndex, portIndex, -1, -1, -1, inputDeviceIndex, instance.Index, false, true, true, 0, SIG_DALI_INSTANCE_OCC_INPUTAVALUE, DaliSignalType.INSTANCE, DaliReadType.NONE);
            else if (instance.Type == DaliInstanceType.LIGHT)
            {
                // Instance polling counts as enabled only when the port has both EnableInstEvents
                // and EnableInstPoll set. The calibration uses this flag, with the instance
                // resolution, to build the conversion.
                bool isInstPollEnabled = mExternal._portsList[portIndex].EnableInstEvents && mExternal._portsList[portIndex].EnableInstPoll;
                Conversion conv = instance.LightConfig.Calibration.GenerateConversion(instance.Resolution, isInstPollEnabled);
                // -1 stays as the conversion ID when the calibration returns null, so the light
                // object is then created with no conversion.
                int convID = -1;
                if (conv != null)
                {
                    // The conversion is appended, so its Index and the ID stored on the DALI
                    // object both equal its position in mOperations. For example, with 3 existing
                    // operations both are 3. DeleteInstanceSignals depends on Index matching the
                    // position.
                    conv.Index = mOperations.Count;
                    convID = mOperations.Count;
                    mOperations.Add(conv);
                }
                mExternal.CreateDaliObject(confIndex, portIndex, -1, -1, -1, inputDeviceIndex, instance.Index, false, true, true, 1, SIG_DALI_INSTANCE_LIGHT_INPUTAVALUE, DaliSignalType.INSTANCE, DaliReadType.NONE, convID);
            }
        }
        /// <summary>
        /// Create a certain MBS object.
        /// </summary>
        /// <param name="idxECG">Specifies the ECG index on the client this signal will belong to</param>
        /// <param name="idxSignal">Specifies the signal type of the object to be created</param>
        /// <param name="idxPort">Specifies the port it belongs to</param>
        /// <param name="idxConfigOffset">Specifies the OFFSET in the _dlObjects (adding to itself if multiple objects are created within the offset)</param>
        /// <param name="idxInstance">Specifies index of instance config if signal belonging to another signal</param>
        /// <param name="type">Specifies the type of request (ECG, GROUP)</param>
        /// <param name="dataType">Specifies the read write mode</param>
        /// <param name="isVirtual">Specifies whether the signal is virtual</param>
        private void CreateDALIMBSObject(int idxECG, int idxSignal, int idxPort, int idxConfigOffset, int idxInstance = -1, DaliSignalType type = DaliSignalType.GROUP, int dataType = 2, bool isVirtual = false, bool isGeneral = false, int conversionID = -1, bool conversionInverted = false)
        {
            // Both config arguments receive idxConfigOffset. idxPort must be a valid index into
            // mExternal._portsList, because the port's FailSignalMode chooses the description
            // text. The description is the signal label, a space, then the allowed values. An
            // unknown idxSignal gives an empty label, so the description then starts with a space.
            mInternal.CreateMBSObject(idxConfigOffset, // configID always equal to this parameter
            idxConfigOffset, // same as above
            GetSignalDescriptionFromIndex(idxSignal, mExternal._portsList[idxPort].FailSignalMode) + " " + GetAllowedValues(idxSignal, mExternal._portsList[idxPort].FailSignalMode),
            GetEnabledSignal(mInternal.AddressMode, idxSignal), // get enabled signal string for EnableMatrix
            SIG_DALI_ARC_POWERONOFF,
            0, // didx
            GetRegisterFromSpecIndex(idxPort, idxSignal, idxECG, type, idxInstance), // get register index from Projects spec based on the signal type and enabled index value
            255,
            dataType, // Read/Write mode
            true, // isWritable is always true
            isVirtual,
            isGeneral, // isGeneral variable for json file identification
            conversionID,
            conversionInverted);
        }
        #endregion create

        #region Calculate methods

        /// <summary>
        /// Counts the signals an ECG contributes. Every type starts from SIG_DALI_ADD_GROUP.
        /// EMERGENCY adds 32 more and LED adds SIG_DALI_FADERATE more. FLUORESCENT and OTHER add
        /// nothing extra, and any other type gets only the base.
        /// </summary>
        private int GetSignalsToAddECG(int portIndex, DaliEcg unit)
        {
            int ret = 0;

            // always add 29
            ret += SIG_DALI_ADD_GROUP;

            if (unit.Type == DaliTypeEcg.FLUORESCENT)
            {
            }
            else if (unit.Type == DaliTypeEcg.EMERGENCY)
            {
                ret += 32;
            }
            else if (unit.Type == DaliTypeEcg.LED)
            {
                ret += SIG_DALI_FADERATE;
            }
            else if (unit.Type == DaliTypeEcg.OTHER)
            {

            }

            return ret;
        }


        /// <summary>
        /// The count is a constant: the group argument does not change it.
        /// </summary>
        private int GetSignalsToAddGroup(DaliGroup group)
        {
            // always add 15 signals for group
            return SIG_DALI_ARC_POWERLVL;
        }

        /// <summary>
        /// Every binary input contributes the same fixed count, whatever its settings.
        /// </summary>
        private int GetSignalsToAddBI(DaliBinaryInput bi)
        {
            return SIG_DALI_SET_FADETIME;
        }

        /// <summary>
        /// One signal per instance, matching the single object that CreateSignalsWithParamsInstance
        /// adds to each list.
        /// </summary>
        private int GetSignalsToAddInstance()
        {
            return 1;
        }
        #endregion
        #region Calculate config ID for adding elements

        /// <summary>
        /// Gives the ConfigID for a new ECG's block: one past the highest ConfigID of the objects
        /// that must come before it. Those are all objects on lower ports, plus ECG-level objects
        /// on the same port (GroupIndex -1, EcgIndex set) with a lower ECG index.
        /// </summary>
        private int CalculteIdToInsertECG(int portIndex, DaliEcg ecg)
        {

            var ecgsToConsider = mExternal._dlObjects.Where(x => (x.PortIndex < portIndex || (x.GroupIndex == -1 && x.PortIndex == portIndex && x.EcgIndex < ecg.Index && x.EcgIndex != -1))).ToList();
       
            // No preceding object means the ECG goes at the very start, ConfigID 0.
            if (ecgsToConsider.Count == 0)
            {
                return 0;
            }
            else
            {
                // Takes the largest ConfigID among the matches rather than their count. Example:
                // port 1, ECG 3. Port-0 objects reach ConfigID 10 and ECG 2 on port 1 reaches 25,
                // so the result is 26.
                return ecgsToConsider.OrderByDescending(x => x.ConfigID).First().ConfigID + 1;
            }
        }


        /// <summary>
        /// A group's block follows every object on lower ports and every ECG object on its port. It
        /// also follows same-port groups with a lower index. Error and broadcast objects on the
        /// same port are not counted as preceding here.
        /// </summary>
        private int CalculteIdToInsertGroup(int portIndex, DaliGroup group)
        {
            var groupsToConsider = mExternal._dlObjects.Where(x => x.PortIndex < portIndex || (x.PortIndex == portIndex && x.Type == DaliSignalType.ECG) || (x.PortIndex == portIndex && x.Type == DaliSignalType.GROUP && x.GroupIndex < group.Index)).ToList();
            if (groupsToConsider.Count == 0)
            {
                return 0;
            }
            else
            {
                return groupsToConsider.OrderByDescending(x => x.ConfigID).First().ConfigID + 1;
            }
        }

        /// <summary>
        /// A binary input's block follows lower ports and all same-port error, ECG, group and
        /// broadcast objects. It also follows same-port binary inputs with a lower BiIndex. For
        /// example, BI 2 goes one past the highest ConfigID of BI 1 when BI 1 ends last.
        /// </summary>
        private int CalculteIdToInsertBI(int portIndex, DaliBinaryInput bi)
        {
            var biToConsider = mExternal._dlObjects.Where(x => (x.PortIndex < portIndex ||
             (x.PortIndex == portIndex && x.Type == DaliSignalType.ERROR) ||
             (x.PortIndex == portIndex && x.Type == DaliSignalType.ECG) ||
             (x.PortIndex == portIndex && x.Type == DaliSignalType.GROUP) ||
             (x.PortIndex == portIndex && x.Type == DaliSignalType.BDCAST) ||
             (x.PortIndex == portIndex && x.Type == DaliSignalType.BININPUTS && x.BiIndex < bi.Index))).ToList();


            if (biToConsider.Count == 0)
            {
                return 0;
            }
            else
            {
                return biToConsider.OrderByDescending(x => x.ConfigID).First().ConfigID + 1;
            }
        }

        /// <summary>
        /// Instances are ordered by input device, then by instance index, after lower ports and
        /// same-port error, ECG and group objects. For example, instance 2 of device 1 follows all
        /// instances of device 0 and instances 0 and 1 of device 1. Broadcast and binary-input
        /// objects on the same port are not counted as preceding.
        /// </summary>
        private int CalculteIdToInsertInstance(int portIndex, int inputDeviceIndex, DaliInstance instance)
        {
            var instancesToConsider = mExternal._dlObjects.Where(x => (x.PortIndex < portIndex ||
             (x.PortIndex == portIndex && x.Type == DaliSignalType.ERROR) ||
             (x.PortIndex == portIndex && x.Type == DaliSignalType.ECG) ||
             (x.PortIndex == portIndex && x.Type == DaliSignalType.GROUP) ||
             (x.PortIndex == portIndex && x.Type == DaliSignalType.INSTANCE && (x.InputDeviceIndex < inputDeviceIndex || (x.InputDeviceIndex == inputDeviceIndex && x.InstanceIndex < instance.Index))))).ToList();


            if (instancesToConsider.Count == 0)
            {
                return 0;
            }
            else
            {
                return instancesToConsider.OrderByDescending(x => x.ConfigID).First().ConfigID + 1;
            }
        }
        #endregion
        #region delete methods for ecg group BDCAST BI

        /// <summary>
        /// Passing an explicit index lets the caller target an ECG position other than
        /// newECG.Index. In that case newECG is never read, so it may be null.
        /// </summary>
        private void DeleteECGSignals(int portIndex, DaliEcg newECG, int index = -1)
        {
            if (index == -1)
                index = newECG.Index;
            // GroupIndex == -1 restricts the match to ECG-level objects, leaving group objects
            // that share the EcgIndex alone. The matches are copied into a list first, so the loop
            // walks a snapshot rather than _dlObjects itself.
            foreach (var dl in mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.GroupIndex == -1 && x.EcgIndex == index).ToList().OrderByDescending(x => x.ConfigID).ToList())
			{
                DeleteObject(dl.ConfigID); // delete in descending order of config ID
            }
        }

        /// <summary>
        /// newinputDevice is read only when index is -1, so it may be null when an index is given.
        /// </summary>
        private void DeleteInputDeviceSignals(int portIndex, DaliInputDevice newinputDevice, int index = -1)
        {
            if (index == -1)
                index = newinputDevice.Idx;
            // Only INSTDEV objects of the device are removed; its INSTANCE objects are handled by
            // DeleteInstanceSignals.
            foreach (var dl in mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.Type == DaliSignalType.INSTDEV && x.InputDeviceIndex == index).ToList().OrderByDescending(x => x.ConfigID).ToList())
            {
                DeleteObject(dl.ConfigID); // delete in descending order of config ID
            }
        }

        /// <summary>
        /// Removes one instance's DALI objects together with the conversions they reference. Each
        /// conversion is removed from mOperations before its object is deleted. deletedInstance is
        /// read only when index is -1.
        /// </summary>
        private void DeleteInstanceSignals(int portIndex, int idxInpDev, DaliInstance deletedInstance, int index = -1)
        {
            if (index == -1)
                index = deletedInstance.Index;
            foreach (var dl in mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.InputDeviceIndex == idxInpDev && x.Type == DaliSignalType.INSTANCE && x.InstanceIndex == index).ToList().OrderByDescending(x => x.ConfigID).ToList())
            {
                if (dl.OperationIDs.Count != 0)
                {
                    foreach (var op in dl.OperationIDs)
                    {
                        // RemoveAt shifts every later operation down one slot. The loop below
                        // rewrites Index from the removed position onward so each Conversion's
                        // Index again equals its position. Example: removing 2 from five entries
                        // makes the old 3 and 4 become 2 and 3.
                        mOperations.RemoveAt((int)op.ConversionIndex);
                        for (int i = (int)op.ConversionIndex; i < mOperations.Count; i++)
                        {
                            // Only Conversion entries carry an Index to rewrite; other operation
                            // types keep their place unchanged.
                            if (mOperations[i] is Conversion shifted)
                                shifted.Index = i;
                        }
                        // Every reference above the removed slot drops by one, including later
                        // references in this same object's list. A second conversion on this
                        // object therefore already points at its new position when the loop
                        // reaches it.
                        DecrementConversionId(op.ConversionIndex);
                    }
                }
                DeleteObject(dl.ConfigID); // delete in descending order of config ID
            }
        }

        /// <summary>
        /// Shifts conversion references in both object lists after a removal. Only indices strictly
        /// greater than startingId change, so a reference equal to startingId is left as it is.
        /// With startingId 2, a reference of 4 becomes 3.
        /// </summary>
        private void DecrementConversionId(short startingId)
        {
            foreach (var mb in mInternal.MbsObjects.Where(x => x.operationIDs.Count > 0))
            {
                foreach (var op in mb.operationIDs.Where(x => x.ConversionIndex > startingId))
                {
                    op.ConversionIndex--;
                }
            }
            foreach (var dl in mExternal._dlObjects.Where(x => x.OperationIDs.Count > 0))
            {
                foreach (var op in dl.OperationIDs.Where(x => x.ConversionIndex > startingId))
                {
                    op.ConversionIndex--;
                }
            }
        }

        /// <summary>
        /// Every object on the port with this GroupIndex is removed, whatever its signal type. The
        /// matches are ordered from highest ConfigID to lowest before deletion.
        /// </summary>
        private void DeleteGroupSignals(int portIndex, DaliGroup group)
        {
            foreach (var dl in mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.GroupIndex == group.Index).ToList().OrderByDescending(x => x.ConfigID).ToList())
            {
                DeleteObject(dl.ConfigID);
            }
        }

        /// <summary>
        /// Matches by BiIndex alone on the port, regardless of type, and deletes from the highest
        /// ConfigID down.
        /// </summary>
        private void DeleteBISignals(int portIndex, DaliBinaryInput bi)
        {
            foreach (var dl in mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.BiIndex == bi.Index).ToList().OrderByDescending(x => x.ConfigID).ToList())
            {
                DeleteObject(dl.ConfigID);
            }
        }

        #endregion
        /// <summary>
        /// Gets the signal description from the index.
        /// </summary>
        /// <param name="signalSpecIndex">Index of the signal specifier.</param>
        /// <returns></returns>
        private string GetSignalDescriptionFromIndex(int signalSpecIndex, DALIFailSignalMode mode = DALIFailSignalMode.COMM_BALLAST)
        {
            // Maps a signal spec index to its label text. Indices with no case, such as 2, 3 or 32
            // to 34, give an empty string. The 6800 to 6816 labels carry a "Broadcast" prefix, and
            // 6900 to 6918 are binary-input labels. Some labels repeat (58 and 84 are both
            // "Features"), so a label cannot be mapped back to one index.
            switch (signalSpecIndex)
            {
                case 1:
                    {
                        // The mode argument defaults to COMM_BALLAST, so a call without it gets
                        // the longer label. Any other mode gives only the communication-error
                        // text.
                        switch (mode)
                        {
                            case DALIFailSignalMode.COMM_BALLAST:
                                return "DALI Comm. Error, Ballast/Lamp Failure";
                            default:
                                return "DALI Comm. Error";
                        }
                    }
                case 4:
                    return "Update All ECG Status";
                case 5:
                    return "Ballast Status";
                case 6:
                    return "Actual Level";
                case 7:
                    return "Device Type";
                case 8:
                    return "Physical Minimum Level";
                case 9:
                    return "Min Level";
                case 10:
                    return "Max Level";
                case 11:
                    return "Power On Level";
                case 12:
                    return "System Failure Level";
                case 13:
                    return "Fade Time";
                case 14:
                    return "Fade Rate";
                case 15:
                    return "Arc Power Level";
                case 16:
                    return "Arc Power Off / On";
                case 17:
                    return "Step Up / Down";
                case 18:
                    return "Recall Min Level";
                case 19:
                    return "Recall Max Level";
                case 20:
                    return "Go to Scene";
                case 21:
                    return "Store Current Level as Scene";
                case 22:
                    return "Clear/Remove Scene";
                case 23:
                    return "Set Fade Time";
                case 24:
                    return "Set Fade Rate";
                case 25:
                    return "Set Min Level";
                case 26:
                    return "Set Max Level";
                case 27:
                    return "Set Power-on Level";
                case 28:
                    return "Set System-failure Level";
                case 29:
                    return "Add to DALI Group";
                case 30:
                    return "Remove from DALI Group";
                case 31:
                    return "Multicontrol";
                case 35:
                    return "Burn-in time period";
                case 42:
                    return "Failure Status";
                case 43:
                    return "Emergency Mode";
                case 44:
                    return "Emergency Status";
                case 45:
                    return "Emergency Battery Charge";
                case 46:
                    return "Next Function Test";
                case 47:
                    return "Next Duration Test";
                case 48:
                    return "Function Test Interval";
                case 49:
                    return "Duration Test Interval";
                case 50:
                    return "Test Execution Timeout";
                case 51:
                    return "Prolong Time";
                case 52:
                    return "Duration Test Result";
                case 53:
                    return "Lamp Total Operation Time";
                case 54:
                    return "Emergency Level";
                case 55:
                    return "Emergency Min Level";
                case 56:
                    return "Emergency Max Level";
                case 57:
                    return "Rated Duration";
                case 58:
                    return "Features";
                case 59:
                    return "Lamp Emergency Time";
                case 60:
                    return "Rest";
                case 61:
                    return "Inhibit";
                case 62:
                    return "Re-Light/Reset Inhibit";
                case 63:
                    return "Start Function Test";
                case 64:
                    return "Start Duration Test";
                case 65:
                    return "Stop Test";
                case 66:
                    return "Reset Function Test Done Flag";
                case 67:
                    return "Reset Duration Test Done Flag";
                case 68:
                    return "Reset Lamp Time";
                case 69:
                    return "Store Test Execution Timeout";
                case 70:
                    return "Store Prolong Time";
                case 71:
                    return "Store Function Test Interval";
                case 72:
                    return "Store Duration Test Interval";
                case 73:
                    return "Store Emergency Level";
                case 80:
                    return "LED Failure Status";
                case 81:
                    return "Gear Type";
                case 82:
                    return "Dimming Curve";
                case 83:
                    return "Possible Operating Modes";
                case 84:
                    return "Features";
                case 85:
                    return "Reference Running";
                case 86:
                    return "Current Protector";
                case 87:
                    return "Operating Mode";
                case 88:
                    return "Fast Fade Time";
                case 89:
                    return "Min Fast Fade Time";
                case 90:
                    return "Reference System Power";
                case 91:
                    return "Enable/Disable Current Protector";
                case 92:
                    return "Select Dimming Curve";
                case 93:
                    return "Store Fast Fade Time";
                case 6400:
                    return "Arc Power Level";
                case 6401:
                    return "Arc Power Off / On";
                case 6402:
                    return "Step Down / Up";
                case 6403:
                    return "Recall Min Level";
                case 6404:
                    return "Recall Max Level";
                case 6405:
                    return "Go to Scene";
                case 6406:
                    return "Store Current Level as Scene";
                case 6407:
                    return "Clear/Remove Scene";
                // Case order has no effect in a switch, so 6409 sitting before 6408 changes
                // nothing.
                case 6409:
                    return "Set Fade Rate";
                case 6408:
                    return "Set Fade Time";
                case 6410:
                    return "Set Min Level";
                case 6411:
                    return "Set Max Level";
                case 6412:
                    return "Set Power-on Level Time";
                case 6413:
                    return "Set System-failure Level";
                case 6414:
                    return "Multicontrol";
                case 6415:
                    return "Burn-in time Status";
                case 6416:
                    return "Burn-in time";
                case 6800:
                    return "Broadcast Arc Power Level";
                case 6801:
                    return "Broadcast Arc Power Off / On";
                case 6802:
                    return "Broadcast Step Up / Down";
                case 6803:
                    return "Broadcast Recall Min Level";
                case 6804:
                    return "Broadcast Recall Max Level";
                case 6805:
                    return "Broadcast Go to Scene";
                case 6806:
                    return "Broadcast Store Current Level as Scene";
                case 6807:
                    return "Broadcast Clear/Remove Scene";
                case 6809:
                    return "Broadcast Set Fade Rate";
                case 6808:
                    return "Broadcast Set Fade Time";
                case 6810:
                    return "Broadcast Set Min Level";
                case 6811:
                    return "Broadcast Set Max Level";
                case 6812:
                    return "Broadcast Set Power-on Level Time";
                case 6813:
                    return "Broadcast Set System-failure Level";
                case 6814:
                    return "Broadcast Multicontrol";
                case 6815:
                    return "Broadcast Burn-in time Status";
                case 6816:
                    return "Broadcast Burn-in time";
                case 6900:
                    return "Binary Input Status";
                case 6901:
                    return "Binary Input Mode";
                case 6902:
                    return "Switch Configuration";
                case 6903:
                    return "Switch Level";
                case 6904:
                    return "Switch Scene";
                case 6905:
                    return "Dimmer Step Mode";
                case 6906:
                    return "Dimmer Step Time";
                case 6907:
                    return "Binary Input Target";
                case 6908:
                    return "Target Group";
                case 6909:
                    return "Target Short Address";
                case 6910:
                    return "Set Binary Input Mode";
                case 6911:
                    return "Set Switch Configuration";
                case 6912:
                    return "Set Switch Level";
                case 6913:
                    return "Set Switch Scene";
                case 6914:
                    return "Set Dimmer Step Mode";
                case 6915:
                    return "Set Dimmer Step Time";
                case 6916:
                    return "Set Binary Input Target";
                case 6917:
                    return "Set Target Group";
                case 6918:
                    return "Set Target Short Address";
                // C# rejects duplicate case labels, so these constants must differ from every
                // literal index above.
                case SIG_DALI_INSTANCE_OCC_INPUTAVALUE:
                    return "Occupancy InputValue";
                case SIG_DALI_INSTANCE_LIGHT_INPUTAVALUE:
                    return "Light InputValue";
                // Callers get an empty label rather than an exception for an unknown index.
                default:
                    return "";
            }
        }
		#endregion
    }
}
