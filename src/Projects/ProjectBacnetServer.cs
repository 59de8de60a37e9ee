/*
 * Makes a BACnet server project by giving project-file reading and writing, license counts, grid
 * edits and the internal settings form to one InternalBacNet instance. It passes that instance's
 * events on as this project's grid-refresh and need-save events. The constructor wires those
 * events first, so later changes on the BACnet side reach the UI. A grid row is split at the
 * internal column count, and signal i pairs BacObjects[i] with the external signal at index i.
 * Handlers that change objects raise both refresh and need-save.
 */
using QuameTix.Common;
using QuameTix.JalvirixUtils;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// A BACnet server project whose signal i is BacObjects[i] of the BACnet server and the
    /// signal at the same position of the external protocol. The subclasses for each external
    /// protocol (LON, Modbus master, PROFINET) keep what their side needs.
    /// </summary>
    public abstract class ProjectBacnetServer : Project
    {
        /// <summary>
        /// Every member reads or replaces BacObjects through this field, so assigning a new
        /// instance after construction would drop the event wiring set up below.
        /// </summary>
        public InternalBacNet mInternal;

        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;

        protected ProjectBacnetServer(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            mInternal = new InternalBacNet(initializeForm);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.UpdateNeedSave += UpdateNeedSaveProtocol;
            // Both grid events of the BACnet side go to the same handler, so either one raises the
            // single project-level refresh.
            mInternal.UpdateSignalsGridView += UpdateSignals;
            OemCodes.Add(0);
        }

        #region Project file

        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        #endregion

        #region XBL

        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            // Only the BACnet side is reordered, so the external signal at each index now pairs
            // with whichever object sorts there. OrderBy is stable, so objects with equal ConfigID
            // keep their relative order.
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            return true;
        }

        #endregion

        #region License

        public override int GetActiveSignals()
        {
            // Only active objects count toward the license, while GetMaxSignals gives the limit.
            return mInternal.BacObjects.Count(x => x.Active);
        }

        public override int GetMaxSignals()
        {
            return mInternal.maxObjects;
        }

        #endregion

        #region Signals grid

        protected void UpdateSignals(object sender, EventArgs e)
        {
            // An empty string is passed as sender, so listeners can't tell which BACnet event
            // caused the refresh.
            UpdateSignalsGridView?.Invoke("", e);
        }

        protected void UpdateThisSignal(object sender, EventArgs e)
        {
            // The sender must be a CellModificationModel, or the cast throws InvalidCastException.
            UpdateThisSignalGridView?.Invoke((CellModificationModel)sender, e);
        }

        protected void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            UpdateNeedSave?.Invoke("", e);
        }

        /// <summary>
        /// Splits a grid row at the internal column count and saves each part into signal i (cell
        /// 0 holds i + 1).
        /// </summary>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            // Cell 0 is one-based: a row showing 5 saves to signal 4.
            int index = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            int internalCount = mInternal.GetInternalCols().Count;
            mInternal.SaveThisRow(CopyCells(oldDataRow, 0, internalCount), index);
            // With 6 internal and 4 external columns, cells 0 to 5 go to the BACnet side and cells
            // 6 to 9 to the external side, both at the same index.
            mExternal.SaveThisRow(CopyCells(oldDataRow, internalCount, mExternal.GetExternalCols().Count), index);
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            control.AutoBacNameEnabledChanged += UpdateAutoBacName;
            control.AutoEnumBacInstance += AutoEnumBacInstance;
            control.cb_autoBacName.Checked = mInternal.AutoBacName;
            // The ASCII-string option is hidden for this project type.
            control.cb_autoASCIIString.Visible = false;
            return control;
        }

        protected void UpdateAutoBacName(object sender, EventArgs e)
        {
            // The sender must be the CheckBox. Its state is stored before names are regenerated,
            // so UpdateBacName and later saves see the same setting.
            mInternal.AutoBacName = ((CheckBox)sender).Checked;
            mInternal.UpdateBacName(mInternal.AutoBacName);
            UpdateSignalsGridView?.Invoke("", e);
            UpdateNeedSave?.Invoke(sender, e);
        }

        protected void AutoEnumBacInstance(object sender, EventArgs e)
        {
            // The sender carries the numbering parameters, so StartIndex and Increment decide
            // every instance number.
            AutoEnumStruct autoEnum = (AutoEnumStruct)sender;
            mInternal.AutoEnumBACInstance(autoEnum.StartIndex, autoEnum.Increment);
            UpdateSignalsGridView?.Invoke("", e);
            UpdateNeedSave?.Invoke(sender, e);
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex);
        }

        #endregion

        #region Forms

        public override Form LoadInternalForm()
        {
            frmInternalBacnet form = (frmInternalBacnet)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            form.ManageMultistateValues += (s, e) => mInternal.ManageMultistateValues();
            form.ManageBinaryValues += (s, e) => mInternal.ManageBinaryValues();
            form.ManageNotificationClass += (s, e) => mInternal.ManageNotificationClass();
            form.ManageCalendars += (s, e) => mInternal.ManageCalendars();
            form.ManageSchedulers += (s, e) => mInternal.ManageSchedules();
            form.ManageTrendLogs += (s, e) => mInternal.ManageTrendLogs();
            form.ShowObjectsInfo += ShowObjectsInfo;
            // TopLevel false lets the form be hosted inside another control, where Dock.Fill sizes
            // it to that control.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        private void ShowObjectsInfo(object sender, EventArgs e)
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (frmObjectsInfo infoFrm = new frmObjectsInfo(mInternal))
            {
                infoFrm.StartPosition = FormStartPosition.CenterParent;
                infoFrm.ShowDialog();
            }
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool changed = false;
            bool updateGrid = false;
            // The BACnet side sets the flags, so neither event is raised when nothing changed.
            mInternal.UpdateInfoInternal(sender, e, ref changed, ref updateGrid);
            if (changed)
            {
                UpdateNeedSave?.Invoke(sender, e);
            }
            if (updateGrid)
            {
                UpdateSignalsGridView?.Invoke("", e);
            }
        }

        #endregion

        #region Devices

        protected void RefreshAfterDeviceChange(MyEventArgs e)
        {
            // Args[0] must be a bool. When it is false, nothing is refreshed or marked for saving.
            if ((bool)e.Args[0])
            {
                UpdateNeedSave?.Invoke("", e);
                UpdateSignalsGridView?.Invoke("", e);
            }
        }

        /// <summary>
        /// Puts prefix in front of the BACnet name of signal index (template import); a name longer
        /// than the BACnet limit is cut and askTruncateName set.
        /// </summary>
        internal void PrefixObjectName(int index, string prefix, ref bool askTruncateName)
        {
            // Prefix "AHU1" and name "Temp" give "AHU1_Temp". A result longer than
            // MAX_BACNAME_LENGTH keeps only its first MAX_BACNAME_LENGTH characters.
            string name = prefix + "_" + mInternal.BacObjects[index].Name;
            if (name.Length > InternalBacNet.MAX_BACNAME_LENGTH)
            {
                // The flag is only ever set here, never cleared, so a caller looping over many
                // objects learns whether any name was cut.
                askTruncateName = true;
                name = name.Substring(0, InternalBacNet.MAX_BACNAME_LENGTH);
            }
            mInternal.BacObjects[index].Name = name;
        }

        #endregion
    }
}
