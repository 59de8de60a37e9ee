/*
 * Holds the BACnet client side of a project and connects it to the external configuration form.
 * LoadExternalForm subscribes the device handlers. Those handlers add, replace or remove entries
 * of mExternal._bacDevices, then raise UpdateNeedSave and UpdateSignalsGridView. Grid methods
 * split each row at InternalColumnsCount, giving the leading cells to mInternal and the rest to
 * mExternal, and look up the row's object in mExternal._bacObjects by the same index.
 * LoadExternalConfigOptions passes on _mComm, which stays null until InitializeExternalComms
 * stores it.
 */
using JalvirixComm;
using QuameTix.Common;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// A project whose external protocol is a BACnet client: row i of the signals grid is the
    /// internal object i joined with mExternal._bacObjects[i]. The subclasses for each internal
    /// protocol (KNX, Modbus server) keep what their side needs.
    /// </summary>
    public abstract class ProjectBacnetClient : Project
    {
        /// <summary>
        /// Never assigned in this class, so it is null until something else sets it, and every
        /// override below dereferences it.
        /// </summary>
        internal ExternalBacNet mExternal;
        /// <summary>
        /// Communication object stored by InitializeExternalComms and handed to LoadFormOptions.
        /// </summary>
        private V6CommObject _mComm;

        /// <summary>
        /// C# lets an event be raised only inside the class that declares it, so subclasses raise
        /// these through the protected forwarders at the end.
        /// </summary>
        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler AutoEnumColMainHandler;

        protected ProjectBacnetClient(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
        }

        /// <summary>
        /// Number of grid columns owned by the internal protocol; the external columns start at
        /// this index, which UpdateObjectsFromRowInfo, ModifyMoveRow and ValidateCell rely on.
        /// </summary>
        protected abstract int InternalColumnsCount { get; }

        /// <summary>
        /// Called by CreateDevice after the device has been appended to _bacDevices.
        /// </summary>
        protected abstract void CreateDeviceVirtualSignals(BACnetDevice device);

        protected abstract void AddObjects(object sender, EventArgs e);

        protected abstract void IntializeAllDevices(object sender, EventArgs e);

        #region Project file and configuration

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        /// <summary>
        /// The BACnet client settings come back from the external protocol node, the fourth of a
        /// configuration.
        /// </summary>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            try
            {
                // Index 3 is cast to XblNode; a shorter list or another element type throws, which
                // is logged and reported as false.
                mExternal.UpdateBACNetParametersFromXBL((XblNode)XBLInfo[3]);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        public override bool ChangedIPDetected(string ip)
        {
            // Always reports success; the new address only reaches the BBMD setting of the
            // external side.
            mExternal.UpdateBBMDIP(ip);
            return true;
        }

        #endregion

        #region License

        internal static string GetLicenseComment(string license)
        {
            // Example: "600" gives an empty string and "500" gives "-". Convert.ToInt32 throws on
            // a non-numeric string, and nothing here catches it.
            return new[] { 100, 250, 600, 1200, 3000 }.Contains(Convert.ToInt32(license)) ? "" : "-";
        }

        #endregion

        #region Windows

        public override Form LoadExternalForm()
        {
            // The cast throws if GetExternalForm returns another form type.
            frmExternalBacnet form = (frmExternalBacnet)GetExternalForm();
            form.UpdateInfo += UpdateInfoExternal;
            form.ModifyDevice += ModifyDevice;
            form.CreateDevice += CreateDevice;
            form.RemoveDevice += RemoveDevice;
            form.ModifyDeviceUpdate += ModifyDeviceUpdate;
            form.AddObjects += AddObjects;
            form.IntializeAllDevices += IntializeAllDevices;
            // With TopLevel false the form can be hosted inside another control, which it fills
            // through Dock Fill.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            mExternal.LoadFormOptions((frmExternalBacnet)_form, _mComm);
        }

        public override void InitializeExternalComms(V6CommObject commObject, Control _form)
        {
            frmExternalBacnet form = (frmExternalBacnet)_form;
            _mComm = commObject;
            form.InitializeComms(_mComm);
            // The licence shown by the form is the external side's maxDevices.
            form.InitializeLicense(mExternal.maxDevices);
        }

        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            // The external side reports through two flags whether anything needs saving and
            // whether the grid must be rebuilt; each event fires only when its flag is set.
            bool changed = false;
            bool signalsChanged = false;
            mExternal.UpdateInfoExternal(sender, e, ref changed, ref signalsChanged);
            if (changed)
                UpdateNeedSave?.Invoke(sender, e);
            if (signalsChanged)
                UpdateSignalsGridView?.Invoke("", e);
        }

        #endregion

        #region Devices

        /// <summary>
        /// A new device gets its communication error signal.
        /// </summary>
        private void CreateDevice(object sender, EventArgs e)
        {
            // A new BACnetDevice is built from the sender and stored instead of the sender itself.
            BACnetDevice newDevice = new BACnetDevice((BACnetDevice)sender);
            // When Args[0] is false, neither event is raised here.
            bool needsUpdate = (bool)((MyEventArgs)e).Args[0];
            mExternal._bacDevices.Add(newDevice);
            // Runs after Add, so the device is already in _bacDevices when its virtual signals are
            // created.
            CreateDeviceVirtualSignals(newDevice);
            if (needsUpdate)
            {
                UpdateNeedSave?.Invoke("", e);
                UpdateSignalsGridView?.Invoke("", e);
            }
        }

        private void ModifyDeviceUpdate(object sender, MyEventArgs e)
        {
            BACnetDevice newDevice = new BACnetDevice((BACnetDevice)sender);
            // Args[0] is the device's position and Args[1] the refresh flag; a position at or past
            // the end of the list is ignored instead of throwing.
            int index = (int)e.Args[0];
            bool needsUpdate = (bool)e.Args[1];
            if (index >= mExternal._bacDevices.Count)
                return;
            mExternal._bacDevices[index] = newDevice;
            if (needsUpdate)
            {
                UpdateSignalsGridView?.Invoke("", e);
                UpdateNeedSave?.Invoke("", e);
            }
        }

        private void ModifyDevice(object sender, EventArgs e)
        {
            int index = (int)((MyEventArgs)e).Args[0];
            // Unlike ModifyDeviceUpdate, the index is not range-checked, UpdateNeedSave is always
            // raised and the grid is never refreshed.
            mExternal._bacDevices[index] = new BACnetDevice((BACnetDevice)sender);
            UpdateNeedSave?.Invoke("", e);
        }

        /// <summary>
        /// Removes the device with its communication error signal; its objects are left without a
        /// device and the objects of later devices follow their device's new index.
        /// </summary>
        private void RemoveDevice(object sender, EventArgs e)
        {
            BACnetDevice device = new BACnetDevice((BACnetDevice)sender);
            bool needsUpdate = (bool)((MyEventArgs)e).Args[0];
            // Runs before DeleteDevice, while the objects still carry the removed device's index,
            // so they can be found by DeviceIndex.
            DeleteDeviceVirtualSignals(device);
            mExternal.DeleteDevice(device);
            // Example: removing device 1 sets the objects of device 1 to -1, makes the objects of
            // device 2 belong to device 1, and leaves device 0 alone. Each object is replaced by a
            // new copy rather than edited in place.
            for (int i = 0; i < mExternal._bacObjects.Count; i++)
            {
                BACNetClientObject obj = new BACNetClientObject(mExternal._bacObjects[i]);
                if (obj.DeviceIndex == device.Index)
                    obj.DeviceIndex = -1;
                else if (obj.DeviceIndex > device.Index)
                    obj.DeviceIndex--;
                mExternal._bacObjects[i] = obj;
            }
            if (needsUpdate)
            {
                UpdateNeedSave?.Invoke("", e);
                UpdateSignalsGridView?.Invoke("", e);
            }
        }

        /// <summary>
        /// Deletes from the highest ConfigID down, because DeleteObject renumbers the rows after the
        /// one deleted.
        /// </summary>
        protected void DeleteDeviceVirtualSignals(BACnetDevice device)
        {
            // ToList takes the matches before anything is deleted, so the loop does not enumerate
            // _bacObjects while DeleteObject changes it. Example: virtual rows 3 and 7 are deleted
            // as 7, then 3, so id 3 still names the right row.
            foreach (BACNetClientObject obj in mExternal._bacObjects.Where(x => x.DeviceIndex == device.Index && x.IsVirtual).OrderByDescending(x => x.ConfigID).ToList())
            {
                DeleteObject(obj.ConfigID);
            }
        }

        #endregion

        #region Signals

        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            // Cell 0 holds the 1-based object number, so index is 0-based. The row is split at
            // InternalColumnsCount, internal cells first, then mExternal.columnsCount external
            // cells.
            int index = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            mInternal.SaveThisRow(CopyCells(oldDataRow, 0, InternalColumnsCount), index);
            mExternal.SaveThisRow(CopyCells(oldDataRow, InternalColumnsCount, mExternal.columnsCount), index);
        }

        public override Color GetRowForeColor(int objectIndex)
        {
            // objectIndex is used directly as a position in _bacObjects.
            return mExternal.IsEnabledDevice(mExternal._bacObjects[objectIndex]) ? Color.Black : JalvirixColors.FORE_CELL_DISABLED;
        }

        public override void ModifyMoveRow(DataGridViewRow dataGridViewRow, DataGridViewRow prevRow)
        {
            // Swaps both the id in cell 0 and its external copy at InternalColumnsCount, so both
            // halves of each row keep the same number after a move.
            object id = dataGridViewRow.Cells[0].Value;
            dataGridViewRow.Cells[0].Value = prevRow.Cells[0].Value;
            dataGridViewRow.Cells[InternalColumnsCount].Value = prevRow.Cells[0].Value;
            prevRow.Cells[0].Value = id;
            prevRow.Cells[InternalColumnsCount].Value = id;
        }

        public override bool IsEnabledObject(int objectID)
        {
            return mExternal.IsEnabledDevice(mExternal._bacObjects[objectID]);
        }

        /// <summary>
        /// A border separates the objects of two devices.
        /// </summary>
        public override bool IncludeTableBorder(int objIndex, int lastIndex)
        {
            // Out-of-range positions give false, including -1 for the first row. Example: objects
            // 4 and 5 belonging to devices 0 and 1 give true.
            if (objIndex >= mExternal._bacObjects.Count || lastIndex < 0)
                return false;
            return mExternal._bacObjects[objIndex].DeviceIndex != mExternal._bacObjects[lastIndex].DeviceIndex;
        }

        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            // With HideDisabledRows off every row is shown; otherwise only rows whose device is
            // enabled.
            row.Visible = !HideDisabledRows || mExternal.IsEnabledDevice(mExternal._bacObjects[objCfgId]);
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            RowValidation result;
            // The column is rebased for the external side. Example: with 6 internal columns, grid
            // column 8 is external column 2. Columns past both sides are accepted.
            if (colIndex < InternalColumnsCount)
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out result);
            if (colIndex < InternalColumnsCount + mExternal.columnsCount)
                return mExternal.CheckAllowedValue(colIndex - InternalColumnsCount, formattedValue, out errorMessage, out result);
            return true;
        }

        /// <summary>
        /// Protected forwarders let subclasses raise this class's events.
        /// </summary>
        protected void UpdateSignals(object sender, EventArgs e)
        {
            UpdateSignalsGridView?.Invoke("", e);
        }

        protected void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            UpdateNeedSave?.Invoke("", e);
        }

        protected void UpdateThisSignal(object sender, EventArgs e)
        {
            UpdateThisSignalGridView?.Invoke(sender, e);
        }

        protected void AutoEnumRegistersHandler(object sender, EventArgs e)
        {
            AutoEnumColMainHandler?.Invoke(sender, e);
        }

        #endregion
    }
}
