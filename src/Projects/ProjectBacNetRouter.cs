/*
 * Wraps a BACnet router's settings object and a placeholder external side into a project, so the
 * application's project calls reach only the router settings. The constructor seeds default
 * settings and forwards the settings object's events through this project's events. Configuration
 * read, write and checks go to mInternal, and window edits come back through UpdateInfoInternal.
 * The signals grid and the gateway value lines are built from mInternal's _bacObjects list,
 * limited to the internal columns. mInternal, with its object list, is the one state that all
 * these paths share.
 */
using JalvirixComm;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// The BACnet router: a gateway that routes between its BACnet/IP network and its MS/TP
    /// network. Its settings are those of InternalBacNetRouter (device, BACnet/IP with its
    /// broadcast distribution table, MS/TP and the two network numbers); it has no external
    /// protocol, so its external side is an empty one.
    /// </summary>
    public class ProjectBacNetRouter : Project
    {
        public override event EventHandler UpdateSignalsGridView;
        /// <summary>
        /// Raised by UpdateThisSignal whenever mInternal reports a change to one of its objects.
        /// </summary>
        public override event EventHandler UpdateThisSignalGridView;
        /// <summary>
        /// Raised from two places: mInternal's own UpdateNeedSave, and UpdateInfoInternal when a
        /// window edit actually changes a value.
        /// </summary>
        public override event EventHandler UpdateNeedSave;

        /// <summary>
        /// Created once in the constructor and never replaced, so every method here works on the
        /// same settings and the same _bacObjects list.
        /// </summary>
        InternalBacNetRouter mInternal;
        NoExternalProtocol mExternal;

        public override CompId CompatibilityID { get { return CompId.IBOX_BAC_RTR; } }

        public ProjectBacNetRouter(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            // initializeForm is passed through, so the settings object can be built without a
            // window in the same cases as the base project.
            mInternal = new InternalBacNetRouter(initializeForm);
            mInternal.devName = "BACnet Router";
            mInternal.password = "";
            mInternal.devInstance = 0;
            // 47808 is the standard BACnet/IP UDP port. An edit of nb_udpPort later changes both
            // this value and the router's own BDT entry.
            mInternal.udpPort = 47808;
            mInternal.ipNetNumber = 1;
            mInternal.mstpNetNumber = 2;
            mInternal.maxMasters = 127;
            mInternal.maxInfoFrames = 1;
            mInternal.macAddress = 0;
            // baudRate holds an index into the cb_baudrate list, not a rate, as UpdateInfoInternal
            // shows. 0 selects the first entry.
            mInternal.baudRate = 0;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            // The lambda reads this project's event at the moment it is raised, so handlers
            // attached after construction still receive the internal settings' save requests.
            mInternal.UpdateNeedSave += (s, e) => UpdateNeedSave?.Invoke(s, e);
            mExternal = new NoExternalProtocol();
            OemCodes.Add(0);
        }

        #region Project file and configuration

        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// The router has no external block in the project file, so there is nothing to read.
        /// </summary>
        public override void ParseExternalProtocol(XmlNode node)
        {
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        /// <summary>
        /// The caller's node is returned unchanged, so the external element stays as the caller
        /// built it.
        /// </summary>
        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return node;
        }

        /// <summary>
        /// The router's configuration holds its settings only, none of its objects, so there is
        /// nothing to prepare.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            return true;
        }

        /// <summary>
        /// The internal protocol's node is the third of a configuration (after the general and
        /// length nodes).
        /// </summary>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            try
            {
                // A list with fewer than three elements throws ArgumentOutOfRangeException. A
                // third element that is not an XblNode throws InvalidCastException. Both are
                // caught below, logged, and reported as false.
                mInternal.UpdateBACNetParametersFromXBL((XblNode)XBLInfo[2]);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// The router's own entry of the broadcast distribution table follows the gateway's IP.
        /// </summary>
        public override bool ChangedIPDetected(string ip)
        {
            // Always reports success, whatever UpdateBBMDIP does with the address.
            mInternal.UpdateBBMDIP(ip);
            return true;
        }

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            // firstError stays -1 because the check covers only the router settings, never a row
            // of objects.
            firstError = -1;
            // CheckBacNetParams fills errorMessage through ref. isDHCP is passed on so the address
            // checks can depend on it.
            if (!mInternal.CheckBacNetParams(isDHCP, ref errorMessage))
            {
                error = ErrorCheckProject.GENERAL;
                return false;
            }
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        #endregion

        #region License

        /// <summary>
        /// The router has no licence levels: its objects are not limited.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            // Both licence methods ignore their arguments and set -1, which GetMaxSignals then
            // returns.
            mInternal.maxObjects = -1;
        }

        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            mInternal.maxObjects = -1;
        }

        public override int GetActiveSignals()
        {
            // Counts only active objects. For example, five objects of which two are inactive give
            // 3.
            return mInternal._bacObjects.Count(x => x.Active);
        }

        public override int GetMaxSignals()
        {
            return mInternal.maxObjects;
        }

        #endregion

        #region Windows

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        public override ExternalProtocol GetExternalProtocol()
        {
            return mExternal;
        }

        public override Form LoadInternalForm()
        {
            // The cast throws if the base returns a form of any other type.
            frmInternalBacnetRouter form = (frmInternalBacnetRouter)GetInternalForm();
            // Unsubscribing before subscribing keeps one handler per form when the same form is
            // loaded again. A second subscription would run every edit twice.
            form.UpdateInfo -= UpdateInfoInternal;
            form.UpdateInfo += UpdateInfoInternal;
            form.ShowObjectsInfo -= ShowObjectsInfo;
            form.ShowObjectsInfo += ShowObjectsInfo;
            return form;
        }

        private void ShowObjectsInfo(object sender, EventArgs e)
        {
            // The using block disposes the dialog after ShowDialog returns, because WinForms does
            // not dispose a modal form when it closes.
            using (frmObjectsInfo infoFrm = new frmObjectsInfo(mInternal))
            {
                infoFrm.StartPosition = FormStartPosition.CenterParent;
                infoFrm.ShowDialog();
            }
        }

        public override Form LoadExternalForm()
        {
            return GetExternalForm();
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            // A null comm object loads the window options without a gateway connection.
            // InitializeInternalComms passes a real one.
            mInternal.LoadFormOptions((Form)_form, null);
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
        }

        /// <summary>
        /// The router's window scans the BACnet networks through the gateway it is connected to.
        /// </summary>
        public override void InitializeInternalComms(V6CommObject commObject, Control _form)
        {
            mInternal.LoadFormOptions((Form)_form, commObject);
        }

        /// <summary>
        /// Takes an edit of the router's window into the router's settings.
        /// </summary>
        void UpdateInfoInternal(object sender, EventArgs e)
        {
            // The sender must be a Control, and the dispatch goes by its Name. An unknown name
            // leaves changed false, so no save request is raised.
            Control ctrl = (Control)sender;
            bool changed = false;
            switch (ctrl.Name)
            {
                case "tb_deviceName":
                    changed = mInternal.devName != ctrl.Text;
                    mInternal.devName = ctrl.Text;
                    break;
                case "tb_pwd":
                    changed = mInternal.password != ctrl.Text;
                    mInternal.password = ctrl.Text;
                    break;
                case "tb_devInstance":
                    // Empty or non-numeric text throws a FormatException, which is not caught
                    // here.
                    int instance = Convert.ToInt32(ctrl.Text);
                    changed = mInternal.devInstance != instance;
                    mInternal.devInstance = instance;
                    break;
                case "nb_udpPort":
                    // Casting the decimal Value to ushort drops any fractional part.
                    ushort port = (ushort)((NumericUpDown)ctrl).Value;
                    changed = mInternal.udpPort != port;
                    mInternal.udpPort = port;
                    // The router's own BDT entry keeps its UDP port.
                    mInternal.UpdateBBMDPort(port);
                    break;
                case "nb_ipNetNumber":
                    ushort ipNet = (ushort)((NumericUpDown)ctrl).Value;
                    changed = mInternal.ipNetNumber != ipNet;
                    mInternal.ipNetNumber = ipNet;
                    break;
                case "nb_mstpNetNumber":
                    ushort mstpNet = (ushort)((NumericUpDown)ctrl).Value;
                    changed = mInternal.mstpNetNumber != mstpNet;
                    mInternal.mstpNetNumber = mstpNet;
                    break;
                case "cb_networkRole":
                    // Only index 1 selects the BBMD role. Any other index, including -1 when
                    // nothing is selected, clears it.
                    bool isBBMD = ((ComboBox)ctrl).SelectedIndex == 1;
                    changed = mInternal.isBBMD != isBBMD;
                    mInternal.isBBMD = isBBMD;
                    break;
                case "dgv_bdt":
                    // The table is always treated as changed, because the grid's contents are not
                    // compared with the stored values.
                    mInternal.UpdateBDTValues((DataGridView)ctrl);
                    changed = true;
                    break;
                case "nb_maxMasters":
                    short masters = (short)((NumericUpDown)ctrl).Value;
                    changed = mInternal.maxMasters != masters;
                    mInternal.maxMasters = masters;
                    break;
                case "nb_maxFrames":
                    short frames = (short)((NumericUpDown)ctrl).Value;
                    changed = mInternal.maxInfoFrames != frames;
                    mInternal.maxInfoFrames = frames;
                    break;
                case "nb_macAddress":
                    int mac = (int)((NumericUpDown)ctrl).Value;
                    changed = mInternal.macAddress != mac;
                    mInternal.macAddress = mac;
                    break;
                case "cb_baudrate":
                    // The selected index is stored as it is, so -1 is stored when nothing is
                    // selected.
                    short baud = (short)((ComboBox)ctrl).SelectedIndex;
                    changed = mInternal.baudRate != baud;
                    mInternal.baudRate = baud;
                    break;
            }
            if (changed)
            {
                UpdateNeedSave?.Invoke(sender, e);
            }
        }

        #endregion

        #region Signals grid

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            // The visible columns come from the internal side only, since the external side has no
            // columns.
            mInternal.GetVisibleColumns(visibleCols, 0);
            return visibleCols;
        }

        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            return new List<DataGridViewColumn>();
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // Hides the automatic BACnet naming and instance-numbering controls, so the router's
            // objects cannot be renamed or renumbered in bulk.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            return control;
        }

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            rows = new List<DataGridViewRow>();
            try
            {
                for (int i = 0; i < mInternal._bacObjects.Count; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    // _externalProtocol comes from the base project. The row's cells come from
                    // object i in _bacObjects.
                    mInternal.PopulateRow(ref row, i, _externalProtocol);
                    // Inactive objects stay in the grid but are greyed out, cell by cell.
                    if (!mInternal._bacObjects[i].Active)
                    {
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            cell.Style.BackColor = Color.LightGray;
                        }
                    }
                    rows.Add(row);
                    ApplyRowVisualization(row, i);
                }
            }
            catch (Exception ex)
            {
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                // On any failure the rows built so far are discarded and rows is null, so the
                // caller gets either every row or none.
                rows = null;
                return false;
            }
            errorMessage = "";
            return true;
        }

        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            DataGridViewRow tempDataRow = new DataGridViewRow();
            // Cell 0 holds a 1-based number. For example, "4" gives configID 3, the object's
            // index.
            int configID = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            // Only the internal columns are copied into a detached row. The clone keeps each
            // cell's type, and the value is assigned explicitly so that SaveThisRow sees the
            // displayed data.
            for (int i = 0; i < mInternal.columnsCount; i++)
            {
                DataGridViewCell tempCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                tempCell.Value = oldDataRow.Cells[i].Value;
                tempDataRow.Cells.Add(tempCell);
            }
            mInternal.SaveThisRow(tempDataRow, configID);
        }

        public override void DeleteObject(int index)
        {
            // After the removal, every remaining object is replaced by a copy whose ConfigID and
            // ExternalID equal its new position. For example, deleting index 1 from objects 0, 1,
            // 2 leaves two objects renumbered 0 and 1.
            mInternal._bacObjects.RemoveAt(index);
            for (int i = 0; i < mInternal._bacObjects.Count; i++)
            {
                BACNetSrvObject update = new BACNetSrvObject(mInternal._bacObjects[i]);
                update.ConfigID = (short)i;
                update.ExternalID = (short)i;
                mInternal._bacObjects[i] = update;
            }
            // objectsCount is synced with the list, since it is not updated by RemoveAt.
            mInternal.objectsCount = mInternal._bacObjects.Count;
        }

        public override void UpdateConversionIndexes()
        {
        }

        public override bool IsFixedRows()
        {
            // The rows are fixed: the grid cannot add rows, and objects leave only through
            // DeleteObject.
            return true;
        }

        public override bool ImportAvailable()
        {
            return false;
        }

        public override bool ConversionsEnabled()
        {
            return false;
        }

        public override bool CheckWriteEnabledExternal(int index)
        {
            return false;
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // Columns at or beyond columnsCount always allow a change across several rows.
            // Internal columns follow CheckColumnMultiselect.
            return columnIndex >= mInternal.columnsCount || mInternal.CheckColumnMultiselect(columnIndex);
        }

        public override bool IsEnabledObject(int objectID)
        {
            return true;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex);
        }

        public override DataGridViewRow CheckExternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return tempDataRow;
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            RowValidation result;
            // The same column boundary applies here: external columns accept any value, and
            // internal ones are checked by mInternal.
            if (colIndex < mInternal.columnsCount)
            {
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out result, null);
            }
            return true;
        }

        void UpdateThisSignal(object sender, EventArgs e)
        {
            UpdateThisSignalGridView?.Invoke(sender, e);
        }

        #endregion

        #region Gateway values

        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Trailing CR and LF are trimmed before parsing. The internal call takes value
                // before id. On failure, id and value are set to -1 and optParam is left as it
                // was.
                mInternal.ParseInternalChangeOfValue(line.TrimEnd('\r', '\n'), ref value, ref id, ref optParam);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                id = -1;
                value = -1;
            }
        }

        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // An empty string is returned both for columns outside the internal range and on
                // any failure, so callers cannot tell the two cases apart.
                return columnIndex < mInternal.columnsCount ? mInternal.CreateInternalUpdateValueLine(value, objConfigId, priority) : "";
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                return columnIndex < mInternal.columnsCount ? mInternal.CreateInternalAskValueLine(objConfigID) : "";
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return "";
            }
        }

        public override string[] CreateAskValueLines(int objConfigID)
        {
            // Always asks with column 0, so a line is built whenever the internal side has at
            // least one column, and one object gives exactly one line.
            return new[] { CreateAskValueLine(0, objConfigID) };
        }

        #endregion

        /// <summary>
        /// The external side of a project that has none: no signal columns, an empty window and
        /// an empty block in the configuration.
        /// </summary>
        private class NoExternalProtocol : ExternalProtocol
        {
            private Form _form;

            /// <summary>
            /// The form is created lazily and recreated once it has been disposed, so a closed
            /// window is never shown again.
            /// </summary>
            public override Form GetMyForm()
            {
                if (_form == null || _form.IsDisposed)
                {
                    _form = new Form();
                }
                return _form;
            }

            public override List<DataGridViewColumn> GetExternalCols()
            {
                return new List<DataGridViewColumn>();
            }

            public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
            {
                messageError = "";
                // The empty external block is tagged External_Protocol.DUMMY. Its length and data
                // are then filled in by the parser, so the configuration still carries an external
                // node.
                externalNode = new XblNode((uint)External_Protocol.DUMMY, 0, null, true);
                XBLParser.UpdateNodeLenghtAndData(ref externalNode);
                return true;
            }

            public override string GetTabName()
            {
                // The external tab is titled "-" because there is nothing to show on it.
                return "-";
            }

            public override string GetPrefix()
            {
                return "";
            }

            public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
            {
                return oldDataRow;
            }

            public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
            {
            }

            public override bool GetWriteEnabled(int index)
            {
                return false;
            }

            public override bool SortByNumber(int index)
            {
                return false;
            }

            /// <summary>
            /// Every value is accepted, which matches the absence of external columns to validate.
            /// </summary>
            public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
            {
                errorMessage = "";
                error = RowValidation.OK;
                return true;
            }
        }
    }
}
