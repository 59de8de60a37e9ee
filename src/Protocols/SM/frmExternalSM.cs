/*
 * Hosts an editable grid of external SM units and a global temperature-unit choice, and reports
 * each change to a host through events. The host supplies the comm object, licence count and unit
 * list, then calls FillUnitsTable and LoadGlobalParams. _units has to be set before FillUnitsTable
 * runs. Row i of dgv_units always mirrors _units[i]. A cell edit is validated, copied back into
 * _units by SaveUnitInformation, and announced through AddRemoveUnit or ModifyUnit. The Scan
 * button replaces or merges units from a discovery dialog, raises InitializeUnits and rebuilds the
 * grid; autoChangeTable and loadingForm keep programmatic changes from raising events.
 */
using QuameTix.Properties;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace QuameTix.Protocols.SM
{
	public class frmExternalSM : Form
	{
		/// <summary>
		/// Lets SetLabelProperties re-invoke itself on the UI thread.
		/// </summary>
		private delegate void SetLabelPropertiesCallback(Label l, string text);

		public event EventHandler InitializeUnits;

		public event EventHandler<MyEventArgs> AddRemoveUnit;

		public event EventHandler<MyEventArgs> ModifyUnit;

		public event EventHandler<MyEventArgs> ModifyUnitNoUpdate;

		public event EventHandler<MyEventArgs> UpdateTemperatureMode;

		/// <summary>
		/// Last mode selected in cb_temperatureMode, so only a real change raises
		/// UpdateTemperatureMode.
		/// </summary>
		private SMTemperatureMode _temperatureMode;

		/// <summary>
		/// Number of slots InitializeDefaultUnits creates.
		/// </summary>
		private const int MAX_UNITS = 64;

		/// <summary>
		/// One entry per grid row, in the same order; the index is the row index.
		/// </summary>
		private List<SMUnit> _units;

		private JalvirixComm.V6CommObject _mComm;

		/// <summary>
		/// Licensed unit count; -1 is shown as "-". Passed on to the discovery dialog.
		/// </summary>
		private int _maxUnits;

		/// <summary>
		/// True while FillUnitsTable rebuilds rows, so CellValidated neither writes back nor raises
		/// events.
		/// </summary>
		public bool autoChangeTable;

		/// <summary>
		/// While true, cell edits and temperature-mode changes raise no events.
		/// </summary>
		public bool loadingForm;

		/// <summary>
		/// Inclusive bounds that IsValidCellValue enforces for the IU and OU columns.
		/// </summary>
		private const int IU_MIN = 0;

		private const int IU_MAX = 63;

		private const int OU_MIN = 0;

		private const int OU_MAX = 15;

		/// <summary>
		/// Column positions must match the column order in InitializeComponent and the cell order
		/// in CreateSMUnitRow.
		/// </summary>
		private const int COL_ENABLED = 0;

		private const int COL_TYPE = 1;

		private const int COL_IU = 2;

		private const int COL_OU = 3;

		private const int COL_TEMP = 4;

		private const int COL_DESCRIPTION = 5;

		/// <summary>
		/// Cells captured at mouse-down when they all share one column; consumed and cleared by the
		/// dirty-state handler.
		/// </summary>
		private DataGridViewSelectedCellCollection selected;

		protected internal IContainer components;

		protected internal Panel panel2;

		protected internal Panel panel1;

		public NumericBoxEx nb_delayInterframe;

		public NumericBoxEx nb_ansTout;

		public DataGridView dgv_units;

		protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

		protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;

		protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

		private DataGridViewCheckAndTextColumn dataGridViewCheckAndTextColumn1;

		protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;

		protected internal Panel panel3;

		protected internal MetroToolTip tt_sm;

		protected internal DataGridViewTextBoxColumn Column1;

		protected internal DataGridViewComboBoxColumn col_port;

		protected internal DataGridViewTextBoxColumn col_mask;

		protected internal DataGridViewTextBoxColumn col_desc;

		protected internal DataGridViewComboBoxColumn Column2;

		protected internal DataGridViewTextBoxColumn col_IP;

		private Panel p_globalParams;

		public ComboBoxEx cb_temperatureMode;

		private Panel panel4;

		private MetroLabel metroLabel6;

		private MetroLabel metroLabel5;

		private MetroLabel label3;

		private MetroLabel label1;

		private MetroLabel label6;

		private MetroLabel label5;

		private MetroButton b_discoverUnits;

		private MetroLabel label2;

		private MetroLabel label4;

		private MetroLabel l_availableUnits;

		private void frmExternalSM_Load(object sender, EventArgs e)
		{
			TabOrderManager tabOrderManager = new TabOrderManager(this);
			tabOrderManager.SetTabOrder();
			// DoubleBuffered is non-public on DataGridView, so it is set through reflection to
			// reduce redraw flicker.
			dgv_units.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dgv_units, true, null);
			SetCustomTooltips();
			JalvirixAnalytics.TrackScreen(Name);
			SetOEMResources();
		}

		public frmExternalSM()
		{
			InitializeComponent();
		}

		private void SetOEMResources()
		{
			dgv_units.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
			dgv_units.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
		}

		private void SetCustomTooltips()
		{
			tt_sm.SetToolTip(b_discoverUnits, Resources.sm_b_scanTooltip);
			dgv_units.Columns[COL_ENABLED].ToolTipText = Resources.sm_unitTooltip;
			dgv_units.Columns[COL_TYPE].ToolTipText = Resources.sm_typeTooltip;
			dgv_units.Columns[COL_IU].ToolTipText = Resources.sm_IUTooltip;
			dgv_units.Columns[COL_OU].ToolTipText = Resources.sm_OUTooltip;
			dgv_units.Columns[COL_DESCRIPTION].ToolTipText = Resources.sm_descriptionTooltip;
		}

		private void SetLabelProperties(Label l, string text)
		{
			// When called from another thread, Invoke marshals the call to the UI thread, where
			// the recursive call takes the else branch.
			if (l.InvokeRequired)
			{
				SetLabelPropertiesCallback method = SetLabelProperties;
				Invoke(method, l, text);
			}
			else
			{
				l.Text = text;
			}
		}

		internal void InitializeComms(JalvirixComm.V6CommObject mComm)
		{
			_mComm = mComm;
		}

		internal void InitializeLicense(int maxUnits)
		{
			_maxUnits = maxUnits;
			// For example, -1 shows "-" and 8 shows "8".
			if (maxUnits == -1)
			{
				SetLabelProperties(l_availableUnits, "-");
			}
			else
			{
				SetLabelProperties(l_availableUnits, maxUnits.ToString());
			}
		}

		internal void InitializeUnitsArray(List<SMUnit> units)
		{
			// ToList builds a new list, so replacing elements of _units leaves the caller's list
			// unchanged.
			_units = units.ToList();
		}

		private void dgv_units_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			string errorMessage = "";
			if (!IsValidCellValue(e.FormattedValue, e.ColumnIndex, out errorMessage))
			{
				MetroMessageBox.Show(Application.OpenForms[0], errorMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// Cancelling keeps focus in the cell until a valid value is entered.
				e.Cancel = true;
			}
		}

		private void dgv_units_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == COL_TYPE)
			{
				// Only EHS units may pick a temperature sensor. Switching to EHS turns a NA sensor
				// into DISABLED, and any other type forces NA and locks the cell.
				if (JalvirixSM.GetTypeFromText(dgv_units.Rows[e.RowIndex].Cells[COL_TYPE].Value.ToString()) == SmUnitType.EHS)
				{
					dgv_units.Rows[e.RowIndex].Cells[COL_TEMP].ReadOnly = false;
					if (object.Equals(dgv_units.Rows[e.RowIndex].Cells[COL_TEMP].Value, JalvirixSM.GetTempSensorTextFromIndex(SmTempSensor.NA)))
					{
						dgv_units.Rows[e.RowIndex].Cells[COL_TEMP].Value = JalvirixSM.GetTempSensorTextFromIndex(SmTempSensor.DISABLED);
					}
				}
				else
				{
					dgv_units.Rows[e.RowIndex].Cells[COL_TEMP].ReadOnly = true;
					dgv_units.Rows[e.RowIndex].Cells[COL_TEMP].Value = JalvirixSM.GetTempSensorTextFromIndex(SmTempSensor.NA);
				}
			}
			if (!autoChangeTable && !loadingForm)
			{
				SaveUnitInformation(e.RowIndex);
				if (e.ColumnIndex == COL_ENABLED)
				{
					// RequiresRecreateSignals is true for all six columns, so ModifyUnitNoUpdate
					// is reached only for a column index outside 0..5.
					AddRemoveUnit(_units[e.RowIndex], new MyEventArgs(e.RowIndex, true, false));
				}
				else if (RequiresRecreateSignals(e.ColumnIndex))
				{
					ModifyUnit(_units[e.RowIndex], new MyEventArgs(e.RowIndex, true));
				}
				else
				{
					ModifyUnitNoUpdate(_units[e.RowIndex], new MyEventArgs(e.RowIndex));
				}
			}
		}

		private void dgv_units_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
		{
			// Index -1 is the row-header column. The old tooltip is hidden and removed before the
			// column's own text is set, so a stale tip is not left showing.
			if (e.ColumnIndex != -1)
			{
				tt_sm.Hide(dgv_units);
				tt_sm.RemoveAll();
				tt_sm.SetToolTip(dgv_units, dgv_units.Columns[e.ColumnIndex].ToolTipText);
			}
		}

		private void dgv_units_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex != -1)
			{
				tt_sm.Hide(dgv_units);
			}
		}

		private void dgv_units_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// Runs only for a same-column multi-cell selection captured by
			// dgv_units_CellMouseDown; a single cell goes through CellValidated instead.
			if (selected == null)
			{
				return;
			}
			if (selected.Count <= 1)
			{
				return;
			}
			object obj = null;
			if (selected[0].ColumnIndex == COL_ENABLED)
			{
				// The check value is not yet committed when the dirty state changes, so the new
				// state is the negation of the current Value.
				obj = !Convert.ToBoolean(dgv_units.CurrentCell.Value);
			}
			else
			{
				if (selected[0].ColumnIndex == COL_TYPE)
				{
					obj = dgv_units.CurrentCell.EditedFormattedValue;
				}
				else if (selected[0].ColumnIndex == COL_IU || selected[0].ColumnIndex == COL_OU || selected[0].ColumnIndex == COL_TEMP || selected[0].ColumnIndex == COL_DESCRIPTION)
				{
					obj = dgv_units.CurrentCell.EditedFormattedValue;
				}
			}
			// Copies the value to every selected cell, saves each row and raises the matching
			// event. Only the last cell passes true as the second MyEventArgs argument, so for
			// three cells that is i == 2. If the column matched no branch above, obj stays null
			// and null is written.
			for (int i = 0; i < selected.Count; i++)
			{
				selected[i].Value = obj;
				SaveUnitInformation(selected[i].RowIndex);
				if (selected[i].ColumnIndex == COL_ENABLED)
				{
					bool lastVal = i == selected.Count - 1;
					AddRemoveUnit(_units[selected[i].RowIndex], new MyEventArgs(selected[i].RowIndex, lastVal, true));
				}
				else if (RequiresRecreateSignals(selected[i].ColumnIndex))
				{
					bool lastVal2 = i == selected.Count - 1;
					ModifyUnit(_units[selected[i].RowIndex], new MyEventArgs(selected[i].RowIndex, lastVal2));
				}
				else
				{
					ModifyUnitNoUpdate(_units[selected[i].RowIndex], new MyEventArgs(selected[i].RowIndex));
				}
			}
			// Clearing prevents a later dirty change from repeating the bulk copy without a new
			// mouse-down.
			selected = null;
		}

		/// <summary>
		/// Keeps the selection only when every selected cell is in the same column; a mixed
		/// selection clears selected.
		/// </summary>
		private void dgv_units_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (dgv_units.SelectedCells.Count > 0)
			{
				int columnIndex = dgv_units.SelectedCells[0].ColumnIndex;
				foreach (DataGridViewCell selectedCell in dgv_units.SelectedCells)
				{
					if (columnIndex != selectedCell.ColumnIndex)
					{
						columnIndex = -1;
						break;
					}
				}
				if (columnIndex != -1)
				{
					selected = dgv_units.SelectedCells;
				}
				else
				{
					selected = null;
				}
			}
			else
			{
				selected = null;
			}
		}

		/// <summary>
		/// Reads the row into a copy of the existing unit and replaces _units[unitIndex] with it.
		/// Any exception, such as a null Type or Temp value or a non-numeric IU, returns false and
		/// leaves the entry unchanged.
		/// </summary>
		private bool SaveUnitInformation(int unitIndex)
		{
			try
			{
				SMUnit sMUnit = new SMUnit(_units[unitIndex]);
				sMUnit.enabled = Convert.ToBoolean(dgv_units.Rows[unitIndex].Cells[COL_ENABLED].Value);
				sMUnit.description = ((dgv_units.Rows[unitIndex].Cells[COL_DESCRIPTION].Value == null) ? "" : dgv_units.Rows[unitIndex].Cells[COL_DESCRIPTION].Value.ToString());
				sMUnit.type = JalvirixSM.GetTypeFromText(dgv_units.Rows[unitIndex].Cells[COL_TYPE].Value.ToString());
				sMUnit.indoorUnit = Convert.ToInt32(dgv_units.Rows[unitIndex].Cells[COL_IU].Value);
				sMUnit.outdoorUnit = Convert.ToInt32(dgv_units.Rows[unitIndex].Cells[COL_OU].Value);
				sMUnit.tempSensor = JalvirixSM.GetTempSensorFromText(dgv_units.Rows[unitIndex].Cells[COL_TEMP].Value.ToString());
				_units[unitIndex] = sMUnit;
				return true;
			}
			catch
			{
				return false;
			}
		}

		internal void FillUnitsTable()
		{
			// The flag suppresses CellValidated write-back and events while rows are replaced.
			// Rows are added in _units order, keeping row index equal to list index.
			autoChangeTable = true;
			dgv_units.Rows.Clear();
			foreach (SMUnit units in _units)
			{
				dgv_units.Rows.Add(CreateSMUnitRow(units));
			}
			autoChangeTable = false;
		}

		/// <summary>
		/// Cells are added in COL_ENABLED..COL_DESCRIPTION order. The label is one-based, so idx 0
		/// shows "Unit 1".
		/// </summary>
		private DataGridViewRow CreateSMUnitRow(SMUnit sMUnit)
		{
			DataGridViewRow dataGridViewRow = new DataGridViewRow();
			DataGridViewTextBoxCell dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
			DataGridViewCheckAndTextCell dataGridViewCheckAndTextCell = new DataGridViewCheckAndTextCell();
			DataGridViewComboBoxCell dataGridViewComboBoxCell = new DataGridViewComboBoxCell();
			dataGridViewCheckAndTextCell.Value = sMUnit.enabled;
			dataGridViewCheckAndTextCell.Text = "Unit " + (sMUnit.idx + 1).ToString();
			dataGridViewRow.Cells.Add(dataGridViewCheckAndTextCell);
			dataGridViewComboBoxCell = new DataGridViewComboBoxCell();
			dataGridViewComboBoxCell.FlatStyle = FlatStyle.Flat;
			dataGridViewComboBoxCell = JalvirixSM.PopulateTypesComboBox(dataGridViewComboBoxCell);
			dataGridViewComboBoxCell.Value = JalvirixSM.GetTypeTextFromIndex(sMUnit.type);
			dataGridViewRow.Cells.Add(dataGridViewComboBoxCell);
			dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
			dataGridViewTextBoxCell.Value = sMUnit.indoorUnit.ToString();
			dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);
			dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
			dataGridViewTextBoxCell.Value = sMUnit.outdoorUnit.ToString();
			dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);
			dataGridViewComboBoxCell = new DataGridViewComboBoxCell();
			dataGridViewComboBoxCell.FlatStyle = FlatStyle.Flat;
			dataGridViewComboBoxCell = JalvirixSM.PopulateTempSensorComboBox(dataGridViewComboBoxCell);
			dataGridViewComboBoxCell.Value = JalvirixSM.GetTempSensorTextFromIndex(sMUnit.tempSensor);
			dataGridViewRow.Cells.Add(dataGridViewComboBoxCell);
			// Same rule as CellValidated: the sensor can be edited only for EHS units.
			dataGridViewComboBoxCell.ReadOnly = sMUnit.type != SmUnitType.EHS;
			dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
			dataGridViewTextBoxCell.Value = sMUnit.description.ToString();
			dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);
			return dataGridViewRow;
		}

		/// <summary>
		/// Only IU and OU are range-checked. For OU, "12" passes while "16" or "abc" fails; every
		/// other column accepts any value.
		/// </summary>
		private bool IsValidCellValue(object newValue, int columnIndex, out string errorMessage)
		{
			int result = 0;
			switch (columnIndex)
			{
			case COL_ENABLED:
				errorMessage = null;
				return true;
			case COL_DESCRIPTION:
				errorMessage = null;
				return true;
			case COL_TYPE:
				errorMessage = null;
				return true;
			case COL_IU:
				if (!int.TryParse(newValue.ToString(), out result) || result < IU_MIN || result > IU_MAX)
				{
					errorMessage = "Please, insert a valid IU value (0..63)";
					return false;
				}
				errorMessage = null;
				return true;
			case COL_OU:
				if (!int.TryParse(newValue.ToString(), out result) || result < OU_MIN || result > OU_MAX)
				{
					errorMessage = "Please, insert a valid OU value (0..15)";
					return false;
				}
				errorMessage = null;
				return true;
			case COL_TEMP:
				errorMessage = null;
				return true;
			default:
				errorMessage = null;
				return true;
			}
		}

		private bool RequiresRecreateSignals(int columnIndex)
		{
			switch (columnIndex)
			{
			case COL_ENABLED:
				return true;
			case COL_TYPE:
				return true;
			case COL_IU:
				return true;
			case COL_OU:
				return true;
			case COL_TEMP:
				return true;
			case COL_DESCRIPTION:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Without a comm object the scan is refused and the grid is left unchanged.
		/// </summary>
		private void b_discoverUnits_Click(object sender, EventArgs e)
		{
			if (_mComm == null)
			{
				JalvirixLog.WriteError(Resources.error_mCommNull, 0);
				MetroMessageBox.Show(this, Resources.state_notConnected, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			using (frmDiscoverSM frmDiscoverSM = new frmDiscoverSM(_mComm, _maxUnits))
			{
				frmDiscoverSM.ShowDialog();
				if (!frmDiscoverSM.saveChanges)
				{
					return;
				}
				// Mode 0 replaces the list with 64 default slots and writes the scanned units into
				// the first slots in scan order. Mode 1 merges them in. Any other mode changes
				// nothing, but InitializeUnits still fires and the grid is rebuilt.
				switch (frmDiscoverSM.exportMode)
				{
				case 0:
					_units = InitializeDefaultUnits();
					for (int i = 0; i < frmDiscoverSM._scannedUnits.Count; i++)
					{
						_units[i] = frmDiscoverSM._scannedUnits[i];
					}
					break;
				case 1:
					{
						foreach (SMUnit _scannedUnit in frmDiscoverSM._scannedUnits)
						{
							// Skips a scanned unit that already matches an enabled unit on IU, OU
							// and type.
							if (_units.FindIndex((SMUnit x) => x.enabled && x.indoorUnit == _scannedUnit.indoorUnit && x.outdoorUnit == _scannedUnit.outdoorUnit && x.type == _scannedUnit.type) != -1)
							{
								continue;
							}
							// Otherwise the unit takes the first disabled slot, and its idx is
							// rewritten to that slot. If slots 0-2 are enabled it lands in slot 3;
							// if no slot is free it is dropped.
							int freeSlotIndex = _units.FindIndex((SMUnit x) => !x.enabled);
							if (freeSlotIndex != -1)
							{
								SMUnit sMUnit = new SMUnit(_scannedUnit);
								sMUnit.idx = freeSlotIndex;
								_units[freeSlotIndex] = sMUnit;
							}
						}
						break;
					}
				}
				InitializeUnits(_units, new EventArgs());
				FillUnitsTable();
			}
		}

		/// <summary>
		/// Builds 64 disabled IU-type slots with idx 0..63, empty descriptions and IU/OU set to 0.
		/// </summary>
		private List<SMUnit> InitializeDefaultUnits()
		{
			List<SMUnit> list = new List<SMUnit>();
			for (int i = 0; i < MAX_UNITS; i++)
			{
				SMUnit sMUnit = new SMUnit();
				sMUnit.enabled = false;
				sMUnit.idx = i;
				sMUnit.indoorUnit = 0;
				sMUnit.outdoorUnit = 0;
				sMUnit.description = "";
				sMUnit.type = SmUnitType.IU;
				list.Add(sMUnit);
			}
			return list;
		}

		private void cb_temperatureMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo index is cast straight to SMTemperatureMode, so the Items order must match
			// the enum order. The mode is stored even when no event is raised, so later
			// comparisons use the latest value.
			if (!loadingForm && (int)_temperatureMode != cb_temperatureMode.SelectedIndex)
			{
				UpdateTemperatureMode((SMTemperatureMode)cb_temperatureMode.SelectedIndex, null);
			}
			_temperatureMode = (SMTemperatureMode)cb_temperatureMode.SelectedIndex;
		}

		internal void LoadGlobalParams(SMTemperatureMode tempMode)
		{
			// Setting SelectedIndex goes through cb_temperatureMode_SelectedIndexChanged, which
			// raises UpdateTemperatureMode only when loadingForm is false and the mode differs.
			cb_temperatureMode.SelectedIndex = (int)tempMode;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. dgv_units gets six columns in the order the COL_ constants expect, and
		/// the grid, combo, button and Load handlers are wired here. The advanced-parameters panel
		/// is created hidden.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmExternalSM));
			panel2 = new Panel();
			label3 = new MetroLabel();
			panel1 = new Panel();
			label1 = new MetroLabel();
			nb_delayInterframe = new NumericBoxEx();
			nb_ansTout = new NumericBoxEx();
			label6 = new MetroLabel();
			label5 = new MetroLabel();
			b_discoverUnits = new MetroButton();
			label2 = new MetroLabel();
			dgv_units = new DataGridView();
			Column1 = new DataGridViewTextBoxColumn();
			col_port = new DataGridViewComboBoxColumn();
			col_mask = new DataGridViewTextBoxColumn();
			col_desc = new DataGridViewTextBoxColumn();
			Column2 = new DataGridViewComboBoxColumn();
			col_IP = new DataGridViewTextBoxColumn();
			panel3 = new Panel();
			tt_sm = new MetroToolTip();
			label4 = new MetroLabel();
			l_availableUnits = new MetroLabel();
			dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
			dataGridViewCheckAndTextColumn1 = new DataGridViewCheckAndTextColumn();
			p_globalParams = new Panel();
			cb_temperatureMode = new ComboBoxEx();
			panel4 = new Panel();
			metroLabel6 = new MetroLabel();
			metroLabel5 = new MetroLabel();
			((ISupportInitialize)nb_delayInterframe).BeginInit();
			((ISupportInitialize)nb_ansTout).BeginInit();
			((ISupportInitialize)dgv_units).BeginInit();
			panel3.SuspendLayout();
			p_globalParams.SuspendLayout();
			SuspendLayout();
			// panel2
			panel2.BackColor = Color.LightGray;
			panel2.Location = new Point(17, 27);
			panel2.Name = "panel2";
			panel2.Size = new Size(671, 1);
			panel2.TabIndex = 84;
			// label3
			label3.AutoSize = true;
			label3.FontSize = MetroLabelSize.Tall;
			label3.FontWeight = MetroLabelWeight.Light;
			label3.ForeColor = Color.DimGray;
			label3.Location = new Point(13, 4);
			label3.Name = "label3";
			label3.Size = new Size(160, 21);
			label3.TabIndex = 83;
			label3.Text = "Advanced Parameters";
			// panel1
			panel1.BackColor = Color.LightGray;
			panel1.Location = new Point(20, 43);
			panel1.Name = "panel1";
			panel1.Size = new Size(671, 1);
			panel1.TabIndex = 82;
			// label1
			label1.AutoSize = true;
			label1.FontSize = MetroLabelSize.Tall;
			label1.FontWeight = MetroLabelWeight.Light;
			label1.ForeColor = Color.DimGray;
			label1.Location = new Point(17, 20);
			label1.Name = "label1";
			label1.Size = new Size(146, 21);
			label1.TabIndex = 81;
			label1.Text = "Units Configuration";
			// nb_delayInterframe
			nb_delayInterframe.Font = new Font("Segoe UI", 8f);
			nb_delayInterframe.Location = new Point(220, 61);
			nb_delayInterframe.Maximum = new decimal(2500);
			nb_delayInterframe.Name = "nb_delayInterframe";
			nb_delayInterframe.Size = new Size(63, 29);
			nb_delayInterframe.TabIndex = 132;
			nb_delayInterframe.Value = new decimal(2);
			// nb_ansTout
			nb_ansTout.Font = new Font("Segoe UI", 8f);
			nb_ansTout.Location = new Point(220, 34);
			nb_ansTout.Maximum = new decimal(2500);
			nb_ansTout.Name = "nb_ansTout";
			nb_ansTout.Size = new Size(63, 29);
			nb_ansTout.TabIndex = 131;
			nb_ansTout.Value = new decimal(2);
			// label6
			label6.AutoSize = true;
			label6.FontSize = MetroLabelSize.Medium;
			label6.FontWeight = MetroLabelWeight.Light;
			label6.ForeColor = Color.Black;
			label6.Location = new Point(14, 65);
			label6.Name = "label6";
			label6.Size = new Size(94, 15);
			label6.TabIndex = 130;
			label6.Text = "Delay Interframe";
			// label5
			label5.AutoSize = true;
			label5.FontSize = MetroLabelSize.Medium;
			label5.FontWeight = MetroLabelWeight.Light;
			label5.ForeColor = Color.Black;
			label5.Location = new Point(14, 38);
			label5.Name = "label5";
			label5.Size = new Size(93, 15);
			label5.TabIndex = 129;
			label5.Text = "Answer Timeout";
			// b_discoverUnits
			b_discoverUnits.BackColor = Color.FromArgb(224, 236, 224);
			b_discoverUnits.ForeColor = Color.DimGray;
			b_discoverUnits.Location = new Point(215, 50);
			b_discoverUnits.Name = "b_discoverUnits";
			b_discoverUnits.Size = new Size(62, 23);
			b_discoverUnits.TabIndex = 135;
			b_discoverUnits.Text = "Scan";
			b_discoverUnits.UseSelectable = true;
			b_discoverUnits.UseVisualStyleBackColor = false;
			b_discoverUnits.Click += b_discoverUnits_Click;
			// label2
			label2.AutoSize = true;
			label2.FontSize = MetroLabelSize.Medium;
			label2.FontWeight = MetroLabelWeight.Light;
			label2.ForeColor = Color.Black;
			label2.Location = new Point(17, 54);
			label2.Name = "label2";
			label2.Size = new Size(77, 15);
			label2.TabIndex = 137;
			label2.Text = "Autodiscover";
			// dgv_units
			dgv_units.AllowUserToAddRows = false;
			dgv_units.AllowUserToDeleteRows = false;
			dgv_units.AllowUserToResizeRows = false;
			dgv_units.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			dgv_units.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			dgv_units.BackgroundColor = Color.White;
			dgv_units.BorderStyle = BorderStyle.None;
			dgv_units.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			dgv_units.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			columnHeadersStyle.BackColor = SystemColors.Control;
			columnHeadersStyle.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			columnHeadersStyle.ForeColor = SystemColors.WindowText;
			columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
			columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
			columnHeadersStyle.WrapMode = DataGridViewTriState.True;
			dgv_units.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
			dgv_units.ColumnHeadersHeight = 25;
			dgv_units.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dgv_units.Columns.AddRange(new DataGridViewColumn[] { Column1, col_port, col_mask, col_desc, Column2, col_IP });
			defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			defaultStyle.BackColor = SystemColors.Window;
			defaultStyle.Font = new Font("Segoe UI", 8f);
			defaultStyle.ForeColor = SystemColors.ControlText;
			defaultStyle.SelectionBackColor = Color.FromArgb(50, 100, 200);
			defaultStyle.SelectionForeColor = SystemColors.HighlightText;
			defaultStyle.WrapMode = DataGridViewTriState.False;
			dgv_units.DefaultCellStyle = defaultStyle;
			dgv_units.EditMode = DataGridViewEditMode.EditOnEnter;
			dgv_units.EnableHeadersVisualStyles = false;
			dgv_units.GridColor = SystemColors.ControlLight;
			dgv_units.Location = new Point(21, 88);
			dgv_units.Name = "dgv_units";
			dgv_units.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			rowHeadersStyle.BackColor = Color.White;
			rowHeadersStyle.Font = new Font("Segoe UI", 8.25f);
			rowHeadersStyle.ForeColor = SystemColors.WindowText;
			rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
			rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
			rowHeadersStyle.WrapMode = DataGridViewTriState.True;
			dgv_units.RowHeadersDefaultCellStyle = rowHeadersStyle;
			dgv_units.RowHeadersVisible = false;
			dgv_units.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			rowsStyle.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			dgv_units.RowsDefaultCellStyle = rowsStyle;
			dgv_units.RowTemplate.Height = 25;
			dgv_units.ShowCellToolTips = false;
			dgv_units.Size = new Size(669, 284);
			dgv_units.TabIndex = 138;
			dgv_units.CellMouseDown += dgv_units_CellMouseDown;
			dgv_units.CellMouseEnter += dgv_units_CellMouseEnter;
			dgv_units.CellMouseLeave += dgv_units_CellMouseLeave;
			dgv_units.CellValidated += dgv_units_CellValidated;
			dgv_units.CellValidating += dgv_units_CellValidating;
			dgv_units.CurrentCellDirtyStateChanged += dgv_units_CurrentCellDirtyStateChanged;
			// Column1
			Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			Column1.HeaderText = "Unit ID";
			Column1.Name = "Column1";
			Column1.Resizable = DataGridViewTriState.False;
			Column1.SortMode = DataGridViewColumnSortMode.NotSortable;
			Column1.ToolTipText = "Unit ID";
			Column1.Width = 80;
			// col_port
			col_port.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			col_port.HeaderText = "Unit Type";
			col_port.Name = "col_port";
			col_port.Resizable = DataGridViewTriState.False;
			col_port.ToolTipText = "Unit ID";
			col_port.Width = 120;
			// col_mask
			col_mask.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			col_mask.HeaderText = "IU";
			col_mask.Name = "col_mask";
			col_mask.Resizable = DataGridViewTriState.False;
			col_mask.SortMode = DataGridViewColumnSortMode.NotSortable;
			col_mask.ToolTipText = "Unit ID";
			col_mask.Width = 45;
			// col_desc
			col_desc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			col_desc.HeaderText = "OU";
			col_desc.Name = "col_desc";
			col_desc.Resizable = DataGridViewTriState.False;
			col_desc.SortMode = DataGridViewColumnSortMode.NotSortable;
			col_desc.ToolTipText = "Unit ID";
			col_desc.Width = 45;
			// Column2
			Column2.HeaderText = "Optional Temp Sensor";
			Column2.Name = "Column2";
			Column2.Width = 183;
			// col_IP
			col_IP.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			col_IP.HeaderText = "Description";
			col_IP.Name = "col_IP";
			col_IP.Resizable = DataGridViewTriState.False;
			col_IP.SortMode = DataGridViewColumnSortMode.NotSortable;
			col_IP.ToolTipText = "Unit ID";
			col_IP.Width = 200;
			// panel3
			panel3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			panel3.Controls.Add(nb_delayInterframe);
			panel3.Controls.Add(nb_ansTout);
			panel3.Controls.Add(label6);
			panel3.Controls.Add(label5);
			panel3.Controls.Add(panel2);
			panel3.Controls.Add(label3);
			panel3.Location = new Point(4, 502);
			panel3.Name = "panel3";
			panel3.Size = new Size(686, 107);
			panel3.TabIndex = 139;
			panel3.Visible = false;
			// tt_sm
			tt_sm.StyleManager = null;
			// label4
			label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			label4.AutoSize = true;
			label4.FontSize = MetroLabelSize.Medium;
			label4.FontWeight = MetroLabelWeight.Light;
			label4.ForeColor = Color.Black;
			label4.Location = new Point(17, 380);
			label4.Name = "label4";
			label4.Size = new Size(134, 15);
			label4.TabIndex = 140;
			label4.Text = "Supported Active Units: ";
			// l_availableUnits
			l_availableUnits.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			l_availableUnits.AutoSize = true;
			l_availableUnits.FontSize = MetroLabelSize.Medium;
			l_availableUnits.FontWeight = MetroLabelWeight.Light;
			l_availableUnits.ForeColor = Color.Black;
			l_availableUnits.Location = new Point(158, 386);
			l_availableUnits.Name = "l_availableUnits";
			l_availableUnits.Size = new Size(12, 15);
			l_availableUnits.TabIndex = 141;
			l_availableUnits.Text = "-";
			// dataGridViewTextBoxColumn1
			dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			dataGridViewTextBoxColumn1.HeaderText = "Description";
			dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.True;
			dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
			dataGridViewTextBoxColumn1.ToolTipText = "Unit ID";
			dataGridViewTextBoxColumn1.Width = 80;
			// dataGridViewTextBoxColumn2
			dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			dataGridViewTextBoxColumn2.HeaderText = "IU";
			dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			dataGridViewTextBoxColumn2.Resizable = DataGridViewTriState.False;
			dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
			dataGridViewTextBoxColumn2.ToolTipText = "Unit ID";
			dataGridViewTextBoxColumn2.Width = 200;
			// dataGridViewTextBoxColumn3
			dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			dataGridViewTextBoxColumn3.HeaderText = "OU";
			dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			dataGridViewTextBoxColumn3.Resizable = DataGridViewTriState.False;
			dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
			dataGridViewTextBoxColumn3.ToolTipText = "Unit ID";
			dataGridViewTextBoxColumn3.Width = 35;
			// dataGridViewTextBoxColumn4
			dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			dataGridViewTextBoxColumn4.HeaderText = "OU";
			dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			dataGridViewTextBoxColumn4.Resizable = DataGridViewTriState.False;
			dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
			dataGridViewTextBoxColumn4.ToolTipText = "Unit ID";
			dataGridViewTextBoxColumn4.Width = 35;
			// dataGridViewCheckAndTextColumn1
			dataGridViewCheckAndTextColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			dataGridViewCheckAndTextColumn1.HeaderText = "Unit";
			dataGridViewCheckAndTextColumn1.Name = "dataGridViewCheckAndTextColumn1";
			dataGridViewCheckAndTextColumn1.Resizable = DataGridViewTriState.True;
			dataGridViewCheckAndTextColumn1.Width = 80;
			// p_globalParams
			p_globalParams.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			p_globalParams.Controls.Add(cb_temperatureMode);
			p_globalParams.Controls.Add(panel4);
			p_globalParams.Controls.Add(metroLabel6);
			p_globalParams.Controls.Add(metroLabel5);
			p_globalParams.Location = new Point(4, 418);
			p_globalParams.Margin = new Padding(0, 3, 3, 0);
			p_globalParams.Name = "p_globalParams";
			p_globalParams.Size = new Size(686, 87);
			p_globalParams.TabIndex = 151;
			// cb_temperatureMode
			cb_temperatureMode.DrawMode = DrawMode.OwnerDrawFixed;
			cb_temperatureMode.DropDownStyle = ComboBoxStyle.DropDownList;
			cb_temperatureMode.Font = new Font("Segoe UI", 8.75f);
			cb_temperatureMode.FormattingEnabled = true;
			cb_temperatureMode.Items.AddRange(new object[] { "Celsius", "Fahrenheit" });
			cb_temperatureMode.Location = new Point(220, 34);
			cb_temperatureMode.Name = "cb_temperatureMode";
			cb_temperatureMode.Size = new Size(125, 32);
			cb_temperatureMode.TabIndex = 147;
			cb_temperatureMode.SelectedIndexChanged += cb_temperatureMode_SelectedIndexChanged;
			// panel4
			panel4.BackColor = Color.LightGray;
			panel4.Location = new Point(17, 27);
			panel4.Name = "panel4";
			panel4.Size = new Size(671, 1);
			panel4.TabIndex = 86;
			// metroLabel6
			metroLabel6.AutoSize = true;
			metroLabel6.FontSize = MetroLabelSize.Medium;
			metroLabel6.FontWeight = MetroLabelWeight.Light;
			metroLabel6.ForeColor = Color.Black;
			metroLabel6.Location = new Point(14, 38);
			metroLabel6.Name = "metroLabel6";
			metroLabel6.Size = new Size(155, 15);
			metroLabel6.TabIndex = 148;
			metroLabel6.Text = "Samsung Temperature Units";
			// metroLabel5
			metroLabel5.AutoSize = true;
			metroLabel5.FontSize = MetroLabelSize.Tall;
			metroLabel5.FontWeight = MetroLabelWeight.Light;
			metroLabel5.ForeColor = Color.DimGray;
			metroLabel5.Location = new Point(13, 4);
			metroLabel5.Name = "metroLabel5";
			metroLabel5.Size = new Size(137, 21);
			metroLabel5.TabIndex = 85;
			metroLabel5.Text = "Global Parameters";
			// frmExternalSM
			AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.White;
			ClientSize = new Size(789, 593);
			Controls.Add(p_globalParams);
			Controls.Add(l_availableUnits);
			Controls.Add(label4);
			Controls.Add(panel3);
			Controls.Add(dgv_units);
			Controls.Add(b_discoverUnits);
			Controls.Add(label2);
			Controls.Add(panel1);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.None;
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "frmExternalSM";
			Text = "frmExternalSM";
			Load += frmExternalSM_Load;
			((ISupportInitialize)nb_delayInterframe).EndInit();
			((ISupportInitialize)nb_ansTout).EndInit();
			((ISupportInitialize)dgv_units).EndInit();
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			p_globalParams.ResumeLayout(false);
			p_globalParams.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
