using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GatewayStandIn;
using JalvirixComm;
using JalvirixComm.Enums;
using QuameTix.Protocols.MBUS;
using QuameTix.Protocols.MBUS.External;
using Xunit;

namespace QuameTix.Tests
{
    public class MbusTests : IDisposable
    {
        /// <summary>
        /// Stays null unless ConnectToGateway ran, which is why Dispose checks it before calling
        /// Stop.
        /// </summary>
        private Gateway _gateway;
        /// <summary>
        /// Created for every test, including those that never connect, and Dispose always calls
        /// Disconnect on it.
        /// </summary>
        private readonly V6CommObject _comm = new V6CommObject();

        public void Dispose()
        {
            _comm.Disconnect();
            if (_gateway != null)
                _gateway.Stop();
        }

        private void ConnectToGateway()
        {
            // The connection below does not use a fixed port. It uses whatever Port reports after
            // Start.
            _gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "");
            _gateway.Start();
            var established = new ManualResetEventSlim();
            // The handler is attached before ConnectIPTCP so that an event raised during the
            // connect call is not missed.
            _comm.ConnectionStablished += (s, e) => established.Set();
            // An OK result from the call alone is not enough: the test also waits below for the
            // connection event.
            Assert.Equal(ConnectionError.OK, _comm.ConnectIPTCP(IPAddress.Loopback.ToString(), _gateway.Port, "", out _));
            // Wait returns false after 5000 ms without the event, so a gateway that never answers
            // fails the test instead of hanging it.
            Assert.True(established.Wait(5000));
        }

        /// <summary>Keeps the window's messages flowing until the condition holds.</summary>
        private static void WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            // The condition is tested before any wait, so a condition that already holds returns
            // at once. The timeout assert only runs on a pass where the condition is still false.
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out");
                // The scan's results reach the window as queued messages on this thread, which
                // owns the form, so nothing shows up unless they are pumped here. The 20 ms sleep
                // means about 1000 passes before the default 20000 ms limit.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Searches nested controls too. Single throws when the name is absent or appears
            // twice, so a renamed control fails the test at once.
            return (T)form.Controls.Find(name, true).Single();
        }

        // The scan's 500 ms timeout thread touches the window when it ends: the window stays open until then.
        private static bool ScanTimeoutRunning(Form form)
        {
            // The private field is read by reflection. It is null before any scan has started, and
            // that counts as not running.
            Thread timeout = (Thread)form.GetType().GetField("scanningTimeout", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            return timeout != null && timeout.IsAlive;
        }

        // The gateway reader shows the end of the scan on the window after it enables Save: the window
        // goes only after that, or the reader's call on the closed window is taken as a lost connection.
        private static bool Finished(Form form)
        {
            // The match is exact, so any other wording of the label keeps WaitFor looping until it
            // times out.
            return Find<Label>(form, "l_scanInfo").Text == "Scan Finished";
        }

        [Fact]
        public void MetersAndTheirRegistersAreDiscoveredThroughTheGateway()
        {
            ConnectToGateway();
            using (var form = new frmDiscoverMbus(_comm, 0, 0, 0, 0, null))
            {
                form.Show();
                Find<RadioButton>(form, "rb_primary").Checked = true;
                Find<CheckBox>(form, "cb_baudrate9600").Checked = true;
                var save = Find<Button>(form, "b_save");
                Find<Button>(form, "b_scanStart").PerformClick();
                // All three must hold at once. Save alone turns on before the finish label is set,
                // and the timeout thread may still be alive after both.
                WaitFor(() => save.Enabled && Finished(form) && !ScanTimeoutRunning(form));

                // Meters 1 and 5 answer at 2400 bps and meter 9 at 9600; the first meter's
                // registers are shown, numbered from 1.
                var meters = Find<DataGridView>(form, "dgv_mbusMeters");
                // Cells[2] is read as each meter's primary address. The rows must come in the
                // order 1, 5, 9, not just as a set.
                Assert.Equal(new[] { "1", "5", "9" }, meters.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value.ToString()));
                Assert.Equal("2400", meters.Rows[0].Cells[7].Value);
                var registers = Find<DataGridView>(form, "dgv_registers");
                Assert.Equal(new[] { "Volume", "Volume flow" }, registers.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()));
                // The second register row shows "2" in Cells[4], which matches numbering from 1.
                Assert.Equal("2", registers.Rows[1].Cells[4].Value);

                // The last meter is left out.
                meters.CurrentCell = meters.Rows[2].Cells[0];
                // The checkbox value is cleared on the row that was just made current, so Save
                // sees meter 9 as unchecked.
                meters.Rows[2].Cells[0].Value = false;
                save.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // Zero is the export mode left after an ordinary Save in this window.
                Assert.Equal(0, form.exportMode);
                // Names are built from the primary address, so addresses 1 and 5 give Meter_1 and
                // Meter_5. Meter 9 is absent because it was unchecked.
                Assert.Equal(new[] { "Meter_1", "Meter_5" }, form._mbusDevices.Select(d => d.Name));
                Assert.True(form._mbusDevices.All(d => d.IsPrimary && d.Enabled));
                // SoftVersion is formatted in hex, so a stored 26 shows as "1A".
                Assert.Equal(new[] { "XYZ", "1A" }, new[] { form._mbusDevices[1].Manufacturer, form._mbusDevices[1].SoftVersion.ToString("X") });
                // MeterIndex counts only the saved meters. Meter 1's two registers get 0, meter
                // 5's register gets 1, and meter 9's register is not saved at all.
                Assert.Equal(new[] { 0, 0, 1 }, form._savedRegisters.Select(r => r.MeterIndex));
                Assert.Equal("Wh", form._savedRegisters[2].Units);
            }
        }

        [Fact]
        public void ASecondaryScanFindsTheMetersByIdentityAndTheirRegisters()
        {
            // No addressing mode is picked before the scan here, and the IsPrimary assert below
            // shows that the default scan is by secondary identity.
            ConnectToGateway();
            using (var form = new frmDiscoverMbus(_comm, 0, 0, 0, 0, null))
            {
                form.Show();
                var save = Find<Button>(form, "b_save");
                Find<Button>(form, "b_scanStart").PerformClick();
                WaitFor(() => save.Enabled && Finished(form) && !ScanTimeoutRunning(form));
                // Before Save, _tempRegisters already holds each scanned meter's registers, keyed
                // by the meter's position in the scan.
                Assert.Equal(2, form._tempRegisters.Count(r => r.MeterIndex == 0));
                Assert.Equal(1, form._tempRegisters.Count(r => r.MeterIndex == 1));
                save.PerformClick();
                Assert.True(form._mbusDevices.All(d => !d.IsPrimary));
                // The identity is kept as eight hex digits, with leading zeros included.
                Assert.Equal("00004321", form._mbusDevices[1].Identifier);
            }
        }

        [Fact]
        public void AMeterFoundAtSeveralBaudRatesIsOneMeterWithEachRate()
        {
            var meters = new List<MbusScannedMeter>();
            var rates = new List<int> { 2400, 9600 };
            const string line = "1MU:CMD:BUSSCAN:TYPE[M]:ADDR[1]:ID[12345678]:MAN[ABC]:VER[01]:MED[07]";
            // The fifth argument indexes the rates list, so 0 means the meter answered at 2400.
            Assert.True(JalvirixMbus.ParseScannedMeter(line, out _, rates, meters, 0, out bool added));
            Assert.True(added);
            // The same line at index 1 (9600) matches the meter already in the list, so added is
            // false. The rate is appended to that meter instead of a second meter being added.
            Assert.True(JalvirixMbus.ParseScannedMeter(line, out _, rates, meters, 1, out added));
            Assert.False(added);
            // Baudrates grows in the order the scans ran, so it reads 2400 then 9600.
            Assert.Equal(new[] { 2400, 9600 }, meters.Single().Baudrates);

            // An identifier that is not eight hex digits is kept as "0"; a short line is refused.
            Assert.True(JalvirixMbus.ParseScannedMeter(line.Replace("12345678", "12G4"), out MbusScannedMeter other, rates, meters, 0, out added));
            // The meter is still parsed and returned; only its identifier falls back.
            Assert.Equal("0", other.Identifier);
            Assert.False(JalvirixMbus.ParseScannedMeter("1MU:CMD:BUSSCAN:TYPE[M]:ADDR[1]", out other, rates, meters, 0, out added));
            // On refusal the out meter is null, not a partly filled meter.
            Assert.Null(other);
        }

        [Fact]
        public void TheAdvancedScanSettingsAreTakenOnlyWhenSaved()
        {
            // The defaults run 10500, 5500, 3000, 1500, 1000, 500. Index 3 is the 2400 bps entry
            // that the form edits below.
            var timeouts = JalvirixMbus.GetDefaultTimeouts();
            using (var form = new frmAdvDiscoverMbus(timeouts, 10, false, true))
            {
                form.Show();
                Find<NumericUpDown>(form, "nb_2400Tout").Value = 2000;
                Find<NumericUpDown>(form, "nb_timeInterframe").Value = 40;
                Find<CheckBox>(form, "cb_deepScan").Checked = true;
                Find<Button>(form, "b_cancel").PerformClick();
                // Cancel leaves needSave false even though the controls were changed.
                Assert.False(form.needSave);
            }
            using (var form = new frmAdvDiscoverMbus(timeouts, 10, false, true))
            {
                form.Show();
                Find<NumericUpDown>(form, "nb_2400Tout").Value = 2000;
                Find<NumericUpDown>(form, "nb_timeInterframe").Value = 40;
                Find<CheckBox>(form, "cb_deepScan").Checked = true;
                Find<CheckBox>(form, "cb_resetSubcode").Checked = false;
                Find<Button>(form, "b_save").PerformClick();
                Assert.True(form.needSave);
                // Only index 3 differs from the defaults: 1500 became 2000 through nb_2400Tout.
                Assert.Equal(new[] { 10500, 5500, 3000, 2000, 1000, 500 }, form.timeouts);
                Assert.Equal(40, form.TimeInterFrame);
                Assert.True(form.DeepScan);
                Assert.False(form.ResetSubcode);
            }
            // The caller's array keeps 1500, so the form worked on its own copy of the timeouts.
            Assert.Equal(1500, timeouts[3]);
        }

        [Fact]
        public void TheBusTimeoutsWindowGivesBothListsAndTheInterFrameTime()
        {
            var reset = JalvirixMbus.GetDefaultTimeouts();
            // Two separate default arrays are used, so an edit made through one list cannot show
            // up in the other.
            var user = JalvirixMbus.GetDefaultTimeouts();
            using (var form = new frmAdvTimeouts(reset, user, 0))
            {
                form.Show();
                Find<NumericUpDown>(form, "nb_300ToutReset").Value = 12000;
                Find<NumericUpDown>(form, "nb_9600ToutUser").Value = 700;
                Find<NumericUpDown>(form, "nb_timeInterframe").Value = 25;
                Find<Button>(form, "b_save").PerformClick();
                Assert.True(form.needSave);
                // The 300 bps reset control maps to index 0 of the reset list.
                Assert.Equal(12000, form.timeoutsReset[0]);
                // The 9600 bps user control maps to index 5 of the user list.
                Assert.Equal(700, form.timeoutsUser[5]);
                Assert.Equal(25, form.timeInterFrame);
            }
            // The array passed in still holds its default 10500, so the edits live only in the
            // form's own lists.
            Assert.Equal(10500, reset[0]);
        }

        [Fact]
        public void APrimaryMeterGoesToTheGatewayByItsAddressAndASecondaryOneByItsIdentity()
        {
            var primary = new MbusDevice { IsPrimary = true, Address = 7, Identifier = "0", Manufacturer = "ABC", IdxCommError = -1, IdxStatus = 4, IdxForceDevReading = -1, FirstIndex = 3, LastIndex = 10 };
            // With both other indexes at -1, only four items are produced for this primary meter.
            var items = primary.GenerateXBLItem();
            Assert.Equal(new uint[] { 1, 2, 5, 7 }, items.Select(x => x.tagId));
            Assert.Equal(new byte[] { 0 }, items[0].rawContent);
            // Items[1] is a node, and its first child carries the primary address as a single
            // byte.
            Assert.Equal(new byte[] { 7 }, ((XblNode)items[1]).Items[0].rawContent);
            // FirstIndex 3 and LastIndex 10 are each written as two bytes, high byte first.
            Assert.Equal(new byte[] { 0, 3, 0, 10 }, items[3].rawContent);

            var secondary = new MbusDevice { IsPrimary = false, Identifier = "00004321", Manufacturer = "ABC", SoftVersion = 26, Medium = 4, DisabledVersion = true, IdxCommError = -1, IdxStatus = -1, IdxForceDevReading = -1 };
            items = secondary.GenerateXBLItem();
            var identity = (XblNode)items[1];
            // A secondary meter's second item is an identity node tagged 3, holding a different
            // set of children.
            Assert.Equal(3u, identity.tagId);
            // Identifier (as a number), manufacturer ("ABC" packed as 0x0443), medium and the
            // identifier again as the hex content of the meter's telegram; the version is off.
            Assert.Equal(new uint[] { 1, 2, 4, 5 }, identity.Items.Select(x => x.tagId));
            Assert.Equal(new byte[] { 0x04, 0x43 }, identity.Items[1].rawContent);
            // The eight-digit identifier "00004321" is read as four hex bytes, high byte first.
            Assert.Equal(new byte[] { 0, 0, 0x43, 0x21 }, identity.Items[3].rawContent);
        }

        [Fact]
        public void ASignalIsSavedAndReadBackAndGoesToTheGatewayWithItsIds()
        {
            var signal = new MbusObject { ConfigID = 4, ExternalID = 4, DeviceIndex = 2, Code = MbusCode.MEASURE, Register = 300, ConversionID = 0xFF };
            signal.OperationIDs.Add(new ConversionId { ConversionIndex = 3, IsInverted = true });
            var xDoc = new XmlDocument();
            // The signal is written to XML and read back through the constructor that takes a
            // node. The read-back fields must match those set above.
            var read = new MbusObject(signal.ToXML(xDoc));
            // IsVirtual was never set, so it reads back false.
            Assert.Equal(new object[] { 4, 2, MbusCode.MEASURE, 300, false }, new object[] { read.ConfigID, read.DeviceIndex, read.Code, read.Register, read.IsVirtual });
            Assert.True(read.OperationIDs.Single().IsInverted);

            var items = signal.GenerateXBLItem();
            Assert.Equal(new uint[] { 1, 2, 3, 4 }, items.Select(x => x.tagId));
            // Register 300 is 0x012C, written as two bytes with the high byte first.
            Assert.Equal(new byte[] { 0x01, 0x2C }, items[1].rawContent);
            // Both ConfigID and ExternalID are 4, so the last item is the single byte 4.
            Assert.Equal(new byte[] { 4 }, items[3].rawContent);
        }

        [Fact]
        public void AMeasureValueIsWrittenToTheGatewayWithADotInAnyCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as the decimal separator, so "2,5" below is parsed as
            // 2.5 and must still be written with a dot.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // The bus is built without a comm object. Only its enabled list is used, and it is
                // seeded with the MEASURE signal that has ConfigID 3.
                var bus = new ExternalMbus(null, false);
                bus._enabledMbusObjects.Add(new MbusObject { ConfigID = 3, Code = MbusCode.MEASURE });
                Assert.Equal("1MU:00000000=2.5;", bus.CreateExternalUpdateValueLine("2,5", 3));
            }
            finally
            {
                // The culture is restored in finally so that later tests on this thread do not run
                // under de-DE.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheStatusSignalsHaveFixedIdsOnTheGateway()
        {
            Assert.Equal(0x8000, JalvirixMbus.GetExternalIdx(MbusCode.COMM_ERR, -1));
            Assert.Equal(0x8003, JalvirixMbus.GetExternalIdx(MbusCode.BUS_ACTIVITY, 5));
            // For device 2, the COMM_ERR and DEV_STATUS ids differ by 2 (0xC080 and 0xC082).
            Assert.Equal(0xC080, JalvirixMbus.GetExternalIdx(MbusCode.COMM_ERR, 2));
            Assert.Equal(0xC082, JalvirixMbus.GetExternalIdx(MbusCode.DEV_STATUS, 2));
            // A MEASURE signal has no fixed id and gets -1.
            Assert.Equal(-1, JalvirixMbus.GetExternalIdx(MbusCode.MEASURE, 2));
            // When the first flag is false, the bytes are FF FF whatever the value.
            Assert.Equal(new byte[] { 0xFF, 0xFF }, JalvirixMbus.GetResetSubCodeBytes(false, true, 80));
            Assert.Equal(new byte[] { 0xFF, 0xFE }, JalvirixMbus.GetResetSubCodeBytes(true, true, 80));
            // With the second flag false, the value 0x102 is written as two bytes with the high
            // byte first: 01 02.
            Assert.Equal(new byte[] { 0x01, 0x02 }, JalvirixMbus.GetResetSubCodeBytes(true, false, 0x102));
        }

        [Fact]
        public void ARegisterIsConvertedByItsScaleAndTheFactorOfItsUnit()
        {
            var register = new MbusRegister { Scale = "-3", Units = "m3" };
            // The first argument is added to the register's scale, and the second is passed
            // through as Param2.
            var conversion = register.GetConversion(0, 1);
            Assert.Equal(Enums.ConversionType.ARITH, conversion.Type);
            Assert.Equal(-3f, conversion.Param1);
            Assert.Equal(1f, conversion.Param2);
            // The two scales add: -3 plus -3 gives Param1 -6.
            Assert.Equal(-6f, new MbusRegister { Scale = "-3" }.GetConversion(-3, 0.5f).Param1);
            // A zero scale with an offset of 0 and a factor of 1 needs no conversion, so the
            // result is null.
            Assert.Null(new MbusRegister { Scale = "0" }.GetConversion(0, 1));
        }
    }
}
