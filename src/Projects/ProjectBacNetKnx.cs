/*
 * Keeps a BACnet object list and a KNX communication object list in step, one signal per index,
 * with ConfigID equal to the position in both lists. Grid, import and delete operations edit both
 * lists together and renumber or re-sort them so that this pairing holds. Before the gateway
 * configuration is written, PreXBLActions copies the active pairs into enabled tables, cross-links
 * their ExternalIDs and assigns conversion indexes. PostXBLActions then puts BacObjects back in
 * ConfigID order. Licence settings cap the number of active signals that CheckProject accepts, and
 * diagnostics lines are routed to the BACnet or KNX side by their first character or by the grid
 * column.
 */
using System;
using System.Xml;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using MetroFramework;
using ClosedXML.Excel;

using QuameTix.Common;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.External;
using QuameTix.Protocols.KNX.Internal;

namespace QuameTix.Projects
{
    /// <summary>
    /// BACnet server to KNX: each BACnet object of the gateway is tied to one KNX communication
    /// object, row by row. The KNX objects can be imported from an ESF file or an ETS project.
    /// </summary>
    public class ProjectBacNetKnx : ProjectExternalKnx
    {
        /// <summary>
        /// BACnet side of the gateway; its BacObjects list is index-matched with
        /// mExternal._knxObjects.
        /// </summary>
        public InternalBacNet mInternal;

        public override CompId CompatibilityID
        {
            get { return CompId.IBOX_BAC_KNX; }
        }

        public ProjectBacNetKnx(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            // The BACnet side is created here, and its grid and save events are routed to this
            // project's handlers, so edits made inside it refresh the signals grid and mark the
            // project as needing a save.
            mInternal = new InternalBacNet(initializeForm);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.UpdateNeedSave += UpdateNeedSaveProtocol;
            mInternal.UpdateSignalsGridView += UpdateSignals;

            // The KNX side is assigned a new ExternalKnx built with the same initializeForm flag,
            // and its group-address auto-numbering event is hooked up.
            mExternal = new ExternalKnx(initializeForm);
            mExternal.AutoEnumKNXGroupAddress += AutoEnumKNXGroupAddress;

            OemCodes.Add(0);
        }

        /// <summary>
        /// Number of grid columns the BACnet side owns; the KNX columns start at this offset in
        /// every row.
        /// </summary>
        protected override int InternalColumnsCount
        {
            get { return mInternal.columnsCount; }
        }

        #region Project file

        public override void ParseInternalProtocol(XmlNode node)
        {
            // Reading and writing the BACnet part of the project file is left entirely to
            // InternalBacNet.
            mInternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        #endregion Project file

        #region Gateway configuration

        /// <summary>
        /// Builds the enabled BACnet and KNX tables. The BACnet objects are sorted by object ID, and
        /// each side then gets the position of its partner in the other side's table: the KNX
        /// object the row of its BACnet object, the BACnet object 0x8000 plus the position of its
        /// KNX object.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // Fresh lists are made on each run, so a second build never carries over objects
                // from an earlier one.
                mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
                mInternal.ErrorSignals = new List<BACNetSrvObject>();
                mExternal._enabledKnxObjects = new List<KnxComObject>();

                // BacObjects and _knxObjects are parallel lists: index i is one signal.
                for (int i = 0; i < mInternal.BacObjects.Count; i++)
                {
                    // Inactive signals get no entry on either side, so enabled positions differ
                    // from ConfigIDs once any signal is off; e.g. with only signals 0 and 2
                    // active, signal 2 becomes enabled position 1.
                    if (mInternal.BacObjects[i].Active)
                    {
                        BACNetSrvObject bacObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                        // ExternalID starts as the enabled position. It is the same number on both
                        // sides because the two Adds happen together, and the later loops
                        // overwrite it.
                        bacObject.ExternalID = (short)mInternal.EnabledBacObjects.Count;
                        mInternal.EnabledBacObjects.Add(bacObject);

                        // Built from _knxObjects[i], which relies on the KNX list being
                        // index-aligned with BacObjects.
                        KnxComObject knxObject = new KnxComObject(mExternal._knxObjects[i]);
                        knxObject.Enabled = true;
                        knxObject.ExternalID = mExternal._enabledKnxObjects.Count;
                        mExternal._enabledKnxObjects.Add(knxObject);
                    }
                }

                // Sorting by ObjectID breaks the positional pairing with _enabledKnxObjects, which
                // is why the pairs are relinked below through BacObjectIdTable.
                mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();
                // BacObjectIdTable is filled from the sorted list. The following loops read its
                // externalID, isVirtual and objectID entries, so this call must come after the
                // sort.
                mInternal.FillBacOnbjectAuxTable();

                // Each non-virtual table row that refers to a KNX object (externalID not -1)
                // writes its own row number into that KNX object's ExternalID.
                for (int i = 0; i < mInternal.BacObjectIdTable.Count; i++)
                {
                    int extIdx = mInternal.BacObjectIdTable[i].externalID;
                    if (extIdx != -1 && !mInternal.BacObjectIdTable[i].isVirtual)
                    {
                        KnxComObject knxObject = new KnxComObject(mExternal._enabledKnxObjects[extIdx]);
                        knxObject.ExternalID = i;
                        mExternal._enabledKnxObjects[extIdx] = knxObject;
                    }
                }

                for (int i = 0; i < mExternal._enabledKnxObjects.Count; i++)
                {
                    // The KNX object's ExternalID is used as a table row to get the BACnet
                    // ObjectID, and the sorted enabled list is then searched for it. If no object
                    // has that ID, FindIndex gives -1, the indexing throws and the catch returns
                    // false.
                    int objId = mInternal.BacObjectIdTable[mExternal._enabledKnxObjects[i].ExternalID].objectID;
                    int indexObj = mInternal.EnabledBacObjects.FindIndex(x => x.ObjectID == objId);
                    BACNetSrvObject bacObject = new BACNetSrvObject(mInternal.EnabledBacObjects[indexObj]);
                    // 0x8000 is added to the KNX position; e.g. the KNX object at position 3 gives
                    // 0x8003, that is 32771.
                    bacObject.ExternalID = 0x8000 + i;
                    mInternal.EnabledBacObjects[indexObj] = bacObject;
                }

                // ProcIdGenerator is set to 0 before CreateAlarmFaultTables runs. Conversions are
                // built only after all ExternalIDs are final.
                mInternal.ProcIdGenerator = 0;
                mInternal.CreateAlarmFaultTables();
                CreateConversionsTable();
                mInternal.CreateStatesTable();
            }
            catch (Exception ex)
            {
                // Any failure in the steps above ends here: the error is logged, and only a
                // generic resource message is given back.
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives each enabled object a conversion index, or 0xFF when it has none.
        /// </summary>
        private void CreateConversionsTable()
        {
            // Both lists start empty on each build, and conversions from the BACnet and the KNX
            // loop collect in the same activeConversions list.
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();

            for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                int conversionIdx = 0xFF;
                // An object for which ObjectIsInput is true gets a conversion only through
                // operations; its filters alone do not count. Other BACnet objects get one with
                // either filters or operations.
                if ((!JalvirixBACnet.ObjectIsInput(mInternal.EnabledBacObjects[i]) && mInternal.EnabledBacObjects[i].FilterIDs.Count > 0) ||
                     mInternal.EnabledBacObjects[i].OperationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(mInternal.EnabledBacObjects[i].FilterIDs, mInternal.EnabledBacObjects[i].OperationIDs,
                        mFilters, mOperations, activeConversions);
                }
                BACNetSrvObject bacObject = new BACNetSrvObject(mInternal.EnabledBacObjects[i]);
                // 0xFF (255) stays as the no-conversion marker when neither condition holds; the
                // index is narrowed to short.
                bacObject.ConversionID = (short)conversionIdx;
                mInternal.EnabledBacObjects[i] = bacObject;
            }

            for (int i = 0; i < mExternal._enabledKnxObjects.Count; i++)
            {
                int conversionIdx = 0xFF;
                // KNX objects get a conversion with any filter or operation, with no input check.
                if (mExternal._enabledKnxObjects[i].FilterIDs.Count > 0 || mExternal._enabledKnxObjects[i].OperationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(mExternal._enabledKnxObjects[i].FilterIDs, mExternal._enabledKnxObjects[i].OperationIDs,
                        mFilters, mOperations, activeConversions);
                }
                KnxComObject knxObject = new KnxComObject(mExternal._enabledKnxObjects[i]);
                knxObject.ConversionID = (short)conversionIdx;
                mExternal._enabledKnxObjects[i] = knxObject;
            }
        }

        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // Puts BacObjects back in ConfigID order, so each index again matches its
                // _knxObjects partner.
                mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_postXBLActions;
                return false;
            }
            return true;
        }

        public override bool ChangedIPDetected(string ip)
        {
            // The new IP is only handed to UpdateBBMDIP, and the result is always true.
            mInternal.UpdateBBMDIP(ip);
            return true;
        }

        #endregion Gateway configuration

        #region License

        /// <summary>
        /// The licence of a gateway is its number of objects: 100, 250, 600, 1200 or 3000. Any
        /// other value leaves no limit.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            // Convert.ToInt32 throws on text that is not a number, and nothing here catches it.
            int license = Convert.ToInt32(appLicense);
            // E.g. "600" gives a limit of 600, while "400" gives -1, which the checks read as no
            // limit.
            int max = new[] { 100, 250, 600, 1200, 3000 }.Contains(license) ? license : -1;
            mInternal.maxObjects = max;
            mExternal.maxObjects = max;
        }

        /// <summary>
        /// The licence chosen by hand: 1 is 100 signals, 2 is 500, 3 is 3000; 0 takes the connected
        /// device's licence, or none.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // Any index other than 1, 2 or 3 falls to default. That case clears the limit first
            // and then applies deviceLicense when one is given, so an empty device licence leaves
            // no limit.
            switch (selectedIndex)
            {
                case 1:
                    mInternal.maxObjects = mExternal.maxObjects = 100;
                    break;
                case 2:
                    mInternal.maxObjects = mExternal.maxObjects = 500;
                    break;
                case 3:
                    mInternal.maxObjects = mExternal.maxObjects = 3000;
                    break;
                default:
                    mInternal.maxObjects = mExternal.maxObjects = -1;
                    if (!string.IsNullOrEmpty(deviceLicense))
                        UpdateProjectLicense(deviceLicense);
                    break;
            }
        }

        public override int GetActiveSignals()
        {
            // Only the BACnet side's Active flag is counted; KNX objects play no part in the
            // licence count.
            return mInternal.BacObjects.Count(x => x.Active);
        }

        public override int GetMaxSignals()
        {
            return mInternal.maxObjects;
        }

        #endregion License

        #region Check project

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            // Checks run in a fixed order and stop at the first failure: at least one enabled
            // object, BACnet parameters, licence limit, then per-signal checks.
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
            int activeSignals = GetActiveSignals();
            // -1 means no limit; e.g. with a limit of 100, 101 active signals fail here, and the
            // message ends with 100.
            if (mInternal.maxObjects != -1 && activeSignals > mInternal.maxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects.ToString();
                return false;
            }
            errorMessage = CheckObjects(ref firstError);
            // firstError must come in as -1, since any other value after CheckObjects is read as a
            // signal error.
            if (firstError != -1)
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        /// <summary>
        /// "0" when every active signal is valid, or the first error with firstError set to the
        /// ConfigID of its signal.
        /// </summary>
        private string CheckObjects(ref int firstError)
        {
            // Only active signals are checked, so duplicates among inactive ones pass.
            List<BACNetSrvObject> objects = mInternal.BacObjects.Where(x => x.Active).ToList();
            // GroupBy keeps list order inside each group, so Skip(1) leaves the second and later
            // holders of a name; e.g. active names A, B, A with ConfigIDs 0, 1, 2 report ConfigID
            // 2.
            var duplicates = objects.GroupBy(s => s.Name).SelectMany(grp => grp.Skip(1));
            if (duplicates.Any())
            {
                firstError = duplicates.First().ConfigID;
                return "Duplicated BAC name";
            }
            // The same rule applies to ObjectID, checked only after names are unique.
            duplicates = objects.GroupBy(s => s.ObjectID).SelectMany(grp => grp.Skip(1));
            if (duplicates.Any())
            {
                firstError = duplicates.First().ConfigID;
                return "Duplicated ObjectId";
            }
            foreach (BACNetSrvObject bacObject in objects)
            {
                // Each object's BACnet check runs before its KNX partner's, and "0" means no
                // error.
                string error = mInternal.CheckProjectObjects(bacObject, ref firstError);
                if (error != "0") return error;
                // The KNX partner is found by ConfigID, which relies on ConfigID equalling the
                // list position.
                error = mExternal.CheckProjectObjects(mExternal._knxObjects[bacObject.ConfigID], ref firstError);
                if (error != "0") return error;
            }
            return "0";
        }

        public override void UpdateConversionIndexes()
        {
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                // Each object is copied, trimmed and written back into its slot.
                BACNetSrvObject bacObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                // References past the end of the current filter or operation lists are dropped;
                // e.g. with three filters, an entry with ConversionIndex 3 or more is removed.
                bacObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                bacObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mInternal.BacObjects[i] = bacObject;
            }
            for (int i = 0; i < mExternal._knxObjects.Count; i++)
            {
                KnxComObject knxObject = new KnxComObject(mExternal._knxObjects[i]);
                knxObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                knxObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mExternal._knxObjects[i] = knxObject;
            }
        }

        #endregion Check project

        #region Forms

        public override Form LoadInternalForm()
        {
            frmInternalBacnet form = (frmInternalBacnet)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            // Each management button of the form is routed to the matching InternalBacNet method;
            // the lambdas ignore sender and arguments.
            form.ManageMultistateValues += (s, e) => mInternal.ManageMultistateValues();
            form.ManageBinaryValues += (s, e) => mInternal.ManageBinaryValues();
            form.ManageNotificationClass += (s, e) => mInternal.ManageNotificationClass();
            form.ManageCalendars += (s, e) => mInternal.ManageCalendars();
            form.ManageSchedulers += (s, e) => mInternal.ManageSchedules();
            form.ManageTrendLogs += (s, e) => mInternal.ManageTrendLogs();
            form.ShowObjectsInfo += ShowObjectsInfo;
            // With TopLevel false and Dock Fill, the form can be placed inside another control and
            // fill it.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        private void ShowObjectsInfo(object sender, EventArgs e)
        {
            // The dialog is modal, centred on its parent, and disposed when it closes.
            using (frmObjectsInfo infoFrm = new frmObjectsInfo(mInternal))
            {
                infoFrm.StartPosition = FormStartPosition.CenterParent;
                infoFrm.ShowDialog();
            }
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool somethingChanged = false;
            bool dgUpdate = false;
            // InternalBacNet reports through the two flags whether a save is needed and whether
            // the grid must be rebuilt, and each is acted on separately.
            mInternal.UpdateInfoInternal(sender, e, ref somethingChanged, ref dgUpdate);
            if (somethingChanged) OnUpdateNeedSave(sender, e);
            if (dgUpdate) UpdateSignals(String.Empty, e);
        }

        #endregion Forms

        #region Signals grid

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            rows = new List<DataGridViewRow>();
            try
            {
                // Each row holds the BACnet cells first, then the KNX cells for the same index,
                // then the two conversion cells when conversions are on.
                for (int i = 0; i < mInternal.BacObjects.Count; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    if (ConversionsEnabled())
                    {
                        PopulateExtraParameters(ref row, i);
                    }
                    rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                // On any failure no rows are returned, only the exception text after the resource
                // message.
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Adds the conversion text cell and the button that opens the conversion dialog of the
        /// row.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextBoxCell cellConversionsText = new DataGridViewTextBoxCell() { Value = "" };
            DataGridViewTextButtonCell cellConversions = new DataGridViewTextButtonCell();
            // The handler is shared by every row's button and finds its row at click time from the
            // grid's first selected cell.
            cellConversions.ButtonClickHandler += delegate (object o, TextButton.TextButtonEventArgs e)
            {
                Control btn = (Control)o;
                DataGridViewCell selectedCell = ((DataGridView)btn.Parent.Parent).SelectedCells[0];
                // Cell 0 holds a 1-based number, so a value of 1 gives list index 0.
                int index = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;
                // The conversion text cell is the column just left of the selected button cell.
                DataGridViewCell conversionsCell = ((DataGridView)btn.Parent.Parent).Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];

                ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal.BacObjects[index]);
                ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._knxObjects[index]);
                using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.BACNET, External_Protocol.KNX))
                {
                    frm.ShowDialog();
                    // Nothing changes unless the dialog was closed with saveResults set.
                    if (frm.saveResults)
                    {
                        mInternal.BacObjects[index] = JalvirixConversion.ReplaceConversions(mInternal.BacObjects[index], frm.InternalObject, frm.MAPIndex);
                        mExternal._knxObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._knxObjects[index], frm.ExternalObject);
                        // The row counts as having conversions if either side has filters or
                        // operations, or if a multistate BACnet object has a MAPIndex other than
                        // -1 and 0xFF.
                        if (frm.InternalObject.filterIDs.Count != 0 || frm.InternalObject.operationIDs.Count != 0 || frm.ExternalObject.filterIDs.Count != 0 ||
                            frm.ExternalObject.operationIDs.Count != 0 || (frm.MAPIndex != -1 && frm.MAPIndex != 0xFF && JalvirixBACnet.ObjectIsMultistate(mInternal.BacObjects[index])))
                        {
                            conversionsCell.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs,
                                frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, frm.MAPIndex);
                            e.Text = "Enabled";
                        }
                        else
                        {
                            conversionsCell.Value = "";
                            e.Text = "-";
                        }
                        OnUpdateNeedSave(String.Empty, e);
                    }
                }
                // Marked handled whether or not the dialog saved.
                e.Handled = true;
            };

            // On creation the row shows Enabled if either side has filters or operations or
            // MapIndex is not -1; otherwise the button shows "-" and the text cell stays empty.
            if (mInternal.BacObjects[i].FilterIDs.Count != 0 || mInternal.BacObjects[i].OperationIDs.Count != 0 ||
                mExternal._knxObjects[i].FilterIDs.Count != 0 || mExternal._knxObjects[i].OperationIDs.Count != 0 || mInternal.BacObjects[i].MapIndex != -1)
            {
                cellConversionsText.Value = JalvirixConversion.CreateStringFromConversions(mInternal.BacObjects[i].FilterIDs, mInternal.BacObjects[i].OperationIDs,
                    mExternal._knxObjects[i].FilterIDs, mExternal._knxObjects[i].OperationIDs, mInternal.BacObjects[i].MapIndex);
                cellConversions.Value = "Enabled";
            }
            else
            {
                cellConversions.Value = "-";
            }
            row.Cells.Add(cellConversionsText);
            row.Cells.Add(cellConversions);
        }

        /// <summary>
        /// A new signal is an analog value with a 2-byte float KNX object that is written, read,
        /// sent and updated; the user gives its addresses.
        /// </summary>
        private void CreateSignal(int configID)
        {
            // Both sides get configID twice, so the new pair lines up by index. The KNX DPT string
            // is derived from the AV type, and each side's object counter is raised by one.
            mInternal.CreateBacNetObject(String.Empty, BacnetType.AV, false, 95, 255, -1, -1, configID, configID, false, false);
            mInternal.ObjectsCount++;
            mExternal.CreateKNXObject(configID, configID, JalvirixKnx.GetDPTStringFromBACType(BacnetType.AV), true, true, false, true, true, 3, "", "");
            mExternal.objectsCount++;
        }

        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow row = new DataGridViewRow();
            // Appending is also used when the list is empty, since there is no row to insert
            // after.
            if (indexRow == -1 || mInternal.BacObjects.Count == 0)
            {
                CreateSignal(mInternal.BacObjects.Count);
                // The new pair is the last item of both lists, so its row is filled from the last
                // index.
                mInternal.PopulateRow(ref row, mInternal.BacObjects.Count - 1);
                mExternal.PopulateRow(ref row, mExternal._knxObjects.Count - 1);
                if (ConversionsEnabled())
                {
                    PopulateExtraParameters(ref row, mInternal.BacObjects.Count - 1);
                }
            }
            else
            {
                // For an insert, IncrementIdxConfig runs on both sides before the new ConfigID is
                // read from the row at indexRow, and the new signal takes that ConfigID plus 1.
                // Sorting both lists by ConfigID then places it right after that row; the returned
                // row has no cells in this branch.
                mInternal.IncrementIdxConfig(indexRow, 1);
                mExternal.IncrementIdxConfig(indexRow, 1);
                CreateSignal(mInternal.BacObjects[indexRow].ConfigID + 1);
                mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
                mExternal._knxObjects = mExternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            }
            return row;
        }

        public override void CreateRows(int count, int indexRow = -1)
        {
            // With indexRow -1 nothing is created.
            if (indexRow != -1)
            {
                mInternal.IncrementIdxConfig(indexRow, count);
                mExternal.IncrementIdxConfig(indexRow, count);
                // The count new signals get consecutive ConfigIDs; e.g. inserting 3 after a row
                // with ConfigID 4 creates ConfigIDs 5, 6 and 7, then both lists are re-sorted into
                // ConfigID order.
                int firstConfigID = mInternal.BacObjects[indexRow].ConfigID + 1;
                for (int i = firstConfigID; i < firstConfigID + count; i++)
                {
                    CreateSignal(i);
                }
                mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
                mExternal._knxObjects = mExternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            }
        }

        /// <summary>
        /// Removes the signal at index from both lists and numbers the others by their position.
        /// </summary>
        public override void DeleteObject(int index)
        {
            // Both lists lose the same index to keep the pairing, and the counters are reset from
            // the list sizes.
            mInternal.BacObjects.RemoveAt(index);
            mExternal._knxObjects.RemoveAt(index);
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._knxObjects.Count;

            // Renumbering makes ConfigID and ExternalID equal to the new position; e.g. deleting
            // index 1 of three signals leaves the old signal 2 as ConfigID 1.
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                BACNetSrvObject bacObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                bacObject.ConfigID = (short)i;
                bacObject.ExternalID = (short)i;
                mInternal.BacObjects[i] = bacObject;

                KnxComObject knxObject = new KnxComObject(mExternal._knxObjects[i]);
                knxObject.ConfigID = (short)i;
                knxObject.ExternalID = i;
                mExternal._knxObjects[i] = knxObject;
            }
        }

        public override int ModifyObjectsPosition(int index, SignalsMove move)
        {
            // Both sides move the same row the same way, so the pairs stay aligned; the result is
            // always 1.
            mInternal.MoveRowByOne(index, move);
            mExternal.MoveRowByOne(index, move);
            return 1;
        }

        public override void ModifyMoveRow(DataGridViewRow thisRow, DataGridViewRow nextRow)
        {
            // Only cell 0, the 1-based number used to find a row's list index, is exchanged; the
            // rest of each row is left alone.
            object auxIndex = thisRow.Cells[0].Value;
            thisRow.Cells[0].Value = nextRow.Cells[0].Value;
            nextRow.Cells[0].Value = auxIndex;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            mInternal.GetVisibleColumns(visibleCols, 0);
            // KNX column numbers are offset by the BACnet column count, so both sides share one
            // numbering.
            mExternal.GetVisibleColumns(visibleCols, mInternal.columnsCount);
            return visibleCols;
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            control.AutoBacNameEnabledChanged += UpdateAutoBacName;
            control.AutoEnumBacInstance += AutoEnumBacInstance;
            // The checkbox is set from the stored AutoBacName value when the handlers are
            // attached.
            control.cb_autoBacName.Checked = mInternal.AutoBacName;
            control.AutoEnumKNX += AutoEnumKNX;
            return control;
        }

        private void UpdateAutoBacName(object sender, EventArgs e)
        {
            // sender must be the checkbox itself. Its state is stored, names are updated, the grid
            // is refreshed and a save is flagged.
            CheckBox c = (CheckBox)sender;
            mInternal.AutoBacName = c.Checked;
            mInternal.UpdateBacName(c.Checked);
            UpdateSignals(String.Empty, e);
            OnUpdateNeedSave(sender, e);
        }

        private void AutoEnumBacInstance(object sender, EventArgs e)
        {
            // sender carries the start index and increment as an AutoEnumStruct.
            AutoEnumStruct autoEnum = (AutoEnumStruct)sender;
            mInternal.AutoEnumBACInstance(autoEnum.StartIndex, autoEnum.Increment);
            UpdateSignals(String.Empty, e);
            OnUpdateNeedSave(sender, e);
        }

        public void AutoEnumKNX(object sender, MyEventArgs e)
        {
            KnxAutoEnumStruct autoEnumStruct = (KnxAutoEnumStruct)sender;
            // The selected cells arrive as the first event argument, and the KNX side gets the
            // BACnet column count to locate its own columns. A save is flagged only when the call
            // returns true.
            DataGridViewSelectedCellCollection selectedCells = (DataGridViewSelectedCellCollection)e.Args[0];
            if (mExternal.AutoEnumGroupAddresses(autoEnumStruct.StartAddress, autoEnumStruct.Increment, autoEnumStruct.Level, selectedCells, mInternal.columnsCount))
            {
                OnUpdateNeedSave(sender, e);
            }
        }

        public override bool RowModificationPostActions(out string changeMessage, Signals_Tab_Utils control = null)
        {
            changeMessage = "";
            // Names are refreshed first. Trend logs are then updated before schedules, and only
            // the first change found is reported, so when trend logs change, UpdateSchedulesConfig
            // is not called in this pass.
            if (mInternal.AutoBacName) mInternal.UpdateBacName(true);
            if (mInternal.TrendLogs.Count > 0 && mInternal.UpdateTrendLogsConfig(mInternal.TrendLogs, mInternal.BacObjects))
            {
                changeMessage = Protocols.BAC.Internal.Resources.message_trendLogsModified;
                return true;
            }
            if (mInternal.Schedules.Count > 0 && mInternal.UpdateSchedulesConfig(mInternal.Schedules, mInternal.BacObjects))
            {
                changeMessage = Protocols.BAC.Internal.Resources.message_schedulesModified;
                return true;
            }
            return false;
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // Columns are split by range; e.g. with 10 BACnet and 8 KNX columns, column 12 is KNX
            // column 2, and column 18 or higher is always allowed.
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

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // Only the BACnet side checks values here.
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex);
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        internal override void AddSpecificExcelWorksheets(XLWorkbook _workBookClosed)
        {
            // Only the BACnet side adds extra worksheets.
            mInternal.GetExcelSheet(_workBookClosed);
        }

        #endregion Signals grid

        #region Import

        /// <summary>
        /// Takes the rows of an imported table: the BACnet columns first, then the KNX columns.
        /// With addSignals the signals are added after the existing ones, otherwise they replace
        /// them. On an error the project is left as it was.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // ToList copies the lists, not the objects, so the restore below brings back the old
            // list contents.
            List<BACNetSrvObject> bacObjectsForRestore = mInternal.BacObjects.ToList();
            List<KnxComObject> knxObjectsForRestore = mExternal._knxObjects.ToList();
            int rowIndex = -1;
            try
            {
                if (!addSignals)
                {
                    mInternal.BacObjects.Clear();
                    mExternal._knxObjects.Clear();
                }
                // When adding, new signals continue from the existing count, so each row's
                // configID equals its position in BacObjects.
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                for (int i = 0; i < dgv_excel.Rows.Count; i++)
                {
                    // rowIndex is 1-based for the message and stays -1 if the failure comes before
                    // the first row.
                    rowIndex = i + 1;
                    int configID = mInternal.BacObjects.Count;
                    mInternal.BacObjects.Add(mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, configID, false, false));
                    mInternal.ObjectsCount++;
                    // KNX cells start after the BACnet columns of the same row.
                    mExternal._knxObjects.Add(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, configID));
                }
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._knxObjects.Count;
                UpdateSignals(String.Empty, new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // On any error both lists and counters return to the snapshot, including lists
                // that were cleared above.
                mInternal.BacObjects = bacObjectsForRestore;
                mExternal._knxObjects = knxObjectsForRestore;
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._knxObjects.Count;
            }
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            // Cells up to the BACnet column count form the BACnet row and the next columnsCount
            // cells form the KNX row; any further cells are dropped.
            int internalCount = mInternal.GetInternalCols().Count;
            DataGridViewRow internalRow = new DataGridViewRow();
            DataGridViewRow externalRow = new DataGridViewRow();
            for (int i = 0; i < row.Cells.Count; i++)
            {
                // Clone copies the cell, and the value is then set again from the source cell.
                DataGridViewCell cloneCell = (DataGridViewCell)row.Cells[i].Clone();
                cloneCell.Value = row.Cells[i].Value;
                if (i < internalCount)
                    internalRow.Cells.Add(cloneCell);
                else if (i < internalCount + mExternal.columnsCount)
                    externalRow.Cells.Add(cloneCell);
            }
            int errorColumn;
            RowValidation result = mInternal.CheckThisExcelRow(internalRow, out errorMessage, out errorColumn);
            // A BACnet error stops the check before the KNX side is looked at.
            if (result == RowValidation.ERROR)
            {
                return result;
            }
            string externalMessage;
            RowValidation externalResult = mExternal.CheckThisExcelRow(externalRow, out externalMessage);
            // Otherwise the higher RowValidation value of the two wins, with its message; on a tie
            // the BACnet message is kept.
            if (externalResult > result)
            {
                errorMessage = externalMessage;
                return externalResult;
            }
            return result;
        }

        /// <summary>
        /// Takes the selected rows of an ESF or ETS project import grid as new signals. The BACnet
        /// name joins the selected names with separator, the BACnet type is the one chosen in the
        /// grid, and the KNX object takes the address, DPT and flags of the row; an ETS project row
        /// also brings its listening addresses. exportMode 0 replaces the signals, 1 adds them.
        /// </summary>
        public override void PopulateProjectFromKNXDataGridView(DataGridView dgv_knx, int exportMode, bool useGPName, bool useGSName, bool useGAName,
            bool useObjectName, string separator, bool isESF)
        {
            List<BACNetSrvObject> bacObjectsForRestore = mInternal.BacObjects.ToList();
            List<KnxComObject> knxObjectsForRestore = mExternal._knxObjects.ToList();
            int rowIndex = -1;
            try
            {
                if (exportMode == 0)
                {
                    mInternal.BacObjects.Clear();
                    mExternal._knxObjects.Clear();
                }
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                foreach (DataGridViewRow row in dgv_knx.Rows)
                {
                    // rowIndex follows every row, selected or not, so the error message names the
                    // grid row.
                    rowIndex = row.Index + 1;
                    if (!Convert.ToBoolean(row.Cells[EsfProjectParser.IMPORT_COL_SELECT].Value))
                    {
                        continue;
                    }
                    // configID is the current count, so it is this signal's position in both
                    // lists.
                    int configID = mInternal.BacObjects.Count;
                    string name = JalvirixKnx.GetImportedSignalName(row, useGPName, useGSName, useGAName, useObjectName, separator);
                    BacnetType type = (BacnetType)JalvirixBACnet.ParseBacType(Convert.ToString(row.Cells[EsfProjectParser.IMPORT_COL_BACTYPE].Value));
                    mInternal.CreateBacNetObject(name, type, true, 95, 255, -1, -1, configID, configID, false, false);
                    mInternal.ObjectsCount++;

                    // Listening addresses are read only for ETS project rows that have the column,
                    // with spaces removed; ESF rows get an empty string.
                    string listening = (!isESF && row.Cells.Count > EsfProjectParser.IMPORT_COL_LISTENING) ? Convert.ToString(row.Cells[EsfProjectParser.IMPORT_COL_LISTENING].Value) : "";
                    // The five flags come from consecutive columns starting at IMPORT_COL_U, in
                    // the order U, T, Ri, W, R.
                    mExternal.CreateKNXObject(configID, configID, Convert.ToString(row.Cells[EsfProjectParser.IMPORT_COL_DPT].Value),
                        JalvirixKnx.IsImportedFlagSet(row, EsfProjectParser.IMPORT_COL_U, "U"), JalvirixKnx.IsImportedFlagSet(row, EsfProjectParser.IMPORT_COL_U + 1, "T"),
                        JalvirixKnx.IsImportedFlagSet(row, EsfProjectParser.IMPORT_COL_U + 2, "Ri"), JalvirixKnx.IsImportedFlagSet(row, EsfProjectParser.IMPORT_COL_U + 3, "W"),
                        JalvirixKnx.IsImportedFlagSet(row, EsfProjectParser.IMPORT_COL_U + 4, "R"), 3, Convert.ToString(row.Cells[EsfProjectParser.IMPORT_COL_GA].Value), listening.Replace(" ", ""));
                    // Indexing by configID relies on CreateKNXObject having appended the object at
                    // that position.
                    mExternal._knxObjects[configID].Description = Convert.ToString(row.Cells[EsfProjectParser.IMPORT_COL_DESCRIPTION].Value);
                }
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._knxObjects.Count;
                UpdateSignals(String.Empty, new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mInternal.BacObjects = bacObjectsForRestore;
                mExternal._knxObjects = knxObjectsForRestore;
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._knxObjects.Count;
            }
        }

        #endregion Import

        #region Gateway diagnostics

        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Line breaks are removed before the first character is tested. Lines starting
                // with "0" belong to the BACnet side, all others to the KNX side.
                line = line.TrimEnd('\r', '\n');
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
                // On failure id and value are both set to -1, and optParam is left as it was.
                JalvirixLog.WriteError("ParseChangeOfValue", ex);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 2 is the BACnet value column; any other column is sent to the KNX side.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // E.g. an edit in column 2 gives a BACnet write with the given priority (default
                // "16"), while an edit in column 5 gives a KNX write.
                if (columnIndex == 2)
                {
                    return mInternal.CreateInternalUpdateValueLine(value, objConfigId, priority);
                }
                return mExternal.CreateExternalUpdateValueLine(value, objConfigId);
            }
            catch (Exception ex)
            {
                // Errors give an empty line after logging.
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message, 0);
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                if (columnIndex == 2)
                {
                    return mInternal.CreateInternalAskValueLine(objConfigID);
                }
                return mExternal.CreateExternalAskValueLine(objConfigID);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return "";
            }
        }

        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                // The BACnet line comes first and the KNX line second; if either call fails, both
                // come back empty.
                return new string[] { mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return new string[] { "", "" };
            }
        }

        #endregion Gateway diagnostics

        #region Event forwarders

        private void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            // Forwards with an empty string as sender.
            OnUpdateNeedSave(String.Empty, e);
        }

        #endregion Event forwarders
    }
}
