/*
 * Joins an ASCII internal side (mInternal) and a KNX external side (mExternal) into one project
 * whose two object lists run in parallel: position i in each list is the same signal. CheckProject
 * finds a KNX object by the ASCII object's configID, so configIDs are kept equal to list
 * positions. Every grid, import, delete and move method therefore changes both lists together. A
 * grid row holds the ASCII columns first, the KNX columns from mInternal.columnsCount on, and then
 * the two conversion cells. PreXBLActions builds the enabled, sorted tables that the gateway
 * configuration is made from.
 */
using System;
using System.Xml;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using MetroFramework;

using QuameTix.Protocols;
using QuameTix.Protocols.ASCII;
using QuameTix.Protocols.ASCII.Internal;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.External;
using QuameTix.Protocols.KNX.Internal;

namespace QuameTix.Projects
{
    /// <summary>
    /// ASCII to KNX: each ASCII string of the gateway is tied to one KNX communication object, row
    /// by row. The A/D mode of a string follows the DPT of its object (1-bit types are digital)
    /// and its R/W mode the object's flags.
    /// </summary>
    public class ProjectAsciiKnx : Project
    {
        /// <summary>
        /// mInternal._asciiObjects and mExternal._knxObjects must always have the same length and
        /// order.
        /// </summary>
        public InternalAscii mInternal;
        public ExternalKnx mExternal;

        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler AutoEnumASCIIColMainHandler;
        public override event EventHandler AutoEnumKNXColMainHandler;

        public override CompId CompatibilityID
        {
            get { return CompId.IBOX_ASCII_KNX; }
        }

        public ProjectAsciiKnx(bool initializeForm = true)
            : base(Internal_Protocol.ASCII, External_Protocol.KNX, initializeForm)
        {
            mInternal = new InternalAscii(false, initializeForm);
            // The grid refresh asked for by the ASCII side is passed on with an empty string as
            // sender.
            mInternal.UpdateSignalsGridViewInternal += (s, e) => UpdateSignalsGridView(String.Empty, e);
            // The sender is cast to CellModificationModel, so the ASCII side has to raise this
            // event with that model as sender.
            mInternal.UpdateObjectInDataGridView += (s, e) => UpdateThisSignalGridView((CellModificationModel)s, e);
            // The null-conditional calls let the auto-enumeration events be raised even when
            // nobody listens.
            mInternal.AutoEnumASCIIString += (s, e) => AutoEnumASCIIColMainHandler?.Invoke(s, e);

            mExternal = new ExternalKnx(initializeForm);
            mExternal.AutoEnumKNXGroupAddress += (s, e) => AutoEnumKNXColMainHandler?.Invoke(s, e);

            OemCodes.Add(0);
        }

        #region Project file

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

        #endregion Project file

        #region Gateway configuration

        /// <summary>
        /// Builds the enabled string and KNX object tables. The strings are sorted by their text;
        /// each string then holds the position of its KNX object and each KNX object the position
        /// of its string.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            // The error text stays empty on success.
            messageError = "";
            try
            {
                // Both tables are rebuilt from scratch on every call, so objects disabled since
                // the last call drop out.
                mInternal._enabledAsciiObjects = new List<AsciiObject>();
                mExternal._enabledKnxObjects = new List<KnxComObject>();
                for (int i = 0; i < mInternal._asciiObjects.Count; i++)
                {
                    if (mInternal._asciiObjects[i].isEnabled)
                    {
                        AsciiObject asciiObject = new AsciiObject(mInternal._asciiObjects[i]);
                        // externalID is set to the number of KNX objects added so far, which is
                        // exactly the position the matching KNX object gets on the next lines.
                        asciiObject.externalID = (short)mExternal._enabledKnxObjects.Count;
                        mInternal._enabledAsciiObjects.Add(asciiObject);

                        // The KNX object is taken at the same index i as the ASCII object, which
                        // depends on the two lists being parallel.
                        KnxComObject knxObject = new KnxComObject(mExternal._knxObjects[i]);
                        knxObject.Enabled = true;
                        mExternal._enabledKnxObjects.Add(knxObject);
                    }
                }
                // The ordinal comparer sorts by character code, whatever the culture, so "B" comes
                // before "a".
                mInternal._enabledAsciiObjects = mInternal._enabledAsciiObjects.OrderBy(x => x.asciiString, StringComparer.Ordinal).ToList();
                // After sorting, each KNX object is told the new position of its string. For
                // example, enabled strings "B" and "A" get externalID 0 and 1. After the sort "A"
                // is first, so KNX object 1 gets ExternalID 0 and KNX object 0 gets ExternalID 1.
                for (int i = 0; i < mInternal._enabledAsciiObjects.Count; i++)
                {
                    int knxIndex = mInternal._enabledAsciiObjects[i].externalID;
                    KnxComObject knxObject = new KnxComObject(mExternal._enabledKnxObjects[knxIndex]);
                    knxObject.ExternalID = i;
                    mExternal._enabledKnxObjects[knxIndex] = knxObject;
                }
                // Must run after both enabled tables are complete, since it walks them.
                CreateConversionsTable();
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported with one general message; the enabled tables
                // may then be only partly built.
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
            // The active conversion and mapping lists are reset, so indexes from an earlier build
            // are not reused.
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();
            for (int i = 0; i < mInternal._enabledAsciiObjects.Count; i++)
            {
                AsciiObject asciiObject = new AsciiObject(mInternal._enabledAsciiObjects[i]);
                // 0xFF (255) is the index for "no conversion" and is kept when the object has
                // neither filters nor operations.
                asciiObject.conversionID = 0xFF;
                if (asciiObject.filterIDs.Count > 0 || asciiObject.operationIDs.Count > 0)
                {
                    // The index comes from JalvirixConversion.CreateConversionList, which is given
                    // activeConversions along with the object's filters and operations.
                    asciiObject.conversionID = (short)JalvirixConversion.CreateConversionList(asciiObject.filterIDs, asciiObject.operationIDs, mFilters, mOperations, activeConversions);
                }
                mInternal._enabledAsciiObjects[i] = asciiObject;
            }
            // The KNX objects are handled after the ASCII objects, in the same way and with the
            // same activeConversions list.
            for (int i = 0; i < mExternal._enabledKnxObjects.Count; i++)
            {
                KnxComObject knxObject = new KnxComObject(mExternal._enabledKnxObjects[i]);
                knxObject.ConversionID = 0xFF;
                if (knxObject.FilterIDs.Count > 0 || knxObject.OperationIDs.Count > 0)
                {
                    knxObject.ConversionID = (short)JalvirixConversion.CreateConversionList(knxObject.FilterIDs, knxObject.OperationIDs, mFilters, mOperations, activeConversions);
                }
                mExternal._enabledKnxObjects[i] = knxObject;
            }
        }

        #endregion Gateway configuration

        #region License

        /// <summary>
        /// The licence of a gateway is its number of objects, as in "IBOX-ASCII-KNX-250". A licence
        /// that is not a positive number leaves no limit.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            int license;
            // Only a string that parses entirely as a positive integer sets a limit. For example,
            // "250" gives 250, while null, "0" or text with letters gives -1, which CheckProject
            // treats as no limit.
            if (!int.TryParse(appLicense, out license) || license <= 0)
            {
                license = -1;
            }
            // Both sides get the same limit.
            mInternal.maxObjects = license;
            mExternal.maxObjects = license;
        }

        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // A positive selectedIndex is itself used as the object count.
            if (selectedIndex > 0)
            {
                UpdateProjectLicense(selectedIndex.ToString());
            }
            else
            {
                // Otherwise the limit is first cleared to -1 and then taken from the device
                // licence, if one was given.
                UpdateProjectLicense(null);
                if (deviceLicense != null)
                {
                    UpdateProjectLicense(deviceLicense);
                }
            }
        }

        public override int GetActiveSignals()
        {
            // Counts enabled ASCII objects only; each one stands for one signal.
            return mInternal._asciiObjects.Count(x => x.isEnabled);
        }

        public override int GetMaxSignals()
        {
            return mInternal.maxObjects;
        }

        #endregion License

        #region Check project

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            // firstError has to arrive as -1. The method only ever sets it, and any other value at
            // the end is reported as a signal error.
            errorMessage = "";
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            // A limit of -1 skips the licence check.
            if (mInternal.maxObjects != -1 && GetActiveSignals() > mInternal.maxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects.ToString();
                return false;
            }
            List<AsciiObject> enabled = mInternal._asciiObjects.Where(x => x.isEnabled).ToList();
            // Grouping uses the default case-sensitive string equality, and Skip(1) keeps the
            // second and later copies in each group. For example, enabled objects 0 and 3 that
            // both hold "A" report configID 3.
            var duplicates = enabled.GroupBy(x => x.asciiString).SelectMany(grp => grp.Skip(1));
            if (duplicates.Any())
            {
                firstError = duplicates.First().configID;
                // The duplicate check outranks the per-object checks, which then do not run at
                // all.
                errorMessage = "Duplicated ASCII string";
            }
            else
            {
                // Each enabled object is checked on the ASCII side and then its KNX object on the
                // KNX side. A result other than "0" stops at the first failing object.
                foreach (AsciiObject asciiObject in enabled)
                {
                    errorMessage = mInternal.CheckProjectObjects(asciiObject, ref firstError);
                    if (errorMessage != "0") break;
                    // The KNX object is looked up by the ASCII configID, which depends on
                    // configIDs matching list positions.
                    errorMessage = mExternal.CheckProjectObjects(mExternal._knxObjects[asciiObject.configID], ref firstError);
                    if (errorMessage != "0") break;
                }
            }
            // Any error recorded through firstError is reported as a signal error, whatever
            // message came with it.
            if (firstError != -1)
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        public override void UpdateConversionIndexes()
        {
            // Drops filter and operation references that point past the end of the current
            // mFilters or mOperations lists. For example, with 3 filters, filter indexes 3 and
            // above are removed from both sides' objects.
            for (int i = 0; i < mInternal._asciiObjects.Count; i++)
            {
                AsciiObject asciiObject = new AsciiObject(mInternal._asciiObjects[i]);
                asciiObject.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                asciiObject.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mInternal._asciiObjects[i] = asciiObject;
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
            // GetInternalForm must return a frmInternalAscii here, or the cast throws.
            frmInternalAscii form = (frmInternalAscii)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            // TopLevel false lets the form be placed inside another control, where it fills its
            // container and scrolls.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override Form LoadExternalForm()
        {
            frmInternalKNX form = (frmInternalKNX)GetExternalForm();
            form.UpdateInfo += UpdateInfoExternal;
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            // The control passed in must be the frmInternalKNX returned by LoadExternalForm.
            mExternal.LoadFormOptions((frmInternalKNX)_form);
        }

        /// <summary>
        /// Takes the ASCII setting of the edited control of the ASCII page, chosen by its name, and
        /// asks for a save when the value changed.
        /// </summary>
        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            // The edited control comes in as sender, and its Name selects which ASCII setting it
            // holds. Names not listed here change nothing and never ask for a save.
            Control control = (Control)sender;
            bool changed = false;
            switch (control.Name)
            {
                // Each case compares the old setting with the new value before storing it, so a
                // save is requested only when the value really changed.
                case "rb_updateCOV":
                    changed = mInternal.detectCOV != ((RadioButton)control).Checked;
                    mInternal.detectCOV = ((RadioButton)control).Checked;
                    break;
                case "cb_ansRequired":
                    changed = mInternal.answerRequired != ((CheckBox)control).Checked;
                    mInternal.answerRequired = ((CheckBox)control).Checked;
                    break;
                case "cb_useCustomStrings":
                    changed = mInternal.customStrings != ((CheckBox)control).Checked;
                    mInternal.customStrings = ((CheckBox)control).Checked;
                    break;
                case "tb_readCmd":
                    changed = mInternal.readCommand != control.Text;
                    mInternal.readCommand = control.Text;
                    break;
                case "tb_writeCmd":
                    changed = mInternal.writeCommand != control.Text;
                    mInternal.writeCommand = control.Text;
                    break;
                case "cb_media":
                    changed = mInternal.media != ((ComboBox)control).SelectedIndex;
                    mInternal.media = ((ComboBox)control).SelectedIndex;
                    break;
                case "cb_conType":
                    changed = mInternal.connectionType != ((ComboBox)control).SelectedIndex;
                    mInternal.connectionType = ((ComboBox)control).SelectedIndex;
                    break;
                case "cb_baudrate":
                    // Convert.ToInt32 reads the combo text, so text that is not a whole number
                    // throws here.
                    changed = mInternal.baudRate != Convert.ToInt32(control.Text);
                    mInternal.baudRate = Convert.ToInt32(control.Text);
                    break;
                case "cb_dataBits":
                    changed = mInternal.dataBits != Convert.ToInt32(control.Text);
                    mInternal.dataBits = Convert.ToInt32(control.Text);
                    break;
                case "cb_parity":
                    changed = mInternal.parity != ((ComboBox)control).SelectedIndex;
                    mInternal.parity = ((ComboBox)control).SelectedIndex;
                    break;
                case "cb_stopBits":
                    changed = mInternal.stopBits != Convert.ToInt32(control.Text);
                    mInternal.stopBits = Convert.ToInt32(control.Text);
                    break;
                case "cb_dataType":
                    // The presets are 8 data bits with 1 stop bit and no, even or odd parity, or
                    // 8 data bits with 2 stop bits and no parity (parity 0 none, 1 odd, 2 even).
                    int[] parities = { 0, 2, 1, 0 };
                    // Indexes outside 0 to 3 leave the settings alone. Any preset in range asks
                    // for a save, even when the settings already match it.
                    int index = ((ComboBox)control).SelectedIndex;
                    if (index >= 0 && index < parities.Length)
                    {
                        mInternal.dataBits = 8;
                        // Only preset 3 uses 2 stop bits. For example, index 1 gives 8 data bits,
                        // 1 stop bit and parity 2.
                        mInternal.stopBits = index == 3 ? 2 : 1;
                        mInternal.parity = parities[index];
                        changed = true;
                    }
                    break;
                case "nb_tcpPort":
                    // NumericUpDown.Value is a decimal, so it is compared as a decimal and then
                    // truncated to int when stored.
                    changed = mInternal.tcpPort != ((NumericUpDown)control).Value;
                    mInternal.tcpPort = (int)((NumericUpDown)control).Value;
                    break;
                case "nb_keepAlive":
                    changed = mInternal.keepAlive != ((NumericUpDown)control).Value;
                    mInternal.keepAlive = (int)((NumericUpDown)control).Value;
                    break;
            }
            if (changed)
            {
                UpdateNeedSave(sender, e);
            }
        }

        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            // The KNX side applies the change itself and reports whether anything changed.
            if (mExternal.UpdateInfo((Control)sender))
            {
                UpdateNeedSave(sender, e);
            }
        }

        #endregion Forms

        #region Signals grid

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            rows = new List<DataGridViewRow>();
            try
            {
                // Builds one grid row per ASCII object. The ASCII cells come first, then the cells
                // of the KNX object at the same index, then the conversion cells when conversions
                // are enabled.
                for (int i = 0; i < mInternal._asciiObjects.Count; i++)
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
                // On any failure no rows are returned, and the message carries the exception text.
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
            // The plain text cell holds the conversion summary, and the button cell right after it
            // opens the dialog. The click handler relies on that order.
            DataGridViewTextBoxCell cellConversionsText = new DataGridViewTextBoxCell() { Value = "" };
            DataGridViewTextButtonCell cellConversions = new DataGridViewTextButtonCell();
            // The handler reads the object index from the clicked row when it runs, rather than
            // capturing i. It therefore still finds the right object after rows have been moved or
            // renumbered.
            cellConversions.ButtonClickHandler += delegate (object o, TextButton.TextButtonEventArgs e)
            {
                Control btn = (Control)o;
                // The sender is the TextButton's button, whose parent's parent is the grid. The
                // first selected cell is taken as the button cell being edited.
                DataGridViewCell selectedCell = ((DataGridView)btn.Parent.Parent).SelectedCells[0];
                // Column 0 holds the row number counted from 1, so subtracting 1 gives the index
                // into both object lists.
                int index = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;
                // The summary cell is the column just left of the button cell.
                DataGridViewCell conversionsCell = ((DataGridView)btn.Parent.Parent).Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];

                ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal._asciiObjects[index]);
                ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._knxObjects[index]);
                using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.ASCII, External_Protocol.KNX))
                {
                    frm.ShowDialog();
                    // Only a confirmed dialog changes the objects; otherwise the objects and both
                    // cells stay as they were.
                    if (frm.saveResults)
                    {
                        mInternal._asciiObjects[index] = JalvirixConversion.ReplaceConversions(mInternal._asciiObjects[index], frm.InternalObject);
                        mExternal._knxObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._knxObjects[index], frm.ExternalObject);
                        // The summary is rebuilt when either side still has a filter or operation;
                        // when both sides are empty it is cleared and the button shows "-".
                        if (frm.InternalObject.filterIDs.Count != 0 || frm.InternalObject.operationIDs.Count != 0 ||
                            frm.ExternalObject.filterIDs.Count != 0 || frm.ExternalObject.operationIDs.Count != 0)
                        {
                            conversionsCell.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs,
                                frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, -1);
                            e.Text = "Enabled";
                        }
                        else
                        {
                            conversionsCell.Value = "";
                            e.Text = "-";
                        }
                        UpdateNeedSave(String.Empty, e);
                    }
                }
                // Marked handled whether or not the dialog was confirmed.
                e.Handled = true;
            };

            // The starting texts follow the same rule as the handler: "Enabled" plus a summary
            // when either side has conversions, otherwise "-".
            if (mInternal._asciiObjects[i].filterIDs.Count != 0 || mInternal._asciiObjects[i].operationIDs.Count != 0 ||
                mExternal._knxObjects[i].FilterIDs.Count != 0 || mExternal._knxObjects[i].OperationIDs.Count != 0)
            {
                cellConversionsText.Value = JalvirixConversion.CreateStringFromConversions(mInternal._asciiObjects[i].filterIDs, mInternal._asciiObjects[i].operationIDs,
                    mExternal._knxObjects[i].FilterIDs, mExternal._knxObjects[i].OperationIDs, -1);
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
        /// The A/D and R/W cells follow the KNX object of the row: a 1-bit DPT is digital, and the
        /// string is read when KNX writes or updates the object, written when the object transmits
        /// or is read, or both.
        /// </summary>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            // The KNX columns start after the ASCII columns, so each KNX column index is offset by
            // mInternal.columnsCount.
            int knx = mInternal.columnsCount;
            DptObject dpt = JalvirixKnx.ConvertStringToDPTValue(Convert.ToString(dataGridViewRow.Cells[knx + mExternal.COL_DPT].Value));
            // The DPT text in the row is parsed, and only a DPT index of 1 makes the string
            // digital.
            AsciiAdMode adMode = JalvirixKnx.GetDPTIndexFromDPTValue(dpt) == 1 ? AsciiAdMode.DIGITAL : AsciiAdMode.ANALOG;
            // Each flag cell counts as set only when its trimmed text is exactly its letter.
            bool fromKnx = IsFlagCellSet(dataGridViewRow, knx + mExternal.COL_U, "U") || IsFlagCellSet(dataGridViewRow, knx + mExternal.COL_W, "W");
            bool toKnx = IsFlagCellSet(dataGridViewRow, knx + mExternal.COL_T, "T") || IsFlagCellSet(dataGridViewRow, knx + mExternal.COL_R, "R");
            // Both directions give read-write, and from-KNX alone gives read. Everything else,
            // including no flags at all, gives write. For example, U set with T and R clear gives
            // READ.
            AsciiReadWrite rwMode = fromKnx && toKnx ? AsciiReadWrite.READ_WRITE : fromKnx ? AsciiReadWrite.READ : AsciiReadWrite.WRITE;
            dataGridViewRow.Cells[mInternal.COL_DIGITAL].Value = JalvirixAscii.ConvertADToString(adMode);
            dataGridViewRow.Cells[mInternal.COL_READWRITE].Value = JalvirixAscii.GetRWStringFromIndex(rwMode);
            dataGridViewRow.Cells[mInternal.COL_DIGITAL].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_READWRITE].ReadOnly = true;
            // The string cell is locked whenever mInternal.autoASCIIString is true. This runs on
            // every row check, so a change of that setting takes effect at the next check.
            dataGridViewRow.Cells[mInternal.COL_ASCIISTRING].ReadOnly = mInternal.autoASCIIString;
            return dataGridViewRow;
        }

        private static bool IsFlagCellSet(DataGridViewRow row, int column, string flag)
        {
            // A null or empty cell becomes "" and never matches. The comparison is case-sensitive.
            return Convert.ToString(row.Cells[column].Value).Trim() == flag;
        }

        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            // Column 0 holds the row number counted from 1.
            int objID = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            int internalCount = mInternal.GetInternalCols().Count;
            int externalCount = mExternal.GetExternalCols().Count;

            DataGridViewRow tempRow = new DataGridViewRow();
            for (int i = 0; i < internalCount; i++)
            {
                // Each cell is cloned because a cell can belong to only one row, and its Value is
                // set on the clone afterwards. The first internalCount cells go to the ASCII side.
                DataGridViewCell cloneCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                cloneCell.Value = oldDataRow.Cells[i].Value;
                tempRow.Cells.Add(cloneCell);
            }
            mInternal.SaveThisRow(tempRow, objID);

            tempRow = new DataGridViewRow();
            // The next externalCount cells go to the KNX side; any conversion cells after them are
            // not part of either row.
            for (int i = internalCount; i < internalCount + externalCount; i++)
            {
                DataGridViewCell cloneCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                cloneCell.Value = oldDataRow.Cells[i].Value;
                tempRow.Cells.Add(cloneCell);
            }
            mExternal.SaveThisRow(tempRow, objID);
        }

        /// <summary>
        /// A new signal is an analog string read and written by the ASCII side, with a 2-byte float
        /// KNX object that is written, read, sent and updated; the user gives its addresses.
        /// </summary>
        private void CreateSignal(int configID)
        {
            // The default string is "D" plus the config ID padded to four digits. For example, 7
            // gives "D0007", while 12345 stays "D12345" because PadLeft never shortens.
            mInternal.CreateASCIIObject(configID, configID, "", false, "D" + configID.ToString().PadLeft(4, '0'), AsciiReadWrite.READ_WRITE, false, AsciiAdMode.ANALOG);
            mInternal.objectsCount++;
            mExternal.CreateKNXObject(configID, configID, "9.x: (2-byte, Float Value)", true, true, false, true, true, 3, "", "");
            mExternal.objectsCount++;
        }

        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow row = new DataGridViewRow();
            // With no position, or with an empty project, the signal is added at the end and its
            // row is filled here.
            if (indexRow == -1 || mInternal._asciiObjects.Count == 0)
            {
                CreateSignal(mInternal._asciiObjects.Count);
                mInternal.PopulateRow(ref row, mInternal._asciiObjects.Count - 1);
                mExternal.PopulateRow(ref row, mExternal._knxObjects.Count - 1);
                if (ConversionsEnabled())
                {
                    PopulateExtraParameters(ref row, mInternal._asciiObjects.Count - 1);
                }
            }
            else
            {
                // When inserting after an existing row, only the object lists change and the
                // returned row has no cells.
                CreateRows(1, indexRow);
            }
            return row;
        }

        public override void CreateRows(int count, int indexRow = -1)
        {
            // Without a row index nothing is created.
            if (indexRow != -1)
            {
                mInternal.IncrementIdxConfig(indexRow, count);
                mExternal.IncrementIdxConfig(indexRow, count);
                // The new signals take the config IDs right after that of the object at indexRow.
                // For example, with indexRow at configID 2 and a count of 3, they get 3, 4 and 5.
                int firstConfigID = mInternal._asciiObjects[indexRow].configID + 1;
                for (int i = firstConfigID; i < firstConfigID + count; i++)
                {
                    CreateSignal(i);
                }
                // CreateSignal adds the new objects to both lists, and sorting both lists by
                // config ID moves them next to indexRow. Both lists are sorted the same way, so
                // they stay parallel.
                mInternal._asciiObjects = mInternal._asciiObjects.OrderBy(x => x.configID).ToList();
                mExternal._knxObjects = mExternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            }
        }

        public override void DeleteObject(int index)
        {
            // The same index is removed from both lists, so they stay parallel.
            mInternal._asciiObjects.RemoveAt(index);
            mExternal._knxObjects.RemoveAt(index);
            mInternal.objectsCount = mInternal._asciiObjects.Count;
            mExternal.objectsCount = mExternal._knxObjects.Count;
            // Every remaining object is renumbered to its position. For example, deleting index 1
            // of four leaves config IDs 0, 1 and 2.
            for (int i = 0; i < mInternal._asciiObjects.Count; i++)
            {
                mInternal._asciiObjects[i].configID = i;
                mInternal._asciiObjects[i].externalID = (short)i;
                // The KNX object is replaced by an updated new object rather than changed in
                // place.
                KnxComObject knxObject = new KnxComObject(mExternal._knxObjects[i]);
                knxObject.ConfigID = (short)i;
                knxObject.ExternalID = i;
                mExternal._knxObjects[i] = knxObject;
            }
        }

        public override int ModifyObjectsPosition(int index, SignalsMove move)
        {
            mInternal.MoveRowByOne(index, move);
            mExternal.MoveRowByOne(index, move);
            // Both sides move the same row, and the result is always 1.
            return 1;
        }

        public override void ModifyMoveRow(DataGridViewRow thisRow, DataGridViewRow nextRow)
        {
            // Only the row numbers in column 0 are swapped, so each row keeps showing its position
            // after the move.
            object auxIndex = thisRow.Cells[0].Value;
            thisRow.Cells[0].Value = nextRow.Cells[0].Value;
            nextRow.Cells[0].Value = auxIndex;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            // KNX column indexes are shifted by the number of ASCII columns to match the row
            // layout.
            mInternal.GetVisibleColumns(visibleCols, 0);
            mExternal.GetVisibleColumns(visibleCols, mInternal.columnsCount);
            return visibleCols;
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // The BACnet naming and instance controls and the automatic-ASCII-string box are
            // hidden for this pair.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.cb_autoASCIIString.Visible = false;
            control.AutoEnumASCII += AutoEnumASCII;
            control.AutoEnumKNX += AutoEnumKNX;
            return control;
        }

        private void AutoEnumASCII(object sender, MyEventArgs e)
        {
            AsciiAutoEnumStruct autoEnumStruct = (AsciiAutoEnumStruct)sender;
            // The sender carries the start index and increment, and e.Args[0] holds the selected
            // cells. The ASCII side gets column offset 0 and the KNX side gets
            // mInternal.columnsCount, the same offsets GetListVisibleCols uses.
            if (mInternal.AutoASCIIString(autoEnumStruct.StartIndex, autoEnumStruct.Increment, (DataGridViewSelectedCellCollection)e.Args[0], 0))
            {
                UpdateNeedSave(sender, e);
            }
        }

        private void AutoEnumKNX(object sender, MyEventArgs e)
        {
            KnxAutoEnumStruct autoEnumStruct = (KnxAutoEnumStruct)sender;
            if (mExternal.AutoEnumGroupAddresses(autoEnumStruct.StartAddress, autoEnumStruct.Increment, autoEnumStruct.Level,
                (DataGridViewSelectedCellCollection)e.Args[0], mInternal.columnsCount))
            {
                UpdateNeedSave(sender, e);
            }
        }

        public override string GetButtonValue(object value, int columnIndex)
        {
            // Only KNX columns cycle through flag values, and the KNX side gets the column index
            // counted from its first column. All other columns use the base behaviour.
            if (columnIndex >= mInternal.columnsCount && columnIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.GetNextFlagValue(Convert.ToString(value), columnIndex - mInternal.columnsCount);
            }
            return base.GetButtonValue(value, columnIndex);
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            if (columnIndex < mInternal.columnsCount)
            {
                return mInternal.CheckColumnMultiselect(columnIndex);
            }
            if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckColumnMultiselect(columnIndex - mInternal.columnsCount);
            }
            // Columns after both sides, such as the conversion columns, always allow changes on
            // several rows at once.
            return true;
        }

        public override bool IsEnabledObject(int objectID)
        {
            // Every object counts as enabled for this pair.
            return true;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // Value checks go to the ASCII side only.
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex);
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            RowValidation rowValidation;
            if (colIndex < mInternal.columnsCount)
            {
                // The cell goes to whichever side owns its column, using that side's own column
                // index. Columns beyond both sides are always valid.
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out rowValidation);
            }
            if (colIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out rowValidation);
            }
            return true;
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        public override ExternalProtocol GetExternalProtocol()
        {
            return mExternal;
        }

        #endregion Signals grid

        #region Import

        /// <summary>
        /// Takes the rows of an imported table: the ASCII columns first, then the KNX columns.
        /// With addSignals the signals are added after the existing ones, otherwise they replace
        /// them. On an error the project is left as it was.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // New lists are taken of both sides before any change, so a failure can put the
            // earlier lists back.
            List<AsciiObject> asciiObjectsForRestore = mInternal._asciiObjects.ToList();
            List<KnxComObject> knxObjectsForRestore = mExternal._knxObjects.ToList();
            int rowIndex = -1;
            try
            {
                // Replacing clears both lists first; adding keeps them and appends.
                if (!addSignals)
                {
                    mInternal._asciiObjects.Clear();
                    mExternal._knxObjects.Clear();
                }
                for (int i = 0; i < dgv_excel.Rows.Count; i++)
                {
                    rowIndex = i + 1;
                    // Each new signal gets the current list length as its config ID, so added
                    // signals continue the existing numbering.
                    int configID = mInternal._asciiObjects.Count;
                    AsciiObject asciiObject = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, configID);
                    // The conversions text is read from the second-to-last cell of the imported
                    // row, and the same text is parsed once for filters and once for operations.
                    string conversions = Convert.ToString(dgv_excel.Rows[i].Cells[dgv_excel.Rows[i].Cells.Count - 2].Value);
                    asciiObject.filterIDs = JalvirixConversion.ConvertStringToConversion(true, true, conversions);
                    asciiObject.operationIDs = JalvirixConversion.ConvertStringToConversion(true, false, conversions);
                    mInternal._asciiObjects.Add(asciiObject);
                    mExternal._knxObjects.Add(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, configID));
                }
                mInternal.objectsCount = mInternal._asciiObjects.Count;
                mExternal.objectsCount = mExternal._knxObjects.Count;
                // The grid is refreshed only when every row was imported.
                UpdateSignalsGridView(String.Empty, new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // After a failure the earlier lists and counts come back. The message gives the
                // failing row counted from 1, or -1 if the failure happened before the first row.
                mInternal._asciiObjects = asciiObjectsForRestore;
                mExternal._knxObjects = knxObjectsForRestore;
                mInternal.objectsCount = mInternal._asciiObjects.Count;
                mExternal.objectsCount = mExternal._knxObjects.Count;
            }
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            // Cells are split by position into an ASCII row and a KNX row, and any cells after the
            // KNX columns are ignored.
            int internalCount = mInternal.GetInternalCols().Count;
            DataGridViewRow internalRow = new DataGridViewRow();
            DataGridViewRow externalRow = new DataGridViewRow();
            for (int i = 0; i < row.Cells.Count; i++)
            {
                DataGridViewCell cloneCell = (DataGridViewCell)row.Cells[i].Clone();
                cloneCell.Value = row.Cells[i].Value;
                if (i < internalCount)
                    internalRow.Cells.Add(cloneCell);
                else if (i < internalCount + mExternal.columnsCount)
                    externalRow.Cells.Add(cloneCell);
            }
            RowValidation result = mInternal.CheckThisExcelRow(internalRow, out errorMessage);
            // An ASCII error is returned at once, without checking the KNX part.
            if (result == RowValidation.ERROR)
            {
                return result;
            }
            string externalMessage;
            RowValidation externalResult = mExternal.CheckThisExcelRow(externalRow, out externalMessage);
            // Otherwise the higher RowValidation value wins and brings its own message. On a tie
            // the ASCII message is kept.
            if (externalResult > result)
            {
                errorMessage = externalMessage;
                return externalResult;
            }
            return result;
        }

        #endregion Import

        #region Gateway diagnostics

        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Trailing CR and LF are stripped before parsing.
                line = line.TrimEnd('\r', '\n');
                // A line starting with "0" belongs to the ASCII side; every other line goes to the
                // KNX side.
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("ParseChangeOfValue", ex);
                // Any parse failure is logged and reported as id and value -1.
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 1 is the ASCII value column; any other column is sent to the KNX side.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // Column 1 goes to the ASCII side and every other column to KNX. A failure is
                // logged and gives an empty line.
                if (columnIndex == 1)
                {
                    return mInternal.CreateInternalUpdateValueLine(value, objConfigId);
                }
                return mExternal.CreateExternalUpdateValueLine(value, objConfigId);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message, 0);
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                if (columnIndex == 1)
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
                // The ASCII request comes first and the KNX request second. If either fails, both
                // entries are empty.
                return new string[] { mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return new string[] { "", "" };
            }
        }

        #endregion Gateway diagnostics
    }
}
