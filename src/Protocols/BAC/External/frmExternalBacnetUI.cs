/*
 * Edits an external BACnet gateway setup: gateway-wide fields (general data, IP or MS/TP media,
 * BBMD table) and a list of remote devices. The devices appear as children of one root node in
 * tv_devices. A private copy of the device list is kept in _devices, and each device's list
 * position, its Index and its node index under the root are kept equal, because every lookup goes
 * from node index to list position. Edits build a new BACnetDevice with the copy constructor and
 * put it back in the list. Changes are reported through the events below. The owner must inject
 * comms, protocol and the device list, then call FillDevicesTreeView, and should subscribe first,
 * because the events are raised directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;


namespace QuameTix.Protocols.BAC.External
{
    public partial class frmExternalBacnet : Form
    {
        #region Fields

        /// <summary>
        /// Working device list. Every handler indexes it with TreeNode.Index, so adds go to the end
        /// with Index = Count, and removals renumber the devices that follow.
        /// </summary>
        private List<BACnetDevice> _devices;
        /// <summary>
        /// Connection handed to the discovery dialog. It stays null until InitializeComms is
        /// called, and while it is null the scan button only logs the problem and warns the user.
        /// </summary>
        private JalvirixComm.V6CommObject _mComm;
        private int _maxDevices;

        private int updateNodeCounter;
        /// <summary>
        /// Passed unchanged to the discovery dialog together with _mComm.
        /// </summary>
        private Internal_Protocol _internalProtocol;

        /// <summary>
        /// Position of the single root node that holds all device nodes. Because the root is also
        /// at tree level 0, the same constant serves as the level test in AfterSelect and
        /// ArrangePanelsAfterSelectNode.
        /// </summary>
        private const int NODE_DEVICES = 0;
        /// <summary>
        /// Upper limit on the device count, checked before adding. For example, 250 existing
        /// devices plus 10 requested makes 260, which is over 256, so the add is refused.
        /// </summary>
        private const int MAX_DEVICES = 256;

        #endregion

        #region Properties
        /// <summary>
        /// While true, CheckDevice ignores check changes. The scan handler sets it around
        /// FillDevicesTreeView, so rebuilding the tree does not raise one ModifyDeviceUpdate per
        /// node.
        /// </summary>
        public bool AutoCheckNode { get; set; }
        #endregion

        #region Implementation of Events


        /// <summary>
        /// Raised for gateway-wide edits (general, IP, MS/TP and BDT fields), with the edited
        /// control as sender.
        /// </summary>
        public event EventHandler UpdateInfo;
        /// <summary>
        /// Raised with a device and MyEventArgs holding its index and a flag. CheckDevice sends the
        /// flag as false when more check changes in the same batch are still to come.
        /// </summary>
        public event EventHandler<MyEventArgs> ModifyDeviceUpdate;
        /// <summary>
        /// Raised once per added device, with the new device as sender. The flag is true only for
        /// the last device of the batch.
        /// </summary>
        public event EventHandler<MyEventArgs> CreateDevice;
        /// <summary>
        /// The sender is a copy of the removed device taken before the remaining indexes shift. The
        /// flag is true only on the last removal.
        /// </summary>
        public event EventHandler<MyEventArgs> RemoveDevice;
        /// <summary>
        /// The sender is the object list parsed from the EDE file. The argument holds the device
        /// count after the new device was added.
        /// </summary>
        public event EventHandler<MyEventArgs> AddObjects;
        /// <summary>
        /// Raised after a discovery import that needs signal values, with the whole device list as
        /// sender.
        /// </summary>
        public event EventHandler<MyEventArgs> IntializeAllDevices;
        /// <summary>
        /// Raised once per selected device after a field edit that does not change the node text.
        /// </summary>
        public event EventHandler ModifyDevice;
        #endregion

        public frmExternalBacnet()
        {
            // Builds the designer controls, including the root node of tv_devices loaded from
            // resources, which every device operation depends on.
            InitializeComponent();

            JalvirixAnalytics.TrackScreen(this.Name);
        }

        #region Address tab events

        /// <summary>
        /// Runs once on load and sets up the tab order, OEM selection colours and tooltip texts.
        /// </summary>
        private void frmExternalBacnet_Load(object sender, EventArgs e)
        {
            // Order
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();

            SetOEMResources();
            SetCustomToolTips();

            // DoubleBuffered is a protected property of DataGridView, so it can only be switched
            // on through reflection. Double buffering reduces flicker when the grid redraws.
            dgv_bdt.GetType().GetProperty("DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dgv_bdt, true, null);
        }

        /// <summary>
        /// Uses the OEM corporate colour as the selection background, replacing the fixed colour
        /// set in the designer's default cell style.
        /// </summary>
        private void SetOEMResources()
        {
            dgv_bdt.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_bdt.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }

        /// <summary>
        /// Replaces the tooltip texts from the designer resources with texts from the project
        /// resources. A later SetToolTip call on the same control replaces an earlier one, so
        /// cb_networkRole ends up with the second text set here.
        /// </summary>
        private void SetCustomToolTips()
        {
            tt_internal.SetToolTip(tb_deviceName, Properties.Resources.tooltip_tb_deviceName);
            tt_internal.SetToolTip(nb_devInstance, Properties.Resources.tooltip_tb_devInstance);
            tt_internal.SetToolTip(tb_pwd, Properties.Resources.tooltip_tb_pwd);
            tt_internal.SetToolTip(rb_IP, Properties.Resources.tooltip_rb_IP);
            tt_internal.SetToolTip(rb_MSTP, Properties.Resources.tooltip_rb_IP);
            tt_internal.SetToolTip(tb_udpPort, Properties.Resources.tooltip_tb_udpPort);
            tt_internal.SetToolTip(cb_networkRole, Properties.Resources.tooltip_cb_networkRole);
            tt_internal.SetToolTip(tb_bbmdIP, Properties.Resources.tooltip_tb_bbmdIP);
            tt_internal.SetToolTip(tb_registrationTTL, Properties.Resources.tb_registrationTTL);
            tt_internal.SetToolTip(nb_maxMasters, Properties.Resources.tooltip_tb_maxMasters);
            tt_internal.SetToolTip(nb_maxFrames, Properties.Resources.tooltip_tb_maxInfoFrames);
            tt_internal.SetToolTip(cb_baudrate, Properties.Resources.tooltip_cb_baudrate);
            tt_internal.SetToolTip(nb_macAddress, Properties.Resources.tooltip_tb_mac);

            tt_internal.SetToolTip(this.cb_seqComms, Properties.Resources.tooltip_bc_seqComms);
            tt_internal.SetToolTip(this.b_addDevice, Properties.Resources.tooltip_bc_b_addDevice);
            tt_internal.SetToolTip(this.cb_addTemplate, Properties.Resources.tooltip_bc_cb_addTemplate);
            tt_internal.SetToolTip(this.b_deleteDevice, Properties.Resources.tooltip_bc_b_deleteDevice);
            tt_internal.SetToolTip(this.tb_devDescription, Properties.Resources.tooltip_bc_tb_devDescription);
            tt_internal.SetToolTip(this.cb_networkRole, Properties.Resources.tooltip_bc_cb_networkRole);

            tt_internal.SetToolTip(this.nb_devNetNumber, Properties.Resources.tooltip_bc_nb_devNetNumber);
            tt_internal.SetToolTip(this.nb_destMACAddress, Properties.Resources.tooltip_bc_nb_destMACAddress);
            tt_internal.SetToolTip(this.tb_destOtherAddress, Properties.Resources.tooltip_tb_destOtherAddress);
            tt_internal.SetToolTip(this.nb_devObjInstance, Resources.tooltip_frmExternal_nb_devInstance);
            tt_internal.SetToolTip(this.tb_destIPPort, Properties.Resources.tooltip_bc_tb_destIPPort);
            tt_internal.SetToolTip(this.nb_destPort, Properties.Resources.tooltip_bc_nb_destPort);
            tt_internal.SetToolTip(this.cb_devReadType, Properties.Resources.tooltip_bc_cb_devReadType);
            tt_internal.SetToolTip(this.cb_devWritePriority, Properties.Resources.tooltip_bc_cb_devWritePriority);
            tt_internal.SetToolTip(this.nb_devCOVPriority, Properties.Resources.tooltip_bc_nb_devCOVPriority);
            tt_internal.SetToolTip(this.nb_devKeepAlive, Properties.Resources.tooltip_bc_nb_devKeepAlive);
            tt_internal.SetToolTip(this.nb_devTimeInterframe, Properties.Resources.tooltip_bc_nb_devTimeInterframe);

            // Tooltips are shown even while the form is not the active window.
            tt_internal.ShowAlways = true;
        }

        /// <summary>
        /// Must run before the scan button is used; otherwise b_scanDevices_Click stops at the null
        /// check.
        /// </summary>
        internal void InitializeComms(JalvirixComm.V6CommObject mComm)
        {
            _mComm = mComm;
        }

        internal void InitializeInternalProtocol(Internal_Protocol internalProtocol)
        {
            _internalProtocol = internalProtocol;
        }


        internal void InitializeLicense(int maxDevices)
        {
            _maxDevices = maxDevices;
        }

        #endregion

        #region Data management

        /// <summary>
        /// Takes a shallow copy with ToList, so adding or removing devices here does not change the
        /// caller's list. Field edits put new BACnetDevice copies into this list instead of
        /// changing the existing objects.
        /// </summary>
        internal void InitializeUnitsArray(List<BACnetDevice> devices)
        {
            _devices = devices.ToList();
        }

        /// <summary>
        /// Builds a node for the device without adding it to the tree. The node is named "Device "
        /// + Index, its text is Name plus the instance in brackets (Name "AHU1" with instance 1001
        /// gives "AHU1 (1001)"), and it is checked when the device is enabled.
        /// </summary>
        private TreeNode GetDeviceTreeNode(BACnetDevice device)
        {

            TreeNode tn;

            tn = new TreeNode()
            {
                Name = "Device " + device.Index,
                Text = device.Name + " (" + device.RecipientInstance + ")",
                Checked = device.Enabled
            };


            return tn;

        }



        #endregion

        #region TreeView
        #endregion

        /// <summary>
        /// The tree is owner-drawn (OwnerDrawAll), and DrawDefault asks the system to draw every
        /// node normally.
        /// </summary>
        private void tv_devices_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Selecting the root shows the add-devices panel. Selecting a device node loads that
        /// device's fields into the editor panel.
        /// </summary>
        private void tv_devices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Exception ex = null;

            b_deleteDevice.Enabled = true;

            // Any exception, including one from a null SelectedNode or an index missing from
            // _devices, is caught and logged instead of being propagated.
            try
            {
                ArrangePanelsAfterSelectNode(tv_devices.SelectedNode.Level);

                TreeNode selectedNode;
                int level = tv_devices.SelectedNode.Level;

                switch (level)
                {
                    case NODE_DEVICES:
                        break;
                    case 1:
                        selectedNode = tv_devices.SelectedNode;
                        // The full multi-selection is passed so that fields that differ between
                        // the selected devices can be blanked.
                        LoadDeviceInformation(selectedNode, tv_devices.SelectedNodes);
                        break;
                }


            }
            catch (Exception exx)
            {
                ex = exx;
            }
            if (ex != null)
            {
                JalvirixLog.WriteError("Loading ECG params", ex);
            }
        }

        /// <summary>
        /// Level 0 (the root) shows only the add panel; any deeper level shows only the device
        /// editor.
        /// </summary>
        private void ArrangePanelsAfterSelectNode(int level)
        {
            if (level == NODE_DEVICES)
            {
                p_addDevices.Visible = true;
                p_device.Visible = false;
            }
            else
            {
                p_addDevices.Visible = false;
                p_device.Visible = true;
            }
        }

        /// <summary>
        /// MS/TP shows only the MS/TP panel. IP shows the IP panel, and the BBMD and foreign-device
        /// panels follow the two flags. A media value other than these two leaves every panel as it
        /// was.
        /// </summary>
        public void ArrangeGWModePanelsAfterSelect(MediaType media, bool isForeignDevice, bool isBBMD)
        {

            switch (media)
            {
                case MediaType.MSTP:
                    p_MSTPParams.Visible = true;
                    p_ipParams.Visible = false;
                    p_ipForeignDev.Visible = false;
                    p_bbmd.Visible = false;
                    break;
                case MediaType.IP:
                    p_MSTPParams.Visible = false;
                    p_ipParams.Visible = true;
                    p_bbmd.Visible = isBBMD;
                    p_ipForeignDev.Visible = isForeignDevice;
                    break;
            }
        }

        /// <summary>
        /// Only the root itself, or a node whose parent is the root (the parent's Index equals
        /// NODE_DEVICES), is routed to CheckDevice.
        /// </summary>
        private void tv_devices_AfterCheck(object sender, TreeViewEventArgs e)
        {
            Exception ex = null;

            try
            {
                if (e.Node.Parent != null)
                {
                    if (e.Node.Parent.Index == NODE_DEVICES)
                        CheckDevice(e.Node);
                }
                else if (e.Node.Index == NODE_DEVICES)
                    CheckDevice(e.Node);
            }
            catch (Exception exx)
            {
                ex = exx;
            }
            if (ex != null)
            {
                JalvirixLog.WriteError("Checking Node", ex);
            }
        }

        /// <summary>
        /// Runs when the tree loses focus. It paints the selected node in highlight colours so the
        /// selection stays visible while the user edits in the panels; a null selection throws and
        /// is logged.
        /// </summary>
        private void tv_devices_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                tv_devices.SelectedNode.BackColor = SystemColors.Highlight;
                tv_devices.SelectedNode.ForeColor = Color.White;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }
        }

        /// <summary>
        /// A node drawn in GrayText counts as disabled, so expanding it is cancelled.
        /// </summary>
        private void tv_devices_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (SystemColors.GrayText == e.Node.ForeColor)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Selection of a GrayText node is cancelled for the same reason.
        /// </summary>
        private void tv_devices_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (SystemColors.GrayText == e.Node.ForeColor)
            {
                e.Cancel = true;
            }
        }

        #region Routing

        /// <summary>
        /// Shared Validated handler for gateway-wide controls. It forwards the event to UpdateInfo
        /// so the owner can read the new values.
        /// </summary>
        private void control_Leave(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);
        }

        /// <summary>
        /// The role index decides the IP panels: 1 shows the foreign-device panel and 2 shows the
        /// BDT panel. For example, index 2 under IP shows p_bbmd and hides p_ipForeignDev. The
        /// radio buttons and the role combo all run this same logic, so a change to any of them
        /// leaves the panels matching the current state.
        /// </summary>
        private void rb_IP_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_IP.Checked)
                ArrangeGWModePanelsAfterSelect(MediaType.IP, cb_networkRole.SelectedIndex == 1, cb_networkRole.SelectedIndex == 2);
            else
                ArrangeGWModePanelsAfterSelect(MediaType.MSTP, cb_networkRole.SelectedIndex == 1, cb_networkRole.SelectedIndex == 2);
        }

        /// <summary>
        /// Same decision as rb_IP_CheckedChanged, so the panels follow whichever radio button ends
        /// up checked.
        /// </summary>
        private void rb_MSTP_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_IP.Checked)
                ArrangeGWModePanelsAfterSelect(MediaType.IP, cb_networkRole.SelectedIndex == 1, cb_networkRole.SelectedIndex == 2);
            else
                ArrangeGWModePanelsAfterSelect(MediaType.MSTP, cb_networkRole.SelectedIndex == 1, cb_networkRole.SelectedIndex == 2);
        }

        private void tb_bbmdIP_Validating(object sender, CancelEventArgs e)
        {
            IPAddress ipAddr;
            MetroFramework.Controls.MetroTextBox senderTb = (MetroFramework.Controls.MetroTextBox)sender;

            if (!IPAddress.TryParse(senderTb.Text, out ipAddr) || HasPaddingZeros(senderTb.Text))
            {
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_ipNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Rejects text that is not an integer, and shows a separate message for values above
        /// 65535. When Cancel is set, tb_udpPort_Validated does not run.
        /// </summary>
        private void tb_udpPort_Validating(object sender, CancelEventArgs e)
        {
            int num;
            MetroFramework.Controls.MetroTextBox senderTb = (MetroFramework.Controls.MetroTextBox)sender;

            if (!int.TryParse(senderTb.Text, out num))
            {
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_portNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
            else if (Convert.ToInt32(senderTb.Text) > 65535)
            {
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_portNOKMax, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Accepts only integers from 0 to JalvirixBACnet.MAX_BAC_INSTANCE. The sender must be a
        /// MetroTextBox.
        /// </summary>
        private void tb_devInstance_Validating(object sender, CancelEventArgs e)
        {
            int num;
            if (!int.TryParse(((MetroFramework.Controls.MetroTextBox)sender).Text, out num))
            {
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_validNumber, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
            else if (num < 0 || num > JalvirixBACnet.MAX_BAC_INSTANCE)
            {
                MetroFramework.MetroMessageBox.Show(this, Properties.Resources.message_rangeBacInstance, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Same panel decision as the radio handlers, rerun when the network role changes.
        /// </summary>
        private void cb_networkRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rb_IP.Checked)
                ArrangeGWModePanelsAfterSelect(MediaType.IP, cb_networkRole.SelectedIndex == 1, cb_networkRole.SelectedIndex == 2);
            else
                ArrangeGWModePanelsAfterSelect(MediaType.MSTP, cb_networkRole.SelectedIndex == 1, cb_networkRole.SelectedIndex == 2);
        }

        /// <summary>
        /// Collects the row's enabled checkbox (column 0), whether this edit is checking column 0,
        /// and whether IP, port and mask are all filled. It passes these with the new text to
        /// ValidateCellsBBMD, which returns a cancel flag and a message; an empty message means
        /// there is nothing to show.
        /// </summary>
        private void dgv_bdt_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            bool cancel = false;

            if (e.FormattedValue != null)
            {
                string errMsg;
                bool rowEnabled = (bool)dgv_bdt.Rows[e.RowIndex].Cells[0].Value;
                bool checkEdited = e.ColumnIndex == 0 && (bool)e.FormattedValue;
                bool rowSelected = ValidateRowSelected(e.RowIndex);

                JalvirixBACnet.ValidateCellsBBMD
                    (e.ColumnIndex, rowEnabled, checkEdited,
                    e.FormattedValue.ToString(), rowSelected, out cancel, out errMsg);


                e.Cancel = cancel;

                if (errMsg != "") // show error once
                {
                    MetroFramework.MetroMessageBox.Show(this.TopLevelControl, errMsg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }


            // UpdateInfo runs for every accepted cell, so the owner sees each BDT change at once,
            // not only when the grid loses focus.
            if (!e.Cancel)
            {
                // update every change
                UpdateInfo(sender, (EventArgs)e);
            }

        }



        /// <summary>
        /// True only when cells 1, 2 and 3 (IP, port and mask, in the designer's column order) all
        /// have non-empty formatted text.
        /// </summary>
        private bool ValidateRowSelected(int rowIndex)
        {
            return (dgv_bdt.Rows[rowIndex].Cells[1].FormattedValue.ToString() != ""
                && dgv_bdt.Rows[rowIndex].Cells[2].FormattedValue.ToString() != ""
                && dgv_bdt.Rows[rowIndex].Cells[3].FormattedValue.ToString() != "");
        }

        #endregion

        #region Application

        /// <summary>
        /// After a valid port is entered, the text is copied into the port cell of the first BDT
        /// row, so that row always carries the local UDP port.
        /// </summary>
        private void tb_udpPort_Validated(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);

            if (dgv_bdt.Rows.Count > 0)
            {
                dgv_bdt.Rows[0].Cells[2].Value = tb_udpPort.Text;
            }
        }

        #endregion

        /// <summary>
        /// Clicking an empty area of the form moves focus to the form, which makes the previously
        /// focused control validate and save.
        /// </summary>
        private void frmInternalBacnet_MouseClick(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        #region Devices tab

        /// <summary>
        /// Index 0 shows only the object-instance field; 1 shows network number and IP/port; 2
        /// shows network number and MAC; 3 shows network number and the hex address. These indexes
        /// are cast straight to BacRecipientType on save. Any other index, such as -1 after
        /// SetCommonDevValues clears the selection, leaves the panels as they were.
        /// </summary>
        private void cb_destType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_destType.SelectedIndex == 0)
            {
                p_netNumber.Visible = false;
                p_macAddress.Visible = false;
                p_ipPort.Visible = false;
                p_objInstance.Visible = true;
                p_otherAddress.Visible = false;
            }
            else if (cb_destType.SelectedIndex == 1)
            {
                p_netNumber.Visible = true;
                p_ipPort.Visible = true;
                p_macAddress.Visible = false;
                p_objInstance.Visible = false;
                p_otherAddress.Visible = false;
            }
            else if (cb_destType.SelectedIndex == 2)
            {
                p_netNumber.Visible = true;
                p_ipPort.Visible = false;
                p_macAddress.Visible = true;
                p_objInstance.Visible = false;
                p_otherAddress.Visible = false;
            }
            else if (cb_destType.SelectedIndex == 3)
            {
                p_netNumber.Visible = true;
                p_ipPort.Visible = false;
                p_macAddress.Visible = false;
                p_objInstance.Visible = false;
                p_otherAddress.Visible = true;
            }
        }

        /// <summary>
        /// Opens the discovery dialog with a copy of the current list. Cancel changes nothing. On
        /// OK, ADD appends the discovered devices, while REPLACE and ASSIGN replace the whole
        /// working list with the dialog's list. The tree is then rebuilt with check events
        /// suppressed.
        /// </summary>
        private void b_scanDevices_Click(object sender, EventArgs e)
        {

            if (_mComm == null)
            {
                JalvirixLog.WriteError(Properties.Resources.error_mCommNull, 0);

                MetroFramework.MetroMessageBox.Show(this, Properties.Resources.state_notConnected, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }

            using (frmDiscoverBacnet discover = new frmDiscoverBacnet(_mComm, _internalProtocol, _devices.ToList(), "1BC"))
            {
                if (discover.ShowDialog() == DialogResult.OK)
                {
                    switch (discover.ImportMode)
                    {
                        case BacnetDiscoverImportMode.ADD:
                            _devices.AddRange(discover.DiscoveredDevices);
                            break;
                        case BacnetDiscoverImportMode.REPLACE:
                            _devices = discover.DiscoveredDevices;
                            break;
                        case BacnetDiscoverImportMode.ASSIGN:
                            _devices = discover.UserDevices;
                            break;
                    }

                    // AutoCheckNode makes CheckDevice ignore the check changes caused by
                    // FillDevicesTreeView, and it is reset right after the rebuild.
                    AutoCheckNode = true;
                    FillDevicesTreeView();
                    AutoCheckNode = false;

                    if (discover.NeedInitializeSignals)
                    {
                        // DEVICES REFRESH HAS BEEN IMPORTED, but signal values must be asked
                        IntializeAllDevices(_devices, new MyEventArgs(discover.DiscoveredObjects, discover.ImportMode));
                    }
                }
            }
        }

        /// <summary>
        /// Adds nb_devToAdd devices, either copied from an EDE file or created with defaults. A
        /// failure is logged and stops the loop, and devices added before it stay in the list and
        /// the tree.
        /// </summary>
        private void b_addDevice_Click(object sender, EventArgs e)
        {
            // The check is made on the total before anything is added. For example, 200 existing
            // devices plus 57 requested makes 257, so nothing is added.
            if (_devices.Count + nb_devToAdd.Value > MAX_DEVICES)
            {
                MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], Resources.max_Devices, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Add device(s)

            bool template = false;

            if (cb_addTemplate.Checked)
            {
                template = true;
            }


            if (template)
            {
                EdeFileParserError err;
                if (!ImportDeviceFromEDEFile(out err))
                {
                    JalvirixLog.WriteError("Unable to ImportDeviceFromEDEFIle. " + err, 0);
                    return;
                }
            }

            else
            {
                if (!CreateDefaultDevices())
                {
                    JalvirixLog.WriteError("Unable to CreateDefaultDevices. ", 0);
                    return;
                }

            }
        }

        /// <summary>
        /// Asks for an EDE file; an empty file name counts as cancel. The first parse only checks
        /// the file, with Index -1 meaning not valid. Each error path overwrites err with its own
        /// code, so the caller sees which step failed.
        /// </summary>
        private bool ImportDeviceFromEDEFile( out EdeFileParserError err)
        {
            string selectedFileName="";
            EdeFileParser parser = null;

            selectedFileName = FileUtils.OpenFileDialog("", FileUtils.EDialogFilter.EDE, "Open file");

            if (String.IsNullOrEmpty(selectedFileName))
            {
                err = EdeFileParserError.CANCEL;
                return false;
            }

            parser = new EdeFileParser();

            if (!parser.ImportDeviceFromEDE(selectedFileName, out err))
            {
                err = EdeFileParserError.IMPORT_DEVICE;
                return false;
            }

            if (parser.BacnetDevice.Index == -1)
            {
                err = EdeFileParserError.FILE_NOT_VALID; 
                return false;
            }
            
            // The file is parsed again on every pass, and Index is set to the current count. For
            // example, with 3 existing devices and 2 requested, the copies get Index 3 and 4, and
            // their objects are extracted with that same index.
            for (int i=0; i<nb_devToAdd.Value; i++)
            {
                if (!parser.ImportDeviceFromEDE(selectedFileName, out err))
                {
                    err = EdeFileParserError.IMPORT_DEVICE; 
                    return false;
                }

                BACnetDevice newDevice = parser.BacnetDevice;
                newDevice.Index = _devices.Count;

                if (!parser.ExtractObjectsFromEDEFile(selectedFileName, newDevice.Index, out err))
                {
                    err = EdeFileParserError.IMPORT_OBJECT; 
                    return false;
                }

                List<EdeObject> edeObjects = parser.EdeBacObjects;

                _devices.Add(newDevice);

                EventHandler<MyEventArgs> handler = AddObjects;
                try
                {
                    // The count passed here is Index + 1 of the device just added. Any exception
                    // from the handler aborts the import with HANDLER_OBJECT.
                    handler(edeObjects,  new MyEventArgs(_devices.Count));
                }
                catch 
                {
                    err = EdeFileParserError.HANDLER_OBJECT;
                    return false;
                }

                notifyEventHandler(newDevice, i);
                
            }

            err = EdeFileParserError.OK;
            return true;
        }

        /// <summary>
        /// Asks JalvirixBACnet for a default device, passing the current list, once per requested
        /// copy. A null result is skipped without an error, so fewer devices than requested can be
        /// added. An exception or false from notifyEventHandler stops the loop.
        /// </summary>
        private bool CreateDefaultDevices()
        {
            BACnetDevice newDevice = null;

            for (int i = 0; i < nb_devToAdd.Value; i++)
            {
                newDevice = JalvirixBACnet.CreateDefaultDevice(_devices);
                if (newDevice != null)
                {
                    newDevice.Index = _devices.Count;
                    _devices.Add(newDevice);
                    bool success = false;

                    try
                    {
                        success = notifyEventHandler(newDevice, i);
                    }
                    catch
                    {
                        return false;
                    }
                    if (!success)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the new node under the root and sets its tri-state check from the device's Enabled
        /// value, then raises CreateDevice. If the tree or its root collection is missing, nothing
        /// is added and the method still returns true.
        /// </summary>
        private bool notifyEventHandler(BACnetDevice newDevice, int i)
        {
            TreeNode tn = GetDeviceTreeNode(newDevice);

            TriStateTreeView.CheckState state = TriStateTreeView.CheckState.Checked;

            //TESTS FAIL IF GUI NOT INITIALIZED (FORM)

            if (tv_devices != null && tv_devices.Nodes != null && tv_devices.Nodes[NODE_DEVICES] != null
                    && tv_devices.Nodes[NODE_DEVICES].Nodes != null)
            {
                tv_devices.Nodes[NODE_DEVICES].Nodes.Add(tn);

                if (!tn.Checked)
                {
                    state = TriStateTreeView.CheckState.Unchecked;
                }

                try
                {
                    tv_devices.SetChecked(tn, state);
                }
                catch
                {
                    return false;
                }

                // Marks the last device of the batch. When adding 3, only i = 2 equals Value - 1,
                // so only the third CreateDevice carries true.
                bool lastDevice = ((decimal)i == nb_devToAdd.Value - 1);

                CreateDevice(_devices.Last(), new MyEventArgs(lastDevice));
            }

            return true;
        }

        /// <summary>
        /// Asks for confirmation, then deletes either the multi-selection or the single selected
        /// node. Afterwards the first remaining device is selected, or the root if none remain.
        /// </summary>
        private void b_deleteDevice_Click(object sender, EventArgs e)
        {
            DialogResult result = MetroFramework.MetroMessageBox.Show(this, Properties.Resources.message_deleteDev, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.No || result == DialogResult.Cancel)
                return;

            if (tv_devices.SelectedNodes.Count > 0)
            {
                // Selected nodes are sorted by position and deleted in that order. tList[i].Index
                // is read after the earlier removals, so it still points at the matching device.
                // For example, selecting nodes 1 and 3 removes device 1, after which the old node
                // 3 is at index 2 and device 2 is removed.
                tv_devices.SelectedNodes = tv_devices.SelectedNodes.OrderBy(x => x.Index).ToList();
                List<TreeNode> tList = new List<TreeNode>(tv_devices.SelectedNodes.ToList());

                // No se puede borrar el nodo devices (Nodes[0]).
                if (tList.Any(x => x.Parent == null))
                    return;


                for (int i = 0; i < tList.Count; i++)
                {
                    // The copy is taken before RemoveDeviceFromList, so the RemoveDevice handler
                    // gets the device's Index from before the removal.
                    BACnetDevice deletedDevice = new BACnetDevice(_devices[tList[i].Index]);
                    RemoveDeviceFromList(deletedDevice);

                    tv_devices.Nodes[NODE_DEVICES].Nodes.Remove(tList[i]);


                    EventHandler<MyEventArgs> remove = RemoveDevice;
                    if (i == tList.Count - 1)
                        remove(deletedDevice, new MyEventArgs(true));
                    else
                        remove(deletedDevice, new MyEventArgs(false));

                }

                // Unselect nodes to avoid error when saving XML
                tv_devices.SelectedNodes.Clear();

                // With nodes left, selecting the first one raises AfterSelect and loads its fields
                // into the editor.
                if (tv_devices.Nodes[NODE_DEVICES].Nodes.Count != 0)
                    tv_devices.SelectedNode = tv_devices.Nodes[NODE_DEVICES].Nodes[0];

            }
            else
            {
                if (tv_devices.SelectedNode != null)
                {
                    BACnetDevice deletedDevice = new BACnetDevice(_devices[tv_devices.SelectedNode.Index]);
                    RemoveDeviceFromList(deletedDevice);


                    tv_devices.Nodes[NODE_DEVICES].Nodes.Remove(tv_devices.SelectedNode);

                    RemoveDevice(deletedDevice, new MyEventArgs(true));
                }
            }
            // If nothing is selected at this point, the root is selected, which brings back the
            // add panel.
            tv_devices.SelectedNode = tv_devices.SelectedNode ?? tv_devices.Nodes[NODE_DEVICES];

        }

        /// <summary>
        /// Removes the device at its own Index, then puts in place a copy with Index one lower for
        /// every device above it. For example, removing Index 2 from 0 to 4 leaves Indexes 0 to 3.
        /// This only works while Index equals list position.
        /// </summary>
        private void RemoveDeviceFromList(BACnetDevice deletedDevice)
        {
            _devices.RemoveAt(deletedDevice.Index);

            // ACTUALIZA INDEXES
            for (int i = 0; i < _devices.Count; i++)
            {
                if (_devices[i].Index > deletedDevice.Index)
                {
                    BACnetDevice d = new BACnetDevice(_devices[i]);
                    d.Index--;
                    _devices[i] = d;
                }
            }
        }

        /// <summary>
        /// A direct click on a device node updates Enabled and raises ModifyDeviceUpdate with the
        /// flag true. A change that did not come from a click is handled in the else branch.
        /// Nothing happens while AutoCheckNode is set.
        /// </summary>
        private void CheckDevice(TreeNode selectedNode)
        {
            EventHandler<MyEventArgs> modify = ModifyDeviceUpdate;
            if (CommonUtils.TriStateTreeViewNodeClicked(tv_devices, selectedNode) && selectedNode.Parent != null && !AutoCheckNode)
            {
                int selectedIndex = selectedNode.Index;
                BACnetDevice device = new BACnetDevice(_devices[selectedIndex]);
                device.Enabled = tv_devices.GetChecked(selectedNode) == TriStateTreeView.CheckState.Checked;
                _devices[selectedIndex] = device;
                modify(_devices[selectedIndex], new MyEventArgs(selectedIndex, true));
            }
            else
            {
                // UPDATE INTERNAL ARRAYS
                if (selectedNode.Parent != null && !AutoCheckNode)
                {
                    updateNodeCounter++;

                    int selectedIndex = selectedNode.Index;
                    BACnetDevice device = new BACnetDevice(_devices[selectedIndex]);
                    device.Enabled = tv_devices.GetChecked(selectedNode) == TriStateTreeView.CheckState.Checked;
                    _devices[selectedIndex] = device;

                    // AVOID MULTIPLE UPDATES
                    if (selectedNode.Parent.Nodes.Cast<TreeNode>().Skip(selectedNode.Index + 1).All(x => x.Checked == selectedNode.Checked))
                        modify(_devices[selectedIndex], new MyEventArgs(selectedIndex, true));
                    else
                        modify(_devices[selectedIndex], new MyEventArgs(selectedIndex, false));
                }
                else if (selectedNode.Parent == null && !AutoCheckNode)
                {
                    // A change on the root only resets the counter; the device nodes under it are
                    // handled by their own AfterCheck calls.
                    updateNodeCounter = 0;
                }

            }
        }

        /// <summary>
        /// Loads every field from the device of the clicked node. The enum values are cast to combo
        /// indexes, so the enum order must match the item order. Setting cb_destType and
        /// cb_devReadType fires their SelectedIndexChanged, which also shows the right sub-panels.
        /// </summary>
        private void LoadDeviceInformation(TreeNode selectedNode, List<TreeNode> selectedNodes)
        {
            int selected = selectedNode.Index;

            tb_devDescription.Text = _devices[selected].Name;

            cb_destType.SelectedIndex = (int)_devices[selected].RecipientType;
            nb_devNetNumber.Value = _devices[selected].RecipientNetworkNumber;
            nb_destMACAddress.Value = _devices[selected].RecipientAddressMSTP;
            nb_devObjInstance.Value = _devices[selected].RecipientInstance;
            tb_destIPPort.Text = _devices[selected].RecipientAddressIP;
            nb_destPort.Value = _devices[selected].RecipientAddressPort;
            tb_destOtherAddress.Text = TypeUtils.ByteArrayToString(_devices[selected].RecipientOtherAddress);
            cb_devReadType.SelectedIndex = (int)_devices[selected].ReadType;
            cb_devWritePriority.SelectedIndex = _devices[selected].WritePriority;
            nb_devCOVPriority.Value = _devices[selected].LifeTimeCOV;
            nb_devKeepAlive.Value = _devices[selected].KeepAliveCOV;
            nb_devTimeInterframe.Value = _devices[selected].TimeInterFrame;

            // With more than one device selected, the description box is disabled and shows "-",
            // because names must be unique. Fields whose values differ between the selected
            // devices are then blanked.
            if (selectedNodes.Count > 1)
            {
                tb_devDescription.Enabled = false;
                tb_devDescription.Text = "-";

                List<BACnetDevice> devices = new List<BACnetDevice>();

                foreach (TreeNode node in selectedNodes)
                {
                    devices.Add(_devices[node.Index]);
                }

                SetCommonDevValues(devices);
            }
            else
            {
                tb_devDescription.Enabled = true;
            }
        }

        /// <summary>
        /// Compares every selected device with the first one. Any difference clears that field:
        /// combos lose their selected item, and number and text boxes get empty text. With a single
        /// device the loop does not run.
        /// </summary>
        private void SetCommonDevValues(List<BACnetDevice> devices)
        {
            for (int i = 1; i < devices.Count; i++)
            {
                if (devices[i].RecipientType != devices[0].RecipientType)
                {
                    cb_destType.SelectedItem = null;
                }

                if (devices[i].RecipientNetworkNumber != devices[0].RecipientNetworkNumber)
                {
                    nb_devNetNumber.Text = "";
                }

                if (devices[i].RecipientInstance != devices[0].RecipientInstance)
                {
                    nb_devObjInstance.Text = "";
                }

                if (devices[i].RecipientAddressMSTP != devices[0].RecipientAddressMSTP)
                {
                    nb_destMACAddress.Text = "";
                }

                if (devices[i].RecipientAddressIP != devices[0].RecipientAddressIP)
                {
                    tb_destIPPort.Text = "";
                }

                // Byte arrays are compared first by reference and then by content. Two nulls count
                // as equal, one null against a value counts as different, and separate arrays with
                // the same bytes count as equal.
                if (devices[i].RecipientOtherAddress != devices[0].RecipientOtherAddress
                    && (devices[i].RecipientOtherAddress == null || devices[0].RecipientOtherAddress == null
                        || !devices[i].RecipientOtherAddress.SequenceEqual(devices[0].RecipientOtherAddress)))
                {
                    tb_destOtherAddress.Text = "";
                }

                if (devices[i].RecipientAddressPort != devices[0].RecipientAddressPort)
                {
                    nb_destPort.Text = "";
                }

                if (devices[i].ReadType != devices[0].ReadType)
                {
                    cb_devReadType.SelectedItem = null;
                }
                if (devices[i].WritePriority != devices[0].WritePriority)
                {
                    cb_devWritePriority.SelectedItem = null;
                }

                if (devices[i].LifeTimeCOV != devices[0].LifeTimeCOV)
                {
                    nb_devCOVPriority.Text = "";
                }

                if (devices[i].KeepAliveCOV != devices[0].KeepAliveCOV)
                {
                    nb_devKeepAlive.Text = "";
                }

                if (devices[i].TimeInterFrame != devices[0].TimeInterFrame)
                {
                    nb_devTimeInterframe.Text = "";
                }
            }
        }

        private bool HasPaddingZeros(string text)
        {
            if (text.StartsWith("0"))
            {
                return true;
            }

            Regex regex = new Regex(@"\d+");

            for (Match match = regex.Match(text); match.Success; match = match.NextMatch())
            {
                if (match.Value.StartsWith("0") && match.Value.Length != 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Accepts any text that int.TryParse can read, with no range check. It is used for the
        /// registration TTL box.
        /// </summary>
        private void integerValidation(object sender, CancelEventArgs e)
        {
            int num;

            if (!int.TryParse(((MetroFramework.Controls.MetroTextBox)sender).Text, out num))
            {
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_validNumber, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Rebuilds the root's children from _devices in list order, so node index matches list
        /// position. Each node's tri-state check is set from the device's Enabled value. The root
        /// node must exist, and it comes from the designer resources.
        /// </summary>
        internal void FillDevicesTreeView()
        {
            this.tv_devices.Nodes[NODE_DEVICES].Nodes.Clear();

            for (int i = 0; i < _devices.Count; i++)
            {
                TreeNode tn = GetDeviceTreeNode(_devices[i]);

                this.tv_devices.Nodes[NODE_DEVICES].Nodes.Add(tn);

                if (tn.Checked)
                {
                    tv_devices.SetChecked(tn, TriStateTreeView.CheckState.Checked);
                }
                else
                {
                    tv_devices.SetChecked(tn, TriStateTreeView.CheckState.Unchecked);
                }
            }

            // Selecting the first device raises AfterSelect, which loads its fields into the
            // editor panel.
            if (_devices.Count > 0)
                tv_devices.SelectedNode = tv_devices.Nodes[NODE_DEVICES].Nodes[0];

            // Focus makes visually selected node allows to navigate with the arrows in the tree
            tv_devices.Focus();
        }

        /// <summary>
        /// Saves only the field that belongs to the sending control into every selected device and
        /// raises ModifyDevice for each one, so an edit made during multi-selection applies to all
        /// selected devices. The node text is not changed here.
        /// </summary>
        private void UpdateDeviceNoRefresh(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode != null)
            {
                foreach (TreeNode treenode in tv_devices.SelectedNodes)
                {
                    int selectedDevice = treenode.Index;

                    // UPDATE INTERNAL ARRAYS
                    SaveDeviceInformation(selectedDevice, (Control)sender);
                    ModifyDevice(_devices[selectedDevice], new MyEventArgs(selectedDevice));
                }
            }
        }

        /// <summary>
        /// Applies a name edit only to the single selected device node, and only when the text
        /// differs from the stored name. Duplicate names were already rejected in
        /// tb_devDescription_Validating.
        /// </summary>
        private void ChangeDeviceName(object sender, EventArgs e)
        {
            if (tv_devices.SelectedNode != null && tv_devices.SelectedNode.Parent != null)
            {
                int selectedDevice = tv_devices.SelectedNode.Index;


                // Only send if something has changed
                if (tb_devDescription.Text != _devices[selectedDevice].Name)
                {
                    // UPDATE INTERNAL ARRAYS
                    SaveDeviceInformation(selectedDevice, (Control)sender);

                    // ACTUALIZAR TREEVIEW
                    string text = _devices[selectedDevice].Name + " (" + _devices[selectedDevice].RecipientInstance + ")";
                    // The node text uses the same form as GetDeviceTreeNode, Name plus the
                    // instance in brackets, so the rebuilt and edited labels look alike.
                    UpdateDeviceTreeView(selectedDevice, text, _devices[selectedDevice].Enabled);

                    // CHANGE DESCRIPTION DEVICE IN EVENTS
                    ModifyDeviceUpdate(_devices[selectedDevice], new MyEventArgs(selectedDevice, true));
                }
            }
        }

        /// <summary>
        /// Rewrites the text and check state of the node at the device's position under the root.
        /// </summary>
        private void UpdateDeviceTreeView(int selectedDevice, string text, bool checkState)
        {
            TreeNode tn = tv_devices.Nodes[NODE_DEVICES].Nodes[selectedDevice];
            tn.Text = text;
            tn.Checked = checkState;
        }

        /// <summary>
        /// Copies the device, changes only the field tied to the control's designer Name, and puts
        /// the copy back in the list. Decimal values are cast to int. An unknown control name puts
        /// back an unchanged copy.
        /// </summary>
        private void SaveDeviceInformation(int selectedIndex, Control ctrl)
        {
            BACnetDevice device = new BACnetDevice(_devices[selectedIndex]);

            switch (ctrl.Name)
            {
                case "tb_devDescription":
                    device.Name = tb_devDescription.Text;
                    break;
                case "cb_destType":
                    device.RecipientType = (BacRecipientType)cb_destType.SelectedIndex;
                    break;
                case "nb_devNetNumber":
                    device.RecipientNetworkNumber = (int)nb_devNetNumber.Value;
                    break;
                case "nb_devObjInstance":
                    device.RecipientInstance = (int)nb_devObjInstance.Value;
                    break;
                case "nb_destMACAddress":
                    device.RecipientAddressMSTP = (int)nb_destMACAddress.Value;
                    break;
                case "tb_destOtherAddress":
                    device.RecipientOtherAddress = TypeUtils.StringToByteArray(tb_destOtherAddress.Text);
                    break;
                case "tb_destIPPort":
                    device.RecipientAddressIP = tb_destIPPort.Text;
                    break;
                case "nb_destPort":
                    device.RecipientAddressPort = (int)nb_destPort.Value;
                    break;
                case "cb_devReadType":
                    device.ReadType = (BacDeviceReadType)cb_devReadType.SelectedIndex;
                    break;
                case "cb_devWritePriority":
                    device.WritePriority = cb_devWritePriority.SelectedIndex;
                    break;
                case "nb_devCOVPriority":
                    device.LifeTimeCOV = (int)nb_devCOVPriority.Value;
                    break;
                case "nb_devKeepAlive":
                    device.KeepAliveCOV = (int)nb_devKeepAlive.Value;
                    break;
                case "nb_devTimeInterframe":
                    device.TimeInterFrame = (int)nb_devTimeInterframe.Value;
                    break;
            }

            _devices[selectedIndex] = device;
        }

        /// <summary>
        /// Read types 1 and 2 show the COV lifetime and keep-alive panel; any other index hides it.
        /// </summary>
        private void cb_devReadType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_devReadType.SelectedIndex == 1 || cb_devReadType.SelectedIndex == 2)
                p_lifePriority.Visible = true;
            else
                p_lifePriority.Visible = false;
        }

        /// <summary>
        /// Accepts at most 12 characters that TypeUtils accepts as a hex byte string. The designer
        /// MaxLength is also 12.
        /// </summary>
        private void tb_destOtherAddress_Validating(object sender, CancelEventArgs e)
        {
            if (tb_destOtherAddress.Text.Length > 12 || !TypeUtils.IsValidHexByteArray(tb_destOtherAddress.Text))
            {
                MetroFramework.MetroMessageBox.Show(this, Resources.invalid_HEX_String, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Rejects a name already used by another device. The comparison is exact and
        /// case-sensitive, and a device whose Index equals the selected node index is skipped, so
        /// keeping the current name passes. The loop stops at the first match, so only one message
        /// is shown.
        /// </summary>
        private void tb_devDescription_Validating(object sender, CancelEventArgs e)
        {
            foreach (BACnetDevice device in _devices)
            {
                if (device.Name == tb_devDescription.Text && (device.Index != tv_devices.SelectedNode.Index))
                {
                    MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_repeatedDevName, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Stops when the value equals the stored instance, so leaving the box without a change
        /// raises no event. Otherwise it saves the new instance, updates the node text, and
        /// notifies through ModifyDeviceUpdate.
        /// </summary>
        private void nb_devObjInstance_Validated(object sender, EventArgs e)
        {
            // Actualizar descripción en el tv
            if (tv_devices.SelectedNode != null)
            {
                int selectedDevice = tv_devices.SelectedNode.Index;

                // If bac instance has not changed, stop updating
                if (nb_devObjInstance.Value == _devices[selectedDevice].RecipientInstance)
                    return;

                // UPDATE INTERNAL ARRAYS
                SaveDeviceInformation(selectedDevice, (Control)sender);

                // ACTUALIZAR TREEVIEW
                string text = _devices[selectedDevice].Name + " (" + _devices[selectedDevice].RecipientInstance + ")";
                UpdateDeviceTreeView(selectedDevice, text, _devices[selectedDevice].Enabled);

                // CHANGE INSTANCE DEVICE IN EVENTS
                ModifyDeviceUpdate(_devices[selectedDevice], new MyEventArgs(selectedDevice, true));


            }
        }
        #endregion
    }
}
