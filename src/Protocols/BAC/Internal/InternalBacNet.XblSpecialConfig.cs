/*
 * Builds the binary payloads that the internal BACnet protocol attaches as XblNode elements. These
 * are tag 12u and 13u nodes for the alarm and fault value lists, tag 2u nodes holding a
 * type-specific configuration block for server objects, notification classes, calendars, schedules
 * and trend logs, and a tag 7u node listing a schedule's object identifiers. Each builder
 * allocates a fixed or precomputed buffer and copies fields in at fixed offsets with
 * Buffer.BlockCopy, reversing many multi-byte values before copying. The notification class
 * builder calls GetDestinationArray once per destination, and each such call consumes one value of
 * the shared ProcIdGenerator counter. MoveRowByOne is separate: it swaps two neighbouring
 * BacObjects entries and shifts their ConfigID and ExternalID by one in opposite directions.
 */
using QuameTix.JalvirixUtils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Internal BACnet class
    /// </summary>
    public partial class InternalBacNet : InternalProtocol
    {
        /// <summary>
        /// ALARM VALUES XBLNODE
        /// </summary>
        private XblElement CreateBACMXAlarmValuesXBLNode()
        {
            // An empty AlarmValues list yields null instead of a zero-length node, so the caller
            // gets no element at all for this tag.
            if (AlarmValues.Count == 0)
            {
                return null;
            }

            // Each entry takes one count byte plus four bytes per ';'-separated id. For example,
            // AlarmValues of "1;2" and "5" gives 2 + 3 * 4 = 14 bytes: [2][1][2] then [1][5], with
            // each id taking 4 bytes.
            var totalLength = AlarmValues.Count + (GetLengthOfAlarmValuesNode(AlarmValues) * 4);
            var bytes = new byte[totalLength];
            int offset = 0;

            for (int i = 0; i < AlarmValues.Count; i++)
            {
                // The buffer was sized from the ';' piece count in GetLengthOfAlarmValuesNode, so
                // the number of ints parsed here has to match that count for the writes to end
                // exactly at totalLength.
                var eventsIds = this.GetIntListFromString(AlarmValues[i], ';');
                // Only the first byte of the int's BitConverter form is kept, which is the low
                // byte on little-endian hosts, so an entry is limited to 255 ids before the count
                // wraps.
                Buffer.BlockCopy(BitConverter.GetBytes(eventsIds.Count), 0, bytes, offset, 1);
                offset++;
                for (int j = 0; j < eventsIds.Count; j++)
                {
                    // Ids are copied in BitConverter order without Array.Reverse, unlike the
                    // multi-byte fields in the GetSpecialConfigStruct overloads.
                    Buffer.BlockCopy(BitConverter.GetBytes(eventsIds[j]), 0, bytes, offset, 4);
                    offset += 4;
                }
            }

            // The node length equals the buffer length computed above, so the sizing and the write
            // loop must stay in step.
            return new XblNode(12u, (uint)totalLength, bytes, false);
        }

        /// <summary>
        /// FAULT VALUES XBLNODE
        /// </summary>
        private XblElement CreateBACMXFaultValuesXBLNode()
        {
            // With no fault values there is no tag 13u node, just as the alarm builder returns
            // nothing for an empty list.
            if (FaultValues.Count == 0)
            {
                return null;
            }

            // The alarm-length helper is reused because fault entries share the same layout of one
            // count byte followed by 4-byte ids.
            var totalLength = FaultValues.Count + (GetLengthOfAlarmValuesNode(FaultValues) * 4);
            var bytes = new byte[totalLength];
            int offset = 0;

            for (int i = 0; i < FaultValues.Count; i++)
            {
                // Same per-entry encoding as the alarm node: a count byte, then each parsed id as
                // 4 bytes in BitConverter order.
                var eventsIds = this.GetIntListFromString(FaultValues[i], ';');
                Buffer.BlockCopy(BitConverter.GetBytes(eventsIds.Count), 0, bytes, offset, 1);
                offset++;
                for (int j = 0; j < eventsIds.Count; j++)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(eventsIds[j]), 0, bytes, offset, 4);
                    offset += 4;
                }
            }

            // Only the tag 13u differs from the alarm node, so both readers must agree on the
            // shared layout.
            return new XblNode(13u, (uint)totalLength, bytes, false);
        }

        /// <summary>
        /// Gets the length of alarm values node.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        private int GetLengthOfAlarmValuesNode(List<string> values)
        {
            int length = 0;
            foreach (string alarm in values)
            {
                // Empty strings are skipped because "".Split(';') would still return one piece and
                // add 4 bytes that hold no id.
                if (alarm != "")
                {
                    // String.Split keeps empty pieces, so "3;4" counts 2 but "3;" also counts 2
                    // because of the trailing empty piece.
                    length += alarm.Split(';').Length;
                }
            }
            return length;
        }

        /// <summary>
        /// Moves the row by one.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="move">The move.</param>
        internal void MoveRowByOne(int index, SignalsMove move)
        {
            // Only MOVE_DOWN is tested, so any other SignalsMove value moves the row up. The
            // caller must ensure the neighbouring row exists: index + 1 for down, index - 1 for
            // up.
            if (move == SignalsMove.MOVE_DOWN)
            {
                // The IDs are adjusted before the swap so each object keeps the ID of the position
                // it moves to. For example, rows at 3 and 4 holding ConfigID 3 and 4 become 4 and
                // 3, and after the swap the list again reads 3, 4 in order.
                this.BacObjects[index].ConfigID++;
                this.BacObjects[index].ExternalID++;
                this.BacObjects[index + 1].ConfigID--;
                this.BacObjects[index + 1].ExternalID--;
                TypeUtils.SwapListItems(this.BacObjects, index, index + 1);
            }
            else
            {
                // Moving up mirrors the down case. The row loses one, its upper neighbour gains
                // one, and then the two trade places.
                this.BacObjects[index].ConfigID--;
                this.BacObjects[index].ExternalID--;
                this.BacObjects[index - 1].ConfigID++;
                this.BacObjects[index - 1].ExternalID++;
                TypeUtils.SwapListItems(this.BacObjects, index, index - 1);
            }
        }

        /// <summary>
        /// Gets the configuration of special types.
        /// </summary>
        /// <param name="bacObject">The bacnet object.</param>
        /// <returns>XBL Node with the specfic BacSrvObject config</returns>
        private XblNode GetSpecialConfigStruct(BACNetSrvObject bacObject)
        {
            byte[] bytes;
            int len = 0;
            // Each BACnet object type has its own fixed-size block. Single-byte fields keep only
            // the first byte of the BitConverter output, and Array.Reverse puts multi-byte values
            // in reversed byte order.
            switch (bacObject.TypeIndex)
            {
                case BacnetType.AI:
                    // AI block (5 bytes): byte 0 is the units index, bytes 1 to 4 hold Cov
                    // reversed.
                    len = 5;
                    bytes = new byte[len];
                    Buffer.BlockCopy(BitConverter.GetBytes(bacObject.BacUnits.index), 0, bytes, 0, 1);
                    var aiCov = BitConverter.GetBytes(bacObject.Cov);
                    Array.Reverse(aiCov);
                    Buffer.BlockCopy(aiCov, 0, bytes, 1, 4);
                    break;
                case BacnetType.AO:
                case BacnetType.AV:
                    // AO and AV share a 9-byte block: units at byte 0, Cov reversed at 1 to 4, and
                    // RelinquishDefault reversed at 5 to 8.
                    len = 9;
                    bytes = new byte[len];
                    Buffer.BlockCopy(BitConverter.GetBytes(bacObject.BacUnits.index), 0, bytes, 0, 1);
                    var analogCov = BitConverter.GetBytes(bacObject.Cov);
                    Array.Reverse(analogCov);
                    Buffer.BlockCopy(analogCov, 0, bytes, 1, 4);
                    var analogRelDefault = BitConverter.GetBytes(bacObject.RelinquishDefault);
                    Array.Reverse(analogRelDefault);
                    Buffer.BlockCopy(analogRelDefault, 0, bytes, 5, 4);
                    break;
                case BacnetType.BI:
                    // BI block (2 bytes): polarity, then LUT index.
                    len = 2;
                    bytes = new byte[len];
                    Buffer.BlockCopy(BitConverter.GetBytes(bacObject.Polarity), 0, bytes, 0, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(bacObject.LutIndex), 0, bytes, 1, 1);
                    break;
                case BacnetType.BO:
                    // BO block (3 bytes): polarity, LUT index, then only the first byte of
                    // RelinquishDefault.
                    len = 3;
                    bytes = new byte[len];
                    Buffer.BlockCopy(BitConverter.GetBytes(bacObject.Polarity), 0, bytes, 0, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(bacObject.LutIndex), 0, bytes, 1, 1);
                    // The one-byte temporary array keeps just element 0 of RelinquishDefault's
                    // BitConverter form.
                    Buffer.BlockCopy(new byte[] { BitConverter.GetBytes(bacObject.RelinquishDefault)[0] }, 0, bytes, 2, 1);
                    break;
                case BacnetType.BV:
                    // BV block (2 bytes): LUT index, then the first byte of RelinquishDefault,
                    // with no polarity byte.
                    len = 2;
                    bytes = new byte[len];
                    Buffer.BlockCopy(BitConverter.GetBytes(bacObject.LutIndex), 0, bytes, 0, 1);
                    Buffer.BlockCopy(new byte[] { BitConverter.GetBytes(bacObject.RelinquishDefault)[0] }, 0, bytes, 1, 1);
                    break;
                case BacnetType.MI:
                    // MI block (4 bytes): LUT index, map index, then a 2-byte states count.
                    len = 4;
                    bytes = new byte[len];
                    Buffer.BlockCopy(BitConverter.GetBytes(bacObject.LutIndex), 0, bytes, 0, 1);
                    // A MapIndex of -1 would store its first byte anyway, so it is replaced
                    // explicitly by 255 to mark the unmapped state.
                    if (bacObject.MapIndex == -1) //ensure to set the unmap value (255) if -1
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(255), 0, bytes, 1, 1);
                    }
                    else
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(bacObject.MapIndex), 0, bytes, 1, 1);
                    }

                    if (bacObject.StatesCount != -1) // -1 represents the unmapping
                    {
                        // StatesCount is cut to UInt16 and passed through XBLParser.ReverseBytes
                        // before its two bytes are copied.
                        Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt16)bacObject.StatesCount)), 0, bytes, 2, 2);
                    }
                    else // in case of unmapping set 65535 in the nodeconfig
                    {
                        // Takes the first two bytes of 65535's BitConverter form, which are 0xFF
                        // 0xFF on little-endian hosts.
                        Buffer.BlockCopy(BitConverter.GetBytes(65535), 0, bytes, 2, 2);
                    }
                    break;
                case BacnetType.MO:
                    // MO block (6 bytes): LUT index at 0, RelinquishDefault as a reversed UInt16
                    // at 1 to 2, map index at 3, states count at 4 to 5.
                    len = 6;
                    bytes = new byte[len];
                    Buffer.BlockCopy(BitConverter.GetBytes(bacObject.LutIndex), 0, bytes, 0, 1);
                    var b = BitConverter.GetBytes((UInt16)bacObject.RelinquishDefault);
                    Array.Reverse(b);
                    Buffer.BlockCopy(b, 0, bytes, 1, 2);
                    if (bacObject.MapIndex == -1) //in the case of unmaping
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(255), 0, bytes, 3, 1);
                    }
                    else
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(bacObject.MapIndex), 0, bytes, 3, 1);
                    }

                    if (bacObject.StatesCount != -1) // -1 represents the unmapping
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt16)bacObject.StatesCount)), 0, bytes, 4, 2);
                    }
                    else // in case of unmapping set 65535 in the nodeconfig
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(65535), 0, bytes, 4, 2);
                    }
                    break;
                case BacnetType.MV:
                    // MV uses exactly the MO layout, so a change to one of the two cases normally
                    // belongs in both.
                    len = 6;
                    bytes = new byte[len];
                    Buffer.BlockCopy(BitConverter.GetBytes(bacObject.LutIndex), 0, bytes, 0, 1);
                    var b2 = BitConverter.GetBytes((UInt16)bacObject.RelinquishDefault);
                    Array.Reverse(b2);
                    Buffer.BlockCopy(b2, 0, bytes, 1, 2);
                    if (bacObject.MapIndex == -1) //in the case of unmaping
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(255), 0, bytes, 3, 1);
                    }
                    else
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(bacObject.MapIndex), 0, bytes, 3, 1);
                    }
                    if (bacObject.StatesCount != -1)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt16)bacObject.StatesCount)), 0, bytes, 4, 2);
                    }
                    else
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(65535), 0, bytes, 4, 2);
                    }
                    break;
                default:
                    // Any other type produces a tag 2u node with length 0 and null data, not an
                    // exception.
                    len = 0;
                    bytes = null;
                    break;
            }
            return new XblNode(2u, (uint)len, bytes, false);
        }

        /// <summary>
        /// Gets the special configuration struct for notification classes
        /// </summary>
        /// <param name="ncObject">The notification class object</param>
        XblNode GetSpecialConfigStruct(NotificationClassObject ncObject)
        {
            // The size is fixed at 253 = 5 header bytes + 8 destination slots * 31 bytes, so the
            // node always has the same length whatever the destination count.
            var bytes = new byte[253];
            int offset = 0;

            // Bytes 0 to 2 hold the three priority entries, then byte 3 is AckRequired and byte 4
            // is the destination count.
            Buffer.BlockCopy(BitConverter.GetBytes(ncObject.Priority[0]), 0, bytes, 0, 1); //priorities
            Buffer.BlockCopy(BitConverter.GetBytes(ncObject.Priority[1]), 0, bytes, 1, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(ncObject.Priority[2]), 0, bytes, 2, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(ncObject.AckRequired), 0, bytes, 3, 1); //ack required
            // Only the low byte of the count is stored. More than 8 destinations would write past
            // the 253 bytes, and Buffer.BlockCopy then throws.
            Buffer.BlockCopy(BitConverter.GetBytes(ncObject.BacDestinationArray.Count), 0, bytes, 4, 1); //destinations count

            offset = 5;
            for (int i = 0; i < ncObject.BacDestinationArray.Count; i++)
            {
                // Slot i starts at 5 + i * 31, so the second destination lands at byte 36. Each
                // GetDestinationArray call also advances ProcIdGenerator, so the slots get
                // consecutive proc IDs.
                Buffer.BlockCopy(GetDestinationArray(ncObject.BacDestinationArray[i]), 0, bytes, 5 + (i * 31), 31);//destinations
                offset += 31;
            }
            // Unused slots up to eight are filled entirely with BYTE_ARRAY_MAX_VALUE so they can
            // be told apart from zero-filled data.
            for (int i = ncObject.BacDestinationArray.Count; i < 8; i++) //set the rest of destinations to 0xFF if any
            {
                Buffer.BlockCopy(new byte[] {
                    Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE,
                    Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE,
                    Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE,
                    Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE }, 0, bytes, 5 + (i * 31), 31);
                offset++;
            }

            // The length is the full 253-byte buffer, not the offset counter.
            return new XblNode(2u, (uint)bytes.Length, bytes, false);
        }

        /// <summary>
        /// Gets the destination array.
        /// </summary>
        /// <param name="dest">The destination.</param>
        /// <returns>31 bytes size array</returns>
        private byte[] GetDestinationArray(BacNetDestination dest)
        {
            // Fixed 31-byte layout: proc ID (0 to 3), valid days and from/to times, flags (13 to
            // 15), device object ID, network number, address length (22) and an 8-byte address
            // area (23 to 30).
            var bytes = new byte[31];

            //proc ID
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt32)ProcIdGenerator)), 0, bytes, 0, 4);

            Buffer.BlockCopy(BitConverter.GetBytes(dest.ValidDays), 0, bytes, 4, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(dest.FromTime.Hour), 0, bytes, 5, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(dest.FromTime.Minute), 0, bytes, 6, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(dest.FromTime.Second), 0, bytes, 7, 1);
            // Milliseconds are divided by 10 so the byte holds hundredths of a second. For
            // example, 450 ms is stored as 45.
            Buffer.BlockCopy(BitConverter.GetBytes(dest.FromTime.Millisecond / 10), 0, bytes, 8, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(dest.ToTime.Hour), 0, bytes, 9, 1);
            // These offsets come from shared named constants, so changing those constants
            // elsewhere also moves the fields in this layout.
            Buffer.BlockCopy(BitConverter.GetBytes(dest.ToTime.Minute), 0, bytes, _COL_RELDEFAULT, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(dest.ToTime.Second), 0, bytes, _COL_COVINCREMENT, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(dest.ToTime.Millisecond / 10), 0, bytes, MAX_TIMEVALUES, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(dest.IssueConfirmedNotifications), 0, bytes, 13, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(dest.Transitions), 0, bytes, 14, 1);
            // Recipient type byte: 0 for DEVICE, 1 for every address-based recipient type.
            if (dest.RecipientType == BacRecipientType.DEVICE)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(0), 0, bytes, 15, 1); //recipient type
            }
            else
            {
                Buffer.BlockCopy(BitConverter.GetBytes(1), 0, bytes, 15, 1); //recipient type
            }
            // The recipient instance is combined with the DEV type through
            // JalvirixBACnet.GetObjectID and stored as 4 reversed bytes.
            var objInstToBytes = BitConverter.GetBytes(JalvirixBACnet.GetObjectID(BacnetType.DEV, dest.RecipientInstance));
            Array.Reverse(objInstToBytes);
            Buffer.BlockCopy(objInstToBytes, 0, bytes, MAX_EXCEPTIONS, 4); //recipient object instance

            byte[] xByte; // recipient network number
            // Device recipients and global broadcasts write 0xFFFF as the network number; any
            // other recipient writes its network number cut to UInt16.
            if (dest.RecipientType == BacRecipientType.DEVICE || dest.IsGlobalBroadcast == true)
            {
                xByte = new byte[] { 255, 255 };
            }
            else
            {
                xByte = BitConverter.GetBytes((UInt16)dest.RecipientNetworkNumber);
            }
            // Reversing the 255, 255 array has no effect, so the reverse only changes the byte
            // order of real network numbers.
            Array.Reverse(xByte);
            Buffer.BlockCopy(xByte, 0, bytes, MAX_LENGTH_PWD, 2);

            // The broadcast check comes first, so a broadcast destination gets length 0 and an
            // all-BYTE_ARRAY_MAX_VALUE address whatever its recipient type is.
            if (dest.IsBroadcast == true)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(0), 0, bytes, 22, 1);
                var connTestPort = new byte[8] { Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE };
                Buffer.BlockCopy(connTestPort, 0, bytes, 23, 8);
            }
            else if (dest.RecipientType == BacRecipientType.ADDRESS_IP)
            {
                // The IP and port bytes are zero-padded into the 8-byte area, and the address
                // length byte holds their real length. A result longer than 8 bytes would make the
                // copy into connTestPort throw.
                var ipPort = TypeUtils.IpPortToByteArray(dest.RecipientAddressIP, dest.RecipientAddressPort);
                Buffer.BlockCopy(BitConverter.GetBytes(ipPort.Length), 0, bytes, 22, 1);
                var connTestPort = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0};
                Buffer.BlockCopy(ipPort, 0, connTestPort, 0, ipPort.Length);
                Buffer.BlockCopy(connTestPort, 0, bytes, 23, 8);
            }
            else
            {
                // A DEVICE recipient that is not a broadcast matches none of these branches, so
                // bytes 22 to 30 stay zero from the allocation.
                if (dest.RecipientType == BacRecipientType.ADDRESS_MSTP)
                {
                    // The stored length is the size of RecipientAddressMSTP's BitConverter form,
                    // which depends on that property's type.
                    var mstpByte = BitConverter.GetBytes(dest.RecipientAddressMSTP);
                    Buffer.BlockCopy(BitConverter.GetBytes(mstpByte.Length), 0, bytes, 22, 1);
                    var connTestPort = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    Buffer.BlockCopy(mstpByte, 0, connTestPort, 0, mstpByte.Length);
                    Buffer.BlockCopy(connTestPort, 0, bytes, 23, 8);
                }
                else if (dest.RecipientType == BacRecipientType.ADDRESS_OTHER)
                {
                    // The other-address bytes are padded the same way and must not exceed 8 bytes.
                    var otherAddr = dest.RecipientOtherAddress;
                    Buffer.BlockCopy(BitConverter.GetBytes(otherAddr.Length), 0, bytes, 22, 1);
                    var connTestPort = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    Buffer.BlockCopy(otherAddr, 0, connTestPort, 0, otherAddr.Length);
                    Buffer.BlockCopy(connTestPort, 0, bytes, 23, 8);
                }
            }

            // Every call uses up one proc ID, so calling this only to preview a block still
            // changes the IDs that later destinations get.
            ProcIdGenerator++;
            return bytes;
        }

        /// <summary>
        /// Gets the special configuration structure.
        /// </summary>
        /// <param name="calendarObject">The calendar object.</param>
        /// <returns>XBL Node with the struct to configure</returns>
        XblNode GetSpecialConfigStruct(BACCalendar calendarObject)
        {
            // Every calendar block is a fixed 288 bytes: 32 slots of 9 bytes, byte 0 being the
            // entry type and bytes 1 to 8 its data.
            int total = 288; // 32 entries * 9 bytes
            int l = 9;
            int maxNodeEntries = 32; // maximum of entries configured in a calendar
            int offset = 0;

            var nodeConfig = new byte[total];
            foreach (CalendarEntry ce in calendarObject.CalEntries)
            {
                // The type byte is written before the switch, so an unrecognised type still takes
                // up its slot, with only that byte set.
                Buffer.BlockCopy(BitConverter.GetBytes(ce.Type), 0, nodeConfig, offset, 1);
                switch (ce.Type)
                {
                    case 0: // single date
                        // Years are stored as an offset from 1900 in one byte, so a Year of 1950
                        // becomes 50. A year equal to BYTE_ARRAY_MAX_VALUE is written unchanged as
                        // the unspecified marker.
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.SingleDate.Year == Constants.BYTE_ARRAY_MAX_VALUE ? ce.SingleDate.Year : ce.SingleDate.Year - 1900), 0, nodeConfig, 1 + offset, 1); //-1900 to follow old technical definition
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.SingleDate.Month), 0, nodeConfig, 2 + offset, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.SingleDate.Day), 0, nodeConfig, 3 + offset, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.SingleDate.WeekDay), 0, nodeConfig, 4 + offset, 1);
                        Buffer.BlockCopy(new byte[] {0,0,0,0 }, 0, nodeConfig, 5 + offset, 4); //filled always
                        break;
                    case 1: // date range
                        // A date range packs two 4-byte dates (year, month, day, weekday) into
                        // bytes 1 to 4 and 5 to 8, with the same 1900 offset and marker rule for
                        // each year.
                        if (ce.DateFrom.Year == Constants.BYTE_ARRAY_MAX_VALUE)
                        {
                            Buffer.BlockCopy(BitConverter.GetBytes(ce.DateFrom.Year), 0, nodeConfig, 1 + offset, 1);
                        }
                        else
                        {
                            Buffer.BlockCopy(BitConverter.GetBytes(ce.DateFrom.Year - 1900), 0, nodeConfig, 1 + offset, 1);
                        }
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.DateFrom.Month), 0, nodeConfig, 2 + offset, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.DateFrom.Day), 0, nodeConfig, 3 + offset, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.DateFrom.WeekDay), 0, nodeConfig, 4 + offset, 1);
                        if (ce.DateTo.Year == Constants.BYTE_ARRAY_MAX_VALUE)
                        {
                            Buffer.BlockCopy(BitConverter.GetBytes(ce.DateTo.Year), 0, nodeConfig, 5 + offset, 1);
                        }
                        else
                        {
                            Buffer.BlockCopy(BitConverter.GetBytes(ce.DateTo.Year - 1900), 0, nodeConfig, 5 + offset, 1);
                        }
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.DateTo.Month), 0, nodeConfig, 6 + offset, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.DateTo.Day), 0, nodeConfig, 7 + offset, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.DateTo.WeekDay), 0, nodeConfig, 8 + offset, 1);
                        break;
                    case 2: // week and day
                        // Week-and-day entries use bytes 1 to 3 and clear the remaining five
                        // bytes.
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.Month), 0, nodeConfig, 1 + offset, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.WeekMonth), 0, nodeConfig, 2 + offset, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(ce.DayOfWeek), 0, nodeConfig, 3 + offset, 1);
                        Buffer.BlockCopy(new byte[5] { 0, 0, 0, 0, 0 }, 0, nodeConfig, 4 + offset, 5);
                        break;
                    default:
                        break;
                }
                offset += l;
            }
            // Remaining slots up to 32 are marked with a BYTE_ARRAY_MAX_VALUE type byte and zero
            // data. More than 32 entries would write past the 288-byte buffer, and
            // Buffer.BlockCopy then throws.
            for (int j = calendarObject.CalEntries.Count; j < maxNodeEntries; j++)
            {
                Buffer.BlockCopy(new byte[1] { Constants.BYTE_ARRAY_MAX_VALUE }, 0, nodeConfig, offset, 1);
                Buffer.BlockCopy(new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 }, 0, nodeConfig, 1 + offset, 8);
                offset += l;
            }

            // The node length is always 288, no matter how many entries the calendar holds.
            return new XblNode(2u, (uint)nodeConfig.Length, nodeConfig, false);
        }

        /// <summary>
        /// Gets the request element struct.
        /// </summary>
        /// <param name="schedulerObject">The scheduler object.</param>
        /// <returns></returns>
        XblNode GetSpecialConfigStruct(BacSchedule schedulerObject)
        {
            // The schedule block has a fixed size: a 15-byte header, a 588-byte weekly area from
            // byte 15, and the exception list from byte 603, which leaves 2107 - 603 = 1504 bytes
            // for exceptions.
            int dLength = 2107;
            int dOffset = 588;
            int dataType = schedulerObject.ValueType;

            byte[] bytes = new byte[dLength];
            int offset = 0;

            // Byte 0 is the value type, which also decides how the default and both populate
            // helpers encode values. Byte 1 is the default-null flag.
            Buffer.BlockCopy(BitConverter.GetBytes(dataType), 0, bytes, 0, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.SchedulerDefaultNull), 0, bytes, 1, 1);

            //swapped greater than 2 bytes
            if (dataType == 0)
            {
                // For value type 0 the default is copied as the raw bytes of ScheduleDefault,
                // reversed into bytes 2 to 5.
                var xxByte = BitConverter.GetBytes(schedulerObject.ScheduleDefault);
                Array.Reverse(xxByte);
                Buffer.BlockCopy(xxByte, 0, bytes, 2, 4);
            }
            else
            {
                // Any other value type first casts the default to int, so its 4 reversed bytes
                // hold the integer value.
                var xxByte = BitConverter.GetBytes((int)schedulerObject.ScheduleDefault);
                Array.Reverse(xxByte);
                Buffer.BlockCopy(xxByte, 0, bytes, 2, 4);
            }

            // Byte 6 is the priority. Bytes 7 to 10 and 11 to 14 hold the effective-from and
            // effective-to dates, each year offset by 1900 unless it is the BYTE_ARRAY_MAX_VALUE
            // marker.
            Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.Priority), 0, bytes, 6, 1);
            //EFFECTIVE FROM
            if (schedulerObject.EffectiveFrom.Year == Constants.BYTE_ARRAY_MAX_VALUE)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.EffectiveFrom.Year), 0, bytes, 7, 1);
            }
            else
            {
                Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.EffectiveFrom.Year - 1900), 0, bytes, 7, 1);
            }
            Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.EffectiveFrom.Month), 0, bytes, 8, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.EffectiveFrom.Day), 0, bytes, 9, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.EffectiveFrom.WeekDay), 0, bytes, 10, 1);
            //EFFECTIVE TO
            if (schedulerObject.EffectiveTo.Year == Constants.BYTE_ARRAY_MAX_VALUE)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.EffectiveTo.Year), 0, bytes, 11, 1);
            }
            else
            {
                Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.EffectiveTo.Year - 1900), 0, bytes, 11, 1);
            }
            Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.EffectiveTo.Month), 0, bytes, 12, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.EffectiveTo.Day), 0, bytes, 13, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(schedulerObject.EffectiveTo.WeekDay), 0, bytes, 14, 1);

            offset += 15;
            // The weekly helper writes into the same buffer starting at byte 15 and has to stay
            // within its 588 bytes, or it would overlap the exception list.
            PopulateWeekSchedulerXBLArray(schedulerObject.WeekSchedule.WeekTimeValues, bytes, offset, dataType);

            // Moving by dOffset puts the exception list at byte 603 however much of the weekly
            // area was actually used.
            offset += dOffset;
            PopulateExceptionListXBLArray(schedulerObject.ExceptionEventList, bytes, offset, dataType);

            return new XblNode(2u, (uint)bytes.Length, bytes, false);
        }

        /// <summary>
        /// Get the XBL special configuration structure of Trend Log object
        /// </summary>
        /// <param name="trendLog">The trend log device.</param>
        XblNode GetSpecialConfigStruct(BacTrendLog trendLog)
        {
            // The trend log block is a fixed 23 bytes: mode, enabled, 14 bytes of start and stop
            // date-time, a 2-byte interval, stop-when-full at 18, and the COV increment at 19 to
            // 22.
            var bytes = new byte[23];
            int index = 0;
            Buffer.BlockCopy(BitConverter.GetBytes(trendLog.TrendMode), 0, bytes, index, 1);
            Buffer.BlockCopy(BitConverter.GetBytes(trendLog.Enabled), 0, bytes, 1, 1);

            int iniDayOfWeek;
            // DayOfWeek numbers Sunday as 0, so Sunday is remapped to 7 to give a Monday = 1 to
            // Sunday = 7 range.
            if (trendLog.StartTime.DayOfWeek == DayOfWeek.Sunday)
            {
                iniDayOfWeek = 7;
            }
            else
            {
                iniDayOfWeek = (int)trendLog.StartTime.DayOfWeek;
            }
            int endDayOfWeek;

            // Unlike the calendar and schedule code, the years here are always offset by 1900,
            // with no check for the BYTE_ARRAY_MAX_VALUE marker.
            if (!trendLog.AlwaysValid)
            {
                if (trendLog.StopTime.DayOfWeek == DayOfWeek.Sunday)
                {
                    endDayOfWeek = 7;
                }
                else
                {
                    endDayOfWeek = (int)trendLog.StopTime.DayOfWeek;
                }
                //INITIAL DATE TIME
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StartTime.Year - 1900), 0, bytes, 2, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StartTime.Month), 0, bytes, 3, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StartTime.Day), 0, bytes, 4, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(iniDayOfWeek), 0, bytes, 5, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StartTime.Hour), 0, bytes, 6, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StartTime.Minute), 0, bytes, 7, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StartTime.Second), 0, bytes, 8, 1);
                //END DATE TIME
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StopTime.Year - 1900), 0, bytes, 9, 1);
                // The stop month, day and weekday go to named-constant offsets, so the layout also
                // depends on those shared constants.
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StopTime.Month), 0, bytes, _COL_RELDEFAULT, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StopTime.Day), 0, bytes, _COL_COVINCREMENT, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(endDayOfWeek), 0, bytes, MAX_TIMEVALUES, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StopTime.Hour), 0, bytes, 13, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StopTime.Minute), 0, bytes, 14, 1);
                Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StopTime.Second), 0, bytes, 15, 1);
            }
            else
            {
                // An always-valid log writes BYTE_ARRAY_MAX_VALUE into all 14 date-time bytes (2
                // to 15) instead of real times.
                Buffer.BlockCopy(new byte[] { Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE,
                Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE, Constants.BYTE_ARRAY_MAX_VALUE}, 0, bytes, 2, 14);
            }

            // The interval is only written when TrendMode is 0; any other mode stores zero in
            // those two bytes.
            if (trendLog.TrendMode != 0)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(0), 0, bytes, MAX_EXCEPTIONS, 2);
            }
            else
            {
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)trendLog.Interval)), 0, bytes, MAX_EXCEPTIONS, 2);
            }
            // Byte 18 is the first byte of StopWhenFull's BitConverter form.
            Buffer.BlockCopy(BitConverter.GetBytes(trendLog.StopWhenFull), 0, bytes, 18, 1);
            // The COV increment fills the last four bytes, 19 to 22, in reversed order.
            var covIncrToBytes = BitConverter.GetBytes(trendLog.CovIncrement);
            Array.Reverse(covIncrToBytes);
            Buffer.BlockCopy(covIncrToBytes, 0, bytes, 19, 4);

            return new XblNode(2u, (uint)bytes.Length, bytes, false);
        }

        /// <summary>
        /// Gets the list of object property references of a scheduler.
        /// </summary>
        /// <param name="scheduler">The scheduler object.</param>
        /// <returns>XBL Node with the object identifiers of the scheduler</returns>
        private XblNode GetLOPRXBLNode(BacSchedule scheduler)
        {
            // Four bytes per referenced object ID, so a schedule with no ObjIds yields a
            // zero-length tag 7u node instead of null.
            var bytes = new byte[scheduler.ObjIds.Count * 4];
            int offset = 0;

            // PopulateObjIdsXBLArray fills the buffer from offset 0, and the buffer size assumes
            // it writes exactly 4 bytes per ID.
            this.PopulateObjIdsXBLArray(scheduler.ObjIds, bytes, offset);

            return new XblNode(7u, (uint)bytes.Length, bytes, false);
        }
    }
}
