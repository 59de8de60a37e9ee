/*
 * Combines a Modbus server-side protocol object (mInternal) and a router-side protocol object
 * (mExternal) into one project. It forwards XML parsing and serialization to each side, builds the
 * signal grid rows and creates eight fixed read-only counter signals on both sides. Before the
 * binary node is built, PreXBLActions copies the enabled objects into enabled lists, links each
 * pair through externalID and then builds the conversion tables. Form change events write settings
 * straight into the two protocol objects and raise UpdateNeedSave only when a value changed.
 * Edits, deletions, moves and conversion edits rely on index i of the internal object list and
 * index i of the external object list describing the same signal.
 */
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.MB.Router;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Protocols;
using QuameTix.Properties;
using Newtonsoft.Json.Linq;

namespace QuameTix.Projects
{
    /// <summary>
    /// Project type reporting CompId.IBOX_MBS_ROUTER; every protocol-specific operation is
    /// delegated to one or both of the two protocol objects below.
    /// </summary>
    public class ProjectMBSRouter : Project
    {
        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;

        /// <summary>
        /// Server-side settings and the full MbsObject list; its list index is the shared signal
        /// index used throughout this class.
        /// </summary>
        InternalMbs mInternal;
        /// <summary>
        /// Router-side settings and the MbsRouterObject list, kept parallel to mInternal.MbsObjects
        /// so that the same index means the same signal on both sides.
        /// </summary>
        ExternalMBSRouter mExternal;

        public override event EventHandler AutoEnumColMainHandler;
        public override CompId CompatibilityID { get { return CompId.IBOX_MBS_ROUTER; } }

        const string ERROR_MAXOBJECTS = "MAXOBJECTS";

        /// <summary>
        /// Length passed to every fixed signal created in InitializeSignals.
        /// </summary>
        public const int MAX_LENGTH_STRING = 32;
        public const int MAX_LENGTH_PWD = 20;

        /// <summary>
        /// Creates both protocol objects and wires their grid events to this project's relays. Both
        /// sides' UpdateObjectInDataGridView go to UpdateThisSignal, so a cell change on either
        /// side refreshes a single row. initializeForm is passed to the base and to both protocol
        /// objects.
        /// </summary>
        public ProjectMBSRouter(Internal_Protocol _internal, External_Protocol _external, Boolean initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            mInternal = new InternalMbs(false, initializeForm);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumRegistersHandler += AutoEnumRegistersHandler;
            mExternal = new ExternalMBSRouter(initializeForm, true);
            mExternal.UpdateObjectInDataGridView += UpdateThisSignal;
            // Registers OEM code 0 in the base project's list.
            OemCodes.Add(0);
        }

        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            return mInternal.CreateInternalXBLNode(out internalNode, out messageError);
        }

        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            return mExternal.CreateExternalXBLNode(out externalNode, out messageError);
        }

        /// <summary>
        /// Rebuilds the enabled lists on every call, so repeated builds do not pile up entries, and
        /// then links them in two passes. Example: if objects 0, 3 and 5 are enabled, their
        /// internal copies get externalID 0, 1 and 2. If sorting by address then puts the copy of
        /// object 5 first, external entry 2 gets externalID 0. Any exception is logged and returned
        /// as the resource error message with false.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // Both enabled lists start empty so that their indexes grow together in the loop
                // below.
                mInternal.EnabledMbsObjects = new List<MbsObject>();
                mExternal._enabledMbsObjects = new List<MbsRouterObject>();

                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    if (mInternal.MbsObjects[i].isEnabled)
                    {
                        // A new MbsObject is built from the source, and externalID is set on it;
                        // the entry in MbsObjects is not replaced here.
                        MbsObject temp = new MbsObject(mInternal.MbsObjects[i]);
                        // Before sorting, externalID is the index that the partner object is about
                        // to get in the external enabled list, because both lists get exactly one
                        // Add per enabled object.
                        temp.externalID = (Int16)mInternal.EnabledMbsObjects.Count;
                        mInternal.EnabledMbsObjects.Add(temp);
                        // Takes the external object at the same index i, which relies on the two
                        // full lists being parallel.
                        mExternal._enabledMbsObjects.Add(mExternal._mbsObjects[i]);
                    }
                }
                // LINQ OrderBy is a stable sort, so sorting by bit and then by address leaves the
                // list ordered by address, with ties ordered by bit. Swapping the two lines would
                // change the result.
                mInternal.EnabledMbsObjects = mInternal.EnabledMbsObjects.OrderBy(x => x.bit).ToList();
                mInternal.EnabledMbsObjects = mInternal.EnabledMbsObjects.OrderBy(x => x.address).ToList();

                for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
                {
                    // After sorting, externalID still holds the pre-sort position, which is the
                    // partner's index in the external enabled list.
                    int configID = mInternal.EnabledMbsObjects[i].externalID;
                    if (configID != -1)
                    {
                        // The external entry is replaced by a new object whose externalID is the
                        // internal object's sorted position, so each side now points at the
                        // other's index.
                        MbsRouterObject oribacObject = new MbsRouterObject(mExternal._enabledMbsObjects[configID]);
                        oribacObject.externalID = (Int16)i;
                        mExternal._enabledMbsObjects[configID] = oribacObject;
                    }
                }

                // Must run after the linking above, because the external loop in
                // CreateConversionsTable uses externalID to index the sorted internal enabled
                // list.
                CreateConversionsTable();
            }
            catch (Exception exc)
            {
                JalvirixLog.WriteError(exc);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the shared conversion lists and gives every enabled object on both sides a
        /// conversionID. The ID is 255 when no conversion applies; otherwise it is the value
        /// returned by CreateConversionList, which receives activeConversions so that it can add
        /// entries to that list.
        /// </summary>
        void CreateConversionsTable()
        {
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();

            //Create Internal Conversions
            for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
            {
                // Default stored when the object has neither filters nor operations; it is
                // narrowed to Int16 below.
                int conversionID = 255;
                if (mInternal.EnabledMbsObjects[i].filterIDs.Count > 0 || mInternal.EnabledMbsObjects[i].operationIDs.Count > 0)
                {
                    conversionID = JalvirixConversion.CreateConversionList(mInternal.EnabledMbsObjects[i].filterIDs,
                                                                          mInternal.EnabledMbsObjects[i].operationIDs,
                                                                          mFilters, mOperations, activeConversions);
                }

                // The updated object is written back into the enabled list at the same index, so
                // the position set in PreXBLActions is kept.
                MbsObject mbsObject = new MbsObject(mInternal.EnabledMbsObjects[i]);
                mbsObject.conversionID = (Int16)conversionID;
                mInternal.EnabledMbsObjects[i] = mbsObject;
            }

            //Create External Conversions
            for (int i = 0; i < mExternal._enabledMbsObjects.Count; i++)
            {
                int conversionID = 255;
                // After PreXBLActions, externalID is the index of this object's partner in
                // mInternal.EnabledMbsObjects.
                int configID = mExternal._enabledMbsObjects[i].externalID;

                //external object or internal object has some conversion
                if (mExternal._enabledMbsObjects[i].filterIDs.Count > 0 ||
                    mExternal._enabledMbsObjects[i].operationIDs.Count > 0 ||
                    mInternal.EnabledMbsObjects[configID].filterIDs.Count > 0)
                {
                    conversionID = JalvirixConversion.CreateConversionList(mExternal._enabledMbsObjects[i].filterIDs,
                                                                          mExternal._enabledMbsObjects[i].operationIDs,
                                                                          mFilters, mOperations, activeConversions);
                }

                MbsRouterObject mbsObjecte = new MbsRouterObject(mExternal._enabledMbsObjects[i]);
                mbsObjecte.conversionID = (Int16)conversionID;
                mExternal._enabledMbsObjects[i] = mbsObjecte;
            }
        }

        /// <summary>
        /// No post-build step for this project; it always succeeds with an empty message.
        /// </summary>
        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            return true;
        }

        /// <summary>
        /// No license handling for this project; this override and SetManualLicense both do
        /// nothing.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
        }

        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
        }

        /// <summary>
        /// Counts enabled objects in the full internal list rather than the enabled list, so the
        /// count is current before PreXBLActions has run.
        /// </summary>
        public override int GetActiveSignals()
        {
            int count = 0;
            foreach (MbsObject _object in mInternal.MbsObjects)
            {
                if (_object.isEnabled)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The signal limit comes from the internal protocol object.
        /// </summary>
        public override int GetMaxSignals()
        {
            return mInternal.MaxObjects;
        }

        /// <summary>
        /// Relays the internal grid refresh with an empty string as the sender.
        /// </summary>
        void UpdateSignals(Object sender, EventArgs e)
        {
            this.UpdateSignalsGridView("", e);
        }

        void UpdateThisSignal(Object sender, EventArgs e)
        {
            // The sender must be a CellModificationModel, otherwise the cast throws
            // InvalidCastException; both protocol objects raise this event.
            CellModificationModel changedObject = (CellModificationModel)sender;
            this.UpdateThisSignalGridView(changedObject, e);
        }

        /// <summary>
        /// Passes the internal auto-enumeration request on with its original sender and arguments.
        /// </summary>
        void AutoEnumRegistersHandler(Object sender, EventArgs e)
        {
            this.AutoEnumColMainHandler.Invoke(sender, e);
        }

        /// <summary>
        /// Makes seven internal columns read-only whatever indexChanged and rowIndex are; every
        /// other column keeps its editable state.
        /// </summary>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            dataGridViewRow.Cells[mInternal.COL_CONFIGID].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_LENBITS].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_FORMAT].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_ADDRESS].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_BIT].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_RW].ReadOnly = true;

            return dataGridViewRow;
        }

        /// <summary>
        /// Builds one row per internal object index i through mInternal.PopulateRow, locks the
        /// fixed columns, colours the cells and then applies the base row visualization. Any
        /// exception gives null rows, false, and the resource message followed by the exception
        /// text.
        /// </summary>
        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<string[]> internalList = new List<string[]>();
            List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();
            string[] tempList = new string[mInternal.columnsCount];

            try
            {
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    DataGridViewRow dataGridViewRow = new DataGridViewRow();
                    mInternal.PopulateRow(ref dataGridViewRow, i, false);
                    CheckThisRowSpecific(dataGridViewRow, -1);
                    foreach (var cell in dataGridViewRow.Cells)
                    {
                        // Virtual objects get the virtual background on every cell. For other
                        // objects the row is painted white when cell 1 converts to true;
                        // Convert.ToBoolean of null is false, so rows with an empty cell 1 keep
                        // their style.
                        if (mInternal.MbsObjects[i].isVirtual)
                        {
                            ((DataGridViewCell)cell).Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        }
                        else if (Convert.ToBoolean(dataGridViewRow.Cells[1].Value))
                        {
                            ((DataGridViewCell)cell).Style.BackColor = Color.White;
                        }
                    }
                    dataGridViewRows.Add(dataGridViewRow);
                    // Called after the row is added to the result list, with the same object index
                    // i.
                    ApplyRowVisualization(dataGridViewRow, i);
                }
            }
            catch (Exception excp)
            {
                errorMessage = Properties.Resources.message_errorDataGrid + excp.Message;
                rows = null;
                return false;
            }

            rows = dataGridViewRows;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Appends a text-button cell that shows "Enabled" when either side of object i has filters
        /// or operations, otherwise "-". Clicking the cell opens the conversion dialog for the
        /// selected row.
        /// </summary>
        void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextButtonCell extraCell = new DataGridViewTextButtonCell();
            extraCell = new DataGridViewTextButtonCell();
            extraCell.ButtonClickHandler = (object o, TextButton.TextButtonEventArgs e) =>
            {
                // The grid is found two parents above the button control, and the row comes from
                // its first selected cell. Column 0 holds a 1-based number, so a value of 3
                // selects object index 2. This overwrites the captured i.
                DataGridViewCell cell = ((DataGridView)((Control)o).Parent.Parent).SelectedCells[0];
                i = Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1;
                ConversionObject intConversion = JalvirixConversion.GetConversionObject(mInternal.MbsObjects[i]);
                ConversionObject extConversion = JalvirixConversion.GetConversionObject(mExternal._mbsObjects[i]);
                using (frmSelectConversion frmSelectConversion = new frmSelectConversion(mFilters, mOperations, intConversion, extConversion, Internal_Protocol.MBS, External_Protocol.MBSROUTER))
                {
                    frmSelectConversion.ShowDialog();
                    if (frmSelectConversion.saveResults)
                    {
                        // Both sides are replaced only when the dialog reports saveResults. The
                        // cell text then follows the same rule as the initial value: internal
                        // conversions first, then external, otherwise "-".
                        mInternal.MbsObjects[i] = JalvirixConversion.ReplaceConversions(mInternal.MbsObjects[i], frmSelectConversion.InternalObject);
                        mExternal._mbsObjects[i] = JalvirixConversion.ReplaceConversions(mExternal._mbsObjects[i], frmSelectConversion.ExternalObject);
                        if (frmSelectConversion.InternalObject.filterIDs.Count != 0 || frmSelectConversion.InternalObject.operationIDs.Count != 0)
                        {
                            e.Text = "Enabled";
                        }
                        else if (frmSelectConversion.ExternalObject.filterIDs.Count != 0 || frmSelectConversion.ExternalObject.operationIDs.Count != 0)
                        {
                            e.Text = "Enabled";
                        }
                        else
                        {
                            e.Text = "-";
                        }
                        // Save is requested with an empty string as the sender, after both objects
                        // have been replaced.
                        this.UpdateNeedSave("", e);
                    }
                }
                // The click is marked handled whether or not the dialog saved anything.
                e.Handled = true;
                return;
            };
            if (mInternal.MbsObjects[i].filterIDs.Count != 0 || mInternal.MbsObjects[i].operationIDs.Count != 0)
            {
                extraCell.Value = "Enabled";
            }
            else if (mExternal._mbsObjects[i].filterIDs.Count != 0 || mExternal._mbsObjects[i].operationIDs.Count != 0)
            {
                extraCell.Value = "Enabled";
            }
            else
            {
                extraCell.Value = "-";
            }
            row.Cells.Add(extraCell);

            // For virtual objects the cell is read-only.
            if (mInternal.MbsObjects[i].isVirtual)
            {
                extraCell.ReadOnly = true;
            }
        }

        /// <summary>
        /// Splits one grid row into its two halves. The first GetInternalCols().Count cells go to
        /// mInternal.SaveThisRow, and the next GetExternalCols().Count cells go to
        /// mExternal.SaveThisRow. Both calls use column 0 minus one as the object index. Example:
        /// with 10 internal and 4 external columns, cells 0 to 9 go to the internal side and cells
        /// 10 to 13 to the external side.
        /// </summary>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            DataGridViewRow tempDataRow = new DataGridViewRow();
            int configID = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            for (int i = 0; i < mInternal.GetInternalCols().Count; i++)
            {
                // A cell that already belongs to a row cannot be added to another, hence the
                // clone; Value is copied onto the clone explicitly.
                DataGridViewCell tempCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                tempCell.Value = oldDataRow.Cells[i].Value;
                tempDataRow.Cells.Add(tempCell);
            }
            mInternal.SaveThisRow(tempDataRow, configID);
            tempDataRow = new DataGridViewRow();
            for (int i = mInternal.GetInternalCols().Count; i < mInternal.GetInternalCols().Count + mExternal.GetExternalCols().Count; i++)
            {
                DataGridViewCell tempCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                tempCell.Value = oldDataRow.Cells[i].Value;
                tempDataRow.Cells.Add(tempCell);
            }
            mExternal.SaveThisRow(tempDataRow, configID);
        }

        /// <summary>
        /// Removes the index from both lists to keep them parallel, updates both counts, then
        /// renumbers every remaining object so that configID and externalID equal its new position.
        /// Example: deleting index 1 from three objects leaves two objects with IDs 0 and 1 on each
        /// side.
        /// </summary>
        public override void DeleteObject(int index)
        {
            mInternal.MbsObjects.RemoveAt(index);
            mExternal._mbsObjects.RemoveAt(index);
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._mbsObjects.Count;
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject update = new MbsObject(mInternal.MbsObjects[i]);
                update.configID = (Int16)i;
                update.externalID = (Int16)i;
                mInternal.MbsObjects[i] = update;
            }
            for (int i = 0; i < mExternal._mbsObjects.Count; i++)
            {
                MbsRouterObject update = new MbsRouterObject(mExternal._mbsObjects[i]);
                update.configID = (Int16)i;
                update.externalID = (Int16)i;
                mExternal._mbsObjects[i] = update;
            }
        }

        /// <summary>
        /// Returns GENERAL when the parameter check fails or both sides use the same TCP port.
        /// Otherwise it delegates to CheckObjects, which sets firstError. errorMessage is whatever
        /// CheckObjects returns, which is "0" when all signals pass.
        /// </summary>
        public override Boolean CheckProject(ref int firstError, Boolean isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            if (!mInternal.CheckMBSParams)
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking MBS parameters";
                return false;
            }
            if (!mInternal.CheckMBSParams)
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking MBS Router parameters";
                return false;
            }

            // Server and router must listen on different TCP ports; for example, 502 on both sides
            // is rejected.
            if (mInternal.TcpPort == mExternal.tcpPort)
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Please, ensure TCP port in Modbus Server / Modbus Router are not equal";
                return false;
            }

            errorMessage = CheckObjects(ref firstError);
            // Success is decided by firstError staying -1, not by the returned string.
            if (firstError == -1)
            {
                error = ErrorCheckProject.NO_ERROR;
                return true;
            }
            else
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
        }




        /// <summary>
        /// Drops every filter or operation reference whose ConversionIndex is past the end of
        /// mFilters or mOperations, on both sides. Example: with three filters, references with
        /// index 3 or more are removed. The loops count down so that RemoveAt does not shift items
        /// that have not been visited yet.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            for (Int32 i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                // The edits are made on a new object, which is then written back at index i.
                var obj = new MbsObject(mInternal.MbsObjects[i]);
                for (Int32 j = obj.filterIDs.Count; j > 0; j--)
                {
                    if (obj.filterIDs[j - 1].ConversionIndex > mFilters.Count - 1)
                    {
                        obj.filterIDs.RemoveAt(j - 1);
                    }
                }
                for (Int32 j = obj.operationIDs.Count; j > 0; j--)
                {
                    if (obj.operationIDs[j - 1].ConversionIndex > mOperations.Count - 1)
                    {
                        obj.operationIDs.RemoveAt(j - 1);
                    }
                }
                mInternal.MbsObjects[i] = obj;
            }
            for (Int32 i = 0; i < mExternal._mbsObjects.Count; i++)
            {
                var obj = new MbsRouterObject(mExternal._mbsObjects[i]);
                for (Int32 j = obj.filterIDs.Count; j > 0; j--)
                {
                    if (obj.filterIDs[j - 1].ConversionIndex > mFilters.Count - 1)
                    {
                        obj.filterIDs.RemoveAt(j - 1);
                    }
                }
                for (Int32 j = obj.operationIDs.Count; j > 0; j--)
                {
                    if (obj.operationIDs[j - 1].ConversionIndex > mOperations.Count - 1)
                    {
                        obj.operationIDs.RemoveAt(j - 1);
                    }
                }
                mExternal._mbsObjects[i] = obj;
            }
        }

        /// <summary>
        /// Attaches UpdateInfoInternal and disables the byte order, address mode, comm-loss and
        /// update-mode controls on the server form.
        /// </summary>
        public override Form LoadInternalForm()
        {
            frmInternalMBS frmInternal = (frmInternalMBS)GetInternalForm();
            frmInternal.UpdateInfo += UpdateInfoInternal;
            frmInternal.SetByteOrderEnabled(false);
            frmInternal.SetAddressModeEnabled(false, true);
            frmInternal.SetCommLossEnabled(false);
            frmInternal.SetUpdateModeEnabled(false);
            return frmInternal;
        }

        public override Form LoadExternalForm()
        {
            // The router form is hosted inside another page; a Form must have TopLevel set to
            // false before it can be added as a child control, and Dock Fill makes it use the
            // whole host area.
            frmExternalMBSRouter frmAppExternalBacServer = (frmExternalMBSRouter)GetExternalForm();
            frmAppExternalBacServer.UpdateInfo += UpdateInfoExternal;
            //External form loaded inside internal pages
            frmAppExternalBacServer.TopLevel = false;
            frmAppExternalBacServer.AutoScroll = true;
            frmAppExternalBacServer.Dock = DockStyle.Fill;

            return frmAppExternalBacServer;
        }

        /// <summary>
        /// Validates only the enabled internal objects through mInternal.CheckProjectObjects, which
        /// sets firstError. It returns that call's result, or "0" when it reports no failure.
        /// </summary>
        string CheckObjects(ref int firstError)
        {
            List<MbsObject> enabledObjects = mInternal.MbsObjects.Where(x => x.isEnabled == true).ToList();
            // Router objects are chosen by whether the internal object at their configID is
            // enabled, so configID must be a valid index into the full internal list.
            List<MbsRouterObject> oribacObjects = mExternal._mbsObjects.Where(x => mInternal.MbsObjects[x.configID].isEnabled == true).ToList();
            var ret = mInternal.CheckProjectObjects(enabledObjects, ref firstError);
            if (ret != "0")
            {
                return ret;
            }
            return "0";
        }

        /// <summary>
        /// Removes up to two trailing newline characters, so a line ending in "\r\n" loses both.
        /// The line is then routed by its first character: "0" goes to the internal parser,
        /// anything else to the external one. On any exception id and value are set to -1.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                {
                    line = line.Substring(0, line.Length - 1);
                }
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                {
                    line = line.Substring(0, line.Length - 1);
                }
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);
                }
            }
            catch (Exception exc)
            {
                JalvirixLog.WriteError(exc);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Only column 1 produces a line, built by the internal side for the given id; any other
        /// column returns an empty string. Errors are logged and also give an empty string.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int id, string priority = "16")
        {
            string line = "";
            try
            {
                if (columnIndex == 1)
                {
                    line = mInternal.CreateInternalUpdateValueLine(value, id);
                }
                return line;
            }
            catch (Exception exc)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + exc.Message, ConsoleLog.ERROR);
                return "";
            }
        }

        /// <summary>
        /// Same column rule as CreateUpdateValueLine: only column 1 asks the internal side for
        /// objConfigID.
        /// </summary>
        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                if (columnIndex == 1)
                {
                    return mInternal.CreateInternalAskValueLine(objConfigID);
                }
                return "";
            }
            catch (Exception exc)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + exc.Message, ConsoleLog.ERROR);
                return "";
            }
        }

        /// <summary>
        /// Returns exactly one line, the internal request for objectIndex. On an exception it
        /// returns an array of two empty strings instead.
        /// </summary>
        public override string[] CreateAskValueLines(int objectIndex)
        {
            try
            {
                string[] lines = new string[1];
                lines[0] = mInternal.CreateInternalAskValueLine(objectIndex);
                // External SERVER object doesn't ask values
                return lines;
            }
            catch (Exception exc)
            {
                string[] lines = new string[2] { "", "" };
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + exc.Message, ConsoleLog.ERROR);
                return lines;
            }
        }

        /// <summary>
        /// Grid import is not supported by this project, matching ImportAvailable returning false.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, Boolean addSignals)
        {

        }

        /// <summary>
        /// Dispatches on the sender's Name, writes the control's value into mInternal and raises
        /// UpdateNeedSave only when the value differs; names not listed do nothing. Baud rate, data
        /// bits and stop bits are parsed from the combo Text with Convert.ToInt32, while byte
        /// order, media, connection type and parity use SelectedIndex.
        /// </summary>
        void UpdateInfoInternal(Object sender, EventArgs e)
        {
            Control thisControl = (Control)sender;
            bool modified = false;
            switch (thisControl.Name)
            {
                case "cb_byteOrder":
                    ComboBox cb_iByteOrder = (ComboBox)thisControl;
                    if (mInternal.ByteOrder != (short)cb_iByteOrder.SelectedIndex)
                    {
                        modified = true;
                    }
                    mInternal.ByteOrder = (short)cb_iByteOrder.SelectedIndex;
                    break;
                case "cb_media":
                    ComboBox cb_iMedia = (ComboBox)thisControl;
                    if (mInternal.Media != (short)cb_iMedia.SelectedIndex)
                    {
                        modified = true;
                    }
                    mInternal.Media = (short)cb_iMedia.SelectedIndex;
                    break;
                case "cb_conType":
                    ComboBox cb_iConType = (ComboBox)thisControl;
                    if (mInternal.ConnectionType != (short)cb_iConType.SelectedIndex)
                    {
                        modified = true;
                    }
                    mInternal.ConnectionType = (short)cb_iConType.SelectedIndex;
                    break;
                case "cb_baudrate":
                    ComboBox cb_iBaudrate = (ComboBox)thisControl;
                    if (mInternal.BaudRate != Convert.ToInt32(cb_iBaudrate.Text))
                    {
                        modified = true;
                    }
                    mInternal.BaudRate = Convert.ToInt32(cb_iBaudrate.Text);
                    break;
                case "cb_dataBits":
                    ComboBox cb_dataBits = (ComboBox)thisControl;
                    if (mInternal.DataBits != Convert.ToInt32(cb_dataBits.Text))
                    {
                        modified = true;
                    }
                    mInternal.DataBits = Convert.ToInt32(cb_dataBits.Text);
                    break;
                case "cb_parity":
                    ComboBox cb_parity = (ComboBox)thisControl;
                    if (mInternal.Parity != cb_parity.SelectedIndex)
                    {
                        modified = true;
                    }
                    mInternal.Parity = cb_parity.SelectedIndex;
                    break;
                case "cb_stopBits":
                    ComboBox cb_iStopBits = (ComboBox)thisControl;
                    if (mInternal.StopBits != Convert.ToInt32(cb_iStopBits.Text))
                    {
                        modified = true;
                    }
                    mInternal.StopBits = Convert.ToInt32(cb_iStopBits.Text);
                    break;
                // cb_dataType picks a preset. Index 0 sets 8 data bits, 1 stop bit and parity 0;
                // index 1 sets parity 2; index 2 sets parity 1; index 3 sets 8 data bits, 2 stop
                // bits and parity 0. Any other index changes nothing.
                case "cb_dataType":
                    ComboBox cb_iDataType = (ComboBox)thisControl;
                    if (cb_iDataType.SelectedIndex == 0)
                    {
                        mInternal.DataBits = 8;
                        mInternal.StopBits = 1;
                        mInternal.Parity = 0;
                    }
                    else if (cb_iDataType.SelectedIndex == 1)
                    {
                        mInternal.DataBits = 8;
                        mInternal.StopBits = 1;
                        mInternal.Parity = 2;
                    }
                    else if (cb_iDataType.SelectedIndex == 2)
                    {
                        mInternal.DataBits = 8;
                        mInternal.StopBits = 1;
                        mInternal.Parity = 1;
                    }
                    else if (cb_iDataType.SelectedIndex == 3)
                    {
                        mInternal.DataBits = 8;
                        mInternal.StopBits = 2;
                        mInternal.Parity = 0;
                    }
                    // Flagged as modified every time, even when the preset equals the current
                    // values.
                    modified = true;
                    break;
                case "nb_slaveNumber":
                    NumericUpDown nupd_ifdid = (NumericUpDown)thisControl;
                    // NumericUpDown.Value is decimal, so the stored int is widened for the
                    // comparison and the new value is truncated back to int.
                    if ((decimal)mInternal.SlaveNumber != nupd_ifdid.Value)
                    {
                        modified = true;
                    }
                    mInternal.SlaveNumber = (int)nupd_ifdid.Value;
                    break;
                case "nb_tcpPort":
                    NumericUpDown nupd_itcpPort = (NumericUpDown)thisControl;
                    if ((decimal)mInternal.TcpPort != nupd_itcpPort.Value)
                    {
                        modified = true;
                    }
                    mInternal.TcpPort = (int)nupd_itcpPort.Value;
                    break;
                case "nb_keepAlive":
                    NumericUpDown nupd_iKeepAlive = (NumericUpDown)thisControl;
                    if ((decimal)mInternal.KeepAlive != nupd_iKeepAlive.Value)
                    {
                        modified = true;
                    }
                    mInternal.KeepAlive = (int)nupd_iKeepAlive.Value;
                    break;
                case "rb_updateCOV":
                    // IsUpdateCOV follows this radio button's Checked state, whichever way it
                    // changed.
                    RadioButton rb_iUpdateMethod = (RadioButton)sender;
                    if (mInternal.IsUpdateCOV != rb_iUpdateMethod.Checked)
                    {
                        modified = true;
                    }
                    mInternal.IsUpdateCOV = rb_iUpdateMethod.Checked;
                    break;
            }
            if (modified)
            {
                this.UpdateNeedSave(sender, e);
            }
        }

        /// <summary>
        /// Applies the same pattern to the router settings. It has timeInterFrame and timeout in
        /// place of slave number, and byte order, media and connection type are not handled here.
        /// </summary>
        void UpdateInfoExternal(Object sender, EventArgs e)
        {
            Control thisControl = (Control)sender;
            bool modified = false;
            switch (thisControl.Name)
            {
                case "cb_baudrate":
                    ComboBox cb_ebaudRate = (ComboBox)thisControl;
                    if (mExternal.baudRate != Convert.ToInt32(cb_ebaudRate.Text))
                    {
                        modified = true;
                    }
                    mExternal.baudRate = Convert.ToInt32(cb_ebaudRate.Text);
                    break;
                case "cb_dataBits":
                    ComboBox cb_edataBits = (ComboBox)thisControl;
                    if (mExternal.dataBits != Convert.ToInt32(cb_edataBits.Text))
                    {
                        modified = true;
                    }
                    mExternal.dataBits = Convert.ToInt32(cb_edataBits.Text);
                    break;
                case "cb_parity":
                    ComboBox cb_eparity = (ComboBox)thisControl;
                    if (mExternal.parity != cb_eparity.SelectedIndex)
                    {
                        modified = true;
                    }
                    mExternal.parity = cb_eparity.SelectedIndex;
                    break;
                case "cb_stopBits":
                    ComboBox cb_estopBits = (ComboBox)thisControl;
                    if (mExternal.stopBits != Convert.ToInt32(cb_estopBits.Text))
                    {
                        modified = true;
                    }
                    mExternal.stopBits = Convert.ToInt32(cb_estopBits.Text);
                    break;
                // Same four presets as the internal handler, applied to the router's fields.
                case "cb_dataType":
                    ComboBox cb_edataType = (ComboBox)thisControl;
                    if (cb_edataType.SelectedIndex == 0)
                    {
                        mExternal.dataBits = 8;
                        mExternal.stopBits = 1;
                        mExternal.parity = 0;
                    }
                    else if (cb_edataType.SelectedIndex == 1)
                    {
                        mExternal.dataBits = 8;
                        mExternal.stopBits = 1;
                        mExternal.parity = 2;
                    }
                    else if (cb_edataType.SelectedIndex == 2)
                    {
                        mExternal.dataBits = 8;
                        mExternal.stopBits = 1;
                        mExternal.parity = 1;
                    }
                    else if (cb_edataType.SelectedIndex == 3)
                    {
                        mExternal.dataBits = 8;
                        mExternal.stopBits = 2;
                        mExternal.parity = 0;
                    }
                    modified = true;
                    break;
                case "nb_timeInterFrame":
                    NumericUpDown nupd_timeInterFrame = (NumericUpDown)thisControl;
                    if ((decimal)mExternal.timeInterFrame != nupd_timeInterFrame.Value)
                    {
                        modified = true;
                    }
                    mExternal.timeInterFrame = (int)nupd_timeInterFrame.Value;
                    break;
                case "nb_devTimeout":
                    NumericUpDown nupd_devTimeout = (NumericUpDown)thisControl;
                    if ((decimal)mExternal.timeout != nupd_devTimeout.Value)
                    {
                        modified = true;
                    }
                    mExternal.timeout = (int)nupd_devTimeout.Value;
                    break;
                case "nb_tcpPort":
                    NumericUpDown nupd_etcpPort = (NumericUpDown)thisControl;
                    if ((decimal)mExternal.tcpPort != nupd_etcpPort.Value)
                    {
                        modified = true;
                    }
                    mExternal.tcpPort = (int)nupd_etcpPort.Value;
                    break;
                case "nb_keepAlive":
                    NumericUpDown nupd_KeepAlive = (NumericUpDown)thisControl;
                    if ((decimal)mExternal.keepAlive != nupd_KeepAlive.Value)
                    {
                        modified = true;
                    }
                    mExternal.keepAlive = (int)nupd_KeepAlive.Value;
                    break;
            }
            if (modified)
            {
                this.UpdateNeedSave(sender, e);
            }
        }

        /// <summary>
        /// Only the internal columns are reported, with offset 0 passed to GetVisibleColumns.
        /// </summary>
        public override List<int> GetListVisibleCols()
        {
            List<int> returnList = new List<int>();

            mInternal.GetVisibleColumns(returnList, 0);

            return returnList;
        }

        /// <summary>
        /// Reports the signal rows as fixed.
        /// </summary>
        public override Boolean IsFixedRows()
        {
            return true;
        }

        public override Boolean ImportAvailable()
        {
            return false;
        }

        /// <summary>
        /// Conversions are off, so GetSpecificColumnHeaders returns an empty list.
        /// </summary>
        public override Boolean ConversionsEnabled()
        {
            return false;
        }

        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> headers = new List<DataGridViewColumn>();
            if (ConversionsEnabled())
            {
                headers.AddRange(JalvirixConversion.GetColumnHeaders());
            }
            return headers;
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            frmInternalMBS form = (frmInternalMBS)_form;
            // RTU is switched off on the internal object before its options are loaded into the
            // form.
            mInternal.RtuEnabled = false;
            mInternal.LoadFormOptions(form);
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            frmExternalMBSRouter form = (frmExternalMBSRouter)_form;
            mExternal.LoadFormOptions(form);
        }

        public override Boolean CheckWriteEnabledInternal(int index)
        {
            return mInternal.GetWriteEnabled(index);
        }

        public override Boolean CheckWriteEnabledExternal(int index)
        {
            return mExternal.GetWriteEnabled(index);
        }

        /// <summary>
        /// Hides the auto-name and auto-enumerate controls of the signals tab and returns the same
        /// control.
        /// </summary>
        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;

            return control;
        }

        /// <summary>
        /// Swaps the number in column 0 between the two rows and also writes it into column
        /// columnsCount, the first column after the internal ones. This keeps both halves of each
        /// row numbered alike. Example: rows numbered 3 and 4 end as 4 and 3.
        /// </summary>
        public override void ModifyMoveRow(DataGridViewRow thisRow, DataGridViewRow nextRow)
        {
            int index = Convert.ToInt32(thisRow.Cells[0].Value);
            thisRow.Cells[0].Value = nextRow.Cells[0].Value;
            thisRow.Cells[mInternal.columnsCount].Value = nextRow.Cells[0].Value;

            nextRow.Cells[0].Value = index.ToString();
            nextRow.Cells[mInternal.columnsCount].Value = index.ToString();
        }

        //CELL change of value
        public override Boolean ColumnAllowMultiChange(int columnIndex)
        {
            // Columns below columnsCount are checked by the internal side. The next
            // mExternal.columnsCount columns go to the external side with the grid index
            // unchanged. Any later column allows multi-change.
            Boolean ret = true;
            if (columnIndex < mInternal.columnsCount)
            {
                ret = mInternal.CheckColumnMultiselect(columnIndex);
            }
            else if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                ret = mExternal.CheckColumnMultiselect(columnIndex);
            }
            return ret;
        }

        /// <summary>
        /// Every object counts as enabled for this check.
        /// </summary>
        public override Boolean IsEnabledObject(int objectID)
        {
            return true;
        }

        /// <summary>
        /// Only the internal side's rule is applied.
        /// </summary>
        public override Boolean CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex))
            {
                return false;
            }
            return true;
        }



        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        public override bool NeedRecreateSignals(Version projVersion)
        {
            if (projVersion == new Version("0.0.0.0") || projVersion < new Version(Application.ProductVersion))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ToList takes copies of both lists before InitializeSignals clears them, and the saved
        /// enable flags are then restored onto the fresh signals.
        /// </summary>
        public override void RecreateSignals(Version projVersion)
        {
            List<MbsObject> _userMBSObjects = mInternal.MbsObjects.ToList();
            List<MbsRouterObject> _userOribacObjects = mExternal._mbsObjects.ToList();
            InitializeSignals();
            RestoreUserConfig(_userMBSObjects, _userOribacObjects);
        }

        /// <summary>
        /// Rebuilds the eight fixed counters on each side. In CreateMBSObject(bitCounter,
        /// bitCounter++, ...) the arguments are evaluated left to right, so both receive the same
        /// value: 0 and 0 in the first call, 1 and 1 in the next. The counter is then incremented.
        /// </summary>
        void InitializeSignals()
        {
            mInternal.MbsObjects.Clear();
            mExternal._mbsObjects.Clear();
            int bitCounter = 0;

            //READ ONLY Registers
            mInternal.CreateMBSObject(bitCounter, bitCounter++, "Active MBTCP connections", true, MAX_LENGTH_STRING, 0, 1, -1, 0, true, false, false, -1, false);
            mInternal.CreateMBSObject(bitCounter, bitCounter++, "Modbus TCP Tx Packets", true, MAX_LENGTH_STRING, 0, 3, -1, 2, true, false, false, -1, false);
            mInternal.CreateMBSObject(bitCounter, bitCounter++, "Modbus TCP Rx Packets", true, MAX_LENGTH_STRING, 0, 5, -1, 2, true, false, false, -1, false);
            mInternal.CreateMBSObject(bitCounter, bitCounter++, "Modbus RTU Tx packets", true, MAX_LENGTH_STRING, 0, 7, -1, 2, true, false, false, -1, false);
            mInternal.CreateMBSObject(bitCounter, bitCounter++, "Modbus RTU Rx packets", true, MAX_LENGTH_STRING, 0, 9, -1, 2, true, false, false, -1, false);
            mInternal.CreateMBSObject(bitCounter, bitCounter++, "Modbus RTU CRC Errors", true, MAX_LENGTH_STRING, 0, 11, -1, 2, true, false, false, -1, false);
            mInternal.CreateMBSObject(bitCounter, bitCounter++, "Modbus RTU Serial Timeouts", true, MAX_LENGTH_STRING, 0, 13, -1, 2, true, false, false, -1, false);
            mInternal.CreateMBSObject(bitCounter, bitCounter++, "Modbus RTU Exception Responses", true, MAX_LENGTH_STRING, 0, 15, -1, 2, true, false, false, -1, false);
            // Reset so that the router objects are numbered from 0, matching the internal objects
            // index for index.
            bitCounter = 0;

            mExternal.CreateMBSObject(bitCounter, bitCounter++, true, false, false, 0, 0, -1, false); //MBSTCPCONNECTIONS
            mExternal.CreateMBSObject(bitCounter, bitCounter++, true, false, false, 1, 1, -1, false); //MBSTX_TCP
            mExternal.CreateMBSObject(bitCounter, bitCounter++, true, false, false, 2, 2, -1, false); //MBSRX_TCP
            mExternal.CreateMBSObject(bitCounter, bitCounter++, true, false, false, 3, 3, -1, false); //MBSTX_RTU
            mExternal.CreateMBSObject(bitCounter, bitCounter++, true, false, false, 4, 4, -1, false); //MBSRX_RTU
            mExternal.CreateMBSObject(bitCounter, bitCounter++, true, false, false, 5, 5, -1, false); //MBSCRC_RTU
            mExternal.CreateMBSObject(bitCounter, bitCounter++, true, false, false, 6, 6, -1, false); //MBSTIME_RTU
            mExternal.CreateMBSObject(bitCounter, bitCounter++, true, false, false, 7, 7, -1, false); //MBSEXC_RTU

            //Sort Lists
            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID)
                                        .ToList();
            mExternal._mbsObjects = mExternal._mbsObjects.OrderBy(x => x.configID)
                                        .ToList();

            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._mbsObjects.Count;
        }

        /// <summary>
        /// For each saved object, finds the new router object with the same signalIndex as the
        /// saved router object at that position. It then copies the saved internal isEnabled flag
        /// onto the internal object at the found index; saved objects with no match are skipped.
        /// This needs the saved router list to be at least as long as the saved internal list.
        /// </summary>
        void RestoreUserConfig(List<MbsObject> _userMBSObjects, List<MbsRouterObject> _userMBSRouterObjects)
        {
            //READ-ONLY registers: Disable or enable signals
            for (int i = 0; i < _userMBSObjects.Count; i++)
            {
                //Get index of MBS Default Object
                int index = mExternal._mbsObjects.FindIndex(x => x.signalIndex == _userMBSRouterObjects[i].signalIndex);
                if (index != -1)
                {
                    var newObj = new MbsObject(mInternal.MbsObjects[index]);
                    newObj.isEnabled = _userMBSObjects[i].isEnabled;
                    mInternal.MbsObjects[index] = newObj;
                }
            }
        }




        public override DataGridViewRow CheckInternalRow(DataGridViewRow tempDataRow, int indexChanged, ref Boolean isCorrect)
        {
            return mInternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        public override DataGridViewRow CheckExternalRow(DataGridViewRow tempDataRow, int indexChanged, ref Boolean isCorrect)
        {
            return mExternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        /// <summary>
        /// Routes by column range, and external columns are shifted down by the internal column
        /// count. Example: with 10 internal columns, grid column 12 is validated as external column
        /// 2. Columns beyond both ranges are accepted.
        /// </summary>
        public override Boolean ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            RowValidation result;
            if (colIndex < mInternal.columnsCount)
            {
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out result, null);
            }
            else if (colIndex >= mInternal.columnsCount && colIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out result, null);
            }
            return true;
        }
    }
}
