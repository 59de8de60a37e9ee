/*
 * Turns a tab-separated ESF export into DataGridView rows for an import grid, one row per line,
 * and defines the grid columns those rows fill. ExtractRowsFromESFProj reads the whole file,
 * raises IncrementImportData before each line and hands each line to CreateESFExtractionRow. That
 * method builds the selection, name, address, DPT, description, protocol and flag cells in the
 * order CreateImportColumns lays out. One failing line is tolerated and a second stops the import.
 * The two KnxProj classes only hold fields, and CheckESFRow accepts every row.
 */
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.KNX.Internal;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace QuameTix.Protocols.KNX.External
{
    #region KNXProj

    /// <summary>
    /// Holds one communication object's description, types, U, T, Ri, W and R flags, enabled state
    /// and sending and listening group addresses as public fields, with no behaviour or checks.
    /// </summary>
    public class KnxProjComObject
    {
        /// <summary>
        /// Comobject link attribute
        /// </summary>
        public string description;
        /// <summary>
        /// Comobject applicationprogram link attribute
        /// </summary>
        public string dataType;
        /// <summary>
        /// Dataelement ObjectSize
        /// </summary>
        public string objectSize;
        /// <summary>
        /// ComobjectInfo uflag
        /// </summary>
        public bool U;
        /// <summary>
        /// ComobjectInfo tflag
        /// </summary>
        public bool T;
        /// <summary>
        /// ComobjectInfo riflag
        /// </summary>
        public bool Ri;
        /// <summary>
        /// ComobjectInfo wflag
        /// </summary>
        public bool W;
        /// <summary>
        /// ComobjectInfo rflag
        /// </summary>
        public bool R;
        /// <summary>
        /// ComobjectInfo isactive flag
        /// </summary>
        public bool commEnabled;
        /// <summary>
        /// ComobjectTable GroupAddressNum
        /// </summary>
        public string sendingName;
        /// <summary>
        /// ComobjectTableElement GroupAddressNum
        /// </summary>
        public List<string> listeningName;
    }

    /// <summary>
    /// Holds one group address as a 16-bit number together with its project id, its own name, the
    /// names of its parent and grandparent groups and its data type.
    /// </summary>
    public class KnxProjGroupAddress
    {
        /// <summary>
        /// Plain address as given in input file
        /// </summary>
        public UInt16 address;
        /// <summary>
        /// Project Name attribute
        /// </summary>
        public string id;
        /// <summary>
        /// Ga Name attribute
        /// </summary>
        public string gaName;
        /// <summary>
        /// Ga Parent Name attribute
        /// </summary>
        public string gsName;
        /// <summary>
        /// Ga Parent Parent Name attribute
        /// </summary>
        public string gpName;
        /// <summary>
        /// Ga Data Type
        /// </summary>
        public string dataType;
    }
    #endregion

    public class EsfProjectParser
    {
        /// <summary>
        /// Raised once per input line, before that line is parsed; the sender is not the parser but
        /// a string "skip;lineCount;0", so handlers must split it on ';' to read it.
        /// </summary>
        public event EventHandler IncrementImportData;

        /// <summary>
        /// Columns of an import row of an ESF file or an ETS project.
        /// </summary>
        public const int IMPORT_COL_SELECT = 0;
        /// <summary>
        /// Indexes into the CreateImportColumns list: 3 is the group address, 5 the DPT combo, 6
        /// the description, 7 the BACnet type, 8 the first of the flag columns U, T, Ri, W and R (8
        /// to 12), and 13 the listening column, which exists only when withListening is true.
        /// </summary>
        public const int IMPORT_COL_GA = 3;
        public const int IMPORT_COL_DPT = 5;
        public const int IMPORT_COL_DESCRIPTION = 6;
        public const int IMPORT_COL_BACTYPE = 7;
        public const int IMPORT_COL_U = 8;
        public const int IMPORT_COL_LISTENING = 13;

        public EsfProjectParser() { }

        /// <summary>
        /// Columns of the import grids of ESF and ETS project rows: selection, main and middle
        /// group names, group address, its name, DPT, description, BACnet type, the U, T, Ri, W
        /// and R flags and, for an ETS project, the listening addresses.
        /// </summary>
        public static List<DataGridViewColumn> CreateImportColumns(bool withListening)
        {
            // Both the constants above and CreateESFExtractionRow depend on these eight columns
            // staying in this order.
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>
            {
                new DataGridViewCheckBoxColumn() { Name = "Import", Width = 50 },
                new DataGridViewTextBoxColumn() { Name = "Main group", Width = 110 },
                new DataGridViewTextBoxColumn() { Name = "Middle group", Width = 110 },
                new DataGridViewTextBoxColumn() { Name = "Group address", Width = 90 },
                new DataGridViewTextBoxColumn() { Name = "Name", Width = 150 },
                new DataGridViewComboBoxColumn() { Name = "DPT", Width = 200 },
                new DataGridViewTextBoxColumn() { Name = "Description", Width = 150 },
                new DataGridViewComboBoxColumn() { Name = "BACnet type", Width = 90 }
            };
            // The flag columns follow the eight base columns, so U lands at index 8 and R at index
            // 12.
            foreach (string flag in new[] { "U", "T", "Ri", "W", "R" })
            {
                columns.Add(new DataGridViewTextBoxColumn() { Name = flag, Width = 30 });
            }
            if (withListening)
            {
                columns.Add(new DataGridViewTextBoxColumn() { Name = "Listening addresses", Width = 150 });
            }
            return columns;
        }

        /// <summary>
        /// Replaces rows with a fresh list and adds one row per parsable line. Returns true with OK
        /// when at most one line failed. A second failing line returns false with LINE_FAIL and
        /// keeps the rows added so far. Any exception, including a missing or unreadable file, is
        /// logged, sets rows to null and reports FILE_NOT_FOUND.
        /// </summary>
        public bool ExtractRowsFromESFProj (
            string filename, 
            string internalName, 
            ref List<DataGridViewRow> rows, 
            out Knx_Extract_Rows_Esf_Error err)
        {
            rows = new List<DataGridViewRow>();
            try // Row fields aligned with table name XML file
            {
                int skip = 0;

                string[] filelines = File.ReadAllLines(filename, Encoding.UTF8);
                foreach (string line in filelines)
                {
                    // Progress is reported before parsing, and skip here is 0 or 1, not the line
                    // index.
                    IncrementImportData?.Invoke($"{skip};{filelines.Length};{0}", new EventArgs());

                    DataGridViewRow row = null;
                    // The first line that fails while skip is 0 is dropped, and skip then stays at
                    // 1. After that, the short-circuit sends every line straight to the else-if.
                    // While skip is 0, a successful line is parsed twice, once here and once
                    // below, and only the second row is kept.
                    if (skip == 0 &&
                        !CreateESFExtractionRow(line, internalName, ref row))
                    {
                        skip++;
                    }
                    else if (CreateESFExtractionRow(line, internalName, ref row))
                    {
                        if (row != null)
                            rows.Add(row);
                    }
                    else
                    {
                        err = Knx_Extract_Rows_Esf_Error.LINE_FAIL;
                        return false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                JalvirixLog.WriteError(ex);
                rows = null;
                err = Knx_Extract_Rows_Esf_Error.FILE_NOT_FOUND;
                return false;
            }
            err = Knx_Extract_Rows_Esf_Error.OK;
            return true;
        }

        /// <summary>
        /// Builds one row from a tab-separated line. Field 0 is a dotted name path, field 1 the
        /// group address, field 2 the DPT and field 4 an optional description. Cells must be added
        /// in column order, because later steps read cells 5 and 7 back by index. Any exception,
        /// such as a line with fewer than three fields, is logged, sets row to null and returns
        /// false.
        /// </summary>
        private bool CreateESFExtractionRow (
            string line, 
            string internalName,
            ref DataGridViewRow row)
        {
            row = new DataGridViewRow();
            try
            {
                string[] arr = line.Split('\t');
                string[] splitAddress = arr[0].Split('.');
                // Reversing puts the last segment first: "Lighting.Floor1.Lamp" becomes ["Lamp",
                // "Floor1", "Lighting"], so cell 1 gets "Lighting", cell 2 "Floor1" and cell 4
                // "Lamp". Missing levels become empty strings.
                Array.Reverse(splitAddress);

                //Select (0)
                DataGridViewCheckBoxCell selectionCell = new DataGridViewCheckBoxCell();
                selectionCell.Value = true;
                selectionCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                row.Cells.Add(selectionCell);
                selectionCell.ReadOnly = false;

                //Group name (1)
                // xml converted - contains parent levels but we need only name
                // sent/listened by flags - get another GA source
                DataGridViewTextBoxCell nameCell = new DataGridViewTextBoxCell();
                if (splitAddress.Length > 2)
                    nameCell.Value = splitAddress[2];
                else
                    nameCell.Value = "";
                row.Cells.Add(nameCell);
                nameCell.ReadOnly = true;

                //Parent level 2 name(2)
                nameCell = new DataGridViewTextBoxCell();
                if (splitAddress.Length > 1)
                    nameCell.Value = splitAddress[1];
                else
                    nameCell.Value = "";
                row.Cells.Add(nameCell);
                nameCell.ReadOnly = true;

                //GroupAddress (3)
                DataGridViewTextBoxCell groupCell = new DataGridViewTextBoxCell();
                groupCell.Value = arr[1];
                row.Cells.Add(groupCell);
                groupCell.ReadOnly = true;

                //Root (4)
                DataGridViewTextBoxCell rootNumCell = new DataGridViewTextBoxCell();
                // Split always returns at least one element, so index 0 exists even for an empty
                // field.
                rootNumCell.Value = splitAddress[0];
                row.Cells.Add(rootNumCell);
                rootNumCell.ReadOnly = true;

                //KNX data type (5)
                DataGridViewComboBoxCell comboCellKnx = new DataGridViewComboBoxCell();
                // The combo returned here replaces the new one, and its Value later decides
                // whether the row can be imported.
                comboCellKnx = JalvirixKnx.AddSpecificDPTItemsToCombo(comboCellKnx, arr[2]);
                comboCellKnx.FlatStyle = FlatStyle.Flat;
                row.Cells.Add(comboCellKnx);
                comboCellKnx.ReadOnly = false;

                //Description (6)
                nameCell = new DataGridViewTextBoxCell();
                if (arr.Length > 4)
                    nameCell.Value = arr[4];
                else
                    nameCell.Value = "";
                row.Cells.Add(nameCell);
                nameCell.ReadOnly = true;

                // Cell 7 depends on internalName. BS gets a BACnet type combo derived from the DPT
                // value in cell 5, and MS gets an empty read-only text cell. Any other name adds
                // no cell here, so reading Cells[7] below throws and the line counts as failed.
                if (internalName == IBProtocol.BS.ToString())
                {
                    DataGridViewComboBoxCell comboCellBacNet = new DataGridViewComboBoxCell();
                    comboCellBacNet = JalvirixBACnet.PopulateTypesComboBox(comboCellBacNet, false, null);
                    comboCellBacNet.Value = JalvirixBACnet.ParseBacTypeString(JalvirixKnx.GetBACTypeFromKNXEIS((string)row.Cells[5].Value));
                    row.Cells.Add(comboCellBacNet);
                    comboCellBacNet.FlatStyle = FlatStyle.Flat;
                }
                else if (internalName == IBProtocol.MS.ToString())
                {
                    // No BACnet data types for MODBUS
                    DataGridViewTextBoxCell emptyCell = new DataGridViewTextBoxCell();
                    emptyCell.Value = "";
                    row.Cells.Add(emptyCell);
                    emptyCell.ReadOnly = true;
                }

                // SEND/LISTEN GAs
                DataGridViewTextBoxCell flagCell = new DataGridViewTextBoxCell();
                // The flags are derived from the text in cell 7. A value ending in "O" makes the U
                // and W conditions false, and one ending in "I" does the same for T and R. The
                // empty MODBUS cell ends in neither, so all four conditions are true.
                flagCell.Value = JalvirixKnx.ReturnFlag(!row.Cells[7].Value.ToString().EndsWith("O"), IB_Flags.U.ToString(), " ");
                row.Cells.Add(flagCell);
                flagCell.ReadOnly = true;
                flagCell = new DataGridViewTextBoxCell();
                flagCell.Value = JalvirixKnx.ReturnFlag(!row.Cells[7].Value.ToString().EndsWith("I"), IB_Flags.T.ToString(), " ");
                row.Cells.Add(flagCell);
                flagCell.ReadOnly = true;
                //Ri.
                flagCell = new DataGridViewTextBoxCell();
                // Ri is never derived from the line and is always a blank.
                flagCell.Value = " ";
                row.Cells.Add(flagCell);
                flagCell.ReadOnly = true;
                // W
                flagCell = new DataGridViewTextBoxCell();
                flagCell.Value = JalvirixKnx.ReturnFlag(!row.Cells[7].Value.ToString().EndsWith("O"), IB_Flags.W.ToString(), " ");
                row.Cells.Add(flagCell);
                flagCell.ReadOnly = true;
                flagCell = new DataGridViewTextBoxCell();
                flagCell.Value = JalvirixKnx.ReturnFlag(!row.Cells[7].Value.ToString().EndsWith("I"), IB_Flags.R.ToString(), " ");
                row.Cells.Add(flagCell);
                flagCell.ReadOnly = true;

                // A row whose DPT combo has no value still goes into the result, but it is greyed,
                // unchecked and locked so it cannot be selected for import.
                if (comboCellKnx.Value == null)
                {
                    row.DefaultCellStyle.ForeColor = Color.DarkGray;
                    row.DefaultCellStyle.BackColor = Color.LightGray;
                    selectionCell.Value = false;
                    row.ReadOnly = true;
                    selectionCell.ReadOnly = true;
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                row = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Always returns OK with an empty message and does not read its arguments.
        /// </summary>
        public RowValidation CheckESFRow (
            DataGridViewRow dataGridViewRow, 
            string internalName,
            out string errorMessage)
        {
            errorMessage = "";
            return RowValidation.OK;
        }
    }
}
