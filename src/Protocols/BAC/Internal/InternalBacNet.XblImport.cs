/*
 * Converts BACnet trend-log, schedule and exception data to and from fixed-size XBL byte blocks,
 * and runs the modal dialogs that edit multistate, binary, notification class, trend-log, calendar
 * and schedule lists. The writers fill a caller-owned byte array from a given offset, using 7-byte
 * time-value records and 94-byte exception records. Unused time-value and exception slots are
 * padded so each block keeps its size. The readers slice raw content at fixed offsets and skip
 * records whose first byte is MAX_TOTAL_BYTES_DESCRIPTION, so the writer and reader layouts must
 * stay in step. Multi-byte numbers are byte-reversed between host order and block order.
 */
using QuameTix.JalvirixUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class InternalBacNet : InternalProtocol
    {
        //-------------------------------
        #region Generate XBL

        private XblNode GetLOPRXBLNode(BacTrendLog trendLog)
        {
            // The array has 4 bytes for every listed ID, but only IDs found in EnabledBacObjects
            // are written, so the bytes for skipped IDs stay zero at the end while still counting
            // in the node length.
            byte[] loprArray = new byte[trendLog.ObjectIdList.Count * 4];

            int offset = 0;
            // The offset is passed by value, so the helper's own advancing does not change this
            // local.
            PopulateObjIdsXBLArray(trendLog.ObjectIdList, loprArray, offset);

            // The node is built with tag 7 and a length equal to the full array size, padding
            // included.
            return new XblNode(7, (uint)loprArray.Length, loprArray);
        }

        /// <summary>
        /// Writes seven consecutive day blocks of MAX_TIMEVALUES * 7 bytes each, so the buffer
        /// needs 7 * MAX_TIMEVALUES * 7 bytes after offset. weekScheduler must hold at least seven
        /// lists, or the indexer throws.
        /// </summary>
        private void PopulateWeekSchedulerXBLArray(List<List<BacTimeValue>> weekScheduler, byte[] specArray, int offset, int type)
        {
            PopulateTimeValueArrayXBL(weekScheduler[0], specArray, offset, type);
            offset += MAX_TIMEVALUES * 7;
            PopulateTimeValueArrayXBL(weekScheduler[1], specArray, offset, type);
            offset += MAX_TIMEVALUES * 7;
            PopulateTimeValueArrayXBL(weekScheduler[2], specArray, offset, type);
            offset += MAX_TIMEVALUES * 7;
            PopulateTimeValueArrayXBL(weekScheduler[3], specArray, offset, type);
            offset += MAX_TIMEVALUES * 7;
            PopulateTimeValueArrayXBL(weekScheduler[4], specArray, offset, type);
            offset += MAX_TIMEVALUES * 7;
            PopulateTimeValueArrayXBL(weekScheduler[5], specArray, offset, type);
            offset += MAX_TIMEVALUES * 7;
            PopulateTimeValueArrayXBL(weekScheduler[6], specArray, offset, type);
        }

        /// <summary>
        /// Each matching ID takes 4 bytes. Its value goes through XBLParser.ReverseBytes, which is
        /// also used for the other object identifiers in this file, and then the low-to-high bytes
        /// from GetBytes are copied.
        /// </summary>
        private void PopulateObjIdsXBLArray(List<int> objectIDs, byte[] specArray, int offset)
        {
            int itemSize = 4;
            foreach (int id in objectIDs)
            {
                // A linear search per ID, so the cost grows with IDs times enabled objects.
                int bacIdx = EnabledBacObjects.FindIndex(x => x.ObjectID == id);
                if (bacIdx != -1)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt32)id)), 0, specArray, offset, itemSize);
                    offset += itemSize;
                }
            }
        }

        /// <summary>
        /// Writes the real events first, then pads up to MAX_EXCEPTIONS entries. With more than
        /// MAX_EXCEPTIONS events, every event is written, no padding follows, and specArray must
        /// have room for all of them.
        /// </summary>
        private void PopulateExceptionListXBLArray(List<BacExceptionEvent> exceptionEventList, byte[] specArray, int offset, int type)
        {
            int itemSize = 94; // 9 + 12*7 + 1

            foreach (BacExceptionEvent exceptionEvent in exceptionEventList)
            {
                PopulateExceptionXBLArray(exceptionEvent, specArray, offset, type);
                offset += itemSize;
            }

            // Padding starts at the event count, so together with the real events the block holds
            // exactly MAX_EXCEPTIONS entries of 94 bytes.
            for (int i = exceptionEventList.Count; i < MAX_EXCEPTIONS; i++)
            {
                byte[] emptyItem = new byte[itemSize];
                // A padding entry is only this marker byte followed by 93 zeros, so a reader that
                // looks at the type byte can tell it is empty.
                emptyItem[0] = MAX_TOTAL_BYTES_DESCRIPTION;
                Buffer.BlockCopy(emptyItem, 0, specArray, offset, itemSize);
                offset += itemSize;
            }
        }

        /// <summary>
        /// Writes one 94-byte entry: a type byte, an 8-byte payload that depends on the type, the
        /// MAX_TIMEVALUES * 7 time-value block, and a trailing priority byte. Each single-byte
        /// field takes the first byte of GetBytes, which is the low byte on a little-endian host.
        /// </summary>
        private void PopulateExceptionXBLArray(BacExceptionEvent exceptionEvent, byte[] specArray, int offset, int type)
        {
            // The enum is written as its integer value, truncated to one byte.
            Buffer.BlockCopy(BitConverter.GetBytes((int)exceptionEvent.Type), 0, specArray, offset, 1);
            switch (exceptionEvent.Type)
            {
                case ExceptionType.DATE:
                    //In the device, the year is stored as year = tmpYear - 1900; but in the IME UI is shown as the original value. It's managed internally.
                    if (exceptionEvent.SingleDate.Year == MAX_TOTAL_BYTES_DESCRIPTION)
                        Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.SingleDate.Year), 0, specArray, 1 + offset, 1);
                    else

                        Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.SingleDate.Year - 1900), 0, specArray, 1 + offset, 1);

                    // A year of 2025 is stored as 125. A year equal to the marker value is copied
                    // as it is, so the "unspecified" marker survives the round trip.
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.SingleDate.Month), 0, specArray, 2 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.SingleDate.Day), 0, specArray, 3 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.SingleDate.WeekDay), 0, specArray, 4 + offset, 1);
                    // Zero-fills the unused second half of the 8-byte payload.
                    Buffer.BlockCopy(new byte[4], 0, specArray, 5 + offset, 4);

                    break;
                // The start date occupies payload bytes 1 to 4 and the end date bytes 5 to 8, each
                // using the same year rule as a single date.
                case ExceptionType.DATERANGE:
                    //In the device, the year is stored as year = tmpYear - 1900; but in the IME UI is shown as the original value. It's managed internally.
                    if (exceptionEvent.DateFrom.Year == MAX_TOTAL_BYTES_DESCRIPTION)
                        Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.DateFrom.Year), 0, specArray, 1 + offset, 1);
                    else

                        Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.DateFrom.Year - 1900), 0, specArray, 1 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.DateFrom.Month), 0, specArray, 2 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.DateFrom.Day), 0, specArray, 3 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.DateFrom.WeekDay), 0, specArray, 4 + offset, 1);
                    if (exceptionEvent.DateTo.Year == MAX_TOTAL_BYTES_DESCRIPTION)
                        Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.DateTo.Year), 0, specArray, 5 + offset, 1);
                    else

                        Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.DateTo.Year - 1900), 0, specArray, 5 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.DateTo.Month), 0, specArray, 6 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.DateTo.Day), 0, specArray, 7 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.DateTo.WeekDay), 0, specArray, 8 + offset, 1);
                    break;
                // Month, week of month and weekday fill bytes 1 to 3, and five zero bytes complete
                // the 8-byte payload.
                case ExceptionType.WEEKNDAYS:
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.Month), 0, specArray, 1 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.WeekMonth), 0, specArray, 2 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.WeekDay), 0, specArray, 3 + offset, 1);
                    Buffer.BlockCopy(new byte[5], 0, specArray, 4 + offset, 5);
                    break;
                case ExceptionType.CALENDARREF:
                    int id = 0;
                    // A CalendarId at or above the calendar count writes object ID 0 instead of
                    // failing.
                    if (exceptionEvent.CalendarId < Calendars.Count)
                    {
                        id = JalvirixBACnet.GetObjectID(BacnetType.CAL, Calendars[exceptionEvent.CalendarId].BacInstance);
                    }
                    // The calendar's object identifier is built from its type and BACnet instance
                    // and byte-reversed like the other object IDs.
                    Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt32)id)), 0, specArray, 1 + offset, 4);
                    Buffer.BlockCopy(new byte[4], 0, specArray, 5 + offset, 4);
                    break;
                default:
                    break;
            }
            // Advances past the type byte plus the 8-byte payload. For an unrecognized type the
            // default case writes nothing, so those payload bytes keep whatever specArray already
            // held.
            offset += 9;

            // The time values are written with the same 7-byte record layout and padding used for
            // week days.
            PopulateTimeValueArrayXBL(exceptionEvent.TimeValues, specArray, offset, type);
            offset += MAX_TIMEVALUES * 7;

            // The priority is the final byte of the 94-byte entry (9 + MAX_TIMEVALUES * 7).
            Buffer.BlockCopy(BitConverter.GetBytes(exceptionEvent.ExceptionPriority), 0, specArray, offset, 1);
        }
        #endregion
        //-------------------------------
        internal void ManageMultistateValues()
        {
            // The dialog works on new lists built with ToList, so additions and removals there
            // reach the stored lists only through the assignments below.
            List<MultiStatesConfigObject> mSVCopy = MultiStateValues.ToList();
            List<BACnetMAPState> mapTables = MapTables.ToList();
            // The multistate table and deleted state indexes are applied only when the user
            // accepts with OK.
            using (frmMultiStateText f1 = new frmMultiStateText(mSVCopy, mapTables))
            {
                f1.ShowDialog();
                if (f1.DialogResult == DialogResult.OK)
                {
                    MultiStateValues = f1.MultistateStatesTable;
                    UpdateNeedSave.Invoke(null, new EventArgs());
                    if (f1.DeletedRows.Count > 0)
                        DeleteStateIndex(f1.DeletedRows, false);

                    UpdateNumOfStates();
                }

                // Map tables are applied whenever the form exposes them, whatever the dialog
                // result was.
                if (f1.MapStateTables != null)
                {
                    MapTables = f1.MapStateTables;
                    UpdateNeedSave.Invoke(null, new EventArgs());
                }
            }
            // The signals grid is refreshed even when the dialog was cancelled.
            UpdateSignalsGridView.Invoke(null, new EventArgs());
        }

        /// <summary>
        /// Unlike the multistate editor, there is no DialogResult check: the binary states are
        /// replaced whenever the form's table is non-null.
        /// </summary>
        internal void ManageBinaryValues()
        {
            List<BinaryStatesConfigObject> bSVCopy = BinaryStateValues.ToList();
            using (frmBinaryStateText f2 = new frmBinaryStateText(bSVCopy))
            {
                f2.ShowDialog();
                // DeleteStateIndex is told true here and false for multistate, which selects the
                // binary path.
                if (f2.binaryStateTables != null)
                {
                    BinaryStateValues = f2.binaryStateTables;
                    UpdateNeedSave.Invoke(null, new EventArgs());
                    if (f2.deletedRows.Count > 0)
                        DeleteStateIndex(f2.deletedRows, true);
                }
            }
            UpdateSignalsGridView.Invoke(null, new EventArgs());
        }

        /// <summary>
        /// The live NcList is passed in, and the stored reference is swapped for the form's list
        /// only on OK.
        /// </summary>
        internal void ManageNotificationClass()
        {
            using (frmNC formNC = new frmNC(NcList, MAX_BACNAME_LENGTH))
            {
                formNC.ShowDialog();
                if (formNC.DialogResult == DialogResult.OK)
                {
                    NcList = formNC._ncList;
                    // UpdateAllNCIndexes runs on the new list before DeleteNCIdx handles the
                    // removed classes.
                    UpdateAllNCIndexes();
                    if (formNC.deletedNC.Count > 0)
                        DeleteNCIdx(formNC.deletedNC);
                    UpdateNeedSave.Invoke(null, new EventArgs());
                }
                // Runs inside the using block, so the grid refreshes while the form is still
                // undisposed, whatever the result.
                UpdateSignalsGridView.Invoke(null, new EventArgs());
            }
        }

        /// <summary>
        /// Passes the live lists, replaces TrendLogs only on OK, and does not refresh the signals
        /// grid.
        /// </summary>
        internal void ManageTrendLogs()
        {
            // The BacObjects list is handed over so the dialog can offer project objects for the
            // trend log.
            using (frmTrendLogs formTL = new frmTrendLogs(TrendLogs, BacObjects, MAX_BACNAME_LENGTH))
            {
                formTL.StartPosition = FormStartPosition.CenterParent;
                formTL.ShowDialog();
                if (formTL.DialogResult == DialogResult.OK)
                {
                    TrendLogs = formTL._trendLogsArray;
                    UpdateNeedSave.Invoke(null, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as trend logs: the list is replaced on OK and a save is
        /// flagged.
        /// </summary>
        internal void ManageCalendars()
        {
            using (frmCalendars formTL = new frmCalendars(Calendars, MAX_BACNAME_LENGTH))
            {
                formTL.StartPosition = FormStartPosition.CenterParent;
                formTL.ShowDialog();
                if (formTL.DialogResult == DialogResult.OK)
                {
                    Calendars = formTL.Calendars;
                    UpdateNeedSave.Invoke(null, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Schedules are given Calendars as well as BacObjects, so calendars should be edited first
        /// for the schedule dialog to see new ones.
        /// </summary>
        internal void ManageSchedules()
        {
            using (frmSchedulers formTL = new frmSchedulers(Schedules, BacObjects, Calendars, MAX_BACNAME_LENGTH))
            {
                formTL.StartPosition = FormStartPosition.CenterParent;
                formTL.ShowDialog();
                if (formTL.DialogResult == DialogResult.OK)
                {
                    Schedules = formTL.Schedules;
                    UpdateNeedSave.Invoke(null, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Removes object IDs that are no longer in the project from each trend log and reports
        /// whether any list changed.
        /// </summary>
        internal bool UpdateTrendLogsConfig(List<BacTrendLog> trendLogs, List<BACNetSrvObject> _bacObjects)
        {
            bool updatedTL = false;
            List<int> projObjectIds = _bacObjects.Select(o => o.ObjectID).ToList();
            foreach (BacTrendLog trendLog in trendLogs)
            {
                //if a bac object is not present in configuration, it will be removed
                if (trendLog.ObjectIdList.Except(projObjectIds).Any())
                {
                    // Intersect starts from the project list, so the result follows project order
                    // and drops duplicates. For example, project [5,3,9] and trend [9,7,5] give
                    // [5,9]. A log whose IDs all exist is left untouched, duplicates and all.
                    trendLog.ObjectIdList = projObjectIds.Intersect(trendLog.ObjectIdList).ToList();
                    updatedTL = true;
                }
            }
            return updatedTL;
        }

        /// <summary>
        /// Works the same way as UpdateTrendLogsConfig, but for schedule object ID lists.
        /// </summary>
        internal bool UpdateSchedulesConfig(List<BacSchedule> schedules, List<BACNetSrvObject> _bacObjects)
        {
            bool updated = false;
            List<int> projObjectIds = _bacObjects.Select(o => o.ObjectID).ToList();
            foreach (BacSchedule schedule in schedules)
            {

                // Only schedules that hold at least one ID not in the project are rewritten.
                if (schedule.ObjIds.Except(projObjectIds).Any())
                {
                    schedule.ObjIds = projObjectIds.Intersect(schedule.ObjIds).ToList();
                    updated = true;
                }
            }
            return updated;
        }

        /// <summary>
        /// Returns "0" when the object passes; otherwise returns a message and sets firstError to
        /// the object's ConfigID. Checks run in order and stop at the first failure, so at most one
        /// error is reported per call.
        /// </summary>
        internal string CheckProjectObjects(BACNetSrvObject checkObject, ref int firstError)
        {
            if (JalvirixBACnet.ObjectIsBinary(checkObject)) //Checks the default relinquish of binary object
            {
                // -1 means no relinquish default is set, so the check is skipped; any other value
                // must parse as 0 or 1.
                if (checkObject.RelinquishDefault != -1)
                {
                    int temp;
                    if (!Int32.TryParse(checkObject.RelinquishDefault.ToString(), out temp)
                        || temp < 0 || temp > 1)
                    {
                        firstError = checkObject.ConfigID;
                        return "Set a valid RD binary value";
                    }
                }
            }
            else if (JalvirixBACnet.ObjectIsMultistate(checkObject) && JalvirixBACnet.ObjectIsOutput(checkObject)) //Checks the default relinquish of multistate object
            {
                UInt16 temp;
                // For multistate outputs, the relinquish default is checked with
                // TypeUtils.CheckUInt16 against the bounds 1 and StatesCount.
                if (!TypeUtils.CheckUInt16(checkObject.RelinquishDefault.ToString(), out temp, 1, checkObject.StatesCount))
                {
                    firstError = checkObject.ConfigID;
                    return "Set a valid RD multistate value";
                }
            }
            // Runs only when the earlier checks passed. A non-analog object must keep COV at -1.
            if (!JalvirixBACnet.ObjectIsAnalog(checkObject)) //Checks the COV increment of not analog object
            {
                if (checkObject.Cov != -1)
                {
                    firstError = checkObject.ConfigID;
                    return "COV is not supported ";
                }
            }
            // Callers receive the string "0" as the success value, not an empty string or null.
            return "0";
        }

        /// <summary>
        /// Writes up to MAX_TIMEVALUES 7-byte records: a kind byte (0 = start, 1 = end), hour,
        /// minute and a 4-byte value. Unused records are filled with marker bytes. The entries must
        /// fit into MAX_TIMEVALUES records, each timed entry taking up to two.
        /// </summary>
        private void PopulateTimeValueArrayXBL(List<BacTimeValue> timeValueList, byte[] specArray, int offset, int type)
        {
            // Sorting is by StartHour only; OrderBy is stable, so entries in the same hour keep
            // their input order whatever their minutes.
            List<BacTimeValue> auxTimeValueList = new List<BacTimeValue>(timeValueList.OrderBy(x => x.StartHour));
            int currentItemOffset = 0;
            for (int i = 0; i < auxTimeValueList.Count; i++)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(0), 0, specArray, offset, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(auxTimeValueList[i].StartHour), 0, specArray, 1 + offset, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(auxTimeValueList[i].StartMinute), 0, specArray, 2 + offset, 1);
                // type 0 writes the value's own bytes reversed into big-endian order; other types
                // convert the value to an integer object ID first.
                if (type == 0) //TIMEUNSIGNED
                {
                    byte[] valueArray = BitConverter.GetBytes(auxTimeValueList[i].Value);
                    Array.Reverse(valueArray);
                    Buffer.BlockCopy(valueArray, 0, specArray, 3 + offset, 4);
                }
                else //OBJECTIDENTIFIER
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt32)Convert.ToInt32(auxTimeValueList[i].Value))), 0, specArray, 3 + offset, 4);
                }
                offset += 7;

                // An entry with an end time adds a second record of kind 1 with a zero value,
                // unless the next entry starts exactly then.
                if (auxTimeValueList[i].HasEndTime)
                {
                    // For example, 08:00–12:00 A and 12:00–18:00 B give three records (start 08:00
                    // A, start 12:00 B, end 18:00), because B's start already marks where A ends.
                    if (auxTimeValueList.Count > i + 1 && auxTimeValueList[i].FinishHour == auxTimeValueList[i + 1].StartHour
                            && auxTimeValueList[i].FinishMinute == auxTimeValueList[i + 1].StartMinute)//LAST STARTHOUR IS EQUAL TO THE NEXT ENDHOUR AVOID repeated values, can exist endtime but not not starttime for next value
                    {
                        currentItemOffset++;
                        continue;
                    }
                    // currentItemOffset counts the records written, so the padding loop below
                    // knows how many slots remain.
                    Buffer.BlockCopy(BitConverter.GetBytes(1), 0, specArray, offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(auxTimeValueList[i].FinishHour), 0, specArray, 1 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(auxTimeValueList[i].FinishMinute), 0, specArray, 2 + offset, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(0), 0, specArray, 3 + offset, 4);
                    offset += 7;

                    currentItemOffset += 2;
                }
                else
                    currentItemOffset++;
            }
            // If more records were written than MAX_TIMEVALUES, the loop does not run and the
            // block holds no padding.
            for (int i = currentItemOffset; i < MAX_TIMEVALUES; i++) //populate with empty item (0xFF length = 7)
            {
                Buffer.BlockCopy(
                    new byte[7] { MAX_TOTAL_BYTES_DESCRIPTION, MAX_TOTAL_BYTES_DESCRIPTION, MAX_TOTAL_BYTES_DESCRIPTION, MAX_TOTAL_BYTES_DESCRIPTION,
                MAX_TOTAL_BYTES_DESCRIPTION, MAX_TOTAL_BYTES_DESCRIPTION, MAX_TOTAL_BYTES_DESCRIPTION }, 0, specArray, offset, 7);
                offset += 7;
            }
        }

        //------------------------------------------------ XBL INPUT CONVERSION METHODS ------------------------------------//
        #region XBL INPUT CONVERSION METHODS

        private void ExtractObjectsInfoFromXBL(XblNode objectsNode)
        {
            // Each row of the first item holds a 4-byte big-endian object ID in column 0 and that
            // object's raw spec bytes in column 1.
            XblArray array = (XblArray)objectsNode.Items[0];
            for (int i = 0; i < array.items.Count(); i++)
            {
                byte[] objIdArray = new byte[4];
                // The reversal is unconditional, so it turns big-endian bytes into an int only on
                // a little-endian host.
                Buffer.BlockCopy(array.items[i][0].rawContent, 0, objIdArray, 0, 4);
                Array.Reverse(objIdArray);
                int id = BitConverter.ToInt32(objIdArray, 0);
                // The object type is derived from the ID. Calendars, notification classes and
                // schedules are updated; every other type is ignored.
                BacnetType type = (BacnetType)JalvirixBACnet.GetTypeIndexFromObjectID(id);
                switch (type)
                {
                    case BacnetType.CAL:
                        UpdateCalendarSpecConfigFromXBL(id, array.items[i][1].rawContent);
                        break;
                    case BacnetType.NC:
                        UpdateNCSpecConfigFromXBL(id, array.items[i][1].rawContent);
                        break;
                    case BacnetType.SCH:
                        UpdateSchedulerSpecConfigFromXBL(id, array.items[i][1].rawContent);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Parses 32 slots of 9 bytes each (type byte plus 8-byte payload), so rawContent needs at
        /// least 288 bytes. Calendars whose object ID is not found are left as they were.
        /// </summary>
        private void UpdateCalendarSpecConfigFromXBL(int objectID, byte[] rawContent)
        {
            // The slot count here is a local 32 and does not come from the calendar's own entry
            // count.
            int max_Calendars = 32;
            int index = Calendars.FindIndex(x => x.ObjectID == objectID);
            if (index >= 0)
            {
                // The copy is built and filled, then stored back at the end, replacing the list
                // element.
                BACCalendar tmpCalendar = new BACCalendar(Calendars[index]);
                List<CalendarEntry> cEntries = tmpCalendar.CalEntries.ToList();

                tmpCalendar.CalEntries = new List<CalendarEntry>();
                for (int i = 0; i < max_Calendars; i++)
                {
                    CalendarEntry cEntry;
                    if (cEntries.Count > i)
                        cEntry = cEntries[i];
                    else
                        cEntry = new CalendarEntry();
                    byte[] auxArray = new byte[1];
                    // Slot i starts at i * 9; slot 3, for example, begins at byte 27.
                    Buffer.BlockCopy(rawContent, i * 9, auxArray, 0, 1);
                    cEntry.Type = auxArray[0];
                    // Existing entries are reused by slot position, so a slot that matches an old
                    // entry keeps that entry's Description.
                    switch (cEntry.Type)
                    {
                        case 0: // SingleDate
                            auxArray = new byte[4];
                            Buffer.BlockCopy(rawContent, i * 9 + 1, auxArray, 0, 4);
                            cEntry.SingleDate = GetDateEntryFromArrayXBL(auxArray);
                            cEntry.DateFrom = new BacnetDateEntry();
                            cEntry.DateTo = new BacnetDateEntry();
                            cEntry.Month = MAX_TOTAL_BYTES_DESCRIPTION;
                            cEntry.DayOfWeek = MAX_TOTAL_BYTES_DESCRIPTION;
                            cEntry.WeekMonth = MAX_TOTAL_BYTES_DESCRIPTION;
                            break;
                        case 1: //DateRange
                            auxArray = new byte[4];
                            Buffer.BlockCopy(rawContent, i * 9 + 1, auxArray, 0, 4);
                            cEntry.DateFrom = GetDateEntryFromArrayXBL(auxArray);
                            auxArray = new byte[4];
                            Buffer.BlockCopy(rawContent, i * 9 + 5, auxArray, 0, 4);
                            cEntry.DateTo = GetDateEntryFromArrayXBL(auxArray);
                            cEntry.SingleDate = new BacnetDateEntry();
                            cEntry.Month = MAX_TOTAL_BYTES_DESCRIPTION;
                            cEntry.DayOfWeek = MAX_TOTAL_BYTES_DESCRIPTION;
                            cEntry.WeekMonth = MAX_TOTAL_BYTES_DESCRIPTION;
                            break;
                        case 2: //WeekNDay
                            auxArray = new byte[1];
                            Buffer.BlockCopy(rawContent, i * 9 + 1, auxArray, 0, 1);
                            cEntry.Month = Convert.ToInt32(auxArray[0]);
                            auxArray = new byte[1];
                            Buffer.BlockCopy(rawContent, i * 9 + 2, auxArray, 0, 1);
                            cEntry.WeekMonth = Convert.ToInt32(auxArray[0]);
                            auxArray = new byte[1];
                            Buffer.BlockCopy(rawContent, i * 9 + 3, auxArray, 0, 1);
                            cEntry.DayOfWeek = Convert.ToInt32(auxArray[0]);
                            cEntry.SingleDate = new BacnetDateEntry();
                            cEntry.DateFrom = new BacnetDateEntry();
                            cEntry.DateTo = new BacnetDateEntry();
                            break;
                        // Any type other than 0, 1 or 2 marks the slot empty, and the slot is then
                        // dropped.
                        default:
                            cEntry.Type = MAX_TOTAL_BYTES_DESCRIPTION;
                            break;
                    }
                    // Only valid slots are added, so empty slots compact the list and later
                    // entries move down.
                    if (cEntry.Type != MAX_TOTAL_BYTES_DESCRIPTION)
                    {
                        // New entries are named from the count kept so far: if slots 0 and 2 are
                        // valid and slot 1 is empty, the slot-2 entry becomes "Entry_1" unless it
                        // already has a description.
                        if (cEntry.Description == null)
                            cEntry.Description = "Entry_" + tmpCalendar.CalEntries.Count;

                        tmpCalendar.CalEntries.Add(cEntry);
                    }
                }
                Calendars[index] = tmpCalendar;
            }
        }

        /// <summary>
        /// Parsing is delegated to the notification class object itself and applied in place;
        /// unknown IDs are ignored.
        /// </summary>
        private void UpdateNCSpecConfigFromXBL(int objectID, byte[] rawContent)
        {
            int index = NcList.FindIndex(x => x.ObjectId == objectID);
            if (index >= 0)
            {
                NcList[index].UpdateFromXBL(rawContent);
                NotificationClassObject tempNC = new NotificationClassObject(NcList[index]);
            }
        }

        /// <summary>
        /// Decodes 4 bytes as year offset, month, day and weekday. Out-of-range month and day
        /// values are replaced by MAX_TOTAL_BYTES_DESCRIPTION.
        /// </summary>
        private BacnetDateEntry GetDateEntryFromArrayXBL(byte[] auxArray)
        {
            BacnetDateEntry newDate = new BacnetDateEntry();
            // 1900 is always added: byte 124 gives 2024.
            newDate.Year = auxArray[0] + 1900;
            newDate.Month = auxArray[1];
            newDate.Day = auxArray[2];
            newDate.WeekDay = auxArray[3];
            //CONTROL TO BLOCK UNKNOWN MONTHS
            if (newDate.Month > MAX_TIMEVALUES)
                newDate.Month = MAX_TOTAL_BYTES_DESCRIPTION;
            // Only days above 31 are rejected; day 0 and month-specific lengths are not checked.
            if (newDate.Day > 31)
                newDate.Day = MAX_TOTAL_BYTES_DESCRIPTION;

            return newDate;
        }

        /// <summary>
        /// Reads a fixed layout: value type at 0, default-null flag at 1, big-endian float default
        /// at 2 to 5, priority at 6, effective-from date at 7, the week block at 15 and the
        /// exception block at 603. rawContent needs at least 2107 bytes.
        /// </summary>
        private void UpdateSchedulerSpecConfigFromXBL(int objectID, byte[] rawContent)
        {
            int index = Schedules.FindIndex(x => x.ObjectID == objectID);
            if (index >= 0)
            {
                BacSchedule newSch = new BacSchedule(Schedules[index]);

                // The schedule copy is filled and then replaces the stored element only when the
                // object ID is found.
                byte[] auxArray = new byte[1];
                Buffer.BlockCopy(rawContent, 0, auxArray, 0, 1);
                newSch.ValueType = auxArray[0];

                auxArray = new byte[1];
                Buffer.BlockCopy(rawContent, 1, auxArray, 0, 1);
                // Any nonzero byte means true.
                newSch.SchedulerDefaultNull = Convert.ToBoolean(auxArray[0]);

                auxArray = new byte[4];
                // The default is reversed unconditionally before being read as a single-precision
                // float.
                Buffer.BlockCopy(rawContent, 2, auxArray, 0, 4);
                Array.Reverse(auxArray);
                newSch.ScheduleDefault = BitConverter.ToSingle(auxArray, 0);

                auxArray = new byte[1];
                Buffer.BlockCopy(rawContent, 6, auxArray, 0, 1);
                newSch.Priority = auxArray[0];

                auxArray = new byte[4];
                Buffer.BlockCopy(rawContent, 7, auxArray, 0, 4);
                newSch.EffectiveFrom = GetDateEntryFromArrayXBL(auxArray);
                auxArray = new byte[4];
                Buffer.BlockCopy(rawContent, _COL_COVINCREMENT, auxArray, 0, 4);
                newSch.EffectiveTo = GetDateEntryFromArrayXBL(auxArray);

                // 588 bytes is seven days of 84 bytes, so 15 + 588 puts the exception block at
                // 603.
                auxArray = new byte[588];//84 --> 12*7
                Buffer.BlockCopy(rawContent, 15, auxArray, 0, 588);
                newSch.WeekSchedule = GetWeekSchedulesFromXBL(auxArray);

                // The exception block is read as one slice and parsed by
                // GetExceptionEventsFromXBL.
                auxArray = new byte[1504];//94 --> 9 + 12*7 + 1
                Buffer.BlockCopy(rawContent, 603, auxArray, 0, 1504);
                newSch.ExceptionEventList = GetExceptionEventsFromXBL(auxArray);

                Schedules[index] = newSch;
            }
        }

        /// <summary>
        /// Splits the 588-byte week block into seven 84-byte day slices at multiples of 84;
        /// Thursday, index 3, starts at 252.
        /// </summary>
        private BacWeeklySchedule GetWeekSchedulesFromXBL(byte[] rawContent)
        {
            BacWeeklySchedule newWeekSchedule = new BacWeeklySchedule();

            newWeekSchedule.WeekTimeValues = new List<List<BacTimeValue>>();

            // The seven empty lists only size WeekTimeValues; each one is replaced by its parsed
            // day below.
            for (int i = 0; i < 7; i++)
            {
                newWeekSchedule.WeekTimeValues.Add(new List<BacTimeValue>());
            }
            // The reader uses a fixed 84-byte day slice, while the writer uses MAX_TIMEVALUES * 7,
            // so both must agree for a round trip.
            byte[] tempRawContent = new byte[84];//12*7

            Buffer.BlockCopy(rawContent, 0, tempRawContent, 0, 84);
            newWeekSchedule.WeekTimeValues[0] = GetTimeValueListFromXBL(tempRawContent);
            tempRawContent = new byte[84];

            Buffer.BlockCopy(rawContent, 84, tempRawContent, 0, 84);
            newWeekSchedule.WeekTimeValues[1] = GetTimeValueListFromXBL(tempRawContent);
            tempRawContent = new byte[84];

            Buffer.BlockCopy(rawContent, 168, tempRawContent, 0, 84);
            newWeekSchedule.WeekTimeValues[2] = GetTimeValueListFromXBL(tempRawContent);
            tempRawContent = new byte[84];

            Buffer.BlockCopy(rawContent, 252, tempRawContent, 0, 84);
            newWeekSchedule.WeekTimeValues[3] = GetTimeValueListFromXBL(tempRawContent);
            tempRawContent = new byte[84];

            Buffer.BlockCopy(rawContent, 336, tempRawContent, 0, 84);
            newWeekSchedule.WeekTimeValues[4] = GetTimeValueListFromXBL(tempRawContent);
            tempRawContent = new byte[84];

            Buffer.BlockCopy(rawContent, 420, tempRawContent, 0, 84);
            newWeekSchedule.WeekTimeValues[5] = GetTimeValueListFromXBL(tempRawContent);
            tempRawContent = new byte[84];

            Buffer.BlockCopy(rawContent, 504, tempRawContent, 0, 84);
            newWeekSchedule.WeekTimeValues[6] = GetTimeValueListFromXBL(tempRawContent);

            return newWeekSchedule;
        }

        /// <summary>
        /// Reads MAX_TIMEVALUES 7-byte records, keeps those whose first byte is not the padding
        /// marker, and passes the raw start and end records on to MountTimeValueListFromXBLItems.
        /// </summary>
        private List<BacTimeValue> GetTimeValueListFromXBL(byte[] rawContent)
        {
            List<BacShortTimeValue> tmpList = new List<BacShortTimeValue>();
            for (int i = 0; i < MAX_TIMEVALUES; i++)
            {

                byte[] auxArray = new byte[1];

                // The kind byte is at 7 * i; record 2, for example, starts at byte 14.
                Buffer.BlockCopy(rawContent, 7 * i, auxArray, 0, 1);
                int temType = auxArray[0];
                // Padding records written by PopulateTimeValueArrayXBL are skipped here, so
                // trailing empty slots produce no items.
                if (temType != MAX_TOTAL_BYTES_DESCRIPTION)
                {
                    BacShortTimeValue newTimeValue = new BacShortTimeValue();
                    newTimeValue.Type = temType;

                    auxArray = new byte[1];
                    Buffer.BlockCopy(rawContent, 7 * i + 1, auxArray, 0, 1);
                    newTimeValue.StartHour = auxArray[0];
                    auxArray = new byte[1];
                    Buffer.BlockCopy(rawContent, 7 * i + 2, auxArray, 0, 1);
                    newTimeValue.StartMinute = auxArray[0];
                    auxArray = new byte[4];
                    Buffer.BlockCopy(rawContent, 7 * i + 3, auxArray, 0, 4);
                    // Unlike the other readers, this reversal depends on host byte order, so
                    // big-endian hosts read the bytes as stored.
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(auxArray);
                    newTimeValue.Value = BitConverter.ToSingle(auxArray, 0);
                    tmpList.Add(newTimeValue);
                }
            }
            // Records are handed over in block order with their kind bytes, so start and end
            // markers stay paired for the assembler.
            return MountTimeValueListFromXBLItems(tmpList);
        }
        #endregion
    }
}
