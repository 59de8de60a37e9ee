/*
 * Handles the form's events for editing DALI ports shown in tv_devices, whose levels mirror
 * _portList: a port node, category child nodes indexed by NODE_ECG and NODE_INPUTDEV, device
 * nodes, then instance nodes under each input device. Each handler finds port, device and instance
 * indices by walking up from the selected node, so tree order and list order must stay aligned.
 * The handlers then edit a new or stored entry, put it back into _portList and raise ModifyX,
 * ModifyXUpdate or InitializeSinglePort. The removal helpers renumber entries so each stored index
 * keeps matching its list position. Validating handlers reject duplicate names before the
 * Validated handlers commit them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Protocols.DALI.Inputs;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmExternalDali : Form
    {
        #region Event Handlers

        /// <summary>
        /// Adds a user-chosen number of copies of the selected instance (a level-3 node) to its
        /// input device, in both the list and the tree.
        /// </summary>
        private void b_instanceClone_Click(object sender, EventArgs e)
        {
            // The dialog is given MAX_INSTANCES so it can bound the count it offers.
            using (frmCloneCount fcc = new frmCloneCount(MAX_INSTANCES))
            {
                fcc.ShowDialog();

                // Cancel adds nothing and posts nothing.
                if (fcc.DialogResult == DialogResult.Cancel)
                    return;

                // The three indices come from the selected instance node's ancestors: the
                // great-grandparent is the port and the parent is the input device.
                int numOfClones = fcc.NumOfDevices;
                // Port index where clone will be placed
                int portIndex = tv_devices.SelectedNode.Parent.Parent.Parent.Index;
                // Input Device Index
                int inputDeviceIndex = tv_devices.SelectedNode.Parent.Index;
                // Instance Index to clone
                int cloneeIdx = tv_devices.SelectedNode.Index;

                // The limit is checked once for the whole batch, before any clone is added. For
                // example, with a limit of 8 and 5 existing instances, 3 clones reach exactly 8
                // and are allowed, while 4 would make 9 and nothing is added.
                if (_portList[portIndex].InputDeviceList[inputDeviceIndex].Instances.Count + numOfClones > MAX_INSTANCES)
                {
                    MetroFramework.MetroMessageBox.Show(this, string.Format(Properties.Resources.msg_maxDALIECG,MAX_INSTANCES.ToString()),
                                                        "",
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);
                    // Returning here leaves the list and tree untouched, so a batch is never
                    // partly applied.
                    return;
                }

                // Each clone is built from a new DaliInstance copy of the same source instance and
                // is passed the current Instances list, which grows by one each pass. The tree
                // node is added right after the list entry, so node and list positions stay equal.
                // The third event argument is true only on the last pass: for 3 clones the flags
                // are false, false, true. If the count is 0, nothing is posted.
                for (int i = 0; i < numOfClones; i++)
                {
                    //clone instance
                    DaliInstance instance = new DaliInstance(JalvirixDali.CloneInstance(new DaliInstance(_portList[portIndex].InputDeviceList[inputDeviceIndex].Instances[cloneeIdx]), _portList[portIndex].InputDeviceList[inputDeviceIndex].Instances));

                    //add instance to list
                    _portList[portIndex].InputDeviceList[inputDeviceIndex].Instances.Add(instance);

                    // add node with instance to TreeView
                    tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes[inputDeviceIndex].Nodes.Add(GetInstanceTreeNode(instance));


                    // Post cloned instance, flagging the last clone
                    if (i == numOfClones - 1)
                        CloneInstance(_portList[portIndex].InputDeviceList[inputDeviceIndex].Instances.Last(), new MyEventArgs(new object[] { portIndex, inputDeviceIndex, true }));
                    else
                        CloneInstance(_portList[portIndex].InputDeviceList[inputDeviceIndex].Instances.Last(), new MyEventArgs(new object[] { portIndex, inputDeviceIndex, false }));
                }
            }
        }

        /// <summary>
        /// Removes an ECG from a port's list and renumbers the rest so each Index again equals its
        /// list position.
        /// </summary>
        private void RemoveECGFromList(int portIndex, DaliEcg deletedDevice)
        {
            // The ECG is removed by its stored Index, which relies on Index matching its position
            // before the call.
            _portList[portIndex].EcgList.RemoveAt(deletedDevice.Index);

            //Update Index in List
            for (int j = 0; j < _portList[portIndex].EcgList.Count; j++)
            {
                // Only entries after the deleted one shift. Deleting Index 1 from 0,1,2,3 leaves
                // 0,2,3, which becomes 0,1,2.
                if (_portList[portIndex].EcgList[j].Index > deletedDevice.Index)
                {
                    // ECG entries are renumbered by building a new DaliEcg, decrementing it and
                    // storing it back, rather than changing the stored one in place.
                    DaliEcg decDevice = new DaliEcg(_portList[portIndex].EcgList[j]);
                    decDevice.Index--;

                    _portList[portIndex].EcgList[j] = decDevice;
                }
            }
        }

        /// <summary>
        /// Does the same renumbering for input devices, keyed on Idx, but decrements the stored
        /// entries in place.
        /// </summary>
        private void RemoveInputDeviceFromList(int portIndex, DaliInputDevice deletedDevice)
        {
            // As with ECGs, Idx must equal the device's list position before removal.
            _portList[portIndex].InputDeviceList.RemoveAt(deletedDevice.Idx);

            //Update Index in List
            for (int j = 0; j < _portList[portIndex].InputDeviceList.Count; j++)
            {
                // If input device is greater than deleted input device
                if (_portList[portIndex].InputDeviceList[j].Idx > deletedDevice.Idx)
                    // Decrement it by 1
                    _portList[portIndex].InputDeviceList[j].Idx--;
            }
        }

        /// <summary>
        /// Removes one instance from an input device and closes the gap in the remaining Index
        /// values in place.
        /// </summary>
        private void RemoveInstanceFromList(int portIndex, int inputDevIdx, DaliInstance daliInstance)
        {
            _portList[portIndex].InputDeviceList[inputDevIdx].Instances.RemoveAt(daliInstance.Index);

            for (int j = 0; j < _portList[portIndex].InputDeviceList[inputDevIdx].Instances.Count; j++)
            {
                // Only instances whose Index is above the removed one are decremented, so lower
                // indices stay stable.
                if (_portList[portIndex].InputDeviceList[inputDevIdx].Instances[j].Index > daliInstance.Index)
                    _portList[portIndex].InputDeviceList[inputDevIdx].Instances[j].Index--;
            }
        }
        
        /// <summary>
        /// Edits the group membership of the selected ECG node. Its grandparent is the port, and
        /// its own index is the ECG's list position.
        /// </summary>
        private void b_ecgGroups_Click(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode == null)
                return;

            // Get Index of selected node
            int ecgIndex = tv_devices.SelectedNode.Index;

            // Parent Node is group node
            int portIndex = tv_devices.SelectedNode.Parent.Parent.Index;

            // The edit is made on a new DaliEcg built from the stored entry. groupsCopy keeps the
            // original membership to detect a change.
            DaliEcg selectedEcg = new DaliEcg(_portList[portIndex].EcgList[ecgIndex]);

            //initialize a copy of the groups, for comparison at the end
            List<int> groupsCopy = new List<int>(selectedEcg.Groups);

            using (frmEcgGroups efrm = new frmEcgGroups(selectedEcg.Groups, _portList[portIndex].GroupList))
            {
                // The dialog is modal, so the code below runs only after it closes.
                efrm.ShowDialog();

                // The groups are taken even if the dialog was cancelled. The stored entry is
                // replaced only on OK with an ordered difference, so a mere reordering also counts
                // as a change.
                selectedEcg.Groups = efrm.selectedGroups;

                // Check if selected channel has changed
                if (efrm.DialogResult != DialogResult.OK || Enumerable.SequenceEqual(groupsCopy, selectedEcg.Groups))
                    return;

                // The stored entry is replaced before ModifyECG, so the event sees the list's own
                // element.
                _portList[portIndex].EcgList[ecgIndex] = selectedEcg;

                // Update Database
                ModifyECG(_portList[portIndex].EcgList[ecgIndex], new MyEventArgs(new object[] { portIndex, ecgIndex }));
            }
        }
        
        /// <summary>
        /// Edits the scenes of the selected ECG, taking its indices the same way as the groups
        /// handler.
        /// </summary>
        private void b_ecgScenes_Click(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode == null)
                return;

            // Get Index of selected node
            int ecgIndex = tv_devices.SelectedNode.Index;

            // Parent Node is group node
            int portIndex = tv_devices.SelectedNode.Parent.Parent.Index;

            // scenesCopy holds the original scene sequence, taken before the dialog can change it.
            DaliEcg selectedEcg = new DaliEcg(_portList[portIndex].EcgList[ecgIndex]);

            //initialize a copy of the scenes, for comparison at the end
            List<DaliScene> scenesCopy = new List<DaliScene>(selectedEcg.Scenes);

            using (frmEcgScenes esfrm = new frmEcgScenes(selectedEcg.Scenes))
            {
                esfrm.ShowDialog();

                // On OK the edited ECG is always stored, but ModifyECG is raised only when the
                // scene sequence differs in order or content.
                if (esfrm.DialogResult == DialogResult.OK)
                {
                    selectedEcg.Scenes = esfrm.selectedScenes;
                    _portList[portIndex].EcgList[ecgIndex] = selectedEcg;

                    if (!Enumerable.SequenceEqual(scenesCopy, selectedEcg.Scenes))
                    {
                        // Update Database
                        ModifyECG(_portList[portIndex].EcgList[ecgIndex], new MyEventArgs(new object[] { portIndex, ecgIndex}));
                    }
                }
            }
        }
        
        /// <summary>
        /// Shows at most one of the seven detail panels. Each is visible only if it is the panel
        /// passed in, so passing null hides them all.
        /// </summary>
        private void SetHiddenPanels(Panel panel = null)
        {
            p_device.Visible = panel == p_device;
            p_port.Visible = panel == p_port;
            p_group.Visible = panel == p_group;
            p_ecgSummary.Visible = panel == p_ecgSummary;
            p_inputDeviceSummary.Visible = panel == p_inputDeviceSummary;
            p_inputDevice.Visible = panel == p_inputDevice;
            p_instance.Visible = panel == p_instance;
            
            // Makes the passed panel visible even when it is not one of the seven above.
            if (panel != null)
                panel.Visible = true;
        }
        
        /// <summary>
        /// Copies the six port-level controls into the selected node's port and raises ModifyPort
        /// only when at least one control differs from the stored value.
        /// </summary>
        private void PortConfigurationChanged(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode == null)
                return;

            // The port is found from any tree depth. Level 0 is the port itself, level 1 its
            // parent, level 2 its grandparent, and any deeper level its great-grandparent.
            int portIndex;
            // Both Port and Output Device parameters are modified here
            if (tv_devices.SelectedNode.Level == 0)
                portIndex = tv_devices.SelectedNode.Index;
            else if (tv_devices.SelectedNode.Level == 1)
                portIndex = tv_devices.SelectedNode.Parent.Index;
            else if (tv_devices.SelectedNode.Level == 2)
                portIndex = tv_devices.SelectedNode.Parent.Parent.Index;
            else
                portIndex = tv_devices.SelectedNode.Parent.Parent.Parent.Index;

            DaliPort tempPort = new DaliPort(_portList[portIndex]);

            // The fail signal mode is compared as the combo's SelectedIndex against the enum's
            // integer value, so the combo items must follow the enum order. The failsafe level is
            // compared after casting the control's decimal to float.
            if (tempPort.UpdateOnInit != cb_updateOnInit.Checked ||
                tempPort.PowerBus != cb_powerBus.Checked ||
                tempPort.EnabledFailsafe != cb_enableFailsafe.Checked ||
                tempPort.FailSafeLevel != (float)nb_failsafeLevel.Value ||
                (int)tempPort.FailSignalMode != cb_failSignalMode.SelectedIndex ||
                tempPort.TimeInterFrame != (int)nb_timeInterFrame.Value)
            {
                // All six fields are written together on a new DaliPort built from the stored one.
                // That new port then replaces the list entry.
                tempPort.UpdateOnInit = cb_updateOnInit.Checked;
                tempPort.PowerBus = cb_powerBus.Checked;
                tempPort.EnabledFailsafe = cb_enableFailsafe.Checked;
                tempPort.FailSafeLevel = (float)nb_failsafeLevel.Value;
                tempPort.FailSignalMode = (DALIFailSignalMode)cb_failSignalMode.SelectedIndex;
                tempPort.TimeInterFrame = (int)nb_timeInterFrame.Value;

                _portList[portIndex] = tempPort;

                ModifyPort(_portList[portIndex], new MyEventArgs(new object[] { portIndex}));
            }
        }

        /// <summary>
        /// Commits the port settings after the failsafe checkbox loses focus, then reports the
        /// resulting fail signal mode.
        /// </summary>
        private void cb_enableFailsafe_Validated(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode == null)
                return;

            // The port is taken from the selected node's parent, which is the port when a level-1
            // node is selected.
            int portIndex = tv_devices.SelectedNode.Parent.Index;
            // This runs first so _portList holds the current mode before it is read for
            // FailSignalModeChanged.
            PortConfigurationChanged(null, e);
            FailSignalModeChanged(_portList[portIndex].FailSignalMode, new MyEventArgs(new object[] { portIndex}));
        }

        private void b_manageScenes_Click(object sender, EventArgs e)
        {
            // The selected node's parent is taken as the port, so a level-1 node is expected to be
            // selected.
            int portIndex = tv_devices.SelectedNode.Parent.Index;

            // The dialog gets a new list holding the port's ECG entries.
            using (frmDaliScenes frm = new frmDaliScenes(_portList[portIndex].EcgList.ToList()))
            {
                // Store values prior to showdialog for comparison
                List<List<DaliScene>> tempEcgs = new List<List<DaliScene>>();
                // Each ECG's scenes are copied into a separate list before the dialog opens, so
                // later edits to device.Scenes cannot change the snapshot.
                foreach (DaliEcg device in frm.EcgList)
                {
                    // Snapshot i belongs to ECG i. The check after the dialog pairs them by
                    // position, so it relies on the dialog keeping the same ECGs in the same
                    // order.
                    tempEcgs.Add(new List<DaliScene>(device.Scenes));
                }

                // Show dialog
                frm.ShowDialog();

                // If user chooses no, don't update ECG
                if (frm.DialogResult != DialogResult.OK)
                    return;

                // Update Port List
                _portList[portIndex].EcgList = frm.EcgList;

                // Change in device update happened
                bool updateHappened = false;

                // Check if any selected enables has been updated
                for (int i = 0; i < frm.EcgList.Count; i++)
                {
                    // If scenes are not equal, update
                    if (!Enumerable.SequenceEqual(frm.EcgList[i].Scenes, tempEcgs[i]))
                    {
                        // Update Event
                        updateHappened = true;
                    }
                }

                // Update Database
                if (updateHappened)
                    ModifyPort(_portList[portIndex], new MyEventArgs(new object[] { portIndex }));
            }   
        }
        
        /// <summary>
        /// Edits the port's binary inputs. Here the selected node itself is taken as the port.
        /// </summary>
        private void b_manageBI_Click(object sender, EventArgs e)
        {
            // A level-0 port node is expected to be selected, since its Index is used directly as
            // the port index.
            int portIndex = tv_devices.SelectedNode.Index;

            using (frmDaliBinaryInputs bifrm = new frmDaliBinaryInputs(
                _portList[portIndex].BinaryInputs.ToList(),
                _portList[portIndex].EcgList.ToList(),
                _portList[portIndex].GroupList.ToList()))
            {
                // Show dialog
                bifrm.ShowDialog();

                // On OK the new list is stored and ModifyPort is raised without checking for a
                // change. Cancel changes nothing.
                if (bifrm.DialogResult == DialogResult.OK)
                {
                    DaliPort tempPort = new DaliPort(_portList[portIndex]);
                    tempPort.BinaryInputs = bifrm.BinaryInputs;
                    _portList[portIndex] = tempPort;

                    ModifyPort(_portList[portIndex], new MyEventArgs(new object[] { portIndex }));
                }
            }
        }

        /// <summary>
        /// Rejects an ECG name that another ECG on the same port already uses, before the Validated
        /// handler commits it.
        /// </summary>
        private void tb_ecgName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The checks require a node at least two levels deep, so port and category selections
            // skip validation.
            if (tv_devices.SelectedNode != null && tv_devices.SelectedNode.Parent != null && tv_devices.SelectedNode.Parent.Parent!=null)
            {
                int ecgIndex = tv_devices.SelectedNode.Index;
                int portIndex = tv_devices.SelectedNode.Parent.Parent.Index;

                string ecgName = tb_ecgName.Text;

                foreach (DaliEcg ecg in _portList[portIndex].EcgList)
                {
                    // Matching is exact and case-sensitive. The ECG being edited is excluded
                    // through its Index, which must equal its tree position.
                    if (ecg.Description == ecgName && ecg.Index != ecgIndex)
                    {
                        MetroFramework.MetroMessageBox.Show(TopLevelControl, Properties.Resources.msg_unableChangeECGName,
                                                        "",
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);
                        // Setting Cancel keeps focus in the textbox, so tb_ecgName_Validated does
                        // not run with the duplicate.
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same duplicate-name rule to input devices on the port, comparing Description
        /// and excluding the edited device by Idx.
        /// </summary>
        private void tb_inputDeviceDescription_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tv_devices.SelectedNode != null && tv_devices.SelectedNode.Parent != null && tv_devices.SelectedNode.Parent.Parent != null)
            {
                int inpDevIdx = tv_devices.SelectedNode.Index;
                int portIndex = tv_devices.SelectedNode.Parent.Parent.Index;

                string inpDevName = tb_inputDeviceDescription.Text;

                foreach (DaliInputDevice inpDev in _portList[portIndex].InputDeviceList)
                {
                    if (inpDev.Description == inpDevName && inpDev.Idx != inpDevIdx)
                    {
                        MetroFramework.MetroMessageBox.Show(TopLevelControl, Properties.Resources.msg_unableChangeSensorName,
                                                        "",
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }



        /// <summary>
        /// Commits a changed ECG name, refreshes the tree node's text and, when SaveECGInformation
        /// reports it, raises ModifyECGUpdate.
        /// </summary>
        private void tb_ecgName_Validated(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode != null && tv_devices.SelectedNode.Parent != null && tv_devices.SelectedNode.Parent.Parent != null)
            {
                int ecgIndex = tv_devices.SelectedNode.Index;
                int portIndex = tv_devices.SelectedNode.Parent.Parent.Index;

                // Nothing happens when the text equals the stored description, so leaving the
                // field unchanged raises no events.
                if (tb_ecgName.Text != _portList[portIndex].EcgList[ecgIndex].Description)
                {
                    // The return value decides whether ModifyECGUpdate is raised below.
                    bool needsInitialization = SaveECGInformation(portIndex, ecgIndex, (Control)sender);

                    // The node text is built from the stored values after saving, as description,
                    // a dash and the type prefix, plus the short address in parentheses unless it
                    // is -1. For example, address 5 adds " (5)" while -1 adds nothing.
                    string nodeText = _portList[portIndex].EcgList[ecgIndex].Description + " - " + JalvirixDali.GetECGTypePrefix(_portList[portIndex].EcgList[ecgIndex].Type);
                    if (_portList[portIndex].EcgList[ecgIndex].ShortAddress != -1)
                        nodeText += " (" + _portList[portIndex].EcgList[ecgIndex].ShortAddress + ")";

                    // Update TreeView
                    tv_devices.Nodes[portIndex].Nodes[NODE_ECG].Nodes[ecgIndex].Text = nodeText;

                    // Update Database
                    if (needsInitialization)
                        ModifyECGUpdate(_portList[portIndex].EcgList[ecgIndex], new MyEventArgs(new object[] { portIndex, ecgIndex }));
                }
            }
        }

        /// <summary>
        /// Does the same as tb_ecgName_Validated for input devices: save, rebuild the node text,
        /// and raise ModifyInputDeviceUpdate when needed.
        /// </summary>
        private void tb_inputDeviceDescription_Validated(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode != null && tv_devices.SelectedNode.Parent != null && tv_devices.SelectedNode.Parent.Parent != null)
            {
                int inpDevIdx = tv_devices.SelectedNode.Index;
                int portIndex = tv_devices.SelectedNode.Parent.Parent.Index;

                if (tb_inputDeviceDescription.Text != _portList[portIndex].InputDeviceList[inpDevIdx].Description)
                {
                    bool needsInitialization = SaveInputDeviceInformation(portIndex, inpDevIdx, (Control)sender);

                    // Input device nodes show the description and the short address, with no type
                    // prefix. An address of -1 is left out.
                    string nodeText = _portList[portIndex].InputDeviceList[inpDevIdx].Description;
                    if (_portList[portIndex].InputDeviceList[inpDevIdx].ShortAddress != -1)
                        nodeText += " (" + _portList[portIndex].InputDeviceList[inpDevIdx].ShortAddress + ")";

                    // Update TreeView
                    tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes[inpDevIdx].Text = nodeText;

                    // Update Database
                    if (needsInitialization)
                        ModifyInputDeviceUpdate(_portList[portIndex].InputDeviceList[inpDevIdx], new MyEventArgs(new object[] { portIndex, inpDevIdx }));
                }
            }
        }

        /// <summary>
        /// Sets the text and check state of a device node. nodeType selects the category child
        /// under the port, such as NODE_ECG or NODE_INPUTDEV, and idx is the device's position in
        /// it.
        /// </summary>
        private void UpdateDeviceTreeView(int idx, int nodeType, int portIndex, string newText, bool checkState)
        {
            TreeNode nodeToModify = tv_devices.Nodes[portIndex].Nodes[nodeType].Nodes[idx];
            nodeToModify.Text = newText;
            nodeToModify.Checked = checkState;
        }

        /// <summary>
        /// checkState is not applied here. Only the text is updated, and only when it differs from
        /// the current text.
        /// </summary>
        private void UpdateInstanceTreeView(int portIndex, int inputDevIdx, int instanceIdx, string newText, bool checkState)
        {
            TreeNode nodeToModify = tv_devices.Nodes[portIndex].Nodes[NODE_INPUTDEV].Nodes[inputDevIdx].Nodes[instanceIdx];

            // Only update if something has changed
            if (newText != nodeToModify.Text)
                // Update TreeView
                nodeToModify.Text = newText;
        }
        
        private void tb_groupName_Validated(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Runs discovery on a new list holding the current port entries. On OK the whole port list
        /// is replaced and the tree is rebuilt.
        /// </summary>
        private void b_scanDALI_Click(object sender, EventArgs e)
        {
            using (frmDiscoverDali fdd = new frmDiscoverDali(_daliComm, _portList.ToList()))
            {
                if (fdd.ShowDialog() == DialogResult.OK)
                {
                    // The dialog's list replaces _portList entirely, so earlier list entries are
                    // no longer referenced here.
                    _portList = fdd.PortList;

                    // While we add the nodes from another source
                    autoCheckNode = true;
                    // autoCheckNode is true only for the length of this refill.
                    FillPortTreeView();
                    autoCheckNode = false;


                    // Ports are initialized only when the discovery dialog asks for it, and the
                    // click's EventArgs is passed through.
                    if (fdd.NeedInitializeSignals)
                    {
                        InitializePorts(_portList, e);
                    }
                }
            }
        }

        /// <summary>
        /// Clicking the form's background takes focus, which makes a focused edit control run its
        /// Validating and Validated handlers and commit its value.
        /// </summary>
        private void frmExternalDALI_MouseClick(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// The duration and function test boxes can be edited only while automatic testing is
        /// selected.
        /// </summary>
        private void rb_ecgAutoTestEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if(rb_ecgAutoTestEnabled.Checked)
            { 
                nb_ecgDurationTest.Enabled = true;
                nb_ecgFunctionTest.Enabled = true;
            } 
            else
            {
                nb_ecgDurationTest.Enabled = false;
                nb_ecgFunctionTest.Enabled = false;
            }
        }

        /// <summary>
        /// The emergency level box is enabled only while the yes option is checked.
        /// </summary>
        private void rb_emgLevelYes_CheckedChanged(object sender, EventArgs e)
        {
            if(rb_emgLevelYes.Checked)
                nb_ecgEmergLevel.Enabled = true;
            else
                nb_ecgEmergLevel.Enabled = false;
        }

        /// <summary>
        /// Checking the disabled option greys out the power-on level box. Unchecking it enables the
        /// box again.
        /// </summary>
        private void cb_pwrOnDisabled_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_pwrOnDisabled.Checked)
                nb_ecgPowerLevel.Enabled = false;
            else
                nb_ecgPowerLevel.Enabled = true;
        }

        /// <summary>
        /// The system failure level box follows the inverse of its disabled checkbox.
        /// </summary>
        private void cb_failLvlDisabled_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_failLvlDisabled.Checked)
                nb_ecgSysFail.Enabled = false;
            else
                nb_ecgSysFail.Enabled = true;
        }

        /// <summary>
        /// Edits the port's groups and each ECG's group membership in one dialog. Port-wide
        /// initialization is triggered only if something changed.
        /// </summary>
        private void b_manageGroups_Click(object sender, EventArgs e)
        {
            // The selected node's parent is taken as the port.
            int portIndex = tv_devices.SelectedNode.Parent.Index;

            using (frmDaliGroups gfrm = new frmDaliGroups(_portList[portIndex].EcgList.ToList(), _portList[portIndex].GroupList.ToList()))
            {

                // Store values prior to showdialog for comparison
                List<DaliGroup> tempGroups = new List<DaliGroup>(gfrm.groups);

                // Each ECG's group list is copied before the dialog. The later check pairs
                // snapshot i with the new ECG i, so the ECG count and order must not change.
                List<List<int>> tempEcgs = new List<List<int>>();
                for (int i = 0; i < _portList[portIndex].EcgList.Count; i++)
                {
                    tempEcgs.Add(new List<int>(_portList[portIndex].EcgList[i].Groups));
                }

                // Show dialog
                gfrm.ShowDialog();

                // Save information
                if (gfrm.DialogResult == DialogResult.OK)
                {
                    // The dialog's ECG and group lists are placed on a new DaliPort, which
                    // replaces the list entry whether or not anything changed.
                    DaliPort tempPort = new DaliPort(_portList[portIndex]);
                    tempPort.EcgList = gfrm.ecgList;
                    tempPort.GroupList = gfrm.groups;

                    _portList[portIndex] = tempPort;

                    // Change in group update happened
                    bool updateHappened = false;

                    // Check if groups are not the same
                    if (!Enumerable.SequenceEqual(gfrm.groups, tempGroups))
                        updateHappened = true;

                    // Check if any selected groups has been updated
                    for (int i = 0; i < tempEcgs.Count; i++)
                    {
                        // If group lists are not equal, update
                        if (!Enumerable.SequenceEqual(tempEcgs[i], _portList[portIndex].EcgList[i].Groups))
                        {
                            // Update Event
                            updateHappened = true;
                        }
                    }

                    // Update Database
                    if (updateHappened)
                        InitializeSinglePort(_portList[portIndex], new MyEventArgs(new object[] { portIndex, false, false }));
                }
            }
        }

        private void p_device_MouseClick(object sender, MouseEventArgs e)
        {
            p_device.Parent.Focus();
        }

        private void cb_enableFailsafe_CheckedChanged(object sender, EventArgs e)
        {
            nb_failsafeLevel.Enabled = cb_enableFailsafe.Checked;
        }

        /// <summary>
        /// Commits a changed instance type for the selected level-3 instance node, refreshes its
        /// node name, and raises ModifyInstanceUpdate when saving asks for it.
        /// </summary>
        private void cb_instanceType_Validated(object sender, EventArgs e)
        {
            // Only instance nodes, at level 3, are handled.
            if (tv_devices.SelectedNode == null || tv_devices.SelectedNode.Level != 3)
                return;
                
            // Port, device and instance indices are read from the node's great-grandparent, parent
            // and the node itself.
            int portIndex = tv_devices.SelectedNode.Parent.Parent.Parent.Index;
            int devIdx = tv_devices.SelectedNode.Parent.Index;
            int instIdx = tv_devices.SelectedNode.Index;

            // Only update if something changed
            if (cb_instanceType.SelectedIndex == (int)_portList[portIndex].InputDeviceList[devIdx].Instances[instIdx].Type)
                return;

            // Update port to match selected port settings
            bool needsInitialization = SaveInstanceInformation(portIndex, devIdx, instIdx, (Control)sender);

            // Update node
            string nodeName = GetInstanceNodeName(_portList[portIndex].InputDeviceList[devIdx].Instances[instIdx]);

            // Get properties for node
            UpdateInstanceTreeView(portIndex, devIdx, instIdx, nodeName, _portList[portIndex].InputDeviceList[devIdx].Instances[instIdx].Enabled);

            // Update Database
            if (needsInitialization)
                ModifyInstanceUpdate(_portList[portIndex].InputDeviceList[devIdx].Instances[instIdx], new MyEventArgs(new object[] { portIndex, devIdx, instIdx }));

        }

        /// <summary>
        /// Applies an edited instance control to every selected node in the multi-selection. Each
        /// instance saved with a change raises ModifyInstance.
        /// </summary>
        private void InstanceControlValidated(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode == null || tv_devices.SelectedNode.Level != 3)
                return;

            foreach (TreeNode item in tv_devices.SelectedNodes)
            {
                if (tv_devices.SelectedNode.Level == 3)
                {
                    // Each item's indices come from its own ancestors, so instances under
                    // different devices or ports are each resolved correctly.
                    int portIndex = item.Parent.Parent.Parent.Index;
                    int devIdx = item.Parent.Index;
                    int instIdx = item.Index;

                    // Update port to match selected port settings
                    if (SaveInstanceInformation(portIndex, devIdx, instIdx, (Control)sender))
                        // Update Database
                        ModifyInstance(_portList[portIndex].InputDeviceList[devIdx].Instances[instIdx], new MyEventArgs(new object[] { portIndex, devIdx, instIdx }));
                }
            }
        }

        /// <summary>
        /// Handles the instance-mode summary, which applies only when the input device category
        /// node under a port is selected.
        /// </summary>
        private void InstanceMode_Validated(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode != null && tv_devices.SelectedNode.Level == 1 && tv_devices.SelectedNode.Index == NODE_INPUTDEV)
            {
                // At level 1 the parent is the port. A reported change re-initializes that port
                // with the flags false and true.
                int portIndex = tv_devices.SelectedNode.Parent.Index;

                // Update port to match selected port settings
                if (SaveInstanceSummaryInformation(portIndex))
                    InitializeSinglePort(_portList[portIndex], new MyEventArgs(new object[] { portIndex, false, true }));
            }
        }

        /// <summary>
        /// The occupancy hold time box is enabled only while its disable checkbox is clear.
        /// </summary>
        private void cb_instOccHoldtimeDis_CheckedChanged(object sender, EventArgs e)
        {
            nb_instOccHoldtime.Enabled = !cb_instOccHoldtimeDis.Checked;
        }

        private void cb_instOccReporttimeDis_CheckedChanged(object sender, EventArgs e)
        {
            nb_instOccReporttime.Enabled = !cb_instOccReporttimeDis.Checked;
        }

        private void cb_instLightReporttimeDis_CheckedChanged(object sender, EventArgs e)
        {
            nb_instLightReporttime.Enabled = !cb_instLightReporttimeDis.Checked;
        }

        /// <summary>
        /// Opens calibration for the selected level-3 instance.
        /// </summary>
        private void b_instLightCalibration_Click(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode == null || tv_devices.SelectedNode.Level != 3)
                return;

            int portIndex = tv_devices.SelectedNode.Parent.Parent.Parent.Index;
            int inpDevIdx = tv_devices.SelectedNode.Parent.Index;
            int instanceIdx = tv_devices.SelectedNode.Index;

            CheckInstanceCalibration(portIndex, inpDevIdx, instanceIdx);
        }

        /// <summary>
        /// The calibration dialog receives a new DaliInstance built from the stored one, plus the
        /// port's event and poll flags. No result is read back, so _portList is not changed here.
        /// </summary>
        private void CheckInstanceCalibration(int portIndex, int inpDevIdx, int instanceIdx)
        {
            using (frmInstanceCalibration fic = new frmInstanceCalibration(new DaliInstance(_portList[portIndex].InputDeviceList[inpDevIdx].Instances[instanceIdx]), _portList[portIndex].EnableInstEvents, _portList[portIndex].EnableInstPoll))
            {
                fic.ShowDialog();
            }
        }
        #region Events
        /// <summary>
        /// Snaps a dead time value to a multiple of 50 using JalvirixMath.RoundOff.
        /// </summary>
        private void DeadTimeValueChanged(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;

            // The exact-type check skips any control that is not precisely NumericBoxEx, including
            // derived types.
            if (ctrl.GetType() == typeof(NumericBoxEx))
            {
                NumericBoxEx nbex = (NumericBoxEx)ctrl;

                // Values that are already multiples of 50 are left alone. If setting Value fires
                // this handler again, the check ends the repeat, because the rounded value passes
                // it.
                if (nbex.Value % 50 != 0)
                {
                    nbex.Value = JalvirixMath.RoundOff(nbex.Value, 50);
                }
            }
        }

        /// <summary>
        /// Snaps a hold time to a multiple of 10, with 1 kept as an allowed value.
        /// </summary>
        private void HoldTimeValueChanged(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;

            if (ctrl.GetType() == typeof(NumericBoxEx))
            {
                NumericBoxEx nbex = (NumericBoxEx)ctrl;

                // The value 1 is exempt, so the minimum survives even though it is not a multiple
                // of 10.
                if (nbex.Value % 10 != 0 && nbex.Value != 1)
                {
                    decimal val = JalvirixMath.RoundOff(nbex.Value, 10);

                    // A value that rounds to 0 becomes 1 instead, so the hold time never lands on
                    // zero.
                    if (val == 0) nbex.Value = 1; //Min value if round goes to 0
                    else nbex.Value = val;
                }
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer's components container only on an explicit dispose, then lets the
        /// base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
