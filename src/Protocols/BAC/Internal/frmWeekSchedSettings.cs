/*
 * Edits a caller-supplied list of BACnet time/value slots for one weekday in a modal settings
 * form. The list box mirrors _timeValues index for index, because every change rebuilds it from
 * the list in order. Selecting an entry loads that slot into the editor controls. Edits are
 * written back into the same list object, either when the selection moves (if a change flag is
 * set) or whenever an editor control loses focus. Save checks the slots for ordering and overlap
 * before closing, while cancel or Escape only sets discard and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using MetroFramework;

namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Clase que representa un formulario.
    /// </summary>
    public partial class frmWeekSchedSettings : MetroFramework.Forms.MetroForm
    {
        #region Variables.

        /// <summary>
        /// Set by the change handler registered at the end of Load and cleared right after it, so
        /// only user edits count; the Escape handler reads it to decide whether to ask before
        /// closing.
        /// </summary>
        private bool formModified = false;
        /// <summary>
        /// The list object passed to the constructor; the form adds, replaces and removes entries
        /// in it directly, and its indexes match the list box rows.
        /// </summary>
        public List<BacTimeValue> _timeValues;
        /// <summary>
        /// Type index: 0, 1 and 2 map to Analog, Binary and Multistate in GetValueTypeFromIndex and
        /// select the rule in tb_Value_Validating.
        /// </summary>
        private int valueType;
        /// <summary>
        /// Index into the seven weekday items of cb_weekDay.
        /// </summary>
        public int _selectedDay;
        /// <summary>
        /// Read only by CreateInitialTimeValue.
        /// </summary>
        private DateTime selectedStartTime;
        private DateTime selectedEndTime;

        /// <summary>
        /// Set by ValueChanged from the number box and both time pickers; while true, the slot at
        /// currentSelectedTV is written back before the selection moves or an entry is deleted.
        /// </summary>
        private bool needSaveTV = false;
        /// <summary>
        /// Index of the slot shown in the editor, and the target of SaveTimeValue; it is -1 when
        /// Load finds no slots.
        /// </summary>
        private int currentSelectedTV;

        /// <summary>
        /// Set to true by b_cancel_Click, which the Escape handler also calls.
        /// </summary>
        public bool discard = false;

        /// <summary>
        /// Only b_addTV_Click enforces this limit.
        /// </summary>
        private const int MAX_TIMEVALUES = 6;

        #endregion

        #region Constructor, Destructor & Load

        /// <summary>
        /// Uses selectedDay directly as the combo index, sets the main form as owner and records
        /// the screen view.
        /// </summary>
        public frmWeekSchedSettings(List<BacTimeValue> tv, int type, int selectedDay)
        {
            Owner = Program.GetMainForm();
            this._timeValues = tv;
            this.valueType = type;

            InitializeComponent();
            JalvirixAnalytics.TrackScreen(this.Name);
            this._selectedDay = selectedDay;

        }

        /// <summary>
        /// selectedDay is one-based here, so 3 becomes combo index 2; one slot covering the given
        /// range is added at once.
        /// </summary>
        public frmWeekSchedSettings(List<BacTimeValue> timeValues, int type, DateTime startDateTime, DateTime endDateTime, int selectedDay)
        {
            this._timeValues = timeValues;
            this._selectedDay = selectedDay - 1;
            this.valueType = type;
            InitializeComponent();
            this.selectedStartTime = startDateTime;
            this.selectedEndTime = endDateTime;

            // Must follow the two assignments above, which it reads.
            CreateInitialTimeValue();
        }

        /// <summary>
        /// Replaces the designer tooltip texts with resource strings.
        /// </summary>
        private void SetCustomTooltips()
        {
            // Agregamos tooltips a los controles correspondientes.
            tt_weekSched.SetToolTip(cb_weekDay, Resources.tooltip_sched_cb_weekSchedDay);
            tt_weekSched.SetToolTip(b_addTV, Resources.tooltip_sched_b_addWeekTV);
            tt_weekSched.SetToolTip(b_deleteTV, Resources.tooltip_sched_b_deleteWeekTV);
            tt_weekSched.SetToolTip(dtp_fromTime, Resources.tooltip_timeValue_fromTime);
            tt_weekSched.SetToolTip(dtp_toTime, Resources.tooltip_timeValue_ToTime);
            tt_weekSched.SetToolTip(cb_isEndOfDay, Resources.tooltip_timeValue_endOfDay);
            tt_weekSched.SetToolTip(nb_value, Resources.tooltip_timeValue_value);
            tt_weekSched.SetToolTip(b_save, Resources.tooltip_b_save);
            tt_weekSched.SetToolTip(b_cancel, Resources.tooltip_b_cancel);
        }

        /// <summary>
        /// Evento que controla la apertura del formulario activo.
        /// </summary>
        /// <param name="sender">Origen del evento.</param>
        /// <param name="e">Parámetros del evento.</param>
        private void frmCalItemSettings_Load(object sender, EventArgs e)
        {         
            // Configuración del orden de los tabs.
            var tom = new TabOrderManager(this);
            tom.SetTabOrder();

            // Cargamos los tooltips.
            SetCustomTooltips();

            // A time-only string parses to today's date at 23:59:59; later values are placed on an
            // earlier fixed date, so they stay under this cap.
            dtp_toTime.MaxDate = DateTime.Parse("23:59:59");

            // The list is filled before selection so that selecting index 0 fires
            // lb_timeValues_SelectedIndexChanged and loads the first slot into the editor.
            LoadDayTimeValues();
            // Must be between -1 and 6, or the combo box throws ArgumentOutOfRangeException.
            cb_weekDay.SelectedIndex = _selectedDay;
            // A type outside 0 to 2 yields null.
            l_valueType.Text = GetValueTypeFromIndex(valueType);
            if (lb_timeValues.Items.Count > 0) { lb_timeValues.SelectedIndex = 0; }
            // Becomes 0, or -1 when the list is empty.
            currentSelectedTV = lb_timeValues.SelectedIndex;

            // Establecemos el evento para determinar si el estado del fomulario se ha modificado.
            JalvirixUtils.CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);

            // Definimos que en este momento el estado del formulario es normal.
            formModified = false;
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        /// <summary>
        /// Because HasEndTime is set to true first, the finish time comes from selectedEndTime; the
        /// value starts at 1 and no name is set.
        /// </summary>
        private void CreateInitialTimeValue()
        {
            BacTimeValue newTV = new BacTimeValue();

            newTV.StartHour = selectedStartTime.Hour;
            newTV.StartMinute = selectedStartTime.Minute;
            newTV.StartSecond = selectedStartTime.Second;
            newTV.HasEndTime = true;
            if (newTV.HasEndTime)
            {
                newTV.FinishHour = selectedEndTime.Hour;
                newTV.FinishMinute = selectedEndTime.Minute;
                newTV.FinishSecond = selectedEndTime.Second;
            }
            else
            {
                newTV.FinishHour = 23;
                newTV.FinishMinute = 59;
                newTV.FinishSecond = 59;
            }
            newTV.Value = 1;

            _timeValues.Add(newTV);
            AddTimeValueToListBox(newTV);
        }

        /// <summary>
        /// 0 maps to "Analog", 1 to "Binary", 2 to "Multistate", and any other value to null.
        /// </summary>
        private string GetValueTypeFromIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return "Analog";
                case 1:
                    return "Binary";
                case 2:
                    return "Multistate";
                default:
                    return null;
            }
        }
        #endregion

        #region Controls

        /// <summary>
        /// Evento que controla el click en el botón guardar y salir del formulario.
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">EventArgs</param>
        private void b_save_Click(object sender, EventArgs e)
        {
            // CheckTimeValues shows its own message, so the form stays open on failure.
            if (!CheckTimeValues()) { return; }
            
            Close();
        }

        /// <summary>
        /// Sorts a copy by start hour, then start minute, ignoring seconds. Each slot must not end
        /// before it starts, and must not end after the next slot starts. For 8:00–10:30 followed
        /// by 10:15–12:00, the hours match and 30 &gt; 15, so it fails; ending exactly at the next
        /// start passes. An empty list passes.
        /// </summary>
        private bool CheckTimeValues()
        {
            // A copy is sorted so that _timeValues keeps its order and stays aligned with the list
            // box rows.
            List<BacTimeValue> timeValuesOrdered = new List<BacTimeValue>(_timeValues.ToList());
            timeValuesOrdered = timeValuesOrdered.OrderBy(x => x.StartHour).ThenBy(x => x.StartMinute).ToList();

            for (int i = 0; i < timeValuesOrdered.Count; i++)
            {
                if (!CheckItemParameters(timeValuesOrdered[i].StartHour, timeValuesOrdered[i].StartMinute, timeValuesOrdered[i].FinishHour, timeValuesOrdered[i].FinishMinute))
                {
                    MetroMessageBox.Show(TopLevelControl, Resources.message_errorTimeValue1, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                // An open-ended slot stores 23:59 as its finish, so any slot that starts after it
                // fails this check, for example 23 > 12.
                if (i + 1 < timeValuesOrdered.Count)
                {
                    if (timeValuesOrdered[i].FinishHour > timeValuesOrdered[i + 1].StartHour)
                    {
                        MetroMessageBox.Show(TopLevelControl, Resources.message_errorTimeValue2, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    if (timeValuesOrdered[i].FinishHour == timeValuesOrdered[i + 1].StartHour && timeValuesOrdered[i].FinishMinute > timeValuesOrdered[i + 1].StartMinute)
                    {
                        MetroMessageBox.Show(TopLevelControl, Resources.message_errorTimeValue2, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A start equal to the end is accepted.
        /// </summary>
        private bool CheckItemParameters(int startHour, int startMinute, int endHour, int endMinute)
        {
            if (startHour > endHour) { return false; }
            if (startHour == endHour && startMinute > endMinute) { return false; }
            return true;
        }

        /// <summary>
        /// Evento que controla el click en el botón cancelar y cerrar el formulario.
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">EventArgs</param>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            discard = true;
            Close();
        }

        #endregion

        #region Campos.

        /// <summary>
        /// Binary accepts only 0 or 1 and Multistate rejects only 0; Analog accepts anything within
        /// the box's ±10000 range. Setting Cancel keeps focus in the box.
        /// </summary>
        private void tb_Value_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            switch (valueType) {
                case 1:
                    // Binary
                    if (nb_value.Value != 0 && nb_value.Value != 1)
                    {
                        MetroMessageBox.Show(this, Resources.message_numericValue, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    }
                    break;
                case 2:
                    // Multistate
                    if (nb_value.Value == 0)
                    {
                        MetroMessageBox.Show(this, Resources.message_numericValue, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Listado de TimeValues.
        /// <summary>
        /// Refuses at six slots, appends a new slot, rebuilds the rows and selects the new last
        /// row.
        /// </summary>
        private void b_addTV_Click(object sender, EventArgs e)
        {
            if (_timeValues.Count >= MAX_TIMEVALUES)
            {
                MetroMessageBox.Show(TopLevelControl, Resources.message_maxTimeValues, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Create new TimeValue
            CreateTimeValue();

            // Reload TimeValues
            lb_timeValues.Items.Clear();
            foreach(BacTimeValue tv in _timeValues)
            {
                AddTimeValueToListBox(tv);
            }
            p_tv.Visible = true;
            // This selection fires the selection handler, which saves the previous slot if it was
            // edited and loads the new one.
            lb_timeValues.SelectedIndex = _timeValues.Count - 1;
        }

        /// <summary>
        /// The new slot starts at the current clock time, stays open until 23:59:59 with value 1,
        /// and is appended at the end whatever its start time.
        /// </summary>
        private void CreateTimeValue()
        {
            BacTimeValue newTV = new BacTimeValue();

            newTV.StartHour = DateTime.Now.Hour;
            newTV.StartMinute = DateTime.Now.Minute;
            newTV.StartSecond = DateTime.Now.Second;
            newTV.HasEndTime = false;
            newTV.FinishHour = 23;
            newTV.FinishMinute = 59;
            newTV.FinishSecond = 59;
            newTV.Value = 1;
            newTV.Name = "";

            _timeValues.Add(newTV);
        }

        /// <summary>
        /// The hour is not padded but the minute is: 8:05 to 17:30 with value 1 shows "8:05 - 17:30
        /// -&gt; 1"; an open-ended slot shows "8:05 -&gt; 1".
        /// </summary>
        private void AddTimeValueToListBox(BacTimeValue newTV)
        {
            if (newTV.HasEndTime)
            {
                lb_timeValues.Items.Add(newTV.StartHour.ToString() + ":" + newTV.StartMinute.ToString("00") + " - " + newTV.FinishHour.ToString() + ":" + newTV.FinishMinute.ToString("00") + " -> " + newTV.Value.ToString());
            }
            else
            {
                lb_timeValues.Items.Add(newTV.StartHour.ToString() + ":" + newTV.StartMinute.ToString("00") + " -> " + newTV.Value.ToString());
            }
        }

        /// <summary>
        /// Pending edits are written while indexes are still valid, then the selected row is
        /// removed. Deleting row 2 selects row 1, deleting row 0 selects the new row 0 if one
        /// exists, and an empty list hides the editor panel.
        /// </summary>
        private void b_deleteTV_Click(object sender, EventArgs e)
        {
            if (lb_timeValues.SelectedIndex == -1) { return; }
            int selectedIndex = lb_timeValues.SelectedIndex;

            if (needSaveTV) { SaveTimeValue(currentSelectedTV); }
            needSaveTV = false;

            // Still equals selectedIndex, since saving does not touch the list box.
            DeleteTimeValue(lb_timeValues.SelectedIndex);

            // Reload schedulers
            lb_timeValues.Items.Clear();
            foreach (BacTimeValue tv in _timeValues)
            {
                AddTimeValueToListBox(tv);
            }

            if (selectedIndex > 0)
            {
                lb_timeValues.SelectedIndex = selectedIndex - 1;
            }
            else if (lb_timeValues.Items.Count > 0)
            {
                lb_timeValues.SelectedIndex = 0;
            }

            if (lb_timeValues.Items.Count == 0) { p_tv.Visible = false; }
        }

        private void DeleteTimeValue(int selectedIndex)
        {
            _timeValues.RemoveAt(selectedIndex);
        }
        #endregion

        #region TimeValue Settings
        /// <summary>
        /// When checked, SaveTimeValue stores 23:59:59 whatever the end picker shows.
        /// </summary>
        private void cb_excHasEndTV_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_isEndOfDay.Checked) { dtp_toTime.Enabled = false; }
            else { dtp_toTime.Enabled = true; }
        }
        #endregion

        /// <summary>
        /// Also runs when Load sets the index.
        /// </summary>
        private void cb_weekDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedDay = cb_weekDay.SelectedIndex;
        }

        /// <summary>
        /// Shows the editor panel when rows exist but never hides it.
        /// </summary>
        private void LoadDayTimeValues()
        {
            lb_timeValues.Items.Clear();
            foreach (BacTimeValue tv in _timeValues)
            {
                AddTimeValueToListBox(tv);
            }

            if (lb_timeValues.Items.Count > 0) { p_tv.Visible = true; }
        }

        /// <summary>
        /// Pending edits are saved under the old index before currentSelectedTV moves to the new
        /// row.
        /// </summary>
        private void lb_timeValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (needSaveTV) { SaveTimeValue(currentSelectedTV); }
            // A value of -1 here, as after the list is cleared, means no slot is selected, so
            // nothing is loaded and the remembered index is kept.
            if (lb_timeValues.SelectedIndex == -1) { return; }
            currentSelectedTV = lb_timeValues.SelectedIndex;

            LoadTimeValueInfo(lb_timeValues.SelectedIndex);
        }

        /// <summary>
        /// Times are put on a fixed date because only the time part is shown and read back. Setting
        /// the pickers and the number box fires ValueChanged, which sets needSaveTV.
        /// </summary>
        private void LoadTimeValueInfo(int selectedIndex)
        {
            BacTimeValue tv = new BacTimeValue(_timeValues[selectedIndex]);

            dtp_fromTime.Value = new DateTime(2016, 5, 5, tv.StartHour, tv.StartMinute, tv.StartSecond);
            dtp_toTime.Value = new DateTime(2016, 5, 5, tv.FinishHour, tv.FinishMinute, tv.FinishSecond);

            if (!tv.HasEndTime)
            {
                cb_isEndOfDay.Checked = true;
                dtp_toTime.Enabled = false;
            }
            else
            {
                cb_isEndOfDay.Checked = false;
                dtp_toTime.Enabled = true;
            }

            // Converts the float value to decimal for the box.
            nb_value.Value = (decimal)tv.Value;
        }

        /// <summary>
        /// Builds a fresh slot from the editor controls and replaces the entry at the given index;
        /// the index must be valid, or the list indexer throws.
        /// </summary>
        private void SaveTimeValue(int selectedTimeValue)
        {
            BacTimeValue tv = new BacTimeValue();

            tv.StartHour = dtp_fromTime.Value.Hour;
            tv.StartMinute = dtp_fromTime.Value.Minute;
            tv.StartSecond = dtp_fromTime.Value.Second;

            // A checked end-of-day box means an open-ended slot.
            tv.HasEndTime = !cb_isEndOfDay.Checked;
            if (tv.HasEndTime)
            {
                tv.FinishHour = dtp_toTime.Value.Hour;
                tv.FinishMinute = dtp_toTime.Value.Minute;
                tv.FinishSecond = dtp_toTime.Value.Second;
            }
            else
            {
                tv.FinishHour = 23;
                tv.FinishMinute = 59;
                tv.FinishSecond = 59;
            }
            // Reads the control's text rather than its Value, parsed with the current culture,
            // so the stored value is whatever the box shows at that moment.
            tv.Value = Convert.ToSingle(nb_value.Text, System.Globalization.CultureInfo.CurrentCulture);

            _timeValues[selectedTimeValue] = tv;
        }

        /// <summary>
        /// Shared by the number box and both time pickers.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e)
        {
            needSaveTV = true;
        }

        /// <summary>
        /// Runs when any editor control loses focus: it saves the shown slot unconditionally,
        /// rebuilds the rows so the row text matches, then reselects the same row.
        /// </summary>
        private void UpdateTVName(object sender, EventArgs e)
        {
            SaveTimeValue(currentSelectedTV);
            LoadDayTimeValues();

            // Reload schedulers
            lb_timeValues.Items.Clear();
            foreach (BacTimeValue tv in _timeValues)
            {
                AddTimeValueToListBox(tv);
            }

            if (lb_timeValues.Items.Count > 0) { p_tv.Visible = true; }

            // Reselecting fires the selection handler, which reloads the editor from the stored
            // slot.
            lb_timeValues.SelectedIndex = currentSelectedTV;
        }

        /// <summary>
        /// Escape with no modifier keys cancels directly if nothing changed since Load; otherwise
        /// it cancels only after the user confirms with OK. KeyPreview lets the form see the key
        /// before the focused control does.
        /// </summary>
        private void frmWeekSchedSettings_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                if (formModified)
                {
                    // Hemos cambiado los parámetros.
                    if (MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                    {
                        b_cancel_Click(null, null);
                    }
                }
                else
                {
                    // No hemos cambiado los parámetros.
                    b_cancel_Click(null, null);
                }
            }
        }
    }
}
