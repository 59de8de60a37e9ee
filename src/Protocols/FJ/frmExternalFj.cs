/*
 * Shows a working list of FjAirUnit objects in a tri-state tree and lets the user add, discover,
 * edit, enable and delete them, telling the host about each change through events. Each unit sits
 * under one root node per refrigerant system, labelled "Ref. System " plus its refrigID, and each
 * child node's Tag holds the unit's idx. That idx is also the unit's position in _airUnits, and
 * add, merge and delete all keep the two equal. The host must call InitializeUnitsArray before
 * anything draws or reads the list, and InitializeComms and InitializeLicense before discovery.
 * The events are invoked without a null check, so each one needs a subscriber before it can be
 * raised.
 */
using ClosedXML.Excel;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using JalvirixComm;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


#pragma warning disable

namespace QuameTix.Protocols.FJ
{
    public class frmExternalFj : Form
    {
        /// <summary>
        /// Prefix of each root node's text, followed by the system ID, e.g. "Ref. System 2"; the
        /// lookups below build and compare that same text.
        /// </summary>
        private const string REF_NODE_NAME = "Ref. System ";
        /// <summary>
        /// Working list; a unit's idx equals its position here, and tree node Tags are used
        /// directly as indexes into it.
        /// </summary>
        private List<FjAirUnit> _airUnits;
        /// <summary>
        /// Passed to the create and discovery dialogs and used as the source of default extra
        /// parameters.
        /// </summary>
        private DefaultAirUnit defAirUnit;
        /// <summary>
        /// While true, description edits are not written back to the list.
        /// </summary>
        private bool statusCreating;
        /// <summary>
        /// While true, selecting a node does not refill the detail panel.
        /// </summary>
        private bool isRemoving;
        private Color jalvirixGreen = JalvirixOem.CorporativeColor;
        private IContainer components = (IContainer)null;
        protected internal Panel panel1;
        private MetroLabel label1;
        protected internal Panel panel2;
        private MetroLabel label2;
        private MetroLabel label5;
        private MetroButton b_addUnit;
        private MetroButton b_discoverUnits;
        public TriStateTreeView tv_airUnits;
        private CustomPanel p_airUnit;
        private MetroLabel label3;
        private MetroLabel label17;
        private MetroLabel l_devID;
        private MetroLabel label12;
        private MetroLabel label10;
        private MetroTextBox tb_unitDescription;
        private MetroLabel label9;
        private MetroLabel label11;
        private MetroTextBox tb_refID;
        private MetroTextBox tb_unitID;
        private MetroButton b_applyDelete;
        private MetroLabel l_deleteUnit;
        private MetroRadioButton rb_typeOutdoor;
        private MetroRadioButton rb_typeIndoor;
        private MetroLabel label4;
        private MetroLabel label6;
        private MetroLabel label8;
        public ComboBoxEx cb_tempMode;
        private CustomPanel p_airUnitEmpty;
        private MetroLabel label7;
        protected internal MetroToolTip tt_external;
        private MetroButton b_unitAdvanced;
        /// <summary>
        /// Limits handed on to the discovery dialog; they are set by InitializeLicense.
        /// </summary>
        public NumericBoxEx nb_sourceNumber;
        private int maxIU;
        private int maxOU;
        /// <summary>
        /// Connection used for discovery; while it is null the discover button only logs the
        /// problem and shows a message.
        /// </summary>
        private V6CommObject _mComm;
        /// <summary>
        /// Set to true around bulk tree redraws so that check changes made by code are not treated
        /// as user toggles in CheckNode.
        /// </summary>
        public bool autoCheckNode = false;
        private int updateNodeCounter;

        /// <summary>
        /// Raised with the edited control as sender when the source number or temperature mode is
        /// validated.
        /// </summary>
        public event EventHandler UpdateInfo;

        public event EventHandler AddUnit;

        public event EventHandler RemoveUnit;

        public event EventHandler<MyEventArgs> EnableUnit;

        public event EventHandler<MyEventArgs> StopUpdate;

        public event EventHandler<MyEventArgs> ModifyUnit;

        public event EventHandler InitializeUnits;

        public frmExternalFj()
        {
            this.InitializeComponent();
        }

        private void SetCustomTooltips()
        {
            this.tt_external.SetToolTip((Control)this.nb_sourceNumber, Resources.tooltip_cb_sourceNumber);
            this.tt_external.SetToolTip((Control)this.cb_tempMode, Resources.tooltip_cb_tempMode);
            this.tt_external.SetToolTip((Control)this.b_addUnit, Resources.tooltip_b_addUnit);
            this.tt_external.SetToolTip((Control)this.b_discoverUnits, Resources.tooltip_b_discoverUnits);
            this.tt_external.SetToolTip((Control)this.tb_unitDescription, Resources.tooltip_tb_unitDescription);
            this.tt_external.SetToolTip((Control)this.rb_typeIndoor, Resources.tooltip_rb_typeIndoor);
            this.tt_external.SetToolTip((Control)this.rb_typeOutdoor, Resources.tooltip_rb_typeIndoor);
            this.tt_external.SetToolTip((Control)this.tb_refID, Resources.tooltip_tb_refID);
            this.tt_external.SetToolTip((Control)this.tb_unitID, Resources.tooltip_tb_unitID);
            this.tt_external.SetToolTip((Control)this.b_applyDelete, Resources.tooltip_b_applyDelete);
        }

        /// <summary>
        /// Builds a new list from units made with the FjAirUnit(unit) constructor, so adds and
        /// removes here never change the caller's list object.
        /// </summary>
        internal void InitializeUnitsArray(List<FjAirUnit> _units, DefaultAirUnit _defAirUnit)
        {
            this._airUnits = new List<FjAirUnit>();
            foreach (FjAirUnit unit in _units)
                this._airUnits.Add(new FjAirUnit(unit));
            this.defAirUnit = _defAirUnit;
        }

        internal void InitializeComms(V6CommObject mComm)
        {
            this._mComm = mComm;
        }

        internal void InitializeLicense(int _maxIU, int _maxOU)
        {
            this.maxIU = _maxIU;
            this.maxOU = _maxOU;
        }

        /// <summary>
        /// The tree is owner-drawn (OwnerDrawAll), and this tells it to paint every node the
        /// standard way.
        /// </summary>
        private void tv_airUnits_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Keeps the selected node painted in highlight colours when the tree validates, so the
        /// selection still shows after focus moves to the detail panel.
        /// </summary>
        private void tv_airUnits_Validating(object sender, CancelEventArgs e)
        {
            if (this.tv_airUnits == null || this.tv_airUnits.SelectedNode == null)
                return;
            this.tv_airUnits.SelectedNode.BackColor = SystemColors.Highlight;
            this.tv_airUnits.SelectedNode.ForeColor = Color.White;
        }

        /// <summary>
        /// A child node is a unit and fills the detail panel; a root node is a refrigerant system
        /// and hides the panel.
        /// </summary>
        private void tv_airUnits_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.tv_airUnits.SelectedNode == null)
                return;
            TreeNode selectedNode = this.tv_airUnits.SelectedNode;
            if (selectedNode.Parent != null)
                this.LoadUnitInformation(selectedNode);
            else
                this.p_airUnit.Visible = false;
        }

        /// <summary>
        /// Any exception from CheckNode is logged and swallowed, e.g. the NullReferenceException
        /// raised when GetUnitFromTreeNode returns null.
        /// </summary>
        private void tv_airUnits_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                this.CheckNode(e.Node);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }
        }

        /// <summary>
        /// Pauses updates first, then lets the tri-state helper process the click. For a unit node
        /// checked by the user, both branches copy the new check state into the unit's enabled flag
        /// and raise EnableUnit. A root node only resets the counter, and during automatic redraws
        /// nothing beyond StopUpdate happens.
        /// </summary>
        private void CheckNode(TreeNode selectedNode)
        {
            EventHandler<MyEventArgs> enableUnit = this.EnableUnit;
            this.StopUpdate((object)null, new MyEventArgs());
            int num = CommonUtils.TriStateTreeViewNodeClicked(this.tv_airUnits, selectedNode) ? 1 : 0;
            bool spaceBarPressed = this.tv_airUnits.SpaceBarPressed;
            if (num != 0 && selectedNode.Parent != null && !this.autoCheckNode)
            {
                FjAirUnit rowUnit = this.GetUnitFromTreeNode(selectedNode);
                // GetUnitFromTreeNode returns the object held in _airUnits, and FjAirUnit is a
                // reference type (it is cast from null), so this changes the list entry itself.
                rowUnit.enabled = this.tv_airUnits.GetChecked(selectedNode) == TriStateTreeView.CheckState.Checked;
                enableUnit((object)rowUnit, new MyEventArgs(rowUnit.idx, true));
            }
            else
            {
                if (selectedNode.Parent != null && !this.autoCheckNode)
                {
                    ++this.updateNodeCounter;
                    FjAirUnit rowUnit = this.GetUnitFromTreeNode(selectedNode);
                    rowUnit.enabled = this.tv_airUnits.GetChecked(selectedNode) == TriStateTreeView.CheckState.Checked;
                    enableUnit((object)rowUnit, new MyEventArgs(rowUnit.idx, true));
                    return;
                }
                if (selectedNode.Parent != null || this.autoCheckNode)
                    return;
                this.updateNodeCounter = 0;
            }
        }

        /// <summary>
        /// Accepts 0 to 99; setting e.Cancel keeps focus in the box. If parsing fails, result is 0,
        /// so "abc" shows only the number message and "150" shows only the range message.
        /// </summary>
        private void tb_refID_Validating(object sender, CancelEventArgs e)
        {
            int result;
            if (!int.TryParse(((MetroTextBox)sender).Text, out result))
            {
                int num = (int)MetroMessageBox.Show((IWin32Window)this.TopLevelControl, Resources.message_validNumber, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
            if (result < 0 || result > 99)
            {
                int num = (int)MetroMessageBox.Show((IWin32Window)this.TopLevelControl, Resources.message_fjRefValidRange, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Indoor units accept 0 to 63 and outdoor units 0 to 3, e.g. "5" with outdoor checked
        /// fails. If neither radio button is checked, only the parse check applies.
        /// </summary>
        private void tb_unitID_Validating(object sender, CancelEventArgs e)
        {
            int result;
            if (!int.TryParse(((MetroTextBox)sender).Text, out result))
            {
                int num1 = (int)MetroMessageBox.Show((IWin32Window)this.TopLevelControl, Resources.message_validNumber, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
            if (this.rb_typeIndoor.Checked && (result < 0 || result > 63))
            {
                int num2 = (int)MetroMessageBox.Show((IWin32Window)this.TopLevelControl, Resources.message_fjunitValidRangeIU, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
            // Returns when the unit is not outdoor or the value is within 0 to 3.
            if (!this.rb_typeOutdoor.Checked || result >= 0 && result <= 3)
                return;
            int num3 = (int)MetroMessageBox.Show((IWin32Window)this.TopLevelControl, Resources.message_fjunitValidRangeOU, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            e.Cancel = true;
        }

        /// <summary>
        /// Only a changed description starts a save, but SaveThisDevice then copies every field of
        /// the panel, so a new refrigerant ID entered earlier is applied at the same time.
        /// </summary>
        private void tb_unitDescription_Validated(object sender, EventArgs e)
        {
            if (this.statusCreating || this.tv_airUnits.SelectedNode == null || this.tv_airUnits.SelectedNode.Parent == null)
                return;
            // The node Tag is the unit's idx, used as the list index under the idx-equals-position
            // rule.
            int unitIndex = (int)this.tv_airUnits.SelectedNode.Tag;
            if (this.tb_unitDescription.Text == this._airUnits[unitIndex].description)
                return;
            int oldRefrigID = this._airUnits[unitIndex].refrigID;
            this.SaveThisDevice(unitIndex);
            this.ModifyUnit((object)this._airUnits[unitIndex], new MyEventArgs(unitIndex, true));
            // If the unit stayed in its refrigerant system, only its node label is refreshed.
            // Otherwise the whole tree is rebuilt so the node moves under the correct root, and
            // the moved unit is selected again.
            if (this._airUnits[unitIndex].refrigID == oldRefrigID)
            {
                this.UpdateUnitTreeView(unitIndex, oldRefrigID);
                return;
            }
            // Suppresses CheckNode while the rebuild sets check states, so no EnableUnit events
            // are raised for unchanged units.
            this.autoCheckNode = true;
            this.DrawUnitsTreeView();
            this.autoCheckNode = false;
            this.tv_airUnits.ExpandAll();
            int refNodeIndex = this.GetRefNodeIndex(this._airUnits[unitIndex].refrigID);
            this.tv_airUnits.SelectedNode = this.tv_airUnits.Nodes[refNodeIndex].Nodes[this.GetUnitTreeNodeIdx(refNodeIndex, this._airUnits[unitIndex])];
        }

        private void frmExternalFJ_Load(object sender, EventArgs e)
        {
            new TabOrderManager((Control)this).SetTabOrder();
            this.SetCustomTooltips();
            JalvirixAnalytics.TrackScreen(this.Name);
            // Places both detail panels at the same spot, so showing one and hiding the other
            // swaps them.
            this.p_airUnit.Location = this.p_airUnitEmpty.Location;
        }

        /// <summary>
        /// The create dialog reports unitIndex -1 when no unit was made. Otherwise the new unit
        /// gets idx = Count before it is appended, keeping idx equal to its position.
        /// </summary>
        private void b_addUnit_Click(object sender, EventArgs e)
        {
            using (frmCreateFjUnit frmCreateFjUnit = new frmCreateFjUnit(this._airUnits, this.defAirUnit))
            {
                int num = (int)frmCreateFjUnit.ShowDialog();
                if (frmCreateFjUnit.unitIndex == -1)
                    return;
                FjAirUnit newUnit = frmCreateFjUnit.newUnit;
                newUnit.idx = this._airUnits.Count;
                this._airUnits.Add(newUnit);
                this.DrawUnitInTreeView(newUnit);
                this.AddUnit((object)newUnit, new EventArgs());
                Convert.ToInt32(this.l_devID.Text);
            }
        }

        /// <summary>
        /// Does nothing unless the user answers Yes and a unit node, not a root node, is selected.
        /// </summary>
        private void b_applyDelete_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MetroMessageBox.Show((IWin32Window)this, Resources.message_deleteFJAirUnit, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.No || dialogResult == DialogResult.Cancel)
                return;
            if (this.tv_airUnits.SelectedNode == null || this.tv_airUnits.SelectedNode.Parent == null)
                return;
            int unitIndex = (int)this.tv_airUnits.SelectedNode.Tag;
            this.DeleteUnit(unitIndex);
        }

        /// <summary>
        /// Replaces the unit's extra parameters with the defaults loaded from defAirUnit.
        /// </summary>
        private void SetAirUnitDefaultParams(FjAirUnit newAirUnit)
        {
            newAirUnit.extraParameters = this.defAirUnit.LoadDefaultParams();
        }

        /// <summary>
        /// The tree is updated first because it finds the node by the unit's current refrigID and
        /// idx, which RemoveDeviceFromList then shifts. The host receives the old index.
        /// </summary>
        private void DeleteUnit(int unitIndex)
        {
            this.DeleteUnitInTreeView(this._airUnits[unitIndex]);
            this.RemoveDeviceFromList(this._airUnits[unitIndex]);
            this.RemoveUnit((object)unitIndex, new EventArgs());
        }

        /// <summary>
        /// Removes the unit at its idx, then moves every later idx down by one. For example, with
        /// units 0,1,2,3 and unit 1 deleted, the list [0,2,3] is renumbered to [0,1,2].
        /// </summary>
        private void RemoveDeviceFromList(FjAirUnit unit)
        {
            this._airUnits.RemoveAt(unit.idx);
            for (int index = 0; index < this._airUnits.Count; ++index)
            {
                if (this._airUnits[index].idx > unit.idx)
                {
                    FjAirUnit airUnit = this._airUnits[index];
                    --airUnit.idx;
                    this._airUnits[index] = airUnit;
                }
            }
        }

        /// <summary>
        /// Also writes the list index into l_devID, which the Advanced button reads back.
        /// </summary>
        private void LoadUnitInformation(TreeNode selectedNode)
        {
            if (this.isRemoving)
                return;
            this.p_airUnit.Visible = true;
            this.p_airUnitEmpty.Visible = false;
            int index = (int)selectedNode.Tag;
            this.tb_unitDescription.Text = this._airUnits[index].description;
            if (this._airUnits[index].isIndoor)
                this.rb_typeIndoor.Checked = true;
            else
                this.rb_typeOutdoor.Checked = true;
            this.tb_refID.Text = this._airUnits[index].refrigID.ToString();
            this.tb_unitID.Text = this._airUnits[index].unitID.ToString();
            this.l_devID.Text = index.ToString();
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException if either ID box holds non-numeric text.
        /// </summary>
        private void SaveThisDevice(int index)
        {
            FjAirUnit airUnit = this._airUnits[index];
            airUnit.description = this.tb_unitDescription.Text;
            airUnit.refrigID = Convert.ToInt32(this.tb_refID.Text);
            airUnit.unitID = Convert.ToInt32(this.tb_unitID.Text);
            if (this.rb_typeIndoor.Checked)
                airUnit.isIndoor = true;
            else
                airUnit.isIndoor = false;
            this._airUnits[index] = airUnit;
        }

        /// <summary>
        /// Clears the tree and re-adds the units in list order, so root nodes appear in the order
        /// in which each refrigID first occurs. For example, refrigIDs 2,0,2 give "Ref. System 2"
        /// with two children, then "Ref. System 0".
        /// </summary>
        internal void DrawUnitsTreeView(int index = -1)
        {
            this.tv_airUnits.Nodes.Clear();
            for (int index1 = 0; index1 < this._airUnits.Count; ++index1)
                this.DrawUnitInTreeView(this._airUnits[index1]);
        }

        /// <summary>
        /// Reuses the root node whose text matches the unit's system, or appends a new one, then
        /// adds the unit node under it.
        /// </summary>
        internal void DrawUnitInTreeView(FjAirUnit newUnit)
        {
            bool flag = false;
            TreeNode tnRefrigerant = new TreeNode();
            foreach (TreeNode node in this.tv_airUnits.Nodes)
            {
                if (node.Text == "Ref. System " + newUnit.refrigID.ToString())
                {
                    tnRefrigerant = node;
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                tnRefrigerant = new TreeNode();
                tnRefrigerant.Text = "Ref. System " + newUnit.refrigID.ToString();
                this.tv_airUnits.Nodes.Add(tnRefrigerant);
            }
            TreeNode unitTreeNode = this.GetUnitTreeNode(newUnit);
            tnRefrigerant.Nodes.Add(unitTreeNode);
            // Checked was copied from enabled in GetUnitTreeNode; here it is turned into the
            // tri-state view's own check state.
            if (unitTreeNode.Checked)
                this.tv_airUnits.SetChecked(unitTreeNode, TriStateTreeView.CheckState.Checked);
            else
                this.tv_airUnits.SetChecked(unitTreeNode, TriStateTreeView.CheckState.Unchecked);
        }

        /// <summary>
        /// Removes the unit's node and, if nothing is selected, selects its root node. An emptied
        /// root node is then dropped. Finally every Tag above the removed one is decremented,
        /// matching the renumbering in RemoveDeviceFromList.
        /// </summary>
        private void DeleteUnitInTreeView(FjAirUnit unit)
        {
            int refrigerantNodeIdx = this.GetRefrigerantNodeIdx(unit);
            int treeNodeIdx = this.GetUnitTreeNodeIdx(refrigerantNodeIdx, unit);
            int tag = (int)this.tv_airUnits.Nodes[refrigerantNodeIdx].Nodes[treeNodeIdx].Tag;
            this.tv_airUnits.Nodes[refrigerantNodeIdx].Nodes.RemoveAt(treeNodeIdx);
            this.tv_airUnits.SelectedNode = this.tv_airUnits.SelectedNode ?? this.tv_airUnits.Nodes[refrigerantNodeIdx];
            if (this.tv_airUnits.Nodes[refrigerantNodeIdx].Nodes.Count == 0)
                this.tv_airUnits.Nodes.RemoveAt(refrigerantNodeIdx);
            foreach (TreeNode node1 in this.tv_airUnits.Nodes)
            {
                foreach (TreeNode node2 in node1.Nodes)
                {
                    if ((int)node2.Tag > tag)
                        node2.Tag = (object)((int)node2.Tag - 1);
                }
            }
        }

        /// <summary>
        /// Returns the root node position for the unit's refrigerant system, or -1 if no root node
        /// has that text.
        /// </summary>
        private int GetRefrigerantNodeIdx(FjAirUnit unit)
        {
            foreach (TreeNode node in this.tv_airUnits.Nodes)
            {
                if (node.Text == "Ref. System " + unit.refrigID.ToString())
                    return node.Index;
            }
            return -1;
        }

        /// <summary>
        /// Label is "IU_" or "OU_" plus the description, with " *" for manual units; e.g. a manual
        /// indoor unit "Hall" becomes "IU_Hall *".
        /// </summary>
        internal TreeNode GetUnitTreeNode(FjAirUnit unit)
        {
            TreeNode unitTreeNode = new TreeNode();
            if (unit.isIndoor)
                unitTreeNode.Text = "IU_" + unit.description;
            else
                unitTreeNode.Text = "OU_" + unit.description;
            if (unit.isManual)
                unitTreeNode.Text += " *";
            unitTreeNode.Tag = (object)unit.idx;
            unitTreeNode.Checked = unit.enabled;
            return unitTreeNode;
        }

        /// <summary>
        /// refrId is a root node position, not a refrigerant ID. Returns the position of the child
        /// whose Tag equals the unit's idx, or -1.
        /// </summary>
        internal int GetUnitTreeNodeIdx(int refrId, FjAirUnit unit)
        {
            foreach (TreeNode node in this.tv_airUnits.Nodes[refrId].Nodes)
            {
                if ((int)node.Tag == unit.idx)
                    return node.Index;
            }
            return -1;
        }

        /// <summary>
        /// Returns null on any exception, e.g. for a root node, whose Parent is null.
        /// </summary>
        private FjAirUnit GetUnitFromTreeNode(TreeNode node)
        {
            try
            {
                int idx = (int)node.Tag;
                string text = node.Parent.Text;
                return this._airUnits.Find((Predicate<FjAirUnit>)(x => x.idx == idx));
            }
            catch
            {
                return (FjAirUnit)null;
            }
        }

        /// <summary>
        /// Refreshes the label and check box of the node tagged selectedID under the root node for
        /// refSystem. The check box is only touched when its tri-state value differs from the
        /// unit's enabled flag.
        /// </summary>
        private void UpdateUnitTreeView(int selectedID, int refSystem)
        {
            int refNodeIndex = this.GetRefNodeIndex(refSystem);
            foreach (TreeNode node in this.tv_airUnits.Nodes[refNodeIndex].Nodes)
            {
                if (selectedID == (int)node.Tag)
                {
                    if (this._airUnits[selectedID].isIndoor)
                        node.Text = "IU_" + this._airUnits[selectedID].description;
                    else
                        node.Text = "OU_" + this._airUnits[selectedID].description;
                    if (this._airUnits[selectedID].isManual)
                        node.Text += " *";
                    if ((this.tv_airUnits.GetChecked(node) == TriStateTreeView.CheckState.Checked) != this._airUnits[selectedID].enabled)
                        node.Checked = this._airUnits[selectedID].enabled;
                }
            }
        }

        /// <summary>
        /// Same text match as GetRefrigerantNodeIdx, but keyed by a refrigerant ID; returns -1 when
        /// no root node matches.
        /// </summary>
        private int GetRefNodeIndex(int refSystem)
        {
            foreach (TreeNode node in this.tv_airUnits.Nodes)
            {
                if (node.Text == "Ref. System " + refSystem.ToString())
                    return node.Index;
            }
            return -1;
        }

        private void b_discoverUnits_Click(object sender, EventArgs e)
        {
            if (this._mComm == null)
            {
                JalvirixLog.WriteError(Resources.error_mCommNull);
                int num = (int)MetroMessageBox.Show((IWin32Window)this, Resources.state_notConnected, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                using (frmDiscoverFj frmDiscoverFj = new frmDiscoverFj(this._mComm, this.defAirUnit, this.maxIU, this.maxOU))
                {
                    int num = (int)frmDiscoverFj.ShowDialog();
                    List<FjAirUnit> _airUnits = frmDiscoverFj._airUnits;
                    // A null list means the dialog produced no units, and nothing changes.
                    if (_airUnits == null)
                        return;
                    this.autoCheckNode = true;
                    // Mode 0 replaces the whole list with the discovered one. Mode 1 merges units
                    // by matching refrigID, unitID and isIndoor. Any other value leaves the list
                    // as it is.
                    int exportMode = frmDiscoverFj.exportMode;

                    switch (exportMode)
                    {
                        case 0:
                            this._airUnits = _airUnits;
                            this.InitializeUnits((object)this._airUnits, new EventArgs());
                            this.DrawUnitsTreeView();
                            break;

                        case 1:
                            foreach (FjAirUnit newUnit in _airUnits)
                            {
                                // A match replaces the existing unit and keeps its position as
                                // idx; otherwise the unit is appended with idx = Count. For
                                // example, an existing indoor unit (ref 1, unit 5) is replaced by
                                // a discovered indoor (1, 5), while an outdoor (1, 5) is appended.
                                int unitIndex = this._airUnits.FindIndex((Predicate<FjAirUnit>)(x => x.refrigID == newUnit.refrigID && x.unitID == newUnit.unitID && x.isIndoor == newUnit.isIndoor));
                                if (unitIndex == -1)
                                {
                                    newUnit.idx = this._airUnits.Count;
                                    this._airUnits.Add(newUnit);
                                }
                                else
                                {
                                    newUnit.idx = unitIndex;
                                    this._airUnits[unitIndex] = newUnit;
                                }
                            }
                            this.InitializeUnits((object)this._airUnits, new EventArgs());
                            this.DrawUnitsTreeView();
                            break;
                    }

                    this.autoCheckNode = false;
                    if (this._airUnits.Count <= 0)
                        return;
                    this.p_airUnitEmpty.Visible = false;
                    this.tv_airUnits.ExpandAll();
                    // Selecting the first unit fires AfterSelect, which fills the detail panel.
                    this.tv_airUnits.SelectedNode = this.tv_airUnits.Nodes[0].Nodes[0];
                }
            }
        }

        /// <summary>
        /// Wired to the Validated event of the source number box and the temperature mode combo
        /// box.
        /// </summary>
        private void control_Leave(object sender, EventArgs e)
        {
            this.UpdateInfo(sender, e);
        }

        /// <summary>
        /// Uses the index that LoadUnitInformation stored in l_devID and passes that unit object to
        /// the advanced dialog.
        /// </summary>
        private void b_unitAdvanced_Click(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(this.l_devID.Text);
            using (frmAdvancedUnit frmAdvancedUnit = new frmAdvancedUnit(this._airUnits[index]))
            {
                int num = (int)frmAdvancedUnit.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls from resources and wires the handlers above. The source
        /// number accepts 3 to 18 and starts at 18, and the tree is owner-drawn, which is why
        /// DrawNode is handled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmExternalFj));
            this.panel1 = new Panel();
            this.label1 = new MetroLabel();
            this.panel2 = new Panel();
            this.label2 = new MetroLabel();
            this.label5 = new MetroLabel();
            this.b_addUnit = new MetroButton();
            this.b_discoverUnits = new MetroButton();
            this.label3 = new MetroLabel();
            this.label4 = new MetroLabel();
            this.label6 = new MetroLabel();
            this.tt_external = new MetroToolTip();
            this.nb_sourceNumber = new NumericBoxEx();
            this.p_airUnitEmpty = new CustomPanel();
            this.label8 = new MetroLabel();
            this.cb_tempMode = new ComboBoxEx();
            this.p_airUnit = new CustomPanel();
            this.b_unitAdvanced = new MetroButton();
            this.label7 = new MetroLabel();
            this.rb_typeOutdoor = new MetroRadioButton();
            this.rb_typeIndoor = new MetroRadioButton();
            this.b_applyDelete = new MetroButton();
            this.l_deleteUnit = new MetroLabel();
            this.tb_unitID = new MetroTextBox();
            this.label17 = new MetroLabel();
            this.l_devID = new MetroLabel();
            this.label12 = new MetroLabel();
            this.label10 = new MetroLabel();
            this.tb_unitDescription = new MetroTextBox();
            this.label9 = new MetroLabel();
            this.label11 = new MetroLabel();
            this.tb_refID = new MetroTextBox();
            this.tv_airUnits = new TriStateTreeView();
            ((ISupportInitialize)this.nb_sourceNumber).BeginInit();
            this.p_airUnitEmpty.SuspendLayout();
            this.p_airUnit.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources((object)this.panel1, "panel1");
            this.panel1.BackColor = Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_external.SetToolTip((Control)this.panel1, resources.GetString("panel1.ToolTip"));
            resources.ApplyResources((object)this.label1, "label1");
            this.label1.FontSize = MetroLabelSize.Tall;
            this.label1.FontWeight = MetroLabelWeight.Light;
            this.label1.ForeColor = Color.DimGray;
            this.label1.Name = "label1";
            this.tt_external.SetToolTip((Control)this.label1, resources.GetString("label1.ToolTip"));
            resources.ApplyResources((object)this.panel2, "panel2");
            this.panel2.BackColor = Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_external.SetToolTip((Control)this.panel2, resources.GetString("panel2.ToolTip"));
            resources.ApplyResources((object)this.label2, "label2");
            this.label2.FontSize = MetroLabelSize.Tall;
            this.label2.FontWeight = MetroLabelWeight.Light;
            this.label2.ForeColor = Color.DimGray;
            this.label2.Name = "label2";
            this.tt_external.SetToolTip((Control)this.label2, resources.GetString("label2.ToolTip"));
            resources.ApplyResources((object)this.label5, "label5");
            this.label5.FontSize = MetroLabelSize.Medium;
            this.label5.FontWeight = MetroLabelWeight.Light;
            this.label5.ForeColor = Color.Black;
            this.label5.Name = "label5";
            this.tt_external.SetToolTip((Control)this.label5, resources.GetString("label5.ToolTip"));
            resources.ApplyResources((object)this.b_addUnit, "b_addUnit");
            this.b_addUnit.BackColor = Color.FromArgb(224, 236, 224);
            this.b_addUnit.ForeColor = Color.DimGray;
            this.b_addUnit.Name = "b_addUnit";
            this.tt_external.SetToolTip((Control)this.b_addUnit, resources.GetString("b_addUnit.ToolTip"));
            this.b_addUnit.UseSelectable = true;
            this.b_addUnit.UseVisualStyleBackColor = false;
            this.b_addUnit.Click += new EventHandler(this.b_addUnit_Click);
            resources.ApplyResources((object)this.b_discoverUnits, "b_discoverUnits");
            this.b_discoverUnits.BackColor = Color.FromArgb(224, 236, 224);
            this.b_discoverUnits.ForeColor = Color.DimGray;
            this.b_discoverUnits.Name = "b_discoverUnits";
            this.tt_external.SetToolTip((Control)this.b_discoverUnits, resources.GetString("b_discoverUnits.ToolTip"));
            this.b_discoverUnits.UseSelectable = true;
            this.b_discoverUnits.UseVisualStyleBackColor = false;
            this.b_discoverUnits.Click += new EventHandler(this.b_discoverUnits_Click);
            resources.ApplyResources((object)this.label3, "label3");
            this.label3.FontSize = MetroLabelSize.Medium;
            this.label3.FontWeight = MetroLabelWeight.Light;
            this.label3.ForeColor = Color.Black;
            this.label3.Name = "label3";
            this.tt_external.SetToolTip((Control)this.label3, resources.GetString("label3.ToolTip"));
            resources.ApplyResources((object)this.label4, "label4");
            this.label4.FontSize = MetroLabelSize.Medium;
            this.label4.FontWeight = MetroLabelWeight.Light;
            this.label4.ForeColor = Color.Black;
            this.label4.Name = "label4";
            this.tt_external.SetToolTip((Control)this.label4, resources.GetString("label4.ToolTip"));
            resources.ApplyResources((object)this.label6, "label6");
            this.label6.FontSize = MetroLabelSize.Medium;
            this.label6.FontWeight = MetroLabelWeight.Light;
            this.label6.ForeColor = Color.Black;
            this.label6.Name = "label6";
            this.tt_external.SetToolTip((Control)this.label6, resources.GetString("label6.ToolTip"));
            this.tt_external.StyleManager = (MetroStyleManager)null;
            resources.ApplyResources((object)this.nb_sourceNumber, "nb_sourceNumber");
            this.nb_sourceNumber.Maximum = new Decimal(new int[4]
            {
                18,
                0,
                0,
                0
            });
            this.nb_sourceNumber.Minimum = new Decimal(new int[4]
            {
                3,
                0,
                0,
                0
            });
            this.nb_sourceNumber.Name = "nb_sourceNumber";
            this.tt_external.SetToolTip((Control)this.nb_sourceNumber, resources.GetString("nb_sourceNumber.ToolTip"));
            this.nb_sourceNumber.Value = new Decimal(new int[4]
            {
                18,
                0,
                0,
                0
            });
            this.nb_sourceNumber.Validated += new EventHandler(this.control_Leave);
            resources.ApplyResources((object)this.p_airUnitEmpty, "p_airUnitEmpty");
            this.p_airUnitEmpty.BorderColor = Color.Transparent;
            this.p_airUnitEmpty.Controls.Add((Control)this.label8);
            this.p_airUnitEmpty.Name = "p_airUnitEmpty";
            this.tt_external.SetToolTip((Control)this.p_airUnitEmpty, resources.GetString("p_airUnitEmpty.ToolTip"));
            resources.ApplyResources((object)this.label8, "label8");
            this.label8.FontSize = MetroLabelSize.Medium;
            this.label8.FontWeight = MetroLabelWeight.Light;
            this.label8.ForeColor = Color.DarkGray;
            this.label8.Name = "label8";
            this.tt_external.SetToolTip((Control)this.label8, resources.GetString("label8.ToolTip"));
            resources.ApplyResources((object)this.cb_tempMode, "cb_tempMode");
            this.cb_tempMode.DrawMode = DrawMode.OwnerDrawFixed;
            this.cb_tempMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_tempMode.FormattingEnabled = true;
            this.cb_tempMode.Items.AddRange(new object[2]
            {
                resources.GetString("cb_tempMode.Items"),
                resources.GetString("cb_tempMode.Items1")
            });
            this.cb_tempMode.Name = "cb_tempMode";
            this.tt_external.SetToolTip((Control)this.cb_tempMode, resources.GetString("cb_tempMode.ToolTip"));
            this.cb_tempMode.Validated += new EventHandler(this.control_Leave);
            resources.ApplyResources((object)this.p_airUnit, "p_airUnit");
            this.p_airUnit.BorderColor = Color.Transparent;
            this.p_airUnit.Controls.Add((Control)this.b_unitAdvanced);
            this.p_airUnit.Controls.Add((Control)this.label7);
            this.p_airUnit.Controls.Add((Control)this.rb_typeOutdoor);
            this.p_airUnit.Controls.Add((Control)this.rb_typeIndoor);
            this.p_airUnit.Controls.Add((Control)this.b_applyDelete);
            this.p_airUnit.Controls.Add((Control)this.l_deleteUnit);
            this.p_airUnit.Controls.Add((Control)this.tb_unitID);
            this.p_airUnit.Controls.Add((Control)this.label17);
            this.p_airUnit.Controls.Add((Control)this.l_devID);
            this.p_airUnit.Controls.Add((Control)this.label12);
            this.p_airUnit.Controls.Add((Control)this.label10);
            this.p_airUnit.Controls.Add((Control)this.tb_unitDescription);
            this.p_airUnit.Controls.Add((Control)this.label9);
            this.p_airUnit.Controls.Add((Control)this.label11);
            this.p_airUnit.Controls.Add((Control)this.tb_refID);
            this.p_airUnit.Name = "p_airUnit";
            this.tt_external.SetToolTip((Control)this.p_airUnit, resources.GetString("p_airUnit.ToolTip"));
            resources.ApplyResources((object)this.b_unitAdvanced, "b_unitAdvanced");
            this.b_unitAdvanced.BackColor = Color.FromArgb(224, 236, 224);
            this.b_unitAdvanced.ForeColor = Color.DimGray;
            this.b_unitAdvanced.Name = "b_unitAdvanced";
            this.tt_external.SetToolTip((Control)this.b_unitAdvanced, resources.GetString("b_unitAdvanced.ToolTip"));
            this.b_unitAdvanced.UseSelectable = true;
            this.b_unitAdvanced.UseVisualStyleBackColor = false;
            this.b_unitAdvanced.Click += new EventHandler(this.b_unitAdvanced_Click);
            resources.ApplyResources((object)this.label7, "label7");
            this.label7.FontSize = MetroLabelSize.Medium;
            this.label7.FontWeight = MetroLabelWeight.Light;
            this.label7.ForeColor = Color.Black;
            this.label7.Name = "label7";
            this.tt_external.SetToolTip((Control)this.label7, resources.GetString("label7.ToolTip"));
            resources.ApplyResources((object)this.rb_typeOutdoor, "rb_typeOutdoor");
            this.rb_typeOutdoor.ForeColor = Color.Black;
            this.rb_typeOutdoor.Name = "rb_typeOutdoor";
            this.tt_external.SetToolTip((Control)this.rb_typeOutdoor, resources.GetString("rb_typeOutdoor.ToolTip"));
            this.rb_typeOutdoor.UseSelectable = true;
            resources.ApplyResources((object)this.rb_typeIndoor, "rb_typeIndoor");
            this.rb_typeIndoor.ForeColor = Color.Black;
            this.rb_typeIndoor.Name = "rb_typeIndoor";
            this.tt_external.SetToolTip((Control)this.rb_typeIndoor, resources.GetString("rb_typeIndoor.ToolTip"));
            this.rb_typeIndoor.UseSelectable = true;
            resources.ApplyResources((object)this.b_applyDelete, "b_applyDelete");
            this.b_applyDelete.BackColor = Color.FromArgb(224, 236, 224);
            this.b_applyDelete.ForeColor = Color.DimGray;
            this.b_applyDelete.Name = "b_applyDelete";
            this.tt_external.SetToolTip((Control)this.b_applyDelete, resources.GetString("b_applyDelete.ToolTip"));
            this.b_applyDelete.UseSelectable = true;
            this.b_applyDelete.UseVisualStyleBackColor = false;
            this.b_applyDelete.Click += new EventHandler(this.b_applyDelete_Click);
            resources.ApplyResources((object)this.l_deleteUnit, "l_deleteUnit");
            this.l_deleteUnit.FontSize = MetroLabelSize.Medium;
            this.l_deleteUnit.FontWeight = MetroLabelWeight.Light;
            this.l_deleteUnit.ForeColor = Color.Black;
            this.l_deleteUnit.Name = "l_deleteUnit";
            this.tt_external.SetToolTip((Control)this.l_deleteUnit, resources.GetString("l_deleteUnit.ToolTip"));
            resources.ApplyResources((object)this.tb_unitID, "tb_unitID");
            this.tb_unitID.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_unitID.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_unitID.CustomButton.Anchor = (AnchorStyles)resources.GetObject("resource.Anchor");
            this.tb_unitID.CustomButton.AutoSize = (bool)resources.GetObject("resource.AutoSize");
            this.tb_unitID.CustomButton.AutoSizeMode = (AutoSizeMode)resources.GetObject("resource.AutoSizeMode");
            this.tb_unitID.CustomButton.BackgroundImage = (Image)resources.GetObject("resource.BackgroundImage");
            this.tb_unitID.CustomButton.BackgroundImageLayout = (ImageLayout)resources.GetObject("resource.BackgroundImageLayout");
            this.tb_unitID.CustomButton.Dock = (DockStyle)resources.GetObject("resource.Dock");
            this.tb_unitID.CustomButton.FlatStyle = (FlatStyle)resources.GetObject("resource.FlatStyle");
            this.tb_unitID.CustomButton.Font = (Font)resources.GetObject("resource.Font");
            this.tb_unitID.CustomButton.Image = (Image)resources.GetObject("resource.Image");
            this.tb_unitID.CustomButton.ImageAlign = (ContentAlignment)resources.GetObject("resource.ImageAlign");
            this.tb_unitID.CustomButton.ImageIndex = (int)resources.GetObject("resource.ImageIndex");
            this.tb_unitID.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_unitID.CustomButton.ImeMode = (ImeMode)resources.GetObject("resource.ImeMode");
            this.tb_unitID.CustomButton.Location = (Point)resources.GetObject("resource.Location");
            this.tb_unitID.CustomButton.MaximumSize = (Size)resources.GetObject("resource.MaximumSize");
            this.tb_unitID.CustomButton.Name = "";
            this.tb_unitID.CustomButton.RightToLeft = (RightToLeft)resources.GetObject("resource.RightToLeft");
            this.tb_unitID.CustomButton.Size = (Size)resources.GetObject("resource.Size");
            this.tb_unitID.CustomButton.Style = MetroColorStyle.Blue;
            this.tb_unitID.CustomButton.TabIndex = (int)resources.GetObject("resource.TabIndex");
            this.tb_unitID.CustomButton.TextAlign = (ContentAlignment)resources.GetObject("resource.TextAlign");
            this.tb_unitID.CustomButton.TextImageRelation = (TextImageRelation)resources.GetObject("resource.TextImageRelation");
            this.tb_unitID.CustomButton.UseSelectable = true;
            this.tb_unitID.CustomButton.Visible = (bool)resources.GetObject("resource.Visible");
            this.tb_unitID.ForeColor = Color.DimGray;
            this.tb_unitID.Lines = new string[0];
            this.tb_unitID.MaxLength = (int)short.MaxValue;
            this.tb_unitID.Name = "tb_unitID";
            this.tb_unitID.PasswordChar = char.MinValue;
            this.tb_unitID.ScrollBars = ScrollBars.None;
            this.tb_unitID.SelectedText = "";
            this.tb_unitID.SelectionLength = 0;
            this.tb_unitID.SelectionStart = 0;
            this.tb_unitID.ShortcutsEnabled = true;
            this.tb_unitID.Style = MetroColorStyle.Teal;
            this.tt_external.SetToolTip((Control)this.tb_unitID, resources.GetString("tb_unitID.ToolTip"));
            this.tb_unitID.UseSelectable = true;
            this.tb_unitID.WaterMarkColor = Color.FromArgb(109, 109, 109);
            this.tb_unitID.WaterMarkFont = new Font("Segoe UI", 12f, FontStyle.Italic, GraphicsUnit.Pixel);
            this.tb_unitID.Validating += new CancelEventHandler(this.tb_unitID_Validating);
            resources.ApplyResources((object)this.label17, "label17");
            this.label17.FontSize = MetroLabelSize.Medium;
            this.label17.FontWeight = MetroLabelWeight.Light;
            this.label17.ForeColor = Color.Black;
            this.label17.Name = "label17";
            this.tt_external.SetToolTip((Control)this.label17, resources.GetString("label17.ToolTip"));
            resources.ApplyResources((object)this.l_devID, "l_devID");
            this.l_devID.FontSize = MetroLabelSize.Medium;
            this.l_devID.FontWeight = MetroLabelWeight.Light;
            this.l_devID.ForeColor = Color.Black;
            this.l_devID.Name = "l_devID";
            this.tt_external.SetToolTip((Control)this.l_devID, resources.GetString("l_devID.ToolTip"));
            resources.ApplyResources((object)this.label12, "label12");
            this.label12.FontSize = MetroLabelSize.Medium;
            this.label12.FontWeight = MetroLabelWeight.Light;
            this.label12.ForeColor = Color.Black;
            this.label12.Name = "label12";
            this.tt_external.SetToolTip((Control)this.label12, resources.GetString("label12.ToolTip"));
            resources.ApplyResources((object)this.label10, "label10");
            this.label10.FontSize = MetroLabelSize.Medium;
            this.label10.FontWeight = MetroLabelWeight.Light;
            this.label10.ForeColor = Color.Black;
            this.label10.Name = "label10";
            this.tt_external.SetToolTip((Control)this.label10, resources.GetString("label10.ToolTip"));
            resources.ApplyResources((object)this.tb_unitDescription, "tb_unitDescription");
            this.tb_unitDescription.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription1");
            this.tb_unitDescription.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName1");
            this.tb_unitDescription.CustomButton.Anchor = (AnchorStyles)resources.GetObject("resource.Anchor1");
            this.tb_unitDescription.CustomButton.AutoSize = (bool)resources.GetObject("resource.AutoSize1");
            this.tb_unitDescription.CustomButton.AutoSizeMode = (AutoSizeMode)resources.GetObject("resource.AutoSizeMode1");
            this.tb_unitDescription.CustomButton.BackgroundImage = (Image)resources.GetObject("resource.BackgroundImage1");
            this.tb_unitDescription.CustomButton.BackgroundImageLayout = (ImageLayout)resources.GetObject("resource.BackgroundImageLayout1");
            this.tb_unitDescription.CustomButton.Dock = (DockStyle)resources.GetObject("resource.Dock1");
            this.tb_unitDescription.CustomButton.FlatStyle = (FlatStyle)resources.GetObject("resource.FlatStyle1");
            this.tb_unitDescription.CustomButton.Font = (Font)resources.GetObject("resource.Font1");
            this.tb_unitDescription.CustomButton.Image = (Image)resources.GetObject("resource.Image1");
            this.tb_unitDescription.CustomButton.ImageAlign = (ContentAlignment)resources.GetObject("resource.ImageAlign1");
            this.tb_unitDescription.CustomButton.ImageIndex = (int)resources.GetObject("resource.ImageIndex1");
            this.tb_unitDescription.CustomButton.ImageKey = resources.GetString("resource.ImageKey1");
            this.tb_unitDescription.CustomButton.ImeMode = (ImeMode)resources.GetObject("resource.ImeMode1");
            this.tb_unitDescription.CustomButton.Location = (Point)resources.GetObject("resource.Location1");
            this.tb_unitDescription.CustomButton.MaximumSize = (Size)resources.GetObject("resource.MaximumSize1");
            this.tb_unitDescription.CustomButton.Name = "";
            this.tb_unitDescription.CustomButton.RightToLeft = (RightToLeft)resources.GetObject("resource.RightToLeft1");
            this.tb_unitDescription.CustomButton.Size = (Size)resources.GetObject("resource.Size1");
            this.tb_unitDescription.CustomButton.Style = MetroColorStyle.Blue;
            this.tb_unitDescription.CustomButton.TabIndex = (int)resources.GetObject("resource.TabIndex1");
            this.tb_unitDescription.CustomButton.TextAlign = (ContentAlignment)resources.GetObject("resource.TextAlign1");
            this.tb_unitDescription.CustomButton.TextImageRelation = (TextImageRelation)resources.GetObject("resource.TextImageRelation1");
            this.tb_unitDescription.CustomButton.UseSelectable = true;
            this.tb_unitDescription.CustomButton.Visible = (bool)resources.GetObject("resource.Visible1");
            this.tb_unitDescription.ForeColor = Color.DimGray;
            this.tb_unitDescription.Lines = new string[0];
            this.tb_unitDescription.MaxLength = (int)short.MaxValue;
            this.tb_unitDescription.Name = "tb_unitDescription";
            this.tb_unitDescription.PasswordChar = char.MinValue;
            this.tb_unitDescription.ScrollBars = ScrollBars.None;
            this.tb_unitDescription.SelectedText = "";
            this.tb_unitDescription.SelectionLength = 0;
            this.tb_unitDescription.SelectionStart = 0;
            this.tb_unitDescription.ShortcutsEnabled = true;
            this.tb_unitDescription.Style = MetroColorStyle.Teal;
            this.tt_external.SetToolTip((Control)this.tb_unitDescription, resources.GetString("tb_unitDescription.ToolTip"));
            this.tb_unitDescription.UseSelectable = true;
            this.tb_unitDescription.WaterMarkColor = Color.FromArgb(109, 109, 109);
            this.tb_unitDescription.WaterMarkFont = new Font("Segoe UI", 12f, FontStyle.Italic, GraphicsUnit.Pixel);
            this.tb_unitDescription.Validated += new EventHandler(this.tb_unitDescription_Validated);
            resources.ApplyResources((object)this.label9, "label9");
            this.label9.FontSize = MetroLabelSize.Medium;
            this.label9.FontWeight = MetroLabelWeight.Light;
            this.label9.ForeColor = Color.Black;
            this.label9.Name = "label9";
            this.tt_external.SetToolTip((Control)this.label9, resources.GetString("label9.ToolTip"));
            resources.ApplyResources((object)this.label11, "label11");
            this.label11.FontSize = MetroLabelSize.Medium;
            this.label11.FontWeight = MetroLabelWeight.Light;
            this.label11.ForeColor = Color.Black;
            this.label11.Name = "label11";
            this.tt_external.SetToolTip((Control)this.label11, resources.GetString("label11.ToolTip"));
            resources.ApplyResources((object)this.tb_refID, "tb_refID");
            this.tb_refID.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription2");
            this.tb_refID.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName2");
            this.tb_refID.CustomButton.Anchor = (AnchorStyles)resources.GetObject("resource.Anchor2");
            this.tb_refID.CustomButton.AutoSize = (bool)resources.GetObject("resource.AutoSize2");
            this.tb_refID.CustomButton.AutoSizeMode = (AutoSizeMode)resources.GetObject("resource.AutoSizeMode2");
            this.tb_refID.CustomButton.BackgroundImage = (Image)resources.GetObject("resource.BackgroundImage2");
            this.tb_refID.CustomButton.BackgroundImageLayout = (ImageLayout)resources.GetObject("resource.BackgroundImageLayout2");
            this.tb_refID.CustomButton.Dock = (DockStyle)resources.GetObject("resource.Dock2");
            this.tb_refID.CustomButton.FlatStyle = (FlatStyle)resources.GetObject("resource.FlatStyle2");
            this.tb_refID.CustomButton.Font = (Font)resources.GetObject("resource.Font2");
            this.tb_refID.CustomButton.Image = (Image)resources.GetObject("resource.Image2");
            this.tb_refID.CustomButton.ImageAlign = (ContentAlignment)resources.GetObject("resource.ImageAlign2");
            this.tb_refID.CustomButton.ImageIndex = (int)resources.GetObject("resource.ImageIndex2");
            this.tb_refID.CustomButton.ImageKey = resources.GetString("resource.ImageKey2");
            this.tb_refID.CustomButton.ImeMode = (ImeMode)resources.GetObject("resource.ImeMode2");
            this.tb_refID.CustomButton.Location = (Point)resources.GetObject("resource.Location2");
            this.tb_refID.CustomButton.MaximumSize = (Size)resources.GetObject("resource.MaximumSize2");
            this.tb_refID.CustomButton.Name = "";
            this.tb_refID.CustomButton.RightToLeft = (RightToLeft)resources.GetObject("resource.RightToLeft2");
            this.tb_refID.CustomButton.Size = (Size)resources.GetObject("resource.Size2");
            this.tb_refID.CustomButton.Style = MetroColorStyle.Blue;
            this.tb_refID.CustomButton.TabIndex = (int)resources.GetObject("resource.TabIndex2");
            this.tb_refID.CustomButton.TextAlign = (ContentAlignment)resources.GetObject("resource.TextAlign2");
            this.tb_refID.CustomButton.TextImageRelation = (TextImageRelation)resources.GetObject("resource.TextImageRelation2");
            this.tb_refID.CustomButton.UseSelectable = true;
            this.tb_refID.CustomButton.Visible = (bool)resources.GetObject("resource.Visible2");
            this.tb_refID.ForeColor = Color.DimGray;
            this.tb_refID.Lines = new string[0];
            this.tb_refID.MaxLength = (int)short.MaxValue;
            this.tb_refID.Name = "tb_refID";
            this.tb_refID.PasswordChar = char.MinValue;
            this.tb_refID.ScrollBars = ScrollBars.None;
            this.tb_refID.SelectedText = "";
            this.tb_refID.SelectionLength = 0;
            this.tb_refID.SelectionStart = 0;
            this.tb_refID.ShortcutsEnabled = true;
            this.tb_refID.Style = MetroColorStyle.Teal;
            this.tt_external.SetToolTip((Control)this.tb_refID, resources.GetString("tb_refID.ToolTip"));
            this.tb_refID.UseSelectable = true;
            this.tb_refID.WaterMarkColor = Color.FromArgb(109, 109, 109);
            this.tb_refID.WaterMarkFont = new Font("Segoe UI", 12f, FontStyle.Italic, GraphicsUnit.Pixel);
            this.tb_refID.Validating += new CancelEventHandler(this.tb_refID_Validating);
            resources.ApplyResources((object)this.tv_airUnits, "tv_airUnits");
            this.tv_airUnits.BorderStyle = BorderStyle.FixedSingle;
            this.tv_airUnits.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            this.tv_airUnits.ItemHeight = 22;
            this.tv_airUnits.Name = "tv_airUnits";
            this.tv_airUnits.SelectedNodes = (List<TreeNode>)resources.GetObject("tv_airUnits.SelectedNodes");
            this.tt_external.SetToolTip((Control)this.tv_airUnits, resources.GetString("tv_airUnits.ToolTip"));
            this.tv_airUnits.AfterCheck += new TreeViewEventHandler(this.tv_airUnits_AfterCheck);
            this.tv_airUnits.DrawNode += new DrawTreeNodeEventHandler(this.tv_airUnits_DrawNode);
            this.tv_airUnits.AfterSelect += new TreeViewEventHandler(this.tv_airUnits_AfterSelect);
            this.tv_airUnits.Validating += new CancelEventHandler(this.tv_airUnits_Validating);
            resources.ApplyResources((object)this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add((Control)this.nb_sourceNumber);
            this.Controls.Add((Control)this.p_airUnitEmpty);
            this.Controls.Add((Control)this.cb_tempMode);
            this.Controls.Add((Control)this.label6);
            this.Controls.Add((Control)this.label4);
            this.Controls.Add((Control)this.p_airUnit);
            this.Controls.Add((Control)this.b_discoverUnits);
            this.Controls.Add((Control)this.label3);
            this.Controls.Add((Control)this.b_addUnit);
            this.Controls.Add((Control)this.label5);
            this.Controls.Add((Control)this.tv_airUnits);
            this.Controls.Add((Control)this.panel2);
            this.Controls.Add((Control)this.label2);
            this.Controls.Add((Control)this.panel1);
            this.Controls.Add((Control)this.label1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmExternalFj";
            this.tt_external.SetToolTip((Control)this, resources.GetString("$this.ToolTip"));
            this.Load += new EventHandler(this.frmExternalFJ_Load);
            ((ISupportInitialize)this.nb_sourceNumber).EndInit();
            this.p_airUnitEmpty.ResumeLayout(false);
            this.p_airUnitEmpty.PerformLayout();
            this.p_airUnit.ResumeLayout(false);
            this.p_airUnit.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
