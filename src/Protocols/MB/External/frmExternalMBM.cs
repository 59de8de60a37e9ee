/*
 * Edits the Modbus master's device layout in a tree. Root 0 is the serial RTU bus, roots 1 and up
 * are TCP nodes, and each child is a slave device. The form keeps its own copies of the device and
 * node lists, supplied by InitializeDevicesArray before it is shown. It keeps three positions in
 * step: a device's Index equals its list position and its child index in the tree, and its
 * NodeIndex equals its parent's tree root index, so tcpNodes[k] sits at root k+1. Selecting a tree
 * node shows the RTU, TCP, slave or multi-delete panel in one shared spot and loads it from the
 * lists; leaving an edited box writes a copy back to the list and refreshes the node text. Changes
 * are reported to the owner through the public events, and a bool in MyEventArgs marks the last
 * event of a batch.
 */
using MetroFramework;
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Net;
using QuameTix.Properties;
using QuameTix.Projects;
using QuameTix.JalvirixUtils;

namespace QuameTix.Protocols.MB.External
{
    public partial class frmExternalMBM : Form
    {
        #region global variables

        /// <summary>
        /// Cap on TCP nodes, checked by b_addTCPNode_Click; with 5 nodes the tree has 6 roots
        /// including the RTU bus.
        /// </summary>
        const int MAX_TCPNODES = 5;
        /// <summary>
        /// Per-bus device cap. The RTU bus and each TCP node are checked against it before adding,
        /// cloning or using a template, and it is also the RTU address maximum and the limit handed
        /// to the clone count dialog. Example: 250 devices plus 5 requested is 255 &gt; 254, so
        /// nothing is added.
        /// </summary>
        const int MAX_DEVICES_NODE = 254;

        /// <summary>
        /// Devices on the RTU bus. A device's position in this list equals its Index and its child
        /// index under tree root 0, and RemoveSlave and the create methods keep that true.
        /// </summary>
        List<MbmDevice> rtuDevicesList;
        /// <summary>
        /// TCP nodes, where entry k is shown as tree root k+1, so handlers subtract one from a
        /// root's tree index to reach the list. Each node's ContainedDevices follows the same Index
        /// rule as rtuDevicesList.
        /// </summary>
        List<MbmTcpNode> tcpNodes;

        /// <summary>
        /// Chooses the template project that b_template_Click and b_templateTCP_Click build: KNX
        /// gets the KNX project and any other value gets the BACnet one.
        /// </summary>
        Internal_Protocol _internalProtocol;

        //CONTROL
        public bool autoCheckNode = false;

        //CONTROL
        int updateNodeCounter = 0;

        private Color jalvirixGreen = JalvirixOem.CorporativeColor;
        /// <summary>
        /// Guards against repeated creation. The add handlers clear it on Click, and only KeyUp or
        /// MouseClick on the add buttons set it back, so a second Click that arrives before either
        /// of those does nothing. After a batch rejected by the device cap it stays false until one
        /// of them fires.
        /// </summary>
        public bool allowCreate = true;

        #endregion

        #region events

        /// <summary>
        /// The owner applies the changes. sender carries the payload (a device copy, a node, a
        /// fresh list of all nodes, or a boxed int), and MyEventArgs may carry a last-of-batch flag
        /// or an extra device. The events are invoked directly, so each one the form can raise
        /// needs a subscriber before the user acts on the form.
        /// </summary>
        public event EventHandler UpdateInfo;
        public event EventHandler<MyEventArgs> AddDevice;
        public event EventHandler<MyEventArgs> AddTemplate;
        public event EventHandler<MyEventArgs> CreateTemplate;
        public event EventHandler<MyEventArgs> ModifyDevice;
        public event EventHandler<MyEventArgs> RemoveDevice;
        public event EventHandler<MyEventArgs> CloneDevice;
        public event EventHandler ModifyTCPNode;
        public event EventHandler DeleteTCPNode;
        public event EventHandler AddTCPNode;
        public event EventHandler ManagePollRecords;

        public event EventHandler ModifyMedia;

        #endregion

        /// <summary>
        /// Builds only the controls and the designer's tree nodes; the device and node lists stay
        /// null until InitializeDevicesArray runs.
        /// </summary>
        public frmExternalMBM()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on first show: sets the tab order over the form's controls, installs the tooltips,
        /// then reports the form's Name to the screen tracker.
        /// </summary>
        private void frmExternalMBM_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrder = new TabOrderManager(this);
            tabOrder.SetTabOrder();
            SetCustomTooltips();
            JalvirixAnalytics.TrackScreen(this.Name);
        }

        /// <summary>
        /// Tooltip texts come from the resource file. The nb_devIndex tooltip set here is replaced
        /// in LoadSlaveInformation by the same resource formatted with the address range of the
        /// selected bus.
        /// </summary>
        private void SetCustomTooltips()
        {

            tt_mbm.SetToolTip(rb_typeRTU, Resources.tooltip_mbm_type);
            tt_mbm.SetToolTip(rb_typeTCP, Resources.tooltip_mbm_type);
            tt_mbm.SetToolTip(rb_typeBoth, Resources.tooltip_mbm_type);
            tt_mbm.SetToolTip(nb_deadband, Resources.tooltip_nb_deadband);
            tt_mbm.SetToolTip(cb_baudrate, Resources.tooltip_mbm_cb_baudrate);
            tt_mbm.SetToolTip(cb_dataType, Resources.tooltip_mbm_cb_dataType);
            tt_mbm.SetToolTip(nb_timeInterFrame, Resources.tooltip_mbm_tb_interframe);
            tt_mbm.SetToolTip(nb_RTUdevToAdd, Resources.tooltip_mbm_nb_RTUdevToAdd);
            tt_mbm.SetToolTip(b_templateRTU, Resources.tooltip_mbm_b_templateRTU);
            tt_mbm.SetToolTip(tb_tcpName, Resources.tooltip_mbm_tb_tcpName);
            tt_mbm.SetToolTip(tb_tcpIP, Resources.tooltip_mbm_tb_tcpIP);
            tt_mbm.SetToolTip(nb_tcpPort, Resources.tooltip_mbm_nb_tcpPort);
            tt_mbm.SetToolTip(nb_TCPdevToAdd, Resources.tooltip_mbm_nb_TCPdevToAdd);
            tt_mbm.SetToolTip(nb_tcpTimeInterFrame, Resources.tooltip_mbm_nb_tcpTimeInterFrame);
            tt_mbm.SetToolTip(nb_tcpRetryTimeout, Resources.tooltip_mbm_nb_tcpRetryTimeout);
            tt_mbm.SetToolTip(nb_tcpConnTimeout, Resources.tooltip_mbm_nb_tcpConnTimeout);
            tt_mbm.SetToolTip(nb_tcpTimeInterFrameSlave, Resources.tooltip_mbm_nb_tcpTimeInterFrameSlave);
            tt_mbm.SetToolTip(nb_tcpRxTimeout, Resources.tooltip_mbm_nb_tcpTxTimeout);
            tt_mbm.SetToolTip(b_addTCPNode, Resources.tooltip_mbm_b_addTCPNode);
            tt_mbm.SetToolTip(b_deleteTCPNode, Resources.tooltip_mbm_b_deleteTCPNode);
            tt_mbm.SetToolTip(b_templateTCP, Resources.tooltip_mbm_b_templateRTU);
            tt_mbm.SetToolTip(tb_devName, Resources.tooltip_mbm_tb_devName);
            tt_mbm.SetToolTip(nb_devIndex, Resources.tooltip_mbm_nb_devIndex);
            tt_mbm.SetToolTip(b_deviceDelete, Resources.tooltip_mbm_b_deviceDelete);
            tt_mbm.SetToolTip(nb_devTimeout, Resources.tooltip_mbm_nb_devTimeout);
            tt_mbm.SetToolTip(b_devExportTemplate, Resources.tooltip_mbm_b_devExportTemplate);
            tt_mbm.SetToolTip(b_devClone, Resources.tooltip_mbm_b_devClone);
            tt_mbm.SetToolTip(b_deviceDelete, Resources.tooltip_mbm_b_deviceDelete);
            tt_mbm.SetToolTip(cb_enablePollRecords, Resources.tooltip_mbm_cb_enablePollRecords);
            tt_mbm.SetToolTip(b_pollRecords, Resources.tooltip_mbm_b_pollRecords);
        }

        /// <summary>
        /// Assign initial Modbus devices and TCP nodes. Must be called before displaying the Form
        /// </summary>
        /// <param name="_rtuDevices">list of loaded modbus devices</param>
        /// <param name="_nodes">list of loaded TCP nodes</param>
        internal void InitializeDevicesArray(List<MbmDevice> _rtuDevices, List<MbmTcpNode> _nodes)
        {
            // ToList gives the form its own list objects, so adding, removing or replacing entries
            // here leaves the caller's lists untouched.
            rtuDevicesList = new List<MbmDevice>(_rtuDevices.ToList());
            tcpNodes = new List<MbmTcpNode>(_nodes.ToList());

            // Each node is replaced by a copy that gets a new ContainedDevices list, built from
            // the caller's node at the same position. This keeps device lists edited here separate
            // from the caller's. The positions line up because tcpNodes was just built from
            // _nodes.
            for (int i = 0; i < tcpNodes.Count; i++)
            {
                MbmTcpNode p = new MbmTcpNode(tcpNodes[i]);
                p.ContainedDevices = _nodes[i].ContainedDevices.ToList();
                tcpNodes[i] = p;
            }
        }

        /// <summary>
        /// Assign initial internal protocol
        /// </summary>
        /// <param name="internalProtocol">internal protocol</param>
        internal void InitializeInternalProtocol(Internal_Protocol internalProtocol)
        {
            // Read only by the template buttons to pick the project passed to frmMbmTemplates.
            this._internalProtocol = internalProtocol;
        }

        /// <summary>
        /// The designer sets owner-draw mode, but every node is still drawn by the default
        /// renderer.
        /// </summary>
        private void tv_devices_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            //Do a Default Node Draw..
            e.DrawDefault = true;
        }

        private void tv_devices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Any exception thrown while loading, for example when SelectedNode is null, is caught
            // and ignored, so a selection change never shows an error.
            try
            {

                // With several nodes selected the slave panel hides. The multi-delete panel is
                // placed in the shared panel slot and shown only when no root is among the
                // selection. The RTU and TCP panels are left as they were.
                if (tv_devices.SelectedNodes.Count > 1)
                {
                    p_slaveInfo.Visible = false;
                    p_devDeleteMultiple.Visible = false;
                    if (!tv_devices.SelectedNodes.Exists(x => x.Parent == null))
                    {
                        p_devDeleteMultiple.Location = p_rtuConfig.Location;
                        p_devDeleteMultiple.Visible = true;

                    }
                }
                else
                {
                    // Single selection: a root at index 0 is the RTU bus, other roots are TCP
                    // nodes, and anything with a parent is a slave device.
                    p_devDeleteMultiple.Visible = false;
                    TreeNode selectedNode = tv_devices.SelectedNode;

                    if (selectedNode.Parent == null && selectedNode.Index == 0)
                    {
                        LoadRTUInformation(selectedNode);
                    }
                    else if (selectedNode.Parent == null && selectedNode.Index > 0)
                    {
                        LoadTCPInformation(selectedNode);
                    }
                    else
                    {
                        LoadSlaveInformation(selectedNode);
                    }
                }
            }
            catch
            {
            }
        }

        #region node and slaves load or modify

        /// <summary>
        /// Shows the RTU settings panel. Its bus-wide boxes are not reloaded here and keep their
        /// values. The node delete button is disabled, so only TCP roots can be deleted through it.
        /// </summary>
        private void LoadRTUInformation(TreeNode selectedNode)
        {
            if (selectedNode.Index == 0)
            {
                p_rtuConfig.Visible = true;
                p_tcpConfig.Visible = false;
                p_slaveInfo.Visible = false;
                b_deleteTCPNode.Enabled = false;
                p_devDeleteMultiple.Visible = false;
            }
        }

        /// <summary>
        /// The TCP panel is moved onto the RTU panel's location, which all four panels share.
        /// Values come from tcpNodes at tree index minus one, so root 2 loads tcpNodes[1]. Loading
        /// triggers no save, because saves are bound to Validated and not to value changes.
        /// </summary>
        private void LoadTCPInformation(TreeNode selectedNode)
        {
            p_tcpConfig.Visible = true;
            p_rtuConfig.Visible = false;
            p_slaveInfo.Visible = false;
            p_devDeleteMultiple.Visible = false;
            p_tcpConfig.Location = p_rtuConfig.Location;

            b_deleteTCPNode.Enabled = true;
            tb_tcpIP.Text = tcpNodes[selectedNode.Index - 1].IPAddress.ToString();
            tb_tcpName.Text = tcpNodes[selectedNode.Index - 1].Description;
            nb_tcpPort.Value = tcpNodes[selectedNode.Index - 1].Port;
            nb_tcpTimeInterFrameSlave.Value = tcpNodes[selectedNode.Index - 1].TimeInterFrameOnSlvChg;
            nb_tcpRetryTimeout.Value = tcpNodes[selectedNode.Index - 1].TimeoutRetry;
            nb_tcpConnTimeout.Value = tcpNodes[selectedNode.Index - 1].TimeoutConn;
            nb_tcpRxTimeout.Value = tcpNodes[selectedNode.Index - 1].TimeoutRx;
            nb_tcpTimeInterFrame.Value = tcpNodes[selectedNode.Index - 1].TimeInterFrame;

        }

        /// <summary>
        /// For the RTU bus the address box is limited to 1..254 and the timeout panel is shown; for
        /// a TCP node the limits are 0..255 and the timeout is hidden. The range is set before
        /// Value so the stored address fits the new bounds: a TCP slave at address 0, loaded right
        /// after an RTU slave, needs Minimum lowered first.
        /// </summary>
        private void LoadSlaveInformation(TreeNode selectedNode)
        {
            p_rtuConfig.Visible = false;
            p_tcpConfig.Visible = false;
            p_slaveInfo.Visible = true;
            p_devDeleteMultiple.Visible = false;
            p_slaveInfo.Location = p_rtuConfig.Location;
            b_deleteTCPNode.Enabled = false;

            int index = selectedNode.Parent.Index;

            if (index == 0)
            {
                tt_mbm.SetToolTip(nb_devIndex, string.Format(Resources.tooltip_mbm_nb_devIndex, "1", "254"));
                nb_devIndex.Minimum = 1;
                nb_devIndex.Maximum = MAX_DEVICES_NODE;
                p_devAdvanced.Visible = true;

                // l_devID holds the list position that UpdateThisDevice later parses to save
                // edits, so it has to be set on every load.
                l_devID.Text = selectedNode.Index.ToString();
                tb_devName.Text = rtuDevicesList[selectedNode.Index].Name;
                tb_devManufacturer.Text = rtuDevicesList[selectedNode.Index].Manufacturer;
                nb_devIndex.Value = rtuDevicesList[selectedNode.Index].SlaveIndex;
                nb_devTimeout.Value = rtuDevicesList[selectedNode.Index].Timeout;
            }
            else
            {
                tt_mbm.SetToolTip(nb_devIndex, string.Format(Resources.tooltip_mbm_nb_devIndex, "0", "255"));
                p_devAdvanced.Visible = false;
                nb_devIndex.Minimum = 0;
                nb_devIndex.Maximum = 255;
                // The TCP device is looked up by tree child index; l_devID then gets the first
                // list position equal to it, found by IndexOf.
                MbmDevice mbmDev = tcpNodes[index - 1].ContainedDevices[selectedNode.Index];
                l_devID.Text = tcpNodes[index - 1].ContainedDevices.IndexOf(mbmDev).ToString();
                tb_devName.Text = mbmDev.Name;
                tb_devManufacturer.Text = mbmDev.Manufacturer;
                nb_devIndex.Value = mbmDev.SlaveIndex;
            }
        }

        /// <summary>
        /// Removes the device by its Index, then closes the gap by decrementing Index on every
        /// later device, so Index stays equal to list position. Example: removing Index 2 from five
        /// devices turns 0,1,3,4 into 0,1,2,3. Each later device is replaced by a copy holding the
        /// new Index.
        /// </summary>
        private void RemoveSlave(MbmDevice device)
        {
            // NodeIndex 0 is the RTU bus; any other value is a tree root index, so the device's
            // list is tcpNodes[NodeIndex - 1].
            if (device.NodeIndex == 0)
            {
                rtuDevicesList.RemoveAt(device.Index);
                for (int i = 0; i < rtuDevicesList.Count; i++)
                {
                    if (rtuDevicesList[i].Index > device.Index)
                    {
                        MbmDevice p = new MbmDevice(rtuDevicesList[i]);
                        p.Index--;
                        rtuDevicesList[i] = p;
                    }
                }
            }
            else
            {
                tcpNodes[device.NodeIndex - 1].ContainedDevices.RemoveAt(device.Index);

                for (int i = 0; i < tcpNodes[device.NodeIndex - 1].ContainedDevices.Count; i++)
                {
                    if (tcpNodes[device.NodeIndex - 1].ContainedDevices[i].Index > device.Index)
                    {
                        MbmDevice p = new MbmDevice(tcpNodes[device.NodeIndex - 1].ContainedDevices[i]);
                        p.Index--;
                        tcpNodes[device.NodeIndex - 1].ContainedDevices[i] = p;
                    }
                }
            }
        }

        /// <summary>
        /// Appends a default RTU device with Index equal to the current count, so it lands at the
        /// position its Index names. It starts disabled, with the lowest free address from 1 and a
        /// free name built from "Device" and that address. A non-empty name or manufacturer
        /// argument then overrides the default; the given name gets no uniqueness check.
        /// </summary>
        private void CreateRTUSlave(string name = "", string manufacturer = "")
        {
            MbmDevice device = new MbmDevice();
            device.Index = rtuDevicesList.Count;
            device.Enabled = false;
            device.SlaveIndex = JalvirixMb.GetFirstFreeAddress(rtuDevicesList, 1);
            device.Name = JalvirixMb.GetFirstFreeDeviceName("Device", rtuDevicesList, device.SlaveIndex);
            device.Timeout = 1000;
            device.NodeIndex = 0;
            device.ErrExternalID = -1;
            device.Manufacturer = "";
            if (name != "")
            {
                device.Name = name;
            }
            if (manufacturer != "")
            {
                device.Manufacturer = manufacturer;
            }
            rtuDevicesList.Add(device);
        }

        /// <summary>
        /// Same defaults as CreateRTUSlave, within tcpNodes[nodeIndex]. nodeIndex is the list
        /// position, while the NodeIndex stored on the device is the tree root index nodeIndex + 1,
        /// so list entry 0 gives NodeIndex 1.
        /// </summary>
        private void CreateTCPSlave(int nodeIndex, string name = "", string manufacturer = "")
        {
            MbmDevice device = new MbmDevice();
            device.Index = tcpNodes[nodeIndex].ContainedDevices.Count;
            device.Enabled = false;
            device.SlaveIndex = JalvirixMb.GetFirstFreeAddress(tcpNodes[nodeIndex].ContainedDevices, 1);
            device.Name = JalvirixMb.GetFirstFreeDeviceName("Device", tcpNodes[nodeIndex].ContainedDevices, device.SlaveIndex);
            device.Timeout = 1000;
            device.NodeIndex = nodeIndex + 1;
            device.ErrExternalID = -1;
            device.Manufacturer = "";
            if (name != "" && name != "")
            {
                device.Name = name;
            }
            if (manufacturer != "")
            {
                device.Manufacturer = manufacturer;
            }
            tcpNodes[nodeIndex].ContainedDevices.Add(device);
        }

        /// <summary>
        /// Appends a node with a free "Node" name, Index equal to the current count, the address
        /// from GetMyIP, port 502 (the standard Modbus TCP port) and fixed timing defaults. The
        /// caller adds the tree root and raises the events.
        /// </summary>
        private void CreateTCPNode()
        {
            MbmTcpNode node = new MbmTcpNode();
            node.ContainedDevices = new List<MbmDevice>();
            node.Description = JalvirixMb.GetFirstFreeTCPNodeName("Node", tcpNodes, 0);
            node.Index = tcpNodes.Count;
            node.IPAddress = GetMyIP();
            node.Port = 502;
            node.TimeInterFrameOnSlvChg = 100;
            node.TimeoutRetry = 5000;
            node.TimeoutConn = 10000;
            node.TimeoutRx = 5000;
            node.TimeInterFrame = 10;

            tcpNodes.Add(node);
        }

        #endregion

        #region events save or modify node or device

        /// <summary>
        /// The owner holds the bus-wide settings: baud rate, parity, data bits, stop bits, data
        /// type, frame timing, deadband, media radio buttons and checkboxes. Their Validated only
        /// forwards the control as sender to UpdateInfo.
        /// </summary>
        private void control_Leave(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);
        }

        /// <summary>
        /// Bound to Validated of the device name, manufacturer, address and timeout boxes. It saves
        /// the panel into the list slot named by l_devID under the selected parent, raises
        /// ModifyDevice with a copy of the entry at the selected tree index, then refreshes that
        /// tree label. A selected root has no device and is skipped.
        /// </summary>
        private void UpdateThisDevice(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode.Parent == null)
            {
                return;
            }
            int index = tv_devices.SelectedNode.Parent.Index;
            SaveThisDevice(System.Convert.ToInt32(l_devID.Text), index);

            MbmDevice device;
            if (tv_devices.SelectedNode.Parent.Index == 0)
            {
                device = new MbmDevice (rtuDevicesList[tv_devices.SelectedNode.Index]);
            }
            else
            {
                device = new MbmDevice (tcpNodes[tv_devices.SelectedNode.Parent.Index - 1].ContainedDevices[tv_devices.SelectedNode.Index]);
            }
            ModifyDevice(device, new MyEventArgs(true));

            UpdateDevicesTreeView(System.Convert.ToInt32(l_devID.Text), index);
        }

        /// <summary>
        /// Bound to the name, address and port boxes, the three values shown in a root's label, so
        /// the label is rebuilt; the timing boxes use UpdateTCPNodeNoRefresh instead. The selected
        /// root's tree index minus one is the node's list position. ModifyTCPNode receives a new
        /// list holding every node, not just the edited one.
        /// </summary>
        private void UpdateTCPNode(object sender, EventArgs e)
        {
            SaveThisTCPNode(System.Convert.ToInt32(tv_devices.SelectedNode.Index - 1));
            ModifyTCPNode(tcpNodes.ToList(), e);
            UpdateTCPNodesTreeView(tv_devices.SelectedNode.Index);
        }

        /// <summary>
        /// Same save and event as UpdateTCPNode but leaves the label alone, since it shows none of
        /// the timing values.
        /// </summary>
        private void UpdateTCPNodeNoRefresh(object sender, EventArgs e)
        {
            SaveThisTCPNode(System.Convert.ToInt32(tv_devices.SelectedNode.Index - 1));
            ModifyTCPNode(tcpNodes.ToList(), e);
        }
        #endregion

        #region util

        /// <summary>
        /// autoCheckNode is raised while Checked is assigned, so tv_devices_AfterCheck ignores the
        /// check event this causes and does not raise ModifyDevice a second time. The label is the
        /// name plus the address, so "Device" at address 3 shows "Device (3)".
        /// </summary>
        private void UpdateDevicesTreeView(int index, int parentNodeIndex)
        {
            autoCheckNode = true;
            if (parentNodeIndex == 0)
            {
                tv_devices.Nodes[0].Nodes[index].Text = rtuDevicesList[index].Name + " (" + rtuDevicesList[index].SlaveIndex.ToString() + ")";
                tv_devices.Nodes[0].Nodes[index].Checked = rtuDevicesList[index].Enabled;
            }
            else
            {
                tv_devices.Nodes[parentNodeIndex].Nodes[index].Text = tcpNodes[parentNodeIndex - 1].ContainedDevices[index].Name + " (" + tcpNodes[parentNodeIndex - 1].ContainedDevices[index].SlaveIndex.ToString() + ")";
                tv_devices.Nodes[parentNodeIndex].Nodes[index].Checked = tcpNodes[parentNodeIndex - 1].ContainedDevices[index].Enabled;
            }
            autoCheckNode = false;
        }

        /// <summary>
        /// Descriptions longer than 10 characters are cut to their first 10 plus "...": a
        /// 14-character name shows 10 characters, the dots, then " (address:port)".
        /// GetTCPNodeTreeNode does not cut, so a new node shows its full description until it is
        /// first edited.
        /// </summary>
        private void UpdateTCPNodesTreeView(int index)
        {
            string name = tcpNodes[index - 1].Description;
            if (name.Length > 10)
            {
                name = name.Substring(0, 10) + "...";
            }
            tv_devices.Nodes[index].Text = name + " (" + tcpNodes[index - 1].IPAddress.ToString() + ":" + tcpNodes[index - 1].Port.ToString() + ")";
        }

        /// <summary>
        /// The node's Name is the device name and Checked mirrors Enabled; tv_devices_AfterCheck
        /// later turns check changes back into Enabled.
        /// </summary>
        private TreeNode GetDeviceTreeNode(MbmDevice dev)
        {
            TreeNode node = new TreeNode()
            {
                Name = dev.Name,
                Text = dev.Name + " (" + dev.SlaveIndex.ToString() + ")",
                Checked = dev.Enabled
            };
            return node;
        }

        /// <summary>
        /// TCP roots are created checked and black. Black matters because BeforeSelect and
        /// BeforeExpand block only roots painted GrayText.
        /// </summary>
        public TreeNode GetTCPNodeTreeNode(MbmTcpNode tcpNode)
        {
            TreeNode node = new TreeNode();
            node.Name = tcpNode.Description + " (" + tcpNode.IPAddress.ToString() + ":" + tcpNode.Port.ToString() + ")";
            node.Text = tcpNode.Description + " (" + tcpNode.IPAddress.ToString() + ":" + tcpNode.Port.ToString() + ")";
            node.Checked = true;
            node.ForeColor = Color.Black;
            return node;
        }

        #endregion

        #region save information

        /// <summary>
        /// Copies the stored device, overwrites name, manufacturer, address and timeout from the
        /// panel, and stores the copy back in the same slot. The timeout box is read in both
        /// branches, including for TCP devices whose timeout panel is hidden.
        /// </summary>
        private void SaveThisDevice(int index, int parentNodeIndex)
        {
            if (parentNodeIndex == 0)
            {
                MbmDevice mbmDev = new MbmDevice(rtuDevicesList[index]);
                mbmDev.Name = tb_devName.Text;
                mbmDev.Manufacturer = tb_devManufacturer.Text;
                mbmDev.SlaveIndex = (int)nb_devIndex.Value;
                mbmDev.Timeout = (int)nb_devTimeout.Value;
                rtuDevicesList[index] = mbmDev;
            }
            else
            {
                MbmDevice mbmDev = new MbmDevice(tcpNodes[parentNodeIndex - 1].ContainedDevices[index]);
                mbmDev.Name = tb_devName.Text;
                mbmDev.Manufacturer = tb_devManufacturer.Text;
                mbmDev.SlaveIndex = (int)nb_devIndex.Value;
                mbmDev.Timeout = (int)nb_devTimeout.Value;
                tcpNodes[parentNodeIndex - 1].ContainedDevices[index] = mbmDev;
            }
        }

        /// <summary>
        /// IPAddress.Parse throws on text it cannot read. It runs from Validated, which WinForms
        /// skips when tb_tcpIP_Validating cancels, so bad text typed in the address box does not
        /// reach it from that box. Writing the local back keeps the edit even when reading a list
        /// element yields a copy.
        /// </summary>
        private void SaveThisTCPNode(int index)
        {
            MbmTcpNode tcpNode = tcpNodes[index];
            tcpNode.Description = tb_tcpName.Text;
            tcpNode.IPAddress = IPAddress.Parse(tb_tcpIP.Text);
            tcpNode.Port = (int)nb_tcpPort.Value;
            tcpNode.TimeInterFrameOnSlvChg = (int)nb_tcpTimeInterFrameSlave.Value;
            tcpNode.TimeoutRetry = (int)nb_tcpRetryTimeout.Value;
            tcpNode.TimeoutConn = (int)nb_tcpConnTimeout.Value;
            tcpNode.TimeoutRx = (int)nb_tcpRxTimeout.Value;
            tcpNode.TimeInterFrame = (int)nb_tcpTimeInterFrame.Value;

            tcpNodes[index] = tcpNode;
        }

        #endregion

        private void tv_devices_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Three cases. A direct user click on a device updates that one device and reports it
            // as complete. A device changed any other way, such as by its parent's cascade, counts
            // toward the batch. A root's own event resets the counter. Changes made while
            // autoCheckNode is true are ignored, and Enabled is true only for the fully Checked
            // state.
            if (CommonUtils.TriStateTreeViewNodeClicked(tv_devices, e.Node) && e.Node.Parent != null && !autoCheckNode)
            {
                MbmDevice mbmDev;
                int index = e.Node.Parent.Index;
                if (index == 0)
                {
                    mbmDev = new MbmDevice(rtuDevicesList[e.Node.Index]);
                    mbmDev.Enabled = (tv_devices.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked);
                    rtuDevicesList[e.Node.Index] = mbmDev;
                }
                else
                {
                    mbmDev = new MbmDevice(tcpNodes[index - 1].ContainedDevices[e.Node.Index]);
                    mbmDev.Enabled = tv_devices.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked;
                    tcpNodes[index - 1].ContainedDevices[e.Node.Index] = mbmDev;
                }
                ModifyDevice(mbmDev, new MyEventArgs(true));
            }
            else if (e.Node.Parent != null && !autoCheckNode)
            {
                updateNodeCounter++;
                MbmDevice mbmDev;
                int index = e.Node.Parent.Index;
                if (index == 0)
                {
                    mbmDev = new MbmDevice(rtuDevicesList[e.Node.Index]);
                    mbmDev.Enabled = (tv_devices.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked);
                    rtuDevicesList[e.Node.Index] = mbmDev;
                    // The flag is true only when the counter reaches Count. Example: with 4
                    // children, the fourth cascaded event gets true and the rest get false. This
                    // relies on the parent's own event resetting the counter first.
                    if ((updateNodeCounter == e.Node.Parent.Nodes.Count))
                    {
                        ModifyDevice(mbmDev, new MyEventArgs(true));
                    }
                    else
                    {
                        ModifyDevice(mbmDev, new MyEventArgs(false));
                    }
                }
                else
                {
                    mbmDev = new MbmDevice(tcpNodes[index - 1].ContainedDevices[e.Node.Index]);
                    mbmDev.Enabled = tv_devices.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked;
                    tcpNodes[index - 1].ContainedDevices[e.Node.Index] = mbmDev;
                    if ((updateNodeCounter == e.Node.Parent.Nodes.Count))
                    {
                        ModifyDevice(mbmDev, new MyEventArgs(true));
                    }
                    else
                    {
                        ModifyDevice(mbmDev, new MyEventArgs(false));
                    }
                }
            }
            else if (e.Node.Parent == null && !autoCheckNode)
            {
                // Roots carry no device, so their event only starts a new count.
                updateNodeCounter = 0;
            }
        }

        #region ADD DELETE DEVICE AND NODE BUTTONS

        /// <summary>
        /// Adds nb_RTUdevToAdd default devices to the RTU bus, appending each to the list and the
        /// tree together so tree index and Index match. The AddDevice flag is true only for the
        /// last one: n = 3 gives false, false, true.
        /// </summary>
        private void b_addRTUDevice_Click(object sender, EventArgs e)
        {
            if(!allowCreate)
            {
                return;
            }
            else
            {
                allowCreate = false;
            }
            int n = (int)nb_RTUdevToAdd.Value;

            // The cap covers the whole batch: 250 existing plus 5 is 255 > 254, so none are added.
            // allowCreate was already cleared and stays cleared.
            if (rtuDevicesList.Count + n > MAX_DEVICES_NODE)
            {
                MetroMessageBox.Show(this, Resources.message_maxMBMDevices, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            for (int i = 0; i < n; i++)
            {
                // Devices are added only when the selected node's Index is 0, which holds for the
                // RTU root whose panel contains this button.
                if (tv_devices.SelectedNode.Index == 0)
                {
                    CreateRTUSlave();
                    tv_devices.SelectedNode.Nodes.Add(GetDeviceTreeNode(rtuDevicesList[rtuDevicesList.Count - 1]));
                    tv_devices.SelectedNode.Expand();
                    if (i == n - 1)
                    {
                        AddDevice(rtuDevicesList.Last(), new MyEventArgs(true));
                    }
                    else
                    {
                        AddDevice(rtuDevicesList.Last(), new MyEventArgs(false));
                    }
                }
            }
        }

        /// <summary>
        /// Asks first, then takes a copy before removal, so RemoveDevice receives the device with
        /// its old Index and NodeIndex.
        /// </summary>
        private void b_deviceDelete_Click(object sender, EventArgs e)
        {
            DialogResult res = MetroMessageBox.Show(this, Resources.message_deleteDev, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res == DialogResult.No || res == DialogResult.Cancel)
            {
                return;
            }

            MbmDevice device;
            if (tv_devices.SelectedNode.Parent.Index == 0)
            {
                device = new MbmDevice(rtuDevicesList[tv_devices.SelectedNode.Index]);
            }
            else
            {
                device = new MbmDevice (tcpNodes[tv_devices.SelectedNode.Parent.Index - 1].ContainedDevices[tv_devices.SelectedNode.Index]);
            }

            RemoveSlave(device);
            // If removing the node leaves nothing selected, selection falls back to the parent
            // root, whose tree index equals the device's NodeIndex.
            tv_devices.SelectedNode.Remove();
            tv_devices.SelectedNode = tv_devices.SelectedNode ?? tv_devices.Nodes[device.NodeIndex];

            RemoveDevice(device, new MyEventArgs(true));

        }

        /// <summary>
        /// Deletes the selected devices of one parent. It does nothing if the selection includes a
        /// root or spans more than one parent.
        /// </summary>
        private void b_deviceDeleteMultiple_Click(object sender, EventArgs e)
        {
            DialogResult res = MetroMessageBox.Show(this, Resources.message_deleteDev, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res == DialogResult.No || res == DialogResult.Cancel)
            {
                return;
            }

            int index = 0;
            // Sorting by Index makes removal run from low to high, which keeps lookups correct:
            // each removal shifts later tree nodes down by one, and RemoveSlave shifts later list
            // Index values the same way. Example: deleting children 1 and 3 of five, once child 1
            // is gone the old child 3 has tree Index 2 and sits at list position 2, so
            // devicesToRemove[i].Index still finds it.
            tv_devices.SelectedNodes = tv_devices.SelectedNodes.OrderBy(x => x.Index).ToList();
            List<TreeNode> devicesToRemove = new List<TreeNode>(tv_devices.SelectedNodes.ToList());

            List<int> parentNodes = new List<int>();
            foreach (TreeNode n in devicesToRemove)
            {
                if(n.Parent == null)
                {
                    return;
                }
                if(!parentNodes.Contains(n.Parent.Index))
                {
                    parentNodes.Add(n.Parent.Index);
                }
            }
            if(parentNodes.Count() > 1)
            {
                return;
            }

            for (int i = 0; i < devicesToRemove.Count; i++)
            {
                MbmDevice device;

                // The parent list is chosen from tv_devices.SelectedNode on every pass, not from
                // the node being removed.
                if (tv_devices.SelectedNode.Parent.Index == 0)
                {
                    device = new MbmDevice(rtuDevicesList[devicesToRemove[i].Index]);
                }
                else
                {
                    device = new MbmDevice(tcpNodes[(tv_devices.SelectedNode.Parent.Index) - 1].ContainedDevices[devicesToRemove[i].Index]);
                }
                index = device.NodeIndex;
                RemoveSlave(device);
                devicesToRemove[i].Remove();

                // Only the last RemoveDevice carries true, so three devices give false, false,
                // true.
                if (i == devicesToRemove.Count - 1)
                {
                    RemoveDevice(device, new MyEventArgs(true));
                }
                else
                {
                    RemoveDevice(device, new MyEventArgs(false));
                }
            }

            // index holds the NodeIndex of the last removed device, which is also its parent's
            // tree root index. It drives the fallback selection and the empty-parent check.
            tv_devices.SelectedNodes.Clear();
            tv_devices.SelectedNode = tv_devices.SelectedNode ?? tv_devices.Nodes[index];
            if (tv_devices.Nodes[index].Nodes.Count == 0)
            {
                p_slaveInfo.Visible = false;
                p_devDeleteMultiple.Visible = false;
                p_rtuConfig.Visible = true;
            }
        }

        /// <summary>
        /// The node and its root are added, and AddTCPNode raised, before allowCreate is checked;
        /// the flag only gates the one default device placed in the new node. With five nodes
        /// already present, the limit message is shown instead.
        /// </summary>
        private void b_addTCPNode_Click(object sender, EventArgs e)
        {
            if (tcpNodes.Count < MAX_TCPNODES)
            {
                CreateTCPNode();
                tv_devices.Nodes.Add(GetTCPNodeTreeNode(tcpNodes.Last()));
                AddTCPNode(tcpNodes.Last(), e);
                if (!allowCreate)
                {
                    return;
                }
                else
                {
                    allowCreate = false;
                }
                // tcpNodes.Count - 1 is the new node's list position, and parentNodeIndex + 1 is
                // its tree root, since root 0 is the RTU bus.
                int parentNodeIndex = tcpNodes.Count - 1;
                CreateTCPSlave(parentNodeIndex);
                tv_devices.Nodes[parentNodeIndex + 1].Nodes.Add(GetDeviceTreeNode(tcpNodes[parentNodeIndex].ContainedDevices[tcpNodes[parentNodeIndex].ContainedDevices.Count - 1]));
                tv_devices.Nodes[parentNodeIndex + 1].Expand();
                AddDevice(tcpNodes[parentNodeIndex].ContainedDevices.Last(), new MyEventArgs(true));
            }
            else
            {
                MetroMessageBox.Show(this, Resources.message_maxTCPNodes, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void b_deleteTCPNode_Click(object sender, EventArgs e)
        {
            // Deletes only with a single selection; a press during multi-selection is ignored.
            if (tv_devices.SelectedNode != null)
            {
                if (tv_devices.SelectedNodes.Count > 1)
                {
                    return;
                }
                else
                {
                    DeleteNode();
                }
            }
        }

        /// <summary>
        /// Returns one fixed, parsed address, used as the default for new nodes.
        /// </summary>
        IPAddress GetMyIP()
        {
            return IPAddress.Parse("192.168.100.10");
        }

        /// <summary>
        /// After confirmation, removes tcpNodes at tree index minus one. For every later node it
        /// then decrements the node's Index and the NodeIndex of each device it holds, so NodeIndex
        /// stays equal to the tree root index. Example: with three nodes, deleting list 0 (root 1)
        /// turns list 1 into Index 0 and moves its devices from NodeIndex 2 to 1.
        /// </summary>
        private void DeleteNode()
        {

            DialogResult result = MetroMessageBox.Show(this, Resources.message_deleteMBMTCPNode, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No || result == DialogResult.Cancel)
            {
                return;
            }
            int oldIndex = tv_devices.SelectedNode.Index -1;
            tcpNodes.RemoveAt(tv_devices.SelectedNode.Index - 1);
            for (int i = 0; i < tcpNodes.Count; i++)
            {
                if (tcpNodes[i].Index > oldIndex)
                {
                    for (int j = 0; j < tcpNodes[i].ContainedDevices.Count; j++)
                    {
                        MbmDevice p = new MbmDevice(tcpNodes[i].ContainedDevices[j]);
                        p.NodeIndex--;
                        tcpNodes[i].ContainedDevices[j] = p;
                    }
                    MbmTcpNode p2 = tcpNodes[i];
                    p2.Index--;
                    tcpNodes[i] = p2;

                }
            }
            tv_devices.Nodes.Remove(tv_devices.SelectedNode);
            // The fallback selection is Nodes[oldIndex], the root just before the deleted one; for
            // the first TCP node that is the RTU root. DeleteTCPNode gets the removed list
            // position as sender.
            tv_devices.SelectedNode = tv_devices.SelectedNode ?? tv_devices.Nodes[oldIndex];
            DeleteTCPNode(oldIndex, new EventArgs());
        }

        /// <summary>
        /// Adds nb_TCPdevToAdd default devices to the selected TCP node under the same allowCreate
        /// and cap rules as the RTU button. The selected root's tree index minus one is its list
        /// position.
        /// </summary>
        private void b_addTCPDevice_Click(object sender, EventArgs e)
        {
            if(!allowCreate)
            {
                return;
            }
            else
            {
                allowCreate = false;
            }

            int n = (int)nb_TCPdevToAdd.Value;
            int selectedNode = tv_devices.SelectedNode.Index - 1;

            if (tcpNodes[selectedNode].ContainedDevices.Count + n > MAX_DEVICES_NODE)
            {
                MetroMessageBox.Show(this, Resources.message_maxMBMDevices, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            for(int i=0; i<n;i++)
            {
                // A selected Index of 0 would be the RTU root, which has no TCP list, so nothing
                // is added for it.
                if (tv_devices.SelectedNode.Index != 0)
                {
                    int parentNodeIndex = tv_devices.SelectedNode.Index - 1;
                    CreateTCPSlave(parentNodeIndex);
                    tv_devices.SelectedNode.Nodes.Add(GetDeviceTreeNode(tcpNodes[parentNodeIndex].ContainedDevices[tcpNodes[parentNodeIndex].ContainedDevices.Count - 1]));
                    tv_devices.SelectedNode.Expand();
                    if (i == n - 1)
                    {
                        AddDevice(tcpNodes[parentNodeIndex].ContainedDevices.Last(), new MyEventArgs(true));
                    }
                    else
                    {
                        AddDevice(tcpNodes[parentNodeIndex].ContainedDevices.Last(), new MyEventArgs(false));
                    }
                }
            }
        }

        private void cb_tcpAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            ShowTCPAdvancedOptions(cb_tcpAdvanced.Checked);
        }

        void ShowTCPAdvancedOptions(bool showAdvanced)
        {
            if (showAdvanced)
            {
                p_tcpAdvanced.Visible = true;
            }
            else
            {
                p_tcpAdvanced.Visible = false;
            }
        }

        /// <summary>
        /// Reacts only when the cursor is over this button. The CheckedChanged that another radio
        /// button raises as it unchecks, and changes made from code or the keyboard while the
        /// cursor is elsewhere, do not call SelectMBMType.
        /// </summary>
        private void rb_typeTCP_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_typeTCP.ClientRectangle.Contains(rb_typeTCP.PointToClient(Cursor.Position)))
            {
                SelectMBMType();
            }
        }

        private void rb_typeRTU_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_typeRTU.ClientRectangle.Contains(rb_typeRTU.PointToClient(Cursor.Position)))
            {
                SelectMBMType();
            }
        }

        private void rb_typeBoth_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_typeBoth.ClientRectangle.Contains(rb_typeBoth.PointToClient(Cursor.Position)))
            {
                SelectMBMType();
            }
        }

        /// <summary>
        /// Applies the media choice to the tree and raises ModifyMedia with a boxed int: 2 for
        /// both, 0 for RTU, 1 for TCP. Roots painted GrayText can be neither selected nor expanded,
        /// so that color is what switches a root off. If no radio button is checked, 2 is still
        /// sent.
        /// </summary>
        public void SelectMBMType()
        {
            int mediaType = 2;
            if (rb_typeBoth.Checked)
            {
                l_devicestitle.Text = Resources.l_devices_BOTH;
                foreach (TreeNode n in tv_devices.Nodes)
                {
                    if (n.Index != 0)
                    {
                        n.ForeColor = Color.Black;
                    }
                }
                tv_devices.Nodes[0].ForeColor = Color.Black;
                b_addTCPNode.Visible = true;
                b_deleteTCPNode.Visible = true;
                mediaType = 2;
            }
            else if (rb_typeRTU.Checked)
            {
                l_devicestitle.Text = Resources.l_devices_RTU;
                // RTU mode selects root 0, sets SelectedNodes to match, grays and collapses every
                // TCP root, and hides the node buttons.
                List<TreeNode> selected = new List<TreeNode>();
                selected.Add(tv_devices.Nodes[0]);
                tv_devices.SelectedNode = tv_devices.Nodes[0];
                tv_devices.SelectedNodes = selected;
                foreach (TreeNode n in tv_devices.Nodes)
                {
                    if (n.Index != 0)
                    {
                        n.ForeColor = SystemColors.GrayText;
                        n.Collapse();
                    }
                }
                b_addTCPNode.Visible = false;
                b_deleteTCPNode.Visible = false;
                tv_devices.Nodes[0].ForeColor = Color.Black;
                tv_devices.Nodes[0].Expand();
                mediaType = 0;
            }
            else if (rb_typeTCP.Checked)
            {
                l_devicestitle.Text = Resources.l_devices_TCP;

                // TCP mode selects the first TCP root when one exists. With none, the selection is
                // cleared and the RTU and slave panels are hidden.
                if (tv_devices.Nodes.Count > 1)
                {
                    List<TreeNode> selected = new List<TreeNode>();
                    selected.Add(tv_devices.Nodes[1]);
                    tv_devices.SelectedNode = tv_devices.Nodes[1];
                    tv_devices.SelectedNodes = selected;
                }
                else
                {
                    tv_devices.SelectedNode = null;
                    tv_devices.SelectedNodes = new List<TreeNode>();
                    p_rtuConfig.Visible = false;
                    p_slaveInfo.Visible = false;
                }

                foreach (TreeNode n in tv_devices.Nodes)
                {
                    if (n.Index != 0)
                    {
                        n.ForeColor = Color.Black;
                        n.Expand();
                    }
                }
                b_addTCPNode.Visible = true;
                b_deleteTCPNode.Visible = true;
                tv_devices.Nodes[0].ForeColor = SystemColors.GrayText;
                tv_devices.Nodes[0].Collapse();
                mediaType = 1;
            }
            ModifyMedia(mediaType, new EventArgs());

        }

        private void tv_devices_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {

            // The gray fore color marks a root disabled by SelectMBMType. Because of this
            // comparison, any other code that paints a node GrayText also makes it unselectable.
            if (SystemColors.GrayText == e.Node.ForeColor)
            {
                e.Cancel = true;
            }
        }

        private void tv_devices_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // The same marker blocks expansion, so a disabled root's devices stay hidden after
            // SelectMBMType collapses it.
            if (SystemColors.GrayText == e.Node.ForeColor)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Rejects text that IPAddress.TryParse refuses or that has a zero-padded part. Cancelling
        /// keeps focus in the box and stops Validated, so UpdateTCPNode does not run with the
        /// rejected text.
        /// </summary>
        private void tb_tcpIP_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IPAddress nodeAddress;
            if (!IPAddress.TryParse(tb_tcpIP.Text, out nodeAddress) || HasPaddingZeros(tb_tcpIP.Text))
            {
                MetroMessageBox.Show(this.TopLevelControl, Resources.message_ipNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// True when the text starts with 0, or when any run of digits has a leading 0 and more
        /// than one digit. Example: the runs "01" and "010" count as padded and a lone "0" does
        /// not, but a lone 0 as the first part is still caught by the StartsWith test.
        /// </summary>
        private bool HasPaddingZeros(string text)
        {
            if (text.StartsWith("0"))
            {
                return true;
            }
            Regex re = new Regex(@"\d+");
            Match m = re.Match(text);

            while (m.Success)
            {
                if (m.Value.StartsWith("0") && m.Value.Length != 1)
                {
                    return true;
                }

                m = m.NextMatch();
            }

            return false;
        }

        private void cb_dataType_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void b_pollRecords_Click(object sender, EventArgs e)
        {
            ManagePollRecords(sender, e);
        }

        /// <summary>
        /// The poll-records button is usable only while this box is checked; the change is
        /// forwarded through UpdateInfo.
        /// </summary>
        private void cb_enablePollRecords_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_enablePollRecords.Checked)
            {
                b_pollRecords.Enabled = true;
            }
            else
            {
                b_pollRecords.Enabled = false;
            }
            UpdateInfo(sender, e);
        }
        #endregion

        private void b_addRTUDevice_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Shared by both device add buttons; releasing a key re-arms creation.
        /// </summary>
        private void b_addRTUDevice_KeyUp(object sender, KeyEventArgs e)
        {
            allowCreate = true;
        }

        /// <summary>
        /// For a mouse press, WinForms raises Click before MouseClick, so the flag is set again
        /// right after the Click that cleared it.
        /// </summary>
        private void b_addRTUDevice_MouseClick(object sender, MouseEventArgs e)
        {
            allowCreate = true;
        }

        private void b_addTCPNode_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Re-arms the default device that b_addTCPNode_Click creates in a new node.
        /// </summary>
        private void b_addTCPNode_KeyUp(object sender, KeyEventArgs e)
        {
            allowCreate = true;
        }

        private void b_addTCPNode_MouseClick(object sender, MouseEventArgs e)
        {
            allowCreate = true;
        }

        /// <summary>
        /// Opens the template dialog for the RTU bus after checking there is room for one more
        /// device; the dialog receives rtuDevicesList itself. On OK the template's device is
        /// copied, given Index equal to the current count and appended, and a node is added under
        /// the selected root so the positions stay aligned.
        /// </summary>
        private void b_template_Click(object sender, EventArgs e)
        {

            if (rtuDevicesList.Count + 1 > MAX_DEVICES_NODE)
            {
                MetroMessageBox.Show(this, Resources.message_maxMBMDevices, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            frmMbmTemplates temp;
            switch (_internalProtocol)
            {
                case Internal_Protocol.BACNET:
                    temp = new frmMbmTemplates(new ProjectBacnetMbm(Internal_Protocol.BACNET, External_Protocol.MBM, true), rtuDevicesList, Internal_Protocol.BACNET);
                    break;
                case Internal_Protocol.KNX:
                    temp = new frmMbmTemplates(new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, true), rtuDevicesList, Internal_Protocol.KNX);
                    break;
                default:
                    temp = new frmMbmTemplates(new ProjectBacnetMbm(Internal_Protocol.BACNET, External_Protocol.MBM, true), rtuDevicesList, Internal_Protocol.BACNET);
                    break;
            }
            temp.ShowDialog();
            if (temp.DialogResult == DialogResult.OK)
            {
                // AddTemplate gets the template as sender and the new device inside MyEventArgs.
                // SetChecked on the tri-state tree is applied afterwards only when the node was
                // created checked.
                ModbusTemplate t = temp.InitializedTemplate;
                MbmDevice newDevice = new MbmDevice(t.MBMDevice);
                newDevice.Index = rtuDevicesList.Count;
                rtuDevicesList.Add(newDevice);
                TreeNode newNode = GetDeviceTreeNode(rtuDevicesList[rtuDevicesList.Count - 1]);
                tv_devices.SelectedNode.Nodes.Add(newNode);
                tv_devices.SelectedNode.Expand();
                AddTemplate(t, new MyEventArgs(newDevice));
                if (newNode.Checked)
                {
                    tv_devices.SetChecked(newNode, TriStateTreeView.CheckState.Checked);
                }
            }
        }

        /// <summary>
        /// TCP version of b_template_Click. The selected root's list position is computed and the
        /// cap checked before the Index test. On OK, the new device's Port and NodeIndex are both
        /// set to the tree root index parentNodeIndex + 1.
        /// </summary>
        private void b_templateTCP_Click(object sender, EventArgs e)
        {
            int selectedNode = tv_devices.SelectedNode.Index - 1;
            if (tcpNodes[selectedNode].ContainedDevices.Count + 1 > MAX_DEVICES_NODE)
            {
                MetroMessageBox.Show(this, Resources.message_maxMBMDevices, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (tv_devices.SelectedNode.Index != 0)
            {
                frmMbmTemplates temp;
                switch (_internalProtocol)
                {
                    case Internal_Protocol.BACNET:
                         temp = new frmMbmTemplates(new ProjectBacnetMbm(Internal_Protocol.BACNET, External_Protocol.MBM, true), tcpNodes[selectedNode].ContainedDevices, Internal_Protocol.BACNET);
                        break;
                    case Internal_Protocol.KNX:
                        temp = new frmMbmTemplates(new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, true), tcpNodes[selectedNode].ContainedDevices, Internal_Protocol.KNX);
                        break;
                    default:
                        temp = new frmMbmTemplates(new ProjectBacnetMbm(Internal_Protocol.BACNET, External_Protocol.MBM, true), tcpNodes[selectedNode].ContainedDevices, Internal_Protocol.BACNET);
                        break;
                }
                temp.ShowDialog();
                if (temp.DialogResult == DialogResult.OK)
                {
                    int parentNodeIndex = tv_devices.SelectedNode.Index - 1;
                    ModbusTemplate t = temp.InitializedTemplate;
                    MbmDevice newDevice = new MbmDevice(t.MBMDevice);
                    newDevice.Index = tcpNodes[parentNodeIndex].ContainedDevices.Count;
                    newDevice.Port = parentNodeIndex + 1;
                    newDevice.NodeIndex = parentNodeIndex + 1;
                    tcpNodes[parentNodeIndex].ContainedDevices.Add(newDevice);
                    TreeNode newNode = GetDeviceTreeNode(tcpNodes[parentNodeIndex].ContainedDevices.Last());
                    tv_devices.SelectedNode.Nodes.Add(newNode);
                    tv_devices.SelectedNode.Expand();
                    AddTemplate(t, new MyEventArgs(newDevice));
                    if (newNode.Checked)
                    {
                        tv_devices.SetChecked(newNode, TriStateTreeView.CheckState.Checked);
                    }
                }
            }
        }

        /// <summary>
        /// Raises CreateTemplate with a copy of the selected device, read from the RTU list or the
        /// parent node's list.
        /// </summary>
        private void b_devExportTemplate_Click(object sender, EventArgs e)
        {
            MbmDevice device;
            if (tv_devices.SelectedNode.Parent.Index == 0)
            {
                device = new MbmDevice(rtuDevicesList[tv_devices.SelectedNode.Index]);
            }
            else
            {
                device = new MbmDevice(tcpNodes[tv_devices.SelectedNode.Parent.Index - 1].ContainedDevices[tv_devices.SelectedNode.Index]);
            }

            CreateTemplate(device, new MyEventArgs());
        }

        /// <summary>
        /// Clones the selected device n times, with n from the count dialog capped at 254. Clones
        /// are new default devices named after the source with _0, _1 and so on appended, so
        /// "Meter" with n = 3 gives Meter_0, Meter_1, Meter_2. They get the first free address, and
        /// only the RTU branch carries over the manufacturer. CloneDevice gets each new device as
        /// sender and the source copy in MyEventArgs, with true only on the last.
        /// </summary>
        private void b_devClone_Click(object sender, EventArgs e)
        {

            using (frmCloneCount frm = new frmCloneCount(MAX_DEVICES_NODE))
            {
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.Cancel)
                {
                    return;
                }

                int n = frm.NumOfDevices;
                // Parent root 0 is the RTU bus. Its branch returns, so the code below runs only
                // for devices of TCP nodes.
                if (tv_devices.SelectedNode.Parent.Index == 0)
                {
                    if (rtuDevicesList.Count + n > MAX_DEVICES_NODE)
                    {
                        MetroMessageBox.Show(this, Resources.message_maxMBMDevices, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    for (int i = 0; i < n; i++)
                    {

                        MbmDevice newMbmDev = new MbmDevice(rtuDevicesList[tv_devices.SelectedNode.Index]);
                        CreateRTUSlave(newMbmDev.Name + "_" + i.ToString(), newMbmDev.Manufacturer);
                        tv_devices.SelectedNode.Parent.Nodes.Add(GetDeviceTreeNode(rtuDevicesList[rtuDevicesList.Count - 1]));

                        if (i == (n - 1))
                        {
                            CloneDevice(rtuDevicesList[rtuDevicesList.Count - 1], new MyEventArgs(true, newMbmDev));
                        }
                        else
                        {
                            CloneDevice(rtuDevicesList[rtuDevicesList.Count - 1], new MyEventArgs(false, newMbmDev));
                        }
                    }
                    return;
                }

                int selectedNode = tv_devices.SelectedNode.Parent.Index - 1;
                if (tcpNodes[selectedNode].ContainedDevices.Count + n > MAX_DEVICES_NODE)
                {
                    MetroMessageBox.Show(this, Resources.message_maxMBMDevices, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                for (int i = 0; i < n; i++)
                {
                    if (tv_devices.SelectedNode.Parent.Index != 0)
                    {
                        int parentPositionInList = tv_devices.SelectedNode.Parent.Index - 1;
                        MbmDevice newMbmDev = new MbmDevice(tcpNodes[parentPositionInList].ContainedDevices[tv_devices.SelectedNode.Index]);
                        CreateTCPSlave(parentPositionInList, newMbmDev.Name + "_" + i.ToString());
                        tv_devices.SelectedNode.Parent.Nodes.Add(GetDeviceTreeNode(tcpNodes[parentPositionInList].ContainedDevices[tcpNodes[parentPositionInList].ContainedDevices.Count - 1]));

                        if (i == (n - 1))
                        {
                            CloneDevice(tcpNodes[parentPositionInList].ContainedDevices.Last(), new MyEventArgs(true, newMbmDev));
                        }
                        else
                        {
                            CloneDevice(tcpNodes[parentPositionInList].ContainedDevices.Last(), new MyEventArgs(false, newMbmDev));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rejects the name "Broadcast" and any name already used by another device on the same bus
        /// or node. The device itself is skipped by comparing the stored Index with the selected
        /// tree index, and the comparison is case-sensitive. Cancelling stops Validated, so
        /// UpdateThisDevice does not save a rejected name.
        /// </summary>
        private void tb_devName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tv_devices.SelectedNode.Parent == null)
            {
                return;
            }
            int index = tv_devices.SelectedNode.Parent.Index;
            string devName = tb_devName.Text;

            if (devName == "Broadcast")
            {
                MetroMessageBox.Show(this.TopLevelControl, Resources.message_MBMDeviceNameInvalid, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
            else if (index == 0)
            {
                foreach (MbmDevice d in rtuDevicesList)
                {
                    if (d.Name == devName && d.Index != tv_devices.SelectedNode.Index)
                    {
                        MetroMessageBox.Show(this.TopLevelControl, Resources.message_MBMDeviceNameInvalid, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else
            {
                int nodeIndex = index - 1;
                foreach (MbmDevice d in tcpNodes[nodeIndex].ContainedDevices)
                {
                    if (d.Name == devName && d.Index != tv_devices.SelectedNode.Index)
                    {
                        MetroMessageBox.Show(this.TopLevelControl, Resources.message_MBMDeviceNameInvalid, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Rejects a description already used by another node. The edited node is skipped by
        /// matching its Index with the selected root's tree index minus one.
        /// </summary>
        private void tb_tcpName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tv_devices.SelectedNode == null)
            {
                return;
            }
            string tcpName = tb_tcpName.Text;

            foreach (MbmTcpNode n in tcpNodes)
            {
                if (n.Description == tcpName && n.Index != tv_devices.SelectedNode.Index - 1)
                {
                    MetroMessageBox.Show(this.TopLevelControl, Resources.message_repeatedTCPName, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void cb_addReadSignal_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
