using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using GatewayStandIn;
using JalvirixComm;
using JalvirixComm.Enums;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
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
            _comm.Disconnect();
            _gateway.Stop();
        }

        /// <summary>Keeps the window's messages flowing until the condition holds.</summary>
        private static void WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void DevicesAndTheirObjectsAreDiscoveredThroughTheGateway()
        {
            var established = new ManualResetEventSlim();
            _comm.ConnectionStablished += (s, e) => established.Set();
            Assert.Equal(ConnectionError.OK, _comm.ConnectIPTCP(IPAddress.Loopback.ToString(), _gateway.Port, "", out _));
            Assert.True(established.Wait(5000));

            var existing = JalvirixBACnet.CreateDefaultDevice(null);
            existing.Index = 0;
            existing.Name = "Plant Controller";
            using (var form = new frmDiscoverBacnet(_comm, Internal_Protocol.KNX, new List<BACnetDevice> { existing }, "1BC"))
            {
                form.Show();
                var devices = Find<DataGridView>(form, "dgv_bacDevices");
                WaitFor(() => devices.Rows.Count == 1);
                Assert.Equal("192.168.0.10:47808", devices.Rows[0].Cells[1].Value);

                var discover = Find<Button>(form, "b_discoverAll");
                discover.PerformClick();
                WaitFor(() => discover.Text.StartsWith("Stop"));
                WaitFor(() => discover.Text.StartsWith("Discover"));
                Assert.Equal("4", devices.Rows[0].Cells[7].Value.ToString());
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
                Assert.All(form.DiscoveredObjects, o => Assert.Equal(1, o.DeviceIndex));
            }
        }
    }
}
