/*
 * Reads a ClosedXML workbook opened at construction and turns its "Signals" sheet into
 * DataGridView columns and rows and its "Conversions" sheet into Conversion objects. Parse first
 * runs ExcelScanInformation, which stores the used range of "Signals" in _range, and then
 * PopulateDGVFromRange, which reads from that stored range; the scan therefore has to come first.
 * ExcelImportConversions also replaces _range, with the "Conversions" range. Checks on single rows
 * are handed to the Project given at construction. Failures come back as a false return plus an
 * Excel_Parser_Error code or a logged message, not as exceptions.
 */
using ClosedXML.Excel;
using QuameTix.Projects;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuameTix
{
    public class ExcelParser
    {
        private XLWorkbook _workBook;
        private Project _project;
        /// <summary>
        /// Used range of whichever sheet was scanned last. It is shared state: PopulateDGVFromRange
        /// reads it without reloading, so it must hold the "Signals" range when that method runs.
        /// </summary>
        private IXLRange _range;
        public XLWorkbook WorkBook { get { return _workBook; } }
        public Project mProject
        {
            get
            {
                return _project;
            }
        }
        /// <summary>
        /// Raised once per data row. The sender is a "row;total;1" string rather than this parser.
        /// </summary>
        public event EventHandler IncrementImportData;

        /// <summary>
        /// Opens the workbook here, outside any try block, so a missing or unreadable file throws
        /// from the constructor.
        /// </summary>
        public ExcelParser(string filename, Project project)
        {
            _workBook = new XLWorkbook(filename);
            _project = project;
        }

        /// <summary>
        /// If the scan fails, err keeps the scan's code (VERSION or SCAN_INFORMATION) and no
        /// population is attempted.
        /// </summary>
        public bool Parse(out Excel_Parser_Error err, out List<DataGridViewColumn> cols, out List<DataGridViewRow> rows)
        {
            if (!ExcelScanInformation(out err))
            {
                cols = null;
                rows = null;
                return false;
            }

            if (!PopulateDGVFromRange(out cols, out rows))
            {
                err = Excel_Parser_Error.POPULATE_DGV_FROM_RANGE;
                return false;
            }

            err = Excel_Parser_Error.OK;
            return true;
        }

        public bool ExcelImportConversions(out List<Conversion> tempListConversions)
        {
            tempListConversions = new List<Conversion>();
            try
            {
                IXLWorksheet workSheet = _workBook.Worksheet("Conversions");
                _range = workSheet.RangeUsed();
                int columnsCount = _range.ColumnCount(), rowsCount = _range.RowCount();
                Conversion conversion;
                // Starting at 1 and reading Row(i + 1) skips the range's first row as a header.
                // With 5 used rows, rows 2 to 5 are read. An invalid row is logged and skipped, so
                // one bad row does not stop the import.
                for (int i = 1; i < rowsCount; i++)
                {                       
                    string messageError;
                    if(!CheckRowConversion(_range.Row(i+1), i + 1, out conversion, out messageError))
                    {
                        JalvirixLog.WriteError(Properties.Resources.error_excel_rowConversions, new Exception(messageError));
                        continue;
                    }
                    tempListConversions.Add(conversion);
                }    

                return true;
            } catch (Exception ex)
            {
                JalvirixLog.WriteError(Properties.Resources.error_excel_tableConversions, ex);
                return false;
            }            
        }

        /// <summary>
        /// Expected columns are 1 index, 2 description, 3 type name, and 4 to 7 four float
        /// parameters. Every field is validated before a Conversion is built, so a false result
        /// leaves newConversion null.
        /// </summary>
        private bool CheckRowConversion(IXLRangeRow rowExcel, int posRow, out Conversion newConversion, out string messageError)
        {
            try
            {
                messageError = "";

                int idx;
                if (!Int32.TryParse(rowExcel.Cell(1).Value.ToString(), out idx))
                {
                    messageError = String.Format(Properties.Resources.error_excelParseCol, "Idx",  posRow, rowExcel.Cell(1).Value.ToString());
                    newConversion = null;
                    return false;
                }

                float paramTemp;
                int typeConversion;
                // A result of -1 marks an unrecognised type name. Any other value is cast to
                // ConversionType below.
                if ((typeConversion = JalvirixConversion.GetTypeByString(rowExcel.Cell(3).Value.ToString())) == -1)
                {
                    messageError = String.Format(Properties.Resources.error_excelParseCol, "Type", posRow, rowExcel.Cell(3).Value.ToString());
                    newConversion = null;
                    return false;
                }

                // Columns 4 to 7 are reported as "Param 1" to "Param 4" through col - 3.
                for (int col = 4; col < 8; col++)
                {
                    if (!float.TryParse(rowExcel.Cell(col).Value.ToString(), out paramTemp))
                    {
                        messageError = String.Format(Properties.Resources.error_excelParseCol, "Param " + (col - 3), posRow, rowExcel.Cell(col).Value.ToString());
                        newConversion = null;
                        return false;
                    }
                }

                newConversion = new Conversion();
                newConversion.Index = idx;
                newConversion.Description = rowExcel.Cell(2).Value.ToString();
                newConversion.Type = (Enums.ConversionType)typeConversion;
                // These parses repeat the TryParse checks above with the same culture rules, so
                // they cannot fail at this point.
                newConversion.Param1= float.Parse(rowExcel.Cell(4).Value.ToString());
                newConversion.Param2 = float.Parse(rowExcel.Cell(5).Value.ToString());
                newConversion.Param3 = float.Parse(rowExcel.Cell(6).Value.ToString());
                newConversion.Param4 = float.Parse(rowExcel.Cell(7).Value.ToString());

                return true;
            } catch (Exception eg)
            {
                JalvirixLog.WriteError(eg);
                messageError = eg.Message;
                newConversion = null;
                return false;
            }
        }

        public bool ExcelScanInformation(out Excel_Parser_Error err, bool checkVersion = true)
        {
            try
            {
                IXLWorksheet workSheet = _workBook.Worksheet("Signals");
                _range = workSheet.RangeUsed();
                if (!checkVersion)
                {
                    err = Excel_Parser_Error.OK;
                    return true;
                }
                Version version = new Version(_range.Cell(3, 2).Value.ToString());
                if (Application.ProductVersion != version.ToString())
                {
                    err = Excel_Parser_Error.VERSION;
                    return false;
                }
            }
            catch (Exception)
            {
                err = Excel_Parser_Error.SCAN_INFORMATION;
                return false;
            }
            err = Excel_Parser_Error.OK;
            return true;
        }

        /// <summary>
        /// Static, and opens its own copy of the workbook, so it needs no parser instance. It reads
        /// the external protocol from row 5, column 2 and the internal protocol from row 4, column
        /// 2 of the "Signals" used range.
        /// </summary>
        public static bool GetProtocolsFromHeader(string filename, out Excel_Parser_Error err, ref string _internal, ref string _external)
        {
            try
            {
                XLWorkbook tempReadWorkbook = new XLWorkbook(filename);
                IXLWorksheet workSheet = tempReadWorkbook.Worksheet("Signals");
                IXLRange range = workSheet.RangeUsed();
                _external = range.Cell(5, 2).Value.ToString();
                _internal = range.Cell(4, 2).Value.ToString();
            }
            catch (Exception)
            {
                err = Excel_Parser_Error.ERROR_ON_READ_EXCEL;
                return false;
            }                       
            err = Excel_Parser_Error.OK;
            return true;
        }

        public bool PopulateDGVFromRange(out List<DataGridViewColumn> cols, out List<DataGridViewRow> rows)
        {
            try
            {
                // Row 7 of the range holds the column titles and data starts at row 8. With 10
                // used rows, rowsCount is 4 and r runs from 1 to 3, reading range rows 8 to 10.
                int columnsCount = _range.ColumnCount(), rowsCount = _range.RowCount() - 6;
                cols = new List<DataGridViewColumn>();
                DataGridViewColumn col;
                DataGridViewRow row;
                for (int c = 0; c < columnsCount; c++)
                {
                    col = new DataGridViewColumn();
                    col.HeaderText = _range.Cell(7, c + 1).Value.ToString();
                    col.CellTemplate = new DataGridViewTextBoxCell();
                    cols.Add(col);
                }

                rows = new List<DataGridViewRow>();
                for (int r = 1; r < rowsCount; r++)
                {
                    // The progress total passed is rowsCount, while r stops at rowsCount - 1.
                    IncrementImportData?.Invoke(String.Format("{0};{1};{2}", r, rowsCount, 1), new EventArgs());
                    row = new DataGridViewRow();
                    for (int c = 0; c < columnsCount; c++)
                    {
                        DataGridViewCell cell = new DataGridViewTextBoxCell();
                        // For formula cells the CachedValue stored in the file is used, so
                        // ClosedXML does not have to evaluate the formula through Value.
                        if (_range.Cell(r + 7, c+1).HasFormula)
                        {
                            cell.Value = _range.Cell(r + 7, c + 1).CachedValue.ToString();
                        } else
                        {
                            cell.Value = _range.Cell(r + 7, c + 1).Value.ToString();
                        }
                        row.Cells.Add(cell);
                    }
                    rows.Add(row);
                }
            }catch (Exception)
            {
                // Any exception discards the partly built lists, so callers get either both lists
                // complete or both null.
                cols = null;
                rows = null;
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Only OK returns true. Warnings count as failures here, and the caller can tell them
        /// apart through rowValidation and errorMessage.
        /// </summary>
        public bool CheckRowIntegrity(DataGridViewRow row, out RowValidation rowValidation, out string errorMessage)
        {
            rowValidation = _project.CheckExcelRowIntegrity(row, out errorMessage);
            switch (rowValidation)
            {
                case RowValidation.ERROR:
                case RowValidation.ERROR_FORMAT:
                case RowValidation.ERROR_COMPATIBILITY:
                    return false;
                case RowValidation.WARNING:
                    return false;
                case RowValidation.OK:
                    return true;
                default:
                    return false;
            }
        }

        public bool CheckConversionIntegrity(DataGridViewRow row, out RowValidation rowValidation, List<Conversion> listConversions)
        {
            rowValidation = RowValidation.OK;
            if (_project.ConversionsEnabled())
            {
                // The conversion cell sits right after all external and internal columns. For
                // example, 3 external and 5 internal columns give cell index 8. The cast to string
                // relies on PopulateDGVFromRange having stored string values.
                int conversionPos = _project.mExternal.GetExternalCols().Count + _project.mInternal.GetInternalCols().Count;
                rowValidation = JalvirixConversion.CheckConversionsTable((string)row.Cells[conversionPos].Value, listConversions);
                switch (rowValidation)
                {
                    case RowValidation.ERROR:
                    case RowValidation.ERROR_FORMAT:
                        return false;
                    case RowValidation.WARNING:
                        return false;
                    case RowValidation.OK:
                        return true;
                    default:
                        return false;
                }
            } else
            {
                rowValidation = RowValidation.OK;
                return true;
            }
        }        
    }
}
