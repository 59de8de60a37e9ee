/*
 * Tests for the BACnet side of the program, in three groups: engineering-data (EDE) import, object
 * identifier and units helpers, broadcast table and XML round trips; the client windows of a
 * Modbus-to-BACnet project; and the server's object grid and editing dialogs. Most tests build an
 * object, write it to XML and parse it back, then compare fields. The window tests drive modal
 * dialogs through WinForms timers that poll the open forms and click their controls. Tests that
 * change the thread culture restore it in a finally block so later tests run unaffected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ClosedXML.Excel;
using QuameTix.Projects;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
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
            // A new GUID in the name gives each test its own workbook, so tests can run side by
            // side; every caller deletes the file in a finally block.
            string file = Path.Combine(Path.GetTempPath(), "bacnet-" + Guid.NewGuid() + ".xlsx");
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add("EDE");
                // Only rows 1 and 8 get text; rows 2 to 7 stay blank but still count toward the
                // eight header rows the parser skips.
                sheet.Cell(1, 1).Value = "# Engineering data exchange";
                sheet.Cell(8, 1).Value = "# keyname";
                // Row i of the arguments lands on sheet row 9 + i, and value j in column j + 1, so
                // the first object row is row 9.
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
            // The first row, object type 8 with matching instance 1001, is the device row. The
            // rows after it try a numeric type, a "number/name" type text, an object type the
            // parser leaves out, and an object of another device.
            string file = WriteEdeFile(
                new object[] { "Plant Controller", 1001, "Plant Controller", 8, 1001 },
                new object[] { "RT", 1001, "Room Temperature", 0, 1 },
                new object[] { "PC", 1001, "Pump Command", "4/binary-output", 2 },
                new object[] { "SC", 1001, "Week Plan", 17, 1 },
                new object[] { "OT", 2002, "Other Device Value", 2, 7 });
            try
            {
                var parser = new EdeFileParser();
                // Importing only reads the device row; the object rows are read by a separate call
                // that takes the same file.
                Assert.True(parser.ImportDeviceFromEDE(file, out EdeFileParserError err));
                Assert.Equal(EdeFileParserError.OK, err);
                // A found device row sets Index 0, unlike the -1 a file without one gives in the
                // next test.
                Assert.Equal(0, parser.BacnetDevice.Index);
                Assert.Equal("Plant Controller", parser.BacnetDevice.Name);
                Assert.Equal(1001, parser.BacnetDevice.RecipientInstance);

                // The 3 passed here is the device index copied into each extracted object, as the
                // last assertion checks.
                Assert.True(parser.ExtractObjectsFromEDEFile(file, 3, out err));
                // Type 0 reads as AI and the text "4/binary-output" as BO; the type 17 row and the
                // device 2002 row are both missing from the result.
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
                // The import still returns true when no device row is found; only the Index of -1
                // tells the caller.
                Assert.True(parser.ImportDeviceFromEDE(file, out _));
                Assert.Equal(-1, parser.BacnetDevice.Index);
                // A path that does not exist makes the import fail with the IMPORT_DEVICE error
                // code.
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
            // The BACnet object identifier holds the type in the bits above the low 22 and the
            // instance in those 22 bits: 19 shifted left 22 gives 0x4C00000, plus instance 3.
            Assert.Equal(0x4C00003, id);
            Assert.Equal(BacnetType.MV, JalvirixBACnet.GetBACnetTypeFromObjectID(id));
            // Despite its name, this call takes the instance from any object identifier, here the
            // MV instance 3.
            Assert.Equal(3, JalvirixBACnet.GetDeviceInstanceFromObjectID(id));

            // The type text is "number: name", the form the grid cells show and the parser below
            // takes back.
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
            // Building the full units text for index 62 and parsing it back must give 62 again.
            Assert.Equal(62, JalvirixBACnet.GetIndexUnitsFromFull(JalvirixBACnet.GetUnitsFullString(62)));
            // A bare number with no description is still read as a units index.
            Assert.Equal(95, JalvirixBACnet.GetUnitsFromFullString("95").index);
            // "-" is "no units" and stays valid; an index that is no unit is unknown.
            Assert.Equal("-", JalvirixBACnet.GetUnitsFromFullString("-").description);
            Assert.Equal("unknown", JalvirixBACnet.GetUnitsFromFullString("300: none").description);
        }

        [Fact]
        public void BroadcastTableReadFromTheGatewayConfiguration()
        {
            // Twenty bytes make two table entries; only the first ten are filled, the second ten
            // stay zero.
            byte[] block = new byte[20];
            // Each entry holds four address bytes, a two-byte port, high byte first (0xBAC0 is
            // 47808), then four mask bytes.
            new byte[] { 192, 168, 1, 10, 0xBA, 0xC0, 255, 255, 255, 0 }.CopyTo(block, 0);
            List<BacBDTObject> table = JalvirixBACnet.ExtractBDTInfoFromXBL(block);
            Assert.Equal(2, table.Count);
            Assert.True(table[0].FixedBDT && table[0].Enabled);
            Assert.Equal("192.168.1.10:47808/255.255.255.0", table[0].Ip + ":" + table[0].Port + "/" + table[0].Mask);
            // A zero-filled slot is a disabled entry.
            Assert.False(table[1].FixedBDT || table[1].Enabled);
        }

        /// <summary>
        /// Writes an element with the given method, serializes the whole document to text and loads
        /// it into a new document, so the parser sees only what survived as XML.
        /// </summary>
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
            // The constructor taking an XML node reads back what ToXml wrote.
            var back = new BACCalendar(RoundTrip(calendar.ToXml));
            Assert.Equal("Holidays", back.Name);
            // ObjectID is not set above; it is derived from the type and instance, so it must
            // equal GetObjectID for CAL instance 4.
            Assert.Equal(JalvirixBACnet.GetObjectID(BacnetType.CAL, 4), back.ObjectID);
            // Wildcards come back as 255; on the type 2 entry "Last Day" reads back as 32 and
            // "Odd" as 13, and Monday as 1.
            Assert.Equal(new[] { "New year:0:1/1/255/255", "Last day:2:32/13/255/1" },
                back.CalEntries.Select(c => c.Description + ":" + c.Type + ":" + c.SingleDate.ToDefString()));
            Assert.Equal(13, back.CalEntries[1].Month);
        }

        [Fact]
        public void ScheduleIsSavedAndReadBack()
        {
            // The culture is changed for the whole thread, so it is saved here and restored in the
            // finally block.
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
                // WeekTimeValues is replaced by seven empty day lists before a value is added to
                // the first, so index 0 exists.
                schedule.WeekSchedule.WeekTimeValues = Enumerable.Range(0, 7).Select(d => new List<BacTimeValue>()).ToList();
                // The time-value has an end time; only the start hour, finish hour, finish minute
                // and value are compared after the round trip.
                schedule.WeekSchedule.WeekTimeValues[0].Add(new BacTimeValue() { StartHour = 8, HasEndTime = true, FinishHour = 18, FinishMinute = 30, Value = 21.5f });
                // A calendar-reference exception pointing at calendar id 0, with one time-value
                // from midnight.
                var exception = new BacExceptionEvent() { Name = "Holiday", Type = ExceptionType.CALENDARREF, CalendarId = 0, ExceptionPriority = 16 };
                exception.TimeValues.Add(new BacTimeValue() { StartHour = 0, Value = 16 });
                schedule.ExceptionEventList.Add(exception);

                var back = new BacSchedule(RoundTrip(schedule.ToXml));
                Assert.Equal("Office", back.Name);
                // 18.5 and 21.5 have fractions, so writing them with the es-ES decimal comma and
                // reading them with a point would not return them unchanged.
                Assert.Equal(18.5f, back.ScheduleDefault);
                Assert.Equal(10, back.Priority);
                // The wildcard day of week in EffectiveTo reads back as 255.
                Assert.Equal("31/12/2030/255", back.EffectiveTo.ToDefString());
                BacTimeValue monday = Assert.Single(back.WeekSchedule.WeekTimeValues[0]);
                Assert.Equal(new object[] { 8, 18, 30, 21.5f }, new object[] { monday.StartHour, monday.FinishHour, monday.FinishMinute, monday.Value });
                // The six other days must come back empty and not pick up the first day's value.
                Assert.All(back.WeekSchedule.WeekTimeValues.Skip(1), day => Assert.Empty(day));
                Assert.Equal(ExceptionType.CALENDARREF, Assert.Single(back.ExceptionEventList).Type);
                // The list of object identifiers the schedule writes is kept in order.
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
            // The default destination is created from the list but not added to it; the test adds
            // it itself after changing its fields.
            BacNetDestination dest = JalvirixBACnet.CreateDefaultBACDestination(nc.BacDestinationArray);
            dest.RecipientType = BacRecipientType.ADDRESS_IP;
            dest.RecipientAddressIP = "10.0.0.5";
            dest.ValidDays = 31;
            nc.BacDestinationArray.Add(dest);
            // With one destination in the list the next default name is Destination_1, so the name
            // number follows the list's count.
            Assert.Equal("Destination_1", JalvirixBACnet.CreateDefaultBACDestination(nc.BacDestinationArray).Name);

            var back = new NotificationClassObject(RoundTrip(nc.ToXml));
            Assert.Equal(new[] { 100, 110, 120 }, back.Priority);
            Assert.Equal(5, back.AckRequired);
            BacNetDestination backDest = Assert.Single(back.BacDestinationArray);
            // The destination kept the name it got from an empty list, Destination_0.
            Assert.Equal("Destination_0", backDest.Name);
            Assert.Equal(BacRecipientType.ADDRESS_IP, backDest.RecipientType);
            Assert.Equal("10.0.0.5", backDest.RecipientAddressIP);
            Assert.Equal(31, backDest.ValidDays);
            // The default destination's end time of day, 23:59:59, must survive the save.
            Assert.Equal(new TimeSpan(23, 59, 59), backDest.ToTime.TimeOfDay);
        }

        [Fact]
        public void NotificationClassRecipientIsReadBackUnderACultureWritingDatesWithDashes()
        {
            var previous = Thread.CurrentThread.CurrentCulture;
            // nl-NL writes dates with dashes, so the end time must still be read back from its
            // saved text under that culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
            try
            {
                var nc = new NotificationClassObject()
                {
                    ConfigID = 0,
                    Name = "Alarms",
                    TypeIndex = BacnetType.NC,
                    BacInstance = 1,
                    Priority = new[] { 100, 110, 120 },
                    BacDestinationArray = new List<BacNetDestination>()
                };
                // A default destination with no fields changed, so only its default end time is
                // tested.
                nc.BacDestinationArray.Add(JalvirixBACnet.CreateDefaultBACDestination(nc.BacDestinationArray));

                var back = new NotificationClassObject(RoundTrip(nc.ToXml));
                Assert.Equal(new TimeSpan(23, 59, 59), Assert.Single(back.BacDestinationArray).ToTime.TimeOfDay);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        /// <summary>
        /// With all three devices disabled, checking the devices node changes all three and only
        /// the last event asks for a refresh; with the second already enabled only two change, and
        /// again only the last asks.
        /// </summary>
        [Theory]
        [InlineData(false, new[] { false, false, true })]
        [InlineData(true, new[] { false, true })]
        public void CheckingTheDevicesNodeAsksForTheRefreshWithTheLastDeviceItChanges(bool secondEnabled, bool[] refreshes)
        {
            var devices = new List<BACnetDevice>();
            for (int i = 0; i < 3; i++)
            {
                // A default device is made from the list as it stands, then given its index and
                // enabled state before it is added.
                BACnetDevice device = JalvirixBACnet.CreateDefaultDevice(devices);
                device.Index = i;
                device.Enabled = secondEnabled && i == 1;
                devices.Add(device);
            }
            using (var form = new frmExternalBacnet())
            {
                // The devices must be loaded before the tree is filled, and the tree before its
                // node is toggled.
                form.InitializeUnitsArray(devices);
                form.FillDevicesTreeView();
                var sent = new List<bool>();
                // Only the second event argument, the refresh flag, is recorded, one per event in
                // the order they fire.
                form.ModifyDeviceUpdate += (s, e) => sent.Add((bool)e.Args[1]);

                // The first node is the node for all devices; toggling its check changes each
                // device under it.
                form.tv_devices.ToggleChecked(form.tv_devices.Nodes[0]);

                Assert.Equal(refreshes, sent);
            }
        }

        #region Client

        /// <summary>Answers the next open-file dialog with file.</summary>
        private static void AnswerFileDialog(string file)
        {
            // The open dialog starts in the desktop folder, which a user's machine has.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // A WinForms timer ticks only through the message loop, which the modal dialog keeps
            // running while the click that opens it waits.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Each tick looks for the dialog by its title "Open file" and returns until it has
                // opened.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Open file");
                if (dialog == null) return;
                // Stopped first, so later ticks cannot fill in the dialog twice.
                timer.Stop();
                var controls = new List<Control>();
                Action<Control> walk = null;
                // Walks the control tree depth first, since the file name box and the Open button
                // are nested inside the dialog.
                walk = c => { controls.Add(c); foreach (Control child in c.Controls) walk(child); };
                walk(dialog);
                // The file name box is taken as the first combo box with an editable drop-down;
                // setting its text and clicking Open returns the path to the caller.
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                controls.OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void EdeDeviceAddedToAModbusBacnetProjectIsSavedAndSent()
        {
            string file = WriteEdeFile(
                new object[] { "Plant Controller", 1001, "Plant Controller", 8, 1001 },
                new object[] { "RT", 1001, "Room Temperature", 0, 1 },
                new object[] { "PC", 1001, "Pump Command", 4, 2 });
            try
            {
                // The third argument is true here and false for the project rebuilt from XML
                // below.
                var project = new ProjectMbsBacnet(Internal_Protocol.MBS, External_Protocol.BACNET, true);
                var bac = (ExternalBacNet)project.GetExternalProtocol();
                // As a project file sets them.
                bac.maxMasters = 127;
                bac.maxInfoFrames = 1;
                // The external form is loaded and shown so its controls can be found by name and
                // clicked.
                using (Form form = project.LoadExternalForm())
                {
                    project.LoadExternalConfigOptions(form);
                    form.Show();
                    ((CheckBox)form.Controls.Find("cb_addTemplate", true).Single()).Checked = true;
                    // The helper must be armed before the click, as the click does not return
                    // until the dialog closes.
                    AnswerFileDialog(file);
                    ((Button)form.Controls.Find("b_addDevice", true).Single()).PerformClick();
                }
                // The device brings its communication error signal; each object its own register.
                var mbs = (InternalMbs)project.GetInternalProtocol();
                Assert.Single(bac._bacDevices);
                // The device adds a Modbus register for its communication error first, then one
                // per EDE object.
                Assert.Equal(new[] { "Comm Error Plant Controller", "Room Temperature", "Pump Command" }, mbs.MbsObjects.Select(o => o.description));
                // The analog input is read-only and the binary output read-write; the error
                // register is read-only.
                Assert.Equal(new[] { MbsReadWrite.READ, MbsReadWrite.READ, MbsReadWrite.READWRITE }, mbs.MbsObjects.Select(o => o.readWrite).ToArray());
                // The object registers take addresses 0 and 1 and the error register 2, so the
                // list order differs from address order.
                Assert.Equal(new[] { 2, 0, 1 }, mbs.MbsObjects.Select(o => o.address));

                int firstError = -1;
                // The test runs these steps in this order; each assertion shows the step's message
                // when it fails.
                Assert.True(project.CheckProject(ref firstError, false, out _, out string message), message);
                Assert.True(project.PreXBLActions(out message), message);
                Assert.True(project.CreateInternalXBLNode(out _, out message), message);
                Assert.True(project.CreateExternalXBLNode(out _, out message), message);
                // The registers go to the gateway in order of address.
                Assert.Equal(new[] { 0, 1, 2 }, mbs.EnabledMbsObjects.Select(o => o.address));
                // The device's error register id matches the address 2 of its communication error
                // register.
                Assert.Equal(2, Assert.Single(bac._enabledBacDevices).ErrExternalID);

                var xDoc = new XmlDocument();
                XmlElement internalNode = xDoc.CreateElement("InternalProtocol");
                XmlElement externalNode = xDoc.CreateElement("ExternalProtocol");
                // Both protocol nodes are filled and parsed into a new project, as saving and
                // opening a project file would do.
                project.GetInternalXMLNode(ref internalNode, xDoc);
                project.GetExternalXMLNode(ref externalNode, xDoc);
                var opened = new ProjectMbsBacnet(Internal_Protocol.MBS, External_Protocol.BACNET, false);
                opened.ParseInternalProtocol(internalNode);
                opened.ParseExternalProtocol(externalNode);
                Assert.Equal(3, ((InternalMbs)opened.GetInternalProtocol()).MbsObjects.Count);
                // Reopened, the communication error comes back as a binary input object ahead of
                // the two EDE objects.
                Assert.Equal(new[] { BacnetType.BI, BacnetType.AI, BacnetType.BO }, ((ExternalBacNet)opened.GetExternalProtocol())._bacObjects.Select(o => o.Type).ToArray());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AdvancedDiscoverySettingsAreKeptOnlyWhenSaved()
        {
            // One config is shared by both passes, so the cancel pass must run first, while it
            // still holds the defaults.
            BACNetExplorerConfig config = JalvirixBACnet.InitDefaultExplorerConfig();
            foreach (bool save in new[] { false, true })
            {
                using (var form = new frmAdvDiscoverBACnet(config))
                {
                    form.Show();
                    Find<NumericUpDown>(form, "nb_IPscanStart").Value = 1000;
                    Find<NumericUpDown>(form, "nb_IPscanEnd").Value = 2000;
                    // Cancel must leave the config untouched; save copies the two scan limits into
                    // it.
                    Click(form, save ? "b_save" : "b_cancel");
                    Assert.Equal(save ? DialogResult.OK : DialogResult.Cancel, form.DialogResult);
                }
                // After cancel the range is still the default 0 to MAX_BAC_INSTANCE; after save it
                // is 1000 to 2000.
                Assert.Equal(save ? "1000-2000" : "0-" + JalvirixBACnet.MAX_BAC_INSTANCE, config.IpStartInstance + "-" + config.IpEndInstance);
            }
        }

        #endregion

        #region Server

        /// <summary>
        /// Builds a server protocol with one three-state multistate text, one binary text, and
        /// three objects: an analog input with units 62, a multistate value and a binary output.
        /// </summary>
        private static InternalBacNet Server()
        {
            var bac = new InternalBacNet(false);
            bac.DeviceName = "Server";
            bac.DeviceInstance = 12;
            bac.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(0, 3, new[] { "Off", "Low", "High" }, ""));
            bac.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(0, "Off", "On", ""));
            bac.CreateBacNetObject("Temp", BacnetType.AI, true, 62, -1, -1, -1, 0, 0, false, false);
            bac.CreateBacNetObject("Fan", BacnetType.MV, true, -1, 0, -1, -1, 1, 1, false, false);
            bac.CreateBacNetObject("Pump", BacnetType.BO, true, -1, 0, -1, -1, 2, 2, false, false);
            // ObjectsCount is set by hand to match the three objects; the grid loops in the tests
            // read it.
            bac.ObjectsCount = 3;
            // The events get empty handlers; no window is attached to react to them.
            bac.UpdateNeedSave += (s, e) => { };
            bac.UpdateSignalsGridView += (s, e) => { };
            bac.UpdateObjectInDataGridView += (s, e) => { };
            return bac;
        }

        /// <summary>
        /// Writes the protocol into an XML element and parses it into a new server, so only what
        /// the XML holds comes back.
        /// </summary>
        private static InternalBacNet SavedAndReadBack(InternalBacNet bac)
        {
            var xDoc = new XmlDocument();
            XmlElement node = xDoc.CreateElement("InternalProtocol");
            bac.GetXMLProtocol(node, xDoc);
            var back = new InternalBacNet(false);
            back.ParseProtocolXML(node);
            return back;
        }

        /// <summary>Runs open, which shows a dialog of type T, and drives the dialog once it shows.</summary>
        private static void WithDialog<T>(Action open, Action<T> drive) where T : Form
        {
            // An exception thrown inside a tick would not reach the test, so it is kept here and
            // rethrown once the dialog has closed.
            Exception error = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The dialog is searched by type, and driving waits until it is visible, so
                    // its controls are ready.
                    T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                    if (dialog == null || !dialog.Visible) return;
                    // Stopped before driving, so the dialog is driven once; nested calls start
                    // their own timer while this dialog's modal loop runs.
                    timer.Stop();
                    try { drive(dialog); }
                    catch (Exception ex) { error = ex; dialog.Close(); }
                };
                timer.Start();
                // open blocks while the dialog is modal; the timer does its work during that time.
                open();
            }
            // Wraps the failure with the dialog type's name so the report says which window
            // failed.
            if (error != null) throw new Exception("driving " + typeof(T).Name, error);
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Searches nested controls; Single throws when the name is missing or appears more
            // than once.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void Click(Control form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        [Fact]
        public void ObjectListRowsAreCheckedSavedAndReadBack()
        {
            var bac = Server();
            using (var grid = new DataGridView())
            {
                // The grid gets the protocol's own columns, so the COL_ indexes below point at the
                // right cells.
                grid.Columns.AddRange(bac.GetInternalCols().ToArray());
                for (int i = 0; i < bac.ObjectsCount; i++)
                {
                    var row = new DataGridViewRow();
                    // Each row is filled from object i.
                    bac.PopulateRow(ref row, i);
                    grid.Rows.Add(row);
                }
                // The analog input becomes an analog output at instance 5 in degrees Fahrenheit.
                DataGridViewRow first = grid.Rows[0];
                first.Cells[bac.COL_BACTYPE].Value = "1: AO";
                first.Cells[bac.COL_BACID].Value = "5";
                first.Cells[bac.COL_UNITS].Value = 64;
                bool correct = true;
                // CheckThisRow returns the row it checked, which SaveThisRow stores at object
                // index 0; correct stays true only when every check passes.
                bac.SaveThisRow(bac.CheckThisRow(first, bac.COL_BACTYPE, ref correct), 0);
                Assert.True(correct);
                // Turning the input into an output gives it a relinquish default of "0".
                Assert.Equal("0", first.Cells[bac.COL_RELDEFAULT].Value);
                // The multistate value becomes a binary value: its multistate text no longer applies.
                DataGridViewRow second = grid.Rows[1];
                second.Cells[bac.COL_BACTYPE].Value = "5: BV";
                // The result of this check is not asserted; the saved object is checked after the
                // round trip.
                bac.SaveThisRow(bac.CheckThisRow(second, bac.COL_BACTYPE, ref correct), 1);
                // An instance out of the BACnet range is refused.
                grid.Rows[2].Cells[bac.COL_BACID].Value = "4194303";
                bac.CheckThisRow(grid.Rows[2], bac.COL_BACID, ref correct);
                // The out-of-range instance sets correct to false; this row is not saved.
                Assert.False(correct);
            }
            var back = SavedAndReadBack(bac);
            // The output keeps instance 5 and units 64 with relinquish default 0; the binary value
            // has no units and no relinquish default, both -1.
            Assert.Equal(new[] { "AO:5:64:0", "BV:0:-1:-1" }, back.BacObjects.Take(2).Select(o => o.TypeIndex + ":" + o.BacInstance + ":" + o.BacUnits.index + ":" + o.RelinquishDefault));
            // LutIndex -1 shows the binary value no longer points at a state text.
            Assert.Equal(-1, back.BacObjects[1].LutIndex);
        }

        [Fact]
        public void ObjectTakesTheNotificationClassAndStateTextChosenInTheirSelectors()
        {
            var bac = Server();
            // One notification class with instance 4 is added, so the selector has a single entry
            // at index 0.
            bac.NcList.Add(new NotificationClassObject() { Name = "Alarms", TypeIndex = BacnetType.NC, BacInstance = 4,
                Priority = new[] { 1, 2, 3 }, BacDestinationArray = new List<BacNetDestination>() });
            using (var form = new Form())
            using (var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false })
            {
                // The grid is placed on a form that is shown, as cells need a live grid to enter
                // edit mode.
                form.Controls.Add(grid);
                grid.Columns.AddRange(bac.GetInternalCols().ToArray());
                // Shown as the signals tab shows them.
                foreach (DataGridViewColumn column in grid.Columns)
                    column.Visible = true;
                for (int i = 0; i < bac.ObjectsCount; i++)
                {
                    var row = new DataGridViewRow();
                    bac.PopulateRow(ref row, i);
                    grid.Rows.Add(row);
                }
                form.Show();
                DataGridViewRow pump = grid.Rows[2];
                // Making a cell current and starting edit gives its text-button editor; clicking
                // the button opens that column's selector modally.
                Action<int> clickCell = column =>
                {
                    grid.CurrentCell = pump.Cells[column];
                    grid.BeginEdit(true);
                    ((TextButton)grid.EditingControl).PerformButtonClick();
                    grid.EndEdit();
                };
                // Unchecking the empty option and picking the first class sets the pump's
                // notification class.
                WithDialog<frmNCSelection>(() => clickCell(bac.COL_NC), f =>
                {
                    Find<CheckBox>(f, "cb_emptyNC").Checked = false;
                    Find<ComboBox>(f, "cb_nc").SelectedIndex = 0;
                    Click(f, "b_save");
                });
                // The object stores the class's instance 4, and the cell shows it as text.
                Assert.Equal(4, bac.BacObjects[2].NcConfig.NotificationIndex);
                Assert.Equal("4", pump.Cells[bac.COL_NC].Value);
                WithDialog<frmBinaryStateSelector>(() => clickCell(bac.COL_MAPVALUE), f =>
                {
                    // Choosing the empty state text shows "-" in the cell.
                    Find<RadioButton>(f, "rb_emptyLUT").Checked = true;
                    Click(f, "b_Save");
                });
                Assert.Equal("-", pump.Cells[bac.COL_MAPVALUE].Value);
                // The row is saved before the round trip, so the saved XML holds what the
                // selectors chose.
                bac.SaveThisRow(pump, 2);
            }
            BACNetSrvObject back = SavedAndReadBack(bac).BacObjects[2];
            Assert.Equal(4, back.NcConfig.NotificationIndex);
            Assert.Equal(-1, back.LutIndex);
        }

        [Fact]
        public void CalendarsAreEditedSavedAndReadBack()
        {
            var bac = Server();
            // Adds one calendar with one entry named Holiday, then saves the window.
            WithDialog<frmCalendars>(bac.ManageCalendars, f =>
            {
                Click(f, "b_addCalendar");
                Click(f, "b_addEntry");
                Find<Control>(f, "tb_entryName").Text = "Holiday";
                Click(f, "b_save");
            });
            var calendar = Assert.Single(SavedAndReadBack(bac).Calendars);
            Assert.Equal("Holiday", Assert.Single(calendar.CalEntries).Description);
        }

        [Fact]
        public void BinaryAndMultistateTextsAreEditedSavedAndReadBack()
        {
            var bac = Server();
            // A binary text row is added with its defaults and saved; its active text reads back
            // as "Active" after the existing "On".
            WithDialog<frmBinaryStateText>(bac.ManageBinaryValues, f => { Click(f, "b_addStateTextRow"); Click(f, "b_Save"); });
            WithDialog<frmMultiStateText>(bac.ManageMultistateValues, f =>
            {
                Click(f, "b_addStateTextRow");
                var grid = Find<DataGridView>(f, "dgv_stateText");
                // The new row's first text cell is replaced with "Auto"; its other text keeps
                // "State 2", as the assertion below shows.
                grid.CurrentCell = grid.Rows[1].Cells[2];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "Auto";
                grid.EndEdit();
                Click(f, "b_Save");
            });
            var back = SavedAndReadBack(bac);
            Assert.Equal(new[] { "On", "Active" }, back.BinaryStateValues.Select(b => b.ActiveText));
            Assert.Equal(new[] { "Off;Low;High", "Auto;State 2" }, back.MultiStateValues.Select(m => string.Join(";", m.TextsList)));
        }

        [Fact]
        public void NotificationClassesAreEditedSavedAndReadBack()
        {
            var bac = Server();
            // One class with one destination is added and saved.
            WithDialog<frmNC>(bac.ManageNotificationClass, f =>
            {
                Click(f, "b_addNC");
                Click(f, "b_addDestListItem");
                Click(f, "b_save");
            });
            Assert.Single(Assert.Single(SavedAndReadBack(bac).NcList).BacDestinationArray);
        }

        [Fact]
        public void NotificationClassRecipientKeepsItsConfirmedNotificationsWhenTheWindowIsSaved()
        {
            var bac = Server();
            var nc = new NotificationClassObject() { Name = "Alarms", TypeIndex = BacnetType.NC, BacInstance = 1,
                Priority = new[] { 100, 110, 120 }, BacDestinationArray = new List<BacNetDestination>() };
            BacNetDestination dest = JalvirixBACnet.CreateDefaultBACDestination(nc.BacDestinationArray);
            // The flag is set on the destination before the window opens, so saving an unchanged
            // window must keep it.
            dest.IssueConfirmedNotifications = true;
            nc.BacDestinationArray.Add(dest);
            bac.NcList.Add(nc);
            WithDialog<frmNC>(bac.ManageNotificationClass, f => Click(f, "b_save"));
            Assert.True(Assert.Single(Assert.Single(SavedAndReadBack(bac).NcList).BacDestinationArray).IssueConfirmedNotifications);
        }

        [Fact]
        public void NotificationClassKeepsTheFirstPriorityTypedAndAnObjectSavedWithNoClassPickedHasNone()
        {
            var bac = Server();
            WithDialog<frmNC>(bac.ManageNotificationClass, f =>
            {
                // Two classes are added so a second class can be selected after typing.
                Click(f, "b_addNC");
                Click(f, "b_addNC");
                Click(f, "b_addDestListItem");
                var classes = Find<ListBox>(f, "lb_ncList");
                classes.SelectedIndex = 0;
                // The priority typed into the first class must be kept when the selection moves to
                // the second.
                Find<NumericUpDown>(f, "nb_priority1").Value = 7;
                classes.SelectedIndex = 1;
                Click(f, "b_save");
            });
            // Priorities left alone keep their value of 140.
            Assert.Equal(new[] { 7, 140, 140 }, SavedAndReadBack(bac).NcList[0].Priority);

            // The selector is created directly for the pump object and the class list.
            using (var form = new frmNCSelection(bac.BacObjects[2], bac.NcList))
            {
                WithDialog<frmNCSelection>(() => form.ShowDialog(), f =>
                {
                    Find<CheckBox>(f, "cb_emptyNC").Checked = false;
                    // With the empty option unchecked but no class picked, saving still closes
                    // with OK and sets the index to -1.
                    Find<ComboBox>(f, "cb_nc").SelectedIndex = -1;
                    Click(f, "b_save");
                });
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(-1, form.ModifiedObject.NcConfig.NotificationIndex);
            }
        }

        [Fact]
        public void TrendLogsAreEditedSavedAndReadBack()
        {
            var bac = Server();
            // Adds a trend log, then opens the object picker from inside the trend log window; the
            // inner helper runs while the outer dialog is modal.
            WithDialog<frmTrendLogs>(bac.ManageTrendLogs, f =>
            {
                Click(f, "b_addTrendLog");
                WithDialog<frmTrendLogObjectSelect>(() => Click(f, "b_addObjects"), p =>
                {
                    // Ticking the first row picks the first object, the analog input Temp.
                    Find<DataGridView>(p, "dgv_objects").Rows[0].Cells[0].Value = true;
                    Click(p, "b_save");
                });
                Click(f, "b_save");
            });
            Assert.Equal(new[] { bac.BacObjects[0].ObjectID }, Assert.Single(SavedAndReadBack(bac).TrendLogs).ObjectIdList);
        }

        [Fact]
        public void SchedulesAreEditedSavedAndReadBack()
        {
            var bac = Server();
            // A fourth object, an analog value, is added and ObjectsCount raised to match.
            bac.CreateBacNetObject("Setpoint", BacnetType.AV, true, 62, -1, -1, -1, 3, 3, false, false);
            bac.ObjectsCount = 4;
            WithDialog<frmSchedulers>(bac.ManageSchedules, f =>
            {
                Click(f, "b_addSchedule");
                var week = Find<DataGridView>(f, "dgv_week");
                // The third row of the week grid is selected, so the day edited is index 2.
                week.CurrentCell = week.Rows[2].Cells[0];
                // The day window adds one time-value and saves; then an exception is added with
                // its defaults.
                WithDialog<frmWeekSchedSettings>(() => Click(f, "b_editDay"), w => { Click(w, "b_addTV"); Click(w, "b_save"); });
                WithDialog<frmCalItemSettings>(() => Click(f, "b_addException"), c => Click(c, "b_save"));
                // Only the objects a schedule can write are offered.
                WithDialog<frmTrendLogObjectSelect>(() => Click(f, "b_addObjects"), p =>
                {
                    var objects = Find<DataGridView>(p, "dgv_objects");
                    // The picker offers a single row, the analog value added above.
                    Assert.Equal(1, objects.Rows.Count);
                    objects.Rows[0].Cells[0].Value = true;
                    Click(p, "b_save");
                });
                Click(f, "b_save");
            });
            var schedule = Assert.Single(SavedAndReadBack(bac).Schedules);
            // The edited day holds one time-value and the schedule writes to the analog value's
            // identifier.
            Assert.Single(schedule.WeekSchedule.WeekTimeValues[2]);
            Assert.Single(schedule.ExceptionEventList);
            Assert.Equal(new[] { bac.BacObjects[3].ObjectID }, schedule.ObjIds);
        }

        #endregion
    }
}
