/*
 * Exports a signal grid and project settings to an Excel workbook with ClosedXML. Generate creates
 * the workbook and its "Signals" sheet, then runs the helper steps in order: file info in rows 1
 * to 6, grid column headers in row 7, grid cells from row 8, project-specific sheets, an optional
 * "Conversions" sheet, and finally the save. Every helper uses the workbook and sheet fields, so
 * each one depends on Generate having set them first. Each helper catches and logs its own
 * exception and returns false, so one failing step does not stop the steps after it.
 */
using ClosedXML.Excel;
using QuameTix.Common_classes.Enums;
using QuameTix.Projects;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// Holds one export job: the output path, grid and project are given once in the constructor,
    /// and the workbook and sheet are created on each Generate call.
    /// </summary>
    public class JalvirixExcel
    {
        private XLWorkbook _workBookClosed;
        private IXLWorksheet _worksheet;
        private string _fileName;
        private DataGridView _signals;

        private Project _project;

        public JalvirixExcel(string fileName, DataGridView signals, Project project)
        {
            _fileName = fileName;
            _signals = signals;
            _project = project;
        }

        /// <summary>
        /// A failed step sets error and the remaining steps still run, including the save, so a
        /// later failure overwrites an earlier code and error reports only the last step that
        /// failed. For example, a header failure followed by a save failure yields SAVETOFILE. The
        /// method returns true only when error is still NO_ERROR. An exception thrown outside the
        /// helpers, such as while creating the workbook, gives UNKNOWN.
        /// </summary>
        public bool Generate(out QuameTix.Common_classes.Enums.Errors.ExcelExportError error)
        {
            try
            {
                error = QuameTix.Common_classes.Enums.Errors.ExcelExportError.NO_ERROR;
                _workBookClosed = new XLWorkbook();
                _worksheet = _workBookClosed.Worksheets.Add("Signals");
                _worksheet.Name = "Signals";

                //Datos del fichero
                if (!this.WriteFileHeaders())
                {
                    error = QuameTix.Common_classes.Enums.Errors.ExcelExportError.HEADERS;
                }

                //Cabeceras de las columnas
                if (!this.WriteColumnHeaders())
                {
                    error = QuameTix.Common_classes.Enums.Errors.ExcelExportError.HEADERS;
                }

                //Crear la vista de señales
                if (!this.CreateExcelSheet())
                {
                    error = QuameTix.Common_classes.Enums.Errors.ExcelExportError.SIGNALS;
                }

                //Vistas especificas
                if (!this.AddSpecificWorksheets())
                {
                    error = QuameTix.Common_classes.Enums.Errors.ExcelExportError.SPECIFIC;
                }

                //Vista de conversiones
                if (!this.CreateExcelConversions())
                {
                    error = QuameTix.Common_classes.Enums.Errors.ExcelExportError.CONVERSIONS;
                }

                //Autoresize 
                _worksheet.Columns().AdjustToContents();

                //Guargar y cerrar el fichero
                if (!this.SaveExcelFile())
                {
                    error = QuameTix.Common_classes.Enums.Errors.ExcelExportError.SAVETOFILE;
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                error = Errors.ExcelExportError.UNKNOWN;
                return false;
            }

            if (error != Errors.ExcelExportError.NO_ERROR)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the label and value pairs into columns A and B, rows 2 to 6, below a title in A1,
        /// then shades and borders that block. Row 7 is left for the column headers.
        /// </summary>
        private bool WriteFileHeaders()
        {
            try
            {
                _worksheet.Cell(1, 1).Value = JalvirixOem.ApplicationName + " Excel signals file";
                _worksheet.Cell(2, 1).Value = "PROJECT_NAME";
                _worksheet.Cell(2, 2).Value = _project.ProjectName;
                _worksheet.Cell(3, 1).Value = JalvirixOem.ApplicationName + " Version";
                _worksheet.Cell(3, 2).Value = Application.ProductVersion;
                _worksheet.Cell(4, 1).Value = "Internal Protocol";
                _worksheet.Cell(4, 2).Value = IntesisProtocols.GetProtocolName(_project._internalProtocol);
                _worksheet.Cell(5, 1).Value = "External Protocol";
                _worksheet.Cell(5, 2).Value = IntesisProtocols.GetProtocolName(_project._externalProtocol);
                _worksheet.Cell(6, 1).Value = "Timestamp";
                // The timestamp is written as text in the current culture's short date format, not
                // as a date value.
                _worksheet.Cell(6, 2).Value = DateTime.Now.ToShortDateString();

                _worksheet.Range("A2:A6").Style.Font.Bold = true;
                _worksheet.Range("A2:B6").Style.Fill.SetBackgroundColor(XLColor.LightGray);
                _worksheet.Range("A2:B6").Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(Properties.Resources.error_excel_fileHeader, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes one header cell per grid column in row 7, using column i + 1 for grid column i,
        /// so sheet columns line up with the cells written by CreateExcelSheet.
        /// </summary>
        private bool WriteColumnHeaders()
        {
            try
            {
                int rows = 7;
                for (int i = 0; i < _signals.Columns.Count; i++)
                {
                    _worksheet.Cell(rows, i + 1).Value = _signals.Columns[i].HeaderText;
                    _worksheet.Cell(rows, i + 1).Style.Fill.SetBackgroundColor(XLColor.LightCoral);
                    _worksheet.Cell(rows, i + 1).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(Properties.Resources.error_excel_columnHeader, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Grid row i goes to sheet row 8 + i and grid column j goes to sheet column j + 1. For
        /// example, grid cell [0,2] lands in C8. Each cell is set to text and given a leading
        /// apostrophe, and a null grid value is written as the apostrophe alone.
        /// </summary>
        private bool CreateExcelSheet()
        {
            //Row and Row Span as index for Excel Worksheet
            int row_Idx = 8;

            //Iterate the DataGridView Rows & Columns
            try
            {
                for (int i = 0; i < _signals.Rows.Count; i++)
                {
                    for (int j = 0; j < _signals.Columns.Count; j++)
                    {
                        var dataGridViewCell = _signals.Rows[i].Cells[j];
                        var xlCell = _worksheet.Cell(row_Idx + i, j + 1);
                        xlCell.SetDataType(XLDataType.Text);
                        xlCell.Value = string.Format("'{0}", dataGridViewCell.Value != null ? dataGridViewCell.Value.ToString() : "");
                    }
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(String.Format(Properties.Resources.error_excel_sheet, row_Idx - 7), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The project adds its own sheets to the same workbook, so their names must not collide
        /// with "Signals" or "Conversions".
        /// </summary>
        private bool AddSpecificWorksheets()
        {
            try
            {
                _project.AddSpecificExcelWorksheets(_workBookClosed);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(Properties.Resources.error_excel_specificWorksheet, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes to the path given to the constructor. Any exception is logged and reported as
        /// false, not thrown.
        /// </summary>
        private bool SaveExcelFile()
        {
            try
            {
                _workBookClosed.SaveAs(_fileName);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(Properties.Resources.error_excel_saveExcelFile, ex);
                return false;
            }
        }

        /// <summary>
        /// When the project has conversions disabled, no sheet is added and the step still counts
        /// as a success.
        /// </summary>
        private bool CreateExcelConversions()
        {
            try
            {
                if (_project.ConversionsEnabled())
                {
                    this.CreateExcelWorksheet(_workBookClosed, _project.mFilters, _project.mOperations);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(Properties.Resources.error_excel_conversionsSheet, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The workbook parameter has the same name as the field and is the one used here. Row 1
        /// holds seven bold headers. Filters start at row 2 and operations start right after them.
        /// For example, with 3 filters they fill rows 2 to 4 and the operations begin at row 5.
        /// </summary>
        private IXLWorksheet CreateExcelWorksheet(XLWorkbook _workBookClosed, List<Conversion> mFilters, List<Conversion> mOperations)
        {
            //Explicitly Name Excel Worksheet. If not the name of the object is used.
            IXLWorksheet worksheet = _workBookClosed.Worksheets.Add("Conversions");

            //Header Contents & Style
            int rowHeaders = 1;
            int headCell = 0;
            string[] headers = { "Idx", "Description", "Type", "Param 1", "Param 2", "Param 3", "Param 4" };
            foreach (string header in headers)
            {
                worksheet.Cell(rowHeaders, headCell + 1).Value = header;
                worksheet.Cell(rowHeaders, headCell + 1).Style.Font.Bold = true;
                worksheet.Cell(rowHeaders, headCell + 1).Style.Fill.SetBackgroundColor(XLColor.LightCoral);
                worksheet.Cell(rowHeaders, headCell + 1).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                headCell++;
            }
            rowHeaders++;

            //Row and Row Span as index for Excel Worksheet
            ExtractDataFromConversionList(worksheet, mFilters, rowHeaders, 0);
            // Both lists are passed 0 as the first id, so the Idx column starts again at 0 for the
            // operations.
            ExtractDataFromConversionList(worksheet, mOperations, mFilters.Count + rowHeaders, 0);
            //Autoresize Columns
            worksheet.Columns().AdjustToContents();

            return worksheet;
        }

        /// <summary>
        /// Writes one row per conversion, starting at rowStart. The seven columns follow the header
        /// order set in CreateExcelWorksheet, and Idx is firstId plus the position in the list. An
        /// empty list writes nothing.
        /// </summary>
        void ExtractDataFromConversionList(IXLWorksheet worksheet, List<Conversion> conversionList, int rowStart, int firstId)
        {
            for (int i = 0; i < conversionList.Count; i++)
            {
                //Id
                PutDataToXCell(worksheet, firstId + i, rowStart + i, 1);

                //Description
                PutDataToXCell(worksheet, conversionList[i].Description, rowStart + i, 2);

                //Type
                PutDataToXCell(worksheet, conversionList[i].Type, rowStart + i, 3);

                //Param 1
                PutDataToXCell(worksheet, conversionList[i].Param1, rowStart + i, 4);
                //Param 2
                PutDataToXCell(worksheet, conversionList[i].Param2, rowStart + i, 5);
                //Param 3
                PutDataToXCell(worksheet, conversionList[i].Param3, rowStart + i, 6);
                //Param 4
                PutDataToXCell(worksheet, conversionList[i].Param4, rowStart + i, 7);
            }
        }

        /// <summary>
        /// Stores the value as text with a leading apostrophe. string.Format turns a null value
        /// into an empty string, so the cell then holds only the apostrophe.
        /// </summary>
        void PutDataToXCell(IXLWorksheet worksheet, object value, int posRow, int posCol)
        {
            var xlCell = worksheet.Cell(posRow, posCol);
            xlCell.SetDataType(XLDataType.Text);
            xlCell.Value = string.Format("'{0}", value);
        }


    }


}
