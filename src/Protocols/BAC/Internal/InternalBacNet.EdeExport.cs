/*
 * Builds an Engineering Data Exchange spreadsheet with ClosedXML and decodes schedule exception
 * records from raw byte buffers. The export fills rows 1–6 with the header block, row 7 with
 * mandatory/optional markers and row 8 with column titles. From row 9 it writes one row for the
 * device, then one row per entry in BacObjects, NcList, Calendars, Schedules and TrendLogs. Column
 * 14 of the main sheet and the State-Texts sheet both number their state-text lists from a list
 * that two methods build with the same rules, so those two builders must change together. It also
 * checks grid rows column by column and turns BdtTable into editable grid rows.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// The implelentation of BacNet protocol internal interface.
    /// </summary>
    public partial class InternalBacNet : InternalProtocol
    {
        /// <summary>
        /// Turns short time entries into time values with start and finish times, and mutates the
        /// caller's list in place through RemoveAt and Reverse. The first pass walks from the end
        /// and, whenever entry j starts at or before entry j-1, removes j-1 and skips one extra
        /// index. Example: starts 08:00, 12:00, 10:00 become 08:00, 10:00. After the list is
        /// reversed, each entry's finish is the start of the entry that follows it in time.
        /// </summary>
        private List<BacTimeValue> MountTimeValueListFromXBLItems(List<BacShortTimeValue> xblTimeValueList)
        {
            List<BacTimeValue> timeValues = new List<BacTimeValue>();
            for (int j = xblTimeValueList.Count - 1; j > 0; j--)
            {
                if ((j != 0 && xblTimeValueList[j].StartHour < xblTimeValueList[j - 1].StartHour) ||
                    (j != 0 && xblTimeValueList[j].StartHour == xblTimeValueList[j - 1].StartHour && xblTimeValueList[j].StartMinute <= xblTimeValueList[j - 1].StartMinute))
                {
                    xblTimeValueList.RemoveAt(j - 1);
                    j--;
                }
            }
            // Reversing puts the latest start first, so previousStartHour/Minute always hold the
            // start of the next later entry when an earlier one is processed.
            xblTimeValueList.Reverse();

            bool anyPrevious = false;
            int previousStartHour = 23;
            int previousStartMinute = 59;
            for (int i = 0; i < xblTimeValueList.Count; i++)
            {
                // A Type 1 entry produces no output; it only marks where the preceding entry ends.
                // Example: [18:00 type 1, 08:00 value v] yields one value v from 08:00 to 18:00
                // with HasEndTime true.
                if (xblTimeValueList[i].Type == 1)
                {
                    anyPrevious = true;
                    previousStartHour = xblTimeValueList[i].StartHour;
                    previousStartMinute = xblTimeValueList[i].StartMinute;
                    continue;
                }
                else
                {
                    // Only the latest non-Type-1 entry with no later entry takes the else branch,
                    // and it gets HasEndTime false with a fixed 23/29 finish.
                    if (anyPrevious)
                    {
                        BacTimeValue timeValue = new BacTimeValue();
                        timeValue.HasEndTime = true;
                        timeValue.StartHour = xblTimeValueList[i].StartHour;
                        timeValue.StartMinute = xblTimeValueList[i].StartMinute;
                        timeValue.Value = xblTimeValueList[i].Value;
                        timeValue.FinishHour = previousStartHour;
                        timeValue.FinishMinute = previousStartMinute;
                        timeValue.FinishSecond = 0;
                        timeValues.Add(timeValue);
                    }
                    else
                    {
                        BacTimeValue timeValue = new BacTimeValue();
                        timeValue.HasEndTime = false;
                        timeValue.StartHour = xblTimeValueList[i].StartHour;
                        timeValue.StartMinute = xblTimeValueList[i].StartMinute;
                        timeValue.Value = xblTimeValueList[i].Value;
                        timeValue.FinishHour = 23;
                        timeValue.FinishMinute = 29;
                        timeValue.FinishSecond = 0;
                        timeValues.Add(timeValue);
                    }
                    anyPrevious = true;
                    previousStartHour = xblTimeValueList[i].StartHour;
                    previousStartMinute = xblTimeValueList[i].StartMinute;
                }
            }

            // OrderBy is stable, so sorting by minute and then by hour leaves the result ordered
            // by hour, with ties ordered by minute.
            timeValues = timeValues.OrderBy(x => x.StartMinute).ToList();
            timeValues = timeValues.OrderBy(x => x.StartHour).ToList();
            return timeValues;
        }




        /// <summary>
        /// Splits rawContent into MAX_EXCEPTIONS fixed 94-byte slots. rawContent must hold at least
        /// 94 * MAX_EXCEPTIONS bytes, or Buffer.BlockCopy throws an ArgumentException.
        /// </summary>
        private List<BacExceptionEvent> GetExceptionEventsFromXBL(byte[] rawContent)
        {
            List<BacExceptionEvent> events = new List<BacExceptionEvent>();
            int bytesPerException = 92 + 2;
            for (int i = 0; i < MAX_EXCEPTIONS; i++)
            {
                byte[] tempBytes = new byte[1];
                Buffer.BlockCopy(rawContent, bytesPerException * i, tempBytes, 0, 1);
                // A slot whose first byte equals MAX_TOTAL_BYTES_DESCRIPTION is skipped. The slot
                // index i is still passed on, so event names keep their slot position even when
                // earlier slots are skipped.
                if (tempBytes[0] == MAX_TOTAL_BYTES_DESCRIPTION)
                    continue;
                tempBytes = new byte[bytesPerException];
                Buffer.BlockCopy(rawContent, bytesPerException * i, tempBytes, 0, bytesPerException);
                BacExceptionEvent temp = GetNewExceptionFromXBL(tempBytes, i);
                events.Add(temp);
            }

            return events;
        }

        /// <summary>
        /// Decodes one 94-byte slot laid out as follows: byte 0 is the type, bytes 1–8 hold
        /// type-specific data, bytes 9–92 hold 84 bytes of time values and byte 93 holds the
        /// priority. Date fields the type does not use get empty entries, and the month and week
        /// fields get 255.
        /// </summary>
        private BacExceptionEvent GetNewExceptionFromXBL(byte[] rawContent, int index)
        {
            BacExceptionEvent newException = new BacExceptionEvent();
            newException.Name = "Exception_" + index;
            byte[] tempBytes = new byte[1];
            Buffer.BlockCopy(rawContent, 0, tempBytes, 0, 1);
            // The byte is cast straight to the enum with no range check, so an unknown value falls
            // to the default case and leaves the date, month and calendar fields untouched.
            newException.Type = (ExceptionType)tempBytes[0];

            switch (newException.Type)
            {
                case ExceptionType.DATE:
                    tempBytes = new byte[4];
                    Buffer.BlockCopy(rawContent, 1, tempBytes, 0, 4);
                    newException.SingleDate = GetDateEntryFromArrayXBL(tempBytes);
                    newException.DateFrom = new BacnetDateEntry();
                    newException.DateTo = new BacnetDateEntry();

                    newException.Month = 255;
                    newException.WeekDay = 255;
                    newException.WeekMonth = 255;

                    break;
                case ExceptionType.DATERANGE:
                    tempBytes = new byte[4];
                    // A date range stores two consecutive 4-byte date entries: from at offset 1
                    // and to at offset 5.
                    Buffer.BlockCopy(rawContent, 1, tempBytes, 0, 4);
                    newException.DateFrom = GetDateEntryFromArrayXBL(tempBytes);
                    tempBytes = new byte[4];
                    Buffer.BlockCopy(rawContent, 5, tempBytes, 0, 4);
                    newException.DateTo = GetDateEntryFromArrayXBL(tempBytes);
                    newException.SingleDate = new BacnetDateEntry();

                    newException.Month = 255;
                    newException.WeekDay = 255;
                    newException.WeekMonth = 255;

                    break;
                case ExceptionType.WEEKNDAYS:
                    tempBytes = new byte[1];
                    Buffer.BlockCopy(rawContent, 1, tempBytes, 0, 1);
                    // Offsets 1, 2 and 3 hold single bytes for Month, WeekMonth and WeekDay, in
                    // that order.
                    newException.Month = Convert.ToInt32(tempBytes[0]);
                    tempBytes = new byte[1];
                    Buffer.BlockCopy(rawContent, 2, tempBytes, 0, 1);
                    newException.WeekMonth = Convert.ToInt32(tempBytes[0]);
                    tempBytes = new byte[1];
                    Buffer.BlockCopy(rawContent, 3, tempBytes, 0, 1);
                    newException.WeekDay = Convert.ToInt32(tempBytes[0]);

                    newException.SingleDate = new BacnetDateEntry();
                    newException.DateFrom = new BacnetDateEntry();
                    newException.DateTo = new BacnetDateEntry();

                    break;
                case ExceptionType.CALENDARREF:
                    tempBytes = new byte[4];
                    Buffer.BlockCopy(rawContent, 1, tempBytes, 0, 4);
                    // BitConverter reads the 4 bytes in the machine's byte order.
                    newException.CalendarId = BitConverter.ToInt32(tempBytes, 0);

                    newException.SingleDate = new BacnetDateEntry();
                    newException.DateFrom = new BacnetDateEntry();
                    newException.DateTo = new BacnetDateEntry();

                    newException.Month = 255;
                    newException.WeekDay = 255;
                    newException.WeekMonth = 255;
                    break;
                default:
                    break;
            }

            // The time values and priority are read for every type, including unknown ones; 9 + 84
            // = 93 makes byte 93 the last byte of the slot.
            tempBytes = new byte[84];
            Buffer.BlockCopy(rawContent, 9, tempBytes, 0, 84);
            newException.TimeValues = GetTimeValueListFromXBL(tempBytes);
            tempBytes = new byte[1];
            Buffer.BlockCopy(rawContent, 93, tempBytes, 0, 1);
            newException.ExceptionPriority = tempBytes[0];
            return newException;
        }





        /// <summary>
        /// Validates one grid row by passing each cell's text to CheckAllowedValue. It returns the
        /// first failing result, with errorColumn set to the failing column, or OK when every
        /// column passes.
        /// </summary>
        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage, out int errorColumn)
        {
            errorMessage = "";
            errorColumn = 0;

            // A row with the wrong number of cells fails at once with column 0 and an empty
            // message.
            if (tempRow.Cells.Count != columnsCount)
            {
                errorColumn = 0;
                return RowValidation.ERROR;
            }
            RowValidation resultCell;
            BacnetType? detectedType = null;
            for (int j = 0; j < columnsCount; j++)
            {
                errorColumn = j;
                // Every cell must hold a non-null Value, or ToString throws a
                // NullReferenceException.
                string valorCell = tempRow.Cells[j].Value.ToString();

                // Until a column reports a type by adding it to the empty list, each check gets a
                // fresh empty list. After that, every later column is checked against a list
                // holding the detected type.
                if (detectedType == null)
                {
                    List<object> newType = new List<object>();
                    if (!CheckAllowedValue(j, valorCell, out errorMessage, out resultCell, newType))
                    {
                        return resultCell;
                    }
                    else if (newType.Count > 0)
                    {
                        detectedType = (BacnetType)newType[0];
                    }

                }
                else if (!CheckAllowedValue(j, valorCell, out errorMessage, out resultCell, new List<object>() { detectedType }))
                {
                    return resultCell;
                }
            }

            return RowValidation.OK;
        }

        /// <summary>
        /// Writes the key/value header block in rows 1–6, with keys in column A and values in
        /// column B, and then styles A2:B6 as one bordered grey box.
        /// </summary>
        internal void WriteEDEHeader(IXLWorksheet worksheet, string _projectName)
        {
            worksheet.Cell(1, 1).Value = "# Proposal_Engineering-Data-Exchange - B.I.G.-EU";

            worksheet.Cell(2, 1).Value = "PROJECT_NAME";
            worksheet.Cell(2, 2).Value = _projectName;
            worksheet.Cell(2, 2).Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Right);
            worksheet.Cell(3, 1).Value = "VERSION_OF_REFERENCEFILE";
            worksheet.Cell(3, 2).Value = "1";
            worksheet.Cell(4, 1).Value = "TIMESTAMP_OF_LAST_CHANGE";
            // The short date string follows the current culture, so the timestamp format changes
            // with the machine's settings.
            worksheet.Cell(4, 2).Value = DateTime.Now.ToShortDateString();
            worksheet.Cell(5, 1).Value = "AUTHOR_OF_LAST_CHANGE";
            worksheet.Cell(5, 2).Value = JalvirixOem.ManufacturerName;
            worksheet.Cell(5, 2).Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Right);
            worksheet.Cell(6, 1).Value = "VERSION_OF_LAYOUT";
            worksheet.Cell(6, 2).Value = "2.1";

            worksheet.Range("A2:A6").Style.Font.Bold = true;
            worksheet.Range("A2:B6").Style.Fill.SetBackgroundColor(XLColor.LightGray);
            worksheet.Range("A2:B6").Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
        }

        /// <summary>
        /// Writes the row 7 markers: columns A–E are "mandatory" in red, and columns 6 through
        /// MAX_EXCEPTIONS are "optional". It then calls the column-title and data writers, which
        /// fill row 8 and the rows from 9 on.
        /// </summary>
        internal void WriteEDETable(IXLWorksheet worksheet)
        {
            worksheet.Cell(7, 1).Value = "#mandatory";
            worksheet.Cell(7, 2).Value = "mandatory";
            worksheet.Cell(7, 3).Value = "mandatory";
            worksheet.Cell(7, 4).Value = "mandatory";
            worksheet.Cell(7, 5).Value = "mandatory";
            worksheet.Range("A7:E7").Style.Fill.SetBackgroundColor(XLColor.Red);
            for (int i = 6; i <= MAX_EXCEPTIONS; i++)
            {
                worksheet.Cell(7, i).Value = "optional";
            }
            // The fill and border ranges name columns up to P by letter and do not follow
            // MAX_EXCEPTIONS.
            worksheet.Range("F7:P7").Style.Fill.SetBackgroundColor(XLColor.MediumSeaGreen);

            worksheet.Range("A7:P8").Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
            worksheet.Range("A7:P8").Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);

            worksheet.Range("A7:P7").Style.Font.Bold = true;
            FillColumnHeader(worksheet);
            FillBACnetData(worksheet);
        }

        /// <summary>
        /// Only the first BdtTable entry is changed; an empty table leaves everything as it is.
        /// </summary>
        internal void UpdateBBMDIP(string ip)
        {
            if (BdtTable.Count > 0)
                BdtTable[0].Ip = ip;
        }
        internal void UpdateBBMDPort(int port)
        {
            if (BdtTable.Count > 0)
                BdtTable[0].Port = port;
        }

        /// <summary>
        /// Writes the row 8 column titles. Some columns are addressed through class constants, so
        /// changing those constants moves these titles as well.
        /// </summary>
        private void FillColumnHeader(IXLWorksheet worksheet)
        {
            worksheet.Cell(8, 1).Value = "# keyname";
            worksheet.Cell(8, 2).Value = "device obj.-instance";
            worksheet.Cell(8, 3).Value = "object-name";
            worksheet.Cell(8, 4).Value = "object-type";
            worksheet.Cell(8, 5).Value = "object-instance";
            worksheet.Cell(8, 6).Value = "description";
            worksheet.Cell(8, 7).Value = "present-value-default";
            worksheet.Cell(8, 8).Value = "min-present-value";
            worksheet.Cell(8, 9).Value = "max-present-value";
            worksheet.Cell(8, _COL_RELDEFAULT).Value = "settable";
            worksheet.Cell(8, _COL_COVINCREMENT).Value = "supports COV";
            worksheet.Cell(8, MAX_TIMEVALUES).Value = "hi-limit";
            worksheet.Cell(8, 13).Value = "low-limit";
            worksheet.Cell(8, 14).Value = "state-text-reference";
            worksheet.Cell(8, 15).Value = "unit-code";
            worksheet.Cell(8, MAX_EXCEPTIONS).Value = "vendor-specific-address";
            worksheet.Range("A8:E8").Style.Fill.SetBackgroundColor(XLColor.Red);
            worksheet.Range("F8:P8").Style.Fill.SetBackgroundColor(XLColor.MediumSeaGreen);
            // These single-cell fills come after the range fills and override them, which makes
            // the type, state-text and unit columns stand out.
            worksheet.Cell(8, 4).Style.Fill.SetBackgroundColor(XLColor.Gold);
            worksheet.Cell(8, 14).Style.Fill.SetBackgroundColor(XLColor.LightGreen);
            worksheet.Cell(8, 15).Style.Fill.SetBackgroundColor(XLColor.DeepSkyBlue);
        }

        /// <summary>
        /// Writes the data rows and a thin grid over A9:P of the last row written.
        /// </summary>
        private void FillBACnetData(IXLWorksheet worksheet)
        {
            int rowCount = 0;
            // The device always takes row 9. rowCount becomes 1 here and 10 after the += 9 below,
            // so the objects start on row 10.
            SetDeviceRow(worksheet);
            rowCount++;

            // Builds the list that gives each state-text reference its number. A multistate
            // object's LutIndex is stored as it is, and a binary object's is stored plus 100; each
            // key appears once, in first-seen order. Example: multistate 2, binary 0, multistate 2
            // gives [2, 100], so the references are 0, 1 and 0.
            List<int> multistatesStored = new List<int>();
            for (int i = 0; i < BacObjects.Count; i++)
            {
                if (BacObjects[i].LutIndex != -1 && JalvirixBACnet.ObjectIsMultistate(BacObjects[i]) && !multistatesStored.Contains(BacObjects[i].LutIndex))
                    multistatesStored.Add(BacObjects[i].LutIndex);
                else if (BacObjects[i].LutIndex != -1 && JalvirixBACnet.ObjectIsBinary(BacObjects[i]) && !multistatesStored.Contains(BacObjects[i].LutIndex + 100))
                    multistatesStored.Add(BacObjects[i].LutIndex + 100);
            }

            rowCount += 9;
            for (int i = 0; i < BacObjects.Count; rowCount++, i++)
            {
                worksheet.Cell(rowCount, 1).Value = BacObjects[i].Name;
                worksheet.Cell(rowCount, 2).Value = DeviceInstance.ToString();
                worksheet.Cell(rowCount, 3).Value = BacObjects[i].Name;
                worksheet.Cell(rowCount, 4).Value = BacObjects[i].TypeIndex.ToString();
                worksheet.Cell(rowCount, 4).Style.Fill.SetBackgroundColor(XLColor.Gold);
                worksheet.Cell(rowCount, 5).Value = BacObjects[i].BacInstance.ToString();
                if (JalvirixBACnet.ObjectIsInput(BacObjects[i]))
                    worksheet.Cell(rowCount, _COL_RELDEFAULT).Value = "N";
                else
                    worksheet.Cell(rowCount, _COL_RELDEFAULT).Value = "Y";
                worksheet.Cell(rowCount, _COL_COVINCREMENT).Value = "Y";
                if (BacObjects[i].LutIndex != -1 && JalvirixBACnet.ObjectIsMultistate(BacObjects[i]))
                {
                    // The reference written is the key's position in multistatesStored, which is
                    // the same number SetStateTextWorksheet writes in column A of the State-Texts
                    // sheet.
                    int stateTextReference = multistatesStored.FindIndex(x => x == BacObjects[i].LutIndex);
                    worksheet.Cell(rowCount, 14).Value = stateTextReference.ToString();
                }
                else if (BacObjects[i].LutIndex != -1 && JalvirixBACnet.ObjectIsBinary(BacObjects[i]))
                {
                    int stateTextReference = multistatesStored.FindIndex(x => x == (BacObjects[i].LutIndex + 100));
                    worksheet.Cell(rowCount, 14).Value = stateTextReference.ToString();
                }
                worksheet.Cell(rowCount, 14).Style.Fill.SetBackgroundColor(XLColor.LightGreen);
                // The unit code is left blank when the index is -1 or 95.
                if (BacObjects[i].BacUnits.index != -1 && BacObjects[i].BacUnits.index != 95)
                {
                    worksheet.Cell(rowCount, 15).Value = BacObjects[i].BacUnits.index.ToString();
                }
                worksheet.Cell(rowCount, 15).Style.Fill.SetBackgroundColor(XLColor.DeepSkyBlue);
            }
            // The NcList, Calendars, Schedules and TrendLogs rows carry only the name, device
            // instance, type and instance, plus the column colours.
            for (int i = 0; i < NcList.Count; rowCount++, i++)
            {
                worksheet.Cell(rowCount, 1).Value = NcList[i].Name;
                worksheet.Cell(rowCount, 2).Value = DeviceInstance.ToString();
                worksheet.Cell(rowCount, 3).Value = NcList[i].Name;
                worksheet.Cell(rowCount, 4).Value = NcList[i].TypeIndex.ToString();
                worksheet.Cell(rowCount, 4).Style.Fill.SetBackgroundColor(XLColor.Gold);
                worksheet.Cell(rowCount, 5).Value = NcList[i].BacInstance.ToString();
                worksheet.Cell(rowCount, 14).Style.Fill.SetBackgroundColor(XLColor.LightGreen);
                worksheet.Cell(rowCount, 15).Style.Fill.SetBackgroundColor(XLColor.DeepSkyBlue);
            }
            for (int i = 0; i < Calendars.Count; rowCount++, i++)
            {
                worksheet.Cell(rowCount, 1).Value = Calendars[i].Name;
                worksheet.Cell(rowCount, 2).Value = DeviceInstance.ToString();
                worksheet.Cell(rowCount, 3).Value = Calendars[i].Name;
                worksheet.Cell(rowCount, 4).Value = Calendars[i].TypeIndex.ToString();
                worksheet.Cell(rowCount, 4).Style.Fill.SetBackgroundColor(XLColor.Gold);
                worksheet.Cell(rowCount, 5).Value = Calendars[i].BacInstance.ToString();
                worksheet.Cell(rowCount, 14).Style.Fill.SetBackgroundColor(XLColor.LightGreen);
                worksheet.Cell(rowCount, 15).Style.Fill.SetBackgroundColor(XLColor.DeepSkyBlue);
            }

            for (int i = 0; i < Schedules.Count; rowCount++, i++)
            {
                worksheet.Cell(rowCount, 1).Value = Schedules[i].Name;
                worksheet.Cell(rowCount, 2).Value = DeviceInstance.ToString();
                worksheet.Cell(rowCount, 3).Value = Schedules[i].Name;
                worksheet.Cell(rowCount, 4).Value = Schedules[i].TypeIndex.ToString();
                worksheet.Cell(rowCount, 4).Style.Fill.SetBackgroundColor(XLColor.Gold);
                worksheet.Cell(rowCount, 5).Value = Schedules[i].BacInstance.ToString();
                worksheet.Cell(rowCount, 14).Style.Fill.SetBackgroundColor(XLColor.LightGreen);
                worksheet.Cell(rowCount, 15).Style.Fill.SetBackgroundColor(XLColor.DeepSkyBlue);
            }

            for (int i = 0; i < TrendLogs.Count; rowCount++, i++)
            {
                worksheet.Cell(rowCount, 1).Value = TrendLogs[i].Name;
                worksheet.Cell(rowCount, 2).Value = DeviceInstance.ToString();
                worksheet.Cell(rowCount, 3).Value = TrendLogs[i].Name;
                worksheet.Cell(rowCount, 4).Value = TrendLogs[i].TypeIndex.ToString();
                worksheet.Cell(rowCount, 4).Style.Fill.SetBackgroundColor(XLColor.Gold);
                worksheet.Cell(rowCount, 5).Value = TrendLogs[i].BacInstance.ToString();
                worksheet.Cell(rowCount, 14).Style.Fill.SetBackgroundColor(XLColor.LightGreen);
                worksheet.Cell(rowCount, 15).Style.Fill.SetBackgroundColor(XLColor.DeepSkyBlue);
            }

            // rowCount has already moved past the last row written, so end is that last row. With
            // no entries, end is 9 and only the device row is framed.
            int end = rowCount - 1;
            worksheet.Range("A9:P" + end).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
            worksheet.Range("A9:P" + end).Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
        }

        /// <summary>
        /// Writes the device's own row 9. The type is the literal 8, the instance is
        /// DeviceInstance, and the row is marked neither settable nor COV-supporting.
        /// </summary>
        private void SetDeviceRow(IXLWorksheet worksheet)
        {
            worksheet.Cell(9, 1).Value = DeviceName;
            worksheet.Cell(9, 2).Value = DeviceInstance.ToString();
            worksheet.Cell(9, 3).Value = DeviceName;
            worksheet.Cell(9, 4).Value = 8;
            worksheet.Cell(9, 4).Style.Fill.SetBackgroundColor(XLColor.Gold);
            worksheet.Cell(9, 5).Value = DeviceInstance.ToString();
            worksheet.Cell(9, 6).Value = DeviceName;
            worksheet.Cell(9, _COL_RELDEFAULT).Value = "N";
            worksheet.Cell(9, _COL_COVINCREMENT).Value = "N";
            worksheet.Cell(9, 14).Style.Fill.SetBackgroundColor(XLColor.LightGreen);
            worksheet.Cell(9, 15).Style.Fill.SetBackgroundColor(XLColor.DeepSkyBlue);
        }

        /// <summary>
        /// Adds the three lookup sheets. Each sheet's columns are sized after it is filled, so the
        /// widths fit the written text.
        /// </summary>
        internal void AddEDEWorksheets(XLWorkbook workBookClosed)
        {
            IXLWorksheet worksheet = workBookClosed.Worksheets.Add("State-Texts");
            SetStateTextWorksheet(worksheet);
            worksheet.Columns().AdjustToContents();

            worksheet = workBookClosed.Worksheets.Add("Unit-Texts");
            SetUnitsWorksheet(worksheet);
            worksheet.Columns().AdjustToContents();

            worksheet = workBookClosed.Worksheets.Add("Object-Types");
            SetObjectTypesWorksheet(worksheet);
            worksheet.Columns().AdjustToContents();
        }

        /// <summary>
        /// Writes the State-Texts sheet. Row 2 holds the headers, and row i+3 holds reference i
        /// followed by its texts starting in column B.
        /// </summary>
        private void SetStateTextWorksheet(IXLWorksheet worksheet)
        {
            worksheet.Cell(1, 1).Value = "#State Text Reference";
            int elementsCount = 2;

            // This must rebuild the same list, with the same rules and order, as FillBACnetData;
            // otherwise the references in column 14 of the main sheet point to the wrong rows
            // here.
            List<int> multistatesStored = new List<int>();
            for (int i = 0; i < BacObjects.Count; i++)
            {
                if (BacObjects[i].LutIndex != -1 && JalvirixBACnet.ObjectIsMultistate(BacObjects[i]) && !multistatesStored.Contains(BacObjects[i].LutIndex))
                    multistatesStored.Add(BacObjects[i].LutIndex);
                else if (BacObjects[i].LutIndex != -1 && JalvirixBACnet.ObjectIsBinary(BacObjects[i]) && !multistatesStored.Contains(BacObjects[i].LutIndex + 100))
                    multistatesStored.Add(BacObjects[i].LutIndex + 100);
            }


            // elementsCount starts at 2 so that the two fixed text columns always exist. A key is
            // only considered while it is below MultiStateValues.Count.
            foreach (int index in multistatesStored)
            {
                if (MultiStateValues.Count > index && MultiStateValues[index].ElementsCount > elementsCount)
                    elementsCount = MultiStateValues[index].ElementsCount;
            }


            worksheet.Cell(2, 1).Value = "#Reference Number";
            worksheet.Cell(2, 2).Value = "Text 1 or Inactive-Text";
            worksheet.Cell(2, 3).Value = "Text 2 or Active-Text";
            worksheet.Range("A2:C2").Style.Font.Bold = true;
            worksheet.Range("A2:C2").Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
            worksheet.Range("A2:C2").Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
            worksheet.Range("A2:C2").Style.Fill.SetBackgroundColor(XLColor.LightGreen);

            // Adds headers for text columns beyond the first two. Example: elementsCount 5 gives i
            // = 4, 5 and 6, which writes "Text 3", "Text 4" and "Text 5" in columns D–F.
            for (int i = 4; i < (elementsCount + 2); i++)
            {
                worksheet.Cell(2, i).Value = "Text " + (i - 1);
                worksheet.Cell(2, i).Style.Font.Bold = true;
                worksheet.Cell(2, i).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                worksheet.Cell(2, i).Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
                worksheet.Cell(2, i).Style.Fill.SetBackgroundColor(XLColor.LightGreen);
            }

            for (int i = 0; i < multistatesStored.Count; i++)
            {
                worksheet.Cell(i + 3, 1).Value = (i).ToString();
                worksheet.Cell(i + 3, 1).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                worksheet.Cell(i + 3, 1).Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
                worksheet.Cell(i + 3, 1).Style.Fill.SetBackgroundColor(XLColor.LightGreen);
                // Keys below 100 are multistate indexes, and their texts fill columns B onward.
                // Larger keys are binary indexes offset by 100, which write inactive text in B and
                // active text in C, so multistate indexes must stay below 100.
                if (multistatesStored[i] < 100)
                {
                    for (int j = 0; j < MultiStateValues[multistatesStored[i]].TextsList.Count; j++)
                    {
                        worksheet.Cell(i + 3, j + 2).Value = MultiStateValues[multistatesStored[i]].TextsList[j];
                        worksheet.Cell(i + 3, j + 2).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                        worksheet.Cell(i + 3, j + 2).Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
                    }
                }
                else
                {
                    worksheet.Cell(i + 3, 2).Value = BinaryStateValues[multistatesStored[i] - 100].InactiveText;
                    worksheet.Cell(i + 3, 2).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                    worksheet.Cell(i + 3, 2).Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
                    worksheet.Cell(i + 3, 3).Value = BinaryStateValues[multistatesStored[i] - 100].ActiveText;
                    worksheet.Cell(i + 3, 3).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                    worksheet.Cell(i + 3, 3).Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
                }
            }

        }

        /// <summary>
        /// Builds one detached grid row per BdtTable entry. The cells are, in order, the enabled
        /// checkbox, IP, port as text, mask and description. The caller has to add the rows to a
        /// grid.
        /// </summary>
        internal List<DataGridViewRow> CreateBDTRows()
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (BacBDTObject row in BdtTable)
            {
                DataGridViewRow tempRow = new DataGridViewRow();
                DataGridViewCheckBoxCell tempCheckBoxCell = new DataGridViewCheckBoxCell();
                DataGridViewTextBoxCell tempTextBoxCell = new DataGridViewTextBoxCell();
                tempCheckBoxCell.Value = row.Enabled;
                tempRow.Cells.Add(tempCheckBoxCell);
                // A fixed entry locks its enabled flag, IP and port, while its mask and
                // description stay editable.
                if (row.FixedBDT)
                    tempCheckBoxCell.ReadOnly = true;
                tempTextBoxCell.Value = row.Ip;
                tempRow.Cells.Add(tempTextBoxCell);
                if (row.FixedBDT)
                    tempTextBoxCell.ReadOnly = true;
                // A new cell is created before each Add so that no cell object is shared between
                // columns.
                tempTextBoxCell = new DataGridViewTextBoxCell();
                tempTextBoxCell.Value = row.Port.ToString();
                tempRow.Cells.Add(tempTextBoxCell);
                if (row.FixedBDT)
                    tempTextBoxCell.ReadOnly = true;
                tempTextBoxCell = new DataGridViewTextBoxCell();
                tempTextBoxCell.Value = row.Mask;
                tempRow.Cells.Add(tempTextBoxCell);
                tempTextBoxCell = new DataGridViewTextBoxCell();
                tempTextBoxCell.Value = row.Description;
                tempRow.Cells.Add(tempTextBoxCell);

                rows.Add(tempRow);
            }
            return rows;
        }
    }
}
