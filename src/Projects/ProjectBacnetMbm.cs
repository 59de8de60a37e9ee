/*
 * Pairs a BACnet server signal list with a Modbus master object list, position i on one side
 * matching position i on the other. Every add, insert, copy, move, import and delete touches both
 * lists together, so that each object's ConfigID stays equal to its position. Device events from
 * the external form add, clone or remove Modbus devices together with their signals, and every new
 * device gets a virtual communication error signal appended at the end. Before the gateway tables
 * are built, PreXBLActions filters the enabled pairs, sorts each side on its own, links them again
 * by ConfigID, and then builds the conversion, alarm and state tables. Licence levels cap devices
 * and objects, and the signals viewer routes each value line to one protocol side or the other.
 */
using MetroFramework;
using QuameTix.Common;
using QuameTix.JalvirixUtils;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.External;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// BACnet server to Modbus master gateway: BacObjects[i] of the BACnet server is read from or
    /// written to the register _mbmObjects[i] of a Modbus slave device. Each device has a virtual
    /// communication error signal.
    /// </summary>
    public class ProjectBacnetMbm : ProjectBacnetServer
    {
        /// <summary>
        /// Modbus side of the project. Its _mbmObjects list must keep the same length and order as
        /// mInternal.BacObjects, because most methods here index both lists with the same position.
        /// </summary>
        public ExternalMbm mExternal;

        /// <summary>
        /// UpdateProjectLicense applies the application licence only while this holds 0.
        /// </summary>
        private int licenseType;

        public override event EventHandler AutoEnumColMainHandler;

        public override CompId CompatibilityID { get { return CompId.IBOX_BAC_MBM; } }

        /// <summary>
        /// initializeForm is passed to both the base and the Modbus side; CreateTemplateProject
        /// passes false to build a project without forms.
        /// </summary>
        public ProjectBacnetMbm(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            mExternal = new ExternalMbm(initializeForm);
        }

        #region Project file

        /// <summary>
        /// The external section of the project XML is read entirely by the Modbus side.
        /// </summary>
        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// The external section is written by the Modbus side into the given document.
        /// </summary>
        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        #endregion

        #region XBL

        /// <summary>
        /// Builds the tables sent to the gateway. The enabled BACnet objects are sorted by object
        /// id and the Modbus objects as the poll records need them; each side's external id is
        /// then the position of its partner on the other side. A device's error signal is not a
        /// Modbus object: the device carries the signal's row in the BACnet table.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            // On success the message stays empty and the method returns true.
            messageError = "";
            try
            {
                // Fresh lists on every call, so a second build does not keep entries from an
                // earlier one.
                mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
                mInternal.ErrorSignals = new List<BACNetSrvObject>();
                mExternal._enabledMbmObjects = new List<MbmObject>();
                // Runs parallel to ErrorSignals: entry k here is the Modbus object of
                // ErrorSignals[k], and it is used below to find that signal's device.
                List<MbmObject> errorObjects = new List<MbmObject>();

                for (int i = 0; i < mInternal.BacObjects.Count; i++)
                {
                    // A pair is left out when its BACnet object is inactive or IsEnabledDevice
                    // rejects its Modbus object. Both lists are read at i, so they must have the
                    // same length.
                    if (!mInternal.BacObjects[i].Active || !mExternal.IsEnabledDevice(mExternal._mbmObjects[i]))
                    {
                        continue;
                    }
                    // The tables receive new objects built from the configured ones, and
                    // ExternalID is set only on these new objects.
                    BACNetSrvObject bacObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                    if (bacObject.IsVirtual)
                    {
                        // An error signal has no Modbus partner, so its ExternalID is -1. The link
                        // is stored the other way round, in the device's ErrExternalID.
                        bacObject.ExternalID = -1;
                        mInternal.ErrorSignals.Add(bacObject);
                        errorObjects.Add(mExternal._mbmObjects[i]);
                    }
                    else
                    {
                        mInternal.EnabledBacObjects.Add(bacObject);
                        mExternal._enabledMbmObjects.Add(new MbmObject(mExternal._mbmObjects[i]));
                    }
                }

                // After the two sorts the positions on the two sides no longer match, which is why
                // the loop below pairs the objects by ConfigID instead.
                mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();
                mExternal._enabledMbmObjects = mExternal.SortForPolling(mExternal._enabledMbmObjects);
                // Must run before the lookups below, which search BacObjectIdTable by objectID.
                mInternal.FillBacOnbjectAuxTable();

                for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
                {
                    BACNetSrvObject bacObject = mInternal.EnabledBacObjects[i];
                    // A BACnet object and its Modbus object share the same config id. For example,
                    // if ConfigID 7 is sorted to BACnet position 0 and to poll position 3, the
                    // BACnet object gets ExternalID 3. The Modbus object gets the position of
                    // ObjectID 7's object in BacObjectIdTable.
                    int mbmIndex = mExternal._enabledMbmObjects.FindIndex(x => x.configID == bacObject.ConfigID);
                    mExternal._enabledMbmObjects[mbmIndex].externalID = (short)mInternal.BacObjectIdTable.FindIndex(x => x.objectID == bacObject.ObjectID);
                    bacObject.ExternalID = mbmIndex;
                }

                // Every device, serial or inside a TCP node, is reset first. A device whose error
                // signal is inactive or disabled therefore keeps -1 rather than a row from an
                // earlier build.
                foreach (MbmDevice device in mExternal._rtuDevices.Concat(mExternal._tcpNodes.SelectMany(x => x.ContainedDevices)))
                {
                    device.ErrExternalID = -1;
                }
                // The index i is valid in both errorObjects and ErrorSignals because the two were
                // filled in the same step.
                for (int i = 0; i < errorObjects.Count; i++)
                {
                    MbmDevice device = mExternal.GetDevice(errorObjects[i].nodeIndex, errorObjects[i].deviceIndex);
                    device.ErrExternalID = mInternal.BacObjectIdTable.FindIndex(x => x.objectID == mInternal.ErrorSignals[i].ObjectID);
                }

                // Reset on every build, before the alarm, conversion and state tables are created.
                mInternal.ProcIdGenerator = 0;
                mInternal.CreateAlarmFaultTables();
                // Must follow the sorting, because conversion indexes are handed out in the sorted
                // order of the enabled objects.
                CreateConversionsTable();
                mInternal.CreateStatesTable();
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported with one generic message; the tables built up
                // to that point are left in place.
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each enabled object gets its conversion index, 0xFF when it has none. Filters only
        /// count on BACnet objects that are not inputs.
        /// </summary>
        private void CreateConversionsTable()
        {
            // Both lists are rebuilt on every build, so indexes from a previous build are never
            // reused.
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();
            foreach (BACNetSrvObject bacObject in mInternal.EnabledBacObjects)
            {
                // 0xFF marks "no conversion". It fits the short field, since 255 is within range.
                int conversionIdx = 0xFF;
                // On an input object, filters alone do not give it a conversion; operations give a
                // conversion to any object type.
                if ((!JalvirixBACnet.ObjectIsInput(bacObject) && bacObject.FilterIDs.Count > 0) || bacObject.OperationIDs.Count > 0)
                {
                    // The returned value is stored as the object's index into activeConversions,
                    // which BACnet and Modbus objects share.
                    conversionIdx = JalvirixConversion.CreateConversionList(bacObject.FilterIDs, bacObject.OperationIDs, mFilters, mOperations, activeConversions);
                }
                bacObject.ConversionID = (short)conversionIdx;
            }
            // On the Modbus side either filters or operations are enough; the object type is not
            // looked at.
            foreach (MbmObject mbmObject in mExternal._enabledMbmObjects)
            {
                int conversionIdx = 0xFF;
                if (mbmObject.filterIDs.Count > 0 || mbmObject.operationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(mbmObject.filterIDs, mbmObject.operationIDs, mFilters, mOperations, activeConversions);
                }
                mbmObject.conversionID = (short)conversionIdx;
            }
        }

        #endregion

        #region License

        /// <summary>
        /// Licence levels give the number of Modbus devices, at 25 objects a device; any other
        /// level means no limit (-1).
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            // Convert.ToInt32 throws on text that is not a number. A null licence converts to 0,
            // and SetLimits then removes every limit.
            if (licenseType == 0)
            {
                SetLimits(Convert.ToInt32(appLicense));
            }
        }

        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // selectedIndex is tried as a device count first. Only when it is not a known level,
            // and a device licence is given, does the licence string decide, and then only while
            // licenseType is 0.
            if (!SetLimits(selectedIndex) && deviceLicense != null)
            {
                UpdateProjectLicense(deviceLicense);
            }
        }

        /// <summary>
        /// For example, 50 gives maxDevices 50 and maxObjects 1250 on both sides. Any other number
        /// sets -1, which CheckProject reads as no limit, and returns false.
        /// </summary>
        private bool SetLimits(int devices)
        {
            switch (devices)
            {
                case 10:
                case 20:
                case 50:
                case 60:
                case 120:
                    mExternal.maxDevices = devices;
                    mInternal.maxObjects = devices * 25;
                    mExternal.maxObjects = devices * 25;
                    return true;
                default:
                    mExternal.maxDevices = -1;
                    mInternal.maxObjects = -1;
                    mExternal.maxObjects = -1;
                    return false;
            }
        }

        internal static string GetLicenseComment(string license)
        {
            // Uses the same levels as SetLimits; for example, "20" gives "Max Obj=500 / Max Modbus
            // Devices=20". Text that is not a number throws.
            int devices = Convert.ToInt32(license);
            switch (devices)
            {
                case 10:
                case 20:
                case 50:
                case 60:
                case 120:
                    return "Max Obj=" + (devices * 25).ToString() + " / Max Modbus Devices=" + devices.ToString();
                default:
                    return "-";
            }
        }

        #endregion

        #region Check

        /// <summary>
        /// The checks run in a fixed order and the first failure ends the check. The order is: at
        /// least one enabled object, BACnet parameters, Modbus parameters, the licence object
        /// count, then each signal.
        /// </summary>
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!mInternal.CheckBacNetParams(isDHCP))
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking BACnet parameters";
                return false;
            }
            // CheckMBMParams supplies the error message itself.
            if (!mExternal.CheckMBMParams(out errorMessage))
            {
                error = ErrorCheckProject.GENERAL;
                return false;
            }
            // Counts active pairs whose device IsEnabledDevice accepts, including the virtual
            // error signals, with the same filter PreXBLActions uses. For example, licence 10
            // allows 250, so 251 fails.
            int enabledObjects = mInternal.BacObjects.Where((x, i) => x.Active && mExternal.IsEnabledDevice(mExternal._mbmObjects[i])).Count();
            if (mInternal.maxObjects != -1 && enabledObjects > mInternal.maxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects.ToString();
                return false;
            }
            // Success is judged by firstError alone, so the caller must pass firstError in as -1.
            errorMessage = CheckObjects(ref firstError);
            if (firstError != -1)
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        /// <summary>
        /// "0" when every active signal is valid; otherwise the error, with firstError set to the
        /// signal. A real signal must point to an existing device.
        /// </summary>
        private string CheckObjects(ref int firstError)
        {
            // Only active signals are checked; inactive duplicates are ignored.
            List<BACNetSrvObject> objects = mInternal.BacObjects.Where(x => x.Active).ToList();
            // Skip(1) keeps the second and later members of each group, so firstError points at
            // the later of two equal names. Equal names are accepted while AutoBacName is set.
            BACNetSrvObject duplicate = objects.GroupBy(x => x.Name).SelectMany(g => g.Skip(1)).FirstOrDefault();
            if (duplicate != null && !mInternal.AutoBacName)
            {
                firstError = duplicate.ConfigID;
                return "Duplicated BAC name";
            }
            // Duplicate object ids are refused whether or not names are automatic.
            duplicate = objects.GroupBy(x => x.ObjectID).SelectMany(g => g.Skip(1)).FirstOrDefault();
            if (duplicate != null)
            {
                firstError = duplicate.ConfigID;
                return "Duplicated ObjectId";
            }
            foreach (BACNetSrvObject bacObject in objects)
            {
                string error = mInternal.CheckProjectObjects(bacObject, ref firstError);
                if (error != "0")
                {
                    return error;
                }
                // The Modbus object is looked up by ConfigID as a position, which holds while
                // ConfigID equals the list position. This check also covers the virtual error
                // signals.
                MbmObject mbmObject = mExternal._mbmObjects[bacObject.ConfigID];
                if (mExternal.GetDevice(mbmObject.nodeIndex, mbmObject.deviceIndex) == null)
                {
                    firstError = bacObject.ConfigID;
                    return "Signal without Modbus device";
                }
            }
            return "0";
        }

        /// <summary>
        /// Run after filters or operations are removed: any reference whose ConversionIndex is past
        /// the end of its list is dropped. For example, with 3 filters, index 3 goes and 0 to 2
        /// stay. References that remain are not shifted.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            foreach (BACNetSrvObject bacObject in mInternal.BacObjects)
            {
                bacObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                bacObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
            foreach (MbmObject mbmObject in mExternal._mbmObjects)
            {
                mbmObject.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                mbmObject.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
        }

        #endregion

        #region Signals grid

        /// <summary>
        /// Builds one row per object in this cell order: BACnet cells, Modbus cells, then the two
        /// conversion cells when conversions are enabled. ObjectsCount must not exceed either
        /// list's length.
        /// </summary>
        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<DataGridViewRow> newRows = new List<DataGridViewRow>();
            try
            {
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    if (ConversionsEnabled())
                    {
                        PopulateExtraParameters(ref row, i);
                    }
                    // Reads the row's first cell as a 1-based object number, so PopulateRow must
                    // have filled it before this call.
                    CheckThisRowSpecific(row, -1);
                    Color foreColor = mExternal.IsEnabledDevice(mExternal._mbmObjects[i]) ? JalvirixColors.FORE_CELL_ENABLED : JalvirixColors.FORE_CELL_DISABLED;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Virtual rows get the virtual background; other rows get the default
                        // background only when cell 1 converts to true, and otherwise keep theirs.
                        if (mInternal.BacObjects[i].IsVirtual)
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        }
                        else if (Convert.ToBoolean(row.Cells[1].Value))
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;
                        }
                        // The text colour depends only on whether the signal's device is enabled.
                        cell.Style.ForeColor = foreColor;
                    }
                    newRows.Add(row);
                    ApplyRowVisualization(row, i);
                }
            }
            catch (Exception ex)
            {
                // On any failure no rows are returned, and the message carries the exception text.
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            rows = newRows;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// The conversion text and the button that opens the conversion dialog of the row.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            // The text cell must come right before the button cell, because the click handler
            // finds it at the button's column minus 1.
            DataGridViewTextBoxCell textCell = new DataGridViewTextBoxCell() { Value = "" };
            DataGridViewTextButtonCell buttonCell = new DataGridViewTextButtonCell();
            buttonCell.ButtonClickHandler = (object o, TextButton.TextButtonEventArgs e) =>
            {
                // The grid is reached through the button control's parent's parent, so this
                // depends on how the text-button cell hosts its control.
                DataGridView grid = (DataGridView)((Control)o).Parent.Parent;
                DataGridViewCell selectedCell = grid.SelectedCells[0];
                // The object is found by the 1-based number in the row's first cell, not by the
                // row's position in the grid.
                int index = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;
                DataGridViewCell conversionsCell = grid.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];
                ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal.BacObjects[index]);
                ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._mbmObjects[index]);
                // The dialog receives both sides' current conversions, the map tables and the map
                // index. The multistate flag is passed as well, because a map is tied to the
                // BACnet side.
                using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.BACNET, External_Protocol.MBM,
                                                                         mInternal.MapTables, mInternal.BacObjects[index].MapIndex, JalvirixBACnet.ObjectIsMultistate(mInternal.BacObjects[index])))
                {
                    frm.ShowDialog();
                    // Nothing changes unless the dialog reports saved results.
                    if (frm.saveResults)
                    {
                        // ReplaceConversions returns the object to keep, which is stored back at
                        // the same index on each side so the pair stays aligned.
                        mInternal.BacObjects[index] = JalvirixConversion.ReplaceConversions(mInternal.BacObjects[index], frm.InternalObject, frm.MAPIndex);
                        mExternal._mbmObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._mbmObjects[index], frm.ExternalObject);
                        conversionsCell.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs,
                                                                                              frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, frm.MAPIndex);
                        // The button text follows the new state: "Enabled" when any conversion or
                        // map remains, otherwise "-".
                        e.Text = HasConversions(index) ? "Enabled" : "-";
                        UpdateNeedSaveProtocol("", e);
                    }
                }
                // The click is marked handled whether or not the dialog saved.
                e.Handled = true;
            };
            if (HasConversions(i))
            {
                textCell.Value = JalvirixConversion.CreateStringFromConversions(mInternal.BacObjects[i].FilterIDs, mInternal.BacObjects[i].OperationIDs,
                                                                               mExternal._mbmObjects[i].filterIDs, mExternal._mbmObjects[i].operationIDs, mInternal.BacObjects[i].MapIndex);
                buttonCell.Value = "Enabled";
            }
            else
            {
                buttonCell.Value = "-";
            }
            row.Cells.Add(textCell);
            row.Cells.Add(buttonCell);
            // Virtual rows cannot open the conversion dialog.
            buttonCell.ReadOnly = mInternal.BacObjects[i].IsVirtual;
        }

        private bool HasConversions(int i)
        {
            // A map counts only on the BACnet side, where MapIndex -1 means no map.
            return mInternal.BacObjects[i].FilterIDs.Count != 0 || mInternal.BacObjects[i].OperationIDs.Count != 0 || mInternal.BacObjects[i].MapIndex != -1
                   || mExternal._mbmObjects[i].filterIDs.Count != 0 || mExternal._mbmObjects[i].operationIDs.Count != 0;
        }

        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            // The first cell holds the 1-based object number; for example, a row showing 5 is
            // object 4.
            int index = Convert.ToInt32(dataGridViewRow.Cells[0].Value) - 1;
            // Names cannot be edited while automatic BACnet names are on.
            dataGridViewRow.Cells[mInternal.COL_BACNAME].ReadOnly = mInternal.AutoBacName;
            if (mInternal.BacObjects[index].IsVirtual || mInternal.BacObjects[index].IsFixed)
            {
                // The type and device of virtual or fixed rows are locked. The device column sits
                // after all BACnet columns, hence the columnsCount offset.
                dataGridViewRow.Cells[mInternal.COL_BACTYPE].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_DEVICE].ReadOnly = true;
            }
            return dataGridViewRow;
        }

        /// <summary>
        /// A new signal reads holding register 0 of the first device; appended when indexRow is -1,
        /// otherwise inserted after indexRow (and the grid is filled again by the caller).
        /// </summary>
        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow row = new DataGridViewRow();
            // Appending, or inserting into an empty list, creates the signal at the end and fills
            // the returned row from it.
            if (indexRow == -1 || mInternal.BacObjects.Count == 0)
            {
                int index = mInternal.BacObjects.Count;
                CreateSignal(index, index);
                mInternal.PopulateRow(ref row, index);
                mExternal.PopulateRow(ref row, index);
                if (ConversionsEnabled())
                {
                    PopulateExtraParameters(ref row, index);
                }
            }
            else
            {
                // Inserting only changes the lists, and the returned row stays empty.
                CreateRows(1, indexRow);
            }
            return row;
        }

        public override void CreateRows(int count, int indexRow = -1)
        {
            // -1 means no insertion point, and nothing is created.
            if (indexRow == -1)
            {
                return;
            }
            // Both sides are shifted by the same count so that paired ids stay equal, leaving room
            // for the ids right after indexRow's.
            mInternal.IncrementIdxConfig(indexRow, count);
            mExternal.IncrementIdxConfig(indexRow, count);
            // For example, indexRow 4 holding ConfigID 4 and count 2 give new ids 5 and 6.
            int first = mInternal.BacObjects[indexRow].ConfigID + 1;
            for (int configID = first; configID < first + count; configID++)
            {
                CreateSignal(configID, configID);
            }
            // The new objects were appended at the end; sorting by config id moves them into
            // place, so each position again equals its ConfigID.
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._mbmObjects = mExternal._mbmObjects.OrderBy(x => x.configID).ToList();
        }

        private void CreateSignal(int configID, int externalID)
        {
            // The default new signal is a BACnet AI. Config id and external id are given by the
            // caller, which passes the same value for both.
            mInternal.CreateBacNetObject(String.Empty, BacnetType.AI, false, 95, 255, -1, -1, configID, externalID, false, false);
            // The counts are kept apart from the lists and must be raised by hand with every
            // object added.
            mInternal.ObjectsCount++;
            mExternal.CreateMBMObject(configID, externalID, 0, 0, FunctionCodes.READ_HOLDING_REGISTER, 0, 16, DataFormat.UNSIGNED, -1, MbsReadWrite.READ);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// Removes signal index from both lists and numbers the rest again from 0.
        /// </summary>
        public override void DeleteObject(int index)
        {
            // The same position is removed from both lists, so the pairing holds.
            mInternal.BacObjects.RemoveAt(index);
            mExternal._mbmObjects.RemoveAt(index);
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._mbmObjects.Count;
            // Renumbers from 0 so each position equals its id again; for example, deleting 2 of 5
            // turns ids 3 and 4 into 2 and 3. ExternalID is reset too, and PreXBLActions sets it
            // again for the gateway tables.
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                mInternal.BacObjects[i].ConfigID = (short)i;
                mInternal.BacObjects[i].ExternalID = (short)i;
                mExternal._mbmObjects[i].configID = (short)i;
                mExternal._mbmObjects[i].externalID = (short)i;
            }
        }

        public override bool IsRemovableRow(int index)
        {
            // A device's error signal cannot be deleted on its own; RemoveDevice and DeleteTCPNode
            // delete it together with the device.
            return !mInternal.BacObjects[index].IsFixed && !mInternal.BacObjects[index].IsVirtual;
        }

        public override bool IsVirtualRow(int index)
        {
            return mInternal.BacObjects[index].IsVirtual;
        }

        public override bool IsGeneralRow(int index)
        {
            return mInternal.BacObjects[index].IsGeneral;
        }

        public override Color GetRowForeColor(int objectIndex)
        {
            // Enabled devices show black text in this view, against the grid's own enabled colour
            // in PopulateSignalsGridView.
            return mExternal.IsEnabledDevice(mExternal._mbmObjects[objectIndex]) ? Color.Black : JalvirixColors.FORE_CELL_DISABLED;
        }

        public override int ModifyObjectsPosition(int index, SignalsMove move)
        {
            // Both sides move the same row so the pairing holds.
            mInternal.MoveRowByOne(index, move);
            mExternal.MoveRowByOne(index, move);
            return 1;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            mInternal.GetVisibleColumns(visibleCols, 0);
            // Modbus column indexes are offset by the BACnet column count, matching the cell order
            // of the rows.
            mExternal.GetVisibleColumns(visibleCols, mInternal.columnsCount);
            return visibleCols;
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // Hooks the BACnet name, instance numbering and register numbering actions of the
            // signals tab to this project, and shows the current AutoBacName setting.
            control.AutoBacNameEnabledChanged += UpdateAutoBacName;
            control.AutoEnumBacInstance += AutoEnumBacInstance;
            control.cb_autoBacName.Checked = mInternal.AutoBacName;
            control.AutoEnumRegister += AutoEnumRegister;
            return control;
        }

        private void AutoEnumRegister(object sender, MyEventArgs e)
        {
            AutoEnumStruct autoEnum = (AutoEnumStruct)sender;
            // Args[0] carries the selected cells. The BACnet column count lets the Modbus side
            // find its own columns, and the project is marked unsaved only when registers changed.
            if (mExternal.AutoEnumRegisters(autoEnum.StartIndex, autoEnum.Increment, (DataGridViewSelectedCellCollection)e.Args[0], mInternal.columnsCount))
            {
                UpdateNeedSaveProtocol(sender, e);
            }
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // Columns fall into three ranges: BACnet columns first, then Modbus columns by local
            // index, then the conversion cells, which are always allowed. For example, with 10
            // BACnet and 8 Modbus columns, column 12 is Modbus column 2.
            if (columnIndex < mInternal.columnsCount)
            {
                return mInternal.CheckColumnMultiselect(columnIndex);
            }
            if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckColumnMultiselect(columnIndex - mInternal.columnsCount);
            }
            return true;
        }

        public override bool IsEnabledObject(int objectID)
        {
            // objectID is used as a list position.
            return mExternal.IsEnabledDevice(mExternal._mbmObjects[objectID]);
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            // Uses the same column ranges as ColumnAllowMultiChange; the RowValidation results are
            // not used, and columns past the Modbus range always pass.
            if (colIndex < mInternal.columnsCount)
            {
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out RowValidation internalResult);
            }
            if (colIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out RowValidation externalResult);
            }
            return true;
        }

        #endregion

        #region Import

        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // Snapshots of both lists are taken so that a failed import can put them back.
            List<BACNetSrvObject> bacObjects = mInternal.BacObjects.ToList();
            List<MbmObject> mbmObjects = mExternal._mbmObjects.ToList();
            int rowIndex = -1;
            try
            {
                // Without addSignals the import replaces all signals; with it, rows are appended.
                if (!addSignals)
                {
                    mInternal.BacObjects.Clear();
                    mExternal._mbmObjects.Clear();
                }
                for (int i = 0; i < dgv_excel.Rows.Count; i++)
                {
                    rowIndex = i;
                    // The config id is the current count, so appended rows continue the numbering
                    // and each position equals its id.
                    int configID = mInternal.BacObjects.Count;
                    BACNetSrvObject bacObject = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, configID, false, false);
                    // A device's comm error row keeps the name CreateDeviceErrorSignal gives it, or that
                    // name after the prefix that automatic names, once unticked, leave in it.
                    bool isVirtual = bacObject.Name.StartsWith("Comm Error ") || bacObject.Name.StartsWith(bacObject.Prefix + "Comm Error ");
                    bacObject.IsVirtual = bacObject.IsFixed = isVirtual;
                    mInternal.BacObjects.Add(bacObject);
                    // The Modbus cells start after the BACnet columns of the same row.
                    mExternal._mbmObjects.Add(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, configID, isVirtual));
                }
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._mbmObjects.Count;
                // The grid is refreshed only after both lists and counts agree.
                UpdateSignals("", new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                // The failing row is reported by its 0-based index. The counts are then reset from
                // the restored lists.
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mInternal.BacObjects = bacObjects;
                mExternal._mbmObjects = mbmObjects;
                mInternal.ObjectsCount = bacObjects.Count;
                mExternal.objectsCount = mbmObjects.Count;
            }
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            int internalCount = mInternal.GetInternalCols().Count;
            // The BACnet part of the row is checked first, and its ERROR ends the check.
            RowValidation result = mInternal.CheckThisExcelRow(CopyCells(row, 0, internalCount), out errorMessage, out int errorColumn);
            if (result == RowValidation.ERROR)
            {
                return result;
            }
            RowValidation externalResult = mExternal.CheckThisExcelRow(CopyCells(row, internalCount, mExternal.GetExternalCols().Count), out string externalMessage);
            // Otherwise the larger RowValidation value wins, carrying its side's message.
            if (externalResult > result)
            {
                errorMessage = externalMessage;
                return externalResult;
            }
            return result;
        }

        #endregion

        #region Forms

        public override Form LoadExternalForm()
        {
            // Each device, node, template and poll-record action of the form is bound to this
            // project.
            frmExternalMBM form = (frmExternalMBM)GetExternalForm();
            form.UpdateInfo += UpdateInfoExternal;
            form.ModifyMedia += ModifyMedia;
            form.AddDevice += AddDevice;
            form.ModifyDevice += ModifyDevice;
            form.RemoveDevice += RemoveDevice;
            form.CloneDevice += CloneDevice;
            form.AddTemplate += AddTemplate;
            form.CreateTemplate += CreateTemplate;
            form.AddTCPNode += AddTCPNode;
            form.ModifyTCPNode += ModifyTCPNode;
            form.DeleteTCPNode += DeleteTCPNode;
            form.ManagePollRecords += ManagePollRecords;
            // The form is embedded as a child control that fills its host, rather than shown as
            // its own window.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            mExternal.LoadFormOptions((frmExternalMBM)_form, _internalProtocol);
        }

        #endregion

        #region Devices

        /// <summary>
        /// Appends the virtual communication error signal of a new device.
        /// </summary>
        internal void CreateDeviceErrorSignal(MbmDevice device)
        {
            // Appended at the end, with both ids equal to the new position. Import recognises the
            // row by the name "Comm Error " followed by the device name.
            int index = mInternal.BacObjects.Count;
            mInternal.CreateBacNetObject("Comm Error " + device.Name, BacnetType.BI, true, -1, 255, -1, -1, index, index, true, true);
            mInternal.ObjectsCount++;
            // The Modbus object is bound to the device through its node index and device index.
            mExternal.CreateMBMObject(index, index, device.NodeIndex, device.Index, FunctionCodes.READ_HOLDING_REGISTER, 0, 16, DataFormat.UNSIGNED, -1, MbsReadWrite.READ, true, true);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// Appends a copy of signal source bound to the given device.
        /// </summary>
        internal void CopySignal(ProjectBacnetMbm source, int sourceIndex, MbmDevice device)
        {
            // The copy is appended at the end, with both ids equal to the new position. source may
            // be this project (CloneDevice) or a template project.
            int index = mInternal.BacObjects.Count;
            BACNetSrvObject bacObject = new BACNetSrvObject(source.mInternal.BacObjects[sourceIndex]);
            bacObject.ConfigID = (short)index;
            bacObject.ExternalID = (short)index;
            // The instance is chosen against this project's objects, and object id and prefix are
            // derived from it. For example, type text AI and instance 3 give the prefix "AI_3_".
            bacObject.BacInstance = JalvirixBACnet.GetNextBACInstance(-1, bacObject.TypeIndex, mInternal.BacObjects);
            bacObject.ObjectID = JalvirixBACnet.GetObjectID(bacObject.TypeIndex, bacObject.BacInstance);
            bacObject.Prefix = JalvirixBACnet.GetStringFromBacType(bacObject.TypeIndex) + "_" + bacObject.BacInstance.ToString() + "_";
            mInternal.BacObjects.Add(bacObject);
            mInternal.ObjectsCount++;
            MbmObject mbmObject = new MbmObject(source.mExternal._mbmObjects[sourceIndex]);
            mbmObject.configID = (short)index;
            mbmObject.externalID = (short)index;
            // Only the device binding changes; every other Modbus setting comes from the source
            // object.
            mbmObject.nodeIndex = device.NodeIndex;
            mbmObject.deviceIndex = device.Index;
            mExternal._mbmObjects.Add(mbmObject);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// A project of this pair holding only device and its signals, for a template.
        /// </summary>
        internal ProjectBacnetMbm CreateTemplateProject(MbmDevice device)
        {
            // false builds the project without forms. Filters, operations, state values and map
            // tables are shared by reference.
            ProjectBacnetMbm template = new ProjectBacnetMbm(_internalProtocol, _externalProtocol, false);
            template.mFilters = mFilters;
            template.mOperations = mOperations;
            template.mInternal.MultiStateValues = mInternal.MultiStateValues;
            template.mInternal.BinaryStateValues = mInternal.BinaryStateValues;
            template.mInternal.MapTables = mInternal.MapTables;
            // The template's device is numbered 0 on node 0 and port 0, and is kept as its only
            // serial device.
            MbmDevice templateDevice = new MbmDevice(device) { Index = 0, NodeIndex = 0, Port = 0 };
            template.mExternal._rtuDevices.Add(templateDevice);
            for (int i = 0; i < mExternal._mbmObjects.Count; i++)
            {
                // Every signal of the device is copied, its error signal included.
                if (mExternal._mbmObjects[i].nodeIndex == device.NodeIndex && mExternal._mbmObjects[i].deviceIndex == device.Index)
                {
                    template.CopySignal(this, i, templateDevice);
                }
            }
            return template;
        }

        /// <summary>
        /// Adds the device newDevice, which the form gave a place in its line, with the signals of
        /// a template: the enabled ones, or all with ImportDisabled. The template's conversions
        /// are added to the project unless the project already has them.
        /// </summary>
        public override void AddTemplate(object sender, EventArgs e)
        {
            ModbusTemplate template = (ModbusTemplate)sender;
            MbmDevice newDevice = new MbmDevice((MbmDevice)((MyEventArgs)e).Args[0]);
            ProjectBacnetMbm templateProject = (ProjectBacnetMbm)template.Project;
            // The device is added before its error signal, so the error signal comes before the
            // template's signals in the list.
            mExternal.AddDevice(newDevice);
            CreateDeviceErrorSignal(newDevice);
            // Must run before copying, so the copied signals already refer to this project's
            // filters and operations.
            MergeTemplateConversions(templateProject);
            // The template's predicate selects signals by Active.
            foreach (int i in template.GetImportedObjects(i => templateProject.mInternal.BacObjects[i].Active))
            {
                // The template's error signal is skipped, because the new device already got its
                // own above.
                if (!templateProject.mInternal.BacObjects[i].IsVirtual)
                {
                    CopySignal(templateProject, i, newDevice);
                }
            }
            UpdateNeedSaveProtocol("", e);
            UpdateSignals("", e);
        }

        /// <summary>
        /// Points the conversions of the template's signals at the project's conversions, adding
        /// those the project does not have.
        /// </summary>
        private void MergeTemplateConversions(ProjectBacnetMbm templateProject)
        {
            // Each map gives, for every template conversion index, the matching index in the
            // project's list.
            List<int> filterMap = ExternalMbm.MergeConversions(templateProject.mFilters, mFilters);
            List<int> operationMap = ExternalMbm.MergeConversions(templateProject.mOperations, mOperations);
            // Both template lists are walked with one index, which requires them to be the same
            // length.
            for (int i = 0; i < templateProject.mInternal.BacObjects.Count; i++)
            {
                ExternalMbm.RemapConversionIDs(templateProject.mInternal.BacObjects[i].FilterIDs, filterMap);
                ExternalMbm.RemapConversionIDs(templateProject.mInternal.BacObjects[i].OperationIDs, operationMap);
                ExternalMbm.RemapConversionIDs(templateProject.mExternal._mbmObjects[i].filterIDs, filterMap);
                ExternalMbm.RemapConversionIDs(templateProject.mExternal._mbmObjects[i].operationIDs, operationMap);
            }
            // The template project now points at the project's lists, to match the remapped
            // indexes.
            templateProject.mFilters = mFilters;
            templateProject.mOperations = mOperations;
        }

        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            // The project is marked unsaved only when the form's values changed something.
            if (mExternal.UpdateInfoExternal((Control)sender))
            {
                UpdateNeedSaveProtocol(sender, e);
            }
        }

        /// <summary>
        /// The sender is the media: 0 serial line, 1 TCP, 2 both.
        /// </summary>
        private void ModifyMedia(object sender, EventArgs e)
        {
            int mediaType = (int)sender;
            // Choosing the current media again does nothing.
            if (mediaType != mExternal.mediaType)
            {
                mExternal.mediaType = mediaType;
                UpdateNeedSaveProtocol("", e);
                UpdateSignals("", e);
            }
        }

        /// <summary>
        /// Args[0] tells whether this is the last device of a batch, when the grid is refreshed.
        /// </summary>
        private void AddDevice(object sender, MyEventArgs e)
        {
            // A new device object is built from the sender before it is stored.
            MbmDevice device = new MbmDevice((MbmDevice)sender);
            mExternal.AddDevice(device);
            CreateDeviceErrorSignal(device);
            RefreshAfterDeviceChange(e);
        }

        private void ModifyDevice(object sender, MyEventArgs e)
        {
            // RefreshAfterDeviceChange also receives e, whose Args[0] tells whether this is the
            // last device of a batch.
            mExternal.ModifyDevice((MbmDevice)sender);
            RefreshAfterDeviceChange(e);
        }

        /// <summary>
        /// Deletes the device's signals, from the last one backwards so that the positions still
        /// to delete stay valid, then the device.
        /// </summary>
        private void RemoveDevice(object sender, MyEventArgs e)
        {
            MbmDevice device = (MbmDevice)sender;
            // DeleteObject renumbers every position after i, so walking backwards keeps the
            // positions still to visit valid.
            for (int i = mExternal._mbmObjects.Count - 1; i >= 0; i--)
            {
                if (mExternal._mbmObjects[i].nodeIndex == device.NodeIndex && mExternal._mbmObjects[i].deviceIndex == device.Index)
                {
                    DeleteObject(i);
                }
            }
            // The device is removed only after its signals, its error signal included.
            mExternal.RemoveDevice(device);
            RefreshAfterDeviceChange(e);
        }

        /// <summary>
        /// The sender is the new device and Args[1] the device copied: the new one gets a copy of
        /// each of its real signals.
        /// </summary>
        private void CloneDevice(object sender, MyEventArgs e)
        {
            MbmDevice device = new MbmDevice((MbmDevice)sender);
            MbmDevice source = (MbmDevice)e.Args[1];
            mExternal.AddDevice(device);
            CreateDeviceErrorSignal(device);
            // The count is taken before copying, so the copies appended during the loop are not
            // scanned again.
            int count = mExternal._mbmObjects.Count;
            for (int i = 0; i < count; i++)
            {
                MbmObject mbmObject = mExternal._mbmObjects[i];
                // Virtual signals are skipped, because CreateDeviceErrorSignal already gave the
                // clone its own.
                if (!mbmObject.isVirtual && mbmObject.nodeIndex == source.NodeIndex && mbmObject.deviceIndex == source.Index)
                {
                    CopySignal(this, i, device);
                }
            }
            RefreshAfterDeviceChange(e);
        }

        /// <summary>
        /// Saves the device and its signals as a template file chosen by the user.
        /// </summary>
        private void CreateTemplate(object sender, MyEventArgs e)
        {
            MbmDevice device = (MbmDevice)sender;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Modbus Device Template(*.bacmbm)|*.bacmbm";
                dialog.FileName = device.Name;
                // The success message appears only when the user confirms and Save reports
                // success.
                if (dialog.ShowDialog() == DialogResult.OK && ModbusTemplate.Save(dialog.FileName, CreateTemplateProject(device), Internal_Protocol.BACNET))
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Protocols.MB.External.Resources.export_template_success, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void AddTCPNode(object sender, EventArgs e)
        {
            mExternal.AddTCPNode((MbmTcpNode)sender);
            UpdateNeedSaveProtocol("", e);
        }

        private void ModifyTCPNode(object sender, EventArgs e)
        {
            // The grid is refreshed as well as marked unsaved.
            mExternal.ModifyTCPNodes((List<MbmTcpNode>)sender);
            UpdateNeedSaveProtocol("", e);
            UpdateSignals("", e);
        }

        /// <summary>
        /// The sender is the node's position in the node list; its devices' signals go with it.
        /// </summary>
        private void DeleteTCPNode(object sender, EventArgs e)
        {
            int nodeListIndex = (int)sender;
            for (int i = mExternal._mbmObjects.Count - 1; i >= 0; i--)
            {
                // Signals store a node as its list position plus 1; for example, position 0
                // matches nodeIndex 1. Signals with nodeIndex 0 are never deleted here.
                if (mExternal._mbmObjects[i].nodeIndex == nodeListIndex + 1)
                {
                    DeleteObject(i);
                }
            }
            // The node is removed after its signals.
            mExternal.RemoveTCPNode(nodeListIndex);
            UpdateNeedSaveProtocol("", e);
            UpdateSignals("", e);
        }

        /// <summary>
        /// Shows the poll records the enabled signals give and keeps the size and gap options
        /// chosen.
        /// </summary>
        private void ManagePollRecords(object sender, EventArgs e)
        {
            // Uses the same filter as PreXBLActions, but without virtual objects, and keeps the
            // configured objects unsorted. PreXBLActions builds this list again.
            mExternal._enabledMbmObjects = mExternal._mbmObjects.Where((x, i) => mInternal.BacObjects[i].Active && !x.isVirtual && mExternal.IsEnabledDevice(x)).ToList();
            using (frmPollRecords form = new frmPollRecords(mExternal))
            {
                // The size and gap options are kept only when the dialog returns OK.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    mExternal.pollRecordMaxReg = form.max_data;
                    mExternal.pollRecordMissReg = form.missing_registers;
                    UpdateNeedSaveProtocol("", e);
                }
            }
        }

        #endregion

        #region Signals viewer

        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                line = line.TrimEnd('\r', '\n');
                // Lines beginning with "0" go to the BACnet side and all others to the Modbus
                // side. The two sides take value and id in opposite argument order.
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id, ref optParam);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("ParseChangeOfValue", ex);
                // A line that fails to parse yields id and value -1.
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 2 is the BACnet value; any other column writes the Modbus side.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // The priority is used only for BACnet writes. Any failure is logged and yields an
                // empty line.
                return columnIndex == 2 ? mInternal.CreateInternalUpdateValueLine(value, objConfigId, priority) : mExternal.CreateExternalUpdateValueLine(value, objConfigId);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message);
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                // Column 2 asks the BACnet side and any other column asks the Modbus side; a
                // failure yields an empty line.
                return columnIndex == 2 ? mInternal.CreateInternalAskValueLine(objConfigID) : mExternal.CreateExternalAskValueLine(objConfigID);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return "";
            }
        }

        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                // A failure on either side returns two empty lines, even if the other side
                // succeeded.
                return new string[] { mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return new string[] { "", "" };
            }
        }

        #endregion
    }
}
