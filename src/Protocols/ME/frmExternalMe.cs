/*
 * Edits a list of centralized controllers and their groups through a tri-state tree and two detail
 * panels. Root nodes stand for controllers and child nodes for groups, and node indices are used
 * directly as list indices. Selecting a node copies that entry's values into the controls. When a
 * control is validated, its handler reads the controls back into an entry, compares it field by
 * field with the stored one, and raises an event only if something changed. The host must supply
 * the list, the comm object and the license limits through the Initialize methods, and then call
 * RefreshTreeView. The autoCheckNode flag stops the check handler from reacting while the code
 * itself rebuilds or relabels nodes.
 */
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// A borderless form meant to be hosted by another window, which subscribes to its events to
    /// push edits onward.
    /// </summary>
    public class frmExternalMe : Form
    {
        /// <summary>
        /// Shared by reference with the caller through InitializeUnitsArray. Root node N maps to
        /// _controllers[N], and its child M maps to groups[M], so the tree and this list must keep
        /// the same order.
        /// </summary>
        private List<MeController> _controllers;
        /// <summary>
        /// Needed only by the scan button. While it is null, scanning shows a not-connected warning
        /// instead.
        /// </summary>
        private JalvirixComm.V6CommObject _mComm;
        /// <summary>
        /// Passed to the discovery dialog as the group limit when a controller is scanned.
        /// </summary>
        private int _maxGroups;
        private int _maxControllers;
        /// <summary>
        /// While true, tv_g50_AfterCheck returns right after raising StopUpdate. Set around
        /// programmatic tree changes so they are not taken as user edits.
        /// </summary>
        public bool autoCheckNode;
        private Color intesisGreen = JalvirixOem.CorporativeColor;
        /// <summary>
        /// Counts group check changes that come neither from a click nor from the space bar. It is
        /// reset when a controller node's own check event arrives.
        /// </summary>
        private int updateNodeCounter;
        public TreeNode previousSelectedNode;
        /// <summary>
        /// Decides whether the URC panel may appear. A SYS_COMPONENT group hides the panel even
        /// when this is true.
        /// </summary>
        public bool enabled_URC = true;

        protected internal System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Root nodes are controllers and children are groups. The check state of a group becomes
        /// its enabled flag.
        /// </summary>
        public TriStateTreeView tv_g50;
        private CustomPanel p_controller;
        public ComboBoxEx cb_g50Model;
        /// <summary>
        /// Shares its screen position with p_controller, because LoadGroupInformation moves it
        /// there. Only one of the two is visible at a time.
        /// </summary>
        private CustomPanel p_group;
        public ComboBoxEx cb_groupType;
        protected internal System.Windows.Forms.Panel panel2;
        public NumericBoxEx nb_pollPeriod;
        public NumericBoxEx nb_ansTout;
        public NumericBoxEx nb_conTout;
        public ComboBoxEx cb_g50Type;
        public ComboBoxEx cb_g50URC;
        public ComboBoxEx cb_g50Compatibility;
        public ComboBoxEx cb_g50Setpoint;
        public ComboBoxEx cb_groupFanSpeed;
        protected internal MetroFramework.Components.MetroToolTip tt_me;
        protected internal System.Windows.Forms.Panel p_urc;
        private CustomPanel p_groupNotAllowed;
        protected internal System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        protected internal System.Windows.Forms.Panel p_unitOptions;
        private System.ComponentModel.IContainer components;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroLabel label17;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel label9;
        private MetroFramework.Controls.MetroLabel label11;
        private MetroFramework.Controls.MetroButton b_scanGroups;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel label16;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label8;
        private MetroFramework.Controls.MetroLabel label13;
        private MetroFramework.Controls.MetroTextBox tb_ip;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroTextBox tb_gp50Description;
        private MetroFramework.Controls.MetroLabel label19;
        private MetroFramework.Controls.MetroTextBox tb_groupDescription;
        private MetroFramework.Controls.MetroLabel label18;
        private MetroFramework.Controls.MetroLabel metroLabel2;

        /// <summary>
        /// These handlers are invoked without a null check, so the host must subscribe before the
        /// matching controls can fire. UpdateInfo comes from the numeric boxes, EnableGroup from
        /// check changes, ModifyGroupUpdate from group edits, ModifyController from model,
        /// compatibility and scan changes, and ModifyControllerNoUpdate from description, type and
        /// IP edits.
        /// </summary>
        public event EventHandler UpdateInfo, ModifyGroupUpdate, ModifyController, EnableGroup, ModifyGroup, ModifyControllerNoUpdate;
        /// <summary>
        /// Raised with an empty MyEventArgs at the start of every check change, before any other
        /// work in that handler.
        /// </summary>
        public event EventHandler<MyEventArgs> StopUpdate;

        public frmExternalMe()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after InitializeComponent, so the resource tooltips set here replace the ones the
        /// designer assigned. Applying enabled_URC here respects a value set before the form was
        /// shown.
        /// </summary>
        private void frmExternalME_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrder = new TabOrderManager(this);
            tabOrder.SetTabOrder();
            SetCustomTooltips();
            JalvirixAnalytics.TrackScreen(this.Name);

            p_urc.Visible = enabled_URC;
        }

        /// <summary>
        /// Each input control gets its tooltip from the shared Resources strings, not from the
        /// form's own resource file.
        /// </summary>
        private void SetCustomTooltips()
        {
            tt_me.SetToolTip(tb_ip, Resources.tooltip_me_tb_ip);
            tt_me.SetToolTip(tb_gp50Description, Resources.tooltip_me_tb_gp50Description);
            tt_me.SetToolTip(cb_g50Type, Resources.tooltip_me_cb_g50Type);
            tt_me.SetToolTip(cb_g50Model, Resources.tooltip_me_cb_g50Model);
            tt_me.SetToolTip(cb_g50Compatibility, Resources.tooltip_me_cb_g50Compatibility);
            tt_me.SetToolTip(cb_g50Setpoint, Resources.tooltip_me_cb_g50Setpoint);
            tt_me.SetToolTip(cb_g50URC, Resources.tooltip_me_cb_g50URC);
            tt_me.SetToolTip(b_scanGroups, Resources.tooltip_me_b_scanGroups);
            tt_me.SetToolTip(tb_groupDescription, Resources.tooltip_me_tb_groupDescription);
            tt_me.SetToolTip(cb_groupType, Resources.tooltip_me_cb_groupType);
            tt_me.SetToolTip(cb_groupFanSpeed, Resources.tooltip_me_cb_groupFanSpeed);
            tt_me.SetToolTip(nb_pollPeriod, Resources.tooltip_me_nb_pollPeriod);
            tt_me.SetToolTip(nb_ansTout, Resources.tooltip_me_nb_ansTout);
            tt_me.SetToolTip(nb_conTout, Resources.tooltip_me_nb_conTout);
        }

        internal void InitializeComms(JalvirixComm.V6CommObject mComm)
        {
            _mComm = mComm;
        }

        internal void InitializeLicense(int maxControllers, int maxGroups)
        {
            _maxControllers = maxControllers;
            _maxGroups = maxGroups;
        }

        /// <summary>
        /// Only stores the reference. The tree is not rebuilt until RefreshTreeView is called.
        /// </summary>
        internal void InitializeUnitsArray(List<MeController> g50Controllers)
        {
            _controllers = g50Controllers;
        }

        /// <summary>
        /// The designer sets OwnerDrawAll, so this handler has to hand each node back to default
        /// drawing.
        /// </summary>
        private void tv_g50_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// With more than one node selected, both detail panels are hidden, because edits apply to
        /// a single entry. A node with no parent is a controller, and anything else is a group.
        /// Exceptions are logged and swallowed so that selection never breaks the form.
        /// </summary>
        private void tv_g50_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (tv_g50.SelectedNodes.Count > 1)
                {
                    p_controller.Visible = false;
                    p_group.Visible = false;
                }
                else
                {
                    TreeNode selectedNode = tv_g50.SelectedNode;

                    if (selectedNode.Parent == null)
                    {
                        LoadControllerInformation(selectedNode);
                    }
                    else
                    {
                        LoadGroupInformation(selectedNode);
                    }
                }

            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }
        }

        /// <summary>
        /// Runs for every check change, whether made by the user or cascaded by the tree. It writes
        /// the group's enabled flag into the list and forwards the change through EnableGroup.
        /// </summary>
        private void tv_g50_AfterCheck(object sender, TreeViewEventArgs e)
        {
            EventHandler updateEvent = this.EnableGroup;
            this.StopUpdate(null, new MyEventArgs());
            // These two flags separate direct user actions from changes that arrive as a side
            // effect of another node's check.
            bool isClicked = QuameTix.JalvirixUtils.CommonUtils.TriStateTreeViewNodeClicked(this.tv_g50, e.Node);
            bool spacePressed = tv_g50.SpaceBarPressed;

            if (!autoCheckNode)
            {
                // A controller node's own check change is not stored, since controllers have no
                // enabled flag here. It only restarts the count for the group changes that follow.
                if (e.Node.Parent == null)
                {
                    updateNodeCounter = 0;
                    return;
                }

                int selectedController = e.Node.Parent.Index;
                int selectedGroup = e.Node.Index;
                MeGroup tempGroup = _controllers[selectedController].groups[selectedGroup];
                // Only a fully Checked state enables the group. Unchecked and Indeterminate both
                // store false.
                tempGroup.enabled = tv_g50.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked;
                _controllers[selectedController].groups[selectedGroup] = tempGroup;

                // A click or space-bar toggle on a single group always sends true as the final
                // argument, with no counting.
                if (isClicked && e.Node.Parent != null)
                    {
                        updateEvent(_controllers[selectedController], new MyEventArgs(selectedController, selectedGroup, true));
                    }
                    else if (spacePressed && e.Node.Parent != null)
                    {
                        updateEvent(_controllers[selectedController], new MyEventArgs(selectedController, selectedGroup, true));
                    }
                    else
                    {
                        if (e.Node.Parent != null)
                        {
                            updateNodeCounter = updateNodeCounter + 1;
                            // During a cascade from a controller node, each group change arrives
                            // here neither clicked nor by space bar. The final argument is true
                            // only when the counter reaches the child count: with 4 groups, the
                            // fourth cascaded change sends true and the others false.
                            if (updateNodeCounter == e.Node.Parent.Nodes.Count)
                            {
                                updateEvent(_controllers[selectedController], new MyEventArgs(selectedController, selectedGroup, true));
                            }
                            else
                            {
                                updateEvent(_controllers[selectedController], new MyEventArgs(selectedController, selectedGroup, false));
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// When the tree loses focus, the selected node keeps highlight colors so the user still
        /// sees which entry the panels show. That node is also remembered in previousSelectedNode.
        /// </summary>
        private void tv_g50_Validating(object sender, CancelEventArgs e)
        {
            if (tv_g50 == null || tv_g50.SelectedNode == null)
                return;
            try
            {
                tv_g50.SelectedNode.BackColor = SystemColors.Highlight;
                tv_g50.SelectedNode.ForeColor = Color.White;
                previousSelectedNode = tv_g50.SelectedNode;
            }
            catch(Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }
        }

        /// <summary>
        /// A node whose ForeColor equals SystemColors.GrayText is treated as disabled and cannot be
        /// expanded.
        /// </summary>
        private void tv_g50_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (SystemColors.GrayText == e.Node.ForeColor)
                e.Cancel = true;
        }

        /// <summary>
        /// Applies the same GrayText rule to selection, so a disabled node can never load a detail
        /// panel.
        /// </summary>
        private void tv_g50_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (SystemColors.GrayText == e.Node.ForeColor)
                e.Cancel = true;
        }

        /// <summary>
        /// The model must be set before compatibility. Setting cb_g50Model fires
        /// cb_g50Model_SelectedIndexChanged, which forces its own compatibility value, and the next
        /// assignment then restores the stored one.
        /// </summary>
        private void LoadControllerInformation(TreeNode selectedNode)
        {
            p_group.Visible = false;
            p_groupNotAllowed.Visible = false;
            p_controller.Visible = true;

            int selectedController = selectedNode.Index;

            tb_gp50Description.Text = _controllers[selectedController].description;
            cb_g50Type.SelectedIndex = _controllers[selectedController].type;
            cb_g50Model.SelectedIndex = (int)_controllers[selectedController].model;
            cb_g50Compatibility.SelectedIndex = (int)_controllers[selectedController].compatibility;

            if (_controllers[selectedController].port == 80)
            {
                tb_ip.Text = _controllers[selectedController].IP;
            }
            else
            {
                tb_ip.Text = _controllers[selectedController].IP + ":" + _controllers[selectedController].port;
            }
        }

        /// <summary>
        /// Setting cb_groupType.SelectedIndex below also fires cb_groupType_SelectedIndexChanged,
        /// which repeats the visibility and fan-speed rules applied here.
        /// </summary>
        private void LoadGroupInformation(TreeNode selectedNode)
        {
            p_group.Location = p_controller.Location;
            p_group.Visible = true;
            p_controller.Visible = false;

            int selectedController = selectedNode.Parent.Index;
            int selectedGroup = selectedNode.Index;

            // SYS_COMPONENT groups hide every unit option and show only the not-allowed notice.
            if (_controllers[selectedController].groups[selectedGroup].type == MEGroupType.SYS_COMPONENT)
            {
                p_unitOptions.Visible = false;
                p_urc.Visible = false;
                p_groupNotAllowed.Visible = true;
            }
            else
            {
                p_unitOptions.Visible = true;
                p_urc.Visible = enabled_URC;
                p_groupNotAllowed.Visible = false;
            }

            tb_groupDescription.Text = _controllers[selectedController].groups[selectedGroup].description;
            cb_groupType.SelectedIndex = (int)_controllers[selectedController].groups[selectedGroup].type;

            switch (_controllers[selectedController].groups[selectedGroup].type)
            {
                // These three group types have the fan-speed choice locked at the first item.
                case MEGroupType.BU:
                case MEGroupType.WH:
                case MEGroupType.CEH:
                    cb_groupFanSpeed.SelectedIndex = 0;
                    cb_groupFanSpeed.Enabled = false;
                    break;
                default:
                    cb_groupFanSpeed.Enabled = true;
                    break;
            }

            cb_groupFanSpeed.Text = _controllers[selectedController].groups[selectedGroup].fanSpeed.ToString();

            // FCGAY12 controllers can use neither the setpoint option nor URC. OLD_MODEL
            // compatibility additionally locks the setpoint option for any model.
            if (_controllers[selectedController].model == ControllerModel.FCGAY12)
            {
                cb_g50Setpoint.Enabled = false;
                cb_g50URC.Enabled = false;
            }
            else
            {
                cb_g50Setpoint.Enabled = true;
                cb_g50URC.Enabled = true;
            }

            if (_controllers[selectedController].compatibility == CompatibilityMode.OLD_MODEL)
            {
                cb_g50Setpoint.Enabled = false;
            }

            // The boolean becomes an item index for a two-item combo: false selects 0 and true
            // selects 1.
            cb_g50Setpoint.SelectedIndex = Convert.ToInt32(_controllers[selectedController].groups[selectedGroup].dualSetPoint);
            cb_g50URC.SelectedIndex = Convert.ToInt32(_controllers[selectedController].groups[selectedGroup].urc);
        }

        /// <summary>
        /// Skips the save when the description text is unchanged. Otherwise it saves the whole
        /// group and relabels its node, because the node label includes the description.
        /// </summary>
        private void tb_groupDescription_Validated(object sender, EventArgs e)
        {
            if (tv_g50.SelectedNode == null) return;

            int selectedController = tv_g50.SelectedNode.Parent.Index;
            int selectedGroup = tv_g50.SelectedNode.Index;

            if (tb_groupDescription.Text == _controllers[selectedController].groups[selectedGroup].description)
            {
                return;
            }

            bool somethingChanged = SaveThisGroup(selectedController, selectedGroup);
            if (somethingChanged)
            {
                ModifyGroupUpdate(_controllers[selectedController].groups[selectedGroup], new MyEventArgs(selectedController, selectedGroup));
                UpdateDeviceTreeView(selectedController, selectedGroup);
            }
        }

        /// <summary>
        /// The early return compares only the fan-speed text. SaveThisGroup still reads every group
        /// control, so other pending differences are saved along with it.
        /// </summary>
        private void cb_groupFanSpeed_Validated(object sender, EventArgs e)
        {
            if (tv_g50.SelectedNode == null)
            {
                return;
            }

            int selectedController = tv_g50.SelectedNode.Parent.Index;
            int selectedGroup = tv_g50.SelectedNode.Index;

            if (cb_groupFanSpeed.Text == _controllers[selectedController].groups[selectedGroup].fanSpeed.ToString())
                return;

            bool somethingChanged = SaveThisGroup(selectedController, selectedGroup);
            if (somethingChanged)
            {
                ModifyGroupUpdate(_controllers[selectedController].groups[selectedGroup], new MyEventArgs(selectedController, selectedGroup));
            }
        }

        /// <summary>
        /// The selected index is compared with the stored flag as 0 or 1 before any save is
        /// attempted.
        /// </summary>
        private void cb_g50Setpoint_Validated(object sender, EventArgs e)
        {
            if (tv_g50.SelectedNode == null)
            {
                return;
            }

            int selectedController = tv_g50.SelectedNode.Parent.Index;
            int selectedGroup = tv_g50.SelectedNode.Index;

            if (cb_g50Setpoint.SelectedIndex == Convert.ToInt32(_controllers[selectedController].groups[selectedGroup].dualSetPoint))
                return;

            bool somethingChanged = SaveThisGroup(selectedController, selectedGroup);
            if (somethingChanged)
            {
                ModifyGroupUpdate(_controllers[selectedController].groups[selectedGroup], new MyEventArgs(selectedController, selectedGroup));
            }
        }

        /// <summary>
        /// Follows the same pattern as the setpoint handler, but for the urc flag.
        /// </summary>
        private void cb_g50URC_Validated(object sender, EventArgs e)
        {
            if (tv_g50.SelectedNode == null)
            {
                return;
            }

            int selectedController = tv_g50.SelectedNode.Parent.Index;
            int selectedGroup = tv_g50.SelectedNode.Index;

            if (cb_g50URC.SelectedIndex == Convert.ToInt32(_controllers[selectedController].groups[selectedGroup].urc))
                return;

            bool somethingChanged = SaveThisGroup(selectedController, selectedGroup);
            if (somethingChanged)
            {
                ModifyGroupUpdate(_controllers[selectedController].groups[selectedGroup], new MyEventArgs(selectedController, selectedGroup));
            }
        }

        /// <summary>
        /// A type change does not relabel the node, because labels depend only on idx and
        /// description.
        /// </summary>
        private void cb_groupType_Validated(object sender, EventArgs e)
        {
            if (tv_g50.SelectedNode == null)
            {
                return;
            }

            int selectedController = tv_g50.SelectedNode.Parent.Index;
            int selectedGroup = tv_g50.SelectedNode.Index;

            if (cb_groupType.SelectedIndex == (int)_controllers[selectedController].groups[selectedGroup].type)
                return;

            bool somethingChanged = SaveThisGroup(selectedController, selectedGroup);
            
            if (somethingChanged)
            {
                ModifyGroupUpdate(_controllers[selectedController].groups[selectedGroup], new MyEventArgs(selectedController, selectedGroup));
            }
        }

        /// <summary>
        /// A group label is "G" plus idx+1, with " - description" added when the description is not
        /// empty. For example, idx 2 with "Lobby" gives "G3 - Lobby", and idx 2 with an empty
        /// description gives "G3". Passing -1 as the group relabels the controller node instead.
        /// </summary>
        private void UpdateDeviceTreeView(int selectedController, int selectedGroup)
        {
            autoCheckNode = true;

            if (selectedGroup != -1)
            {
                MeGroup group = _controllers[selectedController].groups[selectedGroup];

                if (group.description != "")
                    tv_g50.Nodes[selectedController].Nodes[selectedGroup].Text = "G" + (group.idx + 1) + " - " + group.description;
                else
                    tv_g50.Nodes[selectedController].Nodes[selectedGroup].Text = "G" + (group.idx + 1);
            }
            else
            {
                tv_g50.Nodes[selectedController].Text = "Centralized controller " + (selectedController + 1);
            }

            autoCheckNode = false;
        }

        /// <summary>
        /// Rebuilds every node from the list. Each group node is attached under
        /// Nodes[controller.index], so each controller's index must equal its position in the list.
        /// autoCheckNode stays set throughout, so the check calls below do not reach the
        /// group-enable logic.
        /// </summary>
        internal void RefreshTreeView()
        {
            autoCheckNode = true;
            tv_g50.Nodes.Clear();

            foreach (MeController controller in _controllers)
            {
                tv_g50.Nodes.Add("Centralized controller " + (controller.index + 1));

                foreach (MeGroup group in controller.groups)
                {
                    TreeNode node = GetGroupTreeNode(group);
                    tv_g50.Nodes[controller.index].Nodes.Add(node);

                    // The plain Checked value taken from group.enabled is mirrored into the
                    // tri-state check state, which is what tv_g50.GetChecked reads later.
                    if (node.Checked)
                        tv_g50.SetChecked(node, TriStateTreeView.CheckState.Checked);
                    else
                        tv_g50.SetChecked(node, TriStateTreeView.CheckState.Unchecked);
                }
            }

            autoCheckNode = false;
        }

        /// <summary>
        /// Name and Text get the same label, using the format described for UpdateDeviceTreeView.
        /// </summary>
        private TreeNode GetGroupTreeNode(MeGroup group)
        {
            TreeNode node = new TreeNode();
            if (group.description != "")
            {
                node.Name = "G" + (group.idx + 1) + " - " + group.description;
                node.Text = "G" + (group.idx + 1) + " - " + group.description;
            }
            else
            {
                node.Name = "G" + (group.idx + 1);
                node.Text = "G" + (group.idx + 1);
            }

            node.Checked = group.enabled;
            return node;
        }

        /// <summary>
        /// Builds the controller from the controller-panel controls and returns true only if it
        /// differs from the stored entry. In that case the entry is replaced. Groups are adjusted
        /// first to fit the chosen model and compatibility.
        /// </summary>
        private bool SaveThisController(int selectedController)
        {
            MeController controller = _controllers[selectedController];

            controller.description = tb_gp50Description.Text;
            controller.type = cb_g50Type.SelectedIndex;
            controller.model = (ControllerModel)cb_g50Model.SelectedIndex;
            controller.compatibility = (CompatibilityMode)cb_g50Compatibility.SelectedIndex;

            // An FCGAY12 model clears urc and dualSetPoint on every group, matching the controls
            // that LoadGroupInformation locks for that model.
            if (controller.model == ControllerModel.FCGAY12)
            {
                for (int i = 0; i < controller.groups.Count; i++)
                {
                    MeGroup group = controller.groups[i];
                    group.urc = false;
                    group.dualSetPoint = false;
                    controller.groups[i] = group;
                }
            }

            // Old model change compatibility mode -> disable setpoint
            if (controller.compatibility == CompatibilityMode.OLD_MODEL)
            {
                for (int i = 0; i < controller.groups.Count; i++)
                {
                    MeGroup group = controller.groups[i];
                    group.dualSetPoint = false;
                    controller.groups[i] = group;
                }
            }
            
            controller.compatibility = (CompatibilityMode)cb_g50Compatibility.SelectedIndex;

            if (!tb_ip.Text.Contains(':'))
            {
                controller.IP = tb_ip.Text;
                controller.port = 80;
            }
            else
            {
                string[] IP_Port = tb_ip.Text.Split(':');
                controller.IP = IP_Port[0];
                controller.port = Convert.ToInt32(IP_Port[1]);
            }

            if (CheckControllerEqual(controller, _controllers[selectedController])) return false;

            _controllers[selectedController] = controller;
            return true;
        }

        /// <summary>
        /// The groups list is not part of this comparison, so group flags cleared by
        /// SaveThisController do not by themselves make it report a change.
        /// </summary>
        private bool CheckControllerEqual(MeController controllerA, MeController controllerB)
        {
            if (
                    (controllerA.enabled == controllerB.enabled) &&
                    (controllerA.index == controllerB.index) &&
                    (controllerA.description == controllerB.description) &&
                    (controllerA.IP == controllerB.IP) &&
                    (controllerA.type == controllerB.type) &&
                    (controllerA.model == controllerB.model) &&
                    (controllerA.compatibility == controllerB.compatibility) &&
                    (controllerA.setPoint05Support == controllerB.setPoint05Support) &&
                    (controllerA.port == controllerB.port) &&
                    (controllerA.idxCommErr == controllerB.idxCommErr)
               )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads every group control at once, whichever control triggered the call. The fan-speed
        /// text must parse as an integer. A setpoint or URC index of 0 maps to false, and any other
        /// index maps to true.
        /// </summary>
        private bool SaveThisGroup(int selectedController, int selectedGroup)
        {
            MeGroup group = _controllers[selectedController].groups[selectedGroup];

            group.description = tb_groupDescription.Text;
            group.fanSpeed = Convert.ToInt32(cb_groupFanSpeed.Text);
            group.type = (MEGroupType)cb_groupType.SelectedIndex;
            group.dualSetPoint = Convert.ToBoolean(cb_g50Setpoint.SelectedIndex);
            group.urc = Convert.ToBoolean(cb_g50URC.SelectedIndex);

            if (CheckGroupEqual(group, _controllers[selectedController].groups[selectedGroup])) return false;

            _controllers[selectedController].groups[selectedGroup] = group;
            return true;
        }

        /// <summary>
        /// Compares each stored group field. A false result is what lets SaveThisGroup write the
        /// entry back and report a change.
        /// </summary>
        private bool CheckGroupEqual(MeGroup groupA, MeGroup groupB)
        {
            if (
                (groupA.idx == groupB.idx) &&
                (groupA.description == groupB.description) &&
                (groupA.enabled == groupB.enabled) &&
                (groupA.g50Iindex == groupB.g50Iindex) &&
                (groupA.mnetAddr == groupB.mnetAddr) &&
                (groupA.type == groupB.type) &&
                (groupA.fanSpeed == groupB.fanSpeed) &&
                (groupA.dualSetPoint == groupB.dualSetPoint) &&
                (groupA.urc == groupB.urc)
               )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Without a comm object, it logs the problem, warns the user and stops. The button lives
        /// on the controller panel, so the selected node is a controller and its index is the list
        /// index.
        /// </summary>
        private void b_scanGroups_Click(object sender, EventArgs e)
        {
            if (_mComm == null)
            {
                JalvirixLog.WriteError(Resources.error_mCommNull, 0);
                MetroFramework.MetroMessageBox.Show(this, Resources.state_notConnected, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int selectedController = tv_g50.SelectedNode.Index;

            MeController tempController = _controllers[selectedController];

            // The dialog is modal. Only when it reports saveChanges is the controller replaced and
            // the tree rebuilt. Reselecting the controller node then reloads the panel through
            // AfterSelect before ModifyController is raised.
            using (frmDiscoverMe askForController = new frmDiscoverMe(_mComm, tempController, _maxGroups, true))
            {
                askForController.ShowDialog();
                if (askForController.saveChanges)
                {
                    _controllers[selectedController] = askForController.newController;
                    RefreshTreeView();
                    tv_g50.SelectedNode = tv_g50.Nodes[selectedController];
                    ModifyController(_controllers[selectedController], new MyEventArgs(selectedController));
                }
            }
        }

        private void tb_tcpIP_Validating(object sender, CancelEventArgs e)
        {
            MetroFramework.Controls.MetroTextBox tbx = (MetroFramework.Controls.MetroTextBox)sender;
            System.Net.IPAddress tempIP;
            int tempPort;

            if (System.Net.IPAddress.TryParse(tbx.Text, out tempIP) && !HasPaddingZeros(tbx.Text))
            {
                return;
            }
            else if (tbx.Text.Contains(':') && System.Net.IPAddress.TryParse(tbx.Text.Split(':')[0], out tempIP) && Int32.TryParse(tbx.Text.Split(':')[1], out tempPort))
            {
                return;
            }
            else
            {
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Resources.message_ipNOK,
                                                        "",
                                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
                return;
            }
        }
        
        private bool HasPaddingZeros(string text)
        {
            if (text.StartsWith("0"))
                return true;

            Match tmpMatch = Regex.Match(text, @"\d+");

            while (tmpMatch.Success)
            {
                if (tmpMatch.Value.StartsWith("0") && !(tmpMatch.Value.Length == 1))
                    return true;
                tmpMatch = tmpMatch.NextMatch();
            }
            return false;
        }

        /// <summary>
        /// Wired to the model and compatibility combos. It acts only when a controller node is
        /// selected, and raises ModifyController after a real change.
        /// </summary>
        private void ControllerParam_Validated(object sender, EventArgs e)
        {
            if (tv_g50.SelectedNode == null)
            {
                return;
            }

            if (tv_g50.SelectedNode.Parent != null)
            {
                return;
            }

            int selectedController = tv_g50.SelectedNode.Index;

            bool somethingChanged = SaveThisController(selectedController);
            if (somethingChanged)
            {
                ModifyController(_controllers[selectedController], new MyEventArgs(selectedController));
            }
        }

        /// <summary>
        /// Save values without reconnecting to the device
        /// </summary>
        private void NoUpdate_Validated(object sender, EventArgs e)
        {
            // Wired to the description, type and IP controls. It uses the same guards and save as
            // ControllerParam_Validated, but raises ModifyControllerNoUpdate instead.
            if (tv_g50.SelectedNode == null)
            {
                return;
            }

            if (tv_g50.SelectedNode.Parent != null)
            {
                return;
            }

            int selectedController = tv_g50.SelectedNode.Index;

            bool somethingChanged = SaveThisController(selectedController);
            if (somethingChanged)
            {
                ModifyControllerNoUpdate(_controllers[selectedController], new MyEventArgs(selectedController));
            }
        }

        /// <summary>
        /// Wired to Validated on the three numeric boxes. It forwards the original sender so the
        /// host can tell which box changed.
        /// </summary>
        private void control_leave(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);
        }

        /// <summary>
        /// Selecting FCGAY12 forces OLD_MODEL compatibility and locks the combo. Any other model
        /// selects NEW_MODEL and unlocks it. The change is saved later, when the combo is
        /// validated.
        /// </summary>
        private void cb_g50Model_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_g50Model.SelectedIndex == (int)ControllerModel.FCGAY12)
            {
                cb_g50Compatibility.SelectedIndex = (int)CompatibilityMode.OLD_MODEL;
                cb_g50Compatibility.Enabled = false;
            }
            else
            {
                cb_g50Compatibility.SelectedIndex = (int)CompatibilityMode.NEW_MODEL;
                cb_g50Compatibility.Enabled = true;
            }
        }

        /// <summary>
        /// Updates the panels as soon as the type changes, before validation. It uses the same
        /// rules LoadGroupInformation applies when a group is loaded.
        /// </summary>
        private void cb_groupType_SelectedIndexChanged(object sender, EventArgs e)
        {
            MEGroupType selectedIndex = (MEGroupType)cb_groupType.SelectedIndex;

            if (selectedIndex == MEGroupType.SYS_COMPONENT)
            {
                p_unitOptions.Visible = false;
                p_urc.Visible = false;
                p_groupNotAllowed.Visible = true;
            }
            else
            {
                p_unitOptions.Visible = true;
                p_urc.Visible = enabled_URC;
                p_groupNotAllowed.Visible = false;
            }

            switch (selectedIndex)
            {
                case MEGroupType.BU:
                case MEGroupType.WH:
                case MEGroupType.CEH:
                    cb_groupFanSpeed.SelectedIndex = 0;
                    cb_groupFanSpeed.Enabled = false;
                    break;
                default:
                    cb_groupFanSpeed.Enabled = true;
                    break;

            }
        }

        /// <summary>
        /// Stores the flag so later group loads and type changes respect it, and applies it to the
        /// panel immediately.
        /// </summary>
        internal void SetURCVisible(bool visible)
        {
            enabled_URC = visible;
            p_urc.Visible = visible;
        }

        /// <summary>
        /// Disposes the designer container first so its components are released before the form's
        /// own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Numeric boxes accept 1 to 65535 and start at 2. Each control's Validated event is routed
        /// to the handler that saves its entry, and tb_ip also validates its format before that
        /// save.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExternalMe));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.tt_me = new MetroFramework.Components.MetroToolTip();
            this.nb_conTout = new NumericBoxEx();
            this.nb_ansTout = new NumericBoxEx();
            this.nb_pollPeriod = new NumericBoxEx();
            this.p_group = new CustomPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.p_unitOptions = new System.Windows.Forms.Panel();
            this.cb_groupFanSpeed = new ComboBoxEx();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.cb_g50Setpoint = new ComboBoxEx();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.p_urc = new System.Windows.Forms.Panel();
            this.cb_g50URC = new ComboBoxEx();
            this.label17 = new MetroFramework.Controls.MetroLabel();
            this.p_groupNotAllowed = new CustomPanel();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.tb_groupDescription = new MetroFramework.Controls.MetroTextBox();
            this.label18 = new MetroFramework.Controls.MetroLabel();
            this.cb_groupType = new ComboBoxEx();
            this.label16 = new MetroFramework.Controls.MetroLabel();
            this.p_controller = new CustomPanel();
            this.tb_gp50Description = new MetroFramework.Controls.MetroTextBox();
            this.label19 = new MetroFramework.Controls.MetroLabel();
            this.cb_g50Type = new ComboBoxEx();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.tb_ip = new MetroFramework.Controls.MetroTextBox();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.cb_g50Compatibility = new ComboBoxEx();
            this.b_scanGroups = new MetroFramework.Controls.MetroButton();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.cb_g50Model = new ComboBoxEx();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.tv_g50 = new TriStateTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.nb_conTout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ansTout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_pollPeriod)).BeginInit();
            this.p_group.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.p_unitOptions.SuspendLayout();
            this.p_urc.SuspendLayout();
            this.p_groupNotAllowed.SuspendLayout();
            this.p_controller.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_me.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_me.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label8.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            this.tt_me.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.tt_me.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.tt_me.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            this.tt_me.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            this.tt_me.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // tt_me
            // 
            this.tt_me.StyleManager = null;
            // 
            // nb_conTout
            // 
            resources.ApplyResources(this.nb_conTout, "nb_conTout");
            this.nb_conTout.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nb_conTout.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_conTout.Name = "nb_conTout";
            this.tt_me.SetToolTip(this.nb_conTout, resources.GetString("nb_conTout.ToolTip"));
            this.nb_conTout.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.nb_conTout.Validated += new System.EventHandler(this.control_leave);
            // 
            // nb_ansTout
            // 
            resources.ApplyResources(this.nb_ansTout, "nb_ansTout");
            this.nb_ansTout.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nb_ansTout.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_ansTout.Name = "nb_ansTout";
            this.tt_me.SetToolTip(this.nb_ansTout, resources.GetString("nb_ansTout.ToolTip"));
            this.nb_ansTout.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.nb_ansTout.Validated += new System.EventHandler(this.control_leave);
            // 
            // nb_pollPeriod
            // 
            resources.ApplyResources(this.nb_pollPeriod, "nb_pollPeriod");
            this.nb_pollPeriod.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nb_pollPeriod.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_pollPeriod.Name = "nb_pollPeriod";
            this.tt_me.SetToolTip(this.nb_pollPeriod, resources.GetString("nb_pollPeriod.ToolTip"));
            this.nb_pollPeriod.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.nb_pollPeriod.Validated += new System.EventHandler(this.control_leave);
            // 
            // p_group
            // 
            resources.ApplyResources(this.p_group, "p_group");
            this.p_group.BorderColor = System.Drawing.Color.Transparent;
            this.p_group.Controls.Add(this.flowLayoutPanel1);
            this.p_group.Controls.Add(this.tb_groupDescription);
            this.p_group.Controls.Add(this.label18);
            this.p_group.Controls.Add(this.cb_groupType);
            this.p_group.Controls.Add(this.label16);
            this.p_group.Name = "p_group";
            this.tt_me.SetToolTip(this.p_group, resources.GetString("p_group.ToolTip"));
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.p_unitOptions);
            this.flowLayoutPanel1.Controls.Add(this.p_urc);
            this.flowLayoutPanel1.Controls.Add(this.p_groupNotAllowed);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.tt_me.SetToolTip(this.flowLayoutPanel1, resources.GetString("flowLayoutPanel1.ToolTip"));
            // 
            // p_unitOptions
            // 
            resources.ApplyResources(this.p_unitOptions, "p_unitOptions");
            this.p_unitOptions.Controls.Add(this.cb_groupFanSpeed);
            this.p_unitOptions.Controls.Add(this.label2);
            this.p_unitOptions.Controls.Add(this.cb_g50Setpoint);
            this.p_unitOptions.Controls.Add(this.label9);
            this.p_unitOptions.Name = "p_unitOptions";
            this.tt_me.SetToolTip(this.p_unitOptions, resources.GetString("p_unitOptions.ToolTip"));
            // 
            // cb_groupFanSpeed
            // 
            resources.ApplyResources(this.cb_groupFanSpeed, "cb_groupFanSpeed");
            this.cb_groupFanSpeed.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_groupFanSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_groupFanSpeed.FormattingEnabled = true;
            this.cb_groupFanSpeed.Items.AddRange(new object[] {
            resources.GetString("cb_groupFanSpeed.Items"),
            resources.GetString("cb_groupFanSpeed.Items1"),
            resources.GetString("cb_groupFanSpeed.Items2"),
            resources.GetString("cb_groupFanSpeed.Items3")});
            this.cb_groupFanSpeed.Name = "cb_groupFanSpeed";
            this.tt_me.SetToolTip(this.cb_groupFanSpeed, resources.GetString("cb_groupFanSpeed.ToolTip"));
            this.cb_groupFanSpeed.Validated += new System.EventHandler(this.cb_groupFanSpeed_Validated);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_me.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // cb_g50Setpoint
            // 
            resources.ApplyResources(this.cb_g50Setpoint, "cb_g50Setpoint");
            this.cb_g50Setpoint.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_g50Setpoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_g50Setpoint.FormattingEnabled = true;
            this.cb_g50Setpoint.Items.AddRange(new object[] {
            resources.GetString("cb_g50Setpoint.Items"),
            resources.GetString("cb_g50Setpoint.Items1")});
            this.cb_g50Setpoint.Name = "cb_g50Setpoint";
            this.tt_me.SetToolTip(this.cb_g50Setpoint, resources.GetString("cb_g50Setpoint.ToolTip"));
            this.cb_g50Setpoint.Validated += new System.EventHandler(this.cb_g50Setpoint_Validated);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label9.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Name = "label9";
            this.tt_me.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // p_urc
            // 
            resources.ApplyResources(this.p_urc, "p_urc");
            this.p_urc.Controls.Add(this.cb_g50URC);
            this.p_urc.Controls.Add(this.label17);
            this.p_urc.Name = "p_urc";
            this.tt_me.SetToolTip(this.p_urc, resources.GetString("p_urc.ToolTip"));
            // 
            // cb_g50URC
            // 
            resources.ApplyResources(this.cb_g50URC, "cb_g50URC");
            this.cb_g50URC.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_g50URC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_g50URC.FormattingEnabled = true;
            this.cb_g50URC.Items.AddRange(new object[] {
            resources.GetString("cb_g50URC.Items"),
            resources.GetString("cb_g50URC.Items1")});
            this.cb_g50URC.Name = "cb_g50URC";
            this.tt_me.SetToolTip(this.cb_g50URC, resources.GetString("cb_g50URC.ToolTip"));
            this.cb_g50URC.Validated += new System.EventHandler(this.cb_g50URC_Validated);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label17.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Name = "label17";
            this.tt_me.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            // 
            // p_groupNotAllowed
            // 
            resources.ApplyResources(this.p_groupNotAllowed, "p_groupNotAllowed");
            this.p_groupNotAllowed.BorderColor = System.Drawing.Color.Transparent;
            this.p_groupNotAllowed.Controls.Add(this.metroLabel2);
            this.p_groupNotAllowed.Name = "p_groupNotAllowed";
            this.tt_me.SetToolTip(this.p_groupNotAllowed, resources.GetString("p_groupNotAllowed.ToolTip"));
            // 
            // metroLabel2
            // 
            resources.ApplyResources(this.metroLabel2, "metroLabel2");
            this.metroLabel2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel2.ForeColor = System.Drawing.Color.Black;
            this.metroLabel2.Name = "metroLabel2";
            this.tt_me.SetToolTip(this.metroLabel2, resources.GetString("metroLabel2.ToolTip"));
            this.metroLabel2.WrapToLine = true;
            // 
            // tb_groupDescription
            // 
            resources.ApplyResources(this.tb_groupDescription, "tb_groupDescription");
            // 
            // 
            // 
            this.tb_groupDescription.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_groupDescription.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_groupDescription.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_groupDescription.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_groupDescription.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_groupDescription.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_groupDescription.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_groupDescription.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_groupDescription.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_groupDescription.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_groupDescription.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_groupDescription.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_groupDescription.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_groupDescription.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_groupDescription.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_groupDescription.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_groupDescription.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_groupDescription.CustomButton.Name = "";
            this.tb_groupDescription.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_groupDescription.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_groupDescription.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_groupDescription.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_groupDescription.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_groupDescription.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_groupDescription.CustomButton.UseSelectable = true;
            this.tb_groupDescription.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_groupDescription.ForeColor = System.Drawing.Color.DimGray;
            this.tb_groupDescription.Lines = new string[0];
            this.tb_groupDescription.MaxLength = 32767;
            this.tb_groupDescription.Name = "tb_groupDescription";
            this.tb_groupDescription.PasswordChar = '\0';
            this.tb_groupDescription.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_groupDescription.SelectedText = "";
            this.tb_groupDescription.SelectionLength = 0;
            this.tb_groupDescription.SelectionStart = 0;
            this.tb_groupDescription.ShortcutsEnabled = true;
            this.tb_groupDescription.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_me.SetToolTip(this.tb_groupDescription, resources.GetString("tb_groupDescription.ToolTip"));
            this.tb_groupDescription.UseSelectable = true;
            this.tb_groupDescription.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_groupDescription.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_groupDescription.Validated += new System.EventHandler(this.tb_groupDescription_Validated);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label18.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Name = "label18";
            this.tt_me.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // cb_groupType
            // 
            resources.ApplyResources(this.cb_groupType, "cb_groupType");
            this.cb_groupType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_groupType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_groupType.FormattingEnabled = true;
            this.cb_groupType.Items.AddRange(new object[] {
            resources.GetString("cb_groupType.Items"),
            resources.GetString("cb_groupType.Items1"),
            resources.GetString("cb_groupType.Items2"),
            resources.GetString("cb_groupType.Items3"),
            resources.GetString("cb_groupType.Items4"),
            resources.GetString("cb_groupType.Items5"),
            resources.GetString("cb_groupType.Items6")});
            this.cb_groupType.Name = "cb_groupType";
            this.tt_me.SetToolTip(this.cb_groupType, resources.GetString("cb_groupType.ToolTip"));
            this.cb_groupType.SelectedIndexChanged += new System.EventHandler(this.cb_groupType_SelectedIndexChanged);
            this.cb_groupType.Validated += new System.EventHandler(this.cb_groupType_Validated);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label16.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Name = "label16";
            this.tt_me.SetToolTip(this.label16, resources.GetString("label16.ToolTip"));
            // 
            // p_controller
            // 
            resources.ApplyResources(this.p_controller, "p_controller");
            this.p_controller.BorderColor = System.Drawing.Color.Transparent;
            this.p_controller.Controls.Add(this.tb_gp50Description);
            this.p_controller.Controls.Add(this.label19);
            this.p_controller.Controls.Add(this.cb_g50Type);
            this.p_controller.Controls.Add(this.label13);
            this.p_controller.Controls.Add(this.tb_ip);
            this.p_controller.Controls.Add(this.label7);
            this.p_controller.Controls.Add(this.cb_g50Compatibility);
            this.p_controller.Controls.Add(this.b_scanGroups);
            this.p_controller.Controls.Add(this.label4);
            this.p_controller.Controls.Add(this.cb_g50Model);
            this.p_controller.Controls.Add(this.label10);
            this.p_controller.Controls.Add(this.label11);
            this.p_controller.Name = "p_controller";
            this.tt_me.SetToolTip(this.p_controller, resources.GetString("p_controller.ToolTip"));
            // 
            // tb_gp50Description
            // 
            resources.ApplyResources(this.tb_gp50Description, "tb_gp50Description");
            // 
            // 
            // 
            this.tb_gp50Description.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription1");
            this.tb_gp50Description.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName1");
            this.tb_gp50Description.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor1")));
            this.tb_gp50Description.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize1")));
            this.tb_gp50Description.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode1")));
            this.tb_gp50Description.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage1")));
            this.tb_gp50Description.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout1")));
            this.tb_gp50Description.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock1")));
            this.tb_gp50Description.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle1")));
            this.tb_gp50Description.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            this.tb_gp50Description.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.tb_gp50Description.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign1")));
            this.tb_gp50Description.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex1")));
            this.tb_gp50Description.CustomButton.ImageKey = resources.GetString("resource.ImageKey1");
            this.tb_gp50Description.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_gp50Description.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location1")));
            this.tb_gp50Description.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize1")));
            this.tb_gp50Description.CustomButton.Name = "";
            this.tb_gp50Description.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft1")));
            this.tb_gp50Description.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
            this.tb_gp50Description.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_gp50Description.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_gp50Description.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign1")));
            this.tb_gp50Description.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation1")));
            this.tb_gp50Description.CustomButton.UseSelectable = true;
            this.tb_gp50Description.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
            this.tb_gp50Description.ForeColor = System.Drawing.Color.DimGray;
            this.tb_gp50Description.Lines = new string[0];
            this.tb_gp50Description.MaxLength = 32767;
            this.tb_gp50Description.Name = "tb_gp50Description";
            this.tb_gp50Description.PasswordChar = '\0';
            this.tb_gp50Description.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_gp50Description.SelectedText = "";
            this.tb_gp50Description.SelectionLength = 0;
            this.tb_gp50Description.SelectionStart = 0;
            this.tb_gp50Description.ShortcutsEnabled = true;
            this.tb_gp50Description.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_me.SetToolTip(this.tb_gp50Description, resources.GetString("tb_gp50Description.ToolTip"));
            this.tb_gp50Description.UseSelectable = true;
            this.tb_gp50Description.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_gp50Description.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_gp50Description.Validated += new System.EventHandler(this.NoUpdate_Validated);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label19.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Name = "label19";
            this.tt_me.SetToolTip(this.label19, resources.GetString("label19.ToolTip"));
            // 
            // cb_g50Type
            // 
            resources.ApplyResources(this.cb_g50Type, "cb_g50Type");
            this.cb_g50Type.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_g50Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_g50Type.FormattingEnabled = true;
            this.cb_g50Type.Items.AddRange(new object[] {
            resources.GetString("cb_g50Type.Items"),
            resources.GetString("cb_g50Type.Items1"),
            resources.GetString("cb_g50Type.Items2"),
            resources.GetString("cb_g50Type.Items3")});
            this.cb_g50Type.Name = "cb_g50Type";
            this.tt_me.SetToolTip(this.cb_g50Type, resources.GetString("cb_g50Type.ToolTip"));
            this.cb_g50Type.Validated += new System.EventHandler(this.NoUpdate_Validated);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label13.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            this.tt_me.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // tb_ip
            // 
            resources.ApplyResources(this.tb_ip, "tb_ip");
            // 
            // 
            // 
            this.tb_ip.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription2");
            this.tb_ip.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName2");
            this.tb_ip.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor2")));
            this.tb_ip.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize2")));
            this.tb_ip.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode2")));
            this.tb_ip.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage2")));
            this.tb_ip.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout2")));
            this.tb_ip.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock2")));
            this.tb_ip.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle2")));
            this.tb_ip.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font2")));
            this.tb_ip.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.tb_ip.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign2")));
            this.tb_ip.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex2")));
            this.tb_ip.CustomButton.ImageKey = resources.GetString("resource.ImageKey2");
            this.tb_ip.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode2")));
            this.tb_ip.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
            this.tb_ip.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize2")));
            this.tb_ip.CustomButton.Name = "";
            this.tb_ip.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft2")));
            this.tb_ip.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size2")));
            this.tb_ip.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_ip.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex2")));
            this.tb_ip.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign2")));
            this.tb_ip.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation2")));
            this.tb_ip.CustomButton.UseSelectable = true;
            this.tb_ip.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible2")));
            this.tb_ip.ForeColor = System.Drawing.Color.DimGray;
            this.tb_ip.Lines = new string[0];
            this.tb_ip.MaxLength = 32767;
            this.tb_ip.Name = "tb_ip";
            this.tb_ip.PasswordChar = '\0';
            this.tb_ip.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_ip.SelectedText = "";
            this.tb_ip.SelectionLength = 0;
            this.tb_ip.SelectionStart = 0;
            this.tb_ip.ShortcutsEnabled = true;
            this.tb_ip.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_me.SetToolTip(this.tb_ip, resources.GetString("tb_ip.ToolTip"));
            this.tb_ip.UseSelectable = true;
            this.tb_ip.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_ip.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_ip.Validating += new System.ComponentModel.CancelEventHandler(this.tb_tcpIP_Validating);
            this.tb_ip.Validated += new System.EventHandler(this.NoUpdate_Validated);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.tt_me.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // cb_g50Compatibility
            // 
            resources.ApplyResources(this.cb_g50Compatibility, "cb_g50Compatibility");
            this.cb_g50Compatibility.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_g50Compatibility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_g50Compatibility.FormattingEnabled = true;
            this.cb_g50Compatibility.Items.AddRange(new object[] {
            resources.GetString("cb_g50Compatibility.Items"),
            resources.GetString("cb_g50Compatibility.Items1")});
            this.cb_g50Compatibility.Name = "cb_g50Compatibility";
            this.tt_me.SetToolTip(this.cb_g50Compatibility, resources.GetString("cb_g50Compatibility.ToolTip"));
            this.cb_g50Compatibility.Validated += new System.EventHandler(this.ControllerParam_Validated);
            // 
            // b_scanGroups
            // 
            resources.ApplyResources(this.b_scanGroups, "b_scanGroups");
            this.b_scanGroups.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_scanGroups.ForeColor = System.Drawing.Color.DimGray;
            this.b_scanGroups.Name = "b_scanGroups";
            this.tt_me.SetToolTip(this.b_scanGroups, resources.GetString("b_scanGroups.ToolTip"));
            this.b_scanGroups.UseSelectable = true;
            this.b_scanGroups.UseVisualStyleBackColor = false;
            this.b_scanGroups.Click += new System.EventHandler(this.b_scanGroups_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.tt_me.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // cb_g50Model
            // 
            resources.ApplyResources(this.cb_g50Model, "cb_g50Model");
            this.cb_g50Model.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_g50Model.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_g50Model.FormattingEnabled = true;
            this.cb_g50Model.Items.AddRange(new object[] {
            resources.GetString("cb_g50Model.Items"),
            resources.GetString("cb_g50Model.Items1"),
            resources.GetString("cb_g50Model.Items2")});
            this.cb_g50Model.Name = "cb_g50Model";
            this.tt_me.SetToolTip(this.cb_g50Model, resources.GetString("cb_g50Model.ToolTip"));
            this.cb_g50Model.SelectedIndexChanged += new System.EventHandler(this.cb_g50Model_SelectedIndexChanged);
            this.cb_g50Model.Validated += new System.EventHandler(this.ControllerParam_Validated);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_me.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label11.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            this.tt_me.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // tv_g50
            // 
            resources.ApplyResources(this.tv_g50, "tv_g50");
            this.tv_g50.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tv_g50.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.tv_g50.ItemHeight = 22;
            this.tv_g50.Name = "tv_g50";
            this.tv_g50.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tv_g50.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tv_g50.Nodes1")))});
            this.tv_g50.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("tv_g50.SelectedNodes")));
            this.tt_me.SetToolTip(this.tv_g50, resources.GetString("tv_g50.ToolTip"));
            this.tv_g50.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_g50_AfterCheck);
            this.tv_g50.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_g50_BeforeExpand);
            this.tv_g50.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tv_g50_DrawNode);
            this.tv_g50.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_g50_BeforeSelect);
            this.tv_g50.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_g50_AfterSelect);
            this.tv_g50.Validating += new System.ComponentModel.CancelEventHandler(this.tv_g50_Validating);
            // 
            // frmExternalMe
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.nb_conTout);
            this.Controls.Add(this.nb_ansTout);
            this.Controls.Add(this.nb_pollPeriod);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.p_group);
            this.Controls.Add(this.p_controller);
            this.Controls.Add(this.tv_g50);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmExternalMe";
            this.tt_me.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmExternalME_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nb_conTout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ansTout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_pollPeriod)).EndInit();
            this.p_group.ResumeLayout(false);
            this.p_group.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.p_unitOptions.ResumeLayout(false);
            this.p_unitOptions.PerformLayout();
            this.p_urc.ResumeLayout(false);
            this.p_urc.PerformLayout();
            this.p_groupNotAllowed.ResumeLayout(false);
            this.p_controller.ResumeLayout(false);
            this.p_controller.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
