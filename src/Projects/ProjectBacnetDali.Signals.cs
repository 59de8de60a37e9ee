/*
 * Creates and removes the paired signal entries that a DALI port adds to the project. For each
 * signal there is one BACnet server object in mInternal.BacObjects and one DALI object in
 * mExternal._dlObjects, both built with the same signal code. The broadcast and ambient-instance
 * creators take a start config ID, or -1 to append after each list's current count. The
 * CalculteIdToInsert methods supply that ID from the highest ConfigID that must come before the
 * new block. The GetSignalsToAdd methods return block sizes, and the Delete methods pass a block's
 * DALI config IDs to DeleteObject, highest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuameTix.Projects
{
/* ************************************
* CLASS ProjectBacnetDali
*       Project adapted to integrate a DALI ECG protocol
* ************************************/
    public partial class ProjectBacnetDali : Project
    {
        //Add signals from driver (and all types tables)
        private void CreateSignalsWithParamsBroadcast(int portIndex, int configID)
        {
            // With configID -1 the internal block is appended. If BacObjects holds 20 entries, the
            // 14 broadcast objects get config IDs 20 to 33. Any other configID is the first ID of
            // the block.
            int currentConfigIDBac;
            if (configID == -1)
            {
                currentConfigIDBac = mInternal.BacObjects.Count;
            }
            else
            {
                currentConfigIDBac = configID;
            }
            // Every object of this block, internal and external, is tagged BDCAST.
            // DeleteBroadcastSignals and CalculteIdToInsertInstance filter on that tag.
            Protocols.DALI.DaliSignalType typeSig = Protocols.DALI.DaliSignalType.BDCAST;

            //BROADCAST
            //Internal
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_ARCPOWER_LVL, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.AO,
                            true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_ARC_POWER_ONOFF, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.BO,
                            true, -1, 2, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_STEP_UPDOWN, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.BO,
                            true, -1, 3, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_RECALL_MINLEVEL, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.BO,
                            true, -1, 4, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_RECALL_MAXLEVEL, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.BO,
                             true, -1, 5, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_GOTO_SCENE, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.AO,
                             true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.AO,
                             true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_CLEARREMOVE_SCENE, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.AO,
                             true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_SET_FADETIME, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.AO,
                             true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_SET_FADERATE, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.AO,
                             true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_SET_MINLVL, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.AO,
                             true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_SET_MAXLVL, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.AO,
                             true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, true, true, -1, false);
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_SET_POWERON_LVL, portIndex, currentConfigIDBac++, typeSig, Protocols.BAC.BacnetType.AO,
                             true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, true, true, -1, false);
            // This last call uses the ID without incrementing, so the block spans exactly 14
            // consecutive IDs starting at the first one.
            CreateDALIBacNetObject(-1, -1, SIG_BAC_DALI_BDCAST_SET_SYSFAILURE_LVL, portIndex, currentConfigIDBac, typeSig, Protocols.BAC.BacnetType.AO,
                             true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, true, true, -1, false);

            //EXTERNAL
            int currentConfigID;
            // The external start ID is worked out separately, from _dlObjects.Count. With configID
            // -1 the two blocks therefore start at the same ID only if both lists held the same
            // number of entries. PreXBLActions pairs BacObjects[i] with _dlObjects[i] by position.
            if (configID == -1)
            {
                currentConfigID = mExternal._dlObjects.Count;
            }
            else
            {
                currentConfigID = configID;
            }
            // Each of the 14 broadcast DALI objects receives its own value in this argument, from
            // 128 up to 141, alongside its signal code.
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 128, SIG_BAC_DALI_BDCAST_ARCPOWER_LVL, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 129, SIG_BAC_DALI_BDCAST_ARC_POWER_ONOFF, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 130, SIG_BAC_DALI_BDCAST_STEP_UPDOWN, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 131, SIG_BAC_DALI_BDCAST_RECALL_MINLEVEL, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 132, SIG_BAC_DALI_BDCAST_RECALL_MAXLEVEL, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 133, SIG_BAC_DALI_BDCAST_GOTO_SCENE, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 134, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 135, SIG_BAC_DALI_BDCAST_CLEARREMOVE_SCENE, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 136, SIG_BAC_DALI_BDCAST_SET_FADERATE, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 137, SIG_BAC_DALI_BDCAST_SET_FADETIME, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 138, SIG_BAC_DALI_BDCAST_SET_MINLVL, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 139, SIG_BAC_DALI_BDCAST_SET_MAXLVL, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(currentConfigID++, portIndex, -1, -1, -1, -1, -1, false, true, false, 140, SIG_BAC_DALI_BDCAST_SET_POWERON_LVL, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
            // As on the internal side, the final call does not increment, so currentConfigID ends
            // on the last ID used.
            mExternal.CreateDaliObject(currentConfigID, portIndex, -1, -1, -1, -1, -1, false, true, false, 141, SIG_BAC_DALI_BDCAST_SET_SYSFAILURE_LVL, typeSig, Protocols.DALI.DaliReadType.NONE, -1, false);
        }
        /// <summary>
        /// Adds the single signal of one ambient input instance. Occupancy instances become an MI
        /// object and light instances an AI object; any other instance type adds nothing on either
        /// side. Both sides receive inputDeviceIndex and instance.Index, and
        /// CalculteIdToInsertInstance orders instances by that pair.
        /// </summary>
        private void CreateSignalsWithParamsInstance(int portIndex, int inputDeviceIndex, Protocols.DALI.Inputs.DaliInstance instance, int configID)
        {
            int currentConfigIDBac;
            // configID -1 appends after the current BacObjects count; any other value is used as
            // the ID on both the internal and the external side.
            if (configID == -1)
            {
                currentConfigIDBac = mInternal.BacObjects.Count;
            }
            else
            {
                currentConfigIDBac = configID;
            }
            //Instance
            if (instance.Type == Protocols.DALI.Inputs.DaliInstanceType.OCCUPANCY)
            {
                CreateDALIBacNetObject(inputDeviceIndex, instance.Index, SIG_BAC_DALI_OCC_INPVALUE, portIndex, currentConfigIDBac, Protocols.DALI.DaliSignalType.INSTANCE, Protocols.BAC.BacnetType.MI,
                                true, -1, 0, false, false, -1, false);
            }
            else if (instance.Type == Protocols.DALI.Inputs.DaliInstanceType.LIGHT)
            {
                CreateDALIBacNetObject(inputDeviceIndex, instance.Index, SIG_BAC_DALI_LIGHT_INPVALUE, portIndex, currentConfigIDBac, Protocols.DALI.DaliSignalType.INSTANCE, Protocols.BAC.BacnetType.AI,
                                true, SIG_BAC_DALI_EMG_DURATIONTEST_RES, -1, false, false, -1, false);
            }
            int currentConfigID;
            if (configID == -1)
            {
                currentConfigID = mExternal._dlObjects.Count;
            }
            else
            {
                currentConfigID = configID;
            }
            //Instance
            if (instance.Type == Protocols.DALI.Inputs.DaliInstanceType.OCCUPANCY)
            {
                mExternal.CreateDaliObject(currentConfigID, portIndex, -1, -1, -1, inputDeviceIndex, instance.Index, false, true, true, 0, SIG_BAC_DALI_OCC_INPVALUE, Protocols.DALI.DaliSignalType.INSTANCE, Protocols.DALI.DaliReadType.NONE, -1, false);
            }
            else if (instance.Type == Protocols.DALI.Inputs.DaliInstanceType.LIGHT)
            {
                // Events count as enabled only when the port has both instance events and instance
                // polling switched on. That flag is passed into the calibration conversion.
                bool enabledInstEvents = this.mExternal._portsList[portIndex].EnableInstEvents && this.mExternal._portsList[portIndex].EnableInstPoll;

                // GenerateConversion may return null. In that case nothing is stored and indexConv
                // stays -1, which is the value the DALI object then receives.
                Conversion newOperation = instance.LightConfig.Calibration.GenerateConversion(instance.Resolution, enabledInstEvents);
                int indexConv = -1;
                if (newOperation != null)
                {
                    // The operation's Index is set to the position it is about to take in
                    // mOperations. With 5 operations already present it gets Index 5 and indexConv
                    // 5, and the list grows to 6.
                    newOperation.Index = mOperations.Count;
                    indexConv = mOperations.Count;
                    mOperations.Add(newOperation);
                }

                mExternal.CreateDaliObject(currentConfigID, portIndex, -1, -1, -1, inputDeviceIndex, instance.Index, false, true, true, 1, SIG_BAC_DALI_LIGHT_INPVALUE, Protocols.DALI.DaliSignalType.INSTANCE, Protocols.DALI.DaliReadType.NONE, indexConv, false);
            }
        }


        //Get number of new signals to add to project depending on ecg type
        private int GetSignalsToAddECG(int portIndex, Protocols.DALI.DaliEcg unit)
        {
            // The signal constants double as counts here. Every ECG starts from
            // SIG_BAC_DALI_EMG_MODE (28); emergency units add 32 and LED units add
            // SIG_BAC_DALI_STEP_UPDOWN (14). Fluorescent and OTHER therefore give 28, emergency 60
            // and LED 42. A type not listed in the switch adds nothing beyond the 28.
            int sumRes = 0;
            sumRes = sumRes + SIG_BAC_DALI_EMG_MODE;
            switch (unit.Type)
            {
                case Protocols.DALI.DaliTypeEcg.FLUORESCENT:
                    sumRes = sumRes + 0;
                    break;
                case Protocols.DALI.DaliTypeEcg.EMERGENCY:
                    sumRes = sumRes + 32;
                    break;
                case Protocols.DALI.DaliTypeEcg.LED:
                    sumRes = sumRes + SIG_BAC_DALI_STEP_UPDOWN;
                    break;
                case Protocols.DALI.DaliTypeEcg.OTHER:
                    break;
            }

            return sumRes;
        }

        //Get number of new signals to add to project depending when a Group is inserted
        private int GetSignalsToAddGroup()
        {
            // Returns the value of SIG_BAC_DALI_STEP_UPDOWN, which is 14. The group signal codes
            // 73 to 86 also span 14 values.
            return SIG_BAC_DALI_STEP_UPDOWN;
        }

        private int GetSignalsToAddInstance()
        {
            // One signal per ambient instance, matching the single object that
            // CreateSignalsWithParamsInstance adds for an occupancy or light instance.
            return 1;
        }

        /// <summary>
        /// A new ECG's signals go after every object on a lower port. On this port they also go
        /// after the objects that have no group index and whose ECG index is set and lower than
        /// ecg.Index. Objects on this port with EcgIndex -1 or with a group index are not counted.
        /// </summary>
        private int CalculteIdToInsertECG(int portIndex, Protocols.DALI.DaliEcg ecg)
        {
            List<Protocols.DALI.DaliObject> auxList = (from x in mExternal._dlObjects where (x.PortIndex < portIndex || (x.GroupIndex == -1 && x.PortIndex == portIndex && x.EcgIndex < ecg.Index && x.EcgIndex != -1)) select x).ToList();//Select the firsts signals: Broadcast, groups and ECG with lower index
            // When no object has to precede the block, it starts at config ID 0.
            if (auxList.Count == 0)
            {
                return 0;
            }
            else
            {
                // The next ID follows the highest matching ConfigID, not the number of matches.
                // Matches with ConfigIDs 3, 9 and 17 give 18.
                int maxconfigID = (from x in auxList orderby x.ConfigID descending select x).First().ConfigID;
                return maxconfigID + 1;
            }
        }

        /// <summary>
        /// A group's block goes after every object on a lower port and after every object on this
        /// port that carries an ECG index. It also goes after this port's groups with a lower index
        /// that is not -1.
        /// </summary>
        private int CalculteIdToInsertGroup(int portIndex, Protocols.DALI.DaliGroup group)
        {
            List<Protocols.DALI.DaliObject> auxList = (from x in mExternal._dlObjects where (x.PortIndex < portIndex || (x.PortIndex == portIndex && x.EcgIndex != -1) || (x.PortIndex == portIndex && x.GroupIndex < @group.Index && x.GroupIndex != -1)) select x).ToList(); //Select the firsts signals: Broadcast and ECG, groups lower
            if (auxList.Count == 0)
            {
                return 0;
            }
            else
            {
                int maxconfigID = (from x in auxList orderby x.ConfigID descending select x).First().ConfigID;
                return maxconfigID + 1;
            }
        }

        /// <summary>
        /// Broadcast signals go after the highest ConfigID found on this port or any lower port.
        /// The result is 0 when no such object exists.
        /// </summary>
        private int CalculteIdToInsertBroadcast(int portIndex)
        {
            List<Protocols.DALI.DaliObject> auxList = (from x in mExternal._dlObjects where x.PortIndex <= portIndex select x).ToList();//Select the firsts signals: Broadcast
            if (auxList.Count == 0)
            {
                return 0;
            }
            else
            {
                int maxconfigID = (from x in auxList orderby x.ConfigID descending select x).First().ConfigID;
                return maxconfigID + 1;
            }
        }

        /// <summary>
        /// Instances go after every lower-port object and after this port's ERROR, BDCAST and GROUP
        /// objects. Among this port's instances, they are ordered by input device, then by instance
        /// index. For example, device 2 instance 1 goes after device 1 instance 5 and after device
        /// 2 instance 0.
        /// </summary>
        private int CalculteIdToInsertInstance(int portIndex, int inputDeviceIndex, Protocols.DALI.Inputs.DaliInstance instance)
        {
            List<Protocols.DALI.DaliObject> auxList = (from x in mExternal._dlObjects where (x.PortIndex < portIndex || (x.PortIndex == portIndex && x.Type == Protocols.DALI.DaliSignalType.ERROR) || (x.PortIndex == portIndex && x.Type == Protocols.DALI.DaliSignalType.BDCAST) ||
                                (x.PortIndex == portIndex && x.Type == Protocols.DALI.DaliSignalType.GROUP) || (x.PortIndex == portIndex && x.Type == Protocols.DALI.DaliSignalType.INSTANCE && (x.InputDeviceIndex < inputDeviceIndex || (x.InputDeviceIndex == inputDeviceIndex && x.InstanceIndex < instance.Index)))) select x).ToList(); //Select the firsts signals: Broadcast, groups and ECG with lower index and all ambient instances
            if (auxList.Count == 0)
            {
                return 0;
            }
            else
            {
                int maxconfigID = (from x in auxList orderby x.ConfigID descending select x).First().ConfigID;
                return maxconfigID + 1;
            }
        }

        /// <summary>
        /// When index is given, it is used instead of newECG.Index; the default -1 selects the
        /// ECG's current index.
        /// </summary>
        private void DeleteECGSignals(int portIndex, Protocols.DALI.DaliEcg newECG, int index = -1)
        {
            int indexAux = index;
            if (indexAux == -1)
            {
                indexAux = newECG.Index;
            }
            // Only the light unit signals of this port with this ECG index are selected.
            List<Protocols.DALI.DaliObject> auxList = (from x in mExternal._dlObjects where x.PortIndex == portIndex && x.EcgIndex == indexAux && (x.Type == Protocols.DALI.DaliSignalType.ECG || x.Type == Protocols.DALI.DaliSignalType.ERROR) select x).ToList();//GET ecg signals
            // The selection is materialised with ToList before the loop, so DeleteObject can
            // change _dlObjects while the loop runs. Deleting the highest ConfigID first keeps the
            // lower pending IDs unaffected, should DeleteObject shift the IDs above a removed
            // entry.
            foreach (Protocols.DALI.DaliObject sig in (from x in auxList orderby x.ConfigID descending select x).ToList())
            {
                DeleteObject(sig.ConfigID);
            }
        }

        private void DeleteBroadcastSignals(int portIndex)
        {
            // Selects every BDCAST object of the port, whatever its ECG or group index.
            List<Protocols.DALI.DaliObject> auxList = (from x in mExternal._dlObjects where x.PortIndex == portIndex && x.Type == Protocols.DALI.DaliSignalType.BDCAST select x).ToList();//GET broadcast signals
            // Same highest-first deletion as in DeleteECGSignals.
            foreach (Protocols.DALI.DaliObject sig in (from x in auxList orderby x.ConfigID descending select x).ToList())
            {
                DeleteObject(sig.ConfigID);
            }
        }

        private void DeleteGroupSignals(int portIndex, Protocols.DALI.DaliGroup group)
        {
            // Because of the GroupIndex != -1 test, a group whose Index is -1 removes nothing.
            List<Protocols.DALI.DaliObject> auxList = (from x in mExternal._dlObjects where x.PortIndex == portIndex && x.GroupIndex == @group.Index && x.GroupIndex != -1 select x).ToList();//GET group signals
            foreach (Protocols.DALI.DaliObject sig in (from x in auxList orderby x.ConfigID descending select x).ToList())
            {
                DeleteObject(sig.ConfigID);
            }
        }
    }
}
