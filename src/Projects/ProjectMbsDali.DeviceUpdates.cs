using System;
using System.Collections.Generic;
using System.Linq;
using QuameTix.Protocols;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.Inputs;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.DALI.External;

namespace QuameTix.Projects
{
	public partial class ProjectMbsDali : Project
	{

        #region Initialize
        /// <summary>
        /// Initialize one Ecg and if it succeeds then generate/complete the conversiontable signalitem.
        /// </summary>
        /// <param name="sender">Object that sends the event</param>
        /// <param name="e">EventArgs.Args[0](int): Port</param>
        private void InitializeECGs(Object sender, EventArgs e)
        {
            // The handler replaces the whole ECG list of the port, so the list passed as sender is
            // copied and later edits by the caller do not reach the port.
            List<DaliEcg> newEcgs = ((List<DaliEcg>)sender).ToList();
            MyEventArgs event_args = (MyEventArgs)e;
            int portIndex;
            portIndex = (int)event_args.Args[0];
            // The port is rebuilt from a copy and written back into the list instead of being
            // edited in place; the other Initialize handlers and UpdateFailSignalMode follow the
            // same pattern.
            DaliPort port = new DaliPort(this.mExternal._portsList[portIndex]);
            port.EcgList = newEcgs.ToList();
            this.mExternal._portsList[portIndex] = port;

            // The ECG signals of this port are removed before they are rebuilt.
            List<DaliObject> auxList = mExternal._dlObjects.Where(x => x.PortIndex == portIndex && (x.Type == DaliSignalType.ECG || x.Type == DaliSignalType.ERROR)).ToList();
            // Deleting from the highest ConfigID downwards means removing one object does not
            // shift the IDs of the objects still waiting to be deleted.
            List<DaliObject> reversedList = auxList.OrderByDescending(x => x.ConfigID).ToList();

            foreach (DaliObject dlObj in reversedList)
            {
                this.DeleteObject(dlObj.ConfigID);
            }

            foreach (DaliEcg newEcg in mExternal._portsList[portIndex].EcgList)
            {
                if (newEcg.Enabled == true)
                {
                    // Only enabled ECGs get signals, and each insertion shifts the config IDs that
                    // follow it, so the devices are created one at a time in list order.
                    this.CreateDeviceSignals(portIndex, newEcg, newEcg.Index);

                    // The object counters are re-read after each creation so they always match the
                    // list sizes.
                    this.mInternal.ObjectsCount = this.mInternal.MbsObjects.Count;
                    mExternal.objectsCount = mExternal._dlObjects.Count;
                }
            }

            // The project is marked as needing a save before the grid is refreshed; both use the
            // same event args.
            this.UpdateNeedSave("", e);
            this.UpdateSignalsGridView("", e);

        }


        /// <summary>
        /// Initialize input devices and generate/complete the conversiontable signalitems.
        /// </summary>
        /// <param name="sender">Object that sends the event</param>
        /// <param name="e">EventArgs.Args[0](int): Port</param>
        private void InitializeInputDevices(Object sender, EventArgs e)
        {
            List<DaliInputDevice> newDevices = ((List<DaliInputDevice>)sender).ToList();
            MyEventArgs event_args = (MyEventArgs)e;
            int portIndex;
            portIndex = (int)event_args.Args[0];

            //ModifyPort (with copy struct)
            this.mExternal._portsList[portIndex] = new DaliPort(this.mExternal._portsList[portIndex]) { InputDeviceList = newDevices };

            //Delete the instance signals of this port (remove conversionids from mOperations too)
            List<DaliObject> auxList = mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.Type == DaliSignalType.INSTANCE).ToList();
            List<DaliObject> reversedList = auxList.OrderByDescending(x => x.ConfigID).ToList();

            foreach (DaliObject daliObj in reversedList)
            {
                if (daliObj.OperationIDs.Count > 0)
                {
                    foreach (ConversionId opID in daliObj.OperationIDs)
                    {
                        // Each RemoveAt shifts the later operations down by one, so
                        // DecrementConversionId keeps the stored conversion indexes pointing at
                        // the same entries.
                        this.mOperations.RemoveAt((int)opID.ConversionIndex);
                        for (int i = (int)opID.ConversionIndex; i < this.mOperations.Count; i++)
                        {
                            if (this.mOperations[i] is Conversion shifted)
                                shifted.Index = i;
                        }
                        this.DecrementConversionId(opID.ConversionIndex);
                    }
                }
                this.DeleteObject(daliObj.ConfigID);
            }

            //Create new objects
            foreach (DaliInputDevice newInputDevice in mExternal._portsList[portIndex].InputDeviceList)
            {
                if (newInputDevice.Enabled == true)
                {
                    // Signals are created per enabled instance, not per input device; an enabled
                    // device with no instances adds nothing.
                    foreach (DaliInstance instance in newInputDevice.Instances.Where(x => x.Enabled))
                    {
                        this.CreateInstanceSignals(portIndex, newInputDevice.Idx, instance);

                        this.mInternal.ObjectsCount = this.mInternal.MbsObjects.Count;
                        mExternal.objectsCount = mExternal._dlObjects.Count;
                    }
                }
            }

            this.UpdateNeedSave("", e);
            this.UpdateSignalsGridView("", e);
        }

        /// <summary>
        /// Initialize one Group and if it succeeds generates/complete the conversiontable signalitem.
        /// </summary>
        /// <param name="sender">Object that sends the event</param>
        /// <param name="e">EventArgs.Args[0](int): Port</param>
        private void InitializeGroups(Object sender, EventArgs e)
        {
            List<DaliGroup> newGroups = ((List<DaliGroup>)sender).ToList();
            MyEventArgs event_args = (MyEventArgs)e;

            int portIndex;
            portIndex = (int)event_args.Args[0];
            DaliPort port = new DaliPort(this.mExternal._portsList[portIndex]);
            port.GroupList = newGroups.ToList();
            this.mExternal._portsList[portIndex] = port;
            // All group signals are deleted before any are recreated, so a group that has become
            // disabled loses its signals and does not get them back.
            foreach (DaliGroup group in mExternal._portsList[portIndex].GroupList)
            {
                this.DeleteGroupSignals(portIndex, group);
            }

            foreach (DaliGroup group in mExternal._portsList[portIndex].GroupList)
            {
                if (group.Enabled == true)
                {
                    this.CreateGroupSignals(portIndex, group);

                    this.mInternal.ObjectsCount = this.mInternal.MbsObjects.Count;
                    mExternal.objectsCount = mExternal._dlObjects.Count;
                }
            }

            this.UpdateNeedSave("", e);
            this.UpdateSignalsGridView("", e);
        }

        private void InitializeBroadcastSignals(DaliPort port)
        {
            // The broadcast signals of the port are recreated after the last object of the ports
            // up to this one.
            this.DeleteBroadcastSignals(port.Index);
           
            this.CreateBroadcastSignals(port.Index);
            
            this.mInternal.ObjectsCount = this.mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;

            this.UpdateNeedSave("", new EventArgs());
            this.UpdateSignalsGridView("", new EventArgs());
        }

        private void CreateBroadcastSignals(int portIndex)
        {
            // The insertion point is just after the highest ConfigID on this port or any lower
            // one; when there are no objects it is 0.
            int idToInsert = this.CalculteIdToInsertBroadcast(portIndex);

            int signalsToAdd = GetSignalsToAddBroadcast();
            // The existing config IDs from idToInsert onwards are moved up by signalsToAdd in both
            // tables before the new signals take those slots, so the two tables stay aligned.
            this.mInternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);
            this.mExternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);

            this.CreateSignalsWithParamsBroadcast(portIndex, idToInsert);
            // Both lists are re-sorted because the new objects are added at a position that does
            // not follow ConfigID order.
            this.mInternal.MbsObjects = this.mInternal.MbsObjects.OrderBy(x => x.configID).ToList<MbsObject>();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList<DaliObject>();

        }

        #region functions if necessary

        private int CalculteIdToInsertBroadcast(int portIndex)
        {
            // The lower ports are included so the broadcast block lands after everything before it
            // even when this port has no objects yet. For example, if the highest such ID is 41,
            // the block starts at 42.
            List<DaliObject> obj = mExternal._dlObjects.Where(x => x.PortIndex <= portIndex).ToList<DaliObject>();
            if (obj.Count == 0)
            {
                return 0;
            }
            int last = obj.OrderByDescending(x => x.ConfigID).ToList().First().ConfigID;
            return last + 1;
        }

        
        #endregion

        /// <summary>
        /// Get number of signals to create for a broadcast 
        /// </summary>
        /// <returns>int with the number of signals to create</returns>
        private int GetSignalsToAddBroadcast()
        {
            // The broadcast signal count is this constant; it does not depend on the port.
            return ProjectMbsDali.SIG_DALI_ARC_POWERLVL;
        }

        private void DeleteBroadcastSignals(int portIndex)
        {

            List<DaliObject> objs = mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.Type == DaliSignalType.BDCAST).ToList<DaliObject>();
            List<DaliObject> aux = objs.OrderByDescending(x => x.ConfigID).ToList();

            foreach (DaliObject obj in aux)
            {
                this.DeleteObject(obj.ConfigID);
            }
        }

        /// <summary>
        /// Initialize BinaryInputs and generate/complete the conversiontable signalitems.
        /// </summary>
        /// <param name="sender">Object that sends the event</param>
        /// <param name="e">EventArgs.Args[0](int): Port</param>
        private void InitializeBinaryInputs(Object sender, EventArgs e)
        {
            List<DaliBinaryInput> newBis = ((List<DaliBinaryInput>)sender).ToList();
            MyEventArgs event_args = (MyEventArgs)e;

            int portIndex;
            portIndex = (int)event_args.Args[0];
            DaliPort port = new DaliPort(this.mExternal._portsList[portIndex]);
            port.BinaryInputs = newBis.ToList();
            this.mExternal._portsList[portIndex] = port;

            foreach (DaliBinaryInput bi in mExternal._portsList[portIndex].BinaryInputs)
            {
                this.DeleteBISignals(portIndex, bi);
            }

            // Unlike groups and ECGs, binary inputs are recreated without any check on an enabled
            // flag.
            foreach (DaliBinaryInput bi in mExternal._portsList[portIndex].BinaryInputs)
            {
                this.CreateBISignals(portIndex, bi);

                this.mInternal.ObjectsCount = this.mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }

            this.UpdateNeedSave("", e);
            this.UpdateSignalsGridView("", e);
        }

        #endregion Initialize

        #region Modify Tree
        /// <summary>
        /// Enable or disable a Group
        /// </summary>
        private void EnableGroup(object sender, EventArgs e)
        {
            MyEventArgs event_args = (MyEventArgs)e;
            int portIndex = (int)event_args.Args[0];
            int groupIndex = (int)event_args.Args[1];
            // When the flag is false, the save mark and the grid refresh are left to the caller;
            // this lets a batch of group changes refresh just once.
            bool updateNeedSave = (bool)event_args.Args[2];

            // The group from the sender is copied before it is stored, so the caller's instance
            // stays separate from the project.
            DaliGroup selectedDev = new DaliGroup((DaliGroup)sender);

            this.mExternal._portsList[portIndex].GroupList[groupIndex] = selectedDev;

            if (selectedDev.Enabled == true)
            {
                this.CreateGroupSignals(portIndex, selectedDev);

                this.mInternal.ObjectsCount = this.mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }
            else
            {
                this.DeleteGroupSignals(portIndex, selectedDev);
            }

            if (updateNeedSave == true)
            {
                this.UpdateNeedSave("", e);
                this.UpdateSignalsGridView("", e);
            }
        }

        /// <summary>
        /// Edit one Ecg and if it succeeds then complete the conversiontable signalitem.
        /// </summary>
        /// If the ecg type changes then the signalitems are deleted and recreated
        /// With this event we will change the object params of the ecg
        /// events: ok button on Edit ecg menu, closing Edit ecg menu
        private void ModifyDeviceUpdate(object sender, EventArgs e)
        {
            MyEventArgs event_args = (MyEventArgs)e;
            DaliEcg modDevice = new DaliEcg((DaliEcg)sender);
            int portIndex;
            int selectedDevice;

            portIndex = (int)event_args.Args[0];
            selectedDevice = (int)event_args.Args[1];

            // When the type stays the same, the stored ECG is swapped and the signal tables are
            // left as they are.
            if (mExternal._portsList[portIndex].EcgList[selectedDevice].Type == modDevice.Type)
            {
               mExternal._portsList[portIndex].EcgList[selectedDevice] = modDevice;
            }
            else
            {
               mExternal._portsList[portIndex].EcgList[selectedDevice] = modDevice;

                // A disabled ECG, which has no signals, with a changed type returns here once the
                // project is marked as needing a save.
                if (mExternal._portsList[portIndex].EcgList[selectedDevice].Enabled == false)
                {
                    this.UpdateNeedSave("", e);
                    return;
                }

                // Only this ECG's objects are deleted, as only this ECG is recreated afterwards.
                List<DaliObject> auxList = mExternal._dlObjects.Where(x => x.PortIndex == portIndex && (x.Type == DaliSignalType.ECG || x.Type == DaliSignalType.ERROR) && x.EcgIndex == selectedDevice).ToList();
                List<DaliObject> reversedList = auxList.OrderByDescending(x => x.ConfigID).ToList();

                foreach (DaliObject dlObj in reversedList)
                {
                    this.DeleteObject(dlObj.ConfigID);
                }

               
                this.CreateDeviceSignals(portIndex, mExternal._portsList[portIndex].EcgList[selectedDevice], selectedDevice);
                this.mInternal.ObjectsCount = this.mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }

            this.UpdateSignalsGridView("", e);
            this.UpdateNeedSave("", e);
        }

        /// <summary>
        /// Edit ModifyInputDevice and if it succeeds, complete conversiontable signalitem.
        /// </summary>
        /// If the ModifyInputDevice type changes, delete and recreate the signalitems
        /// With this event we will change the object params of the input device
        /// events: ok button on Edit ModifyInputDevice menu, closing Edit ModifyInputDevice menu
        private void ModifyInputDeviceUpdate(object sender, EventArgs e)
        {
            mExternal.ModifyInputDevice(sender, e);
        }

        /// <summary>
        /// Edit one Instance and if it succeeds, complete the conversiontable signalitem.
        /// </summary>
        /// If the instance type changes, then the signalitems are deleted and recreated
        /// With this event we will change the object params of the instance
       
        private void ModifyInstanceUpdate(object sender, EventArgs e)
        {
            MyEventArgs event_args = (MyEventArgs)e;
            DaliInstance modInstance = new DaliInstance((DaliInstance)sender);
            int portIndex;
            int inputDevIdx;
            int instanceIdx;

            portIndex = (int)event_args.Args[0];
            inputDevIdx = (int)event_args.Args[1];
            instanceIdx = (int)event_args.Args[2];

            

            // The same rule as for ECGs: the signal tables are rebuilt only when the instance type
            // changes.
            if (mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx].Type == modInstance.Type)
            {
                mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx] = modInstance;
            }
            else
            {
                mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx] = modInstance;

                if (mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx].Enabled == false)
                {
                    this.UpdateNeedSave("", e);
                    return;
                }

                List<DaliObject> auxList = mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.Type == DaliSignalType.INSTANCE && x.InputDeviceIndex == inputDevIdx && x.InstanceIndex == instanceIdx).ToList();
                List<DaliObject> reversedList = auxList.OrderByDescending(x => x.ConfigID).ToList();

                foreach (DaliObject dlObj in reversedList)
                {
                    this.DeleteObject(dlObj.ConfigID);
                }

                this.CreateInstanceSignals(portIndex, inputDevIdx, mExternal._portsList[portIndex].InputDeviceList[inputDevIdx].Instances[instanceIdx]);
                this.mInternal.ObjectsCount = this.mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }

            this.UpdateSignalsGridView("", e);
            this.UpdateNeedSave("", e);
        }

        /// <summary>
        /// Update Failure Signal Mode info, reloading user configuration
        /// </summary>
        private void UpdateFailSignalMode(object sender, EventArgs e)
        {
            DALIFailSignalMode mode = (DALIFailSignalMode)sender;
            int portIndex = (int)((MyEventArgs)e).Args[0];

            mExternal._portsList[portIndex].FailSignalMode = mode;

            // Conversion Tables
            var auxMbs = this.mInternal.MbsObjects.ToList();
            var auxDl = this.mExternal._dlObjects.ToList();

            // Ports are rebuilt first, then broadcast signals, then binary inputs. Each broadcast
            // rebuild deletes everything on its port, so this order decides which signals survive
            // before RestoreUserConfig runs.
            for (int idx = 0; idx < this.mExternal._portsCount; ++idx)
            {
                this.InitializeSinglePort(mExternal._portsList[idx], new MyEventArgs(this.mExternal._portsList[idx].Index, true, true));
            }
            for (int idx = 0; idx < this.mExternal._portsCount; ++idx)
            {
                this.InitializeBroadcastSignals(mExternal._portsList[idx]);
            }
            // Binary input signals are rebuilt only when the OEM setting turns them on.
            if (JalvirixOem.DALIBinaryInputsEnabled)
            {
                for (int idx = 0; idx < this.mExternal._portsCount; ++idx)
                {
                    this.InitializeBinaryInputs(mExternal._portsList[idx].BinaryInputs, new MyEventArgs(idx));
                }
            }

            this.RestoreUserConfig(auxMbs, auxDl);

            // Update file
            this.UpdateNeedSave("", e);
        }

        #region Read/Write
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


        #endregion

        #endregion

        #region Create Signals
        /// <summary>
        /// Function that creates signal items and insert to DaliList and DaliTable
        /// </summary>
        /// <param name="portIndex">port number</param>
        /// <param name="device">device with DALI ECG information</param>
        /// <param name="enabledIndex">index in the portList of DaliDevice</param>
        private void CreateDeviceSignals(int portIndex, DaliEcg device, int enabledIndex)
        {
            // A negative index is taken to mean the device has no slot, so no signals are created.
            if (enabledIndex < 0)
            {
                return;
            }

            int idToInsert;

            // The insertion point is worked out before any IDs are shifted; once signalsToAdd IDs
            // have moved up, that slot is free for the new signals.
            idToInsert = this.CalculteIdToInsertECG(portIndex, device);

            int signalsToAdd = this.GetSignalsToAddECG(portIndex, device);
            this.mInternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);
            this.mExternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);

            this.CreateSignalsWithParamsECG(portIndex, device,  idToInsert);

            this.mInternal.MbsObjects = this.mInternal.MbsObjects.OrderBy(x => x.configID).ToList<MbsObject>();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList<DaliObject>();
        }

        /// <summary>
        /// Function that creates signal items and insert to DaliList and DaliTable
        /// </summary>
        /// <param name="portIndex">port number</param>
        /// <param name="newGroup">group with DALI group information</param>
        private void CreateGroupSignals(int portIndex, DaliGroup newGroup)
        {
            //Search to insert signals, after device object
            int idToInsert;

            idToInsert = this.CalculteIdToInsertGroup(portIndex, newGroup);

            int signalsToAdd = this.GetSignalsToAddGroup(newGroup);
            this.mInternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);
            this.mExternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);

            this.CreateSignalsWithParamsGroup(portIndex, newGroup, idToInsert);

            this.mInternal.MbsObjects = this.mInternal.MbsObjects.OrderBy(x => x.configID).ToList<MbsObject>();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList<DaliObject>();

            this.mInternal.ObjectsCount = this.mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
        }

        /// <summary>
        /// Function that creates signal items and insert to DaliList and DaliTable
        /// </summary>
        /// <param name="portIndex">port number</param>
        /// <param name="binaryInput">device with DALI BI information</param>
        private void CreateBISignals(int portIndex, DaliBinaryInput binaryInput)
        {
            //Search to insert signals, after device object
            int idToInsert;

            idToInsert = this.CalculteIdToInsertBI(portIndex, binaryInput);

            int signalsToAdd = this.GetSignalsToAddBI(binaryInput);
            this.mInternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);
            this.mExternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);

            this.CreateSignalsWithParamsBI(portIndex, binaryInput, idToInsert);

            this.mInternal.MbsObjects = this.mInternal.MbsObjects.OrderBy(x => x.configID).ToList<MbsObject>();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList<DaliObject>();

            this.mInternal.ObjectsCount = this.mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
        }

        private void CreateInstanceSignals(int portIndex, int inputDeviceIndex, DaliInstance instance)
        {
            
            int idToInsert;

            idToInsert = this.CalculteIdToInsertInstance(portIndex,inputDeviceIndex, instance);

            int signalsToAdd = this.GetSignalsToAddInstance();
            this.mInternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);
            this.mExternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);

            this.CreateSignalsWithParamsInstance(portIndex, inputDeviceIndex, instance, idToInsert);

            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList<MbsObject>();
            mExternal._dlObjects = mExternal._dlObjects.OrderBy(x => x.ConfigID).ToList<DaliObject>();

            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
        }
        #endregion

    }
}
