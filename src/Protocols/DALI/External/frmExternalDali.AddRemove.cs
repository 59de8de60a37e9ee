/*
 * Keeps the DALI port data in _portList and the device tree view in step while the user adds,
 * deletes, clones and edits ECGs, input devices and their instances. The tree is laid out as port
 * node, then category node (NODE_ECG or NODE_INPUTDEV), then device, then instance, and a node's
 * Index is used directly as the list index at each level. For that reason every operation changes
 * the list and the tree together and in the same order. Helper methods set up the editor panels
 * when one or more items are selected: they merge values the selection shares and show only the
 * panels that fit the selected types. Each change is then passed on to a Create, Remove, Clone or
 * Modify call, with MyEventArgs carrying the port index (and the sensor index for instances) plus
 * a flag.
 */
#region INCLUDES

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DataGridViewAutoFilter;
using QuameTix.Protocols.DALI.Inputs;
using QuameTix.Properties;
using Microsoft.VisualBasic;
using MetroFramework;
using MetroFramework.Controls;
using System.Management;

#endregion

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmExternalDali : Form
    {      
        #region Struct control helpers
        
        /// <summary>
        /// Shows only the input device summary panel and sets the instance-mode radio buttons from
        /// the port's two flags. If both flags are false, all three buttons end up unchecked.
        /// </summary>
        private void LoadInputDeviceSummary(int portIndex)
        {
            SetHiddenPanels(p_inputDeviceSummary);

            rb_instModeEvent.Checked   = _portList[portIndex].EnableInstEvents;
            rb_instModePolling.Checked = _portList[portIndex].EnableInstPoll;
            // Both is checked only when events and polling are both enabled. It is written last,
            // so when the buttons share a group and both flags are true, this final true
            // assignment is the one that stays.
            rb_instModeBoth.Checked = _portList[portIndex].EnableInstEvents && _portList[portIndex].EnableInstPoll;
        }

        /// <summary>
        /// Combines persistent ECG information. Fields whose values differ between the ECGs are cleared.
        /// </summary>
        private void SetCommonECGValues(List<DaliEcg> ecgs)
        {
            // Compares every ECG from index 1 onward with ecgs[0] and only ever clears controls,
            // never fills them. Controls for matching fields keep whatever they held before, so
            // they must already show the first ECG's values. With zero or one ECG the loop does
            // not run and nothing is cleared.
            for (int i = 1; i < ecgs.Count; i++)
            {
                if (ecgs[i].PhysicalMin != ecgs[0].PhysicalMin)
                {                                        
                    // A cleared text box means "values differ". For example, PhysicalMin values of
                    // 10, 10 and 20 clear the box as soon as i reaches 2.
                    tb_ecgPhysMinLvl.Text = "";                    
                }
                if (ecgs[i].MinLevel != ecgs[0].MinLevel)
                {                    
                    nb_ecgMinLevel.Text = "";                    
                }
                if (ecgs[i].MaxLevel != ecgs[0].MaxLevel)
                {
                    nb_ecgMaxLevel.Text = "";                    
                }
                if (ecgs[i].PowerLevel != ecgs[0].PowerLevel)
                {
                    nb_ecgPowerLevel.Text = "";                    
                }
                if (ecgs[i].FailLevel != ecgs[0].FailLevel)
                {
                    nb_ecgSysFail.Text = "";                    
                }
                if (ecgs[i].FadeTime != ecgs[0].FadeTime)
                {                    
                    // Setting SelectedItem to null leaves the combo box blank, so a mixed
                    // selection shows no fade time rather than ecgs[0]'s value.
                    cb_ecgFadeTime.SelectedItem = null;                    
                }
                if (ecgs[i].FadeRate != ecgs[0].FadeRate)
                {
                    cb_ecgFadeRate.SelectedItem = null;
                }
                if (ecgs[i].ProlongMinutes != ecgs[0].ProlongMinutes)
                {                    
                    nb_ecgProlongTime.Text = "";                    
                }
                if (ecgs[i].ToutExecutionTest != ecgs[0].ToutExecutionTest)
                {
                    nb_ecgTestExecutionTout.Text = "";
                }
                if (ecgs[i].TestAvailable != ecgs[0].TestAvailable)
                {
                    // Only this one radio button is unchecked when the auto-test availability
                    // differs.
                    rb_ecgAutoTestEnabled.Checked = false;
                }
                if (ecgs[i].WeeksDurationTest != ecgs[0].WeeksDurationTest)
                {                    
                    nb_ecgDurationTest.Text = "";                    
                }
                if (ecgs[i].DaysFunctionTest != ecgs[0].DaysFunctionTest)
                {                    
                    nb_ecgFunctionTest.Text = "";                    
                }                
                if (ecgs[i].EmgLevelAvailable != ecgs[0].EmgLevelAvailable)
                {
                    // Only the "yes" button is unchecked when emergency-level availability differs
                    // across the selection.
                    rb_emgLevelYes.Checked = false;                    
                }
                if (ecgs[i].MinEmgLevel != ecgs[0].MinEmgLevel)
                {                    
                    tb_ecgMinEmgLvl.Text = "";                    
                }
                if (ecgs[i].MaxEmgLevel != ecgs[0].MaxEmgLevel)
                {                    
                    tb_ecgMaxEmgLvl.Text = "";                    
                }
                if (ecgs[i].EmgLevel != ecgs[0].EmgLevel)
                {
                    nb_ecgEmergLevel.Text = "";
                }
                if (ecgs[i].DimmingCurve != ecgs[0].DimmingCurve)
                {
                    cb_ecgDimmingCurve.SelectedItem = null;
                }
                if (ecgs[i].FastFadeTime != ecgs[0].FastFadeTime)
                {
                    cb_ecgFastFadeTRange.SelectedItem = null;
                }
                if (ecgs[i].MinFastFadeTime != ecgs[0].MinFastFadeTime)
                {
                    tb_ecgMinFastFadeTime.Text = "";
                }
            }
        }

        /// <summary>
        /// Combines persistent instance information. Fields whose values differ between the instances are cleared.
        /// </summary>
        private void SetCommonInstanceValues(List<DaliInstance> instances)
        {
            // First() throws InvalidOperationException on an empty list, so the caller must pass
            // at least one instance. Each later instance is compared with this first one.
            DaliInstance firstInst = instances.First();
            for (int i = 1; i < instances.Count; i++)
            {
                if (firstInst.InstanceNumber != instances[i].InstanceNumber)
                {
                    // Labels show "-" rather than blank to mark a value that differs across the
                    // selection.
                    l_instanceNumber.Text = "-";
                }
                if (firstInst.InstanceActive != instances[i].InstanceActive)
                {
                    // Both buttons of the pair are unchecked so that neither "yes" nor "no" is
                    // shown when the instances disagree.
                    rb_instActiveYes.Checked = false;
                    rb_instActiveNo.Checked = false;
                }
                if (firstInst.Resolution != instances[i].Resolution)
                {
                    l_instanceResolution.Text = "-";
                }
                // OccConfig and LightConfig are read on every instance, whatever its type, so both
                // must be non-null for every element.
                if (firstInst.OccConfig.OccEvEnabled != instances[i].OccConfig.OccEvEnabled)
                {
                    rb_instOccEvOccupiedYes.Checked = false;
                    rb_instOccEvOccupiedNo.Checked = false;
                }
                if (firstInst.OccConfig.RepeatEvEnabled != instances[i].OccConfig.RepeatEvEnabled)
                {
                    rb_instOccEvRepeatYes.Checked = false;
                    rb_instOccEvRepeatNo.Checked = false;
                }
                if (firstInst.OccConfig.VacantEvEnabled != instances[i].OccConfig.VacantEvEnabled)
                {
                    rb_instOccEvVacantYes.Checked = false;
                    rb_instOccEvVacantNo.Checked = false;
                }
                if (firstInst.OccConfig.MovementEvEnabled != instances[i].OccConfig.MovementEvEnabled)
                {
                    rb_instOccEvMovYes.Checked = false;
                    rb_instOccEvMovNo.Checked = false;
                }
                if (firstInst.OccConfig.NoMovementEvEnabled != instances[i].OccConfig.NoMovementEvEnabled)
                {
                    rb_instOccEvNoMovYes.Checked = false;
                    rb_instOccEvNoMovNo.Checked = false;
                }
                if (firstInst.OccConfig.HoldTime != instances[i].OccConfig.HoldTime)
                {
                    nb_instOccHoldtime.Text = "";
                }
                if (firstInst.OccConfig.ReportTime != instances[i].OccConfig.ReportTime)
                {
                    nb_instOccReporttime.Text = "";
                }
                if (firstInst.OccConfig.DeadTime != instances[i].OccConfig.DeadTime)
                {
                    nb_instOccDeadtime.Text = "";
                }

                // The light settings are compared in the same way as the occupancy settings; the
                // panel itself is shown or hidden by EnablePanelsForInstanceType.
                if (firstInst.LightConfig.IlumEvEnabled != instances[i].LightConfig.IlumEvEnabled)
                {
                    rb_instLightEvIllumYes.Checked = false;
                    rb_instLightEvIllumNo.Checked = false;
                }                
                if (firstInst.LightConfig.ReportTime != instances[i].LightConfig.ReportTime)
                {
                    nb_instLightReporttime.Text = "";
                }
                if (firstInst.LightConfig.DeadTime != instances[i].LightConfig.DeadTime)
                {
                    nb_instLightDeadtime.Text = "";
                }
                if (firstInst.LightConfig.HysteresisMin != instances[i].LightConfig.HysteresisMin)
                {
                    nb_instLightHysMin.Text = "";
                }
                if (firstInst.LightConfig.Hysteresis != instances[i].LightConfig.Hysteresis)
                {
                    nb_instLightHys.Text = "";
                }
            }
        }

        /// <summary>
        /// Resets the type-specific panels, then shows a panel only when every selected ECG has
        /// that type.
        /// </summary>
        private void EnablePanelsForECGType(List<DaliEcg> selectedECGs)
        {
            p_emergLights.Visible = false;
            p_ledModules.Visible  = false;
            p_fluorescent.Visible = false;

            // FindIndex returns -1 when no element matches, so -1 means there is no ECG that is
            // not EMERGENCY. An empty list therefore also gives -1 and shows the panel.
            if (selectedECGs.FindIndex(x => x.Type != DaliTypeEcg.EMERGENCY)==-1)
            {
                p_emergLights.Visible = true;
            }

            // Example: a selection of [LED, LED] shows p_ledModules, while [LED, EMERGENCY] shows
            // neither the LED panel nor the emergency panel.
            if(selectedECGs.FindIndex(x => x.Type != DaliTypeEcg.LED) == -1)
            {
                p_ledModules.Visible = true;
            }
        }

        /// <summary>
        /// Enables/Disabled instance panels depanding on the type of Instance.
        /// </summary>
        private void EnablePanelsForInstanceType(List<DaliInstance> selectedInstance)
        {
            // Both panels are hidden first, so a mixed selection of LIGHT and OCCUPANCY instances
            // leaves both hidden.
            p_instanceOccupancy.Visible = false;
            p_instanceLight.Visible = false;            

            // The light panel is shown only when no selected instance has a type other than LIGHT.
            // The same test is used for OCCUPANCY below.
            if (selectedInstance.FindIndex(x => x.Type != DaliInstanceType.LIGHT) == -1)
            {
                p_instanceLight.Visible = true;
            }

            if (selectedInstance.FindIndex(x => x.Type != DaliInstanceType.OCCUPANCY) == -1)
            {
                p_instanceOccupancy.Visible = true;
            }
        }

        #endregion struct
        
        #region EVENTS
        /// <summary>
        /// Shows only the port panel and copies the port's settings into its controls.
        /// </summary>
        private void LoadPortInfo(int portIndex)
        {
            SetHiddenPanels(p_port);
            // ChannelID is cast to DaliPortType only to build the label text, for example "Channel
            // " followed by the port type string.
            l_portDescription.Text = "Channel " + JalvirixDali.GetPortTypeString((DaliPortType)_portList[portIndex].ChannelID);

            cb_updateOnInit.Checked = _portList[portIndex].UpdateOnInit;
            cb_powerBus.Checked = _portList[portIndex].PowerBus;
            cb_enableFailsafe.Checked = _portList[portIndex].EnabledFailsafe;
            // NumericUpDown.Value throws ArgumentOutOfRangeException if the stored level falls
            // outside the control's Minimum and Maximum.
            nb_failsafeLevel.Value = (decimal)_portList[portIndex].FailSafeLevel;
            // This relies on the combo box items being in the same order as the FailSignalMode
            // enum values.
            cb_failSignalMode.SelectedIndex = (int)_portList[portIndex].FailSignalMode;
            nb_timeInterFrame.Value = _portList[portIndex].TimeInterFrame;
        }

        /// <summary>
        /// Runs when the ECG type combo box is validated. It saves the new type for the single
        /// selected ECG, then rebuilds that ECG's tree node text.
        /// </summary>
        private void cb_ecgType_Validated(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode != null)
            {
                int ecgIndex  = tv_devices.SelectedNode.Index;
                // The selected node is an ECG under the ECG category node, so its grandparent is
                // the port node.
                int portIndex = tv_devices.SelectedNode.Parent.Parent.Index;
                
                // This compares the combo index with the enum value, which only works if the combo
                // items follow the DaliTypeEcg order.
                if (cb_ecgType.SelectedIndex == (int)_portList[portIndex].EcgList[ecgIndex].Type) //No changes
                    return;

                bool validECGType = SaveECGInformation(portIndex, ecgIndex, (Control)sender); //Returns false if Ecg type selection failed

                // The node label is Description + " - " + type prefix, with " (address)" added
                // when the address is not -1. For example, Description "Hall" with address 5 gives
                // "Hall - <prefix> (5)".
                string deviceName = _portList[portIndex].EcgList[ecgIndex].Description + " - " + JalvirixDali.GetECGTypePrefix(_portList[portIndex].EcgList[ecgIndex].Type);
                if (_portList[portIndex].EcgList[ecgIndex].ShortAddress != -1)
                {
                    deviceName = deviceName + " (" + _portList[portIndex].EcgList[ecgIndex].ShortAddress + ")";
                }

                // The node text is refreshed even when saving the type failed, so the label
                // matches whatever type the data now holds.
                this.UpdateDeviceTreeView(idx: ecgIndex, nodeType: 0, portIndex: tv_devices.SelectedNode.Parent.Index, newText: deviceName, checkState: _portList[portIndex].EcgList[ecgIndex].Enabled);

                if (validECGType)
                {
                    ModifyECGUpdate(_portList[portIndex].EcgList[ecgIndex], new MyEventArgs(new object[] { portIndex, ecgIndex }));
                }
            }
        }

        /// <summary>
        /// Shared Validated handler for the ECG editor controls. The value of the sender control is
        /// saved into every selected ECG, so one edit applies to the whole multi-selection.
        /// </summary>
        private void EcgControlValidated(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode != null && tv_devices.SelectedNode.Parent != null) //Top level may be selected
            {
                foreach (TreeNode sel in tv_devices.SelectedNodes)
                {
                    // Only nodes with a grandparent (ECG device nodes) are handled. Port and
                    // category nodes in the selection are skipped.
                    if (sel.Parent != null && sel.Parent.Parent != null)
                    {
                        int portIndex = sel.Parent.Parent.Index;
                        int ecgIndex = sel.Index;

                        // ModifyECG is called only for ECGs whose save succeeded, each with its
                        // own port and ECG index.
                        if (SaveECGInformation(portIndex, ecgIndex, (Control)sender))
                        {
                            ModifyECG(_portList[portIndex].EcgList[ecgIndex], new MyEventArgs(new object[] { portIndex, ecgIndex }));
                        }
                    }
                }
            }           
        }

        /// <summary>
        /// Adds nb_ecgToAdd default ECGs to the port whose ECG category node is selected.
        /// </summary>
        private void b_addECG_Click(object sender, EventArgs e)
        {
            // The selected node must be the ECG category node (level 1) under a port. Its parent's
            // index is the port index.
            if (tv_devices.SelectedNode.Level != 1 || tv_devices.SelectedNode.Index != NODE_ECG) //Not on ECG subtree.
            {
                JalvirixLog.WriteError("Unable to b_addECG_Click. Invalid selected node");
                return;
            }
            int portIndex = tv_devices.SelectedNode.Parent.Index;                       

            // The whole batch is refused, not partly added, if it would go over MAX_ECG. A total
            // exactly equal to MAX_ECG is still allowed.
            if (_portList[portIndex].EcgList.Count + nb_ecgToAdd.Value > MAX_ECG)
            {
                MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Max ECG Devices on Port", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The loop counter is compared with the control's decimal Value on each pass.
            for (int i = 0; i < nb_ecgToAdd.Value; i++)
            {
                //2. Create the new ECG data and add it to portlist.
                DaliEcg newECG = new DaliEcg(JalvirixDali.CreateDefaultECG(_portList[portIndex].EcgList)); //We want to avoid a reference copy of the object
                // Index is set to the count before Add, so it equals the ECG's position in the
                // list. For example, a port with 3 ECGs gives the new one Index 3.
                newECG.Index = _portList[portIndex].EcgList.Count;

                // The list is appended before the tree, and both are appended in the same order,
                // so the new node's Index matches the list index used elsewhere.
                _portList[portIndex].EcgList.Add(newECG);

                //1. Add new item in treeview
                tv_devices.Nodes[portIndex].Nodes[NODE_ECG].Nodes.Add(GetECGsTreeNode(newECG));

                //3. Create Device in JalvirixLink
                CreateECG(_portList[portIndex].EcgList.Last(), new MyEventArgs(portIndex, true));
            }

            // The ECG category is expanded so the new nodes are visible.
            tv_devices.Nodes[portIndex].Nodes[NODE_ECG].ExpandAll();   //Expand treeview     
        }

        /// <summary>
        /// Same flow as adding ECGs, but for input devices under the selected NODE_INPUTDEV
        /// category node, limited by MAX_INPUTDEV.
        /// </summary>
        private void b_addSensor_Click(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode.Level != 1 || tv_devices.SelectedNode.Index != NODE_INPUTDEV) //Not on Sensors subtree.
            {
                JalvirixLog.WriteError("Unable to b_addSensor_Click. Invalid selected node");
                return;
            }
            int portIndex = tv_devices.SelectedNode.Parent.Index;

            if (_portList[portIndex].InputDeviceList.Count + nb_sensorsToAdd.Value > MAX_INPUTDEV)
            {
                MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Max Sensors on Port", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            for (int i = 0; i < nb_sensorsToAdd.Value; i++)
            {
                //2. Create the new input device data and add it to portlist.                
                DaliInputDevice newInputDev = new DaliInputDevice(JalvirixDali.CreateDefaultInputDevice(_portList[portIndex].InputDeviceList)); //We want to avoid a reference copy of the object
                // Idx equals the device's position in the list because it is taken from Count
                // before the Add.
                newInputDev.Idx = _portList[portIndex].InputDeviceList.Count;
                _portList[portIndex].InputDeviceList.Add(newInputDev);

                //1. Add new item in treeview
                tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes.Add(GetInputDevicesTreeNode(newInputDev));

                //3. Create Device in JalvirixLink
                CreateInputDevice(_portList[portIndex].InputDeviceList.Last(), new MyEventArgs(portIndex, true));
            }

            tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].ExpandAll();   //Expand treeview  
        }

        /// <summary>
        /// Adds nb_instancesToAdd instances to the selected input device node (level 2 under
        /// NODE_INPUTDEV).
        /// </summary>
        private void b_addInstance_Click(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode.Level != 2 || tv_devices.SelectedNode.Parent.Index != NODE_INPUTDEV) //Not on Sensors subtree.
            {
                JalvirixLog.WriteError("Unable to b_addInstance_Click. Invalid selected node");
                return;
            }
            // The sensor node sits under the input device category, so the port is its
            // grandparent.
            int portIndex  = tv_devices.SelectedNode.Parent.Parent.Index;
            int sensorIndex = tv_devices.SelectedNode.Index;

            // The whole batch is refused if the sensor's instance count plus the requested number
            // is above MAX_INSTANCES.
            if (_portList[portIndex].InputDeviceList[sensorIndex].Instances.Count + nb_instancesToAdd.Value > MAX_INSTANCES)
            {
                MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Max Instances on sensor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            for (int i = 0; i < nb_instancesToAdd.Value; i++)
            {
                //2. Create the new instance data and add it to portlist.                
                DaliInstance newInstance = new DaliInstance(JalvirixDali.CreateDefaultInstance(_portList[portIndex].InputDeviceList[sensorIndex].Instances)); //We want to avoid a reference copy of the object
                // As with ECGs, Index is the list count before Add, so the instance list and the
                // sensor's child nodes stay aligned.
                newInstance.Index = _portList[portIndex].InputDeviceList[sensorIndex].Instances.Count;
                _portList[portIndex].InputDeviceList[sensorIndex].Instances.Add(newInstance);

                //1. Add new item in treeview
                tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes[sensorIndex].Nodes.Add(GetInstanceTreeNode(newInstance));

                //3. Create Device in JalvirixLink
                CreateInstance(_portList[portIndex].InputDeviceList[sensorIndex].Instances.Last(), new MyEventArgs(portIndex, sensorIndex, true));
            }
            // Only this sensor's subtree is expanded.
            tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes[sensorIndex].ExpandAll();   //Expand treeview  
        }

        /// <summary>
        /// Deletes every selected ECG after confirmation. Removal runs from the highest index down
        /// so that indexes not yet handled stay valid.
        /// </summary>
        private void b_deleteECG_Click(object sender, EventArgs e)
        {
            DialogResult result = MetroMessageBox.Show(this, Resources.message_deleteDev, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Any answer other than No or Cancel goes on to delete.
            if (result == DialogResult.No || result == DialogResult.Cancel)
            {
                return;
            }

            //Sort the selected nodes descending.
            List<TreeNode> selNodes = tv_devices.SelectedNodes.ToList().OrderByDescending(x => x.Index).ToList();
                       
            // An empty selection ends here, after the confirmation dialog has already been shown.
            if (selNodes.Count == 0)
            {
                //Nothing Selected.
                return;
            }


            //Verify all succeed.
            if (selNodes.Any(x => x.Level != 2 ) ||
                selNodes.Select(x => x.Parent).Distinct().ToList().Count>1)
            {
                // The delete is refused if any selected node is not a device-level node, or if the
                // nodes come from more than one parent. That makes the single portIndex below
                // valid for all of them.
                return;
            }

            //Get Data.
            int portIndex = selNodes[0].Parent.Parent.Index;            

            // Descending order matters. With ECGs 1 and 3 selected, 3 is removed first; removing 1
            // first would shift the former 3 to index 2, and the node Index would no longer point
            // at the right list entry.
            for (int i = 0; i < selNodes.Count; i++)
            {                
                int ecgIndex = selNodes[i].Index;
                // The data object is read before removal so it can still be passed to RemoveECG
                // afterwards.
                DaliEcg delEcgData = _portList[portIndex].EcgList[ecgIndex];
                RemoveECGFromList(portIndex, delEcgData); //Remove from Portlist and update indexes.                                    

                //Remove info from UI.
                tv_devices.Nodes[portIndex].Nodes[NODE_ECG].Nodes.Remove(selNodes[i]);

                // The flag is true only for the last removal in the batch and false for the
                // others.
                if (i == selNodes.Count - 1)
                {
                    RemoveECG(delEcgData, new MyEventArgs(portIndex, true));
                }
                else
                {
                    RemoveECG(delEcgData, new MyEventArgs(portIndex, false));
                }
            }  

            //Basic update UI.
            tv_devices.SelectedNodes.Clear();
            // Whether the device panel is hidden depends on port A's ECG list only, not on the
            // port where the deletion happened.
            if (tv_devices.Nodes[NODE_PORT_A].Nodes[NODE_ECG].Nodes.Count == 0)
            {
                p_device.Visible = false;
            }
            else
            {
                tv_devices.SelectedNode = tv_devices.Nodes[NODE_PORT_A].Nodes[NODE_ECG];
            }
        }

        /// <summary>
        /// Same descending, single-parent deletion as for ECGs, applied to input devices.
        /// </summary>
        private void b_inputDeviceDelete_Click(object sender, EventArgs e)
        {
            DialogResult result = MetroMessageBox.Show(this, Resources.message_deleteDev, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                //Sort the selected nodes descending.
                List<TreeNode> selNodes = tv_devices.SelectedNodes.ToList().OrderByDescending(x => x.Index).ToList();

                if (selNodes.Count == 0)
                {
                    //Nothing Selected.
                    return;
                }


                //Verify all succeed.
                if (selNodes.Any(x => x.Level != 2) ||
                    selNodes.Select(x => x.Parent).Distinct().ToList().Count > 1)
                {
                    return;
                }

                //Get Data.
                int portIndex = selNodes[0].Parent.Parent.Index;

                for (int i = 0; i < selNodes.Count; i++)
                {
                    int sensorIndex = selNodes[i].Index;
                    DaliInputDevice delData = _portList[portIndex].InputDeviceList[sensorIndex];
                    RemoveInputDeviceFromList(portIndex, delData); //Remove from Portlist and update indexes.                                    

                    //Remove info from UI.
                    tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes.Remove(selNodes[i]);

                    // As for ECGs, only the final RemoveInputDevice call gets the true flag.
                    if (i == selNodes.Count - 1)
                    {
                        RemoveInputDevice(delData, new MyEventArgs(portIndex, true));
                    }
                    else
                    {
                        RemoveInputDevice(delData, new MyEventArgs(portIndex, false));
                    }
                }

                //Basic update UI.
                tv_devices.SelectedNodes.Clear();
                // Only port A's input device count is checked. When devices remain, the selection
                // moves to port A's ECG category node.
                if (tv_devices.Nodes[NODE_PORT_A].Nodes[NODE_INPUTDEV].Nodes.Count == 0)
                {
                    p_inputDevice.Visible = false;
                }
                else
                {
                    tv_devices.SelectedNode = tv_devices.Nodes[NODE_PORT_A].Nodes[NODE_ECG];
                }
            }
        }

        /// <summary>
        /// Deletes selected instances, which must all be level-3 nodes under the same sensor.
        /// </summary>
        private void b_instanceDelete_Click(object sender, EventArgs e)
        {
            DialogResult result = MetroMessageBox.Show(this, Resources.message_deleteDev, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                //Sort the selected nodes descending.
                List<TreeNode> selNodes = tv_devices.SelectedNodes.ToList().OrderByDescending(x => x.Index).ToList();

                if (selNodes.Count == 0)
                {
                    //Nothing Selected.
                    return;
                }


                //Verify all succeed.
                if (selNodes.Any(x => x.Level != 3) ||
                    selNodes.Select(x => x.Parent).Distinct().ToList().Count > 1)
                {
                    return;
                }

                //Get Data.
                int portIndex = selNodes[0].Parent.Parent.Parent.Index;
                // All nodes share one parent, so the sensor index is taken from the first node and
                // applies to every instance.
                int sensorIndex = selNodes[0].Parent.Index;

                for (int i = 0; i < selNodes.Count; i++)
                {
                    // Instances are handled in descending index order, so earlier removals do not
                    // shift the ones still to be removed.
                    int instanceIndex = selNodes[i].Index;
                    DaliInstance delData = _portList[portIndex].InputDeviceList[sensorIndex].Instances[instanceIndex];
                    RemoveInstanceFromList(portIndex, sensorIndex, delData); //Remove from Portlist and update indexes.                                    

                    //Remove info from UI.
                    tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes[sensorIndex].Nodes.Remove(selNodes[i]);

                    if (i == selNodes.Count - 1)
                    {
                        RemoveInstance(delData, new MyEventArgs(portIndex, sensorIndex, true));
                    }
                    else
                    {
                        RemoveInstance(delData, new MyEventArgs(portIndex, sensorIndex, false));
                    }
                }

                //Basic update UI.
                tv_devices.SelectedNodes.Clear();               
                // After the selection is cleared, SelectedNode falls back to the sensor node if it
                // is null, so the sensor stays selected.
                tv_devices.SelectedNode = tv_devices.SelectedNode ?? tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes[sensorIndex];
            }
        }
                
        //Clones the selected ECG to the number of specified devices.
        private void b_ecgClone_Click(object sender, EventArgs e)
        {
            //Pop up a dialog windows to get the number of clones to do.
            using (frmCloneCount cloneCount = new frmCloneCount(MAX_ECG))
            {
                // The dialog is capped at MAX_ECG. Any result other than Cancel carries on, and
                // NumOfDevices is read after the dialog has closed.
                cloneCount.ShowDialog();

                if (cloneCount.DialogResult == DialogResult.Cancel)
                    return;

                //Get values
                int nClones   = cloneCount.NumOfDevices;
                // The selected node is taken to be an ECG device node (level 2), so its
                // grandparent is the port.
                int portIndex = tv_devices.SelectedNode.Parent.Parent.Index;
                int ecgIndex  = tv_devices.SelectedNode.Index;

                //Avoid exceeding 64 devices.
                if (_portList[portIndex].EcgList.Count + nClones > MAX_ECG)
                {
                    MetroMessageBox.Show(this, string.Format(Resources.msg_maxDALIECG,MAX_ECG.ToString()), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // A fresh copy of the source is taken on each pass, and the clone's description is
                // suffixed with the pass number. For example, "Hall" gives "Hall_0", then
                // "Hall_1".
                for (int i = 0; i < nClones; i++)
                {
                    //1. Obtain ECG information that is cloned.
                    DaliEcg cloneFrom = new DaliEcg(_portList[portIndex].EcgList[ecgIndex]);
                    //Get a cloned ECG.
                    DaliEcg cloneFactory = new DaliEcg(JalvirixDali.CloneECG(cloneFrom, _portList[portIndex].EcgList, cloneFrom.Description + "_" + i));

                    //2. Create the new ECG data and add it to portlist
                    _portList[portIndex].EcgList.Add(cloneFactory);

                    //3. Add new item in treeview
                    tv_devices.Nodes[portIndex].Nodes[NODE_ECG].Nodes.Add(GetECGsTreeNode(cloneFactory));

                    //4. Create Device in JalvirixLink
                    if (i == nClones-1)
                        CloneECG(_portList[portIndex].EcgList.Last(), new MyEventArgs(portIndex, true));
                    else
                        CloneECG(_portList[portIndex].EcgList.Last(), new MyEventArgs(portIndex, false));
                }
            }
        }

        /// <summary>
        /// Clones the selected input device nClones times. Each clone's instances are also rebuilt
        /// as child tree nodes.
        /// </summary>
        private void b_inputDeviceClone_Click(object sender, EventArgs e)
        {
            //Pop up a dialog windows to get the number of clones to do.
            using (frmCloneCount cloneCount = new frmCloneCount(MAX_INPUTDEV))
            {
                cloneCount.ShowDialog();

                if (cloneCount.DialogResult == DialogResult.Cancel)
                    return;

                //Get values
                int nClones = cloneCount.NumOfDevices;
                int portIndex = tv_devices.SelectedNode.Parent.Parent.Index;
                int sensorIndex = tv_devices.SelectedNode.Index;

                //Avoid exceeding 64 devices.
                if (_portList[portIndex].InputDeviceList.Count + nClones > MAX_INPUTDEV)
                {
                    MetroMessageBox.Show(this, string.Format(Resources.msg_maxDALIECG, MAX_INPUTDEV.ToString()), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                for (int i = 0; i < nClones; i++)
                {
                    //1. Obtain input device information that is cloned.
                    DaliInputDevice cloneFrom = new DaliInputDevice(_portList[portIndex].InputDeviceList[sensorIndex]);
                    //Get a cloned Input Device.
                    DaliInputDevice cloneFactory = new DaliInputDevice(JalvirixDali.CloneInputDevice(cloneFrom, _portList[portIndex].InputDeviceList, cloneFrom.Description + "_" + i));

                    //2. Create the new input device data and add it to portlist
                    _portList[portIndex].InputDeviceList.Add(cloneFactory);
                    
                    //3. Add new item in treeview
                    tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes.Add(GetInputDevicesTreeNode(cloneFactory));
                    // The device was just appended to both the list and the tree, so the last node
                    // index is also its list index. For example, with 3 existing devices the clone
                    // is at index 2.
                    int rIndex = tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes.Count - 1; //NOde where the device was added.

                    //3.1 Create Instances
                    for (int j = 0; j < _portList[portIndex].InputDeviceList[rIndex].Instances.Count; j++)
                    {                        
                        // The clone's instance nodes are built from the cloned data, so the tree
                        // reflects the instances the clone received.
                        TreeNode instTN = GetInstanceTreeNode(_portList[portIndex].InputDeviceList[rIndex].Instances[j]);
                        tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes[rIndex].Nodes.Add(instTN);

                        //Check add instance depending on the state of the device.
                        if (instTN.Checked)
                        {
                            tv_devices.SetChecked(instTN, TriStateTreeView.CheckState.Checked);
                        }
                        else
                        {
                            tv_devices.SetChecked(instTN, TriStateTreeView.CheckState.Unchecked);
                        }
                    }
                    
                    //4. Create Device in JalvirixLink
                    if (i == nClones - 1)
                        CloneInputDevice(_portList[portIndex].InputDeviceList.Last(), new MyEventArgs(portIndex, true));
                    else
                        CloneInputDevice(_portList[portIndex].InputDeviceList.Last(), new MyEventArgs(portIndex, false));


                }
            }
        }

        #endregion        
    }
}
