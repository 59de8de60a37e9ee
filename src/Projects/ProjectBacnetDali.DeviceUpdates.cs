/*
 * Rebuilds the BACnet and DALI signal objects of the project when the DALI setup of a port
 * changes. The change can be a whole list of ECGs, input devices or groups, a single edited entry,
 * the broadcast signals, or the port's fail signal mode. Each handler first stores the new data in
 * mExternal._portsList and deletes the affected DaliObject entries by ConfigID. It then recreates
 * signals through the Create*Signals methods. These shift the config IDs of both
 * mInternal.BacObjects and mExternal._dlObjects, insert the new block and re-sort both lists. The
 * cached object counts are then recomputed from the list sizes, and UpdateNeedSave and
 * UpdateSignalsGridView are raised.
 */
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.DALI.Inputs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuameTix.Projects
{
    // Project class for DALI and BACNet projects
    public partial class ProjectBacnetDali : Project
    {
        /// <summary>
        /// Handles a new ECG list for one port. The sender must be a List&lt;DaliEcg&gt; and
        /// e.Args[0] the port index, otherwise the casts throw. The port gets a fresh copy of the
        /// sender's list as EcgList, and the slot then receives a further copy of that port.
        /// </summary>
        private void InitializeECGs(object sender, MyEventArgs e)
        {
            var list = ((List<DaliEcg>)sender).ToList();
            int portIndex = (int)e.Args[0];
            DaliPort port = new DaliPort(mExternal._portsList[portIndex])
            {
                EcgList = list.ToList()
            };

            mExternal._portsList[portIndex] = new DaliPort(port);

            // The light unit signals of this port are removed before they are rebuilt.
            foreach (DaliObject o in mExternal._dlObjects.Where(x => x.PortIndex == portIndex && (x.Type == DaliSignalType.ECG || x.Type == DaliSignalType.ERROR))
                .ToList().OrderByDescending(x => x.ConfigID).ToList())
            {
                // Deleting from the highest ConfigID down means that if a deletion renumbers the
                // IDs above it, the IDs still waiting in this list are all lower and are not
                // affected.
                DeleteObject(o.ConfigID);
            }

            foreach (DaliEcg d in mExternal._portsList[portIndex].EcgList)
            {
                // A disabled ECG keeps its entry in EcgList but gets no signals, and its old
                // signals were already removed above.
                if (!d.Enabled)
                {
                    continue;
                }

                // d.Index is passed as enabledIndex, so an enabled ECG whose Index is negative is
                // still skipped inside CreateDeviceSignals.
                CreateDeviceSignals(portIndex, d, d.Index);
                // The counts are recomputed after each ECG because CreateDeviceSignals does not
                // update them itself.
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }

            UpdateNeedSave.Invoke("", e);
            UpdateSignalsGridView.Invoke("", e);
        }

        /// <summary>
        /// Follows the same flow as InitializeECGs, for input devices. e must be a MyEventArgs with
        /// the port index in Args[0]. The port is replaced by a copy before the sender's list is
        /// assigned, and that list is stored as is rather than copied.
        /// </summary>
        private void InitializeInputDevices(object sender, EventArgs e)
        {
            var list = ((List<DaliInputDevice>)sender).ToList();
            MyEventArgs myArgs = (MyEventArgs)e;
            int portIndex = (int)myArgs.Args[0];

            mExternal._portsList[portIndex] = new DaliPort(mExternal._portsList[portIndex]);
            mExternal._portsList[portIndex].InputDeviceList = list;

            // The instance signals of this port are removed before they are rebuilt.
            foreach (DaliObject o in mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.Type == DaliSignalType.INSTANCE)
                .ToList().OrderByDescending(x => x.ConfigID).ToList())
            {
                // An instance object can own conversions in mOperations, listed by ConversionIndex
                // in its OperationIDs, and these are removed before the object itself.
                if(o.OperationIDs.Count != 0)
                {
                    foreach (ConversionId id in o.OperationIDs)
                    {
                        mOperations.RemoveAt((int)id.ConversionIndex);
                        // RemoveAt moves every later entry down one place, so each following
                        // Conversion has its Index reset to its new position. For example, with
                        // five operations and ConversionIndex 2, the entries at 3 and 4 move to 2
                        // and 3 and get those Index values.
                        for (int i = (int)id.ConversionIndex; i < mOperations.Count; i++)
                        {
                            if (mOperations[i] is Conversion shifted)
                                shifted.Index = i;
                        }
                        DecrementConversionId(id.ConversionIndex);
                    }
                }

                DeleteObject(o.ConfigID);
            }

            foreach (DaliInputDevice device in mExternal._portsList[portIndex].InputDeviceList)
            {
                if (!device.Enabled)
                {
                    continue;
                }

                // Every enabled instance of an enabled device gets its own block of signals; a
                // device with no instances adds nothing.
                foreach (DaliInstance instance in device.Instances.Where(x => x.Enabled))
                {
                    // device.Idx, not the device's position in InputDeviceList, is passed as the
                    // input device index of the new signals.
                    CreateInstanceSignals(portIndex, device.Idx, instance);
                    mInternal.ObjectsCount = mInternal.BacObjects.Count;
                    mExternal.objectsCount = mExternal._dlObjects.Count;
                }
            }

            UpdateNeedSave.Invoke("", e);
            UpdateSignalsGridView.Invoke("", e);
        }

        /// <summary>
        /// Handles a new group list. e.Args[0] is the port index, and the port's GroupList is
        /// replaced directly with a copy of the sender's list, without copying the port as the
        /// other two list handlers do.
        /// </summary>
        private void InitializeGroups(object sender, EventArgs e)
        {
            List<DaliGroup> list = ((List<DaliGroup>)sender).ToList();
            int portIndex = (int)((MyEventArgs)e).Args[0];
            mExternal._portsList[portIndex].GroupList = list.ToList();

            foreach (DaliGroup g in mExternal._portsList[portIndex].GroupList)
            {
                // The delete pass runs over every group of the new list, disabled ones included,
                // and finishes before the create pass starts.
                DeleteGroupSignals(portIndex, g);
            }

            foreach (DaliGroup g in mExternal._portsList[portIndex].GroupList)
            {
                if (!g.Enabled)
                {
                    continue;
                }

                CreateGroupSignals(portIndex, g);
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }

            UpdateNeedSave.Invoke("", e);
            UpdateSignalsGridView.Invoke("", e);
        }
        
        /// <summary>
        /// Inserts the signal block of one input device instance. CalculteIdToInsertInstance gives
        /// the first config ID of the block and GetSignalsToAddInstance its size.
        /// IncrementIdxConfig gets the same arguments on both lists, so BACnet and DALI IDs move
        /// alike before CreateSignalsWithParamsInstance adds objects from newIdToInsert on. The
        /// re-sort keeps list order equal to ConfigID order.
        /// </summary>
        private void CreateInstanceSignals(int portIndex, int inputDeviceIndex, DaliInstance instance)
        {
            int newIdToInsert = CalculteIdToInsertInstance(portIndex, inputDeviceIndex, instance);
            int numSignals = GetSignalsToAddInstance();

            mInternal.IncrementIdxConfig(newIdToInsert - 1, numSignals);
            mExternal.IncrementIdxConfig(newIdToInsert - 1, numSignals);
            CreateSignalsWithParamsInstance(portIndex, inputDeviceIndex, instance, newIdToInsert);
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList();
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
        }

        /// <summary>
        /// Replaces the broadcast block of a port, deleting before creating. The events receive new
        /// empty EventArgs since this method has no event arguments of its own.
        /// </summary>
        private void InitializeBroadcastSignals(DaliPort port)
        {
            DeleteBroadcastSignals(port.Index);
            CreateBroadcastSignals(port.Index);
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
            UpdateNeedSave.Invoke("", new EventArgs());
            UpdateSignalsGridView.Invoke("", new EventArgs());
        }

        private void EnableGroup(object sender, EventArgs e)
        {
            // Args[0] is the port index, Args[1] the group's position in GroupList, and Args[2]
            // decides whether the save and grid events are raised.
            MyEventArgs args = (MyEventArgs)e;
            int portIndex = (int)args.Args[0];
            int groupIndex = (int)args.Args[1];
            bool notifyChanges = (bool)args.Args[2];

            DaliGroup newGroup = new DaliGroup((DaliGroup)sender);
            mExternal._portsList[portIndex].GroupList[groupIndex] = newGroup;

            // Enabling creates the group's signals and refreshes the counts. Disabling only
            // deletes them, and the counts are not recomputed on that path.
            if (newGroup.Enabled)
            {
                CreateGroupSignals(portIndex, newGroup);
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }
            else
            {
                DeleteGroupSignals(portIndex, newGroup);
            }

            if (notifyChanges)
            {
                UpdateNeedSave.Invoke("", e);
                UpdateSignalsGridView.Invoke("", e);
            }
        }
        
        /// <summary>
        /// Applies an edit to one ECG. Args[0] is the port index and Args[1] the ECG's position in
        /// EcgList. That position is also used as the EcgIndex to find its objects and as
        /// enabledIndex when rebuilding.
        /// </summary>
        private void ModifyDeviceUpdate(object sender, EventArgs e)
        {
            DaliEcg ecg = new DaliEcg((DaliEcg)sender);
            MyEventArgs args = (MyEventArgs)e;
            int portIndex = (int)args.Args[0];
            int selectedDevice = (int)args.Args[1];

            mExternal._portsList[portIndex].EcgList[selectedDevice] = ecg;

            // if the device is not enabled it has no signals, and only the change is to be saved
            if (!mExternal._portsList[portIndex].EcgList[selectedDevice].Enabled)
            {
                // On this path no objects are deleted and the signal grid is not refreshed.
                UpdateNeedSave.Invoke("", e);
                return;
            }

            foreach (DaliObject o in mExternal._dlObjects.Where(x => x.PortIndex == portIndex &&
                    (x.Type == DaliSignalType.ECG || x.Type == DaliSignalType.ERROR) && x.EcgIndex == selectedDevice).ToList().OrderByDescending(x => x.ConfigID).ToList())
            {
                // Only the ECG and ERROR objects of this one ECG are removed, from the highest
                // ConfigID down, before its whole block is inserted again from the new data.
                DeleteObject(o.ConfigID);
            }

            CreateDeviceSignals(portIndex, mExternal._portsList[portIndex].EcgList[selectedDevice], selectedDevice);
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
            UpdateSignalsGridView.Invoke("", e);
            UpdateNeedSave.Invoke("", e);
        }

        private void ModifyInputDeviceUpdate(object sender, EventArgs e)
        {
            mExternal.ModifyInputDevice(sender, e);
        }

        private void ModifyInstanceUpdate(object sender, EventArgs e)
        {
            // Args[0] is the port index, Args[1] the input device's position and Args[2] the
            // instance's position within that device.
            MyEventArgs args = (MyEventArgs)e;
            DaliInstance inst = new DaliInstance((DaliInstance)sender);
            int portIndex = (int)args.Args[0];
            int inputDevIdx = (int)args.Args[1];
            int instanceIdx = (int)args.Args[2];

            if (mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx].Type == inst.Type)
            {
                // With an unchanged type the new instance replaces the old one and no signals are
                // rebuilt; only the grid and save events below follow.
                mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx] = inst;
            }
            else
            {
                // delete all signals
                mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx] = inst;

                // A disabled instance has no signals, so with a new type only the change is to be
                // saved.
                if(!mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx].Enabled)
                {
                    UpdateNeedSave.Invoke("", e);
                    return;
                }

                foreach (DaliObject o in mExternal._dlObjects.Where(x => x.PortIndex == portIndex && 
                        x.Type == DaliSignalType.INSTANCE && x.InputDeviceIndex == inputDevIdx && x.InstanceIndex == instanceIdx).ToList().OrderByDescending(x => x.ConfigID).ToList())
                {
                    // Only objects whose port, input device and instance indexes all match are
                    // removed.
                    DeleteObject(o.ConfigID);
                }
            
                CreateInstanceSignals(portIndex, inputDevIdx, mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx]);  
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }

            UpdateSignalsGridView.Invoke("", e);
            UpdateNeedSave.Invoke("", e);
        }

        /// <summary>
        /// Sets the fail signal mode of one port, then regenerates the signals of every port. Each
        /// BACnet object's name and allowed values are computed from its port's FailSignalMode at
        /// creation time, in CreateDALIBacNetObject.
        /// </summary>
        private void UpdateFailSignalMode(object sender, EventArgs e)
        {
            DALIFailSignalMode mode = (DALIFailSignalMode)sender;
            int portIndex = (int)((MyEventArgs)e).Args[0];
            
            mExternal._portsList[portIndex].FailSignalMode = mode;

            // Only the lists are copied here; the objects in them are shared. RestoreUserConfig
            // receives these copies after every port has been rebuilt.
            List<BACNetSrvObject> bacBackup = mInternal.BacObjects.ToList();
            List<DaliObject> daliBackup = mExternal._dlObjects.ToList();

            for (int i = 0; i < mExternal._portsCount; i++)
            {
                // Each port is reinitialized with its own Index and two true flags. Broadcast
                // blocks are recreated in a second pass, after all ports are done.
                InitializeSinglePort(mExternal._portsList[i], new MyEventArgs(new object[] { mExternal._portsList[i].Index,
                 true, true }));
            }
            
            // broadcast
            for (int i = 0; i < mExternal._portsCount; i++)
            {
                InitializeBroadcastSignals(mExternal._portsList[i]);
            }        
            RestoreUserConfig(bacBackup, daliBackup);
            UpdateNeedSave.Invoke("", e);
        }

        private void ModifyEcg(object sender, EventArgs e)
        {
            mExternal.ModifyEcg(sender, e);
        }

        private void ModifyInstance(object sender, EventArgs e)
        {
            mExternal.ModifyInstance(sender, e);
        }

        private void ModifyPort(object sender, EventArgs e)
        {
            mExternal.ModifyPort(sender, e);
        }
        
        /// <summary>
        /// Inserts the signal block of one ECG with the same steps as CreateInstanceSignals, sized
        /// by GetSignalsToAddECG. A negative enabledIndex adds nothing, and the counts are left to
        /// the caller.
        /// </summary>
        private void CreateDeviceSignals(int portIndex, DaliEcg device, int enabledIndex)
        {
            if (enabledIndex < 0)
            {
                return;
            }

            int newIdToInsert = CalculteIdToInsertECG(portIndex, device);
            int numSignals = GetSignalsToAddECG(portIndex, device);

            mInternal.IncrementIdxConfig(newIdToInsert - 1, numSignals);
            mExternal.IncrementIdxConfig(newIdToInsert - 1, numSignals);
            CreateSignalsWithParamsECG(portIndex, device, newIdToInsert);
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList();
        }

        private void CreateBroadcastSignals(int portIndex) 
        {
            int newIdToInsert = CalculteIdToInsertBroadcast(portIndex);
            // The broadcast block is sized by GetSignalsToAddGroup, the same call that sizes a
            // group block.
            int numSignals = GetSignalsToAddGroup();

            mInternal.IncrementIdxConfig(newIdToInsert - 1, numSignals);
            mExternal.IncrementIdxConfig(newIdToInsert - 1, numSignals);
            CreateSignalsWithParamsBroadcast(portIndex, newIdToInsert);
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList();
        }

        private void CreateGroupSignals(int portIndex, DaliGroup newGroup) 
        {
            int newIdToInsert = CalculteIdToInsertGroup(portIndex, newGroup);
            int numSignals = GetSignalsToAddGroup();

            mInternal.IncrementIdxConfig(newIdToInsert - 1, numSignals);
            mExternal.IncrementIdxConfig(newIdToInsert - 1, numSignals);
            CreateSignalsWithParamsGroup(portIndex, newGroup, newIdToInsert);
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList();
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
        }

        /// <summary>
        /// Creates one BACnet object for a DALI signal. The name is built from the ECG index, the
        /// signal index, the port index cast to DaliPortType, the signal type and the port's
        /// FailSignalMode, and the allowed values come from the signal index and that same mode.
        /// idxConfigOffset is passed in two argument positions, and the instance number comes from
        /// GetBACInstanceFromUnit.
        /// </summary>
        private void CreateDALIBacNetObject(int idxECG, int idxInstance, int idxSignal, int idxPort, int idxConfigOffset,
     DaliSignalType signalType, BacnetType type, bool active, int units, int stateIndex, bool isVirtual, bool isGeneral,
      int conversionID = -1, bool conversionInverted = false)
        {
            mInternal.CreateBacNetObject(GetBACNameFromIndex(idxECG, idxSignal, (DaliPortType)idxPort, signalType,
                mExternal._portsList[idxPort].FailSignalMode), type, active, units, stateIndex, -1, -1,
                idxConfigOffset, idxConfigOffset, isVirtual, true, GetBACInstanceFromUnit(idxPort, idxECG, idxSignal,
                signalType, idxInstance), -1, isGeneral, GetAllowedValues(idxSignal, mExternal._portsList[idxPort].FailSignalMode),
                 conversionID, conversionInverted);
        }
    }
}
