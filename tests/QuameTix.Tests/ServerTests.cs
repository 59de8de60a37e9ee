using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using GatewayStandIn;
using JalvirixComm;
using JalvirixComm.Enums;
using QuameTix.Forms.Modals;
using ServerStandIn;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The firmware, template, news, update and hardware test jobs against the server stand-in, which
    /// listens where the test's config file points the program, and the gateway stand-in.
    /// </summary>
    public class ServerTests : IDisposable
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        private readonly Server _server;
        /// <summary>
        /// Set only by ConnectGateway; tests that never connect leave it null, which Dispose allows
        /// for.
        /// </summary>
        private Gateway _gateway;
        private readonly V6CommObject _comm = new V6CommObject();

        public ServerTests()
        {
            _server = new Server(new Uri(ConfigurationManager.AppSettings["FirmwareServerAddress"]).Port, Folder);
            _server.Start();
        }

        public void Dispose()
        {
            // The connection is dropped before the gateway it talks to is stopped.
            _comm.Disconnect();
            _gateway?.Stop();
            _server.Stop();
        }

        [Fact]
        public void NewerFirmwareIsDownloadedFromTheServerAndSentToTheGateway()
        {
            ConnectGateway();
            var device = new DiscoveredDevice { gatewayName = "StandIn", appName = "IBOX-BAC-KNX", appLicense = "1", appVersion = "1.0.0.0", compID = "1" };
            using (var form = new frmFirmware(_comm, device))
            {
                form.Show();
                // This edition hides the check button (JalvirixOem.CheckUpdatesAvailable); it is
                // shown here as in an edition that checks.
                var check = (Button)Find(form, "b_checkFirmwareUpdate");
                check.Visible = true;
                // The check opens the firmware offer as a modal dialog, which Answering accepts.
                Answering(check.PerformClick);
                Assert.Equal("1.1.0.0", Find(form, "l_newVersion").Text);
                Assert.Equal("IBOX-BAC-KNX", Find(form, "l_newModel").Text);

                var send = (Button)Find(form, "b_sendFirmware");
                Assert.True(send.Enabled);
                // Sending can open message boxes; the wait runs inside Answering so they are
                // answered while the form works towards OK.
                Answering(() =>
                {
                    send.PerformClick();
                    WaitFor(() => form.DialogResult == DialogResult.OK);
                });
                // After a firmware is sent, the form asks for a disconnection and the shared
                // connection is no longer open.
                Assert.True(form.needDisconnect);
                Assert.False(_comm.Connected);
            }
        }

        [Fact]
        public void FirmwareIsOfferedOnlyWhenTheServerVersionIsNewer()
        {
            var server = new JalvirixServer();
            var offered = new List<Version>();
            server.FirmwareAvailable += (s, e) => offered.Add((Version)s);
            Assert.True(server.DownloadFirmwareIfNeed("IBOX-BAC-KNX", "1.0.9.9", "1", out _, false));
            Assert.False(server.DownloadFirmwareIfNeed("IBOX-BAC-KNX", "1.1.0.0", "1", out _, false));
            Assert.False(server.DownloadFirmwareIfNeed("IBOX-BAC-KNX", "1.2.0.0", "1", out _, false));
            Assert.Equal(new[] { new Version(1, 1, 0, 0) }, offered);
        }

        [Fact]
        public void FirmwareFileWithADamagedHeaderIsNotTaken()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
            byte[] data = File.ReadAllBytes(Path.Combine(Folder, "files", "IBOX-BAC-KNX_1.1.0.0.bin"));
            data[20] ^= 1;
            File.WriteAllBytes(file, data);
            using (var form = new frmFirmware(_comm, new DiscoveredDevice(), file))
            {
                // Opening a file can raise message boxes, so Show runs inside Answering.
                Answering(form.Show);
                Assert.NotEqual("IBOX-BAC-KNX", Find(form, "l_newModel").Text);
            }
            File.Delete(file);
        }

        [Fact]
        public void MissingFirmwareFileIsNotTaken()
        {
            using (var form = new frmFirmware(_comm, new DiscoveredDevice(), Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin")))
            {
                Answering(form.Show);
                Assert.False(((Button)Find(form, "b_sendFirmware")).Enabled);
            }
        }

        [Fact]
        public void UnknownFirmwareAndTemplatesAreReportedNotFound()
        {
            // The server has no firmware for this combination, and reports not found instead of
            // returning a version.
            Assert.Null(JalvirixServer.GetFirmwareLastVersion("IBOX-BAC-KNX", "7", "MAPS", out ServerError firmwareError));
            Assert.Equal(ServerError.ERROR_NOTFOUND, firmwareError);

            // The server has no templates for this protocol pair; the list is empty, not null.
            var templates = new TemplateServer(Internal_Protocol.MBS, External_Protocol.MBM);
            Assert.Empty(templates.GetTemplatesList(out ServerError templatesError));
            Assert.Equal(ServerError.ERROR_NOTFOUND, templatesError);
        }

        [Fact]
        public void TemplateExplorerListsTheServerTemplatesAndOpensTheChosenOne()
        {
            using (var explorer = new frmTemplateExplorer(Internal_Protocol.BACNET, External_Protocol.MBM))
            {
                Answering(explorer.Show);
                // The first item is skipped; selecting it again below shows every manufacturer's
                // models.
                Assert.Equal(new[] { "Acme Meters", "Nordic Drives", "Heatcount" }, explorer.cb_manufacturers.Items.Cast<string>().Skip(1));
                var grid = (DataGridView)Find(explorer, "dgv_templates");
                Assert.Equal(new[] { "PM-100-1", "PM-200-2", "ND-5-1" }, VisibleModels(grid));

                // Index 2 is the second manufacturer after that first item, Nordic Drives, which
                // leaves only its model.
                explorer.cb_manufacturers.SelectedIndex = 2;
                Assert.Equal(new[] { "ND-5-1" }, VisibleModels(grid));
                explorer.cb_manufacturers.SelectedIndex = 0;
                // With all manufacturers shown, the name filter keeps the models whose names
                // contain the text.
                Find(explorer, "tb_modelName").Text = "200";
                Assert.Equal(new[] { "PM-200-2" }, VisibleModels(grid));

                // Row 1 is PM-200-2, the only row the filter leaves; its file is the one
                // downloaded.
                grid.Rows[1].Selected = true;
                ((Button)Find(explorer, "b_save")).PerformClick();
                Assert.Equal(DialogResult.OK, explorer.DialogResult);
                Assert.Equal(File.ReadAllText(Path.Combine(Folder, "files", "acme_pm200.bacmbm")), File.ReadAllText(explorer.FilePath));
            }
        }

        [Fact]
        public void TemplateExplorerSortedByModelFiltersAndOpensTheChosenOne()
        {
            using (var explorer = new frmTemplateExplorer(Internal_Protocol.BACNET, External_Protocol.MBM))
            {
                Answering(explorer.Show);
                var grid = (DataGridView)Find(explorer, "dgv_templates");
                // Sorting by model reorders the rows, so the chosen row is found by visibility,
                // not by index, and the filter must still hide the others.
                grid.Sort(grid.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
                explorer.cb_manufacturers.SelectedIndex = 2;
                Assert.Equal(new[] { "ND-5-1" }, VisibleModels(grid));

                grid.ClearSelection();
                grid.Rows.Cast<DataGridViewRow>().Single(r => r.Visible).Selected = true;
                ((Button)Find(explorer, "b_save")).PerformClick();
                Assert.Equal(DialogResult.OK, explorer.DialogResult);
                Assert.Equal(File.ReadAllText(Path.Combine(Folder, "files", "nordic_nd5.bacmbm")), File.ReadAllText(explorer.FilePath));
            }
        }

        [Fact]
        public void NewsBlocksShowTheItemsOfTheFeed()
        {
            // Items come back in the order of the feed.
            List<RssNews> news = RssNews.ReadFeed(JalvirixOem.RSSFeed);
            Assert.Equal(new[] { "Firmware 1.1 for the BACnet-KNX gateway", "New Modbus device templates" }, news.Select(n => n.Title));
            using (var block = new RssBlock(news[1]))
            {
                Assert.Equal("New Modbus device templates", block.tb_rssTitle.Text);
                Assert.Equal("Mon, 15 Jan 2024 10:30:00", block.l_rssDate.Text);
                Assert.Equal("Templates for energy meters and drives are now in the template explorer.", block.tb_rssData.Text);
                Assert.Equal("https://news.example/templates", block.link_readMore.Links[0].LinkData);
            }
        }

        [Fact]
        public void UpdateCheckOffersTheServerVersionWhenNewer()
        {
            // The server offers 2.0.0, newer than the program, with its file under the server's
            // files path.
            UpdateInfoEventArgs update = IntesisUpdater.CheckForUpdate(out ServerError error);
            Assert.Equal(ServerError.NO_ERROR, error);
            Assert.True(update.IsUpdateAvailable);
            Assert.Equal(new Version(2, 0, 0), update.CurrentVersion);
            Assert.EndsWith("/files/Setup-2.0.0.txt", update.DownloadURL);
        }

        [Fact]
        public void HardwareTestShowsTheGatewayTestsAndTheirResults()
        {
            ConnectGateway();
            using (var form = new frmHardwareTest(_comm, Internal_Protocol.BACNET, External_Protocol.KNX))
            {
                form.Show();
                var rows = form.dgv_tests.Rows.Cast<DataGridViewRow>().ToList();
                // Column 1 lists the tests the gateway runs for the BACnet and KNX pair.
                Assert.Equal(new[] { "Front panel LEDs", "Ethernet port", "Real time clock", "KNX bus port" }, rows.Select(r => (string)r.Cells[1].Value));

                ((Button)Find(form, "b_testStart")).PerformClick();
                // Results arrive from the gateway after the click, so the test waits until every
                // result cell holds text.
                WaitFor(() => rows.All(r => r.Cells[2].Value is string));
                Assert.Equal(new[] { "OK", "OK", "ERR", "OK" }, rows.Select(r => (string)r.Cells[2].Value));
                Assert.Equal("Clock battery low", rows[2].Cells[3].Value);
            }
        }

        [Fact]
        public void HardwareTestSortedByDescriptionShowsEachResultOnItsTest()
        {
            ConnectGateway();
            using (var form = new frmHardwareTest(_comm, Internal_Protocol.BACNET, External_Protocol.KNX))
            {
                form.Show();
                // After sorting, the clock test moves from row 2 to row 3, and its ERR result and
                // note must follow it.
                form.dgv_tests.Sort(form.dgv_tests.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
                var rows = form.dgv_tests.Rows.Cast<DataGridViewRow>().ToList();
                Assert.Equal(new[] { "Ethernet port", "Front panel LEDs", "KNX bus port", "Real time clock" }, rows.Select(r => (string)r.Cells[1].Value));

                ((Button)Find(form, "b_testStart")).PerformClick();
                WaitFor(() => rows.All(r => r.Cells[2].Value is string));
                Assert.Equal(new[] { "OK", "OK", "OK", "ERR" }, rows.Select(r => (string)r.Cells[2].Value));
                Assert.Equal("Clock battery low", rows[3].Cells[3].Value);
            }
        }

        private void ConnectGateway()
        {
            _gateway = new Gateway(0, Path.Combine(Folder, "devices.txt"), "");
            _gateway.Start();
            var established = new ManualResetEventSlim();
            // The handler is added before connecting so an early event is not missed; the
            // connection counts only once the event arrives, within 5 seconds.
            _comm.ConnectionStablished += (s, e) => established.Set();
            Assert.Equal(ConnectionError.OK, _comm.ConnectIPTCP(IPAddress.Loopback.ToString(), _gateway.Port, "", out _));
            Assert.True(established.Wait(5000));
        }

        private static Control Find(Form form, string name)
        {
            // The search goes through nested containers, and Single fails the test if the name
            // matches no control or more than one.
            return form.Controls.Find(name, true).Single();
        }

        private static string[] VisibleModels(DataGridView grid)
        {
            // Rows hidden by the filters are left out; column 1 holds the model name.
            return grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => (string)r.Cells[1].Value).ToArray();
        }

        /// <summary>
        /// Runs the action while answering the dialogs it opens: the firmware offer is accepted, a
        /// message box is answered Yes (or OK).
        /// </summary>
        private static void Answering(Action action)
        {
            // A Windows Forms timer ticks on the UI thread whenever messages are pumped, as in a
            // modal dialog's own loop, so it can close dialogs the action is blocked on; disposing
            // it stops the answers.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // The firmware offer is accepted and message boxes answered Yes; any other
                        // modal form is left open.
                        if (form is frmFirmwareUpdate)
                            form.DialogResult = DialogResult.OK;
                        else if (form.GetType().Name.Contains("MessageBox"))
                            form.DialogResult = DialogResult.Yes;
                    }
                };
                timer.Start();
                action();
            }
        }

    }
}
