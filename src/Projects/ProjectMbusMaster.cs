/*
 * Pairs each signal's internal object with the M-Bus object at the same list position, so a grid
 * row's first cell (a 1-based number) indexes both mInternal and mExternal. The grid methods split
 * a row at InternalColumnsCount: internal cells come first and M-Bus cells follow, offset by that
 * count. The external form's events are wired here to the meter handlers, which change mExternal's
 * device and object lists and then raise the project's events so the grid is redrawn and a save is
 * asked for. Subclasses supply the column count, licence limits, error signals, templates, cloning
 * and device initialisation.
 */
using System;
using System.Xml;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using QuameTix.Protocols;
using QuameTix.Protocols.MBUS;
using QuameTix.Protocols.MBUS.External;
using QuameTix.Common;
using QuameTix.JalvirixUtils;

namespace QuameTix.Projects
{
    /// <summary>
    /// A project whose external protocol is the M-Bus master (ExternalMbus): each signal is an
    /// internal object and the M-Bus object at the same position. The subclasses for each
    /// internal protocol (KNX, Modbus server) keep what their side needs.
    /// </summary>
    public abstract class ProjectMbusMaster : Project
    {
        /// <summary>
        /// Every method below reads this, so it must be set before any of them runs.
        /// </summary>
        internal ExternalMbus mExternal;

        /// <summary>
        /// Stays null until InitializeExternalComms stores a comm object; LoadExternalConfigOptions
        /// passes whatever it holds to the form.
        /// </summary>
        private JalvirixComm.V6CommObject _mComm;

        /// <summary>
        /// These events are raised below without a null check, so a handler must be attached before
        /// any of the handlers here fires.
        /// </summary>
        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler AutoEnumColMainHandler;
        public override event EventHandler StopUpdateSignalsGridView;

        protected ProjectMbusMaster(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
        }

        /// <summary>
        /// Number of internal grid columns; every M-Bus column index is offset by it, and rows are
        /// split there before saving.
        /// </summary>
        protected abstract int InternalColumnsCount { get; }

        protected abstract void SetLicenseLimits(int license);

        /// <summary>
        /// Called by AddDevice with the new meter's Index, after the meter has been appended to
        /// mExternal._mbusDevices.
        /// </summary>
        protected abstract void CreateVirtualErrorSignals(int idxCreated);

        protected abstract void CreateTemplate(object sender, EventArgs e);

        protected abstract void CloneDevice(object sender, EventArgs e);

        public abstract void InitializeDevices(object sender, EventArgs e);

        #region [ Parse XML Files ]

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        #endregion [ Parse XML Files ]

        #region [ Create XBL Nodes ]

        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            try
            {
                // The M-Bus parameters are the fourth element of XBLInfo; a shorter list or an
                // element that is not an XblNode throws, is logged, and the method reports false.
                mExternal.UpdateMBUSParametersFromXBL((XblNode)XBLInfo[3]);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("UpdateProjectParametersFromXBL", ex);
                return false;
            }
            return true;
        }

        #endregion [ Create XBL Nodes ]

        #region [ License ]

        /// <summary>
        /// Licence levels give the meter and object limits, at 25 objects per meter; any other
        /// level is no limit (-1).
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            // Convert.ToInt32 throws on text that is not a whole number; a null string gives 0.
            SetLicenseLimits(Convert.ToInt32(appLicense));
        }

        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // selectedIndex is passed as a licence level; when that level sets no meter limit, the
            // device's own licence, if there is one, is applied instead.
            SetLicenseLimits(selectedIndex);
            if (mExternal.maxDevices == -1 && deviceLicense != null)
            {
                UpdateProjectLicense(deviceLicense);
            }
        }

        internal static string GetLicenseComment(string license)
        {
            // Each level is a meter count and allows 25 objects per meter, e.g. 50 gives 1250
            // objects; any other number gives "-".
            switch (Convert.ToInt32(license))
            {
                case 10:
                    return "Max Obj=250 / Max MBUS Meters=10";
                case 20:
                    return "Max Obj=500 / Max MBUS Meters=20";
                case 50:
                    return "Max Obj=1250 / Max MBUS Meters=50";
                case 60:
                    return "Max Obj=1500 / Max MBUS Meters=60";
                case 120:
                    return "Max Obj=3000 / Max MBUS Meters=120";
                default:
                    return "-";
            }
        }

        #endregion [ License ]

        #region [ Events ]

        protected void UpdateSignals(object sender, EventArgs e)
        {
            // Passes String.Empty to the grid in place of the original sender.
            UpdateSignalsGridView(String.Empty, e);
        }

        protected void OnUpdateNeedSave(object sender, EventArgs e)
        {
            UpdateNeedSave(sender, e);
        }

        protected void UpdateThisSignal(object sender, EventArgs e)
        {
            // sender must be a CellModificationModel, or the cast throws.
            UpdateThisSignalGridView((CellModificationModel)sender, e);
        }

        protected void AutoEnumRegistersHandler(object sender, EventArgs e)
        {
            AutoEnumColMainHandler(sender, e);
        }

        #endregion [ Events ]

        #region [ Signals grid ]

        override public DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            // Column 0 shows the 1-based number, so 1 is subtracted to index _mbusObjects; the
            // same position holds the signal's internal object.
            int objCfgID = Convert.ToInt32(dataGridViewRow.Cells[0].Value) - 1;

            // Fixed and virtual rows are made by the meters and the bus, so their M-Bus cells and
            // their conversion cannot be edited.
            if (mExternal._mbusObjects[objCfgID].IsFixed || mExternal._mbusObjects[objCfgID].IsVirtual)
            {
                dataGridViewRow.Cells[InternalColumnsCount + mExternal.COL_DEVICE].ReadOnly = true;
                dataGridViewRow.Cells[InternalColumnsCount + mExternal.COL_CODE].ReadOnly = true;
                dataGridViewRow.Cells[InternalColumnsCount + mExternal.COL_REGISTER].ReadOnly = true;
                // The cell after the M-Bus columns exists only on some rows, hence the count check
                // before locking it.
                if (dataGridViewRow.Cells.Count > InternalColumnsCount + mExternal.columnsCount)
                    dataGridViewRow.Cells[InternalColumnsCount + mExternal.columnsCount].ReadOnly = true;
            }
            return dataGridViewRow;
        }

        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            // The first InternalColumnsCount cells go to the internal protocol and the next
            // columnsCount to the M-Bus side; both save under the same index, e.g. row number 5
            // saves objects at index 4.
            int objID = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            mInternal.SaveThisRow(CopyCells(oldDataRow, 0, InternalColumnsCount), objID);
            mExternal.SaveThisRow(CopyCells(oldDataRow, InternalColumnsCount, mExternal.columnsCount), objID);
        }

        public override bool IsRemovableRow(int index)
        {
            // Only rows that are neither fixed nor virtual may be deleted.
            return !(mExternal._mbusObjects[index].IsFixed || mExternal._mbusObjects[index].IsVirtual);
        }

        public override bool IsVirtualRow(int index)
        {
            return mExternal._mbusObjects[index].IsVirtual;
        }

        public override bool IsGeneralRow(int index)
        {
            return mExternal._mbusObjects[index].IsGeneral;
        }

        public override Color GetRowForeColor(int objectIndex)
        {
            // Rows whose meter is disabled are drawn in the disabled colour.
            if (!mExternal.IsEnabledDevice(mExternal._mbusObjects[objectIndex])) return JalvirixColors.FORE_CELL_DISABLED;
            return Color.Black;
        }

        public override void ModifyMoveRow(DataGridViewRow thisRow, DataGridViewRow nextRow)
        {
            // Swaps the shown numbers of two adjacent rows; the number is written both in column 0
            // and in the first M-Bus column, so both sides keep matching positions, and auxIndex
            // holds this row's number until nextRow takes it.
            Int32 auxIndex = Convert.ToInt32(thisRow.Cells[0].Value);
            thisRow.Cells[0].Value = nextRow.Cells[0].Value;
            thisRow.Cells[InternalColumnsCount].Value = nextRow.Cells[0].Value;
            nextRow.Cells[0].Value = auxIndex.ToString();
            nextRow.Cells[InternalColumnsCount].Value = auxIndex.ToString();
        }

        public override bool IsEnabledObject(int objectID)
        {
            return mExternal.IsEnabledDevice(mExternal._mbusObjects[objectID]);
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            RowValidation rowValidation;
            errorMessage = "";
            // Column indexes are grid-wide: below InternalColumnsCount the internal protocol
            // checks the cell, then the M-Bus side with the index shifted to its own numbering
            // (e.g. with 7 internal columns, column 9 is M-Bus column 2); later columns always
            // pass.
            if (colIndex < InternalColumnsCount)
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out rowValidation);
            if (colIndex < InternalColumnsCount + mExternal.columnsCount)
                return mExternal.CheckAllowedValue(colIndex - InternalColumnsCount, formattedValue, out errorMessage, out rowValidation);
            return true;
        }

        /// <summary>
        /// Draws a border between rows of signals of different meters.
        /// </summary>
        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            // An out-of-range cfgID or a negative lastIndex (no previous row) gives no border;
            // otherwise, e.g., a row of meter 1 after a row of meter 0 gets one.
            if (cfgID >= mExternal._mbusObjects.Count || lastIndex < 0)
                return false;
            return mExternal._mbusObjects[cfgID].DeviceIndex != mExternal._mbusObjects[lastIndex].DeviceIndex;
        }

        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            // With HideDisabledRows off every row shows; with it on, only rows whose meter is
            // enabled.
            row.Visible = !HideDisabledRows || mExternal.IsEnabledDevice(mExternal._mbusObjects[objCfgId]);
        }

        /// <summary>
        /// The project index of each template conversion: an equal one the project holds, or the
        /// one it is appended as.
        /// </summary>
        protected static List<int> AddTemplateConversions(List<Conversion> templateConversions, List<Conversion> projectConversions)
        {
            // map[i] is the project index of template conversion i, which RemapConversions then
            // uses to rewrite the template's conversion ids.
            List<int> map = new List<int>();
            foreach (Conversion conversion in templateConversions)
            {
                int index;
                // Example: template [A, B] and project [X, A] find A at 1 and append a copy of B
                // at 2, giving map [1, 2].
                if (!JalvirixConversion.ConversionContained(conversion, projectConversions, out index))
                {
                    // The copy's Index is set to its new position, so the project list stays
                    // numbered by position.
                    projectConversions.Add(new Conversion(conversion) { Index = projectConversions.Count });
                    index = projectConversions.Count - 1;
                }
                map.Add(index);
            }
            return map;
        }

        protected static List<ConversionId> RemapConversions(List<ConversionId> ids, List<int> map)
        {
            // Ids pointing past the map are dropped; the rest take their mapped index and keep
            // IsInverted, e.g. with map [1, 2] id 1 becomes 2 and id 5 is removed.
            return ids.Where(x => x.ConversionIndex < map.Count)
                .Select(x => new ConversionId() { ConversionIndex = (short)map[x.ConversionIndex], IsInverted = x.IsInverted }).ToList();
        }

        #endregion [ Signals grid ]

        #region [ Forms ]

        public override Form LoadExternalForm()
        {
            // Each form event is hooked to its handler here; the form is then made a child control
            // (TopLevel off) that fills its container.
            frmExternalMbus form = (frmExternalMbus)GetExternalForm();
            form.UpdateInfo += new EventHandler(UpdateInfoExternal);
            form.ModifyDevice += new EventHandler<MyEventArgs>(ModifyDevice);
            form.RemoveDevice += new EventHandler<MyEventArgs>(RemoveDevice);
            form.AddDevice += new EventHandler<MyEventArgs>(AddDevice);
            form.CloneDevice += new EventHandler<MyEventArgs>(CloneDevice);
            form.InitializeDevices += new EventHandler<MyEventArgs>(InitializeDevices);
            form.StopUpdate += new EventHandler<MyEventArgs>(StopUpdate);
            form.ManageTimeouts += new EventHandler(ManageTimeouts);
            form.CreateTemplate += new EventHandler<MyEventArgs>(CreateTemplate);
            form.AddTemplate += new EventHandler<MyEventArgs>(AddTemplate);
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            frmExternalMbus form = (frmExternalMbus)_form;
            form.InitializeDevicesArray(mExternal._mbusDevices);
            form.InitializeInternalProtocol(_internalProtocol);
            // autoCheckNode is held true while the settings and the tree are filled, and cleared
            // once InitializeComms has run.
            form.autoCheckNode = true;

            form.cb_contPolling.Checked = mExternal.continousPoll;
            form.cb_readOnStart.Checked = mExternal.readOnStart;
            form.cb_resetOnStart.Checked = mExternal.resetOnStart;
            form.cb_resetSubcode.Checked = mExternal.enableResetSubcode;
            form.nb_pollPeriod.Value = mExternal.timePolling;
            form.cb_baudrate.Text = mExternal.baudrate.ToString();

            // The tree is rebuilt from scratch: one root, then each meter's node under it, with
            // its check state copied into the tri-state view.
            form.tv_devices.Nodes.Clear();
            form.tv_devices.Nodes.Add("M-Bus Devices");
            foreach (MbusDevice dev in mExternal._mbusDevices)
            {
                TreeNode devNode = mExternal.GetDeviceTreeNode(dev);
                form.tv_devices.Nodes[0].Nodes.Add(devNode);
                form.tv_devices.SetChecked(devNode, devNode.Checked ? TriStateTreeView.CheckState.Checked : TriStateTreeView.CheckState.Unchecked);
            }
            form.tv_devices.ExpandAll();
            form.InitializeComms(_mComm);
            form.autoCheckNode = false;
        }

        public override void InitializeExternalComms(JalvirixComm.V6CommObject commObject, Control _form)
        {
            frmExternalMbus form = (frmExternalMbus)_form;
            _mComm = commObject;
            form.InitializeComms(_mComm);
        }

        /// <summary>
        /// Applies one M-Bus setting control, chosen by its name, and asks for a save only when
        /// the value changed.
        /// </summary>
        void UpdateInfoExternal(object sender, EventArgs e)
        {
            if (mExternal.UpdateBusSetting((Control)sender)) UpdateNeedSave(sender, e);
        }

        void ModifyDevice(object sender, EventArgs e)
        {
            // The form's device is copied before it is stored, so later edits in the form do not
            // reach the project; the copy replaces the entry at its own Index, which must be in
            // range.
            MbusDevice dev = new MbusDevice((MbusDevice)sender);
            bool somethingChanged = (bool)((MyEventArgs)e).Args[0];
            mExternal._mbusDevices[dev.Index] = dev;
            // Args[0] tells whether anything changed; only then is a save asked for and the grid
            // redrawn.
            if (somethingChanged)
            {
                UpdateNeedSave(String.Empty, e);
                UpdateSignalsGridView(String.Empty, e);
            }
        }

        void StopUpdate(object sender, EventArgs e)
        {
            StopUpdateSignalsGridView(String.Empty, e);
        }

        void ManageTimeouts(object sender, EventArgs e)
        {
            // Only a true result from the timeouts form asks for a save.
            if (mExternal.ManageTimeoutsForm())
            {
                UpdateNeedSave(String.Empty, e);
            }
        }

        #endregion [ Forms ]

        #region [ Meters ]

        void AddDevice(object sender, EventArgs e)
        {
            bool somethingChanged = (bool)((MyEventArgs)e).Args[0];
            MbusDevice dev = new MbusDevice((MbusDevice)sender);
            // The meter is in the list before its error signals are created.
            mExternal._mbusDevices.Add(dev);
            CreateVirtualErrorSignals(dev.Index);
            if (somethingChanged)
            {
                UpdateNeedSave(String.Empty, e);
                UpdateSignalsGridView(String.Empty, e);
            }
        }

        /// <summary>
        /// Deletes the meter's error signals (in descending order, so the positions still to be
        /// deleted stay valid), unbinds its other signals (255) and moves the signals of later
        /// meters down one meter.
        /// </summary>
        private void RemoveDevice(object sender, EventArgs e)
        {
            MbusDevice deletedDevice = new MbusDevice((MbusDevice)sender);
            bool somethingChanged = (bool)((MyEventArgs)e).Args[0];

            // General objects are kept; only this meter's virtual ones are deleted, highest
            // ConfigID first.
            List<MbusObject> deleteObjects = mExternal._mbusObjects.Where(x => x.IsVirtual && x.DeviceIndex == deletedDevice.Index && !x.IsGeneral).OrderByDescending(x => x.ConfigID).ToList();
            foreach (MbusObject d in deleteObjects)
            {
                DeleteObject(d.ConfigID);
            }
            mExternal.DeleteDevice(deletedDevice);

            // Each object is replaced by a changed copy. Example: removing meter 2 leaves objects
            // of meter 1 alone, unbinds those of meter 2 and moves those of meter 3 to 2; unbound
            // and general objects are not touched.
            for (int i = 0; i < mExternal._mbusObjects.Count; i++)
            {
                MbusObject temp = new MbusObject(mExternal._mbusObjects[i]);
                if (temp.DeviceIndex != ExternalMbus.NO_DEVICE && !temp.IsGeneral)
                {
                    if (temp.DeviceIndex == deletedDevice.Index)
                        temp.DeviceIndex = ExternalMbus.NO_DEVICE;
                    else if (temp.DeviceIndex > deletedDevice.Index)
                        temp.DeviceIndex--;
                }
                mExternal._mbusObjects[i] = temp;
            }

            if (somethingChanged)
            {
                UpdateNeedSave(String.Empty, e);
                UpdateSignalsGridView(String.Empty, e);
            }
        }

        #endregion [ Meters ]
    }
}
