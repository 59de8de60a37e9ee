/*
 * Keeps the project's KNX objects (mInternal._knxObjects) and DALI objects (mExternal._dlObjects)
 * in step with the DALI port setup as ports, groups, ECGs, input devices and instances are
 * created, cloned, enabled or changed. Each update handler first stores a copied item or list in
 * mExternal._portsList. It then deletes the affected signals in descending ConfigID order through
 * DeleteObject and rebuilds signals only for enabled items. Instance signals may own conversions
 * in mOperations; these are removed first, the later conversions get their Index rewritten, and
 * every stored ConversionIndex above the gap is lowered. Creation shifts ConfigIDs in both lists
 * by the same amount, creates the objects and re-sorts both lists; objectsCount, the need-save
 * flag and the signals grid are refreshed afterwards. Handlers read port, device and instance
 * positions from MyEventArgs.Args in a fixed order.
 */
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.DALI.Inputs;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuameTix.Projects
{
    public partial class ProjectKnxDali : Project
    {
        #region Delete Methods

        /// <summary>
        /// Only INSTANCE objects of this port whose InputDeviceIndex matches are removed, each
        /// through DeleteObject; mOperations is left as it is.
        /// </summary>
        private void DeleteInputDeviceSignals(int portIndex, DaliInputDevice newinputDevice, int index = -1)
        {
            // -1 means the device's own Idx; any other value clears the signals stored under that
            // index instead.
            if (index == -1)
            {
                index = newinputDevice.Idx;
            }
            // The instance signals of the input device are deleted from the highest ConfigID
            // down, so any renumbering DeleteObject does on higher ids cannot touch an id still
            // waiting in this list.
            List<DaliObject> listaux = mExternal._dlObjects.Where(x => x.Type == DaliSignalType.INSTANCE && x.PortIndex == portIndex && x.InputDeviceIndex == index)
                                                                  .ToList().OrderByDescending(x => x.ConfigID).ToList();
            foreach (var item in listaux)
            {
                DeleteObject(item.ConfigID);
            }
        }

        /// <summary>
        /// The instance's signals can own conversions, which are removed from
        /// mOperations before the signal itself is deleted.
        /// </summary>
        private void DeleteInstanceSignals(int portIndex, int idxInpDev, DaliInstance deletedInstance, int index = -1)
        {
            // -1 means the instance's own Index; idxInpDev is always taken as the caller passes
            // it.
            if (index == -1)
            {
                index = deletedInstance.Index;
            }
            // A signal must match port, device and instance index together to be removed.
            List<DaliObject> listaux = mExternal._dlObjects.Where(x => x.Type == DaliSignalType.INSTANCE && x.PortIndex == portIndex && x.InputDeviceIndex == idxInpDev && x.InstanceIndex == index)
                                                                  .ToList().OrderByDescending(x => x.ConfigID).ToList();
            foreach (var aux in listaux)
            {
                if (aux.OperationIDs.Count != 0)
                {
                    // The conversions are removed one at a time. DecrementConversionId also lowers
                    // later entries of this same OperationIDs list, so the next RemoveAt already
                    // sees the shifted position. With ids 2 and 4, removing 2 turns the 4 into 3,
                    // and position 3 is then removed, which holds the entry that was at 4.
                    foreach (var conv in aux.OperationIDs)
                    {
                        mOperations.RemoveAt(conv.ConversionIndex);
                        // RemoveAt moves every later entry down one place, so each Conversion from
                        // the removed position on gets its Index set to its new position; entries
                        // of other types are skipped.
                        for (int i = conv.ConversionIndex; i < mOperations.Count; i++)
                        {
                            if (mOperations[i] is Conversion shifted)
                                shifted.Index = i;
                        }
                        // Stored references in both object lists are brought in line with the
                        // shorter mOperations list.
                        DecrementConversionId(conv.ConversionIndex);
                    }
                }
                // The signal is deleted only after its conversions are gone.
                DeleteObject(aux.ConfigID);
            }
        }

        /// <summary>
        /// Every OperationID in either list whose ConversionIndex is above startingId drops by one;
        /// an id equal to startingId is left as it is. For example, after removing position 3, ids
        /// 4 and 7 become 3 and 6, and an id of 2 stays 2.
        /// </summary>
        private void DecrementConversionId(short startingId)
        {
            foreach (var signal in mInternal._knxObjects.Where(x => x.OperationIDs.Count > 0))
            {
                foreach (var id in signal.OperationIDs.Where(x => x.ConversionIndex > startingId))
                {
                    id.ConversionIndex--;
                }
            }
            foreach (var signal in mExternal._dlObjects.Where(x => x.OperationIDs.Count > 0))
            {
                foreach (var id in signal.OperationIDs.Where(x => x.ConversionIndex > startingId))
                {
                    id.ConversionIndex--;
                }
            }
        }

        #endregion Delete Methods

        #region Events for Ports and devices

        /// <summary>
        /// Each create and clone handler builds the project's signals for the new item first and
        /// then hands the same sender and args on to mExternal. sender must be of the cast type,
        /// and for an enabled item e must be a MyEventArgs with the port index in Args[0], or the
        /// casts throw.
        /// </summary>
        private void CreateECG(object sender, EventArgs e)
        {
            CreateNewEcgSignals((DaliEcg)sender, e);
            mExternal.CreateECG(sender, e);
        }

        private void CreateInputDevice(object sender, EventArgs e)
        {
            CreateNewInputDeviceSignals((DaliInputDevice)sender, e);
            mExternal.CreateInputDevice(sender, e);
        }

        private void CreateInstance(object sender, EventArgs e)
        {
            CreateNewInstanceSignals((DaliInstance)sender, e);
            mExternal.CreateInstance(sender, e);
        }

        private void CloneECG(object sender, EventArgs e)
        {
            CreateNewEcgSignals((DaliEcg)sender, e);
            mExternal.CloneECG(sender, e);
        }

        private void CloneInstance(object sender, EventArgs e)
        {
            CreateNewInstanceSignals((DaliInstance)sender, e);
            mExternal.CloneInstance(sender, e);
        }

        private void CloneInputDevice(object sender, EventArgs e)
        {
            CreateNewInputDeviceSignals((DaliInputDevice)sender, e);
            mExternal.CloneInputDevice(sender, e);
        }

        /// <summary>
        /// A new or cloned ECG comes in enabled, checked in the ECG list: its signals are made as when
        /// it is checked there, before the port's list and the grid are brought up to date.
        /// </summary>
        private void CreateNewEcgSignals(DaliEcg newEcg, EventArgs e)
        {
            // A disabled ECG gets no signals, but its handler still forwards the event to
            // mExternal after this returns.
            if (!newEcg.Enabled)
                return;
            // The ECG's own Index is passed as enabledIndex, so a negative Index makes
            // CreateDeviceSignals do nothing.
            CreateDeviceSignals((int)((MyEventArgs)e).Args[0], newEcg, newEcg.Index);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
        }

        /// <summary>
        /// A new or cloned sensor comes in with its instances: the enabled ones get their signals,
        /// as when they are checked in the list.
        /// </summary>
        private void CreateNewInputDeviceSignals(DaliInputDevice newInputDevice, EventArgs e)
        {
            // A disabled sensor gets no signals, even for instances marked enabled.
            if (!newInputDevice.Enabled)
                return;
            // Args[0] is the port index; the sensor's Idx, not its list position, is passed as the
            // device index.
            foreach (DaliInstance instance in newInputDevice.Instances.Where(x => x.Enabled))
                CreateInstanceSignals((int)((MyEventArgs)e).Args[0], newInputDevice.Idx, instance);
        }

        private void CreateNewInstanceSignals(DaliInstance newInstance, EventArgs e)
        {
            // Args[1] holds the input device index and is read only when the instance is enabled.
            if (newInstance.Enabled)
                CreateInstanceSignals((int)((MyEventArgs)e).Args[0], (int)((MyEventArgs)e).Args[1], newInstance);
        }

        #endregion Events for Ports and devices

        #region Update Events

        /// <summary>
        /// sender is the full port list. Each port is replaced by a copy with new EcgList and
        /// GroupList lists, so adding or removing entries in the project does not change the
        /// sender's lists. The position i is used as the port index for every rebuild.
        /// </summary>
        private void InitializePorts(object sender, EventArgs e)
        {
            List<DaliPort> portsListUpdated = (List<DaliPort>)sender;
            mExternal._portsList = portsListUpdated.ToList();
            for (int i = 0; i < portsListUpdated.Count; i++)
            {
                DaliPort newport = new DaliPort(portsListUpdated[i]);
                newport.EcgList = portsListUpdated[i].EcgList.ToList();
                newport.GroupList = portsListUpdated[i].GroupList.ToList();
                mExternal._portsList[i] = newport;
                // Groups, then ECGs, then input devices are rebuilt for each port;
                // InitializeInputDevices copies the input device list itself.
                InitializeGroups(mExternal._portsList[i].GroupList, new MyEventArgs(i));
                InitializeECGs(mExternal._portsList[i].EcgList, new MyEventArgs(i));
                InitializeInputDevices(mExternal._portsList[i].InputDeviceList, new MyEventArgs(i));
            }
        }

        /// <summary>
        /// Args[0] is the port index, Args[1] decides whether ECG signals are rebuilt and Args[2]
        /// whether input device signals are; group signals are always rebuilt.
        /// </summary>
        private void InitializeSinglePort(object sender, EventArgs e)
        {
            DaliPort newport = new DaliPort((DaliPort)sender);
            MyEventArgs myArgs = ((MyEventArgs)e);
            int portIndex = (int)myArgs.Args[0];
            bool triggerEvents = (bool)myArgs.Args[1], triggerEvents2 = (bool)myArgs.Args[2];
            DaliPort oldport = new DaliPort(mExternal._portsList[portIndex]);
            newport = new DaliPort(newport);
            newport.GroupList = newport.GroupList.ToList();
            newport.EcgList = newport.EcgList.ToList();
            mExternal._portsList[portIndex] = newport;
            #region Groups
            InitializeGroups(mExternal._portsList[portIndex].GroupList, new MyEventArgs(portIndex));
            #endregion Groups
            #region Ecgs
            if (triggerEvents)
            {
                InitializeECGs(mExternal._portsList[portIndex].EcgList, new MyEventArgs(portIndex));
            }
            #endregion Ecgs
            #region Inputs
            if (triggerEvents2)
            {
                InitializeInputDevices(mExternal._portsList[portIndex].InputDeviceList, new MyEventArgs(portIndex));
            }
            #endregion Inputs
        }

        private void InitializeECGs(object sender, MyEventArgs e)
        {
            // The list and the port are copied before use. All ECG objects of the port are cleared
            // before any are recreated, so an ECG that left the list or was disabled keeps no
            // signals.
            List<DaliEcg> deviceUpdated = ((List<DaliEcg>)sender).ToList();
            int portIndex = (int)e.Args[0];
            DaliPort newport = new DaliPort(mExternal._portsList[portIndex]);
            newport.EcgList = deviceUpdated.ToList();
            mExternal._portsList[portIndex] = newport;

            List<DaliObject> listaux = mExternal._dlObjects.Where(x => x.Type == DaliSignalType.ECG && x.PortIndex == portIndex)
                                                                    .ToList().OrderByDescending(x => x.ConfigID).ToList();

            foreach (var ecg in listaux)
            {
                DeleteObject(ecg.ConfigID);
            }
            #region Tags&Values
            //Tags&Values
            foreach (var ecg in mExternal._portsList[portIndex].EcgList)
            {
                // Each enabled ECG is recreated at its own Index, and objectsCount is refreshed
                // after each one.
                if (ecg.Enabled)
                {
                    CreateDeviceSignals(portIndex, ecg, ecg.Index);
                    mInternal.objectsCount = mInternal._knxObjects.Count;
                    mExternal.objectsCount = mExternal._dlObjects.Count;
                }
            }
            // The need-save flag and the grid are refreshed once, after the whole port is rebuilt.
            UpdateNeedSave(string.Empty, e);
            UpdateSignalsGridView(string.Empty, e);
            #endregion Tags&Values
        }

        /// <summary>
        /// All instance signals on the port are cleared, together with their conversions, and are
        /// then recreated per enabled instance of each enabled device. Disabled devices and
        /// instances end up with no signals.
        /// </summary>
        private void InitializeInputDevices(object sender, EventArgs e)
        {
            List<DaliInputDevice> aux = ((List<DaliInputDevice>)sender).ToList();
            MyEventArgs myArgs = (MyEventArgs)e;
            int portIndex = (int)myArgs.Args[0];
            // InputDeviceList is set on a new DaliPort built from the current one, so the previous
            // port object's property keeps its old list.
            mExternal._portsList[portIndex] = new DaliPort(mExternal._portsList[portIndex]);
            mExternal._portsList[portIndex].InputDeviceList = aux;
            List<DaliObject> listaux = mExternal._dlObjects.Where(x => x.Type == DaliSignalType.INSTANCE && x.PortIndex == portIndex)
                                                                    .ToList().OrderByDescending(x => x.ConfigID).ToList();

            foreach (var obj in listaux)
            {
                // Conversions are dropped in the same way as in DeleteInstanceSignals, here for
                // every instance object on the port.
                if (obj.OperationIDs.Count != 0)
                {
                    foreach (var conv in obj.OperationIDs)
                    {
                        mOperations.RemoveAt(conv.ConversionIndex);
                        for (int i = conv.ConversionIndex; i < mOperations.Count; i++)
                        {
                            if (mOperations[i] is Conversion shifted)
                                shifted.Index = i;
                        }
                        DecrementConversionId(conv.ConversionIndex);
                    }
                }
                DeleteObject(obj.ConfigID);
            }

            //Tags&Values
            foreach (var dev in mExternal._portsList[portIndex].InputDeviceList)
            {
                if (dev.Enabled)
                {
                    foreach (var instance in dev.Instances.Where(x => x.Enabled))
                    {
                        // The sensor's Idx is the device index for its instances' signals.
                        CreateInstanceSignals(portIndex, dev.Idx, instance);
                        mInternal.objectsCount = mInternal._knxObjects.Count;
                        mExternal.objectsCount = mExternal._dlObjects.Count;
                    }
                }
            }
            UpdateNeedSave(string.Empty, (MyEventArgs)e);
            UpdateSignalsGridView(string.Empty, (MyEventArgs)e);
        }

        /// <summary>
        /// Every group in the new list has its signals deleted, enabled or not, before enabled
        /// groups are recreated at their own Index. Groups found only in the old list are not
        /// looked at.
        /// </summary>
        private void InitializeGroups(object sender, EventArgs e)
        {
            List<DaliGroup> deviceUpdated = ((List<DaliGroup>)sender).ToList();
            MyEventArgs myArgs = ((MyEventArgs)e);
            int portIndex = (int)myArgs.Args[0];
            DaliPort newport = new DaliPort(mExternal._portsList[portIndex]);
            newport.GroupList = deviceUpdated.ToList();
            mExternal._portsList[portIndex] = newport;

            //Tags&Values
            foreach (var group in mExternal._portsList[portIndex].GroupList)
            {
                DeleteGroupSignals(portIndex, group);
            }
            foreach (var group in mExternal._portsList[portIndex].GroupList)
            {
                if (group.Enabled)
                {
                    CreateGroupSignals(portIndex, group, group.Index);
                    mInternal.objectsCount = mInternal._knxObjects.Count;
                    mExternal.objectsCount = mExternal._dlObjects.Count;
                }
            }
            UpdateNeedSave(string.Empty, e);
            UpdateSignalsGridView(string.Empty, e);
        }

        /// <summary>
        /// The port's broadcast signals are deleted and then recreated, followed by the same count,
        /// need-save and grid refresh as the other rebuilds.
        /// </summary>
        private void InitializeBroadcastSignals(DaliPort port)
        {
            //Tags&Values
            DeleteBroadcastSignals(port.Index);
            CreateBroadcastSignals(port.Index);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
            UpdateNeedSave(string.Empty, new EventArgs());
            UpdateSignalsGridView(string.Empty, new EventArgs());
        }

        /// <summary>
        /// Args[0] is the port, Args[1] the group's position and Args[2] whether need-save and grid
        /// are refreshed here; with false the caller has to refresh them. The position, not the
        /// group's Index, is used for the new signals.
        /// </summary>
        private void EnableGroup(object sender, EventArgs e)
        {
            MyEventArgs myArgs = (MyEventArgs)e;
            int portIndex = (int)myArgs.Args[0], groupIndex = (int)myArgs.Args[1];
            bool triggerEvents = (bool)myArgs.Args[2];
            DaliGroup updategroup = new DaliGroup((DaliGroup)sender);
            mExternal._portsList[portIndex].GroupList[groupIndex] = updategroup;

            if (updategroup.Enabled)
            {
                CreateGroupSignals(portIndex, updategroup, groupIndex);
                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }
            else
            {
                // Disabling deletes the group's signals; counts are not refreshed on this path.
                DeleteGroupSignals(portIndex, updategroup);
            }
            if (triggerEvents)
            {
                UpdateNeedSave(string.Empty, e);
                UpdateSignalsGridView(string.Empty, e);
            }
        }

        /// <summary>
        /// Args[1] is the ECG's position in EcgList; it is used both to find the ECG objects to
        /// delete and as the index for the new ones. A disabled ECG is only stored: no signals are
        /// deleted or created, and the grid is not refreshed.
        /// </summary>
        private void ModifyDeviceUpdate(object sender, EventArgs e)
        {
            DaliEcg deviceUpdated = new DaliEcg((DaliEcg)sender);
            MyEventArgs myArgs = (MyEventArgs)e;
            int portIndex = (int)myArgs.Args[0], selectedDevice = (int)myArgs.Args[1];
            mExternal._portsList[portIndex].EcgList[selectedDevice] = deviceUpdated;
            if (mExternal._portsList[portIndex].EcgList[selectedDevice].Enabled)
            {
                //Delete signals where this device are
                List<DaliObject> objectsBinding = mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.EcgIndex == selectedDevice && x.Type == DaliSignalType.ECG)
                                                                                     .ToList().OrderByDescending(x => x.ConfigID).ToList();
                foreach (var aux in objectsBinding)
                {
                    DeleteObject(aux.ConfigID);
                }
                CreateDeviceSignals(portIndex, mExternal._portsList[portIndex].EcgList[selectedDevice], selectedDevice);
                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
                UpdateSignalsGridView(string.Empty, e);
            }
            UpdateNeedSave(string.Empty, e);
        }

        private void ModifyInputDeviceUpdate(object sender, EventArgs e)
        {
            mExternal.ModifyInputDevice(sender, e);
        }

        /// <summary>
        /// Args holds port, input device and instance positions. The instance's signals depend on
        /// its Type, so only a change of Type rebuilds them; otherwise the copy is stored and only
        /// the grid and need-save flag are refreshed.
        /// </summary>
        private void ModifyInstanceUpdate(object sender, EventArgs e)
        {
            MyEventArgs myArgs = (MyEventArgs)e;
            DaliInstance updated = new DaliInstance((DaliInstance)sender);
            int portIndex = (int)myArgs.Args[0], inputDevIdx = (int)myArgs.Args[1], instanceIdx = (int)myArgs.Args[2];

            if (mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx].Type == updated.Type)
            {
                mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx] = updated;
            }
            else
            {
                mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx] = updated;
                // A disabled instance, which has no signals, with a changed type returns once the
                // project is marked as needing a save.
                if (!mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx].Enabled)
                {
                    UpdateNeedSave(string.Empty, e);
                    return;
                }
                //Delete signals where this instance are
                List<DaliObject> objectsBinding = mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.InputDeviceIndex == inputDevIdx && x.InstanceIndex == instanceIdx && x.Type == DaliSignalType.INSTANCE)
                                                                                     .ToList().OrderByDescending(x => x.ConfigID).ToList();
                // Old instance objects are deleted highest ConfigID first, and the new set is then
                // created from the stored copy.
                foreach (var aux in objectsBinding)
                {
                    DeleteObject(aux.ConfigID);
                }
                CreateInstanceSignals(portIndex, inputDevIdx, mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx]);
                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }
            UpdateSignalsGridView(string.Empty, e);
            UpdateNeedSave(string.Empty, e);
        }

        /// <summary>
        /// sender is the new fail signal mode for the port in Args[0]. Both object lists are copied
        /// first, then every port is rebuilt with ECGs and input devices, then every port's
        /// broadcast signals. RestoreUserConfig receives the copies taken before the rebuild.
        /// </summary>
        private void UpdateFailSignalMode(object sender, EventArgs e)
        {
            DALIFailSignalMode updateSignalMode = (DALIFailSignalMode)sender;
            int portIndex = (int)((MyEventArgs)e).Args[0];
            mExternal._portsList[portIndex].FailSignalMode = updateSignalMode;

            List<KnxComObject> lisKnx = mInternal._knxObjects.ToList();
            List<DaliObject> listDali = mExternal._dlObjects.ToList();

            for (int i = 0; i < mExternal._portsCount; i++)
            {
                // The port itself is sent as sender and its Index as the port position, so each
                // port's Index has to equal its place in _portsList.
                InitializeSinglePort(mExternal._portsList[i], new MyEventArgs(mExternal._portsList[i].Index, true, true));
            }

            for (int i = 0; i < mExternal._portsCount; i++)
            {
                InitializeBroadcastSignals(mExternal._portsList[i]);
            }

            RestoreUserConfig(lisKnx, listDali);

            UpdateNeedSave(string.Empty, e);
        }

        #endregion Update Events

        #region Modify Events

        private void ModifyDevice(object sender, EventArgs e)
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

        #endregion Modify Events

        #region Create Signal method's

        /// <summary>
        /// Creates the specified device signals.
        /// </summary>
        private void CreateDeviceSignals(int portIndex, DaliEcg device, int enabledIndex)
        {
            // A negative enabledIndex ends the call with no change to either list.
            if (enabledIndex < 0)
            {
                return;
            }
            // id is where the ECG's signals start and num is how many there are. Both lists are
            // shifted by num from id - 1 before the objects are created at id. num has to match
            // what CreateSignalsWithParamsECG makes for the type: 28, or 60 for EMERGENCY, or 42
            // for LED.
            int id = CalculteIdToInsertECG(portIndex, device);
            int num = GetSignalsToAddECG(portIndex, device);
            mInternal.IncrementIdxConfig(id - 1, num);
            mExternal.IncrementIdxConfig(id - 1, num);
            CreateSignalsWithParamsECG(portIndex, device, id);

            // Re-sorting keeps both lists ordered by ConfigID after the insertion.
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList();
        }

        /// <summary>
        /// Creates the broadcast signals.
        /// </summary>
        private void CreateBroadcastSignals(int portIndex)
        {
            // This uses the same shift, create and sort steps as for an ECG, with the broadcast
            // insertion point and count.
            int id = CalculteIdToInsertBroadcast(portIndex);
            int num = GetSignalsToAddBroadcast();
            mInternal.IncrementIdxConfig(id - 1, num);
            mExternal.IncrementIdxConfig(id - 1, num);
            CreateSignalsWithParamsBroadcast(portIndex, id);
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList();
        }


        private void CreateGroupSignals(int portIndex, DaliGroup newGroup, int enabledIndex) 
        {
            // This uses the same steps as for an ECG, and this method also refreshes objectsCount
            // itself.
            int id = CalculteIdToInsertGroup(portIndex, newGroup);
            int num = GetSignalsToAddGroup(newGroup);
            mInternal.IncrementIdxConfig(id - 1, num);
            mExternal.IncrementIdxConfig(id - 1, num);
            CreateSignalsWithParamsGroup(portIndex, newGroup, id);
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList();
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
        }

        #endregion Create Signal method's
    }
}
