/*
 * Connects the BACnet server settings and object list with the Windows Forms dialog, the signals
 * grid, the signals workbook and the gateway's text lines and XBL configuration. Grid edits pass
 * through CheckThisRow, which fixes up the row in place, and then SaveThisRow or
 * ExtractObjectInfoFromRow, which share ReadRowIntoObject to turn a row into a BACNetSrvObject.
 * The bulk editors (IncrementIdxConfig, SetThisBACName, UpdateBacName, AutoEnumBACInstance) each
 * replace list entries with new objects built from the old ones. Gateway traffic goes out as "0" +
 * prefix + ":" lines and comes back as change-of-value lines or XBL nodes dispatched by tag
 * number.
 */
using QuameTix.JalvirixUtils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class InternalBacNet : InternalProtocol
    {
        #region metmodos

        /// <summary>
        /// Compares each enabled object's description with its copy truncated to
        /// MAX_TOTAL_BYTES_DESCRIPTION; any difference means the text is too long. The check stops
        /// at the first such object, and the message numbers it as ConfigID + 1, the way the grid
        /// shows IDs. With no enabled objects it succeeds with an empty message.
        /// </summary>
        internal bool CheckBACnetDescriptionLimitation(out string errorMessage)
        {
            foreach (var obj in EnabledBacObjects)
            {
                if (TypeUtils.GetStringWithTruncate(obj.Description, MAX_TOTAL_BYTES_DESCRIPTION) != obj.Description)
                {
                    errorMessage = string.Format(Resources.message_description_invalidLength, obj.ConfigID + 1, MAX_TOTAL_BYTES_DESCRIPTION);
                    return false;
                }
            }

            errorMessage = "";
            return true;
        }

        /// <summary>
        /// True only when the list exists and at least one object is active; a null or all-inactive
        /// list gives false.
        /// </summary>
        internal bool CheckMinimumObjectEnabled()
        {
            if (BacObjects != null)
            {
                if (BacObjects.Exists(x => x.Active))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The one combination refused is acting as BBMD while the address comes from DHCP; every
        /// other pairing passes.
        /// </summary>
        internal bool CheckBacNetParams(bool isDHCP)
        {
            if (IsBBMD && isDHCP)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the stored settings into the dialog's controls, with isLoadingParams set for the
        /// whole of the loading and cleared only at the end.
        /// </summary>
        public override void LoadFormOptions(System.Windows.Forms.Form internalForm)
        {
            frmInternalBacnet formBacnet = (frmInternalBacnet)internalForm;
            formBacnet.isLoadingParams = true;

            formBacnet.tb_deviceName.Text = DeviceName;
            formBacnet.tb_pwd.Text = Password;
            formBacnet.tb_devInstance.Text = DeviceInstance.ToString();
            formBacnet.tb_udpPort.Text = UdpPort.ToString();

            // Role index 0 is neither role, 1 foreign device, 2 BBMD; when both flags are set the
            // foreign device role is the one shown.
            if (IsForeignDevice)
            {
                formBacnet.cb_networkRole.SelectedIndex = 1;
            }
            else if (IsBBMD)
            {
                formBacnet.cb_networkRole.SelectedIndex = 2;
            }
            else
            {
                formBacnet.cb_networkRole.SelectedIndex = 0;
            }

            formBacnet.tb_bbmdIP.Text = BbmdIP;
            formBacnet.tb_registrationTTL.Text = RegistrationTTL.ToString();

            // The table is cleared before the rows are added, so loading twice does not duplicate
            // the BDT entries.
            var bdtRows = CreateBDTRows();
            formBacnet.dgv_bdt.Rows.Clear();
            foreach (var row in bdtRows)
            {
                formBacnet.dgv_bdt.Rows.Add(row);
            }

            // The mode is kept both as the combo box selection and in the form's _instanceMode
            // field.
            formBacnet.cb_isntanceMode.SelectedIndex = (int)InstanceMode;
            formBacnet._instanceMode = (int)InstanceMode;

            formBacnet.nb_maxMasters.Value = MaxMasters;
            formBacnet.nb_maxFrames.Value = MaxInfoFrames;
            formBacnet.nb_macAddress.Value = MacAddress;
            // Baudrate is stored as the index of the combo box entry, not as a speed.
            formBacnet.cb_baudrate.SelectedIndex = Baudrate;

            // With MS/TP disabled the MS/TP choice is hidden and Media is forced to true, which
            // changes the stored setting itself, not only the dialog.
            if (MstpDisabled)
            {
                formBacnet.rb_MSTP.Visible = false;
                Media = true;
            }

            // Media true selects BACnet/IP, false MS/TP; only the panel of the chosen medium stays
            // visible.
            if (Media)
            {
                formBacnet.rb_MSTP.Checked = false;
                formBacnet.rb_IP.Checked = true;
                formBacnet.p_IP.Visible = true;
                formBacnet.p_MSTP.Visible = false;
            }
            else
            {
                formBacnet.rb_MSTP.Checked = true;
                formBacnet.rb_IP.Checked = false;
                formBacnet.p_MSTP.Visible = true;
                formBacnet.p_IP.Visible = false;

                // The MS/TP panel is moved onto the IP panel's position so it takes the same place
                // in the dialog.
                formBacnet.p_MSTP.Location = formBacnet.p_IP.Location;
            }

            formBacnet.isLoadingParams = false;
        }

        /// <summary>
        /// True as soon as any of the calendar, schedule, trend log or notification class lists has
        /// an entry.
        /// </summary>
        public bool HasAdvancedFunctioanlity()
        {
            if (Calendars.Count > 0)
                return true;
            if (Schedules.Count > 0)
                return true;
            if (TrendLogs.Count > 0)
                return true;
            if (NcList.Count > 0)
                return true;
            if (Calendars.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Rebuilds BdtTable from the grid rows in order, replacing whatever it held.
        /// </summary>
        internal void UpdateBDTValues(System.Windows.Forms.DataGridView dgv)
        {
            BdtTable.Clear();
            foreach (System.Windows.Forms.DataGridViewRow row in dgv.Rows)
            {
                BacBDTObject bdtObj = new BacBDTObject();
                bdtObj.Enabled = (bool)row.Cells[0].Value;
                bdtObj.Ip = row.Cells[1].Value != null ? row.Cells[1].Value.ToString() : "";
                // An empty port cell becomes port 0.
                bdtObj.Port = Convert.ToInt32(row.Cells[2].Value != null ? row.Cells[2].Value.ToString() : "0");
                bdtObj.Mask = row.Cells[3].Value != null ? row.Cells[3].Value.ToString() : "";
                bdtObj.Description = row.Cells[4].Value != null ? row.Cells[4].Value.ToString() : "";

                // Only the first row read is marked as the fixed BDT entry.
                if (BdtTable.Count == 0)
                    bdtObj.FixedBDT = true;

                BdtTable.Add(bdtObj);
            }
        }
        #endregion

        #region Signals grid

        /// <summary>
        /// Checks the BACnet slice of a grid row after the cell at indexChanged was edited: the
        /// instance, relinquish default, COV and state count must be numbers ("-" where they do not
        /// apply), and the cells that do not apply to the object type are set to "-" and locked.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            // DataGridViewRow is a class, so this is the same row object, not a copy: every change
            // below is also a change to oldDataRow, and later reads of oldDataRow see it.
            // isCorrect is only ever set to false here, so the caller has to start it at true.
            DataGridViewRow newDataRow = oldDataRow;
            newDataRow.Cells[COL_CONFIGID].ReadOnly = true;
            newDataRow.Cells[COL_BACNAME].ReadOnly = AutoBacName;

            int instance;
            // The instance must parse as an integer from 0 to MAX_BACINSTANCE inclusive.
            if (!Int32.TryParse(oldDataRow.Cells[COL_BACID].Value.ToString(), out instance) || instance < 0 || instance > MAX_BACINSTANCE)
            {
                isCorrect = false;
            }
            // A decimal comma is taken as a point, the separator SaveThisRow reads.
            newDataRow.Cells[COL_RELDEFAULT].Value = oldDataRow.Cells[COL_RELDEFAULT].Value.ToString().Replace(",", ".");
            newDataRow.Cells[COL_COVINCREMENT].Value = oldDataRow.Cells[COL_COVINCREMENT].Value.ToString().Replace(",", ".");
            if (!IsNumberOrDash(newDataRow.Cells[COL_RELDEFAULT].Value) || !IsNumberOrDash(newDataRow.Cells[COL_COVINCREMENT].Value))
            {
                isCorrect = false;
            }
            int states;
            // The state count is "-" or an integer; an empty cell fails.
            if (oldDataRow.Cells[COL_NUMSTATES].Value == null || (oldDataRow.Cells[COL_NUMSTATES].Value.ToString() != "-" && !Int32.TryParse(oldDataRow.Cells[COL_NUMSTATES].Value.ToString(), out states)))
            {
                isCorrect = false;
            }

            BacnetType type = (BacnetType)JalvirixBACnet.ParseBacType(oldDataRow.Cells[COL_BACTYPE].Value.ToString());
            bool analog = JalvirixBACnet.TypeIsAnalog(type);
            newDataRow.Cells[COL_UNITS].ReadOnly = !analog;
            newDataRow.Cells[COL_MAPVALUE].ReadOnly = analog || ForceName;
            newDataRow.Cells[COL_COVINCREMENT].ReadOnly = !analog;
            // The state count is editable only for a multistate type with no state text chosen; a
            // chosen text fixes the count.
            newDataRow.Cells[COL_NUMSTATES].ReadOnly = !JalvirixBACnet.TypeIsMultistate(type) || ParseLutIndex(oldDataRow.Cells[COL_MAPVALUE].Value.ToString()) != -1;
            if (analog)
            {
                newDataRow.Cells[COL_MAPVALUE].Value = "-";
                newDataRow.Cells[COL_NUMSTATES].Value = "-";
                // -1 in the units cell means no units; an analog type gets the noUnits index
                // instead.
                if (Convert.ToInt32(oldDataRow.Cells[COL_UNITS].Value) == -1)
                {
                    newDataRow.Cells[COL_UNITS].Value = (int)JalvirixBACnet.TypeUnits.noUnits;
                }
                // An analog type needs a COV increment, so "-" left from a non-analog type becomes
                // 0.
                if (oldDataRow.Cells[COL_COVINCREMENT].Value.ToString() == "-")
                {
                    newDataRow.Cells[COL_COVINCREMENT].Value = "0";
                }
            }
            else
            {
                // Non-analog types carry no units (-1) and no COV increment ("-").
                newDataRow.Cells[COL_UNITS].Value = -1;
                newDataRow.Cells[COL_COVINCREMENT].Value = "-";
            }

            // Only outputs keep a relinquish default; a multistate output starts at state 1.
            if (!JalvirixBACnet.TypeIsOutput(type))
            {
                newDataRow.Cells[COL_RELDEFAULT].ReadOnly = true;
                newDataRow.Cells[COL_RELDEFAULT].Value = "-";
            }
            else
            {
                string relinquish = newDataRow.Cells[COL_RELDEFAULT].Value.ToString();
                // For example, a multistate output with "-" or "0" gets 1, any other output with
                // "-" gets 0, and an explicit value is kept.
                if (type == BacnetType.MO && (relinquish == "-" || relinquish == "0"))
                {
                    newDataRow.Cells[COL_RELDEFAULT].Value = "1";
                }
                else if (relinquish == "-")
                {
                    newDataRow.Cells[COL_RELDEFAULT].Value = "0";
                }
                newDataRow.Cells[COL_RELDEFAULT].ReadOnly = false;
            }

            // A type change drops a state text of the other family; the state count follows the
            // chosen state text: its size for a multistate (65535 without one), 2 for a binary.
            if (indexChanged == COL_BACTYPE || indexChanged == COL_MAPVALUE)
            {
                // The ID cell shows ConfigID + 1, so subtracting 1 gives the list index of the
                // object being edited; the bounds check leaves rows that are not yet in the list
                // alone.
                int row = Convert.ToInt32(newDataRow.Cells[COL_CONFIGID].Value.ToString()) - 1;
                // When the stored object's type and the type now in the row differ in being
                // multistate, a state text chosen for the old family no longer fits and is
                // cleared.
                if (indexChanged == COL_BACTYPE && row >= 0 && row < BacObjects.Count
                    && JalvirixBACnet.TypeIsMultistate(BacObjects[row].TypeIndex) != JalvirixBACnet.TypeIsMultistate(type))
                {
                    newDataRow.Cells[COL_MAPVALUE].Value = "-";
                }
                int lut = ParseLutIndex(newDataRow.Cells[COL_MAPVALUE].Value.ToString());
                if (JalvirixBACnet.TypeIsMultistate(type))
                {
                    // An unknown index is treated like no text. Example: with three multistate
                    // texts, "5: ..." gives lut 5, so the text becomes "-" and the count 65535;
                    // with no text and a typed count of 4, the count stays 4 and is editable; "1:
                    // ..." takes the count from text 1 and locks it.
                    if (lut == -1 || lut >= MultiStateValues.Count)
                    {
                        newDataRow.Cells[COL_MAPVALUE].Value = "-";
                        if (newDataRow.Cells[COL_NUMSTATES].Value.ToString() == "-" || lut != -1)
                        {
                            newDataRow.Cells[COL_NUMSTATES].Value = ((int)Math.Pow(2, 16) - 1).ToString();
                        }
                        newDataRow.Cells[COL_NUMSTATES].ReadOnly = false;
                    }
                    else
                    {
                        newDataRow.Cells[COL_NUMSTATES].Value = MultiStateValues[lut].ElementsCount.ToString();
                        newDataRow.Cells[COL_NUMSTATES].ReadOnly = true;
                    }
                }
                else if (JalvirixBACnet.TypeIsBinary(type))
                {
                    // A binary object with a valid text always has 2 states; without one the count
                    // is "-".
                    if (lut >= BinaryStateValues.Count)
                    {
                        newDataRow.Cells[COL_MAPVALUE].Value = "-";
                        lut = -1;
                    }
                    newDataRow.Cells[COL_NUMSTATES].Value = lut == -1 ? "-" : "2";
                    newDataRow.Cells[COL_NUMSTATES].ReadOnly = true;
                }
            }
            return newDataRow;
        }

        /// <summary>
        /// Parsed with the invariant culture, so only a point is a decimal separator, which is why
        /// CheckThisRow replaces commas first.
        /// </summary>
        private static bool IsNumberOrDash(object value)
        {
            float number;
            return value != null && (value.ToString() == "-" || float.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number));
        }

        /// <summary>
        /// Stores the BACnet slice of a grid row into the object at rowIndex.
        /// </summary>
        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            // The object is built from the stored one, the row's columns are written over it, and
            // it then replaces the stored entry in the list.
            BACNetSrvObject newObject = new BACNetSrvObject(BacObjects[rowIndex]);
            ReadRowIntoObject(tempDataRow, 0, newObject);
            BacObjects[rowIndex] = newObject;
        }

        /// <summary>
        /// A new object from the BACnet slice of an imported row (its columns from offsetColumn),
        /// with the given ConfigID. A virtual object is fixed as well.
        /// </summary>
        internal BACNetSrvObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn = 0, int offsetCfgId = 0, bool isVirtual = false, bool isGeneral = false)
        {
            BACNetSrvObject newObject = new BACNetSrvObject();
            // NcConfig has to exist before ReadRowIntoObject, which writes
            // NcConfig.NotificationIndex.
            newObject.NcConfig = new NotificationClassConfig();
            newObject.ConversionID = 255;
            newObject.MapIndex = -1;
            ReadRowIntoObject(row, offsetColumn, newObject);
            // This overwrites the ConfigID and ExternalID that ReadRowIntoObject took from the ID
            // cell, so an imported row gets the position the caller chooses.
            newObject.ConfigID = (short)offsetCfgId;
            newObject.ExternalID = offsetCfgId;
            // Filters and operations both come from the second-to-last cell of the row, read twice
            // with a different second flag.
            newObject.FilterIDs = JalvirixConversion.ConvertStringToConversion(true, true, row.Cells[row.Cells.Count - 2].Value.ToString());
            newObject.OperationIDs = JalvirixConversion.ConvertStringToConversion(true, false, row.Cells[row.Cells.Count - 2].Value.ToString());
            newObject.IsVirtual = isVirtual;
            newObject.IsFixed = isVirtual;
            newObject.IsGeneral = isGeneral;
            newObject.Prefix = GetPrefixFromObject(newObject);
            if (AutoBacName)
            {
                // With automatic names the row shows the prefix before the name.
                string name = Convert.ToString(row.Cells[COL_BACNAME + offsetColumn].Value);
                // ReadRowIntoObject skips the name under automatic naming, so it is set here. A
                // cell holding the prefix followed by "Pump" stores "Pump"; a name without the
                // prefix is kept whole.
                newObject.Name = name.StartsWith(newObject.Prefix) ? name.Substring(newObject.Prefix.Length) : name;
            }
            return newObject;
        }

        /// <summary>
        /// offset moves every column index, so the same reading serves the signals grid (offset 0)
        /// and imported rows whose BACnet columns start later.
        /// </summary>
        private void ReadRowIntoObject(DataGridViewRow row, int offset, BACNetSrvObject newObject)
        {
            // The ID column shows ConfigID + 1.
            newObject.ConfigID = (short)(Convert.ToInt32(row.Cells[COL_CONFIGID + offset].Value.ToString()) - 1);
            newObject.ExternalID = newObject.ConfigID;
            newObject.Active = Convert.ToBoolean(row.Cells[COL_ENABLED + offset].Value);
            newObject.Description = Convert.ToString(row.Cells[COL_DESCRIPTION + offset].Value);
            if (!AutoBacName)
            {
                newObject.Name = Convert.ToString(row.Cells[COL_BACNAME + offset].Value);
            }
            newObject.TypeIndex = (BacnetType)JalvirixBACnet.ParseBacType(row.Cells[COL_BACTYPE + offset].Value.ToString());
            // The object identifier and the prefix are worked out only after type and instance are
            // read, since both are built from them.
            newObject.BacInstance = Convert.ToInt32(row.Cells[COL_BACID + offset].Value.ToString());
            object units = row.Cells[COL_UNITS + offset].Value;
            // The units cell may hold the list index as an int or the full unit text, which is
            // turned into its index first.
            newObject.BacUnits = JalvirixBACnet.GetUnitsFromIndex(units is int ? (int)units : JalvirixBACnet.GetIndexUnitsFromFull(Convert.ToString(units)));
            newObject.NcConfig.NotificationIndex = ParseLutIndex(row.Cells[COL_NC + offset].Value.ToString());
            newObject.LutIndex = ParseLutIndex(row.Cells[COL_MAPVALUE + offset].Value.ToString());
            // A "-" state count is stored as -1; relinquish default and COV keep -1 as float.
            newObject.StatesCount = (int)ParseNumberOrDash(row.Cells[COL_NUMSTATES + offset].Value.ToString());
            newObject.RelinquishDefault = ParseNumberOrDash(row.Cells[COL_RELDEFAULT + offset].Value.ToString());
            newObject.Cov = ParseNumberOrDash(row.Cells[COL_COVINCREMENT + offset].Value.ToString());
            newObject.ObjectID = JalvirixBACnet.GetObjectID(newObject.TypeIndex, newObject.BacInstance);
            newObject.Prefix = GetPrefixFromObject(newObject);
        }

        /// <summary>
        /// "-" is -1, the value the grid shows as "-".
        /// </summary>
        private static float ParseNumberOrDash(string text)
        {
            if (text == "-")
            {
                return -1;
            }
            // A comma is read as the decimal point, so "1,5" gives 1.5.
            return Convert.ToSingle(text.Replace(",", "."), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The index before the ':' of a state text or notification class cell ("3: On; Off"); "-"
        /// is -1.
        /// </summary>
        private int ParseLutIndex(string text)
        {
            if (text == null || text == "-" || text == "")
            {
                return -1;
            }
            // For example "3: On; Off" splits at ':' to "3" and gives 3.
            return Convert.ToInt32(text.Split(':')[0]);
        }

        /// <summary>
        /// Inputs are never written from the signals grid; outputs and values are.
        /// </summary>
        public override bool GetWriteEnabled(int index)
        {
            return !JalvirixBACnet.ObjectIsInput(BacObjects[index]);
        }

        public override bool SortByNumber(int index)
        {
            // These columns hold numbers, so they are sorted by value rather than as text.
            return index == COL_CONFIGID || index == COL_BACID || index == COL_COVINCREMENT || index == COL_RELDEFAULT || index == COL_NUMSTATES;
        }

        /// <summary>
        /// A state text may be given to several rows at once only when they are all of the first
        /// row's family (multistate or binary).
        /// </summary>
        internal bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            if (columnIndex == COL_MAPVALUE)
            {
                // When the first selected row is multistate, every other row must be multistate
                // too; otherwise both must be binary, so a first row of neither family refuses the
                // text for all.
                if (JalvirixBACnet.ObjectIsMultistate(BacObjects[firstRowIndex]))
                {
                    return JalvirixBACnet.ObjectIsMultistate(BacObjects[rowIndex]);
                }
                return JalvirixBACnet.ObjectIsBinary(BacObjects[firstRowIndex]) && JalvirixBACnet.ObjectIsBinary(BacObjects[rowIndex]);
            }
            return true;
        }

        /// <summary>
        /// The ID, the name and the instance are different in every row, so they are not changed
        /// for several rows at once.
        /// </summary>
        internal bool CheckColumnMultiselect(int columnIndex)
        {
            return columnIndex != COL_CONFIGID && columnIndex != COL_BACNAME && columnIndex != COL_BACID;
        }

        /// <summary>
        /// The columns shown in the project summary, moved by offset.
        /// </summary>
        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            visibleCols.Add(COL_CONFIGID + offset);
            visibleCols.Add(COL_BACNAME + offset);
            visibleCols.Add(COL_BACTYPE + offset);
            visibleCols.Add(COL_BACID + offset);
        }

        internal bool VisibleSummaryCol(int index)
        {
            // The list is built fresh with offset 0 on each call, so the answer matches the
            // signals grid's own column positions.
            List<int> visibleCols = new List<int>();
            GetVisibleColumns(visibleCols, 0);
            return visibleCols.Contains(index);
        }

        /// <summary>
        /// Moves the ConfigID of every object after offset by increment, after rows are inserted.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            // Objects from offset + 1 on are shifted; the one at offset keeps its ID. Example:
            // offset 2, increment 1 turns ConfigIDs 3, 4, 5 at indexes 3 to 5 into 4, 5, 6.
            for (int i = offset + 1; i < BacObjects.Count; i++)
            {
                BACNetSrvObject tempObject = new BACNetSrvObject(BacObjects[i]);
                tempObject.ConfigID = (short)(tempObject.ConfigID + increment);
                tempObject.ExternalID = tempObject.ConfigID;
                BacObjects[i] = tempObject;
            }
        }

        /// <summary>
        /// Gives the object at index a generated name. With includePrefix (automatic naming turned
        /// off) the type and instance prefix becomes part of the name, so the name shown stays.
        /// </summary>
        internal void SetThisBACName(int index, string name, bool includePrefix)
        {
            BACNetSrvObject tempObject = new BACNetSrvObject(BacObjects[index]);
            // The prefix is worked out again first, so the name includes the prefix that matches
            // the object's current type and instance.
            tempObject.Prefix = GetPrefixFromObject(tempObject);
            tempObject.Name = includePrefix ? tempObject.Prefix + name : name;
            BacObjects[index] = tempObject;
        }

        /// <summary>
        /// Renews the type and instance prefix of every object for automatic naming; when automatic
        /// naming is turned off, the prefix becomes part of each name, and comes off it again when
        /// automatic naming is turned on.
        /// </summary>
        internal void UpdateBacName(bool autoName)
        {
            for (int i = 0; i < BacObjects.Count; i++)
            {
                BACNetSrvObject tempObject = new BACNetSrvObject(BacObjects[i]);
                // The stored prefix is the one used to add or strip, so the name is changed with
                // the same prefix it was shown with; the new prefix is worked out only afterwards.
                // Example: with automatic naming turned off, prefix P and name "Temp" give
                // "PTemp"; turning it back on gives "Temp" again. Names that already match the
                // wanted form are left as they are.
                if (!autoName && !string.IsNullOrEmpty(tempObject.Prefix) && !tempObject.Name.StartsWith(tempObject.Prefix))
                {
                    tempObject.Name = tempObject.Prefix + tempObject.Name;
                }
                else if (autoName && !string.IsNullOrEmpty(tempObject.Prefix) && tempObject.Name.StartsWith(tempObject.Prefix))
                {
                    tempObject.Name = tempObject.Name.Substring(tempObject.Prefix.Length);
                }
                tempObject.Prefix = GetPrefixFromObject(tempObject);
                BacObjects[i] = tempObject;
            }
        }

        /// <summary>
        /// Numbers the instances of the objects that are not fixed: startIndex, then step by
        /// increment.
        /// </summary>
        internal void AutoEnumBACInstance(int startIndex, int increment)
        {
            // Fixed objects are skipped without using up a number. Example: start 10, increment 2,
            // objects [fixed, B, C] give B 10 and C 12; the object identifier and prefix follow
            // each new instance.
            int instance = startIndex;
            for (int i = 0; i < BacObjects.Count; i++)
            {
                if (BacObjects[i].IsFixed)
                {
                    continue;
                }
                BACNetSrvObject tempObject = new BACNetSrvObject(BacObjects[i]);
                tempObject.BacInstance = instance;
                tempObject.ObjectID = JalvirixBACnet.GetObjectID(tempObject.TypeIndex, tempObject.BacInstance);
                tempObject.Prefix = GetPrefixFromObject(tempObject);
                BacObjects[i] = tempObject;
                instance += increment;
            }
        }

        /// <summary>
        /// The support sheet of the signals workbook: the units the units column takes.
        /// </summary>
        internal IXLWorksheet GetExcelSheet(XLWorkbook wb)
        {
            // The sheet is added to the workbook passed in; row 1 holds the bold header, and the
            // unit names fill column 1 from row 2, in the order of the grid's units combo box.
            IXLWorksheet bacnetSheet = wb.Worksheets.Add("BACnet Server");
            bacnetSheet.Cell(1, 1).Value = "Units";
            bacnetSheet.Cell(1, 1).Style.Font.Bold = true;
            bacnetSheet.Cell(1, 1).WorksheetColumn().Width = 100;
            DataGridViewComboBoxCell cb = JalvirixBACnet.PopulateUnitsComboBox(new DataGridViewComboBoxCell());
            for (int i = 0; i < cb.Items.Count; i++)
            {
                bacnetSheet.Cell(i + 2, 1).Value = cb.Items[i];
            }
            return bacnetSheet;
        }

        #endregion

        #region Gateway lines

        /// <summary>
        /// A value change the gateway reports: "prefix:OOOOOOOO=value[;x;opt]", the object
        /// identifier in hexadecimal; "f" is 255.
        /// </summary>
        internal void ParseInternalChangeOfValue(string line, ref double value, ref int id, ref int optParam1)
        {
            // Example: "X:0000001F=21.5;a;3" splits at '=' into "X:0000001F" and "21.5;a;3"; the
            // hex part after ':' gives object identifier 31, whose enabled object supplies id,
            // value becomes 21.5, and the third ';' part sets optParam1 to 3.
            string[] array = line.Split('=');
            int objectID = int.Parse(array[0].Split(':')[1], NumberStyles.HexNumber);
            BACNetSrvObject changedObject = EnabledBacObjects.Find(x => x.ObjectID == objectID);
            id = changedObject.ConfigID;
            if (array[1] == "f")
            {
                value = 255.0;
            }
            else
            {
                // Only the part before the first ';' is the value, parsed with the invariant
                // culture so the point is the separator.
                value = float.Parse(array[1].Split(';')[0], CultureInfo.InvariantCulture.NumberFormat);
            }
            // optParam1 is written only when the value part has exactly three ';' fields;
            // otherwise the caller's value stays.
            if (array[1].Split(';').Length == 3)
            {
                optParam1 = Convert.ToInt32(array[1].Split(';')[2]);
            }
        }

        internal string CreateInternalUpdateValueLine(string value, int objConfigID, string priority)
        {
            // Only enabled objects are searched; when the formatter returns an empty text, no line
            // is sent and the result is empty.
            string text = JalvirixBACnet.CreateSignalViewerLineNoPrefix(EnabledBacObjects.Find(x => x.ConfigID == objConfigID), value, priority);
            if (text == "")
            {
                return "";
            }
            return "0" + GetPrefix() + ":" + text;
        }

        /// <summary>
        /// Asks the gateway for an object's value: "0BS:OOOOOOOO?".
        /// </summary>
        internal string CreateInternalAskValueLine(int objConfigID)
        {
            // An object that is not enabled, or an unknown ConfigID, gives an empty line.
            int index = EnabledBacObjects.FindIndex(x => x.ConfigID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            // The identifier is upper-case hex padded to eight digits, so 31 gives "0000001F".
            string text = EnabledBacObjects[index].ObjectID.ToString("X").PadLeft(8, '0');
            return "0" + GetPrefix() + ":" + text + "?";
        }

        /// <summary>
        /// Takes the settings back from the configuration received from the gateway: device name,
        /// media, instance, BACnet/IP, MS/TP and the calendars, notification classes and schedules
        /// among the objects.
        /// </summary>
        internal void UpdateBACNetParametersFromXBL(XblNode bacXBL)
        {
            // Each child element is dispatched by its tag number; tags with no case, such as 3,
            // are skipped. Tags 5, 6 and 7 are nested nodes handled by their own readers.
            foreach (XblElement item in bacXBL.Items)
            {
                switch (item.tagId)
                {
                    case 1:
                        // Multi-byte numbers in the XBL content are read with BitConverter and
                        // then passed through XBLParser.ReverseBytes; single flags are true for
                        // any nonzero first byte.
                        DeviceName = XBLParser.ConvertByteArrayFixedToString(item.rawContent);
                        break;
                    case 2:
                        // True means BACnet/IP and false MS/TP, as LoadFormOptions shows the
                        // panels.
                        Media = item.rawContent[0] != 0;
                        break;
                    case 4:
                        DeviceInstance = XBLParser.ReverseBytes(BitConverter.ToInt32(item.rawContent, 0));
                        break;
                    case 5:
                        UpdateBacNetIPFromXBL((XblNode)item);
                        break;
                    case 6:
                        UpdateBacNetMSTPFromXBL((XblNode)item);
                        break;
                    case 7:
                        ExtractObjectsInfoFromXBL((XblNode)item);
                        break;
                }
            }
        }

        private void UpdateBacNetIPFromXBL(XblNode ipNode)
        {
            foreach (XblElement item in ipNode.Items)
            {
                switch (item.tagId)
                {
                    case 1:
                        // The port is read as an unsigned 16-bit number, and the TTL below as a
                        // signed one.
                        UdpPort = XBLParser.ReverseBytes(BitConverter.ToUInt16(item.rawContent, 0));
                        break;
                    case 2:
                        IsForeignDevice = item.rawContent[0] != 0;
                        break;
                    case 3:
                        // IPAddress takes the raw bytes as they are, so four bytes give an IPv4
                        // address in dotted form.
                        BbmdIP = new System.Net.IPAddress(item.rawContent).ToString();
                        break;
                    case 4:
                        RegistrationTTL = XBLParser.ReverseBytes(BitConverter.ToInt16(item.rawContent, 0));
                        break;
                    case 5:
                        IsBBMD = item.rawContent[0] != 0;
                        break;
                    case 6:
                        // The BDT table is replaced as a whole by the list built from the
                        // element's bytes.
                        BdtTable = JalvirixBACnet.ExtractBDTInfoFromXBL(item.rawContent);
                        break;
                }
            }
        }

        private void UpdateBacNetMSTPFromXBL(XblNode mstpNode)
        {
            foreach (XblElement item in mstpNode.Items)
            {
                switch (item.tagId)
                {
                    case 1:
                        // Each MS/TP setting is the first byte of its element; Baudrate is stored
                        // as the same index the baud rate combo box uses.
                        MaxMasters = item.rawContent[0];
                        break;
                    case 2:
                        MaxInfoFrames = item.rawContent[0];
                        break;
                    case 3:
                        MacAddress = item.rawContent[0];
                        break;
                    case 4:
                        Baudrate = item.rawContent[0];
                        break;
                }
            }
        }

        #endregion
    }
}
