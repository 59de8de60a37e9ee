/*
 * Edits the M-Bus device list of a project: the form keeps its own working list of MbusDevice
 * entries, shows each one as a child node under the first root node of tv_devices, and reports
 * every change to its owner through events such as AddDevice, ModifyDevice, RemoveDevice,
 * CloneDevice, AddTemplate and InitializeDevices. The owner builds the form with a Project and
 * must call InitializeDevicesArray before the tree is used, InitializeComms before scanning and
 * InitializeInternalProtocol before importing a template. A device's position in the list, its
 * Index field and its node's index under the root are kept equal, and selecting, saving, deleting
 * and check handling all depend on that. Edits in the device panel are copied back into the list
 * when a control is validated. Bus discovery can replace or extend the whole list, after which the
 * tree is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using QuameTix.Projects;
using MetroFramework;
using System.ComponentModel;

namespace QuameTix.Protocols.MBUS.External
{
    public partial class frmExternalMbus : Form
    {
        #region Properties and variables
        /// <summary>
        /// Working copy of the devices, null until InitializeDevicesArray runs; entry n has Index n
        /// and is shown by child node n of the root node.
        /// </summary>
        private List<MbusDevice> _devicesList;        
        /// <summary>
        /// While true, tv_devices_AfterCheck leaves the list alone and raises no ModifyDevice; the
        /// scan handler sets it while it rebuilds the tree.
        /// </summary>
        public bool autoCheckNode = false;
        /// <summary>
        /// Device cap enforced by adding, cloning and template import, and passed to the clone
        /// dialog as its limit.
        /// </summary>
        private const int MAX_DEVICES = 120;
        /// <summary>
        /// Connection set through InitializeComms; scanning shows a "not connected" message while
        /// it is null.
        /// </summary>
        private JalvirixComm.V6CommObject _mComm;
        /// <summary>
        /// Handed to the discovery dialog together with maxRegisters.
        /// </summary>
        private int maxMeters;
        private int maxRegisters;
        /// <summary>
        /// Project given to the constructor and passed on to the discovery dialog.
        /// </summary>
        private Project _myProject;
        /// <summary>
        /// Selects which project type the template dialog is built with.
        /// </summary>
        private Internal_Protocol _internalProtocol;
        /// <summary>
        /// Counts device-node check changes and is set back to 0 when the root node's check
        /// changes.
        /// </summary>
        private int updateNodeCounter = 0;
        /// <summary>
        /// Node painted with highlight colours when the tree lost focus; AfterSelect repaints it
        /// with the tree's normal colours.
        /// </summary>
        public TreeNode previousSelectedNode = null;
        /// <summary>
        /// Component container filled by InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components;
        #endregion

        /// <summary>
        /// Raised by control_Leave when a general setting such as baud rate, poll period or a
        /// start-up option has been validated.
        /// </summary>
        public event EventHandler UpdateInfo;
        public event EventHandler ManageTimeouts;
        /// <summary>
        /// Like the other device events, it is raised with the device as sender; MyEventArgs(true)
        /// marks the last device of a batch.
        /// </summary>
        public event EventHandler<MyEventArgs> AddDevice;
        public event EventHandler<MyEventArgs> ModifyDevice;
        public event EventHandler<MyEventArgs> RemoveDevice;
        public event EventHandler<MyEventArgs> CreateTemplate;
        /// <summary>
        /// Raised first on every check change in the tree, before any device is updated.
        /// </summary>
        public event EventHandler<MyEventArgs> StopUpdate;
        public event EventHandler<MyEventArgs> AddTemplate;
        public event EventHandler<MyEventArgs> CloneDevice;
        /// <summary>
        /// Raised after a scan with the new list, the discovered registers and a starting device
        /// index.
        /// </summary>
        public event EventHandler<MyEventArgs> InitializeDevices;

        #region Form Events
        /// <summary>
        /// Load sets the tab order and tooltips, then moves the add panel onto the device panel's
        /// spot so the two panels take turns in one place.
        /// </summary>
        private void frmExternalMBUS_Load(object sender, EventArgs e)
        {
            //Tabs order
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            SetCustomTooltips();
            //Visualization of panel for add a new device
            p_addDevice.Location = this.p_device.Location;
            // The multi-delete panel appears only when AfterSelect sees several device nodes
            // selected.
            p_devDeleteMultiple.Visible = false;

            JalvirixAnalytics.TrackScreen(this.Name);
        }

        /// <summary>
        /// Only the project comes in here; devices, comms and the internal protocol are injected
        /// afterwards through the internal Initialize methods.
        /// </summary>
        public frmExternalMbus(Project myProject)
        {
            _myProject = myProject;
            InitializeComponent();
        }
        #endregion

        #region Custom Methods

        /// <summary>
        /// Both radio buttons get the same tooltip text.
        /// </summary>
        private void SetCustomTooltips()
        {

            tt_mbus.SetToolTip(cb_baudrate, Properties.Resources.tooltip_mbus_cb_baudrate);
            tt_mbus.SetToolTip(nb_pollPeriod, Properties.Resources.tooltip_mbus_nb_pollPeriod);
            tt_mbus.SetToolTip(cb_contPolling, Properties.Resources.tooltip_mbus_cb_contPolling);
            tt_mbus.SetToolTip(b_scanDevices, Properties.Resources.tooltip_mbus_b_scanDevices);
            tt_mbus.SetToolTip(tb_deviceName, Properties.Resources.tooltip_mbus_tb_deviceName);
            tt_mbus.SetToolTip(rb_devPrimary, Properties.Resources.tooltip_mbus_rb_devPrimary);
            tt_mbus.SetToolTip(rb_devSecondary, Properties.Resources.tooltip_mbus_rb_devPrimary);
            tt_mbus.SetToolTip(nb_deviceAddress, Properties.Resources.tooltip_mbus_nb_deviceAddress);
            tt_mbus.SetToolTip(tb_devIdentifier, Properties.Resources.tooltip_mbus_tb_devIdentifier);
            tt_mbus.SetToolTip(tb_devManufacturer, Properties.Resources.tooltip_mbus_tb_devManufacturer);
            tt_mbus.SetToolTip(nb_devVersion, Properties.Resources.tooltip_mbus_tb_devVersion);
            tt_mbus.SetToolTip(nb_devMedia, Properties.Resources.tooltip_mbus_tb_devMedia);
            tt_mbus.SetToolTip(cb_disableMan, Properties.Resources.tooltip_mbus_cb_disableMan);
            tt_mbus.SetToolTip(cb_disableVersion, Properties.Resources.tooltip_mbus_cb_disableVersion);
            tt_mbus.SetToolTip(cb_disableMedium, Properties.Resources.tooltip_mbus_cb_disableMedium);
            tt_mbus.SetToolTip(nb_devToAdd, Properties.Resources.tooltip_mbus_nb_devToAdd);
            tt_mbus.SetToolTip(b_deviceDelete, Properties.Resources.tooltip_mbus_b_deleteDevice);
            tt_mbus.SetToolTip(b_templateMBUS, Properties.Resources.tooltip_mbm_b_templateRTU);
            tt_mbus.SetToolTip(b_devExportTemplate, Properties.Resources.tooltip_mbm_b_devExportTemplate);
            tt_mbus.SetToolTip(cb_readOnStart, Properties.Resources.tooltip_mbus_cb_readOnStart);
            tt_mbus.SetToolTip(cb_resetOnStart, Properties.Resources.tooltip_mbus_cb_resetOnStart);
            tt_mbus.SetToolTip(b_advParams, Properties.Resources.tooltip_mbus_b_advParams);
        }

        internal void InitializeComms(JalvirixComm.V6CommObject mComm)
        {
            _mComm = mComm;
        }

        #region Tree View Methods

        /// <summary>
        /// The tree is owner-drawn, yet every node is drawn by the system, so node BackColor and
        /// ForeColor set elsewhere still show.
        /// </summary>
        private void tv_devices_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Handles clicks on devices tree to display device info
        /// </summary>
        private void tv_devices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Errors, including a null selection, are logged and leave the panels as they were.
            try
            {
                // Undo the highlight that tv_devices_Validating put on the node selected before.
                if (previousSelectedNode != null)
                {
                    previousSelectedNode.BackColor = tv_devices.BackColor;
                    previousSelectedNode.ForeColor = tv_devices.ForeColor;
                }
                
                // With several nodes selected no single device can be shown, so only the
                // multi-delete panel may appear.
                if (tv_devices.SelectedNodes.Count > 1)
                {
                    p_device.Visible = false;
                    p_addDevice.Visible = false;
                    p_devDeleteMultiple.Visible = false;
                    // If the root node is part of the selection, no delete panel is offered at
                    // all.
                    if(!tv_devices.SelectedNodes.Exists(x => x.Parent == null))
                    {
                        p_devDeleteMultiple.Location = p_device.Location;
                        p_devDeleteMultiple.Visible = true;
                    }
                }
                else
                {
                    p_devDeleteMultiple.Visible = false;
                    TreeNode selectedNode = tv_devices.SelectedNode;
                    // A device node loads the device panel; the root node shows the add panel in
                    // the same place instead.
                    if (selectedNode.Parent != null)
                    {
                        p_addDevice.Visible = false;
                        LoadDeviceInformation(selectedNode);
                    }
                    else //Node doesn't have parent, this means we are pressing on "Devices" therefore we need to present the panel referred to adding one device
                    {
                        p_device.Visible = false;
                        p_addDevice.Visible = true;
                        p_addDevice.Location = p_device.Location;
                    }
                }
            }
            catch(Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }
            
        }

        /// <summary>
        /// Loads device information in order to display it in left side (2nd pannel)
        /// </summary>
        private void LoadDeviceInformation(TreeNode selectedNode)
        {
            // Uses the node index as the list index, which holds while positions and Index values
            // stay in sync.
            p_device.Visible = true;
            int deviceIndex = selectedNode.Index;
            tb_deviceName.Text = _devicesList[deviceIndex].Name;
            if (_devicesList[deviceIndex].IsPrimary)
            {
                // Setting a radio button here raises rb_devPrimary_CheckedChanged, but the cursor
                // test there keeps such a programmatic change from being saved.
                rb_devPrimary.Checked = true;
            }
            else
            {
                rb_devSecondary.Checked = true;
            }
            tb_devIdentifier.Text = _devicesList[deviceIndex].Identifier;
            tb_devManufacturer.Text = _devicesList[deviceIndex].Manufacturer;
            nb_devVersion.Value = _devicesList[deviceIndex].SoftVersion;
            nb_devMedia.Value = _devicesList[deviceIndex].Medium;
            nb_deviceAddress.Value = _devicesList[deviceIndex].Address;
            // The checkboxes are set before EnableRedirectionControls so it reads the loaded
            // device's flags, not the previous device's.
            cb_disableMan.Checked = _devicesList[deviceIndex].DisabledMan;
            cb_disableMedium.Checked = _devicesList[deviceIndex].DisabledMedium;
            cb_disableVersion.Checked = _devicesList[deviceIndex].DisabledVersion;
            EnableRedirectionControls(_devicesList[deviceIndex].IsPrimary);
        }

        /// <summary>
        /// Returns the value of the control based on the integer. If it is -1 returns FF else the value.
        /// </summary>        
        public string GetFFValue(int intValue)
        {
            // For example -1 gives "FF" and 5 gives "5".
            if (intValue == -1)
            {
                return "FF";
            }
            else
            {
                return intValue.ToString();
            }
        }

        /// <summary>
        /// A primary device is reached by address only, so only the address box stays editable; a
        /// secondary device locks the address and opens the identifier and the three disable
        /// checkboxes.
        /// </summary>
        private void EnableRedirectionControls(bool isPrimary)
        {
            if (isPrimary)
            {
                tb_devIdentifier.Enabled = false;
                tb_devManufacturer.Enabled = false;
                nb_devVersion.Enabled = false;
                nb_devMedia.Enabled = false;
                cb_disableMan.Enabled = false;
                cb_disableMedium.Enabled = false;
                cb_disableVersion.Enabled = false;
                nb_deviceAddress.Enabled = true;
            }
            else
            {
                tb_devIdentifier.Enabled = true;
                // Each secondary field is editable only while its disable checkbox is unchecked,
                // matching the cb_disable*_CheckedChanged handlers.
                if (cb_disableMan.Checked)
                {
                    tb_devManufacturer.Enabled = false;
                }
                else
                {
                    tb_devManufacturer.Enabled = true;
                }
                if (cb_disableVersion.Checked)
                {
                    nb_devVersion.Enabled = false;
                }
                else
                {
                    nb_devVersion.Enabled = true;
                }
                if (cb_disableMedium.Checked)
                {
                    nb_devMedia.Enabled = false;
                }
                else
                {
                    nb_devMedia.Enabled = true;
                }  
                cb_disableMan.Enabled = true;
                cb_disableMedium.Enabled = true;
                cb_disableVersion.Enabled = true;
                nb_deviceAddress.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// Initializes list of devices
        /// </summary>
        internal void InitializeDevicesArray(List<MbusDevice> devices)
        {
            // The list object is new, so adding or removing devices here does not change the
            // caller's list.
            _devicesList = new List<MbusDevice>(devices.ToList());
        }

        internal void InitializeInternalProtocol(Internal_Protocol internalProtocol)
        {
            _internalProtocol = internalProtocol;
        }
        #endregion

        #region Device Options Events
        /// <summary>
        /// Notifies that the configuration has been modified
        /// </summary>
        private void control_Leave(object sender, EventArgs e)
        {
            // Shared by the general settings: Validated of the checkboxes and poll period, Leave
            // of the baud rate box; the sender is forwarded as is.
            UpdateInfo(sender, e);
        }

        private void rb_devPrimary_CheckedChanged(object sender, EventArgs e)
        {
            // A real click leaves the cursor over one of the two buttons; a Checked change made by
            // LoadDeviceInformation usually does not, so only user changes are saved and reported.
            bool isCursorOnClient = rb_devPrimary.ClientRectangle.Contains(rb_devPrimary.PointToClient(Cursor.Position)) || rb_devSecondary.ClientRectangle.Contains(rb_devSecondary.PointToClient(Cursor.Position));

            if (tv_devices.SelectedNode != null && isCursorOnClient)
            {
                int treePosition = tv_devices.SelectedNode.Index;
                // Maps the node position to the device's Index, which equals the position while
                // the list stays in sync.
                int deviceIndex = _devicesList[treePosition].Index;
                SaveThisDevice(deviceIndex);
                ModifyDevice(_devicesList[deviceIndex], new MyEventArgs(true));
            }          
            // The enabling is updated for every change, programmatic or not.
            EnableRedirectionControls(rb_devPrimary.Checked);
        }

        /// <summary>
        /// Copies the stored device, overwrites the fields shown in the panel and puts the copy
        /// back in the same slot; Enabled and Index come from the stored device.
        /// </summary>
        private void SaveThisDevice(int deviceIndex)
        {
            MbusDevice newDevice = new MbusDevice(_devicesList[deviceIndex]);
            newDevice.Name = tb_deviceName.Text;

            if (rb_devPrimary.Checked)
            {
                newDevice.IsPrimary = true;
            }
            else
            {
                newDevice.IsPrimary = false;
            }
            newDevice.Manufacturer = tb_devManufacturer.Text;
            newDevice.Identifier = tb_devIdentifier.Text;
            newDevice.SoftVersion = (int)nb_devVersion.Value;
            newDevice.Medium = (int)nb_devMedia.Value;
            newDevice.Address = (int)nb_deviceAddress.Value;
            newDevice.DisabledMan = cb_disableMan.Checked;
            newDevice.DisabledMedium = cb_disableMedium.Checked;
            newDevice.DisabledVersion = cb_disableVersion.Checked ;
            _devicesList[deviceIndex] = newDevice;
        }        

        /// <summary>
        /// Change name of device in treeview and properties panel
        /// </summary>
        private void tb_deviceName_Validated(object sender, EventArgs e)
        {
            // Also skips the root node, whose name is not a device name.
            if (tv_devices.SelectedNode != null && tv_devices.SelectedNode.Parent != null) //Check that we do not-change the name of the "device" node.
            {
                int treePosition = tv_devices.SelectedNode.Index;
                int deviceIndex = _devicesList[treePosition].Index;
                // Only a real change saves, raises ModifyDevice and renames the node.
                if (tb_deviceName.Text != _devicesList[deviceIndex].Name)
                {
                    SaveThisDevice(deviceIndex);
                    ModifyDevice(_devicesList[deviceIndex], new MyEventArgs(true));
                    UpdateDeviceTreeView(deviceIndex);
                }
            }
        }

        /// <summary>
        /// Updates name and status (enabled/disabled) in the TreeView
        /// </summary>
        private void UpdateDeviceTreeView(int deviceIndex)
        {
            // Finds the child node whose index equals the device index and refreshes its text and
            // check from the list.
            foreach (TreeNode node in tv_devices.Nodes[0].Nodes)
            {
                if (deviceIndex == node.Index)
                {
                    node.Text = _devicesList[deviceIndex].Name;
                    node.Checked = _devicesList[deviceIndex].Enabled;
                }
            }
        }
        #endregion

        #region Device Configuration Events

        /// <summary>
        /// Add new device to the device list and to the treeview
        /// </summary>
        private void b_addDevice_Click(object sender, EventArgs e)
        {
            // Any exception is logged and the devices added before it stay in the list and tree.
            try
            {
                // nb_devToAdd allows 1 to 255, so the cap check inside the loop may stop it early.
                int numOfDevices = (int)nb_devToAdd.Value;
                for (int i = 0; i < numOfDevices; i++)
                {
                    // With 118 devices and 5 requested, devices 119 and 120 are added and the
                    // third pass shows the limit message and stops.
                    if (_devicesList.Count == MAX_DEVICES)
                    {
                        MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_mbus_maxDevices, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    }
                    MbusDevice dev = new MbusDevice();
                    dev = CreateDefaultDevice();
                    _devicesList.Add(dev);

                    // Appending node and device together keeps node index and list position equal.
                    this.tv_devices.Nodes[0].Nodes.Add(GetDeviceTreeNode(_devicesList[_devicesList.Count - 1]));

                    // Only the last device of the batch carries true.
                    if (i == numOfDevices - 1)
                    {
                        AddDevice(_devicesList.Last(), new MyEventArgs(true));
                    }
                    else
                    {
                        AddDevice(_devicesList.Last(), new MyEventArgs(false));
                    }
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to create MBUS device: " + ex.Message, 0);
            }
        }

        private void b_devExportTemplate_Click(object sender, EventArgs e)
        {
            // The selected node must be a device node; its index picks the device that is copied
            // and sent with CreateTemplate.
            MbusDevice template = new MbusDevice(_devicesList[tv_devices.SelectedNode.Index]);
            this.CreateTemplate(template, new MyEventArgs());
        }

        /// <summary>
        /// Clone an existing device based on the number of clones specified in the dialog box
        /// </summary>
        private void b_devClone_Click(object sender, EventArgs e)
        {
            using (frmCloneCount frm = new frmCloneCount(MAX_DEVICES))
            {
                frm.ShowDialog();
                // Closing the dialog with Cancel clones nothing.
                if (frm.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                { return; }
                
                int numOfDevicesCloned = frm.NumOfDevices;
                // Cloning happens only when the selected node's parent is the first root node.
                if (tv_devices.SelectedNode.Parent.Index == 0)//DEVICE CLONE
                {
                    // The check covers the whole batch up front: with 100 devices and 25 clones
                    // the message shows and nothing is cloned.
                    if (_devicesList.Count + numOfDevicesCloned > MAX_DEVICES)
                    {
                        MetroFramework.MetroMessageBox.Show(this, Properties.Resources.message_mbus_maxDevices, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    for (int i = 0; i < numOfDevicesCloned; i++)
                    {
                        // A fresh copy is taken each pass; the selected node keeps its index
                        // because clones are appended after it.
                        MbusDevice deviceToClone = new MbusDevice(_devicesList[tv_devices.SelectedNode.Index]);
                        CreateDevice(deviceToClone, i);
                        tv_devices.SelectedNode.Parent.Nodes.Add(GetDeviceTreeNode(_devicesList[_devicesList.Count - 1]));

                        // MyEventArgs also carries the source device; only the last clone carries
                        // true.
                        if (i == numOfDevicesCloned - 1) //Last device in cloned devices
                        {
                            CloneDevice(_devicesList.Last(), new MyEventArgs(true, deviceToClone));
                        }
                        else
                        {
                            CloneDevice(_devicesList.Last(), new MyEventArgs(false, deviceToClone));
                        }
                    }
                }
            }
        }     

        /// <summary>
        /// Initializes device with clone device base params (List to clone, position in the list of new device, total number of devices)
        /// </summary>
        private void CreateDevice(MbusDevice deviceToClone, int positionNewDevice)
        {
            // Clone gets the next position as Index, the source name plus its pass number, and
            // starts disabled.
            MbusDevice dev = deviceToClone.CopyTo();//DeepCopy;
            dev.Index = _devicesList.Count;
            dev.Name = deviceToClone.Name + "_" + positionNewDevice;
            dev.Enabled = false;

            // Address is count plus one: with 4 devices the clone gets Index 4 and address 5, so a
            // source named "Meter" cloned twice gives "Meter_0" then "Meter_1".
            dev.Address = _devicesList.Count + 1;
            _devicesList.Add(dev);
        }

        /// <summary>
        /// Open a template tab for import a device
        /// </summary>
        private void b_templateMBUS_Click(object sender, EventArgs e)
        {
            // A template adds one device, so one free slot under the cap is required.
            if (_devicesList.Count + 1 > MAX_DEVICES)
            {
                MetroFramework.MetroMessageBox.Show(this, Properties.Resources.message_mbus_maxDevices, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            frmMbusTemplates frm;
            // The template dialog is built with a project matching the internal protocol; any
            // other protocol falls back to a BACnet project.
            switch (_internalProtocol)
            {
                case Internal_Protocol.BACNET:
                    frm = new frmMbusTemplates(new ProjectBacnetMbus(Internal_Protocol.BACNET, External_Protocol.MBUS, true), _devicesList, Internal_Protocol.BACNET);
                    break;
                case Internal_Protocol.KNX:
                    frm = new frmMbusTemplates(new ProjectKnxMbus(Internal_Protocol.KNX, External_Protocol.MBUS, true), _devicesList, Internal_Protocol.KNX);
                    break;
                case Internal_Protocol.MBS:
                    frm = new frmMbusTemplates(new ProjectMbsMbus(Internal_Protocol.MBS, External_Protocol.MBUS, true), _devicesList, Internal_Protocol.MBS);
                    break;
                default:
                    frm = new frmMbusTemplates(new ProjectBacnetMbus(Internal_Protocol.BACNET, External_Protocol.MBUS, true), _devicesList, Internal_Protocol.BACNET);
                    break;
            }
            frm.ShowDialog();
            // Only OK adds the device; any other result leaves list and tree unchanged.
            if (frm.DialogResult == DialogResult.OK)
            {
                MbusTemplate tmpl = frm.InitializedTemplate;

                // The device is copied from the template and given the next position as Index
                // before it is appended with its node.
                MbusDevice dev = new MbusDevice(tmpl.MBUSDevice);
                dev.Index = _devicesList.Count;
                _devicesList.Add(dev);

                this.tv_devices.Nodes[0].Nodes.Add(GetDeviceTreeNode(_devicesList[_devicesList.Count - 1]));

                // Subscribers receive the template as sender and the added device in MyEventArgs.
                AddTemplate(tmpl, new MyEventArgs(dev));
            }
        }

        /// <summary>
        /// Values depend on the current count: with 3 devices the new one has Index 3, name "Device
        /// 3" and address 4.
        /// </summary>
        private MbusDevice CreateDefaultDevice()
        {
            MbusDevice dev = new MbusDevice();
            dev.Index = _devicesList.Count;
            dev.Name = "Device " + _devicesList.Count;
            dev.Enabled = false;
            dev.Address = _devicesList.Count + 1;
            dev.Manufacturer = "ABC";
            dev.Medium = 1;
            dev.SoftVersion = 1;
            dev.Identifier = "0";
            // Starts primary with manufacturer, version and medium filtering all off, so
            // EnableRedirectionControls leaves only the address editable.
            dev.IsPrimary = true;

            dev.DisabledMan = true;
            dev.DisabledMedium = true;
            dev.DisabledVersion = true;
            return dev;
        }

        /// <summary>
        /// Import device meter information from file
        /// </summary>
        private MbusDevice ImportDeviceFromFile(string fileName)
        {
            MbusDevice dev = new MbusDevice();
            try
            {
                // Only the first line is read here; its semicolon-separated fields 1 to 5 are
                // identifier, manufacturer, medium, version and address, so it needs at least six
                // fields.
                string[] lines = File.ReadAllLines(fileName);
                string[] splittedLines = lines[0].Split(';');

                dev.Index = _devicesList.Count;
                dev.Name = "Device " + dev.Index;
                dev.Enabled = false;
                dev.Address = Convert.ToInt32(splittedLines[5]);
                dev.Manufacturer = splittedLines[2];
                dev.Medium = Convert.ToInt32(splittedLines[3]);
                dev.SoftVersion = Convert.ToInt32(splittedLines[4]);
                dev.Identifier = splittedLines[1];
                dev.IsPrimary = true;

                return dev;
            }
            catch (Exception e)
            {
                // On any read or parse error a message is shown, the error is logged and the
                // returned device has Index -1 as the failure mark.
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.mbus_error_invalidMeterFile, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                JalvirixLog.WriteError("Unable to read Meter file. Error: " + e.Message, 0);
                dev.Index = -1;
                return dev;
            }
        }

        /// <summary>
        /// Import registers information from file
        /// </summary>
        private List<MbusRegister> ImportRegistersFromFile(string fileName, int deviceIndex)
        {
            List<MbusRegister> regs = new List<MbusRegister>();
            string[] lines = File.ReadAllLines(fileName);
            // Starts at the second line because the first one holds the device; each later line is
            // register number, description, units and scale.
            for (int i = 1; i < lines.Length; i++)
            {
                MbusRegister reg = new MbusRegister();
                string[] splittedLine = lines[i].Split(';');

                // Parse errors are not caught here and go to the caller.
                reg.RegNum = Convert.ToInt32(splittedLine[0]);
                reg.Description = splittedLine[1];
                reg.Units = splittedLine[2];
                reg.Scale = splittedLine[3];
                reg.MeterIndex = deviceIndex;

                regs.Add(reg);
            }
            return regs;
        }

        /// <summary>
        /// Returns TreeNode with device info
        /// </summary>
        private TreeNode GetDeviceTreeNode(MbusDevice dev)
        {
            // The node takes the device name as both key and text and is checked when the device
            // is enabled.
            TreeNode deviceTree = new TreeNode()
            {
                Name = dev.Name,
                Text = dev.Name,
                Checked = dev.Enabled
            };

            return deviceTree;
        }

        /// <summary>
        /// Stops the polling for update info when other registers are going to be checked/unchecked. When the last node is checked, polling is restarted.
        /// </summary>
        private void tv_devices_AfterCheck(object sender, TreeViewEventArgs e)
        {
            EventHandler<MyEventArgs> evtUpdate = this.ModifyDevice; // copy to avoid possible race condition with -= on another thread  
            // Raised before any branch, including while autoCheckNode is true.
            this.StopUpdate(null, new MyEventArgs());

            // When CommonUtils.TriStateTreeViewNodeClicked returns true for a device node, that
            // device is updated and reported with true.
            if (QuameTix.JalvirixUtils.CommonUtils.TriStateTreeViewNodeClicked(tv_devices, e.Node) && e.Node.Parent != null)
            {
                if (!autoCheckNode)
                {
                    MbusDevice tag = new MbusDevice(_devicesList[e.Node.Index]);
                    // A device counts as enabled only when the node's tri-state is Checked.
                    tag.Enabled = (tv_devices.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked) ? true : false;
                    _devicesList[e.Node.Index] = tag;
                    evtUpdate(tag, new MyEventArgs(true));
                }
            }
            else if (e.Node.Parent != null)//Device node
            {
                if (!autoCheckNode)
                {
                    updateNodeCounter++;
                    // True is passed only for the last device node that the check changes: no
                    // later device node is still to change.
                    if (e.Node.Parent.Nodes.Cast<TreeNode>().Skip(e.Node.Index + 1).All(x => x.Checked == e.Node.Checked))//Last node
                    {
                        MbusDevice tag = new MbusDevice(_devicesList[e.Node.Index]);
                        tag.Enabled = (tv_devices.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked) ? true : false;
                        _devicesList[e.Node.Index] = tag;
                        evtUpdate(tag, new MyEventArgs(true));//Restarts update polling
                    }
                    else
                    {
                        MbusDevice tag = new MbusDevice(_devicesList[e.Node.Index]);
                        tag.Enabled = (tv_devices.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked) ? true : false;
                        _devicesList[e.Node.Index] = tag;
                        evtUpdate(tag, new MyEventArgs(false));
                    }
                }
            }
            else if (e.Node.Parent == null)//--> Node = Devices
            {
                // A change on the root node only resets the counter; its children raise their own
                // AfterCheck calls.
                if (!autoCheckNode)
                {
                    updateNodeCounter = 0;
                }
            }
        }
        #endregion

        /// <summary>
        /// Delete selected device(s) from the list and from the treeview    
        /// </summary>

        private void b_deleteDevice_Click(object sender, EventArgs e)
        {
            // Shared by the single delete button and the multi-delete button; nothing is removed
            // unless Yes is chosen.
            DialogResult result = MetroMessageBox.Show(this, Properties.Resources.message_deleteDev, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == System.Windows.Forms.DialogResult.No || result == System.Windows.Forms.DialogResult.Cancel)
            { return; }

            //Ordering the selected nodes
            tv_devices.SelectedNodes = tv_devices.SelectedNodes.OrderBy(x => x.Index).ToList();

            List<TreeNode> nodesOrdered = new List<TreeNode>(tv_devices.SelectedNodes.ToList());            
            
            // A selection that includes the root node is rejected as a whole, before anything is
            // removed.
            foreach(TreeNode item in nodesOrdered)
            {
                if (item.Parent == null)
                {
                    return;
                }
            }

            for (int i = 0; i < nodesOrdered.Count; i++)
            {
                // With nodes 1 and 3 selected, removing node 1 shifts the other node to index 2,
                // and the list entry it points to has moved to position 2 with Index 2 as well.
                MbusDevice currDevDeleted = new MbusDevice(_devicesList[nodesOrdered[i].Index]);//Device selected to be deleted
                RemoveDeviceFromList(currDevDeleted);
                tv_devices.Nodes[0].Nodes.Remove(nodesOrdered[i]);

                // Only the last removal carries true.
                if(i == nodesOrdered.Count-1)
                {
                    RemoveDevice(currDevDeleted, new MyEventArgs(true));
                }
                else
                {
                    RemoveDevice(currDevDeleted, new MyEventArgs(false));
                }
            }

            tv_devices.SelectedNodes.Clear();           

            // When no device is left, the root node is selected, which brings up the add panel;
            // otherwise the first device is selected.
            if (tv_devices.Nodes[0].Nodes.Count == 0)
            {
                p_device.Visible = false;
                tv_devices.SelectedNode = tv_devices.Nodes[0];
            }                
            else
            {                
                tv_devices.SelectedNode = tv_devices.Nodes[0].Nodes[0];
                tv_devices.SelectedNodes.Add(tv_devices.Nodes[0].Nodes[0]);
            }
        }

        /// <summary>
        /// Removes specific device from list
        /// </summary>
        private void RemoveDeviceFromList(MbusDevice deletedDevice)
        {
            // RemoveAt relies on Index equal to position; later devices then get their Index
            // lowered by one, so Indexes 0 to 4 with 2 deleted become 0 to 3.
            _devicesList.RemoveAt(deletedDevice.Index);//Removes selected device based on its index.

            for (int i = 0; i < _devicesList.Count; i++)//Decrements index of following devices by one
            {
                if (_devicesList[i].Index > deletedDevice.Index)
                {
                    MbusDevice dev = new MbusDevice(_devicesList[i]);
                    dev.Index = dev.Index - 1;
                    _devicesList[i] = dev;
                }
            }
        }

        /// <summary>
        /// Save device modifications without pressing polling
        /// </summary>
        private void UpdateNoRefresh(object sender, EventArgs e)
        {
            // Runs on Validated of the device fields, so a device node must be selected; every
            // validation saves the panel and raises ModifyDevice with true.
            int treePosition = tv_devices.SelectedNode.Index;
            int deviceIndex = _devicesList[treePosition].Index;                
            SaveThisDevice(deviceIndex);
            this.ModifyDevice(_devicesList[deviceIndex], new MyEventArgs(true));
        }

        /// <summary>
        /// Validates that string contains 3 chars (3 bytes)
        /// </summary>
        void HexaValidation(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only the length is checked: "AB" and "ABCD" are rejected, any three characters pass.
            if (((MetroFramework.Controls.MetroTextBox)sender).Text.Length != 3)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_errorHex, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Cancelling keeps focus in the box and stops Validated, so UpdateNoRefresh does
                // not save the value.
                e.Cancel = true;
            }
        }

        bool CheckIsNumeric(string text)
        {
            // One or more digits only: "123" matches, "" and "-1" do not.
            return Regex.IsMatch(text, "^\\d+$");
        }

        private void b_scanDevices_Click(object sender, EventArgs e)
        {
            if (_mComm == null)
            {
                JalvirixLog.WriteError(QuameTix.Properties.Resources.error_mCommNull, 0);
                MetroMessageBox.Show(this, Properties.Resources.state_notConnected, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The dialog gets the connection, both maxima, two zero arguments and the project.
            using (frmDiscoverMbus frm = new frmDiscoverMbus(_mComm, maxMeters, maxRegisters, 0, 0, _myProject))
            {
                frm.ShowDialog();

                if (frm.DialogResult == DialogResult.OK)
                {
                    List<MbusRegister> regs;

                    // The handler is copied to a local before the list is changed.
                    EventHandler<MyEventArgs> evtInitialize = this.InitializeDevices;
                    if (frm._mbusDevices != null)
                    {
                        // Modes 0 and 1 both make the dialog's device list the working list and
                        // differ only in the first MyEventArgs flag.
                        switch (frm.exportMode)
                        {
                            case 0: //Overwrite
                                _devicesList = frm._mbusDevices;
                                regs = frm._savedRegisters;
                                // Discovered devices are renumbered so Index equals position.
                                for (int j = 0; j < _devicesList.Count; j++)
                                {
                                    MbusDevice dev = new MbusDevice(_devicesList[j]);
                                    dev.Index = j;
                                    _devicesList[j] = dev;
                                }
                                evtInitialize(_devicesList, new MyEventArgs(true, regs, 0));
                                break;
                            case 1: //Replace
                                _devicesList = frm._mbusDevices;
                                regs = frm._savedRegisters;
                                for (int j = 0; j < _devicesList.Count; j++)
                                {
                                    MbusDevice dev = new MbusDevice(_devicesList[j]);
                                    dev.Index = j;
                                    _devicesList[j] = dev;
                                }
                                evtInitialize(_devicesList, new MyEventArgs(false, regs, 0));
                                break;
                            case 2: //Add to older devices
                                // Mode 2 appends: with 3 devices and 2 found, the new ones get
                                // Index 3 and 4, and devIndex 3 tells subscribers where the new
                                // ones start.
                                int devIndex = _devicesList.Count;
                                regs = frm._savedRegisters;
                                _devicesList.AddRange(frm._mbusDevices);
                                for (int j = 0; j < _devicesList.Count; j++)
                                {
                                    MbusDevice dev = new MbusDevice(_devicesList[j]);
                                    dev.Index = j;
                                    _devicesList[j] = dev;
                                }
                                evtInitialize(_devicesList, new MyEventArgs(false, regs, devIndex));
                                break;
                        }

                        // Rebuilding checks nodes, which raises AfterCheck; the flag keeps those
                        // calls from rewriting the list or raising ModifyDevice.
                        autoCheckNode = true;
                        this.tv_devices.Nodes[0].Nodes.Clear();
                        foreach (MbusDevice dev in _devicesList)
                        {
                            TreeNode newtreenode = GetDeviceTreeNode(dev);
                            tv_devices.Nodes[0].Nodes.Add(newtreenode);
                            // Each node gets an explicit tri-state matching its Enabled value.
                            if (newtreenode.Checked)
                                tv_devices.SetChecked(newtreenode, TriStateTreeView.CheckState.Checked);
                            else
                                tv_devices.SetChecked(newtreenode, TriStateTreeView.CheckState.Unchecked);
                        }
                        autoCheckNode = false;

                        // Selecting the first device raises AfterSelect, which loads it into the
                        // device panel.
                        if (tv_devices.Nodes[0].Nodes.Count > 0)
                            tv_devices.SelectedNode = tv_devices.Nodes[0].Nodes[0];
                    }
                }
            }            
        }

        private void tv_devices_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // When the tree loses focus the selected node is painted highlighted so it stays
                // visible, and is remembered so AfterSelect can undo the paint; a null selection
                // is logged.
                tv_devices.SelectedNode.BackColor = SystemColors.Highlight;
                tv_devices.SelectedNode.ForeColor = Color.White;
                this.previousSelectedNode = tv_devices.SelectedNode;
            }
            catch(Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }
        }

        private void cb_disableMan_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as EnableRedirectionControls: the manufacturer box is editable only while
            // its disable checkbox is unchecked.
            if (cb_disableMan.Checked) tb_devManufacturer.Enabled = false; else tb_devManufacturer.Enabled = true;
        }

        private void cb_disableVersion_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_disableVersion.Checked) nb_devVersion.Enabled = false; else nb_devVersion.Enabled = true;
        }

        private void cb_disableMedium_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_disableMedium.Checked) nb_devMedia.Enabled = false; else nb_devMedia.Enabled = true;
        }

        private void frmExternalMBUS_MouseClick(object sender, MouseEventArgs e)
        {
            //Focus is set in the parent form to change control scheme. Otherwise buttons are blue and combobox stays frozen.
            this.Focus();
        }

        private void cb_advancedConfig_CheckedChanged(object sender, EventArgs e)
        {
            // The advanced settings panel follows the checkbox.
            if (cb_advancedConfig.Checked) p_advanced.Visible = true;
            else p_advanced.Visible = false;
        }

        private void b_advParams_Click(object sender, EventArgs e)
        {
            // Timeout handling is left to the ManageTimeouts subscriber.
            ManageTimeouts(sender, e);
        }

        private void cb_resetOnStart_CheckedChanged(object sender, EventArgs e)
        {
            // The reset subcode option is shown only while reset on start is checked.
            if (cb_resetOnStart.Checked)
                p_resetSubcode.Visible = true;
            else
                p_resetSubcode.Visible = false;
        }

        private void ValidateIdentifier(object sender, CancelEventArgs e)
        {
            // The 8 matches the identifier box's MaxLength; when the helper rejects the text,
            // Cancel keeps focus and UpdateNoRefresh does not run.
            if (!TypeUtils.OnlyHexInString(((MetroFramework.Controls.MetroTextBox)sender).Text, 8))
            {
                e.Cancel = true;
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.error_message_validateIdentifier, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components before the base form cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
