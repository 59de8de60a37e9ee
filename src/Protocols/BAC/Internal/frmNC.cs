/*
 * Lets the user edit a working list of notification class entries, each holding up to eight
 * destinations. On close it exposes the result through _ncList and deletedNC and reports Save or
 * Cancel through DialogResult. Two list boxes drive the editing. Choosing an entry or destination
 * first writes any pending edits back into _ncList, guided by the needSaveNC and needSaveDest
 * flags and the currentSelectedNC and currentSelectedDest indexes, and then loads the new choice
 * into the controls. Three flag sets (acknowledgement, transitions, valid days) each appear as
 * check boxes, a context menu and a read-only number box; handlers translate between these by
 * packing the flags into an eight-character binary string. Validating handlers keep focus on
 * fields holding non-numeric, out-of-range, duplicate or malformed input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;

using System.Windows.Forms;
using MetroFramework;
using System.Management;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Properties;
using System.ComponentModel;
using System.Drawing;

namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Editor form; all of its state lives in the fields below and in the controls built by
    /// InitializeComponent.
    /// </summary>
    public class frmNC : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Set by InputControls_OnChange whenever an input control reports a change after load. It
        /// is read only by the Escape key handler, to decide whether to ask before cancelling.
        /// </summary>
        private bool formModified;
        protected internal Panel p_main;
        protected internal ListBox lb_ncList;
        protected internal MetroFramework.Controls.MetroContextMenu mc_ackRequired;
        protected internal ToolStripMenuItem tsmi_offNormal;
        protected internal ToolStripMenuItem tsmi_fault;
        protected internal ToolStripMenuItem tsmi_normal;
        protected internal ListBox lb_destContained;
        protected internal DateTimePicker dtp_toTime;
        protected internal DateTimePicker dtp_fromTime;
        protected internal MetroFramework.Controls.MetroContextMenu mc_validDays;
        protected internal ToolStripMenuItem tsmi_monday;
        protected internal ToolStripMenuItem tsmi_tuesday;
        protected internal ToolStripMenuItem tsmi_wednesday;
        protected internal ToolStripMenuItem tsmi_thursday;
        protected internal ToolStripMenuItem tsmi_friday;
        protected internal ToolStripMenuItem tsmi_saturday;
        protected internal ToolStripMenuItem tsmi_sunday;
        protected internal Panel p_device;
        protected internal Panel p_netNumber;
        public ComboBoxEx cb_destType;
        MetroFramework.Controls.MetroButton b_save;
        MetroFramework.Controls.MetroButton b_cancel;
        MetroFramework.Controls.MetroContextMenu mc_transitions;
        protected internal ToolStripMenuItem tsmi_transOffNormal;
        protected internal ToolStripMenuItem tsmi_transFault;
        protected internal ToolStripMenuItem tsmi_transNormal;
        /// <summary>
        /// Working list edited by the form. List box positions map one to one onto its indexes, so
        /// item i of lb_ncList shows _ncList[i].Name, and every add, remove and rename rebuilds the
        /// list box from this list.
        /// </summary>
        public List<NotificationClassObject> _ncList;
        
        /// <summary>
        /// Shared by all three context menus. An item click sets it, and the Closing event that
        /// follows clears it and cancels the close, so the menu stays open while several flags are
        /// toggled.
        /// </summary>
        bool hasChanged = false;
        /// <summary>
        /// Dirty flag for the notification class controls, set by ControlTextChanged. While it is
        /// true, the entry at currentSelectedNC must be written back with SaveCurrentNCSelection
        /// before another entry is loaded or the form closes; otherwise the edits are overwritten
        /// by the next load.
        /// </summary>
        bool needSaveNC = false;
        /// <summary>
        /// Dirty flag for the destination controls, set by TextChangedDestination and by the
        /// confirmed-notifications check box. While it is true, SaveCurrentDestSelection must run
        /// before another destination or entry is loaded.
        /// </summary>
        bool needSaveDest = false;
        /// <summary>
        /// BacInstance values of the entries removed with b_removeNC_Click, in removal order; an
        /// entry added and removed in the same session is recorded too.
        /// </summary>
        public List<int> deletedNC;
        
        /// <summary>
        /// Name length limit passed to the constructor; frmNC_Load applies it to both name boxes,
        /// replacing the designer value of 32.
        /// </summary>
        int _maxnamelength;
        MetroFramework.Controls.MetroButton b_removeDestListItem;
        protected internal Panel p_destination;
        protected internal Panel p_nc;

        /// <summary>
        /// Index into _ncList of the entry that the notification class controls show. The save
        /// methods use it instead of the list box selection, because when a SelectedIndexChanged
        /// handler runs the list box already points at the newly chosen entry.
        /// </summary>
        int currentSelectedNC = 0;
        /// <summary>
        /// Index into the current entry's BacDestinationArray of the destination that the
        /// destination controls show; it plays the same role as currentSelectedNC.
        /// </summary>
        int currentSelectedDest = 0;

        /// <summary>
        /// Checked by CreateNotificationClass; once 10 entries exist, adding another is refused
        /// with a message.
        /// </summary>
        private const int MAX_NC = 10;
        /// <summary>
        /// Per-entry destination limit, checked by b_addDestListItem_Click before it appends a
        /// default destination.
        /// </summary>
        private const int MAX_DESTINATIONSCONTAINED = 8;

        protected internal MetroFramework.Components.MetroToolTip tt_nc;
        MetroFramework.Controls.MetroCheckBox cb_destAdvanced;
        protected internal Panel p_destAdvanced;
        MetroFramework.Controls.MetroCheckBox cb_ncAdvanced;
        protected internal Panel p_ncAdvanced;
        MetroFramework.Controls.MetroCheckBox cb_ncNormal;
        MetroFramework.Controls.MetroCheckBox cb_ncFault;
        MetroFramework.Controls.MetroCheckBox cb_ncOffNormal;
        MetroFramework.Controls.MetroCheckBox cb_sunday;
        MetroFramework.Controls.MetroCheckBox cb_saturday;
        MetroFramework.Controls.MetroCheckBox cb_friday;
        MetroFramework.Controls.MetroCheckBox cb_thursday;
        MetroFramework.Controls.MetroCheckBox cb_wednesday;
        MetroFramework.Controls.MetroCheckBox cb_tuesday;
        MetroFramework.Controls.MetroCheckBox cb_monday;
        MetroFramework.Controls.MetroCheckBox cb_transNormal;
        MetroFramework.Controls.MetroCheckBox cb_transFault;
        MetroFramework.Controls.MetroCheckBox cb_transOffNormal;
        MetroFramework.Controls.MetroButton b_addDestListItem;
        NumericBoxEx nb_NCInstance;
        NumericBoxEx nb_priority3;
        NumericBoxEx nb_priority2;
        NumericBoxEx nb_destPort;
        private CustomPanel p_NCEmpty;
        MetroFramework.Controls.MetroCheckBox cb_globalBroadcast;
        MetroFramework.Controls.MetroCheckBox cb_broadcastMAC;
        protected internal Panel panel1;
        protected internal Panel panel2;
        protected internal Panel p_ipPort;
        MetroFramework.Controls.MetroCheckBox cb_broadcastIP;
        protected internal Panel p_macAddress;
        NumericBoxEx nb_priority1;
        protected internal Panel panel3;
        MetroFramework.Controls.MetroLabel label8;
        private IContainer components;
        protected internal Panel p_otherAddress;
        MetroFramework.Controls.MetroTextBox tb_destOtherAddress;
        MetroFramework.Controls.MetroLabel metroLabel3;
        MetroFramework.Controls.MetroButton b_addNC;
        MetroFramework.Controls.MetroButton b_removeNC;
        MetroFramework.Controls.MetroTextBox tb_ackRequired;
        MetroFramework.Controls.MetroTextBox tb_NCName;
        MetroFramework.Controls.MetroCheckBox cb_issueConfirmedNotifications;
        MetroFramework.Controls.MetroTextBox tb_destTransitions;
        MetroFramework.Controls.MetroTextBox tb_destValidDays;
        MetroFramework.Controls.MetroTextBox tb_destInstanceNumber;
        MetroFramework.Controls.MetroTextBox tb_destNetNumber;
        MetroFramework.Controls.MetroTextBox tb_destName;
        MetroFramework.Controls.MetroLabel label35;
        MetroFramework.Controls.MetroTextBox tb_destIPPort;
        MetroFramework.Controls.MetroLabel label6;
        MetroFramework.Controls.MetroLabel label7;
        MetroFramework.Controls.MetroLabel label2;
        MetroFramework.Controls.MetroLabel label13;
        MetroFramework.Controls.MetroLabel label12;
        MetroFramework.Controls.MetroLabel label11;
        MetroFramework.Controls.MetroLabel label10;
        MetroFramework.Controls.MetroLabel label5;
        MetroFramework.Controls.MetroLabel label15;
        MetroFramework.Controls.MetroLabel label19;
        MetroFramework.Controls.MetroLabel label17;
        MetroFramework.Controls.MetroLabel l_destAddress;
        MetroFramework.Controls.MetroLabel label20;
        MetroFramework.Controls.MetroLabel lprior3;
        MetroFramework.Controls.MetroLabel lprior2;
        MetroFramework.Controls.MetroLabel lprior1;
        MetroFramework.Controls.MetroLabel l_port;
        MetroFramework.Controls.MetroLabel label1;
        MetroFramework.Controls.MetroCheckBox cb_broadcastOther;
        NumericBoxEx nb_destMacAddress;

        #region Events

        /// <summary>
        /// On load
        /// Sets BAC notification classes configuration on the GUI
        /// </summary>
        private void frmNC_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();

            SetCustomTooltips();
            // FillNCListBox selects the first entry, which raises lb_nc_SelectedIndexChanged and
            // loads that entry into the controls. This happens before change tracking is hooked up
            // below.
            FillNCListBox();
            this.tb_NCName.MaxLength = _maxnamelength;
            this.tb_destName.MaxLength = _maxnamelength;
            // Events for detecting change on form
            JalvirixUtils.CommonUtils.EventsChangedOnForm(this, new EventHandler(InputControls_OnChange));
            // Cleared after all load-time work, so a form that has just opened counts as
            // unmodified.
            this.formModified = false;
        }


        /// <summary>
        /// Save button click event
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            // Saving last selection
            if (needSaveDest)
                SaveCurrentDestSelection(currentSelectedDest);
            
            // The destination goes first, into the current entry's destination list. The entry
            // itself is rebuilt afterwards by SaveCurrentNCSelection from that same stored entry,
            // so both kinds of pending edits end up in _ncList before the dialog returns OK.
            if (needSaveNC)
                SaveCurrentNCSelection(currentSelectedNC);

            // Return DialogResult
            this.DialogResult = DialogResult.OK;
            // Close also ends a form that was not shown with ShowDialog, where setting
            // DialogResult alone would leave it open.
            this.Close();
        }

        /// <summary>
        /// Close button click event
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Return DialogResult
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion

        /// <summary>
        /// Constructor with NC configuration list and the maximum length for names
        /// </summary>
        /// <param name="nc">NC list</param>
        /// <param name="maxNameLength">maximum length for names</param>
        public frmNC(List<NotificationClassObject> nc, int maxNameLength)
        {
            base.Owner = Program.GetMainForm(null);
            // Each incoming entry is added as a new object built with the NotificationClassObject
            // copy constructor, so the form works on its own List instance rather than the
            // caller's.
            this._ncList = new List<NotificationClassObject>();
            foreach (NotificationClassObject nco in nc)
            {
                this._ncList.Add(new NotificationClassObject(nco));
            }
               
            this._maxnamelength = maxNameLength;
            this.deletedNC = new List<int>();
            // The fields above are set before the controls are built, so designer-time events that
            // reach the handlers already find _ncList and deletedNC.
            InitializeComponent();

            // Track Event on analytics
            JalvirixAnalytics.TrackScreen(this.Name);
        }

        /// <summary>
        /// Fills the notification class list with the notification's name
        /// </summary>
        private void FillNCListBox()
        {
            // Clears first so the method can run with items already present; each entry's Name
            // becomes one item, in _ncList order.
            this.lb_ncList.Items.Clear();
            // The placeholder panel takes p_nc's position, so the empty-list notice and the editor
            // occupy the same spot.
            this.p_NCEmpty.Location = this.p_nc.Location;

            foreach (NotificationClassObject nco in _ncList)
            {
                lb_ncList.Items.Add(nco.Name);
            }

            if (this.lb_ncList.Items.Count > 0)
            {
                // Setting SelectedIndex raises lb_nc_SelectedIndexChanged, which loads entry 0 and
                // makes p_nc visible.
                this.lb_ncList.SelectedIndex = 0;
                this.p_NCEmpty.Visible = false;
            }
            else
            {
                // nothing was selected
                this.p_nc.Visible = false;
                // With no entries there is nothing to load, so the editor panel is hidden and only
                // the placeholder shows.
                this.p_NCEmpty.Visible = true;
            }


        }

        /// <summary>
        /// Sets the tooltips of the buttons
        /// </summary>
        private void SetCustomTooltips()
        {
            // These resource strings are set after InitializeComponent, so they replace the
            // tooltips the designer assigned to the same controls.
            this.tt_nc.SetToolTip(this.b_addNC, Properties.Resources.tooltip_b_addNC);
            this.tt_nc.SetToolTip(this.b_removeNC, Properties.Resources.tooltip_b_removeNC);
            this.tt_nc.SetToolTip(this.tb_NCName, Properties.Resources.tooltip_tb_NCName);
            this.tt_nc.SetToolTip(this.nb_NCInstance, Properties.Resources.tooltip_tb_NCInstance);
            this.tt_nc.SetToolTip(this.b_addDestListItem, Properties.Resources.tooltip_b_addDest);
            this.tt_nc.SetToolTip(this.b_removeDestListItem, Properties.Resources.tooltip_b_removeDestListItem);
            this.tt_nc.SetToolTip(this.cb_ncFault, Properties.Resources.tooltip_cb_ncFault);
            this.tt_nc.SetToolTip(this.cb_ncNormal, Properties.Resources.tooltip_cb_ncNormal);
            this.tt_nc.SetToolTip(this.cb_ncOffNormal, Properties.Resources.tooltip_cb_ncOffNormal);
            this.tt_nc.SetToolTip(this.nb_priority1, Properties.Resources.tooltip_nb_priority1);
            this.tt_nc.SetToolTip(this.nb_priority2, Properties.Resources.tooltip_nb_priority2);
            this.tt_nc.SetToolTip(this.nb_priority3, Properties.Resources.tooltip_nb_priority3);
            this.tt_nc.SetToolTip(this.tb_destName, Properties.Resources.tooltip_tb_destName);
            this.tt_nc.SetToolTip(this.cb_transFault, Properties.Resources.tooltip_cb_transFault);
            this.tt_nc.SetToolTip(this.cb_transNormal, Properties.Resources.tooltip_cb_transNormal);
            this.tt_nc.SetToolTip(this.cb_transOffNormal, Properties.Resources.tooltip_cb_transOffNormal);
            this.tt_nc.SetToolTip(this.cb_destType, Properties.Resources.tooltip_cb_destType);
            this.tt_nc.SetToolTip(this.tb_destNetNumber, Properties.Resources.tooltip_tb_destNetNumber);
            this.tt_nc.SetToolTip(this.nb_destMacAddress, Properties.Resources.tooltip_bc_nb_destMACAddress);
            this.tt_nc.SetToolTip(this.tb_destOtherAddress, Properties.Resources.tooltip_tb_destOtherAddress);            
            this.tt_nc.SetToolTip(this.tb_destIPPort, Properties.Resources.tooltip_tb_destIPPort);
            this.tt_nc.SetToolTip(this.nb_destPort, Properties.Resources.tooltip_nb_destPort);
            this.tt_nc.SetToolTip(this.cb_globalBroadcast, Properties.Resources.tooltip_cb_globalBroadcast);
            this.tt_nc.SetToolTip(this.cb_broadcastMAC, Properties.Resources.tooltip_cb_broadcastMAC);
            this.tt_nc.SetToolTip(this.cb_broadcastIP, Properties.Resources.tooltip_cb_broadcastIP);
            this.tt_nc.SetToolTip(this.cb_broadcastOther, Properties.Resources.tooltip_cb_broadcastOther);
            this.tt_nc.SetToolTip(this.tb_destInstanceNumber, Properties.Resources.tooltip_tb_destInstanceNumber);
            this.tt_nc.SetToolTip(this.cb_monday, Properties.Resources.tooltip_cb_monday);
            this.tt_nc.SetToolTip(this.cb_tuesday, Properties.Resources.tooltip_cb_tuesday);
            this.tt_nc.SetToolTip(this.cb_wednesday, Properties.Resources.tooltip_cb_wednesday);
            this.tt_nc.SetToolTip(this.cb_thursday, Properties.Resources.tooltip_cb_thursday);
            this.tt_nc.SetToolTip(this.cb_friday, Properties.Resources.tooltip_cb_friday);
            this.tt_nc.SetToolTip(this.cb_saturday, Properties.Resources.tooltip_cb_saturday);
            this.tt_nc.SetToolTip(this.cb_sunday, Properties.Resources.tooltip_cb_sunday);
            this.tt_nc.SetToolTip(this.dtp_fromTime, Properties.Resources.tooltip_dtp_fromTime);
            this.tt_nc.SetToolTip(this.dtp_toTime, Properties.Resources.tooltip_dtp_toTime);
            this.tt_nc.SetToolTip(this.cb_issueConfirmedNotifications, Properties.Resources.tooltip_cb_issueConfirmedNotifications);
            this.tt_nc.SetToolTip(this.b_save, Properties.Resources.tooltip_b_save);
            this.tt_nc.SetToolTip(this.b_cancel, Properties.Resources.tooltip_b_cancel);
        }

        /// <summary>
        /// Signal that a control on the form have been changed without saving
        /// </summary>
        private void InputControls_OnChange(object sender, EventArgs e)
        {
            // Marks unsaved changes for the Escape handler; frmNC_Load wires it to the input
            // controls after the initial load.
            this.formModified = true;
        }

        /// <summary>
        /// After item has changed on notification class list, loads the selected configuration an fill the GUI
        /// </summary>
        private void lb_nc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // save current configuration before changing
            if(needSaveNC)
                SaveCurrentNCSelection(this.currentSelectedNC);

            // Destination edits belong to the entry being left, so they are saved while
            // currentSelectedNC still points at it.
            if(needSaveDest)
                SaveCurrentDestSelection(this.currentSelectedDest);

            // Pending destination edits were just saved, so the flag is cleared before the new
            // entry's destinations are loaded.
            needSaveDest = false;

            // Loading sets the controls' text, which raises ControlTextChanged; that is why
            // needSaveNC is reset only after this call and the index update.
            this.LoadNCConfiguration(this.lb_ncList.SelectedIndex);
            this.currentSelectedNC = this.lb_ncList.SelectedIndex;
            needSaveNC = false;
            
            // Make controls visible only if we have an item selected
            if (lb_ncList.SelectedIndex != -1)
            {   
                this.p_nc.Visible = true;
            }
            else
            {
                this.p_nc.Visible = false;
                
            }


            // An entry may have no destinations; in that case the destination panel stays hidden.
            if (lb_destContained.Items.Count > 0)
            {
                // Selecting the first destination raises lb_destContained_SelectedIndexChanged,
                // which loads it and shows p_destination.
                lb_destContained.SelectedIndex = 0;
            }
            else
            {
                // in case of empty notification class
                p_destination.Visible = false;
                
            }

        }


        /// <summary>
        /// Loads a Bac notification class configuration for modify it on GUI
        /// </summary>
        /// <param name="selectedIndex">index of notification class</param>
        private void LoadNCConfiguration(int selectedIndex)
        {
            // Copies entry selectedIndex into the notification class controls. AckRequired is
            // shown as a number and also spread over the check boxes and menu items. Priority must
            // hold at least three values.
            this.tb_NCName.Text = _ncList[selectedIndex].Name;
            this.nb_NCInstance.Value = _ncList[selectedIndex].BacInstance;
            this.tb_ackRequired.Text = _ncList[selectedIndex].AckRequired.ToString();
            SetACKCheckBoxes(_ncList[selectedIndex].AckRequired);
            SetACKContextMenuElements(_ncList[selectedIndex].AckRequired);
            this.nb_priority1.Value = _ncList[selectedIndex].Priority[0];
            this.nb_priority2.Value = _ncList[selectedIndex].Priority[1];
            this.nb_priority3.Value = _ncList[selectedIndex].Priority[2];
            // The destination list box is rebuilt here without selecting anything;
            // lb_nc_SelectedIndexChanged picks the first destination afterwards.
            this.lb_destContained.Items.Clear();
            foreach (BacNetDestination bacDest in _ncList[selectedIndex].BacDestinationArray)
            {
                this.lb_destContained.Items.Add(bacDest.Name);
            }
        }

        /// <summary>
        /// Saves the modified configuration of a Bac notification class
        /// </summary>
        /// <param name="saveIndex"></param>
        private void SaveCurrentNCSelection(int saveIndex)
        {
            // Starts from the stored entry through its copy constructor, overwrites the values the
            // notification class controls edit, and replaces slot saveIndex with the result.
            NotificationClassObject nc = new NotificationClassObject(_ncList[saveIndex]);
            nc.Name = this.tb_NCName.Text;
            nc.ConfigID = _ncList[saveIndex].ConfigID;
            nc.BacInstance = (int)this.nb_NCInstance.Value;
            // The object id places 15 above a 22-bit instance: "1111" followed by 22 zeros is 15
            // << 22 = 62914560, so instance 7 gives 62914567. nb_NCInstance tops out at 4194303,
            // the largest 22-bit value, so the instance stays in the low bits.
            string binary = Convert.ToString(15, 2);
            binary += "0000000000000000000000";
            nc.ObjectId = Convert.ToInt32(binary, 2) + nc.BacInstance;
            // tb_ackRequired is read-only; its text is the decimal number written by
            // LoadNCConfiguration or by the acknowledgement handlers.
            nc.AckRequired = Convert.ToInt32(this.tb_ackRequired.Text);
            nc.TypeIndex = BacnetType.NC;
            // A fresh array is assigned, so these values never write into the array of the entry
            // being replaced.
            nc.Priority = new int[3];
            nc.Priority[0] = (int)this.nb_priority1.Value;
            nc.Priority[1] = (int)this.nb_priority2.Value;
            nc.Priority[2] = (int)this.nb_priority3.Value;
            _ncList[saveIndex] = nc;
        }


        /// <summary>
        /// Loads the configuration of a BAC destination from a conifguration list from a notification class all over the GUI
        /// </summary>
        /// <param name="currentSelectedDestination">index of destination in the configuration list</param>
        private void LoadDestinationConfiguration(int currentSelectedDestination)
        {
            // Copies destination currentSelectedDestination of entry currentSelectedNC into the
            // controls. An index of -1, as after a list box is emptied, makes the first lookup
            // throw; the catch logs the error and leaves the controls as they were.
            try
            {
                this.tb_destName.Text = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].Name;
                this.tb_destTransitions.Text = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].Transitions.ToString();
                SetTransitionsCheckBoxes(_ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].Transitions);
                SetTransitionsContextMenuElements(_ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].Transitions);
                this.cb_issueConfirmedNotifications.Checked = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].IssueConfirmedNotifications;

                this.tb_destValidDays.Text = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].ValidDays.ToString();
                SetValidDaysCheckBoxes(_ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].ValidDays);
                SetValidDaysContextMenuElements(_ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].ValidDays);
                
                this.dtp_fromTime.Value = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].FromTime;
                this.dtp_toTime.Value = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].ToTime;
                
                // The combo index comes straight from the enum value, so the four combo items must
                // follow the BacRecipientType order. The change raises
                // cb_destType_SelectedIndexChanged, which rearranges the address panels.
                this.cb_destType.SelectedIndex = (int)_ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].RecipientType;


                // All address forms are filled whatever the type is, so hidden panels still hold
                // this destination's values if the user switches type.
                this.nb_destMacAddress.Value = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].RecipientAddressMSTP;
                this.tb_destIPPort.Text = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].RecipientAddressIP;
                this.nb_destPort.Value = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].RecipientAddressPort;

                this.tb_destNetNumber.Text = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].RecipientNetworkNumber.ToString();
                this.tb_destInstanceNumber.Text = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].RecipientInstance.ToString();

                this.cb_globalBroadcast.Checked = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].IsGlobalBroadcast;
                this.cb_broadcastMAC.Checked = _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].IsBroadcast;
                // The other-address bytes are shown as text; SaveCurrentDestSelection turns that
                // text back into bytes with StringToByteArray.
                this.tb_destOtherAddress.Text = QuameTix.JalvirixUtils.TypeUtils.ByteArrayToString(_ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination].RecipientOtherAddress);

            }
            catch(Exception e)
            {
                JalvirixLog.WriteError(e);
            }


        }

        /// <summary>
        /// Stores on configuration of a destination the selected destination element on GUI
        /// </summary>
        /// <param name="currentSelectedDestination"></param>
        private void SaveCurrentDestSelection(int currentSelectedDestination)
        {
            // Builds a new destination solely from the controls, so any BacNetDestination field
            // not set here keeps the default of a new object, and RecipientID is written as 0
            // every time.
            BacNetDestination dest = new BacNetDestination();
            dest.Name = this.tb_destName.Text;
            dest.IssueConfirmedNotifications = this.cb_issueConfirmedNotifications.Checked;
            dest.FromTime = this.dtp_fromTime.Value;
            dest.ToTime = this.dtp_toTime.Value;
            // Convert.ToInt32 throws on non-numeric text. The valid-days and transitions boxes are
            // read-only and filled by the flag handlers; the instance and network number boxes
            // have Validating handlers that hold focus until they contain an integer.
            dest.ValidDays = Convert.ToInt32(tb_destValidDays.Text);
            dest.Transitions = Convert.ToInt32(this.tb_destTransitions.Text);
            // This is the inverse of the cast in LoadDestinationConfiguration, so the combo order
            // and the enum order must match.
            dest.RecipientType = (BacRecipientType)this.cb_destType.SelectedIndex;


            dest.RecipientInstance = Convert.ToInt32(this.tb_destInstanceNumber.Text);
            dest.RecipientNetworkNumber = Convert.ToInt32(this.tb_destNetNumber.Text);
            dest.IsGlobalBroadcast = this.cb_globalBroadcast.Checked;
            dest.IsBroadcast = this.cb_broadcastMAC.Checked; 
            dest.RecipientID = 0;
            dest.RecipientAddressMSTP = (int)this.nb_destMacAddress.Value;
            dest.RecipientAddressIP = this.tb_destIPPort.Text;
            dest.RecipientAddressPort = (int)this.nb_destPort.Value;
            // Each pair of hex digits becomes one byte; an empty box gives an empty array.
            dest.RecipientOtherAddress = StringToByteArray(this.tb_destOtherAddress.Text);

            // Writes into entry currentSelectedNC, not the entry the list box shows now, which
            // matters when this runs from inside a selection change.
            _ncList[currentSelectedNC].BacDestinationArray[currentSelectedDestination] = dest;
            

        }

        /// <summary>
        /// Packs the three acknowledgement menu items into a number, with array index 0 as the
        /// highest of eight bits. Off-normal adds 128, fault 64 and normal 32, so off-normal plus
        /// normal gives 10100000 = 160.
        /// </summary>
        private int GetAckRequiredFromCM()
        {
            char[] binVal = {'0', '0', '0', '0', '0', '0', '0', '0'};
            if (this.tsmi_offNormal.Checked)
            {
                binVal[0] = '1';
            }
            if (this.tsmi_fault.Checked)
            {
                binVal[1] = '1';
            }
            if (this.tsmi_normal.Checked)
            {
                binVal[2] = '1';
            }

            // Parsing the eight characters in base 2 leaves the lowest five bits at zero.
            return Convert.ToInt32(new string(binVal), 2);
        }

        /// <summary>
        /// Follows the same steps as lb_destContained_SelectedIndexChanged: it saves pending
        /// destination edits under the old index and then loads the destination now selected.
        /// </summary>
        private void lb_destList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (needSaveDest)
                SaveCurrentDestSelection(this.currentSelectedDest);

            
            this.currentSelectedDest = this.lb_destContained.SelectedIndex;
            LoadDestinationConfiguration(this.currentSelectedDest);

            if (lb_destContained.SelectedIndex != -1)
            {
                p_destination.Visible = true;
            }
            
        }

        #region Menus


        /// <summary>
        /// Parses two hex digits at every even start index, so "0A1B" gives {0x0A, 0x1B}. Text of
        /// odd length makes the final Substring run past the end and throw.
        /// </summary>
        private byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        /// <summary>
        /// Sets the context menu items checked given the transitions number
        /// </summary>
        /// <param name="transitions"></param>
        private void SetTransitionsContextMenuElements(int transitions)
        {
            // Padding to eight digits makes index 0 the 128 bit. For example, 96 becomes 01100000,
            // which checks fault and normal but not off-normal. A value of 256 or more has more
            // than eight digits and shifts every index.
            String binAckType = Convert.ToString(transitions, 2).PadLeft(8, '0');

            if (binAckType[0] == '1')
            {
                this.tsmi_transOffNormal.Checked = true;
            }
            else
            {
                this.tsmi_transOffNormal.Checked = false;
            }
            if (binAckType[1] == '1')
            {
                this.tsmi_transFault.Checked = true;
            }
            else
            {
                this.tsmi_transFault.Checked = false;
            }
            if (binAckType[2] == '1')
            {
                this.tsmi_transNormal.Checked = true;
            }
            else
            {
                this.tsmi_transNormal.Checked = false;
            }
        }

        /// <summary>
        /// Uses the same decoding as the menu method. Each box that changes raises
        /// TransitionChanged, which rewrites tb_destTransitions from the boxes, so once the third
        /// box is set the text again equals transitions.
        /// </summary>
        private void SetTransitionsCheckBoxes(int transitions)
        {
            String binAckType = Convert.ToString(transitions, 2).PadLeft(8, '0');

            if (binAckType[0] == '1')
            {
                this.cb_transOffNormal.Checked = true;
            }
            else
            {
                this.cb_transOffNormal.Checked = false;
            }
            if (binAckType[1] == '1')
            {
                this.cb_transFault.Checked = true;
            }
            else
            {
                this.cb_transFault.Checked = false;
            }
            if (binAckType[2] == '1')
            {
                this.cb_transNormal.Checked = true;
            }
            else
            {
                this.cb_transNormal.Checked = false;
            }
        }


        /// <summary>
        /// Sets the context menu items checked given the valid days number
        /// </summary>
        /// <param name="validDays"></param>
        private void SetValidDaysContextMenuElements(int validDays)
        {
            // Monday is the 128 bit and each later day one bit lower, down to Sunday at 2; the
            // lowest bit belongs to no day. Monday to Friday is 11111000 = 248.
            String binAckType = Convert.ToString(validDays, 2).PadLeft(8, '0');

            if (binAckType[0] == '1')
            {
                this.tsmi_monday.Checked = true;
            }
            else
            {
                this.tsmi_monday.Checked = false;
            }
            if (binAckType[1] == '1')
            {
                this.tsmi_tuesday.Checked = true;
            }
            else
            {
                this.tsmi_tuesday.Checked = false;
            }
            if (binAckType[2] == '1')
            {
                this.tsmi_wednesday.Checked = true;
            }
            else
            {
                this.tsmi_wednesday.Checked = false;
            }
            if (binAckType[3] == '1')
            {
                this.tsmi_thursday.Checked = true;
            }
            else
            {
                this.tsmi_thursday.Checked = false;
            }
            if (binAckType[4] == '1')
            {
                this.tsmi_friday.Checked = true;
            }
            else
            {
                this.tsmi_friday.Checked = false;
            }
            if (binAckType[5] == '1')
            {
                this.tsmi_saturday.Checked = true;
            }
            else
            {
                this.tsmi_saturday.Checked = false;
            }
            if (binAckType[6] == '1')
            {
                this.tsmi_sunday.Checked = true;
            }
            else
            {
                this.tsmi_sunday.Checked = false;
            }
        }

        /// <summary>
        /// Each box that changes raises ValidDaysChanged, which rewrites tb_destValidDays and sets
        /// the valid-days menu items from the boxes again.
        /// </summary>
        private void SetValidDaysCheckBoxes(int validDays)
        {
            String binAckType = Convert.ToString(validDays, 2).PadLeft(8, '0');

            if (binAckType[0] == '1')
            {
                this.cb_monday.Checked = true;
            }
            else
            {
                this.cb_monday.Checked = false;
            }
            if (binAckType[1] == '1')
            {
                this.cb_tuesday.Checked = true;
            }
            else
            {
                this.cb_tuesday.Checked = false;
            }
            if (binAckType[2] == '1')
            {
                this.cb_wednesday.Checked = true;
            }
            else
            {
                this.cb_wednesday.Checked = false;
            }
            if (binAckType[3] == '1')
            {
                this.cb_thursday.Checked = true;
            }
            else
            {
                this.cb_thursday.Checked = false;
            }
            if (binAckType[4] == '1')
            {
                this.cb_friday.Checked = true;
            }
            else
            {
                this.cb_friday.Checked = false;
            }
            if (binAckType[5] == '1')
            {
                this.cb_saturday.Checked = true;
            }
            else
            {
                this.cb_saturday.Checked = false;
            }
            if (binAckType[6] == '1')
            {
                this.cb_sunday.Checked = true;
            }
            else
            {
                this.cb_sunday.Checked = false;
            }
        }

        /// <summary>
        /// Sets the context menu items checked given the ackrequired number
        /// </summary>
        /// <param name="ackRequired"></param>
        private void SetACKContextMenuElements(int ackRequired)
        {
            // Uses the same layout as GetAckRequiredFromCM: 192 is 11000000 and checks off-normal
            // and fault.
            String binAckType = Convert.ToString(ackRequired, 2).PadLeft(8, '0');

            if (binAckType[0] == '1')
            {
                this.tsmi_offNormal.Checked = true;
            }
            else
            {
                this.tsmi_offNormal.Checked = false;
            }
            if (binAckType[1] == '1')
            {
                this.tsmi_fault.Checked = true;
            }
            else
            {
                this.tsmi_fault.Checked = false;
            }
            if (binAckType[2] == '1')
            {
                this.tsmi_normal.Checked = true;
            }
            else
            {
                this.tsmi_normal.Checked = false;
            }
        }

        /// <summary>
        /// Each box that changes raises AckRequiredChanged, which recomputes tb_ackRequired and the
        /// menu items from the boxes.
        /// </summary>
        private void SetACKCheckBoxes(int ackRequired)
        {
            String binAckType = Convert.ToString(ackRequired, 2).PadLeft(8, '0');

            if (binAckType[0] == '1')
            {
                this.cb_ncOffNormal.Checked = true;
            }
            else
            {
                this.cb_ncOffNormal.Checked = false;
            }
            if (binAckType[1] == '1')
            {
                this.cb_ncFault.Checked = true;
            }
            else
            {
                this.cb_ncFault.Checked = false;
            }
            if (binAckType[2] == '1')
            {
                this.cb_ncNormal.Checked = true;
            }
            else
            {
                this.cb_ncNormal.Checked = false;
            }
        }

         #endregion

        /// <summary>
        /// Adds a default entry, rebuilds the list, and selects the new last item. That selection
        /// raises lb_nc_SelectedIndexChanged, which saves the edits of the entry being left and
        /// loads the new one.
        /// </summary>
        private void b_Add_Click(object sender, EventArgs e)
        {
            // Verify we can add
            if (!CreateNotificationClass())
                return;

            this.lb_ncList.Items.Clear();
            foreach (NotificationClassObject nc in _ncList)
            {
                this.lb_ncList.Items.Add(nc.Name);
            }
            this.lb_ncList.SelectedIndex = this._ncList.Count - 1;

            // Reverses the empty-list state set by FillNCListBox or by removing the last entry.
            this.p_nc.Enabled = true;
            this.p_NCEmpty.Visible = false;


        }
        /// <summary>
        /// Appends an entry with default values and returns true. It returns false, after a
        /// message, when MAX_NC entries already exist.
        /// </summary>
        private bool CreateNotificationClass()
        {
            if (this._ncList.Count >= MAX_NC)
            {
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_maxNC, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            NotificationClassObject nc = new NotificationClassObject();
            // Name and ConfigID come from the current count: with three entries, the new one is
            // Notification_Class_3 with ConfigID 3.
            nc.Name = "Notification_Class_" + _ncList.Count.ToString();
            nc.ConfigID = _ncList.Count;
            nc.AckRequired = 0;
            int inst = 0;
            // The instance is chosen by JalvirixBACnet.GetNextBACInstance from the existing
            // entries, with 0 as the starting value.
            nc.BacInstance = JalvirixBACnet.GetNextBACInstance(inst, this._ncList);
            nc.TypeIndex = BacnetType.NC;
            // Uses the same object id formula as SaveCurrentNCSelection; instance 0 gives
            // 62914560.
            string binary = Convert.ToString(15, 2);
            binary += "0000000000000000000000";
            nc.ObjectId = Convert.ToInt32(binary, 2) + nc.BacInstance;
            // Every priority starts at 140, within the 0 to 255 range of the priority boxes.
            int[] prio = {140, 140, 140};
            nc.Priority = prio;
            nc.BacDestinationArray = new List<BacNetDestination>();
            _ncList.Add(nc);
            return true;
        }

        /// <summary>
        /// Removes by index only; the callers rebuild the list box themselves.
        /// </summary>
        private void DeleteNotificationClass(int ncIndex)
        {
            _ncList.RemoveAt(ncIndex);
        }


        /// <summary>
        /// Clicking the read-only acknowledgement box opens its menu at the mouse pointer.
        /// </summary>
        private void tb_pwd_Click(object sender, EventArgs e)
        {
            this.mc_ackRequired.Show(Cursor.Position);
        }

        #region ackrequire table

        /// <summary>
        /// Closing event. If any item was clicked, it is canceled so the context menu does not close
        /// </summary>
        private void mc_ackRequired_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // The flag set by ItemClicked makes this close attempt the one caused by that click;
            // cancelling it keeps the menu open for more toggles.
            if (hasChanged)
            {
                hasChanged = false;
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Recomputes the acknowledgement number from the menu alone; the check boxes are not
        /// touched here. With fault already checked, clicking normal gives 01100000 = 96.
        /// </summary>
        private void mc_ackRequired_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            hasChanged = true;
            // Blanking the box raises ControlTextChanged; the final number is written at the end.
            this.tb_ackRequired.Text = "";
            ToolStripMenuItem itemClicked = (ToolStripMenuItem)e.ClickedItem;
            char[] binAckType = { '0', '0', '0', '0', '0', '0', '0', '0' };

            // The clicked item is about to toggle its state, the others keep it
            if (this.tsmi_offNormal == itemClicked && !this.tsmi_offNormal.Checked)
            {
                binAckType[0] = '1';
            }
            else if (this.tsmi_offNormal != itemClicked && this.tsmi_offNormal.Checked)
            {
                binAckType[0] = '1';
            }

            if (this.tsmi_fault == itemClicked && !this.tsmi_fault.Checked)
            {
                binAckType[1] = '1';
            }
            else if (this.tsmi_fault != itemClicked && this.tsmi_fault.Checked)
            {
                binAckType[1] = '1';
            }

            if (this.tsmi_normal == itemClicked && !this.tsmi_normal.Checked)
            {
                binAckType[2] = '1';
            }
            else if (this.tsmi_normal != itemClicked && this.tsmi_normal.Checked)
            {
                binAckType[2] = '1';
            }


            // Transform the new array into integer
            String s = new string(binAckType);
            
            // Writing the number raises ControlTextChanged, which marks the entry for saving.
            this.tb_ackRequired.Text = Convert.ToInt32(s, 2).ToString();
        }

        #endregion

        /// <summary>
        /// Opens the valid-days menu at the pointer when the read-only valid-days box is clicked.
        /// </summary>
        private void metroTextBox5_Click(object sender, EventArgs e)
        {
            this.mc_validDays.Show(Cursor.Position);
        }

        #region Valid days table
        /// <summary>
        /// Closing event. If any item was clicked, it is canceled so the context menu does not close
        /// </summary>
        private void mc_validDays_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Works like mc_ackRequired_Closing and shares its hasChanged flag.
            if (hasChanged)
            {
                hasChanged = false;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Event on clicking over an element of the valid days context menu. Closing event check if there have been any change
        /// </summary>
        private void mc_validDays_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Recomputes valid days from the menu only. With Monday checked, clicking Sunday gives
            // 10000010 = 130.
            hasChanged = true;
            this.tb_destValidDays.Text = "";
            ToolStripMenuItem itemClicked = (ToolStripMenuItem)e.ClickedItem;
            char[] binAckType = { '0', '0', '0', '0', '0', '0', '0', '0' };

            // The clicked item is about to toggle its state, the others keep it
            if (this.tsmi_monday == itemClicked && !this.tsmi_monday.Checked)
            {
                binAckType[0] = '1';
            }
            else if (this.tsmi_monday != itemClicked && this.tsmi_monday.Checked)
            {
                binAckType[0] = '1';
            }

            if (this.tsmi_tuesday == itemClicked && !this.tsmi_tuesday.Checked)
            {
                binAckType[1] = '1';
            }
            else if (this.tsmi_tuesday != itemClicked && this.tsmi_tuesday.Checked)
            {
                binAckType[1] = '1';
            }

            if (this.tsmi_wednesday == itemClicked && !this.tsmi_wednesday.Checked)
            {
                binAckType[2] = '1';
            }
            else if (this.tsmi_wednesday != itemClicked && this.tsmi_wednesday.Checked)
            {
                binAckType[2] = '1';
            }

            if (this.tsmi_thursday == itemClicked && !this.tsmi_thursday.Checked)
            {
                binAckType[3] = '1';
            }
            else if (this.tsmi_thursday != itemClicked && this.tsmi_thursday.Checked)
            {
                binAckType[3] = '1';
            }

            if (this.tsmi_friday == itemClicked && !this.tsmi_friday.Checked)
            {
                binAckType[4] = '1';
            }
            else if (this.tsmi_friday != itemClicked && this.tsmi_friday.Checked)
            {
                binAckType[4] = '1';
            }

            if (this.tsmi_saturday == itemClicked && !this.tsmi_saturday.Checked)
            {
                binAckType[5] = '1';
            }
            else if (this.tsmi_saturday != itemClicked && this.tsmi_saturday.Checked)
            {
                binAckType[5] = '1';
            }

            if (this.tsmi_sunday == itemClicked && !this.tsmi_sunday.Checked)
            {
                binAckType[6] = '1';
            }
            else if (this.tsmi_sunday != itemClicked && this.tsmi_sunday.Checked)
            {
                binAckType[6] = '1';
            }


            // Transform the new array into integer
            String s = new string(binAckType);

            // Writing the text raises TextChangedDestination, which marks the destination for
            // saving.
            this.tb_destValidDays.Text = Convert.ToInt32(s, 2).ToString();
        }

        #endregion

        /// <summary>
        /// Shows only the address panels that the selected recipient type uses, and moves the
        /// visible one into the place of a hidden one so no gap is left. Device takes p_netNumber's
        /// spot; IP and other take p_macAddress's spot; MSTP keeps the designer layout.
        /// </summary>
        private void cb_destType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(this.cb_destType.SelectedIndex == (int)BacRecipientType.DEVICE)
            {
                
                this.p_netNumber.Visible = false;
                this.p_macAddress.Visible = false;
                this.p_ipPort.Visible = false;                
                this.p_otherAddress.Visible = false;
                this.p_device.Visible = true;

                // The network number panel is hidden for device recipients, so the instance panel
                // takes its position.
                this.p_device.Location = this.p_netNumber.Location;

            }
            else if (this.cb_destType.SelectedIndex == (int)BacRecipientType.IP)
            {
                this.p_netNumber.Visible = true;
                this.p_ipPort.Visible = true;
                this.p_macAddress.Visible = false;
                this.p_otherAddress.Visible = false;
                this.p_device.Visible = false;

                this.p_ipPort.Location = this.p_macAddress.Location;   
            }
            else if (this.cb_destType.SelectedIndex == (int)BacRecipientType.MSTP)
            {
                this.p_netNumber.Visible = true;
                this.p_ipPort.Visible = false;
                this.p_macAddress.Visible = true;
                this.p_device.Visible = false;
                this.p_otherAddress.Visible = false;

            }
            else if (this.cb_destType.SelectedIndex == (int)BacRecipientType.OTHER)
            {
                this.p_netNumber.Visible = true;
                this.p_ipPort.Visible = false;
                this.p_macAddress.Visible = false;
                this.p_device.Visible = false;
                this.p_otherAddress.Visible = true;

                this.p_otherAddress.Location = this.p_macAddress.Location;  
             }
        }

        /// <summary>
        /// Changes on the notification class controls
        /// </summary>
        private void ControlTextChanged(object sender, EventArgs e)
        {
            // Wired to tb_NCName, tb_ackRequired, nb_priority1, nb_priority2 and nb_priority3.
            needSaveNC = true;
        }

        /// <summary>
        /// Opens the transitions menu at the pointer when the read-only transitions box is clicked.
        /// </summary>
        private void tb_destTransitions_Click(object sender, EventArgs e)
        {
            this.mc_transitions.Show(Cursor.Position);
        }

        #region Transitions table

        /// <summary>
        /// Event on clicking over an element of the transitions context menu. Closing event check if there have been any change
        /// </summary>
        private void mc_transitions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Recomputes transitions from the menu only; the transition check boxes are not
            // updated here. With off-normal checked, clicking fault gives 11000000 = 192.
            hasChanged = true;
            this.tb_destTransitions.Text = "";
            ToolStripMenuItem itemClicked = (ToolStripMenuItem)e.ClickedItem;
            char[] binTransitions = { '0', '0', '0', '0', '0', '0', '0', '0' };

            // The clicked item is about to toggle its state, the others keep it
            if (this.tsmi_transOffNormal == itemClicked && !this.tsmi_transOffNormal.Checked)
            {
                binTransitions[0] = '1';
            }
            else if (this.tsmi_transOffNormal != itemClicked && this.tsmi_transOffNormal.Checked)
            {
                binTransitions[0] = '1';
            }

            if (this.tsmi_transFault == itemClicked && !this.tsmi_transFault.Checked)
            {
                binTransitions[1] = '1';
            }
            else if (this.tsmi_transFault != itemClicked && this.tsmi_transFault.Checked)
            {
                binTransitions[1] = '1';
            }

            if (this.tsmi_transNormal == itemClicked && !this.tsmi_transNormal.Checked)
            {
                binTransitions[2] = '1';
            }
            else if (this.tsmi_transNormal != itemClicked && this.tsmi_transNormal.Checked)
            {
                binTransitions[2] = '1';
            }

            // Transform the new array into integer
            String s = new string(binTransitions);

            // Writing the text raises TextChangedDestination, so the change is saved with the
            // destination.
            this.tb_destTransitions.Text = Convert.ToInt32(s, 2).ToString();
        }

        /// <summary>
        /// Closing event. If any item was clicked, it is canceled so the context menu does not close
        /// </summary>
        private void mc_transitions_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Works like the other two Closing handlers and shares their hasChanged flag.
            if (hasChanged)
            {
                hasChanged = false;
                e.Cancel = true;
            }
        }

        #endregion

        /// <summary>
        /// Changes on the destination controls
        /// </summary>
        private void TextChangedDestination(object sender, EventArgs e)
        {
            // Wired to the destination name, transitions, valid days, instance, network number,
            // port, times and type controls.
            needSaveDest = true;
        }

        private void b_removeNC_Click(object sender, EventArgs e)
        {
            // Verify something is selected
            if (lb_ncList.SelectedItem != null)
            {
                // Taken before anything changes the selection, so the position can be restored
                // next to the removed item.
                int ss = this.lb_ncList.SelectedIndex;

                // save changes
                if (needSaveDest)
                    SaveCurrentDestSelection(currentSelectedDest);

                if (needSaveNC)
                    SaveCurrentNCSelection(currentSelectedNC);

                // Cleared before the list is rebuilt. Reselecting raises
                // lb_nc_SelectedIndexChanged, and with the flags still set it would write the
                // controls into whichever entry currentSelectedNC names after the removal has
                // shifted the indexes.
                needSaveDest = false;
                needSaveNC = false;

                //Add to list of deleted NC
                this.deletedNC.Add(_ncList[ss].BacInstance);

                // The list box selection still equals ss here, because the list has not been
                // rebuilt yet.
                DeleteNotificationClass(lb_ncList.SelectedIndex);

                this.lb_ncList.Items.Clear();
                foreach (NotificationClassObject nc in _ncList)
                {
                    this.lb_ncList.Items.Add(nc.Name);
                }

                // Removing index 2 selects index 1; removing index 0 selects the new first item,
                // if there is one. Either way the selection handler loads that entry.
                if (ss > 0)
                {
                    this.lb_ncList.SelectedIndex = ss - 1;
                }
                else if (lb_ncList.Items.Count > 0)
                {
                    this.lb_ncList.SelectedIndex = 0;
                }

                // After the last entry is removed, the placeholder replaces the editor.
                if (_ncList.Count == 0)
                {
                    this.p_nc.Visible = false;
                    this.p_NCEmpty.Visible = true;
                }
                
            }
        }

        private void b_removeDestListItem_Click(object sender, EventArgs e)
        {
            // Verify something is selected
            if (lb_destContained.SelectedItem != null)
            {
                // Kept so the neighbouring destination can be selected after the list is rebuilt.
                int ss = this.lb_destContained.SelectedIndex;

                // save changes
                if (needSaveDest)
                    SaveCurrentDestSelection(currentSelectedDest);

                // Pending edits are already saved, so the reselect below must not save them again
                // into a shifted index.
                needSaveDest = false;

                
                // After the NC selection handler has run, lb_ncList.SelectedIndex equals
                // currentSelectedNC, so the removal targets the entry being shown.
                DeleteBACDestination(this.lb_ncList.SelectedIndex, this.lb_destContained.SelectedIndex);


                this.lb_destContained.Items.Clear();
                // The list box is rebuilt from the entry's remaining destinations, so positions
                // line up with BacDestinationArray again.
                foreach (BacNetDestination nc in _ncList[currentSelectedNC].BacDestinationArray)
                {
                    this.lb_destContained.Items.Add(nc.Name);
                }

                // Removing index 1 selects index 0; removing index 0 selects the new first
                // destination, if there is one.
                if (ss > 0)
                {
                    this.lb_destContained.SelectedIndex = ss - 1;
                }
                else if (lb_destContained.Items.Count > 0)
                {
                    this.lb_destContained.SelectedIndex = 0;
                }
                
                // With no destinations left, there is nothing to show in the destination panel.
                if (_ncList[currentSelectedNC].BacDestinationArray.Count==0)
                {
                   this.p_destination.Visible = false;
                }


            }
        }

        private void DeleteBACDestination(int ncSelectedIndex, int destSelectedIndex)
        {
            // Removes by index only; b_removeDestListItem_Click rebuilds the list box afterwards.
            this._ncList[ncSelectedIndex].BacDestinationArray.RemoveAt(destSelectedIndex);
        }

        /// <summary>
        /// Wired to tb_destInstanceNumber. It keeps focus there while the text is not an int, for
        /// example "12a" or an empty box, because SaveCurrentDestSelection converts that text with
        /// Convert.ToInt32.
        /// </summary>
        private void Numeric_Validating(object sender, CancelEventArgs e)
        {
            int i = 0;
            MetroFramework.Controls.MetroTextBox textbox = (MetroFramework.Controls.MetroTextBox)sender;
            if (!int.TryParse(textbox.Text, out i))
            {
                MetroFramework.MetroMessageBox.Show(this, Properties.Resources.message_numericValue, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }



        /// <summary>
        /// The save runs whether or not the flag is set, so a rename reaches _ncList as soon as
        /// focus leaves the box.
        /// </summary>
        private void tb_NCName_Leave(object sender, EventArgs e)
        {
            //if this was modified, save changes in variable _ncList

            SaveCurrentNCSelection(currentSelectedNC);

            // Pending destination edits are saved before the entry is reloaded below, which would
            // otherwise overwrite the destination controls.
            if (needSaveDest)
            {
                SaveCurrentDestSelection(currentSelectedDest);
            }
            needSaveDest = false;
            // Reloading sets the controls' text, which raises ControlTextChanged; needSaveNC is
            // therefore reset last.
            LoadNCConfiguration(this.lb_ncList.SelectedIndex);
            this.currentSelectedNC = this.lb_ncList.SelectedIndex;

            // Rebuilt so the list box shows the new name; reselecting currentSelectedNC below
            // restores the position.
            this.lb_ncList.Items.Clear();
            foreach (NotificationClassObject ncObj in _ncList)
            {
                lb_ncList.Items.Add(ncObj.Name);
            }

            this.lb_ncList.SelectedIndex = this.currentSelectedNC;

            // it is saved
            needSaveNC = false;
        }

        /// <summary>
        /// Applies the tb_NCName_Leave steps to the destination name, then also saves pending entry
        /// edits and reloads the entry's controls.
        /// </summary>
        private void tb_destName_Leave(object sender, EventArgs e)
        {
            //if this was modified, save changes in variable _ncList
            SaveCurrentDestSelection(currentSelectedDest);
            LoadDestinationConfiguration(lb_destContained.SelectedIndex);
            this.currentSelectedDest = this.lb_destContained.SelectedIndex;

            this.lb_destContained.Items.Clear();
            // Rebuilt so the destination list shows the new name at the same position.
            foreach (BacNetDestination destObj in _ncList[currentSelectedNC].BacDestinationArray)
            {
                lb_destContained.Items.Add(destObj.Name);
            }

            this.lb_destContained.SelectedIndex = this.currentSelectedDest;

            if (needSaveNC)
                SaveCurrentNCSelection(currentSelectedNC);

            LoadNCConfiguration(this.lb_ncList.SelectedIndex);

            needSaveNC = false;
        }

        /// <summary>
        /// Accepts integers up to 255; "300" shows "Max = 255" and keeps focus in the box.
        /// </summary>
        private void Priority_Validating(object sender, CancelEventArgs e)
        {
            int i = 0;
            MetroFramework.Controls.MetroTextBox textbox = (MetroFramework.Controls.MetroTextBox)sender;
            if (!int.TryParse(textbox.Text, out i))
            {
                MetroFramework.MetroMessageBox.Show(this, Properties.Resources.message_numericValue, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
            else
            {
                i = Convert.ToInt32(textbox.Text);
                if (i > 255)
                {
                    MetroFramework.MetroMessageBox.Show(this, "Max = 255", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Accepts integers up to 65535; "70000" shows "Max = 65535" and keeps focus in the box.
        /// </summary>
        private void tb_destNetNumber_Validating(object sender, CancelEventArgs e)
        {
            int i = 0;
            MetroFramework.Controls.MetroTextBox textbox = (MetroFramework.Controls.MetroTextBox)sender;
            if (!int.TryParse(textbox.Text, out i))
            {
                MetroFramework.MetroMessageBox.Show(this, Properties.Resources.message_numericValue, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
            else
            {
                i = Convert.ToInt32(textbox.Text);
                if (i > 65535)
                {
                    MetroFramework.MetroMessageBox.Show(this, "Max = 65535", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The advanced panel only changes visibility; its controls keep their values while hidden.
        /// </summary>
        private void cb_ncAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_ncAdvanced.Checked)
            {
                this.p_ncAdvanced.Visible = true;
            }
            else
            {
                this.p_ncAdvanced.Visible = false;
            }
        }

        /// <summary>
        /// Only visibility changes; the hidden controls are still read by SaveCurrentDestSelection.
        /// </summary>
        private void cb_destAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_destAdvanced.Checked)
            {
                this.p_destAdvanced.Visible = true;
            }
            else
            {
                this.p_destAdvanced.Visible = false;
            }
        }

        /// <summary>
        /// Runs when any acknowledgement check box changes. With off-normal and fault checked the
        /// result is 11000000 = 192, and the menu items are then set to match.
        /// </summary>
        private void AckRequiredChanged(object sender, EventArgs e)
        {
            char[] binAckType = { '0', '0', '0', '0', '0', '0', '0', '0' };

            // signal changes

            if (cb_ncOffNormal.Checked)
            {
                binAckType[0] = '1';
            }

            if (cb_ncFault.Checked)
            {
                binAckType[1] = '1';
            }


            if (cb_ncNormal.Checked)
            {
                binAckType[2] = '1';
            }

            // Transform the new array into integer
            String s = new string(binAckType);

            // Writing the text raises ControlTextChanged, which marks the entry for saving.
            this.tb_ackRequired.Text = Convert.ToInt32(s, 2).ToString();
            SetACKContextMenuElements(Convert.ToInt32(s, 2));
        }
        /// <summary>
        /// Runs when any day box changes. With Saturday and Sunday checked the result is 00000110 =
        /// 6, and the menu items are then set to match.
        /// </summary>
        private void ValidDaysChanged(object sender, EventArgs e)
        {
            this.tb_destValidDays.Text = "";
            char[] binAckType = { '0', '0', '0', '0', '0', '0', '0', '0' };

            // signal changes

            if (cb_monday.Checked)
            {
                binAckType[0] = '1';
            }

            if (cb_tuesday.Checked)
            {
                binAckType[1] = '1';
            }

            if (cb_wednesday.Checked)
            {
                binAckType[2] = '1';
            }

            if (cb_thursday.Checked)
            {
                binAckType[3] = '1';
            }

            if (cb_friday.Checked)
            {
                binAckType[4] = '1';
            }

            if (cb_saturday.Checked)
            {
                binAckType[5] = '1';
            }

            if (cb_sunday.Checked)
            {
                binAckType[6] = '1';
            }

            // Transform the new array into integer
            String s = new string(binAckType);

            // Writing the text raises TextChangedDestination, which marks the destination for
            // saving.
            this.tb_destValidDays.Text = Convert.ToInt32(s, 2).ToString();
            SetValidDaysContextMenuElements(Convert.ToInt32(s, 2));
        }
        /// <summary>
        /// Runs when any transition box changes and rewrites only tb_destTransitions. With normal
        /// alone checked the result is 00100000 = 32.
        /// </summary>
        private void TransitionChanged(object sender, EventArgs e)
        {
            this.tb_destTransitions.Text = "";
            char[] binAckType = { '0', '0', '0', '0', '0', '0', '0', '0' };

            // signal changes

            if (cb_transOffNormal.Checked)
            {
                binAckType[0] = '1';
            }

            if (cb_transFault.Checked)
            {
                binAckType[1] = '1';
            }

            if (cb_transNormal.Checked)
            {
                binAckType[2] = '1';
            }

            // Transform the new array into integer
            String s = new string(binAckType);

            this.tb_destTransitions.Text = Convert.ToInt32(s, 2).ToString();
        }

        /// <summary>
        /// Name matching is exact and case-sensitive, and the selected entry is skipped. Each other
        /// entry with the same name cancels validation and shows a message.
        /// </summary>
        private void tb_NCName_Validating(object sender, CancelEventArgs e)
        {
            for (int i = 0; i < _ncList.Count; i++)
            {
                if (_ncList[i].Name == this.tb_NCName.Text && i != lb_ncList.SelectedIndex)
                {
                    e.Cancel = true;
                    MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_bac_ncDuplicated, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
            }
        }



        private void cb_issueConfirmedNotifications_CheckedChanged(object sender, EventArgs e)
        {
            needSaveDest = true;
        }

        private void lb_destContained_SelectedIndexChanged(object sender, EventArgs e)
        {

            // save current configuration before changing
            if (needSaveDest)
                SaveCurrentDestSelection(this.currentSelectedDest);

            this.currentSelectedDest = this.lb_destContained.SelectedIndex;
            LoadDestinationConfiguration(this.currentSelectedDest);

            if (lb_destContained.SelectedIndex != -1)
            {
                p_destination.Visible = true;
            }
        }

        /// <summary>
        /// Cancels validation when another entry already uses the instance shown in nb_NCInstance;
        /// the selected entry itself is skipped.
        /// </summary>
        private void nb_NCInstance_Validating(object sender, CancelEventArgs e)
        {
            for (int i = 0; i < _ncList.Count; i++)
            {
                if (_ncList[i].BacInstance == Convert.ToInt32(this.nb_NCInstance.Value) && i != lb_ncList.SelectedIndex)
                {
                    e.Cancel = true;
                    MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_bac_instanceDuplicated, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
            }
        }

        /// <summary>
        /// Runs only after Validating has passed, and stores the instance at once, so the duplicate
        /// check for the next entry sees it.
        /// </summary>
        private void nb_NCInstance_Validated(object sender, EventArgs e)
        {
            SaveCurrentNCSelection(currentSelectedNC);
        }

        /// <summary>
        /// Keeps focus in the box until IsValidEndPoint accepts the text.
        /// </summary>
        private void tb_destIPPort_Validating(object sender, CancelEventArgs e)
        {
            if (!IsValidEndPoint(this.tb_destIPPort.Text))
            {
                MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_ipNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns whatever IPAddress.TryParse reports for the text, so IPv4 and IPv6 addresses are
        /// accepted; the port is edited in its own box.
        /// </summary>
        public static bool IsValidEndPoint(string endPoint)
        {
            IPAddress ipAddress;
            if (!IPAddress.TryParse(endPoint, out ipAddress))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checking forces all three broadcast boxes on and locks them, together with the network
        /// number. Unchecking unlocks them but leaves them checked.
        /// </summary>
        private void cb_globalBroadcast_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cb_globalBroadcast.Checked)
            {
                this.tb_destNetNumber.Enabled = false;
                this.cb_broadcastMAC.Checked = true;
                this.cb_broadcastMAC.Enabled = false;
                this.cb_broadcastIP.Checked = true;
                this.cb_broadcastIP.Enabled = false;
                this.cb_broadcastOther.Checked = true;
                this.cb_broadcastOther.Enabled = false;
            }
            else
            {
                this.tb_destNetNumber.Enabled = true;
                this.cb_broadcastMAC.Enabled = true;
                this.cb_broadcastIP.Enabled = true;
                this.cb_broadcastOther.Enabled = true;
            }
        }

        /// <summary>
        /// The three broadcast boxes mirror one another. Each handler sets the other two, and the
        /// chain settles once all three hold the same value, because a CheckBox raises
        /// CheckedChanged only when its value changes.
        /// </summary>
        private void cb_broadcast_CheckedChanged(object sender, EventArgs e)
        {
            this.cb_broadcastIP.Checked = this.cb_broadcastMAC.Checked;
            this.cb_broadcastOther.Checked = this.cb_broadcastMAC.Checked;
            if (this.cb_broadcastMAC.Checked)
            {
                this.nb_destMacAddress.Enabled = false;
            }
            else
            {
                this.nb_destMacAddress.Enabled = true;
            }
        }

        private void tb_destNetNumber_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Mirrors the IP broadcast box into the other two and locks the address and port while
        /// broadcasting.
        /// </summary>
        private void cb_broadcastIP_CheckedChanged(object sender, EventArgs e)
        {
            this.cb_broadcastMAC.Checked = this.cb_broadcastIP.Checked;
            this.cb_broadcastOther.Checked = this.cb_broadcastIP.Checked;
            if (this.cb_broadcastIP.Checked)
            {
                this.tb_destIPPort.Enabled = false;
                this.nb_destPort.Enabled = false;
            }
            else
            {
                this.tb_destIPPort.Enabled = true;
                this.nb_destPort.Enabled = true;
            }
        }



        /// <summary>
        /// Mirrors the other-address broadcast box into the other two and locks the address box
        /// while broadcasting.
        /// </summary>
        private void cb_broadcastOther_CheckedChanged(object sender, EventArgs e)
        {
            this.cb_broadcastMAC.Checked = this.cb_broadcastOther.Checked;
            this.cb_broadcastIP.Checked = this.cb_broadcastOther.Checked;
            if (this.cb_broadcastOther.Checked)
            {
                this.tb_destOtherAddress.Enabled = false;
            }
            else
            {
                this.tb_destOtherAddress.Enabled = true;
            }
        }

        /// <summary>
        /// Appends a destination produced by JalvirixBACnet.CreateDefaultBACDestination from the
        /// entry's current list, rebuilds the list box, and selects the new last item; the
        /// selection handler then loads it.
        /// </summary>
        private void b_addDestListItem_Click(object sender, EventArgs e)
        {
            if(_ncList[currentSelectedNC].BacDestinationArray.Count >= MAX_DESTINATIONSCONTAINED)
            {
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_maxBACDestination, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            _ncList[currentSelectedNC].BacDestinationArray.Add(JalvirixBACnet.CreateDefaultBACDestination(_ncList[currentSelectedNC].BacDestinationArray));
            this.lb_destContained.Items.Clear();
            foreach (BacNetDestination dest in _ncList[currentSelectedNC].BacDestinationArray)
            {
                this.lb_destContained.Items.Add(dest.Name);
            }
            this.lb_destContained.SelectedIndex = _ncList[currentSelectedNC].BacDestinationArray.Count - 1;
            this.p_destination.Enabled = true;
            this.p_destination.Visible = true; ;

        }

        /// <summary>
        /// KeyPreview lets the form see Escape before the focused control does. Unsaved changes
        /// prompt for confirmation; without changes, the form cancels at once.
        /// </summary>
        private void frmNC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                if (formModified)
                {
                    if (MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.b_cancel_Click(null, null);
                    }
                }
                else
                {
                    this.b_cancel_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Twelve characters allow at most six bytes once StringToByteArray parses the text in
        /// pairs.
        /// </summary>
        private void tb_destOtherAddress_Validating(object sender, CancelEventArgs e)
        {
            if(this.tb_destOtherAddress.Text.Length > 12 || !QuameTix.JalvirixUtils.TypeUtils.IsValidHexByteArray(this.tb_destOtherAddress.Text))
            {
                MetroFramework.MetroMessageBox.Show(this, QuameTix.Protocols.BAC.External.Resources.invalid_HEX_String, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the three context menus, which were created with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout, plus the wiring that drives the dirty flags. Name, acknowledgement and
        /// priority controls feed ControlTextChanged; destination text, time, port and type
        /// controls feed TextChangedDestination; nb_NCInstance is saved through its Validated
        /// handler instead. It also caps the instance at 4194303, the priorities and MAC address at
        /// 255, and the port at 65535.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNC));
            this.p_main = new System.Windows.Forms.Panel();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.p_nc = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nb_NCInstance = new NumericBoxEx();
            this.p_destination = new System.Windows.Forms.Panel();
            this.p_otherAddress = new System.Windows.Forms.Panel();
            this.tb_destOtherAddress = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.cb_broadcastOther = new MetroFramework.Controls.MetroCheckBox();
            this.p_macAddress = new System.Windows.Forms.Panel();
            this.nb_destMacAddress = new NumericBoxEx();
            this.cb_broadcastMAC = new MetroFramework.Controls.MetroCheckBox();
            this.l_destAddress = new MetroFramework.Controls.MetroLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.p_ipPort = new System.Windows.Forms.Panel();
            this.cb_broadcastIP = new MetroFramework.Controls.MetroCheckBox();
            this.l_port = new MetroFramework.Controls.MetroLabel();
            this.tb_destIPPort = new MetroFramework.Controls.MetroTextBox();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.nb_destPort = new NumericBoxEx();
            this.cb_transNormal = new MetroFramework.Controls.MetroCheckBox();
            this.cb_transFault = new MetroFramework.Controls.MetroCheckBox();
            this.cb_transOffNormal = new MetroFramework.Controls.MetroCheckBox();
            this.cb_destAdvanced = new MetroFramework.Controls.MetroCheckBox();
            this.p_device = new System.Windows.Forms.Panel();
            this.tb_destInstanceNumber = new MetroFramework.Controls.MetroTextBox();
            this.label19 = new MetroFramework.Controls.MetroLabel();
            this.p_destAdvanced = new System.Windows.Forms.Panel();
            this.cb_sunday = new MetroFramework.Controls.MetroCheckBox();
            this.cb_saturday = new MetroFramework.Controls.MetroCheckBox();
            this.cb_friday = new MetroFramework.Controls.MetroCheckBox();
            this.cb_thursday = new MetroFramework.Controls.MetroCheckBox();
            this.cb_wednesday = new MetroFramework.Controls.MetroCheckBox();
            this.cb_tuesday = new MetroFramework.Controls.MetroCheckBox();
            this.cb_monday = new MetroFramework.Controls.MetroCheckBox();
            this.cb_issueConfirmedNotifications = new MetroFramework.Controls.MetroCheckBox();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.tb_destValidDays = new MetroFramework.Controls.MetroTextBox();
            this.dtp_toTime = new System.Windows.Forms.DateTimePicker();
            this.dtp_fromTime = new System.Windows.Forms.DateTimePicker();
            this.label12 = new MetroFramework.Controls.MetroLabel();
            this.label20 = new MetroFramework.Controls.MetroLabel();
            this.tb_destName = new MetroFramework.Controls.MetroTextBox();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.p_netNumber = new System.Windows.Forms.Panel();
            this.cb_globalBroadcast = new MetroFramework.Controls.MetroCheckBox();
            this.tb_destNetNumber = new MetroFramework.Controls.MetroTextBox();
            this.label17 = new MetroFramework.Controls.MetroLabel();
            this.cb_destType = new ComboBoxEx();
            this.label15 = new MetroFramework.Controls.MetroLabel();
            this.tb_destTransitions = new MetroFramework.Controls.MetroTextBox();
            this.b_addDestListItem = new MetroFramework.Controls.MetroButton();
            this.cb_ncAdvanced = new MetroFramework.Controls.MetroCheckBox();
            this.p_ncAdvanced = new System.Windows.Forms.Panel();
            this.nb_priority1 = new NumericBoxEx();
            this.lprior3 = new MetroFramework.Controls.MetroLabel();
            this.lprior2 = new MetroFramework.Controls.MetroLabel();
            this.nb_priority3 = new NumericBoxEx();
            this.nb_priority2 = new NumericBoxEx();
            this.lprior1 = new MetroFramework.Controls.MetroLabel();
            this.cb_ncNormal = new MetroFramework.Controls.MetroCheckBox();
            this.cb_ncFault = new MetroFramework.Controls.MetroCheckBox();
            this.cb_ncOffNormal = new MetroFramework.Controls.MetroCheckBox();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.tb_ackRequired = new MetroFramework.Controls.MetroTextBox();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.b_removeDestListItem = new MetroFramework.Controls.MetroButton();
            this.tb_NCName = new MetroFramework.Controls.MetroTextBox();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.lb_destContained = new System.Windows.Forms.ListBox();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.b_removeNC = new MetroFramework.Controls.MetroButton();
            this.lb_ncList = new System.Windows.Forms.ListBox();
            this.b_addNC = new MetroFramework.Controls.MetroButton();
            this.p_NCEmpty = new CustomPanel();
            this.label35 = new MetroFramework.Controls.MetroLabel();
            this.mc_ackRequired = new MetroFramework.Controls.MetroContextMenu(this.components);
            this.tsmi_offNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_fault = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_normal = new System.Windows.Forms.ToolStripMenuItem();
            this.mc_validDays = new MetroFramework.Controls.MetroContextMenu(this.components);
            this.tsmi_monday = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_tuesday = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_wednesday = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_thursday = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_friday = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_saturday = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_sunday = new System.Windows.Forms.ToolStripMenuItem();
            this.mc_transitions = new MetroFramework.Controls.MetroContextMenu(this.components);
            this.tsmi_transOffNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_transFault = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_transNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.tt_nc = new MetroFramework.Components.MetroToolTip();
            this.p_main.SuspendLayout();
            this.p_nc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_NCInstance)).BeginInit();
            this.p_destination.SuspendLayout();
            this.p_otherAddress.SuspendLayout();
            this.p_macAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_destMacAddress)).BeginInit();
            this.p_ipPort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_destPort)).BeginInit();
            this.p_device.SuspendLayout();
            this.p_destAdvanced.SuspendLayout();
            this.p_netNumber.SuspendLayout();
            this.p_ncAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_priority1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_priority3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_priority2)).BeginInit();
            this.p_NCEmpty.SuspendLayout();
            this.mc_ackRequired.SuspendLayout();
            this.mc_validDays.SuspendLayout();
            this.mc_transitions.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_main
            // 
            resources.ApplyResources(this.p_main, "p_main");
            this.p_main.Controls.Add(this.label8);
            this.p_main.Controls.Add(this.panel3);
            this.p_main.Controls.Add(this.p_nc);
            this.p_main.Controls.Add(this.b_cancel);
            this.p_main.Controls.Add(this.b_save);
            this.p_main.Controls.Add(this.b_removeNC);
            this.p_main.Controls.Add(this.lb_ncList);
            this.p_main.Controls.Add(this.b_addNC);
            this.p_main.Controls.Add(this.p_NCEmpty);
            this.p_main.Name = "p_main";
            this.tt_nc.SetToolTip(this.p_main, resources.GetString("p_main.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label8.ForeColor = System.Drawing.Color.DimGray;
            this.label8.Name = "label8";
            this.tt_nc.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_nc.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // p_nc
            // 
            resources.ApplyResources(this.p_nc, "p_nc");
            this.p_nc.Controls.Add(this.panel1);
            this.p_nc.Controls.Add(this.nb_NCInstance);
            this.p_nc.Controls.Add(this.p_destination);
            this.p_nc.Controls.Add(this.b_addDestListItem);
            this.p_nc.Controls.Add(this.cb_ncAdvanced);
            this.p_nc.Controls.Add(this.p_ncAdvanced);
            this.p_nc.Controls.Add(this.label6);
            this.p_nc.Controls.Add(this.b_removeDestListItem);
            this.p_nc.Controls.Add(this.tb_NCName);
            this.p_nc.Controls.Add(this.label7);
            this.p_nc.Controls.Add(this.label5);
            this.p_nc.Controls.Add(this.lb_destContained);
            this.p_nc.Name = "p_nc";
            this.tt_nc.SetToolTip(this.p_nc, resources.GetString("p_nc.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_nc.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // nb_NCInstance
            // 
            resources.ApplyResources(this.nb_NCInstance, "nb_NCInstance");
            this.nb_NCInstance.Maximum = new decimal(new int[] { 4194303, 0, 0, 0 });
            this.nb_NCInstance.Name = "nb_NCInstance";
            this.tt_nc.SetToolTip(this.nb_NCInstance, resources.GetString("nb_NCInstance.ToolTip"));
            this.nb_NCInstance.Validating += new System.ComponentModel.CancelEventHandler(this.nb_NCInstance_Validating);
            this.nb_NCInstance.Validated += new System.EventHandler(this.nb_NCInstance_Validated);
            // 
            // p_destination
            // 
            resources.ApplyResources(this.p_destination, "p_destination");
            this.p_destination.Controls.Add(this.p_otherAddress);
            this.p_destination.Controls.Add(this.p_macAddress);
            this.p_destination.Controls.Add(this.panel2);
            this.p_destination.Controls.Add(this.p_ipPort);
            this.p_destination.Controls.Add(this.cb_transNormal);
            this.p_destination.Controls.Add(this.cb_transFault);
            this.p_destination.Controls.Add(this.cb_transOffNormal);
            this.p_destination.Controls.Add(this.cb_destAdvanced);
            this.p_destination.Controls.Add(this.p_device);
            this.p_destination.Controls.Add(this.p_destAdvanced);
            this.p_destination.Controls.Add(this.label20);
            this.p_destination.Controls.Add(this.tb_destName);
            this.p_destination.Controls.Add(this.label10);
            this.p_destination.Controls.Add(this.p_netNumber);
            this.p_destination.Controls.Add(this.cb_destType);
            this.p_destination.Controls.Add(this.label15);
            this.p_destination.Controls.Add(this.tb_destTransitions);
            this.p_destination.Name = "p_destination";
            this.tt_nc.SetToolTip(this.p_destination, resources.GetString("p_destination.ToolTip"));
            // 
            // p_otherAddress
            // 
            resources.ApplyResources(this.p_otherAddress, "p_otherAddress");
            this.p_otherAddress.Controls.Add(this.tb_destOtherAddress);
            this.p_otherAddress.Controls.Add(this.metroLabel3);
            this.p_otherAddress.Controls.Add(this.cb_broadcastOther);
            this.p_otherAddress.Name = "p_otherAddress";
            this.tt_nc.SetToolTip(this.p_otherAddress, resources.GetString("p_otherAddress.ToolTip"));
            // 
            // tb_destOtherAddress
            // 
            resources.ApplyResources(this.tb_destOtherAddress, "tb_destOtherAddress");
            this.tb_destOtherAddress.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_destOtherAddress.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_destOtherAddress.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_destOtherAddress.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_destOtherAddress.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_destOtherAddress.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_destOtherAddress.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_destOtherAddress.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_destOtherAddress.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_destOtherAddress.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_destOtherAddress.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_destOtherAddress.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_destOtherAddress.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_destOtherAddress.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_destOtherAddress.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_destOtherAddress.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_destOtherAddress.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_destOtherAddress.CustomButton.Name = "";
            this.tb_destOtherAddress.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_destOtherAddress.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_destOtherAddress.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_destOtherAddress.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_destOtherAddress.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_destOtherAddress.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_destOtherAddress.CustomButton.UseSelectable = true;
            this.tb_destOtherAddress.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_destOtherAddress.ForeColor = System.Drawing.Color.DimGray;
            this.tb_destOtherAddress.Lines = new string[0];
            this.tb_destOtherAddress.MaxLength = 12;
            this.tb_destOtherAddress.Name = "tb_destOtherAddress";
            this.tb_destOtherAddress.PasswordChar = '\0';
            this.tb_destOtherAddress.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_destOtherAddress.SelectedText = "";
            this.tb_destOtherAddress.SelectionLength = 0;
            this.tb_destOtherAddress.SelectionStart = 0;
            this.tb_destOtherAddress.ShortcutsEnabled = true;
            this.tb_destOtherAddress.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.tb_destOtherAddress, resources.GetString("tb_destOtherAddress.ToolTip"));
            this.tb_destOtherAddress.UseSelectable = true;
            this.tb_destOtherAddress.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_destOtherAddress.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_destOtherAddress.Validating += new System.ComponentModel.CancelEventHandler(this.tb_destOtherAddress_Validating);
            // 
            // metroLabel3
            // 
            resources.ApplyResources(this.metroLabel3, "metroLabel3");
            this.metroLabel3.ForeColor = System.Drawing.Color.Black;
            this.metroLabel3.Name = "metroLabel3";
            this.tt_nc.SetToolTip(this.metroLabel3, resources.GetString("metroLabel3.ToolTip"));
            // 
            // cb_broadcastOther
            // 
            resources.ApplyResources(this.cb_broadcastOther, "cb_broadcastOther");
            this.cb_broadcastOther.Name = "cb_broadcastOther";
            this.cb_broadcastOther.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_broadcastOther, resources.GetString("cb_broadcastOther.ToolTip"));
            this.cb_broadcastOther.UseSelectable = true;
            this.cb_broadcastOther.CheckedChanged += new System.EventHandler(this.cb_broadcastOther_CheckedChanged);
            // 
            // p_macAddress
            // 
            resources.ApplyResources(this.p_macAddress, "p_macAddress");
            this.p_macAddress.Controls.Add(this.nb_destMacAddress);
            this.p_macAddress.Controls.Add(this.cb_broadcastMAC);
            this.p_macAddress.Controls.Add(this.l_destAddress);
            this.p_macAddress.Name = "p_macAddress";
            this.tt_nc.SetToolTip(this.p_macAddress, resources.GetString("p_macAddress.ToolTip"));
            // 
            // nb_destMacAddress
            // 
            resources.ApplyResources(this.nb_destMacAddress, "nb_destMacAddress");
            this.nb_destMacAddress.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nb_destMacAddress.Name = "nb_destMacAddress";
            this.tt_nc.SetToolTip(this.nb_destMacAddress, resources.GetString("nb_destMacAddress.ToolTip"));
            // 
            // cb_broadcastMAC
            // 
            resources.ApplyResources(this.cb_broadcastMAC, "cb_broadcastMAC");
            this.cb_broadcastMAC.Name = "cb_broadcastMAC";
            this.cb_broadcastMAC.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_broadcastMAC, resources.GetString("cb_broadcastMAC.ToolTip"));
            this.cb_broadcastMAC.UseSelectable = true;
            this.cb_broadcastMAC.CheckedChanged += new System.EventHandler(this.cb_broadcast_CheckedChanged);
            // 
            // l_destAddress
            // 
            resources.ApplyResources(this.l_destAddress, "l_destAddress");
            this.l_destAddress.ForeColor = System.Drawing.Color.Black;
            this.l_destAddress.Name = "l_destAddress";
            this.tt_nc.SetToolTip(this.l_destAddress, resources.GetString("l_destAddress.ToolTip"));
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_nc.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // p_ipPort
            // 
            resources.ApplyResources(this.p_ipPort, "p_ipPort");
            this.p_ipPort.Controls.Add(this.cb_broadcastIP);
            this.p_ipPort.Controls.Add(this.l_port);
            this.p_ipPort.Controls.Add(this.tb_destIPPort);
            this.p_ipPort.Controls.Add(this.label1);
            this.p_ipPort.Controls.Add(this.nb_destPort);
            this.p_ipPort.Name = "p_ipPort";
            this.tt_nc.SetToolTip(this.p_ipPort, resources.GetString("p_ipPort.ToolTip"));
            // 
            // cb_broadcastIP
            // 
            resources.ApplyResources(this.cb_broadcastIP, "cb_broadcastIP");
            this.cb_broadcastIP.Name = "cb_broadcastIP";
            this.cb_broadcastIP.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_broadcastIP, resources.GetString("cb_broadcastIP.ToolTip"));
            this.cb_broadcastIP.UseSelectable = true;
            this.cb_broadcastIP.CheckedChanged += new System.EventHandler(this.cb_broadcastIP_CheckedChanged);
            // 
            // l_port
            // 
            resources.ApplyResources(this.l_port, "l_port");
            this.l_port.ForeColor = System.Drawing.Color.Black;
            this.l_port.Name = "l_port";
            this.tt_nc.SetToolTip(this.l_port, resources.GetString("l_port.ToolTip"));
            // 
            // tb_destIPPort
            // 
            resources.ApplyResources(this.tb_destIPPort, "tb_destIPPort");
            this.tb_destIPPort.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription1");
            this.tb_destIPPort.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName1");
            this.tb_destIPPort.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor1")));
            this.tb_destIPPort.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize1")));
            this.tb_destIPPort.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode1")));
            this.tb_destIPPort.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage1")));
            this.tb_destIPPort.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout1")));
            this.tb_destIPPort.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock1")));
            this.tb_destIPPort.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle1")));
            this.tb_destIPPort.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            this.tb_destIPPort.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.tb_destIPPort.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign1")));
            this.tb_destIPPort.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex1")));
            this.tb_destIPPort.CustomButton.ImageKey = resources.GetString("resource.ImageKey1");
            this.tb_destIPPort.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_destIPPort.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location1")));
            this.tb_destIPPort.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize1")));
            this.tb_destIPPort.CustomButton.Name = "";
            this.tb_destIPPort.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft1")));
            this.tb_destIPPort.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
            this.tb_destIPPort.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_destIPPort.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_destIPPort.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign1")));
            this.tb_destIPPort.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation1")));
            this.tb_destIPPort.CustomButton.UseSelectable = true;
            this.tb_destIPPort.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
            this.tb_destIPPort.ForeColor = System.Drawing.Color.DimGray;
            this.tb_destIPPort.Lines = new string[0];
            this.tb_destIPPort.MaxLength = 32767;
            this.tb_destIPPort.Name = "tb_destIPPort";
            this.tb_destIPPort.PasswordChar = '\0';
            this.tb_destIPPort.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_destIPPort.SelectedText = "";
            this.tb_destIPPort.SelectionLength = 0;
            this.tb_destIPPort.SelectionStart = 0;
            this.tb_destIPPort.ShortcutsEnabled = true;
            this.tb_destIPPort.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.tb_destIPPort, resources.GetString("tb_destIPPort.ToolTip"));
            this.tb_destIPPort.UseSelectable = true;
            this.tb_destIPPort.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_destIPPort.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_destIPPort.Validating += new System.ComponentModel.CancelEventHandler(this.tb_destIPPort_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.tt_nc.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // nb_destPort
            // 
            resources.ApplyResources(this.nb_destPort, "nb_destPort");
            this.nb_destPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nb_destPort.Name = "nb_destPort";
            this.tt_nc.SetToolTip(this.nb_destPort, resources.GetString("nb_destPort.ToolTip"));
            this.nb_destPort.ValueChanged += new System.EventHandler(this.TextChangedDestination);
            // 
            // cb_transNormal
            // 
            resources.ApplyResources(this.cb_transNormal, "cb_transNormal");
            this.cb_transNormal.Name = "cb_transNormal";
            this.cb_transNormal.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_transNormal, resources.GetString("cb_transNormal.ToolTip"));
            this.cb_transNormal.UseSelectable = true;
            this.cb_transNormal.CheckedChanged += new System.EventHandler(this.TransitionChanged);
            // 
            // cb_transFault
            // 
            resources.ApplyResources(this.cb_transFault, "cb_transFault");
            this.cb_transFault.Name = "cb_transFault";
            this.cb_transFault.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_transFault, resources.GetString("cb_transFault.ToolTip"));
            this.cb_transFault.UseSelectable = true;
            this.cb_transFault.CheckedChanged += new System.EventHandler(this.TransitionChanged);
            // 
            // cb_transOffNormal
            // 
            resources.ApplyResources(this.cb_transOffNormal, "cb_transOffNormal");
            this.cb_transOffNormal.Name = "cb_transOffNormal";
            this.cb_transOffNormal.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_transOffNormal, resources.GetString("cb_transOffNormal.ToolTip"));
            this.cb_transOffNormal.UseSelectable = true;
            this.cb_transOffNormal.CheckedChanged += new System.EventHandler(this.TransitionChanged);
            // 
            // cb_destAdvanced
            // 
            resources.ApplyResources(this.cb_destAdvanced, "cb_destAdvanced");
            this.cb_destAdvanced.Name = "cb_destAdvanced";
            this.cb_destAdvanced.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_destAdvanced, resources.GetString("cb_destAdvanced.ToolTip"));
            this.cb_destAdvanced.UseSelectable = true;
            this.cb_destAdvanced.CheckedChanged += new System.EventHandler(this.cb_destAdvanced_CheckedChanged);
            // 
            // p_device
            // 
            resources.ApplyResources(this.p_device, "p_device");
            this.p_device.Controls.Add(this.tb_destInstanceNumber);
            this.p_device.Controls.Add(this.label19);
            this.p_device.Name = "p_device";
            this.tt_nc.SetToolTip(this.p_device, resources.GetString("p_device.ToolTip"));
            // 
            // tb_destInstanceNumber
            // 
            resources.ApplyResources(this.tb_destInstanceNumber, "tb_destInstanceNumber");
            this.tb_destInstanceNumber.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription2");
            this.tb_destInstanceNumber.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName2");
            this.tb_destInstanceNumber.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor2")));
            this.tb_destInstanceNumber.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize2")));
            this.tb_destInstanceNumber.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode2")));
            this.tb_destInstanceNumber.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage2")));
            this.tb_destInstanceNumber.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout2")));
            this.tb_destInstanceNumber.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock2")));
            this.tb_destInstanceNumber.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle2")));
            this.tb_destInstanceNumber.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font2")));
            this.tb_destInstanceNumber.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.tb_destInstanceNumber.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign2")));
            this.tb_destInstanceNumber.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex2")));
            this.tb_destInstanceNumber.CustomButton.ImageKey = resources.GetString("resource.ImageKey2");
            this.tb_destInstanceNumber.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode2")));
            this.tb_destInstanceNumber.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
            this.tb_destInstanceNumber.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize2")));
            this.tb_destInstanceNumber.CustomButton.Name = "";
            this.tb_destInstanceNumber.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft2")));
            this.tb_destInstanceNumber.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size2")));
            this.tb_destInstanceNumber.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_destInstanceNumber.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex2")));
            this.tb_destInstanceNumber.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign2")));
            this.tb_destInstanceNumber.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation2")));
            this.tb_destInstanceNumber.CustomButton.UseSelectable = true;
            this.tb_destInstanceNumber.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible2")));
            this.tb_destInstanceNumber.ForeColor = System.Drawing.Color.DimGray;
            this.tb_destInstanceNumber.Lines = new string[0];
            this.tb_destInstanceNumber.MaxLength = 32767;
            this.tb_destInstanceNumber.Name = "tb_destInstanceNumber";
            this.tb_destInstanceNumber.PasswordChar = '\0';
            this.tb_destInstanceNumber.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_destInstanceNumber.SelectedText = "";
            this.tb_destInstanceNumber.SelectionLength = 0;
            this.tb_destInstanceNumber.SelectionStart = 0;
            this.tb_destInstanceNumber.ShortcutsEnabled = true;
            this.tb_destInstanceNumber.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.tb_destInstanceNumber, resources.GetString("tb_destInstanceNumber.ToolTip"));
            this.tb_destInstanceNumber.UseSelectable = true;
            this.tb_destInstanceNumber.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_destInstanceNumber.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_destInstanceNumber.TextChanged += new System.EventHandler(this.TextChangedDestination);
            this.tb_destInstanceNumber.Validating += new System.ComponentModel.CancelEventHandler(this.Numeric_Validating);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Name = "label19";
            this.tt_nc.SetToolTip(this.label19, resources.GetString("label19.ToolTip"));
            // 
            // p_destAdvanced
            // 
            resources.ApplyResources(this.p_destAdvanced, "p_destAdvanced");
            this.p_destAdvanced.Controls.Add(this.cb_sunday);
            this.p_destAdvanced.Controls.Add(this.cb_saturday);
            this.p_destAdvanced.Controls.Add(this.cb_friday);
            this.p_destAdvanced.Controls.Add(this.cb_thursday);
            this.p_destAdvanced.Controls.Add(this.cb_wednesday);
            this.p_destAdvanced.Controls.Add(this.cb_tuesday);
            this.p_destAdvanced.Controls.Add(this.cb_monday);
            this.p_destAdvanced.Controls.Add(this.cb_issueConfirmedNotifications);
            this.p_destAdvanced.Controls.Add(this.label11);
            this.p_destAdvanced.Controls.Add(this.label13);
            this.p_destAdvanced.Controls.Add(this.tb_destValidDays);
            this.p_destAdvanced.Controls.Add(this.dtp_toTime);
            this.p_destAdvanced.Controls.Add(this.dtp_fromTime);
            this.p_destAdvanced.Controls.Add(this.label12);
            this.p_destAdvanced.Name = "p_destAdvanced";
            this.tt_nc.SetToolTip(this.p_destAdvanced, resources.GetString("p_destAdvanced.ToolTip"));
            // 
            // cb_sunday
            // 
            resources.ApplyResources(this.cb_sunday, "cb_sunday");
            this.cb_sunday.Name = "cb_sunday";
            this.cb_sunday.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_sunday, resources.GetString("cb_sunday.ToolTip"));
            this.cb_sunday.UseSelectable = true;
            this.cb_sunday.CheckedChanged += new System.EventHandler(this.ValidDaysChanged);
            // 
            // cb_saturday
            // 
            resources.ApplyResources(this.cb_saturday, "cb_saturday");
            this.cb_saturday.Name = "cb_saturday";
            this.cb_saturday.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_saturday, resources.GetString("cb_saturday.ToolTip"));
            this.cb_saturday.UseSelectable = true;
            this.cb_saturday.CheckedChanged += new System.EventHandler(this.ValidDaysChanged);
            // 
            // cb_friday
            // 
            resources.ApplyResources(this.cb_friday, "cb_friday");
            this.cb_friday.Name = "cb_friday";
            this.cb_friday.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_friday, resources.GetString("cb_friday.ToolTip"));
            this.cb_friday.UseSelectable = true;
            this.cb_friday.CheckedChanged += new System.EventHandler(this.ValidDaysChanged);
            // 
            // cb_thursday
            // 
            resources.ApplyResources(this.cb_thursday, "cb_thursday");
            this.cb_thursday.Name = "cb_thursday";
            this.cb_thursday.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_thursday, resources.GetString("cb_thursday.ToolTip"));
            this.cb_thursday.UseSelectable = true;
            this.cb_thursday.CheckedChanged += new System.EventHandler(this.ValidDaysChanged);
            // 
            // cb_wednesday
            // 
            resources.ApplyResources(this.cb_wednesday, "cb_wednesday");
            this.cb_wednesday.Name = "cb_wednesday";
            this.cb_wednesday.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_wednesday, resources.GetString("cb_wednesday.ToolTip"));
            this.cb_wednesday.UseSelectable = true;
            this.cb_wednesday.CheckedChanged += new System.EventHandler(this.ValidDaysChanged);
            // 
            // cb_tuesday
            // 
            resources.ApplyResources(this.cb_tuesday, "cb_tuesday");
            this.cb_tuesday.Name = "cb_tuesday";
            this.cb_tuesday.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_tuesday, resources.GetString("cb_tuesday.ToolTip"));
            this.cb_tuesday.UseSelectable = true;
            this.cb_tuesday.CheckedChanged += new System.EventHandler(this.ValidDaysChanged);
            // 
            // cb_monday
            // 
            resources.ApplyResources(this.cb_monday, "cb_monday");
            this.cb_monday.Name = "cb_monday";
            this.cb_monday.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_monday, resources.GetString("cb_monday.ToolTip"));
            this.cb_monday.UseSelectable = true;
            this.cb_monday.CheckedChanged += new System.EventHandler(this.ValidDaysChanged);
            // 
            // cb_issueConfirmedNotifications
            // 
            resources.ApplyResources(this.cb_issueConfirmedNotifications, "cb_issueConfirmedNotifications");
            this.cb_issueConfirmedNotifications.Name = "cb_issueConfirmedNotifications";
            this.cb_issueConfirmedNotifications.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_issueConfirmedNotifications, resources.GetString("cb_issueConfirmedNotifications.ToolTip"));
            this.cb_issueConfirmedNotifications.UseSelectable = true;
            this.cb_issueConfirmedNotifications.CheckedChanged += new System.EventHandler(this.cb_issueConfirmedNotifications_CheckedChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            this.tt_nc.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            this.tt_nc.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // tb_destValidDays
            // 
            resources.ApplyResources(this.tb_destValidDays, "tb_destValidDays");
            this.tb_destValidDays.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription3");
            this.tb_destValidDays.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName3");
            this.tb_destValidDays.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor3")));
            this.tb_destValidDays.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize3")));
            this.tb_destValidDays.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode3")));
            this.tb_destValidDays.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage3")));
            this.tb_destValidDays.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout3")));
            this.tb_destValidDays.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock3")));
            this.tb_destValidDays.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle3")));
            this.tb_destValidDays.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font3")));
            this.tb_destValidDays.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image3")));
            this.tb_destValidDays.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign3")));
            this.tb_destValidDays.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex3")));
            this.tb_destValidDays.CustomButton.ImageKey = resources.GetString("resource.ImageKey3");
            this.tb_destValidDays.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode3")));
            this.tb_destValidDays.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location3")));
            this.tb_destValidDays.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize3")));
            this.tb_destValidDays.CustomButton.Name = "";
            this.tb_destValidDays.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft3")));
            this.tb_destValidDays.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size3")));
            this.tb_destValidDays.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_destValidDays.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex3")));
            this.tb_destValidDays.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign3")));
            this.tb_destValidDays.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation3")));
            this.tb_destValidDays.CustomButton.UseSelectable = true;
            this.tb_destValidDays.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible3")));
            this.tb_destValidDays.ForeColor = System.Drawing.Color.DimGray;
            this.tb_destValidDays.Lines = new string[0];
            this.tb_destValidDays.MaxLength = 32767;
            this.tb_destValidDays.Name = "tb_destValidDays";
            this.tb_destValidDays.PasswordChar = '\0';
            this.tb_destValidDays.ReadOnly = true;
            this.tb_destValidDays.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_destValidDays.SelectedText = "";
            this.tb_destValidDays.SelectionLength = 0;
            this.tb_destValidDays.SelectionStart = 0;
            this.tb_destValidDays.ShortcutsEnabled = true;
            this.tb_destValidDays.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.tb_destValidDays, resources.GetString("tb_destValidDays.ToolTip"));
            this.tb_destValidDays.UseSelectable = true;
            this.tb_destValidDays.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_destValidDays.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_destValidDays.TextChanged += new System.EventHandler(this.TextChangedDestination);
            this.tb_destValidDays.Click += new System.EventHandler(this.metroTextBox5_Click);
            // 
            // dtp_toTime
            // 
            resources.ApplyResources(this.dtp_toTime, "dtp_toTime");
            this.dtp_toTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtp_toTime.Name = "dtp_toTime";
            this.dtp_toTime.ShowUpDown = true;
            this.tt_nc.SetToolTip(this.dtp_toTime, resources.GetString("dtp_toTime.ToolTip"));
            this.dtp_toTime.ValueChanged += new System.EventHandler(this.TextChangedDestination);
            // 
            // dtp_fromTime
            // 
            resources.ApplyResources(this.dtp_fromTime, "dtp_fromTime");
            this.dtp_fromTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtp_fromTime.Name = "dtp_fromTime";
            this.dtp_fromTime.ShowUpDown = true;
            this.tt_nc.SetToolTip(this.dtp_fromTime, resources.GetString("dtp_fromTime.ToolTip"));
            this.dtp_fromTime.ValueChanged += new System.EventHandler(this.TextChangedDestination);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Name = "label12";
            this.tt_nc.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Name = "label20";
            this.tt_nc.SetToolTip(this.label20, resources.GetString("label20.ToolTip"));
            // 
            // tb_destName
            // 
            resources.ApplyResources(this.tb_destName, "tb_destName");
            this.tb_destName.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription4");
            this.tb_destName.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName4");
            this.tb_destName.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor4")));
            this.tb_destName.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize4")));
            this.tb_destName.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode4")));
            this.tb_destName.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage4")));
            this.tb_destName.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout4")));
            this.tb_destName.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock4")));
            this.tb_destName.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle4")));
            this.tb_destName.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font4")));
            this.tb_destName.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image4")));
            this.tb_destName.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign4")));
            this.tb_destName.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex4")));
            this.tb_destName.CustomButton.ImageKey = resources.GetString("resource.ImageKey4");
            this.tb_destName.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode4")));
            this.tb_destName.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location4")));
            this.tb_destName.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize4")));
            this.tb_destName.CustomButton.Name = "";
            this.tb_destName.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft4")));
            this.tb_destName.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size4")));
            this.tb_destName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_destName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex4")));
            this.tb_destName.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign4")));
            this.tb_destName.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation4")));
            this.tb_destName.CustomButton.UseSelectable = true;
            this.tb_destName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible4")));
            this.tb_destName.ForeColor = System.Drawing.Color.DimGray;
            this.tb_destName.Lines = new string[0];
            this.tb_destName.MaxLength = 32;
            this.tb_destName.Name = "tb_destName";
            this.tb_destName.PasswordChar = '\0';
            this.tb_destName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_destName.SelectedText = "";
            this.tb_destName.SelectionLength = 0;
            this.tb_destName.SelectionStart = 0;
            this.tb_destName.ShortcutsEnabled = true;
            this.tb_destName.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.tb_destName, resources.GetString("tb_destName.ToolTip"));
            this.tb_destName.UseSelectable = true;
            this.tb_destName.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_destName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_destName.TextChanged += new System.EventHandler(this.TextChangedDestination);
            this.tb_destName.Leave += new System.EventHandler(this.tb_destName_Leave);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_nc.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // p_netNumber
            // 
            resources.ApplyResources(this.p_netNumber, "p_netNumber");
            this.p_netNumber.Controls.Add(this.cb_globalBroadcast);
            this.p_netNumber.Controls.Add(this.tb_destNetNumber);
            this.p_netNumber.Controls.Add(this.label17);
            this.p_netNumber.Name = "p_netNumber";
            this.tt_nc.SetToolTip(this.p_netNumber, resources.GetString("p_netNumber.ToolTip"));
            // 
            // cb_globalBroadcast
            // 
            resources.ApplyResources(this.cb_globalBroadcast, "cb_globalBroadcast");
            this.cb_globalBroadcast.Name = "cb_globalBroadcast";
            this.cb_globalBroadcast.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_globalBroadcast, resources.GetString("cb_globalBroadcast.ToolTip"));
            this.cb_globalBroadcast.UseSelectable = true;
            this.cb_globalBroadcast.CheckedChanged += new System.EventHandler(this.cb_globalBroadcast_CheckedChanged);
            // 
            // tb_destNetNumber
            // 
            resources.ApplyResources(this.tb_destNetNumber, "tb_destNetNumber");
            this.tb_destNetNumber.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription5");
            this.tb_destNetNumber.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName5");
            this.tb_destNetNumber.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor5")));
            this.tb_destNetNumber.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize5")));
            this.tb_destNetNumber.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode5")));
            this.tb_destNetNumber.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage5")));
            this.tb_destNetNumber.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout5")));
            this.tb_destNetNumber.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock5")));
            this.tb_destNetNumber.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle5")));
            this.tb_destNetNumber.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font5")));
            this.tb_destNetNumber.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image5")));
            this.tb_destNetNumber.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign5")));
            this.tb_destNetNumber.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex5")));
            this.tb_destNetNumber.CustomButton.ImageKey = resources.GetString("resource.ImageKey5");
            this.tb_destNetNumber.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode5")));
            this.tb_destNetNumber.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location5")));
            this.tb_destNetNumber.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize5")));
            this.tb_destNetNumber.CustomButton.Name = "";
            this.tb_destNetNumber.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft5")));
            this.tb_destNetNumber.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size5")));
            this.tb_destNetNumber.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_destNetNumber.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex5")));
            this.tb_destNetNumber.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign5")));
            this.tb_destNetNumber.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation5")));
            this.tb_destNetNumber.CustomButton.UseSelectable = true;
            this.tb_destNetNumber.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible5")));
            this.tb_destNetNumber.ForeColor = System.Drawing.Color.DimGray;
            this.tb_destNetNumber.Lines = new string[0];
            this.tb_destNetNumber.MaxLength = 32767;
            this.tb_destNetNumber.Name = "tb_destNetNumber";
            this.tb_destNetNumber.PasswordChar = '\0';
            this.tb_destNetNumber.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_destNetNumber.SelectedText = "";
            this.tb_destNetNumber.SelectionLength = 0;
            this.tb_destNetNumber.SelectionStart = 0;
            this.tb_destNetNumber.ShortcutsEnabled = true;
            this.tb_destNetNumber.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.tb_destNetNumber, resources.GetString("tb_destNetNumber.ToolTip"));
            this.tb_destNetNumber.UseSelectable = true;
            this.tb_destNetNumber.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_destNetNumber.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_destNetNumber.TextChanged += new System.EventHandler(this.TextChangedDestination);
            this.tb_destNetNumber.Click += new System.EventHandler(this.tb_destNetNumber_Click);
            this.tb_destNetNumber.Validating += new System.ComponentModel.CancelEventHandler(this.tb_destNetNumber_Validating);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Name = "label17";
            this.tt_nc.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            // 
            // cb_destType
            // 
            resources.ApplyResources(this.cb_destType, "cb_destType");
            this.cb_destType.BackColor = System.Drawing.Color.White;
            this.cb_destType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_destType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_destType.DropDownWidth = 134;
            this.cb_destType.FormattingEnabled = true;
            this.cb_destType.Items.AddRange(new object[] {
            resources.GetString("cb_destType.Items"),
            resources.GetString("cb_destType.Items1"),
            resources.GetString("cb_destType.Items2"),
            resources.GetString("cb_destType.Items3")});
            this.cb_destType.Name = "cb_destType";
            this.tt_nc.SetToolTip(this.cb_destType, resources.GetString("cb_destType.ToolTip"));
            this.cb_destType.SelectedIndexChanged += new System.EventHandler(this.cb_destType_SelectedIndexChanged);
            this.cb_destType.TextChanged += new System.EventHandler(this.TextChangedDestination);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Name = "label15";
            this.tt_nc.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            // 
            // tb_destTransitions
            // 
            resources.ApplyResources(this.tb_destTransitions, "tb_destTransitions");
            this.tb_destTransitions.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription6");
            this.tb_destTransitions.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName6");
            this.tb_destTransitions.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor6")));
            this.tb_destTransitions.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize6")));
            this.tb_destTransitions.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode6")));
            this.tb_destTransitions.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage6")));
            this.tb_destTransitions.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout6")));
            this.tb_destTransitions.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock6")));
            this.tb_destTransitions.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle6")));
            this.tb_destTransitions.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font6")));
            this.tb_destTransitions.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image6")));
            this.tb_destTransitions.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign6")));
            this.tb_destTransitions.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex6")));
            this.tb_destTransitions.CustomButton.ImageKey = resources.GetString("resource.ImageKey6");
            this.tb_destTransitions.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode6")));
            this.tb_destTransitions.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location6")));
            this.tb_destTransitions.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize6")));
            this.tb_destTransitions.CustomButton.Name = "";
            this.tb_destTransitions.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft6")));
            this.tb_destTransitions.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size6")));
            this.tb_destTransitions.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_destTransitions.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex6")));
            this.tb_destTransitions.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign6")));
            this.tb_destTransitions.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation6")));
            this.tb_destTransitions.CustomButton.UseSelectable = true;
            this.tb_destTransitions.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible6")));
            this.tb_destTransitions.ForeColor = System.Drawing.Color.DimGray;
            this.tb_destTransitions.Lines = new string[0];
            this.tb_destTransitions.MaxLength = 32767;
            this.tb_destTransitions.Name = "tb_destTransitions";
            this.tb_destTransitions.PasswordChar = '\0';
            this.tb_destTransitions.ReadOnly = true;
            this.tb_destTransitions.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_destTransitions.SelectedText = "";
            this.tb_destTransitions.SelectionLength = 0;
            this.tb_destTransitions.SelectionStart = 0;
            this.tb_destTransitions.ShortcutsEnabled = true;
            this.tb_destTransitions.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.tb_destTransitions, resources.GetString("tb_destTransitions.ToolTip"));
            this.tb_destTransitions.UseSelectable = true;
            this.tb_destTransitions.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_destTransitions.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_destTransitions.TextChanged += new System.EventHandler(this.TextChangedDestination);
            this.tb_destTransitions.Click += new System.EventHandler(this.tb_destTransitions_Click);
            // 
            // b_addDestListItem
            // 
            resources.ApplyResources(this.b_addDestListItem, "b_addDestListItem");
            this.b_addDestListItem.Name = "b_addDestListItem";
            this.tt_nc.SetToolTip(this.b_addDestListItem, resources.GetString("b_addDestListItem.ToolTip"));
            this.b_addDestListItem.UseSelectable = true;
            this.b_addDestListItem.Click += new System.EventHandler(this.b_addDestListItem_Click);
            // 
            // cb_ncAdvanced
            // 
            resources.ApplyResources(this.cb_ncAdvanced, "cb_ncAdvanced");
            this.cb_ncAdvanced.Name = "cb_ncAdvanced";
            this.cb_ncAdvanced.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_ncAdvanced, resources.GetString("cb_ncAdvanced.ToolTip"));
            this.cb_ncAdvanced.UseSelectable = true;
            this.cb_ncAdvanced.CheckedChanged += new System.EventHandler(this.cb_ncAdvanced_CheckedChanged);
            // 
            // p_ncAdvanced
            // 
            resources.ApplyResources(this.p_ncAdvanced, "p_ncAdvanced");
            this.p_ncAdvanced.Controls.Add(this.nb_priority1);
            this.p_ncAdvanced.Controls.Add(this.lprior3);
            this.p_ncAdvanced.Controls.Add(this.lprior2);
            this.p_ncAdvanced.Controls.Add(this.nb_priority3);
            this.p_ncAdvanced.Controls.Add(this.nb_priority2);
            this.p_ncAdvanced.Controls.Add(this.lprior1);
            this.p_ncAdvanced.Controls.Add(this.cb_ncNormal);
            this.p_ncAdvanced.Controls.Add(this.cb_ncFault);
            this.p_ncAdvanced.Controls.Add(this.cb_ncOffNormal);
            this.p_ncAdvanced.Controls.Add(this.label2);
            this.p_ncAdvanced.Controls.Add(this.tb_ackRequired);
            this.p_ncAdvanced.Name = "p_ncAdvanced";
            this.tt_nc.SetToolTip(this.p_ncAdvanced, resources.GetString("p_ncAdvanced.ToolTip"));
            // 
            // nb_priority1
            // 
            resources.ApplyResources(this.nb_priority1, "nb_priority1");
            this.nb_priority1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nb_priority1.Name = "nb_priority1";
            this.tt_nc.SetToolTip(this.nb_priority1, resources.GetString("nb_priority1.ToolTip"));
            this.nb_priority1.ValueChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // lprior3
            // 
            resources.ApplyResources(this.lprior3, "lprior3");
            this.lprior3.ForeColor = System.Drawing.Color.Black;
            this.lprior3.Name = "lprior3";
            this.tt_nc.SetToolTip(this.lprior3, resources.GetString("lprior3.ToolTip"));
            // 
            // lprior2
            // 
            resources.ApplyResources(this.lprior2, "lprior2");
            this.lprior2.ForeColor = System.Drawing.Color.Black;
            this.lprior2.Name = "lprior2";
            this.tt_nc.SetToolTip(this.lprior2, resources.GetString("lprior2.ToolTip"));
            // 
            // nb_priority3
            // 
            resources.ApplyResources(this.nb_priority3, "nb_priority3");
            this.nb_priority3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nb_priority3.Name = "nb_priority3";
            this.tt_nc.SetToolTip(this.nb_priority3, resources.GetString("nb_priority3.ToolTip"));
            this.nb_priority3.ValueChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // nb_priority2
            // 
            resources.ApplyResources(this.nb_priority2, "nb_priority2");
            this.nb_priority2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nb_priority2.Name = "nb_priority2";
            this.tt_nc.SetToolTip(this.nb_priority2, resources.GetString("nb_priority2.ToolTip"));
            this.nb_priority2.ValueChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // lprior1
            // 
            resources.ApplyResources(this.lprior1, "lprior1");
            this.lprior1.ForeColor = System.Drawing.Color.Black;
            this.lprior1.Name = "lprior1";
            this.tt_nc.SetToolTip(this.lprior1, resources.GetString("lprior1.ToolTip"));
            // 
            // cb_ncNormal
            // 
            resources.ApplyResources(this.cb_ncNormal, "cb_ncNormal");
            this.cb_ncNormal.Name = "cb_ncNormal";
            this.cb_ncNormal.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_ncNormal, resources.GetString("cb_ncNormal.ToolTip"));
            this.cb_ncNormal.UseSelectable = true;
            this.cb_ncNormal.CheckedChanged += new System.EventHandler(this.AckRequiredChanged);
            // 
            // cb_ncFault
            // 
            resources.ApplyResources(this.cb_ncFault, "cb_ncFault");
            this.cb_ncFault.Name = "cb_ncFault";
            this.cb_ncFault.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_ncFault, resources.GetString("cb_ncFault.ToolTip"));
            this.cb_ncFault.UseSelectable = true;
            this.cb_ncFault.CheckedChanged += new System.EventHandler(this.AckRequiredChanged);
            // 
            // cb_ncOffNormal
            // 
            resources.ApplyResources(this.cb_ncOffNormal, "cb_ncOffNormal");
            this.cb_ncOffNormal.Name = "cb_ncOffNormal";
            this.cb_ncOffNormal.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.cb_ncOffNormal, resources.GetString("cb_ncOffNormal.ToolTip"));
            this.cb_ncOffNormal.UseSelectable = true;
            this.cb_ncOffNormal.CheckedChanged += new System.EventHandler(this.AckRequiredChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_nc.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // tb_ackRequired
            // 
            resources.ApplyResources(this.tb_ackRequired, "tb_ackRequired");
            this.tb_ackRequired.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription7");
            this.tb_ackRequired.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName7");
            this.tb_ackRequired.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor7")));
            this.tb_ackRequired.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize7")));
            this.tb_ackRequired.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode7")));
            this.tb_ackRequired.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage7")));
            this.tb_ackRequired.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout7")));
            this.tb_ackRequired.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock7")));
            this.tb_ackRequired.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle7")));
            this.tb_ackRequired.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font7")));
            this.tb_ackRequired.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image7")));
            this.tb_ackRequired.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign7")));
            this.tb_ackRequired.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex7")));
            this.tb_ackRequired.CustomButton.ImageKey = resources.GetString("resource.ImageKey7");
            this.tb_ackRequired.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode7")));
            this.tb_ackRequired.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location7")));
            this.tb_ackRequired.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize7")));
            this.tb_ackRequired.CustomButton.Name = "";
            this.tb_ackRequired.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft7")));
            this.tb_ackRequired.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size7")));
            this.tb_ackRequired.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_ackRequired.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex7")));
            this.tb_ackRequired.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign7")));
            this.tb_ackRequired.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation7")));
            this.tb_ackRequired.CustomButton.UseSelectable = true;
            this.tb_ackRequired.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible7")));
            this.tb_ackRequired.ForeColor = System.Drawing.Color.DimGray;
            this.tb_ackRequired.Lines = new string[0];
            this.tb_ackRequired.MaxLength = 32767;
            this.tb_ackRequired.Name = "tb_ackRequired";
            this.tb_ackRequired.PasswordChar = '\0';
            this.tb_ackRequired.ReadOnly = true;
            this.tb_ackRequired.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_ackRequired.SelectedText = "";
            this.tb_ackRequired.SelectionLength = 0;
            this.tb_ackRequired.SelectionStart = 0;
            this.tb_ackRequired.ShortcutsEnabled = true;
            this.tb_ackRequired.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.tb_ackRequired, resources.GetString("tb_ackRequired.ToolTip"));
            this.tb_ackRequired.UseSelectable = true;
            this.tb_ackRequired.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_ackRequired.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_ackRequired.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.tb_ackRequired.Click += new System.EventHandler(this.tb_pwd_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.tt_nc.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // b_removeDestListItem
            // 
            resources.ApplyResources(this.b_removeDestListItem, "b_removeDestListItem");
            this.b_removeDestListItem.Name = "b_removeDestListItem";
            this.tt_nc.SetToolTip(this.b_removeDestListItem, resources.GetString("b_removeDestListItem.ToolTip"));
            this.b_removeDestListItem.UseSelectable = true;
            this.b_removeDestListItem.Click += new System.EventHandler(this.b_removeDestListItem_Click);
            // 
            // tb_NCName
            // 
            resources.ApplyResources(this.tb_NCName, "tb_NCName");
            this.tb_NCName.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription8");
            this.tb_NCName.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName8");
            this.tb_NCName.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor8")));
            this.tb_NCName.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize8")));
            this.tb_NCName.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode8")));
            this.tb_NCName.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage8")));
            this.tb_NCName.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout8")));
            this.tb_NCName.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock8")));
            this.tb_NCName.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle8")));
            this.tb_NCName.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font8")));
            this.tb_NCName.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image8")));
            this.tb_NCName.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign8")));
            this.tb_NCName.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex8")));
            this.tb_NCName.CustomButton.ImageKey = resources.GetString("resource.ImageKey8");
            this.tb_NCName.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode8")));
            this.tb_NCName.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location8")));
            this.tb_NCName.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize8")));
            this.tb_NCName.CustomButton.Name = "";
            this.tb_NCName.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft8")));
            this.tb_NCName.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size8")));
            this.tb_NCName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_NCName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex8")));
            this.tb_NCName.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign8")));
            this.tb_NCName.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation8")));
            this.tb_NCName.CustomButton.UseSelectable = true;
            this.tb_NCName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible8")));
            this.tb_NCName.ForeColor = System.Drawing.Color.DimGray;
            this.tb_NCName.Lines = new string[0];
            this.tb_NCName.MaxLength = 32;
            this.tb_NCName.Name = "tb_NCName";
            this.tb_NCName.PasswordChar = '\0';
            this.tb_NCName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_NCName.SelectedText = "";
            this.tb_NCName.SelectionLength = 0;
            this.tb_NCName.SelectionStart = 0;
            this.tb_NCName.ShortcutsEnabled = true;
            this.tb_NCName.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_nc.SetToolTip(this.tb_NCName, resources.GetString("tb_NCName.ToolTip"));
            this.tb_NCName.UseSelectable = true;
            this.tb_NCName.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_NCName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_NCName.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.tb_NCName.Leave += new System.EventHandler(this.tb_NCName_Leave);
            this.tb_NCName.Validating += new System.ComponentModel.CancelEventHandler(this.tb_NCName_Validating);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.tt_nc.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.tt_nc.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // lb_destContained
            // 
            resources.ApplyResources(this.lb_destContained, "lb_destContained");
            this.lb_destContained.AllowDrop = true;
            this.lb_destContained.FormattingEnabled = true;
            this.lb_destContained.Name = "lb_destContained";
            this.tt_nc.SetToolTip(this.lb_destContained, resources.GetString("lb_destContained.ToolTip"));
            this.lb_destContained.SelectedIndexChanged += new System.EventHandler(this.lb_destContained_SelectedIndexChanged);
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_nc.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_nc.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // b_removeNC
            // 
            resources.ApplyResources(this.b_removeNC, "b_removeNC");
            this.b_removeNC.Name = "b_removeNC";
            this.tt_nc.SetToolTip(this.b_removeNC, resources.GetString("b_removeNC.ToolTip"));
            this.b_removeNC.UseSelectable = true;
            this.b_removeNC.Click += new System.EventHandler(this.b_removeNC_Click);
            // 
            // lb_ncList
            // 
            resources.ApplyResources(this.lb_ncList, "lb_ncList");
            this.lb_ncList.FormattingEnabled = true;
            this.lb_ncList.Name = "lb_ncList";
            this.tt_nc.SetToolTip(this.lb_ncList, resources.GetString("lb_ncList.ToolTip"));
            this.lb_ncList.SelectedIndexChanged += new System.EventHandler(this.lb_nc_SelectedIndexChanged);
            // 
            // b_addNC
            // 
            resources.ApplyResources(this.b_addNC, "b_addNC");
            this.b_addNC.Name = "b_addNC";
            this.tt_nc.SetToolTip(this.b_addNC, resources.GetString("b_addNC.ToolTip"));
            this.b_addNC.UseSelectable = true;
            this.b_addNC.Click += new System.EventHandler(this.b_Add_Click);
            // 
            // p_NCEmpty
            // 
            resources.ApplyResources(this.p_NCEmpty, "p_NCEmpty");
            this.p_NCEmpty.BorderColor = System.Drawing.Color.Transparent;
            this.p_NCEmpty.Controls.Add(this.label35);
            this.p_NCEmpty.Name = "p_NCEmpty";
            this.tt_nc.SetToolTip(this.p_NCEmpty, resources.GetString("p_NCEmpty.ToolTip"));
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.ForeColor = System.Drawing.Color.DarkGray;
            this.label35.Name = "label35";
            this.tt_nc.SetToolTip(this.label35, resources.GetString("label35.ToolTip"));
            // 
            // mc_ackRequired
            // 
            resources.ApplyResources(this.mc_ackRequired, "mc_ackRequired");
            this.mc_ackRequired.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mc_ackRequired.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_offNormal,
            this.tsmi_fault,
            this.tsmi_normal});
            this.mc_ackRequired.Name = "metroContextMenu1";
            this.tt_nc.SetToolTip(this.mc_ackRequired, resources.GetString("mc_ackRequired.ToolTip"));
            this.mc_ackRequired.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.mc_ackRequired_Closing);
            this.mc_ackRequired.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mc_ackRequired_ItemClicked);
            // 
            // tsmi_offNormal
            // 
            resources.ApplyResources(this.tsmi_offNormal, "tsmi_offNormal");
            this.tsmi_offNormal.CheckOnClick = true;
            this.tsmi_offNormal.Name = "tsmi_offNormal";
            // 
            // tsmi_fault
            // 
            resources.ApplyResources(this.tsmi_fault, "tsmi_fault");
            this.tsmi_fault.CheckOnClick = true;
            this.tsmi_fault.Name = "tsmi_fault";
            // 
            // tsmi_normal
            // 
            resources.ApplyResources(this.tsmi_normal, "tsmi_normal");
            this.tsmi_normal.CheckOnClick = true;
            this.tsmi_normal.Name = "tsmi_normal";
            // 
            // mc_validDays
            // 
            resources.ApplyResources(this.mc_validDays, "mc_validDays");
            this.mc_validDays.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mc_validDays.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_monday,
            this.tsmi_tuesday,
            this.tsmi_wednesday,
            this.tsmi_thursday,
            this.tsmi_friday,
            this.tsmi_saturday,
            this.tsmi_sunday});
            this.mc_validDays.Name = "metroContextMenu1";
            this.tt_nc.SetToolTip(this.mc_validDays, resources.GetString("mc_validDays.ToolTip"));
            this.mc_validDays.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.mc_validDays_Closing);
            this.mc_validDays.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mc_validDays_ItemClicked);
            // 
            // tsmi_monday
            // 
            resources.ApplyResources(this.tsmi_monday, "tsmi_monday");
            this.tsmi_monday.CheckOnClick = true;
            this.tsmi_monday.Name = "tsmi_monday";
            // 
            // tsmi_tuesday
            // 
            resources.ApplyResources(this.tsmi_tuesday, "tsmi_tuesday");
            this.tsmi_tuesday.CheckOnClick = true;
            this.tsmi_tuesday.Name = "tsmi_tuesday";
            // 
            // tsmi_wednesday
            // 
            resources.ApplyResources(this.tsmi_wednesday, "tsmi_wednesday");
            this.tsmi_wednesday.CheckOnClick = true;
            this.tsmi_wednesday.Name = "tsmi_wednesday";
            // 
            // tsmi_thursday
            // 
            resources.ApplyResources(this.tsmi_thursday, "tsmi_thursday");
            this.tsmi_thursday.CheckOnClick = true;
            this.tsmi_thursday.Name = "tsmi_thursday";
            // 
            // tsmi_friday
            // 
            resources.ApplyResources(this.tsmi_friday, "tsmi_friday");
            this.tsmi_friday.CheckOnClick = true;
            this.tsmi_friday.Name = "tsmi_friday";
            // 
            // tsmi_saturday
            // 
            resources.ApplyResources(this.tsmi_saturday, "tsmi_saturday");
            this.tsmi_saturday.CheckOnClick = true;
            this.tsmi_saturday.Name = "tsmi_saturday";
            // 
            // tsmi_sunday
            // 
            resources.ApplyResources(this.tsmi_sunday, "tsmi_sunday");
            this.tsmi_sunday.CheckOnClick = true;
            this.tsmi_sunday.Name = "tsmi_sunday";
            // 
            // mc_transitions
            // 
            resources.ApplyResources(this.mc_transitions, "mc_transitions");
            this.mc_transitions.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mc_transitions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_transOffNormal,
            this.tsmi_transFault,
            this.tsmi_transNormal});
            this.mc_transitions.Name = "metroContextMenu1";
            this.tt_nc.SetToolTip(this.mc_transitions, resources.GetString("mc_transitions.ToolTip"));
            this.mc_transitions.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.mc_transitions_Closing);
            this.mc_transitions.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mc_transitions_ItemClicked);
            // 
            // tsmi_transOffNormal
            // 
            resources.ApplyResources(this.tsmi_transOffNormal, "tsmi_transOffNormal");
            this.tsmi_transOffNormal.CheckOnClick = true;
            this.tsmi_transOffNormal.Name = "tsmi_transOffNormal";
            // 
            // tsmi_transFault
            // 
            resources.ApplyResources(this.tsmi_transFault, "tsmi_transFault");
            this.tsmi_transFault.CheckOnClick = true;
            this.tsmi_transFault.Name = "tsmi_transFault";
            // 
            // tsmi_transNormal
            // 
            resources.ApplyResources(this.tsmi_transNormal, "tsmi_transNormal");
            this.tsmi_transNormal.CheckOnClick = true;
            this.tsmi_transNormal.Name = "tsmi_transNormal";
            // 
            // tt_nc
            // 
            this.tt_nc.StyleManager = null;
            // 
            // frmNC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ControlBox = false;
            this.Controls.Add(this.p_main);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNC";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.tt_nc.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmNC_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmNC_KeyDown);
            this.p_main.ResumeLayout(false);
            this.p_main.PerformLayout();
            this.p_nc.ResumeLayout(false);
            this.p_nc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_NCInstance)).EndInit();
            this.p_destination.ResumeLayout(false);
            this.p_destination.PerformLayout();
            this.p_otherAddress.ResumeLayout(false);
            this.p_otherAddress.PerformLayout();
            this.p_macAddress.ResumeLayout(false);
            this.p_macAddress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_destMacAddress)).EndInit();
            this.p_ipPort.ResumeLayout(false);
            this.p_ipPort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_destPort)).EndInit();
            this.p_device.ResumeLayout(false);
            this.p_device.PerformLayout();
            this.p_destAdvanced.ResumeLayout(false);
            this.p_destAdvanced.PerformLayout();
            this.p_netNumber.ResumeLayout(false);
            this.p_netNumber.PerformLayout();
            this.p_ncAdvanced.ResumeLayout(false);
            this.p_ncAdvanced.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_priority1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_priority3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_priority2)).EndInit();
            this.p_NCEmpty.ResumeLayout(false);
            this.p_NCEmpty.PerformLayout();
            this.mc_ackRequired.ResumeLayout(false);
            this.mc_validDays.ResumeLayout(false);
            this.mc_transitions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
