/*
 * Keeps a list of external LON devices in step with the child nodes of a tri-state tree view and
 * lets the user add, clone, import, rename, readdress, enable and delete them. The code relies on
 * each device's position in _devicesList matching its tree node Index. tb_devName_Validating and
 * RemoveDeviceFromList also rely on each device's index field matching that position. Edits are
 * written back into the list as fresh LonDevice copies, and only then reported through the public
 * events. In a batch of adds, clones or deletes, the MyEventArgs flag is true only on the last
 * event. InitializeDevicesArray must run before any tree handler fires, and each event is raised
 * with Invoke, so it needs a subscriber.
 */
namespace QuameTix.Protocols.LON.External
{
	using QuameTix.JalvirixUtils;
	using QuameTix.Projects;
	using QuameTix.Properties;
	using MetroFramework;
	using MetroFramework.Controls;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	public partial class frmExternalLon : Form
	{
		/// <summary>
		/// Position i in this list is the device shown by child node i; adding, removing and
		/// replacing entries here keeps that pairing.
		/// </summary>
		public List<LonDevice> _devicesList;
		private Internal_Protocol _internalProtocol;
		/// <summary>
		/// While true, tv_devices_AfterCheck neither saves check changes nor counts them, but it
		/// still raises StopUpdate for device nodes.
		/// </summary>
		public bool autoCheckNode;
		/// <summary>
		/// The same limit bounds adding, cloning and XIF import, and is passed to the clone-count
		/// dialog.
		/// </summary>
		private const int MAX_DEVICES = 128;
		/// <summary>
		/// When this is set, tv_devices_AfterSelect resets its colours to the tree's own before it
		/// handles the new selection.
		/// </summary>
		public TreeNode previousSelectedNode;
		/// <summary>
		/// Counts device check changes that were not direct clicks, from the last root-node check
		/// change; tv_devices_AfterCheck compares it with the sibling count.
		/// </summary>
		private int updateNodeCounter;
		private System.Drawing.Color jalvirixGreen = JalvirixOem.CorporativeColor;
		public bool allowCreate = true;

		public frmExternalLon()
		{
			this.InitializeComponent();
		}

		public event EventHandler UpdateInfo;

		public event EventHandler<MyEventArgs> AddDevice;

		public event EventHandler<MyEventArgs> AddXIFFile;

		public event EventHandler<MyEventArgs> ModifyDevice;

		public event EventHandler<MyEventArgs> RemoveDevice;

		public event EventHandler<MyEventArgs> CloneDevice;

		public event EventHandler<MyEventArgs> StopUpdate;

		public event EventHandler ManageUNVT;

		/// <summary>
		/// The import panel is moved onto the device panel's spot, so the two share one place and
		/// tv_devices_AfterSelect only switches which one is visible.
		/// </summary>
		private void frmExternalLON_Load(object sender, EventArgs e)
		{
			TabOrderManager tabOrderManager = new TabOrderManager(this);
			tabOrderManager.SetTabOrder();
			SetCustomTooltips();

			JalvirixAnalytics.TrackScreen(this.Name);

			this.p_importXIF.Location = this.p_devInfo.Location;
		}

		/// <summary>
		/// Replaces the tooltips loaded by the designer resources with texts from the project
		/// Resources.
		/// </summary>
		private void SetCustomTooltips()
		{
			this.tt_externalLON.SetToolTip(this.tb_domain, Resources.tooltip_tb_domain);
			this.tt_externalLON.SetToolTip(this.cb_domainLength, Resources.tooltip_cb_domainLength);
			this.tt_externalLON.SetToolTip(this.nb_subnet, Resources.tooltip_nb_subnet);
			this.tt_externalLON.SetToolTip(this.nb_pollPeriod, Resources.tooltip_nb_pollPeriod);
			this.tt_externalLON.SetToolTip(this.nb_node, Resources.tooltip_nb_node);
			this.tt_externalLON.SetToolTip(this.rb_typeNeuronID, Resources.tooltip_rb_typeNeuronID);
			this.tt_externalLON.SetToolTip(this.rb_typeSubnet, Resources.tooltip_rb_typeNeuronID);
			this.tt_externalLON.SetToolTip(this.b_importXIF, Resources.tooltip_b_importXIF);
			this.tt_externalLON.SetToolTip(this.b_addDevice, Resources.tooltip_b_addDevice);
			this.tt_externalLON.SetToolTip(this.b_deleteDevice, Resources.tooltip_b_deleteDevice);
			this.tt_externalLON.SetToolTip(this.b_editUNVT, Resources.tooltip_b_editUNVT);
			this.tt_externalLON.SetToolTip(this.tb_devName, Resources.tooltip_tb_devName);
			this.tt_externalLON.SetToolTip(this.tb_devNeuronID, Resources.tooltip_tb_devNeuronID);
			this.tt_externalLON.SetToolTip(this.nb_devSubnet, Resources.tooltip_nb_devSubnet);
			this.tt_externalLON.SetToolTip(this.nb_devNode, Resources.tooltip_nb_devNode);
			this.tt_externalLON.SetToolTip(this.b_devClone, Resources.tooltip_b_devClone);
		}

		/// <summary>
		/// Builds a new list, so adds, removes and replacements made here do not change the
		/// caller's list itself.
		/// </summary>
		internal void InitializeDevicesArray(List<LonDevice> devices)
		{
			_devicesList = new List<LonDevice>(devices.ToList());
		}

		internal void InitializeInternalProtocol(Internal_Protocol internalProtocol)
		{
			_internalProtocol = internalProtocol;
		}

		/// <summary>
		/// The tree is set to OwnerDrawAll, but every node is still drawn by the system.
		/// </summary>
		private void tv_devices_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			e.DrawDefault = true;
		}

		/// <summary>
		/// With several nodes selected, both panels hide and delete is allowed. A single child node
		/// fills the device panel. A root node shows the import panel and blocks delete. Any
		/// exception, such as no selected node, is logged and disables delete.
		/// </summary>
		private void tv_devices_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				if (previousSelectedNode != null)
				{
					previousSelectedNode.BackColor = tv_devices.BackColor;
					previousSelectedNode.ForeColor = tv_devices.ForeColor;
				}
				if (tv_devices.SelectedNodes.Count > 1)
				{
					p_devInfo.Visible = false;
					p_importXIF.Visible = false;
					b_deleteDevice.Enabled = true;
				}
				else
				{
					TreeNode node = tv_devices.SelectedNode;
					if (node.Parent != null)
					{
						p_importXIF.Visible = false;
						LoadDeviceInformation(node);
						b_deleteDevice.Enabled = true;
					}
					else
					{
						p_devInfo.Visible = false;
						p_importXIF.Visible = true;
						b_deleteDevice.Enabled = false;
					}
				}
			}
			catch (Exception ex)
			{
				JalvirixLog.WriteError(ex);
				b_deleteDevice.Enabled = false;
			}
		}

		/// <summary>
		/// Uses the node's Index as the position in _devicesList, whichever root the node sits
		/// under; the neuron ID bytes are shown as text via TypeUtils.ByteArrayToString.
		/// </summary>
		private void LoadDeviceInformation(TreeNode selectedNode)
		{
			p_devInfo.Visible = true;

			int deviceIndex = selectedNode.Index;

			tb_devName.Text = _devicesList[deviceIndex].name;
			tb_devNeuronID.Text = TypeUtils.ByteArrayToString(_devicesList[deviceIndex].neuronID);
			nb_devNode.Value = _devicesList[deviceIndex].node;
			nb_devSubnet.Value = _devicesList[deviceIndex].subnet;
		}

		/// <summary>
		/// Wired to Validated of the neuron ID, node and subnet boxes, so it only runs after their
		/// Validating handlers have accepted the value.
		/// </summary>
		private void UpdateThisDevice(object sender, EventArgs e)
		{
			if (tv_devices.SelectedNode != null)
			{
				int deviceIndex = tv_devices.SelectedNode.Index;
				SaveThisDevice(deviceIndex);
				ModifyDevice.Invoke(_devicesList[deviceIndex], new MyEventArgs(true)); //Last parameter true to inform that do not have to reconfigurate all the networks
			}
		}

		/// <summary>
		/// Only children of the first root are scanned. Setting Checked raises the tree's
		/// AfterCheck, so tv_devices_AfterCheck also runs for this node.
		/// </summary>
		private void UpdateDeviceTreeView(int deviceIndex)
		{
			foreach (TreeNode node in tv_devices.Nodes[0].Nodes)
			{
				if (deviceIndex == node.Index)
				{
					node.Text = _devicesList[deviceIndex].name;
					node.Checked = _devicesList[deviceIndex].enabled;
				}
			}
		}

		/// <summary>
		/// Name and Text both take the device name; the node starts checked when the device is
		/// enabled.
		/// </summary>
		public TreeNode GetDeviceTreeNode(LonDevice dev)
		{
			return new TreeNode()
			{
				Name = dev.name,
				Text = dev.name,
				Checked = dev.enabled
			};
		}

		/// <summary>
		/// Works on a copy, so the enabled flag and index come from the stored device and only
		/// name, neuron ID, subnet and node come from the panel. tb_devNeuronID_Validating has
		/// already required 12 hex characters, that is 6 bytes, before StringToByteArray runs.
		/// </summary>
		private void SaveThisDevice(int deviceIndex)
		{
			LonDevice tempDevice = new LonDevice(_devicesList[deviceIndex]);

			tempDevice.name = tb_devName.Text;
			tempDevice.neuronID = TypeUtils.StringToByteArray(tb_devNeuronID.Text);
			tempDevice.subnet = (int)nb_devSubnet.Value;
			tempDevice.node = (int)nb_devNode.Value;

			_devicesList[deviceIndex] = tempDevice;
		}

		private void tv_devices_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Raised directly, so a ModifyDevice subscriber is needed on every path that saves.
			EventHandler<MyEventArgs> handler = ModifyDevice;

			// Sent on every check change of a device, including automatic ones, before any save;
			// the network node's own change is followed by no device change that ends it.
			if (e.Node.Parent != null)
				StopUpdate.Invoke(null, new MyEventArgs());

			// Only save if the user has manually checked for-device node
			if (CommonUtils.TriStateTreeViewNodeClicked(this.tv_devices, e.Node) && e.Node.Parent != null && !autoCheckNode)
			{
				// A direct click on a device saves its new tri-state value at once, with the flag
				// true.
				LonDevice tempDevice = new LonDevice(_devicesList[e.Node.Index]);
				tempDevice.enabled = this.tv_devices.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked;
				_devicesList[e.Node.Index] = tempDevice;
				handler(tempDevice, new MyEventArgs(true));
			}
			//Code to call Update_ExtDevices only after the last
			else if (e.Node.Parent != null && !autoCheckNode)
			{
				updateNodeCounter++;
				// Counts check changes on devices that were not clicked directly; the parent
				// branch below resets it. The event flagged true goes out when the count reaches
				// the sibling count, so with 4 devices it is the fourth counted
				// change.
				if (updateNodeCounter == e.Node.Parent.Nodes.Count)
				{
					LonDevice tempDevice = new LonDevice(this._devicesList[e.Node.Index]);
					tempDevice.enabled = this.tv_devices.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked;
					_devicesList[e.Node.Index] = tempDevice;
					handler(tempDevice, new MyEventArgs(true));
				}
				else
				{
					// Counted changes before the last one are still saved and reported, but
					// flagged false.
					LonDevice tempDevice = new LonDevice(this._devicesList[e.Node.Index]);
					tempDevice.enabled = this.tv_devices.GetChecked(e.Node) == TriStateTreeView.CheckState.Checked;
					_devicesList[e.Node.Index] = tempDevice;
					handler(tempDevice, new MyEventArgs(false));
				}
			}
			else if (e.Node.Parent == null && !autoCheckNode)
			{
				updateNodeCounter = 0;
			}
		}

		/// <summary>
		/// Nodes whose ForeColor is SystemColors.GrayText cannot be selected. Color equality also
		/// compares known-colour identity, so a grey built from the same ARGB value does not match.
		/// </summary>
		private void tv_devices_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			if (SystemColors.GrayText == e.Node.ForeColor)
				e.Cancel = true;
		}

		/// <summary>
		/// Expanding is blocked under the same grey-text rule as selection.
		/// </summary>
		private void tv_devices_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if (SystemColors.GrayText == e.Node.ForeColor)
				e.Cancel = true;
		}

		// Verifier code for IP textBoxEx
		// Prevent verifier form fail when user has not finished introducing data in all the four textboxes
		private void tb_tcpIP_Validating(object sender, CancelEventArgs e)
		{
			// Rejects text that IPAddress.TryParse refuses or that has zero-padded number groups,
			// and cancels validation so focus stays in the box.
			System.Net.IPAddress myTempIP;

			MetroTextBox tempIPField = (MetroTextBox)sender;

			if (!System.Net.IPAddress.TryParse(tempIPField.Text, out myTempIP) || HasPaddingZeros(tempIPField.Text))
			{
				MetroMessageBox.Show(this.TopLevelControl, Resources.message_ipNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				e.Cancel = true;
			}
		}

		private bool HasPaddingZeros(string text)
		{
			if (text.StartsWith("0"))
				return true;

			for (Match paddingZeros = Regex.Match(text, @"\d+"); paddingZeros.Success; paddingZeros = paddingZeros.NextMatch())
			{
				if (paddingZeros.Value.StartsWith("0") && paddingZeros.Value.Length != 1)
					return true;
			}

			return false;
		}

		/// <summary>
		/// The whole batch is refused if it would pass MAX_DEVICES, so no partial clone happens.
		/// Example: with 126 devices, a count of 3 is refused, while 2 is accepted.
		/// </summary>
		private void b_devClone_Click(object sender, EventArgs e)
		{
			using (frmCloneCount cloneDialog = new frmCloneCount(MAX_DEVICES))
			{
				cloneDialog.ShowDialog();
				if (cloneDialog.DialogResult == DialogResult.Cancel)
					return;

				int count = cloneDialog.NumOfDevices;
				if ((_devicesList.Count + count) > MAX_DEVICES)
				{
					MetroMessageBox.Show(this, string.Format("Unable to Add LON Devices. Max = {0}", MAX_DEVICES.ToString()), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				for (int i = 0; i < count; i++)
				{
					// The selected node stays the source on every pass. The new device comes from
					// CreateDefaultDevice and only its name, such as Fan_0, Fan_1 for a source
					// "Fan", derives from the source. The source copy travels in MyEventArgs.
					LonDevice tempDevice = new LonDevice(_devicesList[tv_devices.SelectedNode.Index]);
					this.CreateDevice(tempDevice.name + "_" + i.ToString());
					// The new node is appended to the source's sibling list, so its Index equals
					// the new list position.
					tv_devices.SelectedNode.Parent.Nodes.Add(this.GetDeviceTreeNode(this._devicesList[_devicesList.Count - 1]));
					if (i == count - 1)
						CloneDevice.Invoke(_devicesList.Last(), new MyEventArgs(true, tempDevice));
					else
						CloneDevice.Invoke(_devicesList.Last(), new MyEventArgs(false, tempDevice));
				}
			}
		}

		private void CreateDevice(string devName = "")
		{
			LonDevice newDevice = JalvirixLon.CreateDefaultDevice(_devicesList.Count);
			newDevice.name = devName;
			// Setting index to the count before Add keeps the index field equal to the list
			// position.
			newDevice.index = _devicesList.Count;
			this._devicesList.Add(newDevice);
		}

		/// <summary>
		/// A name matching the selected device itself is accepted, because matches are skipped when
		/// the device's index equals the selected node's Index.
		/// </summary>
		private void tb_devName_Validating(object sender, CancelEventArgs e)
		{
			// Do not validate for network names
			if (tv_devices.SelectedNode.Parent == null)
				return;

			string tempName = this.tb_devName.Text;
			foreach (LonDevice dev in this._devicesList)
			{
				if (dev.name == tempName && dev.index != tv_devices.SelectedNode.Index)
				{
					MetroMessageBox.Show(this.TopLevelControl, Resources.message_MBMDeviceNameInvalid, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					e.Cancel = true;
					return;
				}
			}
		}

		private void control_Leave(object sender, EventArgs e)
		{
			UpdateInfo.Invoke(sender, e);
		}

		/// <summary>
		/// Nothing is deleted unless the answer is Yes, and nothing is deleted if any selected node
		/// is a root.
		/// </summary>
		private void b_deleteDevice_Click(object sender, EventArgs e)
		{
			DialogResult result = MetroMessageBox.Show(this, Resources.message_deleteDev, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == System.Windows.Forms.DialogResult.No ||
				result == System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}

			this.tv_devices.SelectedNodes = this.tv_devices.SelectedNodes.OrderBy(x => x.Index).ToList();

			List<TreeNode> deviceNodesToBeDeleted = new List<TreeNode>(this.tv_devices.SelectedNodes.ToList());

			foreach (TreeNode node in deviceNodesToBeDeleted)
			{
				if (node.Parent == null)
					return;
			}

			// Each lookup uses the node's live Index. Removing an earlier node shifts later
			// Indexes down by one, just as RemoveAt shifts the list. Example: deleting nodes 1 and
			// 3 out of 5 reads position 1, then position 2, which holds the former device 3.
			for (int i = 0; i < deviceNodesToBeDeleted.Count; i++)
			{
				LonDevice deletedDevice = this._devicesList[deviceNodesToBeDeleted[i].Index];
				this.RemoveDeviceFromList(deletedDevice);
				tv_devices.Nodes[0].Nodes.Remove(deviceNodesToBeDeleted[i]);
				// Each RemoveDevice event fires after the list and tree have already dropped the
				// device.
				if (i == deviceNodesToBeDeleted.Count - 1)
					RemoveDevice.Invoke(deletedDevice, new MyEventArgs(true));
				else
					RemoveDevice.Invoke(deletedDevice, new MyEventArgs(false));
			}

			this.tv_devices.SelectedNodes.Clear();

			// An emptied tree falls back to the import panel; otherwise the first device is
			// selected both as SelectedNode and in SelectedNodes.
			if (this.tv_devices.Nodes[0].Nodes.Count == 0)
			{
				p_importXIF.Visible = true;
				p_devInfo.Visible = false;
			}
			else
			{
				this.tv_devices.SelectedNode = tv_devices.Nodes[0].Nodes[0];
				this.tv_devices.SelectedNodes.Add(tv_devices.Nodes[0].Nodes[0]);
			}
		}

		/// <summary>
		/// Removes by the device's index field, then decrements the index of every later device so
		/// indexes equal positions again. Example: removing index 2 from 0..4 turns devices 3 and 4
		/// into 2 and 3.
		/// </summary>
		private void RemoveDeviceFromList(LonDevice deletedDevice)
		{
			this._devicesList.RemoveAt(deletedDevice.index);

			for (int prev = 0; prev < _devicesList.Count; prev++)
			{
				if (_devicesList[prev].index > deletedDevice.index)
				{
					LonDevice tempDevice = new LonDevice(_devicesList[prev]);
					tempDevice.index = tempDevice.index - 1;
					_devicesList[prev] = tempDevice;
				}
			}
		}

		private void b_addDevice_Click(object sender, EventArgs e)
		{
			try
			{
				// nb_devToAdd allows 1 to 128. The loop checks the limit before each device, so a
				// batch stops at MAX_DEVICES after showing the message once.
				int count = (int)this.nb_devToAdd.Value;
				for (int i = 0; i < count; i++)
				{
					if (_devicesList.Count == MAX_DEVICES)
					{
						MetroMessageBox.Show(this.TopLevelControl, String.Format(Resources.message_lon_maxDevices, MAX_DEVICES.ToString()), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						break;
					}
					LonDevice dev = new LonDevice();
					dev = JalvirixLon.CreateDefaultDevice(_devicesList.Count);
					_devicesList.Add(dev);
					tv_devices.Nodes[0].Nodes.Add(GetDeviceTreeNode(_devicesList[_devicesList.Count - 1]));
					if (i == count - 1)
						AddDevice.Invoke(_devicesList.Last(), new MyEventArgs(true));
					else
						AddDevice.Invoke(_devicesList.Last(), new MyEventArgs(false));
				}
			}
			catch (Exception ex)
			{
				JalvirixLog.WriteError("Unable to create LON device: " + ex.Message);
			}
		}

		/// <summary>
		/// Wired to Validated of the network-level fields and radio buttons, forwarding the
		/// original sender to UpdateInfo.
		/// </summary>
		private void Control_Leave(object sender, EventArgs e)
		{
			UpdateInfo.Invoke(sender, e);
		}

		private void tb_devName_Validated(object sender, EventArgs e)
		{
			if (tv_devices.SelectedNode != null)
			{
				int deviceIndex = tv_devices.SelectedNode.Index;
				// An unchanged name returns early, so leaving the box without edits raises no
				// ModifyDevice.
				if (tb_devName.Text == _devicesList[deviceIndex].name)
					return;

				//Set back device information to it's familly
				this.SaveThisDevice(deviceIndex);
				ModifyDevice(_devicesList[deviceIndex], new MyEventArgs(true));
				this.UpdateDeviceTreeView(deviceIndex);
			}
		}

		/// <summary>
		/// Both radio buttons share this handler; the neuron ID box is enabled only when
		/// rb_typeNeuronID is checked, and the node and subnet boxes only when it is not.
		/// </summary>
		private void rb_typeNeuronID_CheckedChanged(object sender, EventArgs e)
		{
			//if NeuronID selected
			if (rb_typeNeuronID.Checked)
			{
				tb_devNeuronID.Enabled = true;
				nb_devNode.Enabled = false;
				nb_devSubnet.Enabled = false;
			}
			//if Node+Subnet selected
			else
			{
				tb_devNeuronID.Enabled = false;
				nb_devNode.Enabled = true;
				nb_devSubnet.Enabled = true;
			}
		}

		// Show/Hide domain configuration based on cb_advancedConfig status
		private void cb_advancedConfig_CheckedChanged(object sender, EventArgs e)
		{
			p_advanced.Visible = cb_advancedConfig.Checked;
		}

		private void tb_devNeuronID_Validating(object sender, CancelEventArgs e)
		{
			// The length must be exactly 12, and the designer's MaxLength of 12 stops longer input
			// from being typed.
			if (!TypeUtils.OnlyHexInString(tb_devNeuronID.Text, -1) || tb_devNeuronID.Text.Length != 12)
			{
				MetroMessageBox.Show(Application.OpenForms[0], "Please, ensure NeuronID is a valid 6 bytes HEX string", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				e.Cancel = true;
			}
		}

		private void tb_domain_Validating(object sender, CancelEventArgs e)
		{
			// The required text length is twice the number shown in cb_domainLength, one hex pair
			// per byte; if that number is 3, the domain must be 6 hex characters.
			if (!TypeUtils.OnlyHexInString(tb_domain.Text, -1) || tb_domain.Text.Length != Convert.ToInt32(cb_domainLength.Text) * 2)
			{
				MetroMessageBox.Show(Application.OpenForms[0], "Please, ensure domain is a valid string", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				e.Cancel = true;
			}
		}

		private void cb_domainLength_SelectedIndexChanged(object sender, EventArgs e)
		{
			int newDomainLength = Convert.ToInt32(cb_domainLength.Text);

			// Check if too long, then trim
			if (tb_domain.Text.Length > (newDomainLength * 2))
			{
				// Trimming keeps the rightmost characters, e.g. "A1B2C3" cut to length 1 becomes
				// "C3". Padding adds zeros on the left, e.g. "C3" at length 3 becomes "0000C3". A
				// text already of the right length is left alone and nothing is reported.
				tb_domain.Text = tb_domain.Text.Substring(tb_domain.Text.Length - (newDomainLength * 2));
				this.Control_Leave(tb_domain, e);
			}
			// Check if low, then pad 0
			else if (tb_domain.Text.Length < (newDomainLength * 2))
			{
				tb_domain.Text = tb_domain.Text.PadLeft(newDomainLength * 2, '0');
				this.Control_Leave(tb_domain, e);
			}
		}

		private void b_editUNVT_Click(object sender, EventArgs e)
		{
			ManageUNVT.Invoke(sender, e);
		}

		private void b_importXIF_Click(object sender, EventArgs e)
		{
			if ((this._devicesList.Count + 1) > MAX_DEVICES)
			{
				MetroMessageBox.Show(this, string.Format("Unable to Add LON Devices. Max = {0}", MAX_DEVICES.ToString()), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			frmXifTemplates templatesDialog;
			// KNX and MBS both get a ProjectKnxMbm set up as KNX; BACNET and every other value get
			// a ProjectBacnetLon set up as BACNET.
			switch (_internalProtocol)
			{
				case Internal_Protocol.BACNET:
					templatesDialog = new frmXifTemplates(new ProjectBacnetLon(Internal_Protocol.BACNET, External_Protocol.LON, true), this._devicesList, Internal_Protocol.BACNET);
					break;
				case Internal_Protocol.KNX:
					templatesDialog = new frmXifTemplates(new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, true), this._devicesList, Internal_Protocol.KNX);
					break;
				case Internal_Protocol.MBS:
					templatesDialog = new frmXifTemplates(new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, true), this._devicesList, Internal_Protocol.KNX);
					break;
				default:
					templatesDialog = new frmXifTemplates(new ProjectBacnetLon(Internal_Protocol.BACNET, External_Protocol.LON, true), this._devicesList, Internal_Protocol.BACNET);
					break;
			}

			templatesDialog.ShowDialog();

			if (templatesDialog.DialogResult == DialogResult.OK)
			{
				XifTemplate resultTemplate = templatesDialog.InitializedTemplate;

				LonDevice initializedDevice = new LonDevice(resultTemplate.LONDevice);
				initializedDevice.index = this._devicesList.Count;
				this._devicesList.Add(initializedDevice);
				TreeNode imploadedDeviceNode = this.GetDeviceTreeNode(this._devicesList.Last());
				// The import panel is shown only for a selected root node, so the new device node
				// goes under that root.
				this.tv_devices.SelectedNode.Nodes.Add(imploadedDeviceNode);
				this.tv_devices.SelectedNode.Expand();

				AddXIFFile.Invoke(resultTemplate, new MyEventArgs(initializedDevice));

				// SetChecked makes the tri-state view take the checked state of a node that was
				// created already checked.
				if (imploadedDeviceNode.Checked)
				{
					this.tv_devices.SetChecked(imploadedDeviceNode, TriStateTreeView.CheckState.Checked);
				}
			}
		}
	}
}
