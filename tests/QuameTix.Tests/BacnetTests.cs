using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using ClosedXML.Excel;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
using Xunit;

namespace QuameTix.Tests
{
    public class BacnetTests
    {
        /// <summary>
        /// An EDE workbook: sheet "EDE", eight header rows, then one row an object (name, device
        /// instance, object name, object type, object instance).
        /// </summary>
        private static string WriteEdeFile(params object[][] rows)
        {
            string file = Path.Combine(Path.GetTempPath(), "bacnet-" + Guid.NewGuid() + ".xlsx");
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add("EDE");
                sheet.Cell(1, 1).Value = "# Engineering data exchange";
                sheet.Cell(8, 1).Value = "# keyname";
                for (int i = 0; i < rows.Length; i++)
                    for (int j = 0; j < rows[i].Length; j++)
                        sheet.Cell(9 + i, j + 1).Value = rows[i][j];
                workbook.SaveAs(file);
            }
            return file;
        }

        [Fact]
        public void EdeFileGivesItsDeviceAndTheSupportedObjectsOfThatDevice()
        {
            string file = WriteEdeFile(
                new object[] { "Plant Controller", 1001, "Plant Controller", 8, 1001 },
                new object[] { "RT", 1001, "Room Temperature", 0, 1 },
                new object[] { "PC", 1001, "Pump Command", "4/binary-output", 2 },
                new object[] { "SC", 1001, "Week Plan", 17, 1 },
                new object[] { "OT", 2002, "Other Device Value", 2, 7 });
            try
            {
                var parser = new EdeFileParser();
                Assert.True(parser.ImportDeviceFromEDE(file, out EdeFileParserError err));
                Assert.Equal(EdeFileParserError.OK, err);
                Assert.Equal(0, parser.BacnetDevice.Index);
                Assert.Equal("Plant Controller", parser.BacnetDevice.Name);
                Assert.Equal(1001, parser.BacnetDevice.RecipientInstance);

                Assert.True(parser.ExtractObjectsFromEDEFile(file, 3, out err));
                Assert.Equal(new[] { "Room Temperature:AI:1", "Pump Command:BO:2" },
                    parser.EdeBacObjects.Select(o => o.Name + ":" + o.Type + ":" + o.Instance));
                Assert.All(parser.EdeBacObjects, o => Assert.Equal(3, o.DeviceIndex));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void EdeFileWithoutDeviceRowLeavesTheDeviceUnplaced()
        {
            // The external window reports such a file as not valid by the device's Index -1.
            string file = WriteEdeFile(new object[] { "RT", 1001, "Room Temperature", 0, 1 });
            try
            {
                var parser = new EdeFileParser();
                Assert.True(parser.ImportDeviceFromEDE(file, out _));
                Assert.Equal(-1, parser.BacnetDevice.Index);
                Assert.False(parser.ImportDeviceFromEDE(file + ".missing", out EdeFileParserError err));
                Assert.Equal(EdeFileParserError.IMPORT_DEVICE, err);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ObjectIdentifierAndTypeTextsRoundTrip()
        {
            int id = JalvirixBACnet.GetObjectID(BacnetType.MV, 3);
            Assert.Equal(0x4C00003, id);
            Assert.Equal(BacnetType.MV, JalvirixBACnet.GetBACnetTypeFromObjectID(id));
            Assert.Equal(3, JalvirixBACnet.GetDeviceInstanceFromObjectID(id));

            Assert.Equal("19: MV", JalvirixBACnet.ParseBacTypeString(BacnetType.MV));
            Assert.True(JalvirixBACnet.ValidTypeFromString("19: MV", out BacnetType? type));
            Assert.Equal(BacnetType.MV, type);
            // A text whose number and name disagree, and a type the grid does not know, are refused.
            Assert.False(JalvirixBACnet.ValidTypeFromString("19: AI", out _));
            Assert.False(JalvirixBACnet.ValidTypeFromString("7", out _));
        }

        [Fact]
        public void UnitsTextsGiveTheirIndex()
        {
            Assert.Equal(62, JalvirixBACnet.GetIndexUnitsFromFull(JalvirixBACnet.GetUnitsFullString(62)));
            Assert.Equal(95, JalvirixBACnet.GetUnitsFromFullString("95").index);
            // "-" is "no units" and stays valid; an index that is no unit is unknown.
            Assert.Equal("-", JalvirixBACnet.GetUnitsFromFullString("-").description);
            Assert.Equal("unknown", JalvirixBACnet.GetUnitsFromFullString("300: none").description);
        }

        [Fact]
        public void BroadcastTableReadFromTheGatewayConfiguration()
        {
            byte[] block = new byte[20];
            new byte[] { 192, 168, 1, 10, 0xBA, 0xC0, 255, 255, 255, 0 }.CopyTo(block, 0);
            List<BacBDTObject> table = JalvirixBACnet.ExtractBDTInfoFromXBL(block);
            Assert.Equal(2, table.Count);
            Assert.True(table[0].FixedBDT && table[0].Enabled);
            Assert.Equal("192.168.1.10:47808/255.255.255.0", table[0].Ip + ":" + table[0].Port + "/" + table[0].Mask);
            // A zero-filled slot is a disabled entry.
            Assert.False(table[1].FixedBDT || table[1].Enabled);
        }

        private static XmlNode RoundTrip(Func<XmlDocument, XmlNode> write)
        {
            var doc = new XmlDocument();
            doc.AppendChild(write(doc));
            var back = new XmlDocument();
            back.LoadXml(doc.OuterXml);
            return back.DocumentElement;
        }

        [Fact]
        public void CalendarIsSavedAndReadBack()
        {
            var calendar = new BACCalendar()
            {
                Name = "Holidays",
                BacInstance = 4,
                TypeIndex = BacnetType.CAL,
                CalEntries = new List<CalendarEntry>
                {
                    new CalendarEntry() { Description = "New year", Type = 0, SingleDate = new BacnetDateEntry("1/1/*/*"),
                        DateFrom = new BacnetDateEntry("1/1/*/*"), DateTo = new BacnetDateEntry("2/1/*/*"), Month = 255, WeekMonth = 255, DayOfWeek = 255 },
                    new CalendarEntry() { Description = "Last day", Type = 2, SingleDate = new BacnetDateEntry("Last Day/Odd/*/Monday"),
                        DateFrom = new BacnetDateEntry("1/1/*/*"), DateTo = new BacnetDateEntry("2/1/*/*"), Month = 13, WeekMonth = 6, DayOfWeek = 1 }
                }
            };
            var back = new BACCalendar(RoundTrip(calendar.ToXml));
            Assert.Equal("Holidays", back.Name);
            Assert.Equal(JalvirixBACnet.GetObjectID(BacnetType.CAL, 4), back.ObjectID);
            Assert.Equal(new[] { "New year:0:1/1/255/255", "Last day:2:32/13/255/1" },
                back.CalEntries.Select(c => c.Description + ":" + c.Type + ":" + c.SingleDate.ToDefString()));
            Assert.Equal(13, back.CalEntries[1].Month);
        }

        [Fact]
        public void ScheduleIsSavedAndReadBack()
        {
            var previous = Thread.CurrentThread.CurrentCulture;
            // A decimal comma culture: the values must still be written and read with a point.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
            try
            {
                var schedule = new BacSchedule()
                {
                    Name = "Office",
                    BacInstance = 2,
                    TypeIndex = BacnetType.SCH,
                    ValueType = 0,
                    Priority = 10,
                    ScheduleDefault = 18.5f,
                    EffectiveFrom = new BacnetDateEntry("*/*/*/*"),
                    EffectiveTo = new BacnetDateEntry("31/12/2030/*"),
                    ObjIds = new List<int> { JalvirixBACnet.GetObjectID(BacnetType.AV, 1) }
                };
                schedule.WeekSchedule.WeekTimeValues = Enumerable.Range(0, 7).Select(d => new List<BacTimeValue>()).ToList();
                schedule.WeekSchedule.WeekTimeValues[0].Add(new BacTimeValue() { StartHour = 8, HasEndTime = true, FinishHour = 18, FinishMinute = 30, Value = 21.5f });
                var exception = new BacExceptionEvent() { Name = "Holiday", Type = ExceptionType.CALENDARREF, CalendarId = 0, ExceptionPriority = 16 };
                exception.TimeValues.Add(new BacTimeValue() { StartHour = 0, Value = 16 });
                schedule.ExceptionEventList.Add(exception);

                var back = new BacSchedule(RoundTrip(schedule.ToXml));
                Assert.Equal("Office", back.Name);
                Assert.Equal(18.5f, back.ScheduleDefault);
                Assert.Equal(10, back.Priority);
                Assert.Equal("31/12/2030/255", back.EffectiveTo.ToDefString());
                BacTimeValue monday = Assert.Single(back.WeekSchedule.WeekTimeValues[0]);
                Assert.Equal(new object[] { 8, 18, 30, 21.5f }, new object[] { monday.StartHour, monday.FinishHour, monday.FinishMinute, monday.Value });
                Assert.All(back.WeekSchedule.WeekTimeValues.Skip(1), day => Assert.Empty(day));
                Assert.Equal(ExceptionType.CALENDARREF, Assert.Single(back.ExceptionEventList).Type);
                Assert.Equal(schedule.ObjIds, back.ObjIds);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        [Fact]
        public void NotificationClassIsSavedAndReadBackWithItsRecipients()
        {
            var nc = new NotificationClassObject()
            {
                ConfigID = 0,
                Name = "Alarms",
                TypeIndex = BacnetType.NC,
                BacInstance = 1,
                Priority = new[] { 100, 110, 120 },
                AckRequired = 5,
                BacDestinationArray = new List<BacNetDestination>()
            };
            BacNetDestination dest = JalvirixBACnet.CreateDefaultBACDestination(nc.BacDestinationArray);
            dest.RecipientType = BacRecipientType.ADDRESS_IP;
            dest.RecipientAddressIP = "10.0.0.5";
            dest.ValidDays = 31;
            nc.BacDestinationArray.Add(dest);
            Assert.Equal("Destination_1", JalvirixBACnet.CreateDefaultBACDestination(nc.BacDestinationArray).Name);

            var back = new NotificationClassObject(RoundTrip(nc.ToXml));
            Assert.Equal(new[] { 100, 110, 120 }, back.Priority);
            Assert.Equal(5, back.AckRequired);
            BacNetDestination backDest = Assert.Single(back.BacDestinationArray);
            Assert.Equal("Destination_0", backDest.Name);
            Assert.Equal(BacRecipientType.ADDRESS_IP, backDest.RecipientType);
            Assert.Equal("10.0.0.5", backDest.RecipientAddressIP);
            Assert.Equal(31, backDest.ValidDays);
            Assert.Equal(new TimeSpan(23, 59, 59), backDest.ToTime.TimeOfDay);
        }
    }
}
