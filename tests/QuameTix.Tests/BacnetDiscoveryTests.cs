using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GatewayStandIn;
using JalvirixComm;
using JalvirixComm.Enums;
using QuameTix.Projects;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
using QuameTix.Protocols.KNX.Internal;
using Xunit;

namespace QuameTix.Tests
{
    public class BacnetDiscoveryTests : IDisposable
    {
        private readonly Gateway _gateway;
        private readonly V6CommObject _comm = new V6CommObject();

        public BacnetDiscoveryTests()
        {
            _gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "");
            _gateway.Start();
        }

        public void Dispose()
        {
            // The client link is closed before the gateway it talks to is stopped.
            _comm.Disconnect();
            _gateway.Stop();
        }

        /// <summary>Keeps the window's messages flowing until the condition holds.</summary>
        private static void WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // The condition is tested before the clock, so one already true returns at once;
                // otherwise the test fails with "timed out" after the limit, 20000 ms by default.
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out");
                // Processes pending messages so control updates and calls marshalled from
                // discovery threads run on this thread, which owns the forms.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Field names of the form's discovery threads, handed to FormDriver.ThreadRunning to check
        /// whether any is still alive.
        /// </summary>
        private static readonly string[] DiscoveryThreads = { "_massiveDiscoverThread", "_objectNamesThread" };

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Searches nested containers too; Single throws unless exactly one control has that
            // name.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Connects to the stand-in over TCP, as the main window's Connect does.</summary>
        private void Connect()
        {
            var established = new ManualResetEventSlim();
            // Subscribed before connecting so an early event is not missed.
            _comm.ConnectionStablished += (s, e) => established.Set();
            Assert.Equal(ConnectionError.OK, _comm.ConnectIPTCP(IPAddress.Loopback.ToString(), _gateway.Port, "", out _));
            // Fails if the connection is not reported within 5 seconds.
            Assert.True(established.Wait(5000));
        }

        /// <summary>Discovers the objects of every device listed, as Discover all does, until its threads end.</summary>
        private static void DiscoverAll(Control form)
        {
            var discover = Find<Button>(form, "b_discoverAll");
            discover.PerformClick();
            // Waiting for "Stop" first keeps the next wait from passing before discovery has even
            // begun.
            WaitFor(() => discover.Text.StartsWith("Stop"));
            // The discovery threads call into the window: it stays open until they have ended.
            WaitFor(() => discover.Text.StartsWith("Discover") && !FormDriver.ThreadRunning(form, DiscoveryThreads));
        }

        [Fact]
        public void DevicesAndTheirObjectsAreDiscoveredThroughTheGateway()
        {
            Connect();

            // A project device named "Plant Controller" at index 0, so the name the gateway
            // reports is already taken.
            var existing = JalvirixBACnet.CreateDefaultDevice(null);
            existing.Index = 0;
            existing.Name = "Plant Controller";
            using (var form = new frmDiscoverBacnet(_comm, Internal_Protocol.KNX, new List<BACnetDevice> { existing }, "1BC"))
            {
                form.Show();
                var devices = Find<DataGridView>(form, "dgv_bacDevices");
                WaitFor(() => devices.Rows.Count == 1);
                // Cell 1 of a device row holds its address as IP:port.
                Assert.Equal("192.168.0.10:47808", devices.Rows[0].Cells[1].Value);

                DiscoverAll(form);
                // Cell 7 of the device row reads 4 once discovery has finished.
                Assert.Equal("4", devices.Rows[0].Cells[7].Value.ToString());
                // Picks the add mode, so the discovered device joins the existing one.
                Find<RadioButton>(form, "rb_saveAdd").Checked = true;
                var save = Find<Button>(form, "b_save");
                WaitFor(() => save.Enabled && save.Visible);
                save.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);

                // The device name taken from the gateway is already used, so the imported one gets
                // the first free name; only the objects a BACnet client reads are imported.
                BACnetDevice device = Assert.Single(form.DiscoveredDevices);
                Assert.Equal("Plant Controller_1", device.Name);
                Assert.Equal(1001, device.RecipientInstance);
                Assert.Equal("192.168.0.10:47808", device.RecipientAddressIP + ":" + device.RecipientAddressPort);
                Assert.Equal(new[] { "Room Temperature:AI:1", "Pump Command:BV:2", "Fan Speed:MV:3" },
                    form.DiscoveredObjects.Select(o => o.Description + ":" + o.Type + ":" + o.BacInstance));
                // Every imported object points at device index 1, one past the existing device's
                // index 0.
                Assert.All(form.DiscoveredObjects, o => Assert.Equal(1, o.DeviceIndex));
            }
        }

        [Fact]
        public void AnObjectUntickedInTheObjectsListIsLeftOutOfTheProject()
        {
            Connect();

            using (var form = new frmDiscoverBacnet(_comm, Internal_Protocol.KNX, new List<BACnetDevice>(), "1BC"))
            {
                form.Show();
                var devices = Find<DataGridView>(form, "dgv_bacDevices");
                WaitFor(() => devices.Rows.Count == 1);
                DiscoverAll(form);
                devices.Rows[0].Selected = true;

                // As a click on the box of "Pump Command" does, the edit then ended by a click on another cell.
                var objects = Find<DataGridView>(form, "dgv_bacObjects");
                // Column 0 holds the tick box; row 2 is "Pump Command", after the device object
                // and "Room Temperature".
                objects.CurrentCell = objects[0, 2];
                // Enters edit mode unless the cell is already editing, and fails if it cannot.
                Assert.True(objects.IsCurrentCellInEditMode || objects.BeginEdit(false));
                ((IDataGridViewEditingCell)objects.CurrentCell).EditingCellFormattedValue = false;
                // Moving to another cell commits the edited value to the cell.
                objects.CurrentCell = objects[1, 0];
                Assert.False((bool)objects[0, 2].Value);
                Find<Button>(form, "b_save").PerformClick();

                // Only two remain: "Pump Command" was unticked, and the device object itself is
                // not imported.
                Assert.Equal(new[] { "Room Temperature", "Fan Speed" }, form.DiscoveredObjects.Select(o => o.Description));
            }
        }

        [Fact]
        public void ADeviceDiscoveredAgainAfterDiscoverAllGetsItsObjectNames()
        {
            Connect();

            using (var form = new frmDiscoverBacnet(_comm, Internal_Protocol.KNX, new List<BACnetDevice>(), "1BC"))
            {
                form.Show();
                var devices = Find<DataGridView>(form, "dgv_bacDevices");
                WaitFor(() => devices.Rows.Count == 1);
                DiscoverAll(form);
                devices.Rows[0].Selected = true;

                // As a click on the device's Discover button does.
                FormDriver.Call(form, "dgv_bacDevices_CellContentClick", devices, new DataGridViewCellEventArgs(6, 0));
                var discover = Find<Button>(form, "b_discoverAll");
                // The same end condition DiscoverAll waits for: button back to "Discover" and no
                // discovery thread alive.
                WaitFor(() => discover.Text.StartsWith("Discover") && !FormDriver.ThreadRunning(form, DiscoveryThreads));

                var objects = Find<DataGridView>(form, "dgv_bacObjects");
                // Cell 1 of each object row holds its name; the first row is the device object.
                Assert.Equal(new[] { "Plant Controller", "Room Temperature", "Pump Command", "Fan Speed" },
                    objects.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
            }
        }

        [Fact]
        public void ADiscoveryCancelledWhileItRunsEndsItsThreadsBeforeTheWindowCloses()
        {
            Connect();

            using (var form = new frmDiscoverBacnet(_comm, Internal_Protocol.KNX, new List<BACnetDevice>(), "1BC"))
            {
                form.Show();
                var devices = Find<DataGridView>(form, "dgv_bacDevices");
                WaitFor(() => devices.Rows.Count == 1);
                var discover = Find<Button>(form, "b_discoverAll");
                discover.PerformClick();
                WaitFor(() => discover.Text.StartsWith("Stop"));
                // As Escape does while the devices are discovered.
                form.GetType().GetMethod("b_cancel_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

                // The threads would call into the window after it has gone.
                Assert.True(form.IsDisposed);
                // Both thread fields must be finished by the time the window is disposed.
                Assert.False(FormDriver.ThreadRunning(form, DiscoveryThreads));
            }
        }

        [Fact]
        public void DiscoveredDevicesBecomeTheSignalsOfAKnxBacnetProject()
        {
            Connect();

            var project = new ProjectKnxBacnet(Internal_Protocol.KNX, External_Protocol.BACNET, true);
            var bac = (ExternalBacNet)project.GetExternalProtocol();
            // As a project file sets them.
            bac.maxMasters = 127;
            bac.maxInfoFrames = 1;
            // The discovery window is modal: a timer drives it, a step a tick.
            int step = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // Steps the modal dialog: at step 0 it clicks Discover all once one device row shows,
            // then 1; at 1 it waits for "Stop", then 2; at 2 it waits for "Discover", a visible
            // enabled Save and no live threads, then stops the timer, picks replace, saves, and
            // ends at 3.
            timer.Tick += (s, e) =>
            {
                var discover = Application.OpenForms.OfType<frmDiscoverBacnet>().FirstOrDefault();
                // Ticks before the discovery window opens do nothing.
                if (discover == null) return;
                var all = Find<Button>(discover, "b_discoverAll");
                var save = Find<Button>(discover, "b_save");
                if (step == 0 && Find<DataGridView>(discover, "dgv_bacDevices").Rows.Count == 1) { all.PerformClick(); step = 1; }
                else if (step == 1 && all.Text.StartsWith("Stop")) step = 2;
                else if (step == 2 && all.Text.StartsWith("Discover") && save.Enabled && save.Visible && !FormDriver.ThreadRunning(discover, DiscoveryThreads))
                {
                    timer.Stop();
                    Find<RadioButton>(discover, "rb_saveReplace").Checked = true;
                    save.PerformClick();
                    step = 3;
                }
            };
            using (Form form = project.LoadExternalForm())
            {
                project.InitializeExternalComms(_comm, form);
                project.LoadExternalConfigOptions(form);
                form.Show();
                timer.Start();
                // The click shows the discovery dialog modally; the timer's ticks run inside that
                // dialog's message loop, and the call returns once saving closes it.
                Find<Button>(form, "b_scanDevices").PerformClick();
                timer.Dispose();
            }
            // Reaching step 3 shows that every stage of the tick sequence ran.
            Assert.Equal(3, step);
            var knx = (InternalKnx)project.GetInternalProtocol();
            Assert.Single(bac._bacDevices);
            // The first KNX signal is a communication error signal named after the device, paired
            // with the BI object ahead of the three discovered ones.
            Assert.Equal(new[] { "Comm Error Plant Controller", "Room Temperature", "Pump Command", "Fan Speed" }, knx._knxObjects.Select(o => o.Description).ToArray());
            Assert.Equal(new[] { BacnetType.BI, BacnetType.AI, BacnetType.BV, BacnetType.MV }, bac._bacObjects.Select(o => o.Type).ToArray());
            // Each stage passes back a message that is shown as the failure text if it returns
            // false.
            Assert.True(project.PreXBLActions(out string message), message);
            Assert.True(project.CreateInternalXBLNode(out _, out message), message);
            Assert.True(project.CreateExternalXBLNode(out _, out message), message);
        }
    }
}
