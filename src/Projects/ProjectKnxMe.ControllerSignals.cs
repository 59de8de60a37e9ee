/*
 * Keeps the KNX object list (mInternal._knxObjects) and the ME object list (mExternal._meObjects)
 * in step with the controllers in mExternal._g50List and their enabled groups. ModifyController
 * rebuilds one controller's block after an edit. The operating-mode, fan, vane and
 * temperature-sensor handlers store the new setting, snapshot both lists, regenerate everything
 * through InitializeControllersConfig and pass the snapshots to RestoreUserConfig. Each insertion
 * follows one order: count the signals, shift existing config IDs through IncrementIdxConfig,
 * create the objects at the freed IDs, then re-sort both lists by config ID. Deletions walk a
 * controller's or group's ME objects from the highest config ID down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ookii.Dialogs;
using System.Windows.Forms;
using QuameTix.Protocols.ME;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal.HVAC;

namespace QuameTix.Projects
{
    public partial class ProjectKnxMe : Project
    {
        /// <summary>
        /// Modifies the controller.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ModifyController(object sender, EventArgs e)
        {
            int selectedController;
            // The handler expects a MyEventArgs whose first argument is the controller's position
            // in _g50List, and the edited MeController as sender; any other types make these casts
            // throw InvalidCastException.
            MyEventArgs myE = (MyEventArgs)e;
            var newValue = (MeController)sender;

            selectedController = (int)myE.Args[0];
            // The edited controller replaces its list entry before any check. Even when the early
            // return below is taken, the new settings are kept.
            mExternal._g50List[selectedController] = newValue;

            // One enabled group is enough to go on and rebuild this controller's signals.
            bool anyGroupEnabled = false;
            foreach (MeGroup g in newValue.groups)
            {
                if (g.enabled)
                    anyGroupEnabled = true;
            }

            // With no group enabled the method returns here, so the controller's existing objects,
            // the counts and the grid are left as they were.
            if (!anyGroupEnabled)
                return;

            // Removes every ME object of this controller, highest configID first. The ToList
            // snapshot means the loop does not enumerate the live list while DeleteObject runs.
            foreach (MeObject existingObject in
                    mExternal._meObjects
                        .Where(x => x.g50ID == selectedController)
                        .ToList()
                        .OrderByDescending(x => x.configID)
                        .ToList())
                DeleteObject(existingObject.configID);

            int idToInsert;
            // Controller 0 is rebuilt from config ID 0; any other controller goes after the last
            // remaining ME object, e.g. with 40 objects left its block starts at ID 40.
            if (selectedController == 0)
                idToInsert = 0;
            else
                idToInsert = mExternal._meObjects.Count;

            // This controller's ME objects were just deleted, so when newValue.index equals
            // selectedController, CreateControllerSignals finds none and inserts the
            // controller-level block at idToInsert.
            CreateControllerSignals(newValue, idToInsert);
            // Groups are passed 1-based (i + 1) because CreateGroupSignals treats 0 as the
            // all-groups entry and does nothing for it. Disabled groups get no signals.
            for (int i = 0; i < mExternal._g50List[selectedController].groups.Count; i++)
            {
                if (mExternal._g50List[selectedController].groups[i].enabled)
                {
                    CreateGroupSignals(mExternal._g50List[selectedController], selectedController, i + 1);
                }
            }

            // Both counts are refreshed from the rebuilt lists before the grid is redrawn, so they
            // match the new totals.
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._meObjects.Count;

            // The grid refresh and the need-save update both receive an empty sender and the
            // incoming event args.
            UpdateSignalsGridView("", e);
            UpdateNeedSave("", e);
        }

        /// <summary>
        /// Updates the op mode.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void UpdateOpMode(object sender, EventArgs e)
        {
            // The setting is stored first because InitializeControllersConfig reads
            // mInternal.operatingModeConfig, through CreateControllerSignals and
            // CreateGroupSignals, while regenerating every signal.
            mInternal.operatingModeConfig = (OperatingMode)sender;

            // ToList makes new lists before InitializeControllersConfig clears the originals, so
            // the old objects survive for RestoreUserConfig. externalSignalNames holds the KNX
            // objects and internalSignalNames the ME objects.
            List<KnxComObject> externalSignalNames = mInternal._knxObjects.ToList();
            List<MeObject> internalSignalNames = mExternal._meObjects.ToList();
            // Regenerates every controller's signals from scratch with the new setting.
            // RestoreUserConfig then receives the pre-rebuild snapshots.
            InitializeControllersConfig();
            RestoreUserConfig(externalSignalNames, internalSignalNames);
        }

        /// <summary>
        /// Updates the fan speed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void UpdateFanSpeed(object sender, EventArgs e)
        {
            // Same sequence as UpdateOpMode. fanSpeedConfig feeds GetSignalsToAdd and
            // CreateSignalsWithParams, so it must be set before the rebuild.
            mInternal.fanSpeedConfig = (FanSpeed)sender;

            // Snapshots are taken before the lists are cleared, as in UpdateOpMode.
            List<KnxComObject> externalSignalNames = mInternal._knxObjects.ToList();
            List<MeObject> internalSignalNames = mExternal._meObjects.ToList();
            InitializeControllersConfig();
            RestoreUserConfig(externalSignalNames, internalSignalNames);
        }

        /// <summary>
        /// Updates the vane position.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void UpdateVanePos(object sender, EventArgs e)
        {
            // Same sequence as UpdateOpMode. vanePositionConfig is read for IU groups during the
            // rebuild, so it must be set before InitializeControllersConfig runs.
            mInternal.vanePositionConfig = (VanePosition)sender;

            List<KnxComObject> externalSignalNames = mInternal._knxObjects.ToList();
            List<MeObject> internalSignalNames = mExternal._meObjects.ToList();
            InitializeControllersConfig();
            RestoreUserConfig(externalSignalNames, internalSignalNames);
        }

        /// <summary>
        /// Updates the remote temperature sensor.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void UpdateTempSensor(object sender, EventArgs e)
        {
            // Same sequence as UpdateOpMode. tempSensorConfig decides whether IU and FU groups get
            // their temperature-sensor signal in the rebuild.
            mInternal.tempSensorConfig = (KnxTempSensor)sender;

            List<KnxComObject> externalSignalNames = mInternal._knxObjects.ToList();
            List<MeObject> internalSignalNames = mExternal._meObjects.ToList();
            // The rebuild runs with the new sensor setting already in place.
            InitializeControllersConfig();
            RestoreUserConfig(externalSignalNames, internalSignalNames);
        }

        /// <summary>
        /// Initializes the controllers configuration.
        /// </summary>
        private void InitializeControllersConfig()
        {
            // updateSignalsMutex is held while both lists are cleared and refilled. The grid and
            // need-save updates run only after it is released.
            updateSignalsMutex.WaitOne();

            // Both lists are emptied, so every config ID is reassigned from 0 in _g50List order.
            mInternal._knxObjects.Clear();
            mExternal._meObjects.Clear();

            int idToInsert;
            // Each controller's block starts at the current ME object count, so blocks follow one
            // another. E.g. a first controller with 13 controller signals and one 17-signal group
            // leaves the next controller starting at 30.
            foreach (MeController g50 in mExternal._g50List)
            {
                bool anyGroupEnabled = false;
                foreach (MeGroup g in g50.groups)
                {
                    if (g.enabled)
                        anyGroupEnabled = true;
                }

                // A controller without any enabled group contributes nothing, not even its
                // controller-level signals.
                if (!anyGroupEnabled)
                    continue;

                idToInsert = mExternal._meObjects.Count;
                CreateControllerSignals(g50, idToInsert);

                for (int i = 0; i < g50.groups.Count; i++)
                {
                    if (g50.groups[i].enabled)
                    {
                        // The controller's own index is passed here, where ModifyController passes
                        // the list position.
                        CreateGroupSignals(g50, g50.index, i + 1);
                    }
                }
            }
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._meObjects.Count;

            updateSignalsMutex.ReleaseMutex();
            UpdateSignalsGridView("", new EventArgs());
            UpdateNeedSave("", new EventArgs());
        }

        /// <summary>
        /// Deletes the controller signals.
        /// </summary>
        /// <param name="g50">The g50.</param>
        private void DeleteControllerSignals(MeController g50)
        {
            // anyGroupEnabled starts true and turns false at the first enabled group. Here it is
            // true only when no group is enabled or the group list is empty.
            bool anyGroupEnabled = true;
            foreach (MeGroup g in g50.groups)
            {
                if (g.enabled)
                    anyGroupEnabled = false;
            }

            // Controller signals are removed only once every group is disabled.
            if (anyGroupEnabled)
                DeleteThisControllerSignals(g50);
        }

        /// <summary>
        /// Creates the controller signals.
        /// </summary>
        /// <param name="g50">The g50.</param>
        /// <param name="configIDOffset">The configID offset.</param>
        /// <returns>System.Int32.</returns>
        public int CreateControllerSignals(MeController g50, int configIDOffset)
        {
            // Inserts only when no ME object carries this controller's index yet; otherwise
            // nothing changes and the offset is returned as given.
            if (mExternal._meObjects
                 .Where(x => x.g50ID == g50.index)
                 .ToList().Count == 0)
            {
                // Incrementamos el idConfig previo a donde vamos a insertar los datos en cantidad los nuevo datos que se van a insertar
                int signalsToAdd = 13;
                // The 13 equals what CreateThisControllerSignals adds to each list: 12 fixed
                // signals plus one operating-mode signal when OpmodeDpt is DPT_20102, DPT_5X or
                // DPT_5X_LEG_ME.
                mInternal.IncrementIdxConfig(configIDOffset - 1, signalsToAdd);
                mExternal.IncrementIdxConfig(configIDOffset - 1, signalsToAdd);

                // Both lists receive the block starting at configIDOffset.
                CreateThisControllerSignals(g50, mInternal.operatingModeConfig, configIDOffset);
                // Sorting both lists by config ID places the new block among the shifted objects.
                // OrderBy is stable, so objects with equal IDs keep their relative order.
                mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
                mExternal._meObjects = mExternal._meObjects.OrderBy(x => x.configID).ToList();

                // Returns the offset plus 10, e.g. 30 for an offset of 20.
                return configIDOffset + 10;
            }

            return configIDOffset;
        }


        /// <summary>
        /// Deletes the this controller signals.
        /// </summary>
        /// <param name="g50">The g50.</param>
        private void DeleteThisControllerSignals(MeController g50)
        {
            // Deletes all of this controller's ME objects, controller-level and group ones alike,
            // from the highest configID down over a ToList snapshot.
            foreach (MeObject existingObject in
                    mExternal._meObjects
                        .Where(x => x.g50ID == g50.index)
                        .ToList()
                        .OrderByDescending(x => x.configID)
                        .ToList())
                DeleteObject(existingObject.configID);
        }

        /// <summary>
        /// Creates the group signals.
        /// </summary>
        /// <param name="g50">The g50.</param>
        /// <param name="selectedController">The selected controller.</param>
        /// <param name="enabledIndex">Index of the enabled.</param>
        public void CreateGroupSignals(MeController g50, int selectedController, int enabledIndex)
        {
            // Si elegimos un grupo - no el ALL groups - configuramos el número de señales y los id en el respectivo método
            if (enabledIndex != 0)
            {
                // enabledIndex is 1-based, so enabledIndex 1 addresses g50.groups[0].
                int index = enabledIndex - 1;

                // System-component groups get no signals and leave all config IDs unchanged.
                if (g50.groups[index].type == MEGroupType.SYS_COMPONENT)
                    return;

                // Calculamos el idConfig listo a donde vaqmos ainsertar los datos
                var idToInsert = CalculteIdToInsert(selectedController, index);

                // Obtenemos cuantas señales se añadirán en este nuevo objeto
                int signalsToAdd = this.GetSignalsToAdd(g50.index, g50.model, g50.compatibility, g50.groups[index], mInternal.operatingModeConfig, mInternal.fanSpeedConfig, mInternal.tempSensorConfig, mInternal.vanePositionConfig);

                // Incrementamos el idConfig previo a donde vamos a insertar los datos en cantidad los nuevo datos que se van a insertar
                mInternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);
                // Both lists are shifted by the same count at the same ID. GetSignalsToAdd must
                // count exactly what CreateSignalsWithParams creates, because that count is the
                // size of the gap.
                mExternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);

                // Invocamos a la creación de señales
                this.CreateSignalsWithParams(g50.index, g50.model, g50.compatibility, g50.groups[index], mInternal.operatingModeConfig, mInternal.fanSpeedConfig, mInternal.tempSensorConfig, mInternal.vanePositionConfig, idToInsert);

                // Order all _knxObjects for correct InsertID.
                mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
                // The ME list is re-sorted the same way as the KNX list.
                mExternal._meObjects = mExternal._meObjects.OrderBy(x => x.configID).ToList();
            }
        }

        /// <summary>
        /// Gets the signals to add.
        /// </summary>
        /// <param name="g50Index">Index of the g50.</param>
        /// <param name="controllerModel">The controller model.</param>
        /// <param name="compatibility">The compatibility.</param>
        /// <param name="group">The group.</param>
        /// <param name="opMode">The op mode.</param>
        /// <param name="fanSpeed">The fan speed.</param>
        /// <param name="tempSensor">The temperature sensor.</param>
        /// <param name="vanePos">The vane position.</param>
        /// <returns>System.Int32.</returns>
        internal int GetSignalsToAdd(int g50Index, ControllerModel controllerModel, CompatibilityMode compatibility, MeGroup group, OperatingMode opMode, FanSpeed fanSpeed, KnxTempSensor tempSensor, VanePosition vanePos)
        {
            // Counts the signals one group adds, from fixed amounts plus blocks gated by group
            // type, controller model, compatibility mode and the operating-mode, fan, vane and
            // sensor settings. E.g. an LC group with DptFanSpeed.DPT_VALUE1, group.fanSpeed 3 and
            // every bit, auto and setback option off counts 2 + 2 + 2 + 4 + 5 + 2 = 17.
            int signalsToAdd = 0;
            signalsToAdd++; // Always
            signalsToAdd++; // Always

            // IU and FU groups get two fixed signals, plus a pair each when Dpt1100Enabled or
            // Dpt5001Enabled is set.
            if (group.type == MEGroupType.IU || group.type == MEGroupType.FU)
            {
                signalsToAdd++; // Always_MEGroupType.IU_FU
                signalsToAdd++; // Always_MEGroupType.IU_FU

                if (opMode.Dpt1100Enabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }

                if (opMode.Dpt5001Enabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }

                // Operating-mode bit objects: 10 when both control and status are on, 5 when only
                // one of them is on, none otherwise.
                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }
                else if (opMode.BitControlEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }
                else if (opMode.BitStatusEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }

                // Always_MEGroupType.IU_FU
                signalsToAdd++; // Always_MEGroupType.IU_FU
                signalsToAdd++;
                // Always_MEGroupType.IU_FU

                if (opMode.EnableSetback && (controllerModel == ControllerModel.AE_200 || controllerModel == ControllerModel.EB_50GU))
                {
                    // Four step signals, counted only for AE_200 and EB_50GU controllers with
                    // setback enabled.
                    signalsToAdd++; // DPT3008_Fields.DPT3008_Increase_Decrease
                    signalsToAdd++; // DPT3008_Fields.DPT3008_Increase_Decrease
                    signalsToAdd++; // DPT3008_Fields.DPT3008_NumberOfSteps
                    signalsToAdd++; // DPT3008_Fields.DPT3008_NumberOfSteps
                }

            }
            else if (group.type == MEGroupType.LC)
            {
                // LC groups get two fixed signals and 6, 3 or 0 bit objects for both, one or
                // neither of bit control and bit status.
                signalsToAdd++;
                signalsToAdd++;

                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }
                else if (opMode.BitControlEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }
                else if (opMode.BitStatusEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }
            else if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                // BU, WH and CEH groups use the IU/FU bit scheme: two fixed signals plus 10, 5 or
                // 0 bit objects.
                signalsToAdd++;
                signalsToAdd++;

                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }
                else if (opMode.BitControlEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }
                else if (opMode.BitStatusEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }


            // Always_MEGroupType.IU_LC_FU
            if (group.type == MEGroupType.IU || group.type == MEGroupType.LC || group.type == MEGroupType.FU)
            {
                // A fan-speed value pair is counted when the group has 2, 3 or 4 speeds and the
                // DPT is DPT_VALUE1 or DPT_VALUE2; any other speed count or DPT value adds none.
                if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE1)
                {
                    if (group.fanSpeed == 4)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                    else if (group.fanSpeed == 3)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                    else if (group.fanSpeed == 2)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                }
                else if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE2)
                {
                    if (group.fanSpeed == 4)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                    else if (group.fanSpeed == 3)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                    else if (group.fanSpeed == 2)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                }


                // Fan bits grow with the speed count. With control and status both on: 4 for more
                // than one speed, 2 more above two and 2 more above three, so a 4-speed group
                // counts 8. With only one of them on, the same group counts 2 + 1 + 1 = 4.
                if (fanSpeed.BitControlEnabled && fanSpeed.BitStatusEnabled)
                {
                    if (group.fanSpeed > 1)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                    if (group.fanSpeed > 2)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                    if (group.fanSpeed > 3)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                }
                else if (fanSpeed.BitControlEnabled)
                {
                    if (group.fanSpeed > 1)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                    if (group.fanSpeed > 2)
                    {
                        signalsToAdd++;
                    }
                    if (group.fanSpeed > 3)
                    {
                        signalsToAdd++;
                    }
                }
                else if (fanSpeed.BitStatusEnabled)
                {
                    if (group.fanSpeed > 1)
                    {
                        signalsToAdd++;
                        signalsToAdd++;
                    }
                    if (group.fanSpeed > 2)
                    {
                        signalsToAdd++;
                    }
                    if (group.fanSpeed > 3)
                    {
                        signalsToAdd++;
                    }
                }

                // Auto fan speed adds a pair only when group.fanSpeed is non-zero.
                if (fanSpeed.AutoEnabled && group.fanSpeed != 0)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            // Always_MEGroupType.IU
            if (group.type == MEGroupType.IU)
            {
                // IU only: a vane value pair for DPT_VALUE1 or DPT_SCALING, none for other DPT
                // values.
                if (vanePos.DptValue == DptVanePosition.DPT_VALUE1)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
                else if (vanePos.DptValue == DptVanePosition.DPT_SCALING)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }

                // Vane auto adds a pair here and another pair after the bit objects, four signals
                // in all.
                if (vanePos.AutoEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }

                // Vane bit objects follow the 10, 5 or 0 rule used for the operating-mode bits.
                if (vanePos.BitControlEnabled && vanePos.BitStatusEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }
                else if (vanePos.BitControlEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }
                else if (vanePos.BitStatusEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                    signalsToAdd++;
                }

                if (vanePos.AutoEnabled)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            // Always_MEGroupType.IU_FU
            if (group.type == MEGroupType.IU || group.type == MEGroupType.FU)
            {
                // A further pair for IU/FU groups and for BU/WH/CEH groups; LC groups get none
                // here.
                signalsToAdd++;
                signalsToAdd++;
            }
            // Always_MEGroupType.BU_WH
            else if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                signalsToAdd++;
                signalsToAdd++;
            }

            if (group.type != MEGroupType.LC)
            {
                // One signal for every group type except LC.
                signalsToAdd++;
            }

            // Always_MEGroupType.IU_FU
            if (group.type == MEGroupType.IU || group.type == MEGroupType.FU)
            {
                // The temperature-sensor signal is counted only for IU and FU groups, and only
                // with the sensor enabled.
                if (tempSensor.Enabled)
                    signalsToAdd++;
            }

            // Always_MEGroupType.IU
            if (group.type == MEGroupType.IU)
            {
                // Two more for IU groups only.
                signalsToAdd++;
                signalsToAdd++;
            }

            {
                // Four signals for every group type, LC included.
                signalsToAdd++;
                signalsToAdd++;
                signalsToAdd++;
                signalsToAdd++;
            }

            if (group.type != MEGroupType.LC)
            {
                // Two for every type except LC.
                signalsToAdd++;
                signalsToAdd++;
            }

            if (group.type == MEGroupType.IU || group.type == MEGroupType.FU)
            {
                // Two for IU and FU groups.
                signalsToAdd++;
                signalsToAdd++;
            }

            // Five signals counted for every group.
            signalsToAdd++; // Always
            signalsToAdd++;
            signalsToAdd++;
            signalsToAdd++;
            signalsToAdd++;

            if (group.type == MEGroupType.IU || group.type == MEGroupType.FU)
            {
                if (opMode.EnableSetback)
                {
                    // The setback enable pair needs setback on and an AE_200 or EB_50GU
                    // controller, the same condition as the four step signals counted earlier.
                    if (controllerModel == ControllerModel.AE_200 || controllerModel == ControllerModel.EB_50GU)
                    {
                        signalsToAdd++; // Bit_SetbackEnabled
                        signalsToAdd++; // Bit_SetbackEnabled_status
                    }
                }
            }

            if (group.type == MEGroupType.IU || group.type == MEGroupType.FU)
            {
                // Dual set-point pairs need group.dualSetPoint and CompatibilityMode.IS2. IU/FU
                // and BU/WH/CEH blocks alternate below. An IS2 dual-set-point IU group gains 6
                // signals, or 10 with setback; a BU, WH or CEH group gains 10 whatever the setback
                // setting.
                if (group.dualSetPoint && compatibility == CompatibilityMode.IS2)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            // Always_MEGroupType.Zone
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                if (group.dualSetPoint && compatibility == CompatibilityMode.IS2)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            if (group.type == MEGroupType.IU || group.type == MEGroupType.FU)
            {
                if (group.dualSetPoint && compatibility == CompatibilityMode.IS2)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            // Always_MEGroupType.Zone
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                if (group.dualSetPoint && compatibility == CompatibilityMode.IS2)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            if (group.type == MEGroupType.IU || group.type == MEGroupType.FU)
            {
                if (group.dualSetPoint && compatibility == CompatibilityMode.IS2)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            // Always_MEGroupType.Zone
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                if (group.dualSetPoint && compatibility == CompatibilityMode.IS2)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            if (group.type == MEGroupType.IU || group.type == MEGroupType.FU)
            {
                // From here the IU/FU pairs also require opMode.EnableSetback, while the BU/WH/CEH
                // pairs do not.
                if (group.dualSetPoint && compatibility == CompatibilityMode.IS2 && opMode.EnableSetback)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            // Always_MEGroupType.Zone
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                if (group.dualSetPoint && compatibility == CompatibilityMode.IS2)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            if (group.type == MEGroupType.IU || group.type == MEGroupType.FU)
            {
                if (group.dualSetPoint && compatibility == CompatibilityMode.IS2 && opMode.EnableSetback)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            // Always_MEGroupType.Zone
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                if (group.dualSetPoint && compatibility == CompatibilityMode.IS2)
                {
                    signalsToAdd++;
                    signalsToAdd++;
                }
            }

            if (group.type == MEGroupType.CEH)
            {
                // One extra signal for CEH groups on AE_200 controllers.
                if (controllerModel == ControllerModel.AE_200)
                {
                    signalsToAdd++;
                }
            }

            if (group.type == MEGroupType.IU || group.type == MEGroupType.LC || group.type == MEGroupType.FU)
            {
                // A closing pair for IU, LC and FU groups.
                signalsToAdd++;
                signalsToAdd++;
            }

            // Traced: an IU group with group.fanSpeed 0, vane DPT_VALUE1 and every optional flag
            // off counts 28. A group type matched by no branch still counts 2 + 1 + 4 + 2 + 5 =
            // 14.
            return signalsToAdd;
        }

        /// <summary>
        /// Deletes the group signals.
        /// </summary>
        /// <param name="g50">The g50.</param>
        /// <param name="enabledIndex">Index of the enabled.</param>
        private void DeleteGroupSignals(MeController g50, int enabledIndex)
        {
            // Si elegimos un grupo - no el ALL groups - configuramos el número de señales y los id en el respectivo método
            if (enabledIndex != 0)
            {
                // enabledIndex 0 (all groups) deletes nothing. Otherwise objects are matched on
                // the controller index and the 0-based groupID enabledIndex - 1, then deleted from
                // the highest configID down.
                int groupIndex = enabledIndex - 1;

                foreach (MeObject existingObject in
                        mExternal._meObjects
                            .Where(x => x.g50ID == g50.index && x.groupID == groupIndex)
                            .ToList()
                            .OrderByDescending(x => x.configID)
                            .ToList())
                    DeleteObject(existingObject.configID);
            }
        }

        /// <summary>
        /// Creates the this controller signals.
        /// </summary>
        /// <param name="g50">The g50.</param>
        /// <param name="opModeConfig">The op mode configuration.</param>
        /// <param name="configID">The configID.</param>
        private void CreateThisControllerSignals(MeController g50, OperatingMode opModeConfig, int configID = -1)
        {
            // configID -1 appends each list's block after that list's own last object. Any other
            // value starts both blocks at the same ID.
            int idToInsert;
            if (configID == -1)
                idToInsert = mInternal._knxObjects.Count;
            else
                idToInsert = configID;
            // Every KNX object takes the controller index as a byte and the next consecutive ID
            // through idToInsert++. The first boolean argument is true only for SBack_Error.
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_Error, (short)idToInsert++, true, true, 0, true, false, -1, false);
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.Unit_running, (short)idToInsert++, false, true, 0, true, false, -1, false);
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_SensorStatus_Room, (short)idToInsert++, false, true, 0, true, false, -1, false);

            // Exactly one operating-mode KNX object is added for DPT_20102, DPT_5X or
            // DPT_5X_LEG_ME. Any other OpmodeDpt adds none, leaving 12 objects per list.
            if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_20102)
            {
                CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_OperatingMode, (short)idToInsert++, false, true, 0, true, false, 0, false); // Enum, don't care about intc
            }
            else if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_5X)
            {
                CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_OperatingModeLegacy, (short)idToInsert++, false, true, 0, true, false, SIG_KNX_ME_S_SBACK_COOLMODE_IC, false); // Enum with CoolMode Both for intc 1 and 2
            }
            else if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_5X_LEG_ME)
            {
                CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_AutoMode, (short)idToInsert++, false, true, 0, true, false, SIG_KNX_ME_S_AUTOMODE_LS, false); // Enum with CoolMode Both for intc 1 and 2
            }

            // The nine remaining KNX objects are added for every controller, whatever the mode.
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_HVACMode_BitControl, (short)idToInsert++, false, true, 0, true, false, -1, false);
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_HVACMode_BitStatus, (short)idToInsert++, false, true, 0, true, false, -1, false);
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPoint_Control, (short)idToInsert++, false, true, 0, true, false, 1, false);
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPoint_Status, (short)idToInsert++, false, true, 0, true, false, 1, false);
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPointCoolingUpDownControl, (short)idToInsert++, false, true, 0, true, false, 3, false);
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPointHeatingUpDownControl, (short)idToInsert++, false, true, 0, true, false, 2, false);
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPointUpDownStatus_LS, (short)idToInsert++, false, true, 0, true, false, 3, false);
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPointStatus_LS, (short)idToInsert++, false, true, 0, true, false, 4, false);
            CreateKNXMEObject(-1, (byte)g50.index, (short)KnxSignalsFixedConfigMeKnx_BySite.SBack_SpaceTemp_Status, (short)idToInsert++, false, true, 0, true, false, -1, false);

            // The counter is reset because it has already moved past the KNX block. It restarts at
            // configID, or at the ME list's own count when appending.
            if (configID == -1)
                idToInsert = mExternal._meObjects.Count;
            else
                idToInsert = configID;

            // C# evaluates arguments left to right, so the first argument and the
            // (short)idToInsert++ argument both get the current ID before the increment. Each ME
            // object therefore carries one ID in both positions.
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, true, 9, 0, -1, false);
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, 11, 1, -1, false);
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, 0, 2, -1, false);

            // The ME mode object follows the same OpmodeDpt choice as the KNX one, so both lists
            // get the same count for a given mode.
            if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_20102)
            {
                mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, SIG_KNX_ME_S_HEATMODE_ATW, 3, -1, false); // Enum, don't care about intc
            }
            else if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_5X)
            {
                mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, SIG_KNX_ME_S_HEATMODE_ATW, 4, -1, false); // Enum with CoolMode Both for intc 1 and 2
            }
            else if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_5X_LEG_ME)
            {
                mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, SIG_KNX_ME_S_HEATMODE_ATW, 5, -1, false); // Enum with CoolMode Both for intc 1 and 2
            }
            // Nine further ME objects close the block for every controller, each taking the next
            // ID.
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, SIG_KNX_ME_C_COOLMODE_ATW, 6, -1, false);
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, SIG_KNX_ME_S_COOLMODE_ATW, 7, -1, false);
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, SIG_KNX_ME_C_ECOMODE_ATW, 8, -1, false);
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, SIG_KNX_ME_S_ECOMODE_ATW, 9, -1, false);
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, SIG_KNX_ME_C_ECOMODE_ATW, 10, -1, false);
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, 3, 11, -1, false);
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, 3, 12, -1, false);
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, 3, 13, -1, false);
            mExternal.CreateMEObject(idToInsert, (short)idToInsert++, -1, (byte)g50.index, true, true, false, 4, 14, -1, false);
        }
    }
}
