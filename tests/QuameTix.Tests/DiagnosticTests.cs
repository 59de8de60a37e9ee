/*
 * Tests for the diagnostic windows, each driving real WinForms controls the way a user would. It
 * covers the list's filter, the console's log file, the signal grid talking to a local Gateway,
 * each side's trace and comms box, and the dock layouts. The private helpers at the end support
 * these tests: they connect to the gateway, build a small project, click through reflection,
 * snapshot list lines and fill the filter dialog while it is open. Work done on background threads
 * is awaited with WaitFor rather than checked at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GatewayStandIn;
using JalvirixComm;
using JalvirixComm.Enums;
using QuameTix.Common_classes.Models;
using QuameTix.Forms.Controls;
using QuameTix.Projects;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    public class DiagnosticTests
    {
        [Fact]
        public void FilterShowsOnlyTheMatchingLines()
        {
            using (var list = new DiagnosticListBox())
            {
                // Both lines go in before any filter is set, so the filter set next must act on
                // lines already listed.
                list.AddNewItemToListBox(Tuple.Create("1FV:CMD:OK", MessageCategory.MSG_RX), true);
                list.AddNewItemToListBox(Tuple.Create("INFO?", MessageCategory.MSG_TX), true);

                // The plain-text pattern is lower case, yet it must match "1FV:CMD:OK", so this
                // also checks that matching ignores case.
                ConfigureFilter(list, "cmd:ok", false);
                Assert.Equal(new[] { "1FV:CMD:OK" }, Lines(list));

                // Lines added after the filter is set pass through it too: the CMD:OK line is
                // shown and "END" is kept out.
                list.AddNewItemToListBox(Tuple.Create("1MD:CMD:OK", MessageCategory.MSG_RX), false);
                list.AddNewItemToListBox(Tuple.Create("END", MessageCategory.MSG_RX), false);
                Assert.Equal(new[] { "1FV:CMD:OK", "1MD:CMD:OK" }, Lines(list));

                // A new filter replaces the old one over every stored line, so "INFO?", hidden
                // until now, comes back and both CMD:OK lines go.
                ConfigureFilter(list, "^INFO", true);
                Assert.Equal(new[] { "INFO?" }, Lines(list));
            }
        }

        [Fact]
        public void HighlightAfterFilterShowsEveryLineAgain()
        {
            using (var list = new DiagnosticListBox())
            {
                list.AddNewItemToListBox(Tuple.Create("1FV:CMD:OK", MessageCategory.MSG_RX), true);
                list.AddNewItemToListBox(Tuple.Create("INFO?", MessageCategory.MSG_TX), true);
                ConfigureFilter(list, "cmd:ok", false);
                Assert.Equal(new[] { "1FV:CMD:OK" }, Lines(list));

                // Switching the same pattern to highlight mode must bring the hidden "INFO?" line
                // back.
                ConfigureFilter(list, "cmd:ok", false, "Highlight them");
                Assert.Equal(new[] { "1FV:CMD:OK", "INFO?" }, Lines(list));
            }
        }

        [Fact]
        public void ConsoleLinesGoToTheLogFileWithTheirDirection()
        {
            // Each run uses its own temporary folder, so the log file starts empty.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            var log = new JalvirixCommLog(folder, "project.ibox", "BACnet", "KNX");
            using (var console = new frmDiagnosticConsole(log))
            {
                // Written before logging is enabled, so it must not reach the file.
                console.WriteInformation("before", true);
                // Enabling writes its own "----LOG ENABLED----" marker, which is the first line
                // expected in the file.
                console.EnableLogs();
                // The second argument picks the direction shown in the file: true gives MSG_TX and
                // false gives MSG_RX, as the expected lines show.
                console.WriteInformation("INFO?", true);
                console.WriteInformation("END", false);
                string file = Path.Combine(folder, "project_comm.log");
                // Polls every 100 ms for up to 50 tries, about five seconds, until the file holds
                // the three expected lines, because they may reach the file after the calls
                // return.
                for (int i = 0; i < 50 && (!File.Exists(file) || File.ReadAllLines(file).Length < 3); i++)
                    System.Threading.Thread.Sleep(100);
                console.DisableLogs();
                // Written after logging is disabled, so the file must still end with "END".
                console.WriteInformation("after", false);
            }

            string[] lines = File.ReadAllLines(Path.Combine(folder, "project_comm.log"));
            Directory.Delete(folder, true);
            // Each line is cut at its first '[', so whatever comes before it is ignored and only
            // the source, direction and text are compared.
            Assert.Equal(new[] { "[Console] MSG_TX ----LOG ENABLED----", "[Console] MSG_TX INFO?", "[Console] MSG_RX END" },
                lines.Select(l => l.Substring(l.IndexOf('['))));
        }

        [Fact]
        public void SignalValuesComeFromTheGatewaysChangeOfValueLines()
        {
            ConnectedToGateway(comm =>
            {
                using (var window = new frmDiagnosticSignals(SignalsProject(), comm))
                {
                    window.Show();
                    // The colour threads must be running for the highlight checked below to appear
                    // and then clear.
                    window.StartChangeColorThread();
                    try
                    {
                        DataGridView grid = window.dgv_signals;
                        // Only the active signal is on the gateway; its Modbus value is at 1, its KNX value at 2.
                        Assert.Equal(new object[] { 1 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                        DataGridViewCell modbus = grid.Rows[0].Cells[1];

                        // A value typed in goes to the gateway, whose change of value colours the cell for a moment.
                        grid.CurrentCell = modbus;
                        // BeginEdit and EndEdit go through the grid's own edit path, so the value
                        // is committed as a typed value would be.
                        Assert.True(grid.BeginEdit(false));
                        grid.EditingControl.Text = "21.5";
                        Assert.True(grid.EndEdit());
                        WaitFor(() => modbus.Style.BackColor == JalvirixColors.DIAGNOSTIC_HIGHLIGHT_BACKCOLOR);
                        // The highlight must fade back to no colour, which shows the restore side
                        // of the colour threads also works.
                        WaitFor(() => modbus.Style.BackColor == Color.Empty);

                        // Cleared, then asked for: the gateway's answers fill both sides.
                        window.ClearValues();
                        // The cell is read from the grid again after clearing, so the check uses
                        // the current row and not the one held before.
                        modbus = grid.Rows[0].Cells[1];
                        Assert.Null(modbus.Value);
                        window.flowLayoutPanel1.Controls.OfType<Button>().Single(b => b.Text == "Refresh").PerformClick();
                        // Both cells are compared with Equals on the expected strings, so a null
                        // value while waiting just means not yet.
                        WaitFor(() => "21.5".Equals(grid.Rows[0].Cells[1].Value) && "0".Equals(grid.Rows[0].Cells[2].Value));
                    }
                    finally
                    {
                        // The colour threads call into the window: it goes only once they have ended.
                        window.ForceStopRefreshValues();
                        // Setting this flag asks both colour threads to end; the wait then holds
                        // the window open until both report they have stopped.
                        window.StopChangeColorThread = true;
                        WaitFor(() => !window.UpdateColorThreadRunning && !window.RestoreColorThreadRunning);
                    }
                }
            });
        }

        [Fact]
        public void ADoubleClickOnAKnxValueAsksTheKnxSideOfAModbusMasterProject()
        {
            // A KNX to Modbus master project, built with nothing loaded, so a device has to be
            // added through the external form below.
            ProjectKnxMbm project = new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, false);
            using (var form = (QuameTix.Protocols.MB.External.frmExternalMBM)project.LoadExternalForm())
            {
                project.LoadExternalConfigOptions(form);
                // The first tree node is selected and allowCreate set before the private add
                // handler is called by reflection, as a user's click on the add button would.
                form.tv_devices.SelectedNode = form.tv_devices.Nodes[0];
                form.allowCreate = true;
                form.GetType().GetMethod("b_addRTUDevice_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
            }
            // The device checked in the tree and a signal of it made active, as a user does.
            project.mExternal._rtuDevices[0].Enabled = true;
            project.CreateNewRow();
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string message), message);
            // Column 1 is the active checkbox of the row; UpdateObjectsFromRowInfo then copies the
            // edited row into the project's signal objects.
            rows[1].Cells[1].Value = true;
            project.UpdateObjectsFromRowInfo(rows[1], 1);
            ConnectedToGateway(comm =>
            {
                using (var window = new frmDiagnosticSignals(project, comm))
                {
                    window.Show();
                    window.StartChangeColorThread();
                    DataGridView grid = window.dgv_signals;
                    // OnCellDoubleClick is protected, so it is called by reflection on the last
                    // row's column 1, the KNX value cell.
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, grid.Rows.Count - 1) });
                    WaitFor(() => "0".Equals(grid.Rows[grid.Rows.Count - 1].Cells[1].Value));
                    // Only the KNX side was asked, so the Modbus cell must stay empty.
                    Assert.Null(grid.Rows[grid.Rows.Count - 1].Cells[2].Value);
                    window.StopChangeColorThread = true;
                    WaitFor(() => !window.UpdateColorThreadRunning && !window.RestoreColorThreadRunning);
                }
            });
        }

        /// <summary>Runs the test with a connection to a gateway stand-in of this machine.</summary>
        private static void ConnectedToGateway(Action<V6CommObject> test)
        {
            // The gateway reads its devices from devices.txt in the test output folder; the client
            // connects to the port it reports after Start.
            Gateway gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "");
            gateway.Start();
            V6CommObject comm = new V6CommObject();
            var established = new ManualResetEventSlim();
            // ConnectIPTCP returning OK is not enough on its own: the test waits up to five
            // seconds for this event before it runs.
            comm.ConnectionStablished += (s, e) => established.Set();
            try
            {
                Assert.Equal(ConnectionError.OK, comm.ConnectIPTCP(IPAddress.Loopback.ToString(), gateway.Port, "", out _));
                Assert.True(established.Wait(5000));
                test(comm);
            }
            finally
            {
                // Disconnecting before stopping the gateway ends the connection from the client
                // side first, whether the test passed or failed.
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void EachSidesTraceShowsItsLinesAndSendsItsCommands()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            var log = new JalvirixCommLog(folder, "project.ibox", "Modbus", "KNX");
            var internalSide = new frmDiagnosticInternal(log);
            var externalSide = new frmDiagnosticExternal(log);
            var sent = new List<string>();
            bool answer = true;
            // Each handler records the command with a side prefix so the order across both windows
            // can be checked, and it returns answer as the gateway's reply.
            internalSide.SendCommandRequestWithPrefix += (s, e) => { sent.Add("0MBS:" + s); return answer; };
            externalSide.SendCommandRequestWithPrefix += (s, e) => { sent.Add("1KNX:" + s); return answer; };
            foreach (DockContent side in new DockContent[] { internalSide, externalSide })
            {
                using (side)
                {
                    side.Show();
                    // dynamic reaches members that both window types have but DockContent lacks.
                    dynamic window = side;
                    window.StartTextBoxPrinter();
                    // Lines longer than 800 characters are cut on screen.
                    window.WriteInformation("0MBS:R:1=5", false);
                    // 1000 characters are written; the list shows the first 800 followed by "
                    // [...]".
                    window.WriteInformation(new string('x', 1000), true);
                    ListBox list = side.Controls.Find(side is frmDiagnosticInternal ? "lb_internalInfo" : "lb_externalInfo", true).OfType<ListBox>().Single();
                    // The printer thread adds lines on its own, so the test waits until both are
                    // listed.
                    WaitFor(() => list.Items.Count == 2);
                    Assert.Equal(new[] { "0MBS:R:1=5", new string('x', 800) + " [...]" }, Lines(list));

                    // The comms box ticks only when the gateway took its command.
                    CheckBox comms = side.Controls.Find("cb_comms", true).OfType<CheckBox>().Single();
                    answer = true;
                    // With the gateway accepting, the click ticks the box and sends COMMS=1.
                    Click(comms);
                    Assert.True(comms.Checked);
                    answer = false;
                    // This click sends COMMS=0, but the gateway refuses it, so the box must stay
                    // ticked.
                    Click(comms);
                    Assert.True(comms.Checked);

                    // The paint thread must end before the using block disposes the window it
                    // draws into.
                    window.stopThreadPaintBox = true;
                    WaitFor(() => !window.paintThreadRunning);
                }
            }
            // Each side sent exactly two commands, the internal side's first, because the windows
            // run one after the other.
            Assert.Equal(new[] { "0MBS:COMMS=1", "0MBS:COMMS=0", "1KNX:COMMS=1", "1KNX:COMMS=0" }, sent);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void EachLayoutFilePlacesTheDiagnosticWindowsInTheDockPanel()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            using (var form = new Form { Size = new Size(1000, 700) })
            {
                var panel = new DockPanel { Dock = DockStyle.Fill, DocumentStyle = DocumentStyle.DockingWindow, Theme = new VS2015LightTheme() };
                form.Controls.Add(panel);
                form.Show();
                var box = new frmDiagnosticBox();
                var log = new JalvirixCommLog(folder, "project.ibox", "Modbus", "KNX");
                var console = new frmDiagnosticConsole(log);
                // A null connection is enough here, since only docking is checked.
                var signals = new frmDiagnosticSignals(SignalsProject(), null);
                DockContent[] windows = { box, signals, console, new frmDiagnosticInternal(log), new frmDiagnosticExternal(log) };
                var boxStates = new List<DockState>();
                for (int n = 1; n <= 5; n++)
                {
                    foreach (IDockContent content in panel.Contents.ToList())
                        content.DockHandler.DockPanel = null;
                    panel.LoadFromXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "layouts", "layout_" + n + ".xml"),
                        persist => windows.FirstOrDefault(w => w.GetType().ToString() == persist));
                    // Lets queued layout messages run before the windows' states are checked.
                    Application.DoEvents();
                    Assert.All(windows, w => Assert.True(w.DockPanel == panel && w.Pane != null && !w.IsHidden, n + ": " + w.Name));
                    Assert.All(new DockContent[] { signals, console }, w => Assert.True(w.DockState == DockState.Document || w.DockState == DockState.DockBottom, n + ": " + w.Name));
                    boxStates.Add(box.DockState);
                }
                // Only the third layout puts the box on the left; the others dock it at the top.
                Assert.Equal(new[] { DockState.DockTop, DockState.DockTop, DockState.DockLeft, DockState.DockTop, DockState.DockTop }, boxStates.ToArray());
            }
            Directory.Delete(folder, true);
        }

        /// <summary>A Modbus slave to KNX project of two signals, the first one active.</summary>
        private static ProjectMBSKNX SignalsProject()
        {
            ProjectMBSKNX project = new ProjectMBSKNX(Internal_Protocol.MBS, External_Protocol.KNX, false);
            // An empty handler means the event has a subscriber while rows are built.
            project.UpdateSignalsGridView += (s, e) => { };
            project.CreateNewRow();
            project.CreateNewRow();
            List<DataGridViewRow> rows;
            string message;
            // The two new rows come back as grid rows; setting column 1 of the first and writing
            // it back makes that signal the only active one.
            Assert.True(project.PopulateSignalsGridView(out rows, out message));
            rows[0].Cells[1].Value = true;
            project.UpdateObjectsFromRowInfo(rows[0], 0);
            return project;
        }

        private static void Click(Control control)
        {
            // OnClick is protected and is called by reflection; on a CheckBox it flips Checked and
            // raises the control's click handling.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static IEnumerable<string> Lines(ListBox list)
        {
            // ToArray takes a snapshot, so later changes to the list do not alter what was
            // compared.
            return list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>Opens the list's filter dialog from its context menu and fills it in.</summary>
        private static void ConfigureFilter(DiagnosticListBox list, string text, bool regex, string mode = "Show only them")
        {
            // The menu click below is expected to open the dialog modally and return only once it
            // closes; this timer ticks inside that dialog's message loop and fills it in.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<frmFilterConfiguration>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    // Stopped as soon as the dialog is found, so it is filled in only once.
                    timer.Stop();
                    // Gathers the dialog's top-level controls and their direct children; controls
                    // nested deeper are not searched, and Single requires exactly one text box and
                    // one checkbox among them.
                    var controls = dialog.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).ToList();
                    controls.OfType<TextBox>().Single().Text = text;
                    controls.OfType<CheckBox>().Single().Checked = true;
                    controls.OfType<RadioButton>().Single(r => r.Text == mode).Checked = true;
                    controls.OfType<RadioButton>().Single(r => r.Text == (regex ? "Regular expression" : "Plain text")).Checked = true;
                    controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                };
                timer.Start();
                list.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Filter configuration").PerformClick();
            }
        }
    }
}
