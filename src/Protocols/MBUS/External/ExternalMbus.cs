/*
 * Keeps the M-Bus master configuration of a project and moves it between the signals grid, the
 * project XML, spreadsheet import, the former tool's signals file, the binary XBL configuration
 * sent to the gateway and the gateway's console lines. The shared state is _mbusDevices and
 * _mbusObjects. An object's DeviceIndex is its meter's position in _mbusDevices, and its ConfigID
 * is its own position in _mbusObjects. Before sending, _enabledMbusObjects and
 * _enabledMbusErrorObjects must already hold the signals to send. CreateEnabledDevicesList then
 * renumbers meters and signals to their sent positions, SortMBUSArray groups the registers by
 * meter, and CreateExternalXBLNode writes the result. The console methods rely on that same sorted
 * state to map between ConfigID and console ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Common;
using QuameTix.JalvirixUtils;
using QuameTix.Projects;

namespace QuameTix.Protocols.MBUS.External
{
    /// <summary>
    /// The M-Bus master side of a project: the bus settings, the meters (devices) and the signals
    /// read from them (objects), one object a row of the signals grid. Besides the meter
    /// registers (MEASURE) each meter has its error signals (comm error, force reading, status)
    /// and the bus has its general signals, all of them virtual and fixed.
    /// </summary>
    public class ExternalMbus : ExternalProtocol
    {
        #region Constants

        //Columns IDX for Signals DataGridView
        private const int _COL_INDEX = 0;
        /// <summary>
        /// Positions of the cells within this protocol's part of a grid row. PopulateRow adds its
        /// cells in this order and GetExternalCols returns its columns in this order, so changing
        /// one value means reordering both.
        /// </summary>
        private const int _COL_DEVICE = 1;
        private const int _COL_CODE = 2;
        private const int _COL_REGISTER = 3;

        /// <summary>
        /// Read-only views of the column positions. Callers add the offset where the M-Bus columns
        /// start in the shared grid, as GetVisibleColumns and AutoEnumRegisters do.
        /// </summary>
        public int COL_INDEX { get { return _COL_INDEX; } }
        public int COL_DEVICE { get { return _COL_DEVICE; } }
        public int COL_CODE { get { return _COL_CODE; } }
        public int COL_REGISTER { get { return _COL_REGISTER; } }

        /// <summary>
        /// Device index of a signal bound to no meter.
        /// </summary>
        public const int NO_DEVICE = 255;
        /// <summary>
        /// Largest register as stored, which is zero-based. The grid shows registers one-based, so
        /// the accepted input is 1 to MAX_REGISTER + 1, that is 1 to 65536.
        /// </summary>
        public const int MAX_REGISTER = 0xFFFF;

        // XBL tags of the M-Bus configuration node and its children
        private const uint TAG_MBUS = 7;
        /// <summary>
        /// Child tags inside the TAG_MBUS node. CreateExternalXBLNode writes them and
        /// UpdateMBUSParametersFromXBL switches on the same values, so both must change together.
        /// TAG_TIME_INTERFRAME has the same number as TAG_MBUS but sits one level down.
        /// </summary>
        private const uint TAG_BAUDRATE = 1;
        private const uint TAG_CONT_POLLING = 2;
        private const uint TAG_POLLING_TIME = 3;
        private const uint TAG_READ_ON_START = 4;
        private const uint TAG_RESET_ON_START = 5;
        private const uint TAG_RESET_SUBCODE = 6;
        private const uint TAG_TIME_INTERFRAME = 7;
        private const uint TAG_TIMEOUTS_NKE = 8;
        private const uint TAG_TIMEOUTS_UD = 9;
        private const uint TAG_GENERAL_SIGNALS = 10;
        private const uint TAG_DEVICES = 11;
        private const uint TAG_OBJECTS = 12;

        #endregion

        #region Variables

        /// <summary>
        /// Raised by AutoEnumRegisters with a CellModificationModel as sender, so the view can
        /// redraw one register cell. It is invoked directly, so a handler must be attached before
        /// enumeration runs.
        /// </summary>
        public event EventHandler UpdateObjectInDataGridView;
        /// <summary>
        /// Raised by the button of a register cell, with an AutoEnumStruct as sender that holds
        /// start 1, step 1 and maximum 65536. It is invoked directly, so a handler must be attached
        /// before the grid is shown.
        /// </summary>
        public event EventHandler AutoEnumRegistersHandler;

        private readonly string _myTabName = "M-Bus";
        /// <summary>
        /// Used as the middle of every console line, as in "1MU:…".
        /// </summary>
        private readonly string _myPrefix = "MU";
        /// <summary>
        /// Created by the constructor only when initializeForm is true. GetMyForm replaces it on
        /// each call.
        /// </summary>
        private frmExternalMbus _myForm;
        private readonly Project _myProject;

        /// <summary>
        /// Master list of meters. A meter's position here is the DeviceIndex stored in its signals,
        /// and DeleteDevice keeps each meter's Index equal to its position.
        /// </summary>
        public List<MbusDevice> _mbusDevices;
        /// <summary>
        /// All signals in grid order. The hidden index column shows ConfigID + 1, and CheckThisRow
        /// and AutoEnumRegisters subtract one from it to index this list. ConfigID must therefore
        /// equal list position, which IncrementIdxConfig, MoveRowByOne and CreateMBUSObject callers
        /// keep.
        /// </summary>
        public List<MbusObject> _mbusObjects;
        public List<MbusObject> _mbusObjectsForRestore;

        /// <summary>
        /// Built before the configuration is sent: the meters and signals that go to the gateway,
        /// each meter at its position in _enabledDevices and the signals' DeviceIndex pointing there.
        /// </summary>
        public List<MbusDevice> _enabledDevices;
        /// <summary>
        /// Registers to send. After CreateEnabledDevicesList their DeviceIndex is the meter's
        /// position in _enabledDevices. After SortMBUSArray they are grouped by meter, and a
        /// register's position here is its console id.
        /// </summary>
        public List<MbusObject> _enabledMbusObjects;
        /// <summary>
        /// Status and general signals to send. General ones keep their own DeviceIndex through
        /// renumbering.
        /// </summary>
        public List<MbusObject> _enabledMbusErrorObjects;

        /// <summary>
        /// Set by ParseProtocolXML to the number of loaded signals, and raised by one for each
        /// signal read by ParseMBUSObjectsFromBACV4.
        /// </summary>
        public int objectsCount;
        /// <summary>
        /// Expected cell count of an imported row in CheckThisExcelRow. It equals the four COL_
        /// positions.
        /// </summary>
        public int columnsCount = 4;

        public int maxObjects = -1;
        public int maxDevices = -1;

        // Bus settings
        public int baudrate;
        /// <summary>
        /// Each bus setting is written by name in GetXMLProtocol, read back in ParseProtocolXML,
        /// sent in CreateExternalXBLNode and taken back from the gateway in
        /// UpdateMBUSParametersFromXBL, so a new setting needs all four places.
        /// </summary>
        public bool continousPoll;
        public int timePolling;
        public bool readOnStart;
        public bool resetOnStart;
        public bool enableResetSubcode;
        public bool useDefaultSubcode;
        /// <summary>
        /// Sent only when enableResetSubcode is on and useDefaultSubcode is off. When reading from
        /// the gateway, 0xFFFF means disabled and 0xFFFE means default, so a received custom value
        /// is kept only when it is neither.
        /// </summary>
        public int resetSubCode;
        /// <summary>
        /// Edited with the timeouts in frmAdvTimeouts through ManageTimeoutsForm.
        /// </summary>
        public int timeInterFrame;
        /// <summary>
        /// Timeouts in ms for each baud rate (300 to 9600): when the meters are reset (NKE) and
        /// when their data are asked for (UD).
        /// </summary>
        public List<int> timeoutsNKE;
        /// <summary>
        /// Each list item is sent as two bytes by CreateTimeoutsNode and read back two bytes at a
        /// time by ReadTimeouts.
        /// </summary>
        public List<int> timeoutsUD1;

        /// <summary>
        /// Positions of the general signals in the internal table (or link table entries), -1 for
        /// none.
        /// </summary>
        public int idxCommErr;
        /// <summary>
        /// All four start at -1 through ClearGeneralIndexes. AddGeneralIndex leaves any index still
        /// at -1 out of the general node.
        /// </summary>
        public int idxForceBusReading;
        public int idxContPolling;
        public int idxBusActivity;
        /// <summary>
        /// Passed with each index to GetExternalIdBytes. ClearGeneralIndexes does not reset these
        /// flags.
        /// </summary>
        public bool useLinkTables_idxCommErr;
        public bool useLinkTables_idxForceBusReading;
        public bool useLinkTables_idxContPolling;
        public bool useLinkTables_idxBusActivity;

        /// <summary>
        /// Built once by InitializeDataColumns and handed out by GetExternalCols.
        /// </summary>
        private DataGridViewColumn ch_index;
        private DataGridViewColumn ch_device;
        private DataGridViewColumn ch_code;
        private DataGridViewColumn ch_register;

        #endregion

        #region Constructor

        /// <summary>
        /// With initializeForm false the model is built without a window; GetMyForm creates one on
        /// demand.
        /// </summary>
        public ExternalMbus(Project project, bool initializeForm = true)
        {
            _myProject = project;
            if (initializeForm)
            {
                _myForm = new frmExternalMbus(_myProject);
            }
            _mbusDevices = new List<MbusDevice>();
            _mbusObjects = new List<MbusObject>();
            _mbusObjectsForRestore = new List<MbusObject>();
            _enabledDevices = new List<MbusDevice>();
            _enabledMbusObjects = new List<MbusObject>();
            _enabledMbusErrorObjects = new List<MbusObject>();

            // Defaults for a new project. ParseProtocolXML keeps each of them when the saved
            // section lacks the element.
            baudrate = 2400;
            continousPoll = true;
            timePolling = 2;
            readOnStart = false;
            resetOnStart = false;
            enableResetSubcode = true;
            useDefaultSubcode = true;
            resetSubCode = 80;
            timeInterFrame = 0;
            timeoutsNKE = JalvirixMbus.GetDefaultTimeouts();
            timeoutsUD1 = JalvirixMbus.GetDefaultTimeouts();
            // Sets every general signal index to -1, so none is sent until one is assigned.
            ClearGeneralIndexes();

            // The columns must exist before GetExternalCols is called, because it returns these
            // fields as they are.
            InitializeDataColumns();
        }

        public override Form GetMyForm()
        {
            // Builds a new window on every call and replaces the stored one.
            _myForm = new frmExternalMbus(_myProject);
            return _myForm;
        }

        #endregion

        #region Columns

        public override List<DataGridViewColumn> GetExternalCols()
        {
            // Same order as the COL_ constants and the cells added by PopulateRow.
            return new List<DataGridViewColumn>() { ch_index, ch_device, ch_code, ch_register };
        }

        public void InitializeDataColumns()
        {
            // PopulateRow builds every cell itself, so these templates only fix each column's cell
            // type. The index and register columns share the text template, and the meter and code
            // columns share the combo template.
            DataGridViewCell templateText = new DataGridViewTextBoxCell(), templateCombo = new DataGridViewComboBoxCell();

            ch_index = new DataGridViewColumn();
            ch_index.Name = "#";
            ch_index.ReadOnly = true;
            ch_index.Width = 25;
            ch_index.ValueType = typeof(uint);
            ch_index.SortMode = DataGridViewColumnSortMode.Automatic;
            // Hidden from the user, but its one-based value is what CheckThisRow, SaveThisRow and
            // AutoEnumRegisters use to find the signal.
            ch_index.Visible = false;
            ch_index.CellTemplate = templateText;
            ch_index.ToolTipText = "Signal number";

            ch_device = new DataGridViewColumn();
            ch_device.Name = "Meter";
            ch_device.Width = 120;
            ch_device.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_device.Visible = true;
            ch_device.CellTemplate = templateCombo;
            ch_device.ToolTipText = "M-Bus meter the signal is read from";

            ch_code = new DataGridViewColumn();
            ch_code.Name = "Code";
            ch_code.Width = 150;
            ch_code.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_code.Visible = true;
            ch_code.CellTemplate = templateCombo;
            ch_code.ToolTipText = "Kind of signal: a meter register (Measure) or a bus or meter status";

            ch_register = new DataGridViewColumn();
            ch_register.Name = "Register";
            ch_register.Width = 70;
            ch_register.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_register.Visible = true;
            ch_register.CellTemplate = templateText;
            ch_register.ToolTipText = "Number of the register (data record) in the meter's answer";
        }

        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            // The index column is left out because it is hidden; offset is where this protocol's
            // columns start in the shared grid.
            visibleCols.Add(COL_DEVICE + offset);
            visibleCols.Add(COL_CODE + offset);
            visibleCols.Add(COL_REGISTER + offset);
        }

        internal bool VisibleSummaryCol(int index)
        {
            // Every column except the hidden index appears in the summary.
            return index != COL_INDEX;
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            // Multiple selection is allowed in every column of this protocol.
            return true;
        }

        public override bool SortByNumber(int index)
        {
            // The index and register columns hold numbers and sort as numbers; the others sort as
            // text.
            return index == COL_INDEX || index == COL_REGISTER;
        }

        public override string GetTabName()
        {
            return _myTabName;
        }

        public override string GetPrefix()
        {
            return _myPrefix;
        }

        #endregion

        #region Objects and devices

        /// <summary>
        /// Appends a signal. ConversionID always starts at 0xFF, and a conversionID other than -1
        /// is added as a non-inverted entry of OperationIDs, narrowed to short. To keep ConfigID
        /// equal to list position, idxConfig should be _mbusObjects.Count, as
        /// ParseMBUSObjectsFromBACV4 passes it.
        /// </summary>
        public void CreateMBUSObject(int idxConfig, int idxExternal, int devIndex, MbusCode code, int register, bool isVirtual, bool isFixed, bool isGeneral = false, int conversionID = -1)
        {
            MbusObject mbusObject = new MbusObject()
            {
                ConfigID = idxConfig,
                ExternalID = idxExternal,
                DeviceIndex = devIndex,
                Code = code,
                Register = register,
                ConversionID = 0xFF,
                IsVirtual = isVirtual,
                IsFixed = isFixed,
                IsGeneral = isGeneral
            };
            if (conversionID != -1)
            {
                mbusObject.OperationIDs.Add(new ConversionId() { ConversionIndex = (short)conversionID, IsInverted = false });
            }
            _mbusObjects.Add(mbusObject);
        }

        /// <summary>
        /// A general (bus) signal is always sent; the others only when their meter exists and is
        /// enabled.
        /// </summary>
        internal bool IsEnabledDevice(MbusObject mbusObject)
        {
            if (mbusObject.IsGeneral)
                return true;
            // An index outside the list, such as NO_DEVICE (255) or -1, counts as disabled.
            int index = mbusObject.DeviceIndex;
            if (index < 0 || index >= _mbusDevices.Count)
                return false;
            return _mbusDevices[index].Enabled;
        }

        internal TreeNode GetDeviceTreeNode(MbusDevice dev)
        {
            // The node is named and labelled by the meter name, and its check box mirrors Enabled.
            return new TreeNode()
            {
                Name = dev.Name,
                Text = dev.Name,
                Checked = dev.Enabled
            };
        }

        internal void DeleteDevice(MbusDevice deletedDevice)
        {
            // Removes the meter by its stored Index, so Index must equal its position in the list.
            _mbusDevices.RemoveAt(deletedDevice.Index);
            // Gives every later meter a new item with Index one lower, keeping Index equal to
            // position. For example, deleting Index 1 of meters 0, 1 and 2 leaves Index 0 and 1,
            // where the former 2 is now 1.
            for (int i = 0; i < _mbusDevices.Count; i++)
            {
                if (_mbusDevices[i].Index > deletedDevice.Index)
                {
                    MbusDevice temp = new MbusDevice(_mbusDevices[i]);
                    temp.Index--;
                    _mbusDevices[i] = temp;
                }
            }
        }

        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            // Shifts ConfigID, and ExternalID with it, for the signals at positions offset + 1
            // onward; the signal at offset is unchanged. For example, with offset 2 and increment
            // 3, the signal at position 3 with ConfigID 3 gets 6. A negative increment shifts them
            // back.
            for (int i = offset + 1; i < _mbusObjects.Count; i++)
            {
                MbusObject tempObject = new MbusObject(_mbusObjects[i]);
                tempObject.ConfigID += increment;
                tempObject.ExternalID = tempObject.ConfigID;
                _mbusObjects[i] = tempObject;
            }
        }

        internal void MoveRowByOne(int index, SignalsMove move)
        {
            // The neighbour is below for MOVE_DOWN and above otherwise. Moving index 0 up or the
            // last index down reads outside the list and throws, so the caller must keep both
            // positions valid.
            int other = move == SignalsMove.MOVE_DOWN ? index + 1 : index - 1;
            MbusObject moved = new MbusObject(_mbusObjects[index]);
            MbusObject displaced = new MbusObject(_mbusObjects[other]);
            // After the swap each signal takes the ConfigID and ExternalID of its new position.
            // For example, moving index 4 up puts the signal at 3 with ConfigID 3, and the former
            // 3 goes to 4 with ConfigID 4.
            moved.ConfigID = other;
            moved.ExternalID = other;
            displaced.ConfigID = index;
            displaced.ExternalID = index;
            _mbusObjects[index] = displaced;
            _mbusObjects[other] = moved;
        }

        /// <summary>
        /// Opens the timeouts window; true when its values were saved.
        /// </summary>
        internal bool ManageTimeoutsForm()
        {
            // The window starts from the current lists and interframe time. Its three values are
            // taken only when needSave is set; otherwise the settings stay as they were.
            using (frmAdvTimeouts frm = new frmAdvTimeouts(timeoutsNKE, timeoutsUD1, timeInterFrame))
            {
                frm.ShowDialog();
                if (frm.needSave)
                {
                    timeoutsNKE = frm.timeoutsReset;
                    timeoutsUD1 = frm.timeoutsUser;
                    timeInterFrame = frm.timeInterFrame;
                    return true;
                }
            }
            return false;
        }

        private string GetDeviceName(MbusObject mbusObject)
        {
            // "-" is also the last item of the meter combo in PopulateRow, so signals without a
            // meter, including NO_DEVICE and -1, show a valid choice.
            if (mbusObject.DeviceIndex < 0 || mbusObject.DeviceIndex >= _mbusDevices.Count)
                return "-";
            return _mbusDevices[mbusObject.DeviceIndex].Name;
        }

        /// <summary>
        /// Device of a name shown in the grid; "-" or an unknown name is no device.
        /// </summary>
        private int GetIndexFromDeviceName(string devName, int noDevice = NO_DEVICE)
        {
            // FindIndex returns the first match, so with duplicate meter names the first meter
            // wins.
            int index = _mbusDevices.FindIndex(x => x.Name == devName);
            // noDevice defaults to NO_DEVICE. ExtractObjectInfoFromRow passes -1 for general
            // signals.
            return index == -1 ? noDevice : index;
        }

        /// <summary>
        /// Code of a code text ("6: Measure"), read from the number before ':'.
        /// </summary>
        private static bool TryParseCode(string text, out MbusCode code)
        {
            int value;
            code = MbusCode.MEASURE;
            // Split(':')[0] is the whole text when there is no colon, so a bare number also
            // parses. On any failure code stays MEASURE, and ExtractObjectInfoFromRow keeps that
            // value because it ignores the result.
            if (text == null || !Int32.TryParse(text.Split(':')[0], out value) || !Enum.IsDefined(typeof(MbusCode), value))
                return false;
            code = (MbusCode)value;
            return true;
        }

        /// <summary>
        /// Takes the value of a bus setting control of the M-Bus window, chosen by its name; true
        /// when the setting changed.
        /// </summary>
        internal bool UpdateBusSetting(Control c)
        {
            bool somethingChanged = false;
            // A control whose name is not listed changes nothing and returns false. Each case
            // compares with the old value before assigning the new one.
            switch (c.Name)
            {
                case "nb_pollPeriod":
                    NumericUpDown nbUpDown = (NumericUpDown)c;
                    somethingChanged = timePolling != nbUpDown.Value;
                    timePolling = (int)nbUpDown.Value;
                    break;
                case "cb_contPolling":
                    somethingChanged = continousPoll != ((CheckBox)c).Checked;
                    continousPoll = ((CheckBox)c).Checked;
                    break;
                case "cb_readOnStart":
                    somethingChanged = readOnStart != ((CheckBox)c).Checked;
                    readOnStart = ((CheckBox)c).Checked;
                    break;
                case "cb_resetOnStart":
                    somethingChanged = resetOnStart != ((CheckBox)c).Checked;
                    resetOnStart = ((CheckBox)c).Checked;
                    break;
                case "cb_resetSubcode":
                    somethingChanged = enableResetSubcode != ((CheckBox)c).Checked;
                    enableResetSubcode = ((CheckBox)c).Checked;
                    break;
                case "cb_baudrate":
                    // Convert.ToInt32 throws on text that is not a number, so the baud rate combo
                    // must hold only numbers.
                    int value = Convert.ToInt32(c.Text);
                    somethingChanged = baudrate != value;
                    baudrate = value;
                    break;
            }
            return somethingChanged;
        }

        #endregion

        #region Signals grid

        internal void PopulateRow(ref DataGridViewRow row, int i)
        {
            // Builds the four cells of signal i in COL_ order; row is only appended to.
            MbusObject mbusObject = _mbusObjects[i];

            DataGridViewTextBoxCell textCell = new DataGridViewTextBoxCell();
            // One-based signal number; every reader of this cell subtracts one to get the list
            // position.
            textCell.Value = (mbusObject.ConfigID + 1).ToString();
            textCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(textCell);

            DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
            foreach (MbusDevice device in _mbusDevices)
            {
                comboCell.Items.Add(device.Name);
            }
            comboCell.Items.Add("-");
            comboCell.FlatStyle = FlatStyle.Flat;
            comboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            comboCell.Value = GetDeviceName(mbusObject);
            row.Cells.Add(comboCell);
            // Fixed signals keep the meter they were made for, so their meter cell cannot be
            // edited.
            comboCell.ReadOnly = mbusObject.IsFixed;

            // A meter register can only stay a register; the status signals keep their own code.
            comboCell = new DataGridViewComboBoxCell();
            comboCell.Items.Add(JalvirixMbus.GetCodeDescription(mbusObject.IsFixed ? mbusObject.Code : MbusCode.MEASURE));
            comboCell.FlatStyle = FlatStyle.Flat;
            comboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            comboCell.Value = JalvirixMbus.GetCodeDescription(mbusObject.Code);
            row.Cells.Add(comboCell);
            // The code cell can never be edited, because its list has only one entry.
            comboCell.ReadOnly = true;

            DataGridViewTextButtonCell registerCell = new DataGridViewTextButtonCell();
            // The button of a register cell raises AutoEnumRegistersHandler with the cell's event
            // args and marks the click handled.
            registerCell.ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
            {
                AutoEnumRegistersHandler(new AutoEnumStruct()
                {
                    Increment = 1,
                    StartIndex = 1,
                    MaxValue = MAX_REGISTER + 1
                }, e);
                e.Handled = true;
            };
            registerCell.Value = JalvirixMbus.GetRegisterString(mbusObject);
            registerCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(registerCell);
            // The registers of fixed signals cannot be edited.
            registerCell.ReadOnly = mbusObject.IsFixed;
        }

        public override DataGridViewRow CheckThisRow(DataGridViewRow dataGridViewRow, int indexChanged, ref bool isCorrect)
        {
            // The hidden one-based index finds the model signal. Fixed rows are accepted without
            // checks.
            int index = Convert.ToInt32(dataGridViewRow.Cells[COL_INDEX].Value) - 1;
            if (_mbusObjects[index].IsFixed)
                return dataGridViewRow;

            int register;
            // Only sets isCorrect to false and never back to true, so one failing check marks the
            // row even if a later check passes. The register must be 1 to 65536.
            if (!TypeUtils.CheckInteger(Convert.ToString(dataGridViewRow.Cells[COL_REGISTER].Value), out register, 1, MAX_REGISTER + 1))
                isCorrect = false;
            string device = Convert.ToString(dataGridViewRow.Cells[COL_DEVICE].Value);
            // The meter must be "-" or an existing name.
            if (device != "-" && _mbusDevices.FindIndex(x => x.Name == device) == -1)
                isCorrect = false;
            return dataGridViewRow;
        }

        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            // rowIndex picks the model item and the index cell gives its ConfigID. Fixed signals
            // keep their meter and register.
            MbusObject mbusObject = new MbusObject(_mbusObjects[rowIndex]);
            mbusObject.ConfigID = Convert.ToInt32(tempDataRow.Cells[COL_INDEX].Value) - 1;
            mbusObject.ExternalID = mbusObject.ConfigID;
            if (!mbusObject.IsFixed)
            {
                // An unknown meter name becomes NO_DEVICE.
                mbusObject.DeviceIndex = GetIndexFromDeviceName(Convert.ToString(tempDataRow.Cells[COL_DEVICE].Value));
                // Stored zero-based: the text "10" gives Register 9. Convert throws on "-", so
                // only rows that passed CheckThisRow should reach this line.
                mbusObject.Register = Convert.ToInt32(tempDataRow.Cells[COL_REGISTER].Value) - 1;
            }
            _mbusObjects[rowIndex] = mbusObject;
        }

        /// <summary>
        /// The register is shown one-based: 1 to 65536, or "-" for the status signals.
        /// </summary>
        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            errorMessage = "";
            error = RowValidation.OK;
            // Only the register column is checked. CheckUIntAndDash also accepts "-", which the
            // status signals show.
            if (colIndex == COL_REGISTER)
            {
                uint register;
                if (!Convert.ToString(value).CheckUIntAndDash(out register, 1, MAX_REGISTER + 1))
                {
                    errorMessage = "The register must be a number from 1 to " + (MAX_REGISTER + 1);
                    error = RowValidation.ERROR_FORMAT;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The status signals are made by the meters and the bus: their values cannot be edited.
        /// </summary>
        internal bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // Virtual signals are refused in every real column, while a negative column index is
            // always allowed.
            return !(columnIndex >= 0 && _mbusObjects[rowIndex].IsVirtual);
        }

        public override bool GetWriteEnabled(int index)
        {
            // Every M-Bus signal can be written.
            return true;
        }

        internal string CheckProjectObjects(MbusObject mbusObject, ref int firstError)
        {
            // Fixed signals are skipped. A register must be 0 to MAX_REGISTER zero-based;
            // otherwise firstError gets the signal's ConfigID.
            if (!mbusObject.IsFixed && (mbusObject.Register < 0 || mbusObject.Register > MAX_REGISTER))
            {
                firstError = mbusObject.ConfigID;
                return "Invalid M-Bus register";
            }
            // "0" is the no-error result.
            return "0";
        }

        internal bool AutoEnumRegisters(int startIndex, int increment, DataGridViewSelectedCellCollection cellCollection, int colOffset)
        {
            List<DataGridViewCell> selCells = new List<DataGridViewCell>();
            // One selected cell outside the register column rejects the whole selection, returning
            // false with nothing changed.
            foreach (DataGridViewCell cell in cellCollection)
            {
                if (cell.ColumnIndex != COL_REGISTER + colOffset)
                    return false;
                selCells.Add(cell);
            }

            // Numbering follows screen order and not the order in which the cells were selected.
            selCells = selCells.OrderBy(x => x.RowIndex).ToList();
            // Example: start 5, step 2 on rows 0 to 2 with none fixed shows 5, 7 and 9 and stores
            // 4, 6 and 8.
            int value = startIndex;
            bool somethingChanged = false;
            foreach (DataGridViewCell cell in selCells)
            {
                // The signal is found by the one-based number in the row's first cell.
                int objIndex = Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1;
                MbusObject mbusObject = new MbusObject(_mbusObjects[objIndex]);
                // Fixed rows are skipped without using a number. Once value leaves 1 to 65536, all
                // remaining cells are skipped.
                if (mbusObject.IsFixed || value < 1 || value > MAX_REGISTER + 1)
                    continue;
                mbusObject.Register = value - 1;
                _mbusObjects[objIndex] = mbusObject;
                // Asks the view to redraw only this register cell; ObjIndex -1 leaves the row to
                // be found by RowIndex.
                UpdateObjectInDataGridView(new CellModificationModel()
                {
                    ColIndex = COL_REGISTER + colOffset,
                    NewValue = JalvirixMbus.GetRegisterString(mbusObject),
                    ObjIndex = -1,
                    RowIndex = cell.RowIndex
                }, new EventArgs());
                value += increment;
                somethingChanged = true;
            }
            return somethingChanged;
        }

        #endregion

        #region Excel import

        /// <summary>
        /// The kind of an imported row, from its code and meter texts: code 0 without meter or
        /// codes 1 to 3 are general (bus) signals, code 0 with a meter or codes 4 and 5 the
        /// meter's fixed status signals.
        /// </summary>
        internal static void GetImportedRowKind(string code, string device, out bool isFixed, out bool isGeneral)
        {
            // The checks are on the first character only, so a code "12: …" counts as general just
            // as "1: …" does. General excludes fixed. For example, "0: …" with "-" is general, "0:
            // …" with a meter is fixed, and "6: …" is neither.
            isGeneral = (code.StartsWith("0") && device == "-") || code.StartsWith("1") || code.StartsWith("2") || code.StartsWith("3");
            isFixed = !isGeneral && ((code.StartsWith("0") && device != "-") || code.StartsWith("4") || code.StartsWith("5"));
        }

        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage)
        {
            // Uses the COL_ positions with no offset, so the row must hold only the four M-Bus
            // cells.
            errorMessage = "";
            int tempInt;
            MbusCode code;
            if (tempRow.Cells.Count != columnsCount)
                return RowValidation.ERROR;
            // The index cell must be an integer.
            if (!Int32.TryParse(Convert.ToString(tempRow.Cells[COL_INDEX].Value), out tempInt))
                return RowValidation.ERROR;
            string device = Convert.ToString(tempRow.Cells[COL_DEVICE].Value);
            // The meter must be "-" or an existing name.
            if (device != "-" && _mbusDevices.FindIndex(x => x.Name == device) == -1)
            {
                errorMessage = "Unknown M-Bus meter: " + device;
                return RowValidation.ERROR;
            }
            // The code must parse to a defined MbusCode.
            if (!TryParseCode(Convert.ToString(tempRow.Cells[COL_CODE].Value), out code))
            {
                errorMessage = "Invalid M-Bus code";
                return RowValidation.ERROR;
            }
            RowValidation validation;
            // The register message comes from CheckAllowedValue and is passed out unchanged.
            if (!CheckAllowedValue(COL_REGISTER, Convert.ToString(tempRow.Cells[COL_REGISTER].Value), out errorMessage, out validation))
                return RowValidation.ERROR;
            return RowValidation.OK;
        }

        /// <summary>
        /// The M-Bus part of an imported row; the conversions are read from the conversion column
        /// (the one before the last).
        /// </summary>
        internal MbusObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn, int offsetCfgId, bool isFixed, bool isGeneral)
        {
            MbusCode code;
            TryParseCode(Convert.ToString(row.Cells[COL_CODE + offsetColumn].Value), out code);
            // "-" becomes register 0. Any other text is read one-based and shifted down by one,
            // and text that is not a number throws.
            string register = Convert.ToString(row.Cells[COL_REGISTER + offsetColumn].Value);

            // An unknown or "-" meter gives -1 for a general signal and NO_DEVICE otherwise. Fixed
            // and general rows are both made virtual and fixed. Filters and operations come from
            // the same cell and differ only in the second flag.
            MbusObject mbusObject = new MbusObject()
            {
                ConfigID = offsetCfgId,
                ExternalID = offsetCfgId,
                DeviceIndex = GetIndexFromDeviceName(Convert.ToString(row.Cells[COL_DEVICE + offsetColumn].Value), isGeneral ? -1 : NO_DEVICE),
                Code = code,
                Register = register == "-" ? 0 : Convert.ToInt32(register) - 1,
                ConversionID = 0xFF,
                IsVirtual = isFixed || isGeneral,
                IsFixed = isFixed || isGeneral,
                IsGeneral = isGeneral,
                FilterIDs = JalvirixConversion.ConvertStringToConversion(false, true, Convert.ToString(row.Cells[row.Cells.Count - 2].Value)),
                OperationIDs = JalvirixConversion.ConvertStringToConversion(false, false, Convert.ToString(row.Cells[row.Cells.Count - 2].Value))
            };
            return mbusObject;
        }

        #endregion

        #region Project file

        /// <summary>
        /// A setting the section does not hold keeps its default (as a project made from a
        /// template without meters has it).
        /// </summary>
        internal void ParseProtocolXML(XmlNode node)
        {
            // Each read passes the current value as the default, so a missing element keeps it.
            baudrate = JalvirixXML.GetInnerTextWithDefault(node, "Baudrate", baudrate);
            continousPoll = JalvirixXML.GetInnerTextWithDefault(node, "ContinuousPolling", continousPoll);
            timePolling = JalvirixXML.GetInnerTextWithDefault(node, "PollingTime", timePolling);
            readOnStart = JalvirixXML.GetInnerTextWithDefault(node, "ReadOnStart", readOnStart);
            resetOnStart = JalvirixXML.GetInnerTextWithDefault(node, "ResetOnStart", resetOnStart);
            enableResetSubcode = JalvirixXML.GetInnerTextWithDefault(node, "EnableResetSubcode", enableResetSubcode);
            useDefaultSubcode = JalvirixXML.GetInnerTextWithDefault(node, "UseDefaultSubcode", useDefaultSubcode);
            resetSubCode = JalvirixXML.GetInnerTextWithDefault(node, "ResetSubcode", resetSubCode);
            timeInterFrame = JalvirixXML.GetInnerTextWithDefault(node, "TimeInterFrame", timeInterFrame);
            // The default is the current list joined by commas, so a missing element gives back
            // the same values.
            timeoutsNKE = ParseTimeouts(JalvirixXML.GetInnerTextWithDefault(node, "TimeoutsNKE", string.Join(",", timeoutsNKE)));
            timeoutsUD1 = ParseTimeouts(JalvirixXML.GetInnerTextWithDefault(node, "TimeoutsUD", string.Join(",", timeoutsUD1)));

            // New lists replace the old ones, so existing meters and signals are dropped. File
            // order gives each meter its position, and so its DeviceIndex.
            _mbusDevices = new List<MbusDevice>();
            foreach (XmlNode devNode in node.SelectNodes("Devices/Device"))
            {
                _mbusDevices.Add(new MbusDevice(devNode));
            }

            _mbusObjects = new List<MbusObject>();
            foreach (XmlNode objNode in node.SelectNodes("Objects/Object"))
            {
                _mbusObjects.Add(new MbusObject(objNode));
            }
            // objectsCount is reset to the loaded count and not added to.
            objectsCount = _mbusObjects.Count;
        }

        private static List<int> ParseTimeouts(string text)
        {
            // Empty entries are dropped, so "1000,,500" gives [1000, 500]. An entry that is not a
            // number throws.
            return text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Convert.ToInt32(x)).ToList();
        }

        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            // The element names must match those read by ParseProtocolXML. Booleans are written by
            // ToString as "True" or "False".
            node = JalvirixXML.CreateInnerTextElement(node, "Baudrate", baudrate.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "ContinuousPolling", continousPoll.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "PollingTime", timePolling.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "ReadOnStart", readOnStart.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "ResetOnStart", resetOnStart.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "EnableResetSubcode", enableResetSubcode.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "UseDefaultSubcode", useDefaultSubcode.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "ResetSubcode", resetSubCode.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "TimeInterFrame", timeInterFrame.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "TimeoutsNKE", string.Join(",", timeoutsNKE), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "TimeoutsUD", string.Join(",", timeoutsUD1), xDoc);

            // Meters and signals are written in list order, which sets their positions again on
            // load.
            XmlElement devices = xDoc.CreateElement("Devices");
            foreach (MbusDevice device in _mbusDevices)
            {
                devices.AppendChild(device.ToXML(xDoc));
            }
            node.AppendChild(devices);

            XmlElement objects = xDoc.CreateElement("Objects");
            foreach (MbusObject mbusObject in _mbusObjects)
            {
                objects.AppendChild(mbusObject.ToXML(xDoc));
            }
            node.AppendChild(objects);
            return node;
        }

        /// <summary>
        /// Signals of a project of the former configuration tool: its signals file is a
        /// tab-separated table (device from 1, code, register in columns 1 to 3) after a header
        /// of four lines, read line by line as the BACnet side reads it. General signals (code 0
        /// without device, codes 1 to 3) and the meters' status signals (codes 0, 4 and 5) are
        /// virtual and fixed; code 6 are the registers.
        /// </summary>
        internal void ParseMBUSObjectsFromBACV4(string signalsFile)
        {
            // Read with the system's default ANSI code page; the first four lines are skipped as
            // the header.
            string[] lines = System.IO.File.ReadAllLines(signalsFile, System.Text.Encoding.Default);
            for (int i = 4; i < lines.Length; i++)
            {
                string[] values = lines[i].Split('\t');
                // The meter column is one-based, so 0 gives -1 for no meter.
                int devIndex = Convert.ToInt32(values[1]) - 1;
                // Only the text before '-' is taken. For example, "4-…" gives 4, which
                // GetMBUSCodeFromV4 maps.
                MbusCode code = JalvirixMbus.GetMBUSCodeFromV4(Convert.ToInt32(values[2].Split('-')[0]));
                int register = 0;
                // "-" or an empty register gives 0; otherwise the number is stored as read, with
                // no one-based shift.
                if (values[3] != "-" && values[3] != "")
                    register = Convert.ToInt32(values[3]);

                bool isGeneral = (code == MbusCode.COMM_ERR && devIndex == -1) || code == MbusCode.FORCE_BUS_READ || code == MbusCode.CONT_POLLING || code == MbusCode.BUS_ACTIVITY;
                // Every code but MEASURE is fixed, and that flag is passed as both isVirtual and
                // isFixed.
                bool isFixed = code != MbusCode.MEASURE;
                // _mbusObjects.Count as ConfigID appends after any existing signals and keeps
                // ConfigID equal to position.
                CreateMBUSObject(_mbusObjects.Count, _mbusObjects.Count, devIndex, code, register, isFixed, isFixed, isGeneral);
                objectsCount++;
            }
        }

        #endregion

        #region Configuration (XBL)

        private void ClearGeneralIndexes()
        {
            // The link-table flags are left as they are.
            idxCommErr = -1;
            idxForceBusReading = -1;
            idxContPolling = -1;
            idxBusActivity = -1;
        }

        /// <summary>
        /// The meters that go to the gateway: the enabled ones that enabled signals read. Each is
        /// numbered by its position in the list and the signals' DeviceIndex follows it; the
        /// indexes of the status signals start empty (-1), as do those of the general signals.
        /// </summary>
        internal void CreateEnabledDevicesList()
        {
            _enabledDevices = new List<MbusDevice>();
            ClearGeneralIndexes();
            // A meter is kept only if it is enabled and some register or non-general status signal
            // points at it by master index. For example, meters 0 (used), 1 (disabled) and 2
            // (used) become positions 0 and 1, and the signals of meter 2 get DeviceIndex 1.
            for (int i = 0; i < _mbusDevices.Count; i++)
            {
                if (!_mbusDevices[i].Enabled)
                    continue;
                // position never exceeds i and meters are visited upward, so a renumbered signal
                // cannot match a later meter's old index.
                if (!_enabledMbusObjects.Any(x => x.DeviceIndex == i) && !_enabledMbusErrorObjects.Any(x => x.DeviceIndex == i && !x.IsGeneral))
                    continue;

                int position = _enabledDevices.Count;
                MbusDevice device = new MbusDevice(_mbusDevices[i]);
                device.Index = position;
                // Status indexes start empty and link tables start off for every sent meter.
                device.IdxCommError = -1;
                device.IdxStatus = -1;
                device.IdxForceDevReading = -1;
                device.UseLinkTables = false;
                _enabledDevices.Add(device);

                RenumberDevice(_enabledMbusObjects, i, position);
                RenumberDevice(_enabledMbusErrorObjects, i, position);
            }
        }

        private static void RenumberDevice(List<MbusObject> objects, int oldIndex, int newIndex)
        {
            for (int k = 0; k < objects.Count; k++)
            {
                // General signals are skipped because their DeviceIndex is not a meter.
                if (objects[k].DeviceIndex == oldIndex && !objects[k].IsGeneral)
                {
                    MbusObject mbusObject = new MbusObject(objects[k]);
                    mbusObject.DeviceIndex = newIndex;
                    objects[k] = mbusObject;
                }
            }
        }

        /// <summary>
        /// Orders the registers by meter, and gives each meter the first and last position of its
        /// registers (0xFFFF and 0 for a meter without registers).
        /// </summary>
        internal void SortMBUSArray()
        {
            // Must run after CreateEnabledDevicesList so DeviceIndex is the sent position; ThenBy
            // keeps grid order within a meter. For example, DeviceIndex 1, 0, 1, 0 sorts to 0, 0,
            // 1, 1, giving meter 0 first 0 and last 1 and meter 1 first 2 and last 3. NO_DEVICE
            // registers sort last and belong to no sent meter.
            _enabledMbusObjects = _enabledMbusObjects.OrderBy(x => x.DeviceIndex).ThenBy(x => x.ConfigID).ToList();
            for (int i = 0; i < _enabledDevices.Count; i++)
            {
                int first = _enabledMbusObjects.FindIndex(x => x.DeviceIndex == i);
                int last = _enabledMbusObjects.FindLastIndex(x => x.DeviceIndex == i);
                MbusDevice device = new MbusDevice(_enabledDevices[i]);
                device.FirstIndex = first == -1 ? 0xFFFF : first;
                device.LastIndex = last == -1 ? 0 : last;
                _enabledDevices[i] = device;
            }
        }

        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            messageError = "";
            try
            {
                // Two-byte values pass through ReverseBytes before BitConverter.GetBytes.
                // ReadUShort reads them back high byte first, so on a little-endian host they
                // travel big-endian. The (ushort) cast keeps only the low 16 bits.
                externalNode = new XblNode(TAG_MBUS, 0, null, true);
                externalNode.Items.Add(new XblNode(TAG_BAUDRATE, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)baudrate))));
                // Convert.ToByte turns a bool into 1 or 0.
                externalNode.Items.Add(new XblNode(TAG_CONT_POLLING, 1, new byte[] { Convert.ToByte(continousPoll) }));
                externalNode.Items.Add(new XblNode(TAG_POLLING_TIME, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)timePolling))));
                externalNode.Items.Add(new XblNode(TAG_READ_ON_START, 1, new byte[] { Convert.ToByte(readOnStart) }));
                externalNode.Items.Add(new XblNode(TAG_RESET_ON_START, 1, new byte[] { Convert.ToByte(resetOnStart) }));
                externalNode.Items.Add(new XblNode(TAG_RESET_SUBCODE, 2, JalvirixMbus.GetResetSubCodeBytes(enableResetSubcode, useDefaultSubcode, resetSubCode)));
                externalNode.Items.Add(new XblNode(TAG_TIME_INTERFRAME, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)timeInterFrame))));
                externalNode.Items.Add(CreateTimeoutsNode(TAG_TIMEOUTS_NKE, timeoutsNKE));
                externalNode.Items.Add(CreateTimeoutsNode(TAG_TIMEOUTS_UD, timeoutsUD1));

                // Tags 1 to 4 are local to the general node; AddGeneralIndex adds only the indexes
                // that are set.
                XblNode generalNode = new XblNode(TAG_GENERAL_SIGNALS, 0, null, true);
                AddGeneralIndex(generalNode, 1, idxCommErr, useLinkTables_idxCommErr);
                AddGeneralIndex(generalNode, 2, idxForceBusReading, useLinkTables_idxForceBusReading);
                AddGeneralIndex(generalNode, 3, idxContPolling, useLinkTables_idxContPolling);
                AddGeneralIndex(generalNode, 4, idxBusActivity, useLinkTables_idxBusActivity);
                // The length is updated after the children are added, so it covers them.
                XBLParser.UpdateNodeLenghtAndData(ref generalNode);
                externalNode.Items.Add(generalNode);

                // The meters container is left out entirely when no meter is sent.
                if (_enabledDevices.Count > 0)
                {
                    // Each item is placed and the array length updated one item at a time.
                    XblArray devicesArray = new XblArray(1, 0, null, true, _enabledDevices.Count);
                    for (int i = 0; i < _enabledDevices.Count; i++)
                    {
                        devicesArray.items[i] = _enabledDevices[i].GenerateXBLItem();
                        XBLParser.UpdateArrayLenghtAndData(ref devicesArray, i);
                    }
                    externalNode.Items.Add(CreateContainer(TAG_DEVICES, devicesArray));
                }

                // The registers container is likewise left out when no register is sent.
                if (_enabledMbusObjects.Count > 0)
                {
                    XblArray objectsArray = new XblArray(1, 0, null, true, _enabledMbusObjects.Count);
                    for (int i = 0; i < _enabledMbusObjects.Count; i++)
                    {
                        objectsArray.items[i] = _enabledMbusObjects[i].GenerateXBLItem();
                        XBLParser.UpdateArrayLenghtAndData(ref objectsArray, i);
                    }
                    externalNode.Items.Add(CreateContainer(TAG_OBJECTS, objectsArray));
                }

                // A final length update after all children.
                XBLParser.UpdateNodeLenghtAndData(ref externalNode);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged; the method then returns false with a null node and the
                // resource message.
                JalvirixLog.WriteError(ex);
                externalNode = null;
                messageError = Properties.Resources.error_createExternalXBLNode;
                return false;
            }
        }

        private static XblNode CreateContainer(uint tag, XblElement child)
        {
            // Wraps a single child in a tagged node and updates its length.
            XblNode node = new XblNode(tag, 0, null, true);
            node.Items.Add(child);
            XBLParser.UpdateNodeLenghtAndData(ref node);
            return node;
        }

        private static XblNode CreateTimeoutsNode(uint tag, List<int> timeouts)
        {
            // Two bytes per timeout, so five timeouts give ten bytes. Values above 65535 lose
            // their high bits in the cast.
            byte[] data = new byte[timeouts.Count * 2];
            for (int i = 0; i < timeouts.Count; i++)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)timeouts[i])), 0, data, i * 2, 2);
            }
            return new XblNode(tag, (uint)data.Length, data);
        }

        private static void AddGeneralIndex(XblNode node, uint tag, int index, bool useLinkTables)
        {
            // -1 means unset, and no element is written for it.
            if (index == -1)
                return;
            byte[] data = JalvirixBinaryOps.GetExternalIdBytes(index, useLinkTables);
            node.Items.Add(new XblNode(tag, (uint)data.Length, data));
        }

        /// <summary>
        /// Takes the bus settings from a configuration received from the gateway.
        /// </summary>
        internal void UpdateMBUSParametersFromXBL(XblNode mbusNode)
        {
            // Only the settings are taken. Other tags, such as the general signals, meters and
            // registers, are ignored, and a missing tag leaves its setting unchanged.
            foreach (XblElement item in mbusNode.Items)
            {
                byte[] value = item.rawContent;
                switch (item.tagId)
                {
                    case TAG_BAUDRATE:
                        baudrate = ReadUShort(value, 0);
                        break;
                    case TAG_CONT_POLLING:
                        continousPoll = value[0] != 0;
                        break;
                    case TAG_POLLING_TIME:
                        timePolling = ReadUShort(value, 0);
                        break;
                    case TAG_READ_ON_START:
                        readOnStart = value[0] != 0;
                        break;
                    case TAG_RESET_ON_START:
                        resetOnStart = value[0] != 0;
                        break;
                    case TAG_RESET_SUBCODE:
                        // 0xFFFF disables the subcode, 0xFFFE selects the default, and any other
                        // value is a custom code. For example, bytes 00 50 give 80, which is
                        // enabled and custom.
                        int subCode = ReadUShort(value, 0);
                        enableResetSubcode = subCode != 0xFFFF;
                        useDefaultSubcode = subCode == 0xFFFE;
                        if (enableResetSubcode && !useDefaultSubcode)
                            resetSubCode = subCode;
                        break;
                    case TAG_TIME_INTERFRAME:
                        timeInterFrame = ReadUShort(value, 0);
                        break;
                    case TAG_TIMEOUTS_NKE:
                        timeoutsNKE = ReadTimeouts(value);
                        break;
                    case TAG_TIMEOUTS_UD:
                        timeoutsUD1 = ReadTimeouts(value);
                        break;
                }
            }
        }

        private static int ReadUShort(byte[] value, int offset)
        {
            // High byte first: {0x09, 0x60} gives 2400.
            return (value[offset] << 8) | value[offset + 1];
        }

        private static List<int> ReadTimeouts(byte[] value)
        {
            List<int> timeouts = new List<int>();
            // Reads two bytes at a time and drops a trailing odd byte, so ten bytes give five
            // values.
            for (int i = 0; i + 1 < value.Length; i += 2)
            {
                timeouts.Add(ReadUShort(value, i));
            }
            return timeouts;
        }

        #endregion

        #region Diagnostics

        /// <summary>
        /// Id of a signal in the gateway's console: a register by its position in the sorted
        /// enabled list, a status signal by its fixed id (JalvirixMbus.GetExternalIdx).
        /// </summary>
        private int GetDiagnosticId(MbusObject mbusObject)
        {
            // Virtual signals get their fixed id, with -1 for general ones. Registers get their
            // position in the sorted list, or -1 if they are not sent.
            if (mbusObject.IsVirtual)
                return JalvirixMbus.GetExternalIdx(mbusObject.Code, mbusObject.IsGeneral ? -1 : mbusObject.DeviceIndex);
            return _enabledMbusObjects.FindIndex(x => x.ConfigID == mbusObject.ConfigID);
        }

        private MbusObject GetSortedObject(int objConfigID)
        {
            // Registers are searched first, then status signals; the result is null when the
            // signal is in neither list.
            MbusObject mbusObject = _enabledMbusObjects.Find(x => x.ConfigID == objConfigID);
            if (mbusObject == null)
                mbusObject = _enabledMbusErrorObjects.Find(x => x.ConfigID == objConfigID);
            return mbusObject;
        }

        internal string CreateExternalAskValueLine(int objConfigID)
        {
            MbusObject mbusObject = GetSortedObject(objConfigID);
            if (mbusObject == null)
            {
                return "";
            }
            // The id is written as eight uppercase hex digits: id 26 gives "1MU:0000001A?". A
            // signal that is not sent gives an empty line.
            return "1" + _myPrefix + ":" + GetDiagnosticId(mbusObject).ToString("X").PadLeft(8, '0') + "?";
        }

        internal string CreateExternalUpdateValueLine(string value, int objConfigID)
        {
            MbusObject mbusObject = GetSortedObject(objConfigID);
            string line = JalvirixMbus.CreateSignalViewerLineNoPrefix(mbusObject, GetDiagnosticId(mbusObject).ToString("X").PadLeft(8, '0'), value);
            // An empty line from the helper is passed on as empty, without the prefix.
            if (line == "")
                return "";
            return "1" + _myPrefix + ":" + line;
        }

        /// <summary>
        /// A value line of the gateway, "1MU:id=value": the signal of that id and its value.
        /// </summary>
        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id)
        {
            string[] fullValue = line.Split('=');
            // The id is the hex text between ':' and '='.
            int hexId = int.Parse(fullValue[0].Split(':')[1], NumberStyles.HexNumber);
            MbusObject mbusObject;
            // Ids from 0x8000 up are looked up among the status signals by computing each one's
            // id; lower ids index the sorted registers directly.
            if (hexId >= 0x8000)
                mbusObject = _enabledMbusErrorObjects.Find(x => GetDiagnosticId(x) == hexId);
            else
                mbusObject = _enabledMbusObjects[hexId];
            // The ConfigID is passed out, which is the signal's grid position.
            id = mbusObject.ConfigID;
            // The value is the text before any ';', parsed with the invariant culture. For
            // example, "1MU:0000001A=12.5;…" gives the register at position 26 and the value 12.5.
            value = Single.Parse(fullValue[1].Split(';')[0], CultureInfo.InvariantCulture.NumberFormat);
        }

        #endregion
    }
}
