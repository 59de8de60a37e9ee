using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GatewayStandIn;
using JalvirixComm;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The gateway jobs run from the main window: a new BACnet server - KNX project (the pair of the
    /// stand-in's application), connected over TCP to the gateway stand-in.
    /// </summary>
    public class MainWindowGatewayTests
    {
        private readonly Xunit.Abstractions.ITestOutputHelper _output;

        public MainWindowGatewayTests(Xunit.Abstractions.ITestOutputHelper output)
        {
            _output = output;
        }

        /// <summary>The text of a message box (which it draws and keeps in a field of its own).</summary>
        private static string Text(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        private static readonly List<string> Messages = new List<string>();

        /// <summary>The answer to saving a received project to a new file: No unless a test says Yes.</summary>
        private static DialogResult SaveReceived;

        /// <summary>The answer to a message box: Yes, but SaveReceived to saving a received project to a new file.</summary>
        private static DialogResult Answer(string message)
        {
            return message == Properties.Resources.message_downloadOKAsk ? SaveReceived : DialogResult.Yes;
        }

        /// <summary>
        /// The main window with a new project of the pair's template (BACnet-KNX unless named), its
        /// connection box set to the stand-in (running the pair's application under the licence given)
        /// and the connect button clicked. Message boxes are answered (their text kept in Messages);
        /// another modal window is handed to drive until it answers true.
        /// </summary>
        private static void WithConnectedProject(Action<frmMain, Gateway> job, Func<Form, bool> drive = null, string pair = "BACnet-KNX", string appName = "IBOX-BAC-KNX", string license = "1")
        {
            Messages.Clear();
            SaveReceived = DialogResult.No;
            string devices = Path.GetTempFileName();
            File.WriteAllText(devices, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")).Replace("appName=IBOX-BAC-KNX", "appName=" + appName).Replace("appLicense=1;", "appLicense=" + license + ";"));
            Gateway gateway = new Gateway(0, devices, "");
            File.Delete(devices);
            gateway.Start();
            var main = new frmMain();
            var driven = new List<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !driven.Contains(f)).ToList())
                    {
                        if (form.GetType().Name.Contains("MessageBox"))
                        {
                            Messages.Add(Text(form));
                            form.DialogResult = Answer(Text(form));
                        }
                        else if (drive != null)
                        {
                            driven.Add(form);
                            if (!drive(form))
                                driven.Remove(form);
                        }
                    }
                };
                timer.Start();
                try
                {
                    main.Show();
                    Application.DoEvents();
                    // The test host has no entry assembly by which the wizard finds its templates
                    // folder: the template, stamped with this edition's code, is handed to the path the edition's
                    // forced new project takes.
                    Call(main, "ForceCreateNewProject", EditionTemplate(pair));
                    Assert.Empty(Messages);
                    Find<RadioButton>(main, "rb_connectionIP").Checked = true;
                    Find<Control>(main, "tb_connectionDevice").Text = "127.0.0.1:" + gateway.Port;
                    Find<Control>(main, "tb_connectionPwd").Text = "";
                    V6CommObject comm = Field<V6CommObject>(main, "_mComm");
                    // Connect is clicked at once, while the discovery that opening the project started still runs.
                    Call(main, "b_connect_Click", null, EventArgs.Empty);
                    // As a user does, until the window says Connected (the link is up before the window has taken it in).
                    WaitFor(() => Find<Control>(main, "l_connected").Text == "Connected" || Messages.Count > 0);
                    Assert.Empty(Messages);
                    Assert.True(comm.Connected);
                    job(main, gateway);
                }
                finally
                {
                    CloseMainWindow(main);
                    gateway.Stop();
                }
            }
        }

        [Fact]
        public void ConnectByTcpShowsTheGatewayInformation()
        {
            WithConnectedProject((main, gateway) =>
            {
                WaitFor(() => Field<DataGridView>(main, "dgv_deviceInfo").Rows.Cast<DataGridViewRow>().Any(r => "StandIn".Equals(r.Cells[1].Value)));
            });
        }
   
        /// <summary>A user's click on a check box cell of the signals grid, which stays the current cell.</summary>
        private static void TickCell(DataGridView grid, DataGridViewCell cell, bool value)
        {
            grid.CurrentCell = cell;
            grid.BeginEdit(true);
            ((IDataGridViewEditingCell)cell).EditingCellFormattedValue = value;
            grid.EndEdit();
        }

        [Fact]
        public void ProjectSentFromTheMainWindowIsReceivedBackInItsPlace()
        {
            WithConnectedProject((main, gateway) =>
            {
                // A BACnet-DALI project (whose file this edition opens again) with one ECG and a description.
                var dali = (QuameTix.Protocols.DALI.External.frmExternalDali)Find<Panel>(main, "p_configExternal").Controls[0];
                dali.tv_devices.SelectedNode = dali.tv_devices.Nodes[0].Nodes[0];
                Call(dali, "b_addECG_Click", dali, EventArgs.Empty);
                Find<Control>(main, "tb_configPwd").Text = "admin";
                Find<Control>(main, "tb_projectDescription").Text = "Boiler room";
                Field<TabControl>(main, "ct_mainControlTab").SelectedTab = Field<TabPage>(main, "tp_signalsTab");
                Application.DoEvents();
                DataGridView grid = Field<DataGridView>(main, "dgv_signals");
                // The pair's own cell that a user edits: the template hides Active, which is shown first, as the columns window does.
                grid.Columns["Active"].Visible = true;
                DataGridViewCell active = grid.Rows[0].Cells["Active"];
                TickCell(grid, active, false);
                // Not in the temporary folder itself, where the received project is unzipped.
                string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "Plant." + JalvirixOem.ProjectExtension);
                main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
                Call(main, "b_send_Click", null, EventArgs.Empty);
                WaitFor(() => Messages.Count > 0);
                Assert.Equal(new[] { Properties.Resources.message_transferReconnect }, Messages);
                Assert.False(Field<V6CommObject>(main, "_mComm").Connected);

                // Edited again, the signal's Active box too, which is left current (as a click leaves it).
                Find<Control>(main, "tb_projectDescription").Text = "Plant room";
                TickCell(grid, active, true);
                Messages.Clear();
                Call(main, "b_connect_Click", null, EventArgs.Empty);
                WaitFor(() => Find<Control>(main, "l_connected").Text == "Connected");
                object sent = Field<object>(main, "mProject");
                Call(main, "b_receive_Click", null, EventArgs.Empty);
                // The project received is offered to open (No), then to replace the open one (Yes),
                // and is opened in its place.
                WaitFor(() => (Field<object>(main, "mProject") != sent && grid.Rows.Count > 0) || Messages.Count > 2);
                Assert.Equal(new[] { Properties.Resources.message_downloadOKAsk, Properties.Resources.message_replaceProject }, Messages);
                Assert.Equal("Boiler room", Find<Control>(main, "tb_projectDescription").Text);
                Directory.Delete(Path.GetDirectoryName(path), true);
            }, pair: "BACnet-DALI", appName: "SCY-1DALI");
        }

        [Fact]
        public void ReceiveStopsTheReplacedDiagnosticWindowsAndTheConsoleShowsTheNextAnswers()
        {
            WithConnectedProject((main, gateway) =>
            {
                // The project is sent (the gateway restarts), then received back in its place over a new link.
                Find<Control>(main, "tb_configPwd").Text = "admin";
                string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "Plant." + JalvirixOem.ProjectExtension);
                main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
                Call(main, "b_send_Click", null, EventArgs.Empty);
                WaitFor(() => Messages.Count > 0);
                Call(main, "b_connect_Click", null, EventArgs.Empty);
                WaitFor(() => Find<Control>(main, "l_connected").Text == "Connected");
                object[] replaced = new[] { "_frmDiagnosticConsole", "_frmDiagnosticInternal", "_frmDiagnosticExternal" }.Select(f => Field<object>(main, f)).ToArray();
                Call(main, "b_receive_Click", null, EventArgs.Empty);
                // The receive ends with the link closed; the replaced windows' paint threads have ended.
                WaitFor(() => Find<Control>(main, "l_connected").Text != "Connected" && !replaced.Any(w => ThreadRunning(w, "paintTextBoxThread")));
                Assert.NotSame(replaced[0], Field<Form>(main, "_frmDiagnosticConsole"));
                Call(main, "b_connect_Click", null, EventArgs.Empty);
                WaitFor(() => Find<Control>(main, "l_connected").Text == "Connected");
                Form console = Field<Form>(main, "_frmDiagnosticConsole");
                Find<ComboBox>(console, "cb_consoleText").Text = "HWTEST?";
                Call(console, "b_send_Click", null, EventArgs.Empty);
                WaitFor(() => Find<ListBox>(console, "lb_consoleInfo").Items.Cast<object>().Any(i => i.ToString() == "> HWTEST:LEDS;ETH;RTC;KNX"));
                Directory.Delete(Path.GetDirectoryName(path), true);
            }, pair: "BACnet-DALI", appName: "SCY-1DALI");
        }

        [Fact]
        public void ProjectReceivedToANewFileAfterTheGatewayIsDisconnectedReopensTheOpenProject()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string received = Path.Combine(folder, "Received." + JalvirixOem.ProjectExtension);
            WithConnectedProject((main, gateway) =>
            {
                Find<Control>(main, "tb_configPwd").Text = "admin";
                string path = Path.Combine(folder, "Plant." + JalvirixOem.ProjectExtension);
                main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
                Call(main, "b_send_Click", null, EventArgs.Empty);
                WaitFor(() => Messages.Count > 0);
                Call(main, "b_connect_Click", null, EventArgs.Empty);
                WaitFor(() => Find<Control>(main, "l_connected").Text == "Connected");
                object open = Field<object>(main, "mProject");
                SaveReceived = DialogResult.Yes;
                Call(main, "b_receive_Click", null, EventArgs.Empty);
                // The received project is saved to the new file, then the open one is opened again.
                WaitFor(() => Field<object>(main, "mProject") != open && Field<string>(main, "saveProjectPath") == path);
                Assert.True(File.Exists(received));
                Directory.Delete(folder, true);
            }, form =>
            {
                // The gateway is disconnected before the received project's file is chosen.
                Call(Application.OpenForms.OfType<frmMain>().First(), "b_disconnect_Click", null, EventArgs.Empty);
                ChooseFile(form, received);
                return true;
            }, pair: "BACnet-DALI", appName: "SCY-1DALI");
        }

        [Fact]
        public void ReceiveGoesOnWhenTheGatewayDoesNotAnswerItsInformationRequest()
        {
            // A gateway that answers the connection's information request but the receive's only 20 s later.
            string info = File.ReadLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")).First(l => l.StartsWith("gatewayName="));
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var reader = new StreamReader(client.GetStream());
                    var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    int infos = 0;
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        if (line.StartsWith("LOGIN"))
                            writer.WriteLine("LOGIN:OK");
                        else if (line == "INFO?")
                        {
                            if (infos++ > 0)
                                Thread.Sleep(20000);
                            writer.WriteLine(info + "\r\nEND");
                        }
                    }
                }
            }) { IsBackground = true }.Start();
            WithConnectedProject((main, gateway) =>
            {
                Find<Control>(main, "tb_connectionDevice").Text = "127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
                Call(main, "b_connect_Click", null, EventArgs.Empty);
                WaitFor(() => Find<Control>(main, "l_connected").Text == "Connected");
                main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, Path.Combine(Path.GetTempPath(), "Plant." + JalvirixOem.ProjectExtension));
                var watch = System.Diagnostics.Stopwatch.StartNew();
                Call(main, "b_receive_Click", null, EventArgs.Empty);
                Assert.True(watch.ElapsedMilliseconds < 15000);
            });
            listener.Stop();
        }

        [Fact]
        public void ConsoleCommandsAndTheGatewaysAnswersShowInTheDiagnosticTraces()
        {
            WithConnectedProject((main, gateway) =>
            {
                Form console = Field<Form>(main, "_frmDiagnosticConsole");
                Control internalSide = Field<Control>(main, "_frmDiagnosticInternal");
                // A command typed in the console: the internal side's value, and the gateway's tests.
                foreach (string command in new[] { "0BS:0000000A=5", "HWTEST?" })
                {
                    Find<ComboBox>(console, "cb_consoleText").Text = command;
                    Call(console, "b_send_Click", null, EventArgs.Empty);
                }
                ListBox consoleLines = Find<ListBox>(console, "lb_consoleInfo");
                ListBox internalLines = Find<ListBox>(internalSide, "lb_internalInfo");
                // Each answer goes to the trace of its side: the internal side's to its own, the rest to the console.
                Func<ListBox, string[]> lines = list => list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                WaitFor(() => lines(internalLines).Contains("> 0BS:0000000A=5") && lines(consoleLines).Contains("> HWTEST:LEDS;ETH;RTC;KNX"));
                Assert.Contains("< HWTEST?", lines(consoleLines));
                Assert.DoesNotContain("> 0BS:0000000A=5", lines(consoleLines));
            });
        }
   
        [Fact]
        public void DiscoveryWindowListsTheGatewaysThatAnswer()
        {
            // The stand-in listens where the test's config file sends the discovery.
            var gateway = new Gateway(int.Parse(ConfigurationManager.AppSettings["GatewayDiscoverAddress"].Split(':')[1]), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "");
            frmMain main = null;
            try
            {
                gateway.Start();
                main = new frmMain();
                main.Show();
                Application.DoEvents();
                Call(main, "link_donwloadProject_LinkClicked", null, null);
                Form discover = Field<Form>(main, "_frmDiscover");
                Assert.True(discover.Visible);
                Assert.Equal(new[] { "StandIn" }, Find<ListBox>(discover, "lb_devices").Items.Cast<string>());
            }
            finally
            {
                if (main != null)
                    CloseMainWindow(main);
                gateway.Stop();
            }
        }

        /// <summary>
        /// The answer to a file dialog (which may run on another thread): the path typed in and its
        /// open or save button pressed, on the dialog's own thread.
        /// </summary>
        internal static void ChooseFile(Form dialog, string path)
        {
            object owner = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            var name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            var button = (Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            dialog.BeginInvoke(new Action(() => { name.Text = path; button.PerformClick(); }));
        }

        [Fact]
        public void ProjectGotFromADiscoveredGatewayOpensInTheMainWindow()
        {
            // The discovery window connects to the gateway it lists on the telnet port.
            string devices = Path.GetTempFileName();
            File.WriteAllText(devices, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")).Replace("appName=IBOX-BAC-KNX", "appName=SCY-1DALI"));
            var device = new Gateway(23, devices, "");
            var discovery = new Gateway(int.Parse(ConfigurationManager.AppSettings["GatewayDiscoverAddress"].Split(':')[1]), devices, "");
            File.Delete(devices);
            try
            {
                device.Start();
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                _output.WriteLine("Port 23 cannot be bound here (" + ex.Message + "): not run.");
                return;
            }
            discovery.Start();
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var main = new frmMain();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // The gateway holds a BACnet-DALI project named Plant.
                string project = Path.Combine(folder, "Plant." + JalvirixOem.ProjectExtension);
                File.WriteAllText(project, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "BACnet-DALI.tmpl")).Replace("ProjectName=\"BACnet-DALI\"", "ProjectName=\"Plant\""));
                byte[] xbl = XBLParser.Serialize(new XblNode(JalvirixXBL.TAG_LENGTH, 4, new byte[] { 0, 0, 0, 6 }));
                byte[] zip = JalvirixXBL.CompressProjectFile(project, Path.GetFileName(project));
                var comm = new V6CommObject();
                var kept = new ManualResetEventSlim();
                comm.CompleteSentOK += (s, e) => kept.Set();
                comm.ConnectIPTCP("127.0.0.1", 23, "", out _);
                WaitFor(() => comm.Connected);
                comm.SendCompleteFile(xbl.Concat(zip).ToArray(), "Plant", "", zip.Length);
                Assert.True(kept.Wait(5000));
                comm.Disconnect();
                File.Delete(project);

                string savePath = Path.Combine(folder, "Received." + JalvirixOem.ProjectExtension);
                var messages = new List<string>();
                bool saved = false;
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (form.GetType().Name.Contains("MessageBox"))
                        {
                            messages.Add(Text(form));
                            form.DialogResult = DialogResult.OK;
                        }
                        else if (form.GetType().Name == "DialogForm" && !saved)
                        {
                            saved = true;
                            ChooseFile(form, savePath);
                        }
                    }
                };
                timer.Start();
                try
                {
                    main.Show();
                    Application.DoEvents();
                    Call(main, "link_donwloadProject_LinkClicked", null, null);
                    var discover = Field<frmDiscover>(main, "_frmDiscover");
                    var opened = new ManualResetEventSlim();
                    // Raised on the gateway reader's thread after the main window has opened the project.
                    discover.CreateProject += (s, e) => opened.Set();
                    Find<ListBox>(discover, "lb_devices").SelectedIndex = 0;
                    Find<Button>(discover, "b_getProject").PerformClick();
                    WaitFor(() => opened.IsSet);
                    Assert.Equal(new[] { Properties.Resources.message_downloadOK }, messages);
                    Assert.Equal("Plant", Find<Control>(main, "tb_projectName").Text);
                    Assert.Equal(savePath, Field<string>(main, "saveProjectPath"));
                    Assert.True(File.Exists(savePath));
                    Assert.False(discover.Visible);
                }
                finally
                {
                    CloseMainWindow(main);
                    device.Stop();
                    discovery.Stop();
                    Directory.Delete(folder, true);
                    // The discovery window leaves the checks of cross-thread calls on; the next
                    // test starts as the program does.
                    Control.CheckForIllegalCrossThreadCalls = false;
                }
            }
        }

        [Fact]
        public void FirmwareChosenInTheFirmwareWindowIsSentOverTheMainWindowsConnection()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string firmware = Path.Combine(folder, "IBOX-BAC-KNX_1.1.0.0.bin");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "files", "IBOX-BAC-KNX_1.1.0.0.bin"), firmware);
            Form window = null;
            // With cross-thread calls checked, as they are after a project got from the discovery window.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                WithConnectedProject((main, gateway) =>
                {
                    ToolStripMenuItem menu = Field<ToolStripMenuItem>(main, "ts_firmware");
                    menu.PerformClick();
                    Assert.NotNull(window);
                    Assert.Equal(DialogResult.OK, window.DialogResult);
                    Assert.Equal(new[] { Properties.Resources.firmware_caution }, Messages.Take(1));
                    Assert.False(Field<V6CommObject>(main, "_mComm").Connected);
                    // The main window shows the link closed, and connects again.
                    Assert.Equal("Not connected", Find<Control>(main, "l_connected").Text);
                    Assert.True(Find<Control>(main, "b_connect").Enabled);
                    Call(main, "b_connect_Click", null, EventArgs.Empty);
                    WaitFor(() => Find<Control>(main, "l_connected").Text == "Connected");
                }, form =>
                {
                    if (form is frmFirmware)
                    {
                        // The file is browsed for, then sent; a window still open after 20 s is closed (the test fails).
                        window = form;
                        var guard = new System.Windows.Forms.Timer { Interval = 20000 };
                        guard.Tick += (s, e) => { guard.Dispose(); if (!form.IsDisposed) form.Close(); };
                        guard.Start();
                        form.BeginInvoke(new Action(() =>
                        {
                            Find<Button>(form, "b_browseFirmware").PerformClick();
                            Find<Button>(form, "b_sendFirmware").PerformClick();
                        }));
                        return true;
                    }
                    if (form.GetType().Name != "DialogForm")
                        return false;
                    ChooseFile(form, firmware);
                    return true;
                });
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DiagnosticLogItemTurnsLoggingOnThenOff()
        {
            WithConnectedProject((main, gateway) =>
            {
                Field<TabControl>(main, "ct_mainControlTab").SelectedTab = Field<TabPage>(main, "tp_diagnosticTab");
                Application.DoEvents();
                ToolStripMenuItem item = Field<frmDiagnosticBox>(main, "_frmDiagnosticBox").enableLogsToolStripMenuItem;
                item.PerformClick();
                Assert.True(item.Checked);
                item.PerformClick();
                Assert.False(item.Checked);
                Assert.False(Field<JalvirixCommLog>(main, "mLog").isAutoLogMode);
            }, pair: "BACnet-DALI", appName: "SCY-1DALI");
        }

        [Fact]
        public void ConnectedGatewaysLicenseCommentShowsInTheDeviceInformation()
        {
            WithConnectedProject((main, gateway) =>
            {
                WaitFor(() => Field<DataGridView>(main, "dgv_deviceInfo").Rows.Cast<DataGridViewRow>().Any(r => Properties.Resources.cell_licenseComment.Equals(r.Cells[0].Value) && "Channel A".Equals(r.Cells[1].Value)));
            }, pair: "BACnet-DALI", appName: "SCY-1DALI", license: "64");
        }
    }
}
