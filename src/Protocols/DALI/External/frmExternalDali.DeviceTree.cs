/*
 * Keeps the external DALI form's device tree in step with a private list of DALI ports and the
 * license limits set by the Initialize methods. The tree has a channel root for each port, then an
 * "ECG" and an optional "Sensors" category, then the devices, and under each sensor its instances.
 * Selecting a node dispatches by depth to the loader for a port, a summary, a device or an
 * instance. Checking a node copies the matching ECG, sensor or instance, sets its Enabled flag
 * from the tri-state check, stores the copy back and raises its enable handler, with counters
 * marking the last child of a cascade. The expand, collapse and select handlers keep the scroll
 * position and block grayed nodes, and a collapsing flag cancels check changes until the next
 * mouse release.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using MetroFramework.Components;
using MetroFramework.Forms;

#endregion

namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Windows Form window that process the user's DALI-2 external device accesses.
    /// </summary>
    public partial class frmExternalDali : Form
    {
        #region Tooltips

        /// <summary>
        /// Sets the tooltips of the DALI screen controls.
        /// </summary>
        private void SetCustomTooltips()
        {
            // Each control gets its tooltip text from a resource string, and some radio button
            // pairs are given the same string for both buttons.
            tt_externalDALI.SetToolTip(b_scanDALI, Resources.tooltip_dl_b_scanDALI);
            tt_externalDALI.SetToolTip(tb_ecgName, Resources.tooltip_dl_tb_ecgName);
            tt_externalDALI.SetToolTip(cb_ecgType, Resources.tooltip_dl_cb_ecgType);
            tt_externalDALI.SetToolTip(tb_ecgPhysMinLvl, Resources.tooltip_dl_tb_ecgPhysMinLvl);
            tt_externalDALI.SetToolTip(nb_ecgMinLevel, Resources.tooltip_dl_nb_ecgMinLevel);
            tt_externalDALI.SetToolTip(nb_ecgMaxLevel, Resources.tooltip_dl_nb_ecgMaxLevel);
            tt_externalDALI.SetToolTip(nb_ecgPowerLevel, Resources.tooltip_dl_nb_ecgPowerLevel);
            tt_externalDALI.SetToolTip(nb_ecgSysFail, Resources.tooltip_dl_nb_ecgSysFail);
            tt_externalDALI.SetToolTip(cb_ecgFadeTime, Resources.tooltip_dl_cb_ecgFadeTime);
            tt_externalDALI.SetToolTip(cb_ecgFadeRate, Resources.tooltip_dl_cb_ecgFadeRate);
            tt_externalDALI.SetToolTip(b_ecgGroups, Resources.tooltip_dl_b_ecgGroups);
            tt_externalDALI.SetToolTip(b_ecgScenes, Resources.tooltip_dl_b_ecgScenes);
            tt_externalDALI.SetToolTip(nb_ecgProlongTime, Resources.tooltip_dl_nb_ecgProlongTime);
            tt_externalDALI.SetToolTip(nb_ecgTestExecutionTout, Resources.tooltip_dl_nb_ecgTestExecutionTout);
            tt_externalDALI.SetToolTip(rb_ecgAutoTestEnabled, Resources.tooltip_dl_rb_ecgAutoTestEnabled);
            tt_externalDALI.SetToolTip(rb_ecgAutoTestDisabled, Resources.tooltip_dl_rb_ecgAutoTestEnabled);
            tt_externalDALI.SetToolTip(nb_ecgDurationTest, Resources.tooltip_dl_nb_ecgDurationTest);
            tt_externalDALI.SetToolTip(nb_ecgFunctionTest, Resources.tooltip_dl_nb_ecgFunctionTest);
            tt_externalDALI.SetToolTip(rb_emgLevelYes, Resources.tooltip_dl_rb_emgLevelYes);
            tt_externalDALI.SetToolTip(rb_emgLevelNo, Resources.tooltip_dl_rb_emgLevelYes);
            tt_externalDALI.SetToolTip(tb_ecgMinEmgLvl, Resources.tooltip_dl_tb_ecgMinEmgLvl);
            tt_externalDALI.SetToolTip(tb_ecgMaxEmgLvl, Resources.tooltip_dl_tb_ecgMaxEmgLvl);
            tt_externalDALI.SetToolTip(nb_ecgEmergLevel, Resources.tooltip_dl_nb_ecgEmergLevel);
            tt_externalDALI.SetToolTip(cb_ecgDimmingCurve, Resources.tooltip_dl_cb_ecgDimmingCurve);
            tt_externalDALI.SetToolTip(cb_ecgFastFadeTRange, Resources.tooltip_dl_nb_ecgFastFadeTRange);
            tt_externalDALI.SetToolTip(tb_ecgMinFastFadeTime, Resources.tooltip_dl_tb_ecgMinFastFadeTime);
            tt_externalDALI.SetToolTip(b_addECG, Resources.tooltip_dl_b_addECG);
            tt_externalDALI.SetToolTip(b_ecgDelete, Resources.tooltip_dl_b_ecgDelete);
            tt_externalDALI.SetToolTip(nb_ecgToAdd, Resources.tooltip_dl_nb_ecgToAdd);
            tt_externalDALI.SetToolTip(b_manageGroups, Resources.tooltip_dl_b_manageGroups);
            tt_externalDALI.SetToolTip(b_manageScenes, Resources.tooltip_dl_b_manageScenes);
            tt_externalDALI.SetToolTip(cb_updateOnInit, Resources.tooltip_dl_cb_updateOnInit);
            tt_externalDALI.SetToolTip(nb_timeInterFrame, Resources.tooltip_nb_timeInterFrame);
            tt_externalDALI.SetToolTip(cb_enableFailsafe, Resources.tooltip_cb_enableFailsafe);
            tt_externalDALI.SetToolTip(nb_failsafeLevel, Resources.tooltip_nb_failsafeLevel);
            tt_externalDALI.SetToolTip(tb_inputDeviceDescription, Resources.tt_tb_inputDeviceDescription);
            tt_externalDALI.SetToolTip(nb_sensorsToAdd, Resources.tt_nb_sensorsToAdd);
            tt_externalDALI.SetToolTip(b_addSensor, Resources.tt_b_addSensor);
            tt_externalDALI.SetToolTip(b_inputDeviceDelete, Resources.tt_b_inputDeviceDelete);
            tt_externalDALI.SetToolTip(b_inputDeviceClone, Resources.tt_b_inputDeviceClone);
            tt_externalDALI.SetToolTip(rb_instModePolling, Resources.tt_rb_instMode);
            tt_externalDALI.SetToolTip(rb_instModeEvent, Resources.tt_rb_instMode);
            tt_externalDALI.SetToolTip(rb_instModeBoth, Resources.tt_rb_instMode);
            tt_externalDALI.SetToolTip(b_addInstance, Resources.tt_b_addInstance);
            tt_externalDALI.SetToolTip(nb_instancesToAdd, Resources.tt_nb_instancesToAdd);
            tt_externalDALI.SetToolTip(cb_instanceType, Resources.tt_cb_instanceType);
            tt_externalDALI.SetToolTip(rb_instActiveYes, Resources.tt_rb_instActive);
            tt_externalDALI.SetToolTip(rb_instActiveNo, Resources.tt_rb_instActive);
            tt_externalDALI.SetToolTip(b_instanceDelete, Resources.tt_b_instanceDelete);
            tt_externalDALI.SetToolTip(b_instanceClone, Resources.tt_b_instanceClone);
            tt_externalDALI.SetToolTip(rb_instOccEvOccupiedYes, Resources.tt_rb_instOccEvOccupied);
            tt_externalDALI.SetToolTip(rb_instOccEvOccupiedNo, Resources.tt_rb_instOccEvOccupied);
            tt_externalDALI.SetToolTip(rb_instOccEvVacantYes, Resources.tt_rb_instOccEvVacant);
            tt_externalDALI.SetToolTip(rb_instOccEvVacantNo, Resources.tt_rb_instOccEvVacant);
            tt_externalDALI.SetToolTip(rb_instOccEvRepeatYes, Resources.tt_rb_instOccEvRepeat);
            tt_externalDALI.SetToolTip(rb_instOccEvRepeatNo, Resources.tt_rb_instOccEvRepeat);
            tt_externalDALI.SetToolTip(rb_instOccEvMovYes, Resources.tt_rb_instOccEvMov);
            tt_externalDALI.SetToolTip(rb_instOccEvMovNo, Resources.tt_rb_instOccEvMov);
            tt_externalDALI.SetToolTip(rb_instOccEvNoMovYes, Resources.tt_rb_instOccEvNoMov);
            tt_externalDALI.SetToolTip(rb_instOccEvNoMovNo, Resources.tt_rb_instOccEvNoMov);
            tt_externalDALI.SetToolTip(nb_instOccHoldtime, Resources.tt_nb_instOccHoldtime);
            tt_externalDALI.SetToolTip(cb_instOccHoldtimeDis, Resources.tt_cb_instOccHoldtimeDis);
            tt_externalDALI.SetToolTip(nb_instOccReporttime, Resources.tt_nb_instOccReporttime);
            tt_externalDALI.SetToolTip(cb_instOccReporttimeDis, Resources.tt_cb_instOccReporttimeDis);
            tt_externalDALI.SetToolTip(nb_instOccDeadtime, Resources.tt_nb_instOccDeadtime);
            tt_externalDALI.SetToolTip(rb_instLightEvIllumYes, Resources.tt_rb_instLightEvIllum);
            tt_externalDALI.SetToolTip(rb_instLightEvIllumNo, Resources.tt_rb_instLightEvIllum);
            tt_externalDALI.SetToolTip(nb_instLightReporttime, Resources.tt_nb_instLightReporttime);
            tt_externalDALI.SetToolTip(cb_instLightReporttimeDis, Resources.tt_cb_instLightReporttimeDis);
            tt_externalDALI.SetToolTip(nb_instLightDeadtime, Resources.tt_nb_instLightDeadtime);
            tt_externalDALI.SetToolTip(nb_instLightHysMin, Resources.tt_nb_instLightHysMin);
            tt_externalDALI.SetToolTip(nb_instLightHys, Resources.tt_nb_instLightHys);
        }
        #endregion

        internal void InitializeComms(JalvirixComm.V6CommObject mComm)
        {
            _mComm = mComm;
            _daliComm.InitializeComms(_mComm);
            _daliComm.InternalProtocol = _internalProtocol;
        }

        internal void InitializeInternalProtocol(Internal_Protocol internalProtocol)
        {
            _internalProtocol = internalProtocol;
        }

        /// <summary>
        /// Stores the license limits; _portsCount later decides in FillPortTreeView whether the
        /// second channel node is filled or removed.
        /// </summary>
        internal void InitializeLicense(int maxECGs, int portsCount, int maxPorts, int maxInputDevices)
        {
            _maxECG = maxECGs;
            _maxPorts = maxPorts;
            _portsCount = portsCount;
            _maxInputDevices = maxInputDevices;
        }

        /// <summary>
        /// Builds a new list and passes each port through the DaliPort constructor that takes a
        /// port, so adding, removing or replacing entries in the form's list leaves the caller's
        /// list unchanged.
        /// </summary>
        internal void InitializePortArray(List<DaliPort> ports)
        {
            _portList = new List<DaliPort>();
            for (int i = 0; i < ports.Count; i++)
                _portList.Add(new DaliPort(ports[i]));
        }

        /// <summary>
        /// The tree must already hold root nodes at NODE_PORT_A and NODE_PORT_B, since FillPortNode
        /// only fills existing roots. With a license for one port, a second root that is still
        /// present is removed, so only channel A is left.
        /// </summary>
        internal void FillPortTreeView()
        {
            FillPortNode(NODE_PORT_A);
            if (_portsCount > 1)
                FillPortNode(NODE_PORT_B);
            else if (tv_devices.Nodes.Count > 1)
                tv_devices.Nodes[NODE_PORT_B].Remove();
            // Both SelectedNode and the SelectedNodes collection are set, because the multi-select
            // code reads the collection while the selection handler reads SelectedNode.
            tv_devices.SelectedNodes.Clear();
            tv_devices.SelectedNode = tv_devices.Nodes[NODE_PORT_A];
            tv_devices.SelectedNodes.Add(tv_devices.Nodes[NODE_PORT_A]);
            // Calling the handler directly with null arguments works because it reads only
            // tv_devices.SelectedNode, so the port A panel loads without a user click.
            tv_devices_AfterSelect(null, null);
            tv_devices.Focus();
        }

        /// <summary>
        /// The root at portNumber is labelled from _portList[portNumber], so the list order must
        /// match the root node order. "ECG" is added before "Sensors", and the NODE_ECG and
        /// NODE_INPUTDEV lookups and the 0 and 1 cases in CheckNode depend on that order.
        /// </summary>
        private void FillPortNode(int portNumber)
        {
            tv_devices.Nodes[portNumber].Nodes.Clear();
            tv_devices.Nodes[portNumber].Text = "DALI Channel " +
                                                JalvirixDali.GetPortTypeString((DaliPortType) _portList[portNumber].ChannelID);
            tv_devices.Nodes[portNumber].Nodes.Add("ECG");
            for (int i = 0; i < _portList[portNumber].EcgList.Count; i++)
            {
                TreeNode child = GetECGsTreeNode(_portList[portNumber].EcgList[i]);
                tv_devices.Nodes[portNumber].Nodes[NODE_ECG].Nodes.Add(child);
                // The tri-state view is given the state only after the node belongs to the tree,
                // mirroring the plain Checked flag copied from ecg.Enabled.
                if (child.Checked)
                    tv_devices.SetChecked(child, TriStateTreeView.CheckState.Checked);
                else
                    tv_devices.SetChecked(child, TriStateTreeView.CheckState.Unchecked);
            }

            // When the OEM flag is off, no "Sensors" category is created, so only the ECG branch
            // ever appears under a channel.
            if (JalvirixOem.DaliInputDevicesEnabled)
            {
                tv_devices.Nodes[portNumber].Nodes.Add("Sensors");
                for (int i = 0; i < _portList[portNumber].InputDeviceList.Count; i++)
                {
                    TreeNode child = GetInputDevicesTreeNode(_portList[portNumber].InputDeviceList[i]);
                    tv_devices.Nodes[portNumber].Nodes[NODE_INPUTDEV].Nodes.Add(child);
                    if (child.Checked)
                        tv_devices.SetChecked(child, TriStateTreeView.CheckState.Checked);
                    else
                        tv_devices.SetChecked(child, TriStateTreeView.CheckState.Unchecked);
                    for (int j = 0; j < _portList[portNumber].InputDeviceList[i].Instances.Count; j++)
                    {
                        TreeNode grandChild = GetInstanceTreeNode(_portList[portNumber].InputDeviceList[i].Instances[j]);
                        // Nodes[i] is the sensor added just above, because sensor nodes are
                        // appended in InputDeviceList order starting from an empty category.
                        tv_devices.Nodes[portNumber].Nodes[NODE_INPUTDEV].Nodes[i].Nodes.Add(grandChild);
                        if (grandChild.Checked)
                            tv_devices.SetChecked(grandChild, TriStateTreeView.CheckState.Checked);
                        else
                            tv_devices.SetChecked(grandChild, TriStateTreeView.CheckState.Unchecked);
                    }
                }
            }
        }

        /// <summary>
        /// The node key is "ECG " plus the index; the text is the description, " - ", the type
        /// prefix and, when the short address isn't -1, the address in brackets. For example a
        /// description "Hall" with address 5 gives "Hall - " + prefix + " (5)", and with address -1
        /// gives "Hall - " + prefix.
        /// </summary>
        private TreeNode GetECGsTreeNode(DaliEcg ecg)
        {
            TreeNode result = new TreeNode();
            result.Name = "ECG " + ecg.Index;
            result.Text = ecg.Description;
            result.Text += " - " + JalvirixDali.GetECGTypePrefix(ecg.Type);
            if (ecg.ShortAddress != -1)
                result.Text += " (" + ecg.ShortAddress + ")";
            result.Checked = ecg.Enabled;
            return result;
        }

        /// <summary>
        /// Uses the same scheme as ECG nodes without a type prefix: description "Door" with address
        /// 12 gives "Door (12)", and address -1 leaves just "Door".
        /// </summary>
        private TreeNode GetInputDevicesTreeNode(DALI.Inputs.DaliInputDevice inputDevice)
        {
            TreeNode result = new TreeNode();
            result.Name = "Sensor " + inputDevice.Idx;
            result.Text = inputDevice.Description;
            if (inputDevice.ShortAddress != -1)
                result.Text += " (" + inputDevice.ShortAddress + ")";
            result.Checked = inputDevice.Enabled;
            return result;
        }

        /// <summary>
        /// Name and Text are both the numbered type label, so an instance node shows its type and
        /// not its position.
        /// </summary>
        private TreeNode GetInstanceTreeNode(DALI.Inputs.DaliInstance instance)
        {
            return new TreeNode {
                                    Name = GetInstanceNodeName(instance),
                                    Text = GetInstanceNodeName(instance),
                                    Checked = instance.Enabled
                                };
        }

        /// <summary>
        /// Any type not listed in the switch gives an empty label.
        /// </summary>
        private string GetInstanceNodeName(DALI.Inputs.DaliInstance instance)
        {
            string result = "";
            switch (instance.Type)
            {
                case DALI.Inputs.DaliInstanceType.PUSH_BUTTONS:
                    result = "1: Push Buttons";
                    break;
                case DALI.Inputs.DaliInstanceType.ABSOLUTE_ID:
                    result = "2: Absolute Input Device";
                    break;
                case DALI.Inputs.DaliInstanceType.OCCUPANCY:
                    result = "3: Occupancy Instance";
                    break;
                case DALI.Inputs.DaliInstanceType.LIGHT:
                    result = "4: Light Instance";
                    break;
                case DALI.Inputs.DaliInstanceType.UNKNOWN:
                    result = "Unknown";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Lets the system draw every node in its standard way even though the control raises
        /// DrawNode.
        /// </summary>
        private void tv_devices_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// The delete button is turned off first and is left off unless a loader enables it again.
        /// The channel index is found by walking up Parent links to the root: one step for a
        /// category, two for a device, three for an instance. Exceptions are logged and not
        /// rethrown, so the panel keeps whatever the loader had set before it failed.
        /// </summary>
        private void tv_devices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Exception exception = null;
            b_ecgDelete.Enabled = false;
            try
            {
                int channelIndex; //DALI channel number
                // With no selected node, reading Level throws, and the catch below logs it.
                switch (tv_devices.SelectedNode.Level)
                {
                    case 0: //Port node (DALI Channel 1 or DALI Channel 2)
                        LoadPortInfo(tv_devices.SelectedNode.Index);
                        break;
                    case 1: //ECG or INPUT_DEVICE node
                        channelIndex = tv_devices.SelectedNode.Parent.Index;
                        // The ECG summary loader takes no channel index, unlike the sensor summary
                        // loader below.
                        if (tv_devices.SelectedNode.Index == NODE_ECG)
                            LoadECGSummary();
                        else if (tv_devices.SelectedNode.Index == NODE_INPUTDEV)
                            LoadInputDeviceSummary(channelIndex);
                        break;
                    case 2: //ECG or INPUT_DEVICE CHILD (ECG 0, ECG 1...)
                        channelIndex = tv_devices.SelectedNode.Parent.Parent.Index;
                        if (tv_devices.SelectedNode.Parent.Index == NODE_ECG)
                            LoadECGInformation(tv_devices.SelectedNode, tv_devices.SelectedNodes, channelIndex);
                        else if (tv_devices.SelectedNode.Parent.Index == NODE_INPUTDEV)
                            LoadInputDeviceParameters(tv_devices.SelectedNode, tv_devices.SelectedNodes, channelIndex);
                        break;
                    // For an instance, Parent.Index is the sensor's position in its category. For
                    // example, the first instance of the second sensor on channel B gives
                    // channelIndex = 1 and inputDeviceIndex = 1, provided the sensors are in
                    // order.
                    case 3: //Input device child (INSTANCE 0)
                        channelIndex = tv_devices.SelectedNode.Parent.Parent.Parent.Index;
                        int inputDeviceIndex = tv_devices.SelectedNode.Parent.Index;
                        LoadInstanceParameters(tv_devices.SelectedNode, tv_devices.SelectedNodes, channelIndex,
                                               inputDeviceIndex);
                        break;
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            finally
            {
                if (exception != null)
                    JalvirixLog.WriteError("Loading ECG params", exception);
            }
        }

        /// <summary>
        /// A node painted GrayText cannot be expanded. TopNode is saved here so that AfterExpand
        /// can put the scroll position back where it was.
        /// </summary>
        private void tv_devices_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (SystemColors.GrayText == e.Node.ForeColor)
                e.Cancel = true;
            topNode = tv_devices.TopNode;
        }

        private void tv_devices_AfterExpand(object sender, TreeViewEventArgs e)
        {
            tv_devices.TopNode = topNode;
        }

        /// <summary>
        /// Saves the scroll position and raises the collapsing flag, which makes BeforeCheck cancel
        /// any check change until a mouse button is released.
        /// </summary>
        private void tv_devices_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            topNode = tv_devices.TopNode;      
            collapsing = true;
        }

        /// <summary>
        /// After restoring TopNode, EnsureVisible on the first channel root may scroll again so
        /// that this root is on screen.
        /// </summary>
        private void tv_devices_AfterCollapse(object sender, TreeViewEventArgs e)
        {            
            tv_devices.TopNode = topNode;
            tv_devices.Nodes[NODE_PORT_A].EnsureVisible();
        }

        /// <summary>
        /// A node painted GrayText cannot be selected, matching the expand rule above.
        /// </summary>
        private void tv_devices_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (SystemColors.GrayText == e.Node.ForeColor)
                e.Cancel = true;
        }

        private void tv_devices_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Cancels check changes that arrive between a collapse and the next mouse release.
            if (collapsing)
                e.Cancel = true;
        }

        private void tv_devices_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void tv_devices_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a mouse button release clears the flag set in BeforeCollapse.
            collapsing = false;
        }

        /// <summary>
        /// CheckNode first updates the data for this node. The selection is then spread only when
        /// the check did not come from CheckMultiselectionNodes itself. If the SetChecked calls
        /// there raise this handler again, automaticCheckingNode keeps those nested calls from
        /// starting another spread.
        /// </summary>
        private void tv_devices_AfterCheck(object sender, TreeViewEventArgs e)
        {
            Exception exception = null;
            try
            {
                CheckNode(e.Node);
                if (!automaticCheckingNode)
                    CheckMultiselectionNodes(e.Node, tv_devices.SelectedNodes);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                exception = ex;
            }
            finally
            {
                if (exception != null)
                    JalvirixLog.WriteError("Checking Node", exception);
            }

        }

        /// <summary>
        /// wasClicked separates a direct click on this node's checkbox from a check that reached it
        /// through a parent cascade. When autoCheckNode is set, every branch leaves without
        /// changing data or counters. Parent levels reset the cascade counters. Device and instance
        /// levels store an updated copy and call the handler, passing true for a direct click or
        /// for the last child reached by a cascade.
        /// </summary>
        private void CheckNode(TreeNode selectedNode)
        {
            EventHandler<MyEventArgs> handlerECG = EnableECG;
            EventHandler<MyEventArgs> handlerInputDevice = EnableInputDevice;
            EventHandler<MyEventArgs> handlerInstance = EnableInstance;
            // Every check change first goes through StopUpdate with empty arguments, before any
            // device data is touched.
            StopUpdate(null, new MyEventArgs());
            //Click over checkbox action event
            bool wasClicked = CommonUtils.TriStateTreeViewNodeClicked(tv_devices, selectedNode);
            
            int portIndex;
            int ecgIndex, inputDeviceIndex, instanceIndex;
            switch (selectedNode.Level)
            {
                    //Port_Node level
                case 0:
                    // A port node change resets both counters, so cascades that reach the children
                    // below it count from zero.
                    if (autoCheckNode)
                    {
                        break;
                        //EXIT for Coding Style Checker
                    }
                    updateDevCounter = 0;
                    updateInstanceCounter = 0;
                    break;
                    //ECG_NODE or INPUT_DEVICE_NODE level
                case 1:
                    // Resetting updateDevCounter here lets a cascade from the "ECG" category count
                    // its device children from zero.
                    if (selectedNode.Index == NODE_ECG)
                    {
                        if (autoCheckNode)
                        {
                            break;
                            //EXIT for Coding Style Checker
                        }
                        //ECG node cannot be disabled
                        updateDevCounter = 0;
                    }
                    else if (selectedNode.Index == NODE_INPUTDEV)
                    {
                        // A cascade from "Sensors" reaches both sensors and their instances, so
                        // both counters start again from zero.
                        if (autoCheckNode)
                        {
                            break;
                            //EXIT for Coding Style Checker
                        }
                        //Input device node cannot be disabled
                        updateDevCounter = 0;
                        updateInstanceCounter = 0;
                    }
                    break;
                    //ECG node child (ECG 0) or INPUT_DEVICE node child (Sensor 1)
                case 2:
                    // Parent index 0 is the ECG category and 1 the Sensors category, matching the
                    // order FillPortNode adds them.
                    switch (selectedNode.Parent.Index)
                    {
                        case 0:
                            portIndex = selectedNode.Parent.Parent.Index;
                            ecgIndex = selectedNode.Index;
                            // A direct click changes one ECG only, so the handler gets true at
                            // once and the counter is left as it is.
                            if (wasClicked && !autoCheckNode)
                            {
                                // The entry is replaced by an updated copy and not edited in
                                // place, and the handler receives the element now stored in the
                                // list.
                                DaliEcg ecg = new DaliEcg(_portList[portIndex].EcgList[ecgIndex]);
                                ecg.Enabled = (tv_devices.GetChecked(selectedNode) == TriStateTreeView.CheckState.Checked);
                                _portList[portIndex].EcgList[ecgIndex] = ecg;
                                handlerECG(_portList[portIndex].EcgList[ecgIndex], new MyEventArgs(portIndex, ecgIndex, true));
                            }
                            else
                            {
                                if (autoCheckNode)
                                {
                                    break;
                                    //EXIT for Coding Style Checker
                                }

                                updateDevCounter++;

                                DaliEcg ecg = new DaliEcg(_portList[portIndex].EcgList[ecgIndex]);
                                ecg.Enabled = (tv_devices.GetChecked(selectedNode) == TriStateTreeView.CheckState.Checked);
                                _portList[portIndex].EcgList[ecgIndex] = ecg;
                                // When the check was not clicked, it came from a cascade off the
                                // "ECG" parent, and updateDevCounter counts the children it has
                                // reached. Only the last child passes true in MyEventArgs. For
                                // example, with 5 children the fifth reached gives 5 == 5 and
                                // passes true, while the first four pass false.
                                if (updateDevCounter == selectedNode.Parent.Nodes.Count)
                                {
                                    handlerECG(_portList[portIndex].EcgList[ecgIndex], new MyEventArgs(portIndex, ecgIndex, true));
                                }
                                else
                                {
                                    handlerECG(_portList[portIndex].EcgList[ecgIndex], new MyEventArgs(portIndex, ecgIndex, false));
                                }
                            }
                            break;
                        case 1:
                            {
                                portIndex = selectedNode.Parent.Parent.Index;
                                inputDeviceIndex = selectedNode.Index;

                                // Each sensor reached, by a click or by a cascade, restarts the
                                // instance count, so its own instances are counted from zero. For
                                // example, a sensor with 3 instances passes true only for the
                                // third.
                                if (!autoCheckNode)
                                {
                                    updateInstanceCounter = 0;
                                }

                                if (wasClicked && !autoCheckNode)
                                {
                                    DALI.Inputs.DaliInputDevice inputDevice =
                                        new DALI.Inputs.DaliInputDevice(_portList[portIndex].InputDeviceList[inputDeviceIndex]);
                                    // A sensor counts as enabled when its check is Checked or
                                    // Indeterminate, so one with only some instances checked stays
                                    // enabled. ECGs and instances need a full Checked.
                                    inputDevice.Enabled =
                                        (tv_devices.GetChecked(selectedNode) != TriStateTreeView.CheckState.Unchecked);
                                    _portList[portIndex].InputDeviceList[inputDeviceIndex] = inputDevice;
                                    handlerInputDevice(_portList[portIndex].InputDeviceList[inputDeviceIndex],
                                                       new MyEventArgs(portIndex, inputDeviceIndex, true));
                                }
                                else
                                {
                                    if (autoCheckNode)
                                    {
                                        break;
                                        //EXIT for Coding Style Checker
                                    }

                                    // Sensors share updateDevCounter with the ECG branch, and the
                                    // last sensor of a "Sensors" cascade gets true. For example,
                                    // with 4 sensors the fourth reached gives 4 == 4.
                                    updateDevCounter++;

                                    DALI.Inputs.DaliInputDevice inputDevice =
                                        new DALI.Inputs.DaliInputDevice(_portList[portIndex].InputDeviceList[inputDeviceIndex]);
                                    inputDevice.Enabled =
                                        (tv_devices.GetChecked(selectedNode) != TriStateTreeView.CheckState.Unchecked);
                                    _portList[portIndex].InputDeviceList[inputDeviceIndex] = inputDevice;
                                    if (updateDevCounter == selectedNode.Parent.Nodes.Count)
                                    {
                                        handlerInputDevice(_portList[portIndex].InputDeviceList[inputDeviceIndex],
                                                           new MyEventArgs(portIndex, inputDeviceIndex, true));
                                    }
                                    else
                                    {
                                        handlerInputDevice(_portList[portIndex].InputDeviceList[inputDeviceIndex],
                                                           new MyEventArgs(portIndex, inputDeviceIndex, false));
                                    }
                                }
                            }
                            break;
                    }
                    break;
                    //Input Device child (Instance 0) level
                case 3:
                    {
                        // An instance sits three levels down, so the channel is three parents up
                        // and the sensor is its direct parent.
                        portIndex = selectedNode.Parent.Parent.Parent.Index;
                        inputDeviceIndex = selectedNode.Parent.Index;
                        instanceIndex = selectedNode.Index;
                        if (wasClicked && !autoCheckNode)
                        {
                            DALI.Inputs.DaliInstance instance =
                                new DALI.Inputs.DaliInstance(_portList[portIndex].InputDeviceList[inputDeviceIndex].Instances[
                                    instanceIndex]);
                            instance.Enabled = (tv_devices.GetChecked(selectedNode) == TriStateTreeView.CheckState.Checked);
                            _portList[portIndex].InputDeviceList[inputDeviceIndex].Instances[instanceIndex] = instance;
                            handlerInstance(_portList[portIndex].InputDeviceList[inputDeviceIndex].Instances[instanceIndex],
                                            new MyEventArgs(portIndex, inputDeviceIndex, instanceIndex, true));
                        }
                        else
                        {
                            // With autoCheckNode set, this branch does nothing and leaves the
                            // instance counter as it is.
                            if (!autoCheckNode)
                            {
                                updateInstanceCounter++;
                                DALI.Inputs.DaliInstance instance =
                                    new DALI.Inputs.DaliInstance(_portList[portIndex].InputDeviceList[inputDeviceIndex].Instances[
                                        instanceIndex]);
                                instance.Enabled =
                                    (tv_devices.GetChecked(selectedNode) == TriStateTreeView.CheckState.Checked);
                                _portList[portIndex].InputDeviceList[inputDeviceIndex].Instances[instanceIndex] = instance;
                                // The last instance reached in a cascade from its sensor passes
                                // true. For example, with 2 instances the second gives 2 == 2, and
                                // the first passes false.
                                if (updateInstanceCounter == selectedNode.Parent.Nodes.Count)
                                {
                                    handlerInstance(
                                        _portList[portIndex].InputDeviceList[inputDeviceIndex].Instances[instanceIndex],
                                        new MyEventArgs(portIndex, inputDeviceIndex, instanceIndex, true));
                                }
                                else
                                {
                                    handlerInstance(
                                        _portList[portIndex].InputDeviceList[inputDeviceIndex].Instances[instanceIndex],
                                        new MyEventArgs(portIndex, inputDeviceIndex, instanceIndex, false));
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies the current node's new check state to the other selected nodes, but only when
        /// more than one node is selected, the current node is a device or an instance, and every
        /// selected node has the same level and parent. For example, with three ECGs on one channel
        /// selected, unchecking one unchecks the other two. If one of them sits on the other
        /// channel, none are changed.
        /// </summary>
        private void CheckMultiselectionNodes(TreeNode currentNode, List<TreeNode> selectedNodes)
        {
            if (selectedNodes.Count <= 1)
                return;

            if (!CheckNodeAllowsMultiChange(currentNode))
                return;

            //Check the levels and parents
            foreach (TreeNode node in selectedNodes)
            {
                if (node.Level != currentNode.Level)
                    return;

                if (node.Parent != currentNode.Parent)
                    return;
            }

            //The new value
            automaticCheckingNode = true;

            foreach (TreeNode node in selectedNodes)
            {
                if (node != currentNode)
                {
                    // The state is read again for each node, and nodes that already match are not
                    // set, so they raise no further change.
                    TriStateTreeView.CheckState currentState = tv_devices.GetChecked(currentNode);
                    if (tv_devices.GetChecked(node) != currentState)
                        tv_devices.SetChecked(node, currentState);
                }
            }
            automaticCheckingNode = false;
        }

        /// <summary>
        /// Only devices (level 2) and instances (level 3) allow a multi-selection change; channels,
        /// categories and any deeper level do not.
        /// </summary>
        private bool CheckNodeAllowsMultiChange(TreeNode currentNode)
        {
            switch (currentNode.Level)
            {
                case 0:
                    return false;
                case 1:
                    return false;
                case 2:
                    return true;
                case 3:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Groups sit directly under a channel root, so the port is Parent.Index and the group is
        /// the node's own index in GroupList. A direct click passes true at once, and a change on a
        /// root node resets the counter. In a cascade, true is passed when the counter reaches the
        /// sibling count minus one. For example, with 16 group nodes the fifteenth reached gives 15
        /// == 15.
        /// </summary>
        private void CheckGroup(TreeNode selectedNode)
        {
            EventHandler<MyEventArgs> handlerGroup = EnableGroup;
            StopUpdate(null, new MyEventArgs());
            //Click over checkbox action event
            if (CommonUtils.TriStateTreeViewNodeClicked(tv_devices, selectedNode) && selectedNode.Parent != null &&
                !autoCheckNode)
            {
                int portIndex = selectedNode.Parent.Index;
                int groupIndex = selectedNode.Index;
                DaliGroup group = new DaliGroup(_portList[portIndex].GroupList[groupIndex]);
                group.Enabled = (tv_devices.GetChecked(selectedNode) == TriStateTreeView.CheckState.Checked);
                _portList[portIndex].GroupList[groupIndex] = group;
                handlerGroup(_portList[portIndex].GroupList[groupIndex], new MyEventArgs(portIndex, groupIndex, true));
            }
            else if (selectedNode.Parent != null && !autoCheckNode)
            {
                updateDevCounter++;
                int portIndex = selectedNode.Parent.Index;
                int groupIndex = selectedNode.Index;
                DaliGroup group = new DaliGroup(_portList[portIndex].GroupList[groupIndex]);
                group.Enabled = (tv_devices.GetChecked(selectedNode) == TriStateTreeView.CheckState.Checked);
                _portList[portIndex].GroupList[groupIndex] = group;
                if (updateDevCounter == selectedNode.Parent.Nodes.Count - 1)
                {
                    handlerGroup(_portList[portIndex].GroupList[groupIndex], new MyEventArgs(portIndex, groupIndex, true));
                }
                else
                {
                    handlerGroup(_portList[portIndex].GroupList[groupIndex], new MyEventArgs(portIndex, groupIndex, false));
                }
            }
            else if (selectedNode.Parent == null && !autoCheckNode)
            {
                updateDevCounter = 0;
            }
        }

        /// <summary>
        /// When the tree loses focus, the selected node is painted with the highlight color and
        /// white text and remembered in previousSelectedNode. With no selected node, the access
        /// throws and is logged.
        /// </summary>
        private void tv_devices_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                tv_devices.SelectedNode.BackColor = SystemColors.Highlight;
                tv_devices.SelectedNode.ForeColor = Color.White;
                previousSelectedNode = tv_devices.SelectedNode;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }
        }

        private void b_scanDevices_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the settings panel for the selected gear type. The combo index is cast straight to
        /// DaliTypeEcg, so the item order must match the enum. For FLUORESCENT, p_fluorescent is
        /// shown.
        /// </summary>
        private void cb_ecgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no item chosen, SelectedIndex is -1, which matches no case and falls to
            // default, hiding all three panels. The other cases show at most one panel at a time:
            // emergency for EMERGENCY and LED modules for LED.
            switch ((DaliTypeEcg)cb_ecgType.SelectedIndex)
            {
                case DaliTypeEcg.EMERGENCY:
                    p_emergLights.Visible = true;
                    p_ledModules.Visible = false;
                    p_fluorescent.Visible = false;
                    break;
                case DaliTypeEcg.FLUORESCENT:
                    p_emergLights.Visible = false;
                    p_ledModules.Visible = false;
                    p_fluorescent.Visible = true;
                    break;
                case DaliTypeEcg.LED:
                    p_emergLights.Visible = false;
                    p_ledModules.Visible = true;
                    p_fluorescent.Visible = false;
                    break;
                default:
                    p_emergLights.Visible = false;
                    p_ledModules.Visible = false;
                    p_fluorescent.Visible = false;
                    break;
            }
        }
    }
}
