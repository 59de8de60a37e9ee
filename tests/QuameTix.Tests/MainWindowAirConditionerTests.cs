using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GatewayStandIn;
using JalvirixComm;
using QuameTix.Enums;
using QuameTix.Projects;
using QuameTix.Protocols.FJ;
using QuameTix.Protocols.HS;
using QuameTix.Protocols.MD;
using QuameTix.Protocols.ME;
using QuameTix.Protocols.PA;
using QuameTix.Protocols.SM;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The air-conditioner bus pairs run from the main window: a new project from the wizard's
    /// template, its bus tab, the discovery through the gateway stand-in, the signals grid and
    /// the saved file.
    /// </summary>
    public class MainWindowAirConditionerTests
    {
        private static void Click(object form, string handler)
        {
            // The sender is null and the arguments are EventArgs.Empty, the pair a WinForms click
            // handler takes, so a handler such as b_connect_Click runs without a button being
            // pressed.
            Call(form, handler, null, EventArgs.Empty);
        }

        private static void WaitFor(Func<bool> done, int timeoutMs = 10000)
        {
            // Polls on the UI thread and pumps its message loop between checks, so that work
            // invoked from background threads can run and change the condition. Without DoEvents
            // the condition could never turn true here.
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Re-checks the condition after the deadline; on a timeout the failure lists every
            // message-box text collected so far.
            Assert.True(done(), string.Join(" | ", Messages));
        }

        /// <summary>
        /// Holds the text of every message box the timer answered. WithNewProject clears it first,
        /// so Assert.Empty(Messages) sees only the current test's boxes.
        /// </summary>
        private static readonly List<string> Messages = new List<string>();

        /// <summary>
        /// The main window with a new project made in its wizard from the named template, and a
        /// gateway stand-in it is connected to over TCP. Message boxes are answered Yes (their
        /// text kept in Messages); a modal window is handed to Driver until it answers true.
        /// </summary>
        private static void WithNewProject(string template, Action<frmMain, Form> job)
        {
            Messages.Clear();
            Gateway gateway = null;
            // A unique copy of the device list per test, deleted in the finally block.
            string devices = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            var main = new frmMain();
            // Modal windows the Driver has already finished with, so that they are not handed to
            // it again on later ticks while they close.
            var done = new List<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot because answering or closing a window changes
                    // Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !done.Contains(f)).ToList())
                    {
                        // Message boxes are recognised by their type name. Their private string
                        // fields are read by reflection, joined and trimmed to keep the caption
                        // and text together.
                        if (form.GetType().Name.Contains("MessageBox"))
                        {
                            Messages.Add(string.Join(" ", form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form))).Trim());
                            // Setting DialogResult closes the box, so every question is answered
                            // Yes.
                            form.DialogResult = DialogResult.Yes;
                        }
                        else if (Driver != null && Driver(form))
                            done.Add(form);
                    }
                };
                timer.Start();
                try
                {
                    main.Show();
                    Application.DoEvents();
                    // The wizard lists the templates beside the program's entry assembly, which
                    // the test host has not (its Load and Next button fail there): a wizard lists
                    // a folder of the pair's template, stamped with this edition's code, and the
                    // chosen row's file is opened as Next does.
                    string folder = Path.GetDirectoryName(EditionTemplate(template));
                    // The wizard's Load never runs here, so its private _templates list is given
                    // an empty list before LoadTemplateInformation adds one entry per file in the
                    // folder.
                    using (frmWizard wizard = new frmWizard())
                    {
                        typeof(frmWizard).GetField("_templates", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wizard, new List<TemplateProject>());
                        foreach (string file in Directory.GetFiles(folder))
                            Call(wizard, "LoadTemplateInformation", file);
                        Call(wizard, "LoadTemplates");
                        // Single fails the test if the template's row is missing or appears twice.
                        string chosen = wizard.dgv_templates.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).Single(x => x == template);
                        // The row's name maps to a file named name + ".tmpl" in the same folder.
                        Call(main, "ForceCreateNewProject", Path.Combine(folder, chosen + ".tmpl"));
                    }
                    // Any message box raised while the project was created fails the test here.
                    Assert.Empty(Messages);

                    // The gateway stand-in runs the application of the project's pair.
                    string app = "appName=" + Field<Project>(main, "mProject").CompatibilityID.ToString().Replace('_', '-') + ";";
                    File.WriteAllText(devices, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")).Replace("appName=IBOX-BAC-KNX;", app));
                    Stand = gateway = new Gateway(0, devices, "");
                    gateway.Start();

                    Find<RadioButton>(main, "rb_connectionIP").Checked = true;
                    // The port is read only after Start.
                    Find<Control>(main, "tb_connectionDevice").Text = "127.0.0.1:" + gateway.Port;
                    Find<Control>(main, "tb_connectionPwd").Text = "";
                    // The gateway discovery that the IP choice starts disconnects when it ends.
                    WaitFor(() => Field<Thread>(main, "discoverThread")?.IsAlive != true);
                    Click(main, "b_connect_Click");
                    // Once connected, the main window hands its link to the bus page.
                    Form page = (Form)Find<Panel>(main, "p_configExternal").Controls[0];
                    // Being connected is not enough; the job waits until the page also holds its
                    // own _mComm link.
                    WaitFor(() => Field<V6CommObject>(main, "_mComm").Connected && Field<V6CommObject>(page, "_mComm") != null);
                    job(main, page);
                }
                finally
                {
                    CloseMainWindow(main);
                    gateway?.Stop();
                    File.Delete(devices);
                }
            }
        }

        /// <summary>
        /// Returns true once it is done with a modal window; while it is null, only message boxes
        /// are answered.
        /// </summary>
        private static Func<Form, bool> Driver;

        private static Gateway Stand;

        // A scan's 500 ms timeout thread touches its window when it ends: the window stays open until then.
        private static bool ScanTimeoutRunning(Form form)
        {
            // GetField gives null for a window without a scanningTimeout field, which makes the
            // result false.
            Thread timeout = (Thread)form.GetType().GetField("scanningTimeout", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
            return timeout != null && timeout.IsAlive;
        }

        /// <summary>
        /// Clicks the bus page's discovery button; in the window it opens, starts the scan and
        /// saves once the grid lists the units found.
        /// </summary>
        private static void Discover(Form page, string button, string scan, string grid, int units)
        {
            // The Driver is called on each 50 ms tick while the discovery window is open. Its
            // first call starts the scan and returns false, so the window is driven again on later
            // ticks.
            bool started = false;
            string failed = null;
            DateTime end = DateTime.Now.AddSeconds(15);
            Driver = dialog =>
            {
                if (!started)
                {
                    started = true;
                    Click(dialog, scan);
                    return false;
                }
                // Later calls wait for three things: the expected row count, an enabled Save
                // button and no scan timeout thread still alive.
                int rows = Find<DataGridView>(dialog, grid).Rows.Count;
                if (rows != units || !Find<Control>(dialog, "b_save").Enabled || ScanTimeoutRunning(dialog))
                {
                    // After 15 s it gives up, but only once the timeout thread has ended. For
                    // example, 1 row where 2 are expected records "… lists 1 units" and closes the
                    // window.
                    if (DateTime.Now < end || ScanTimeoutRunning(dialog))
                        return false;
                    failed = dialog.GetType().Name + " lists " + rows + " units";
                    dialog.Close();
                    return true;
                }
                // A successful run saves, which closes the window and marks it done.
                Click(dialog, "b_save_Click");
                return true;
            };
            try
            {
                // The page's handler shows the window modally. Click therefore returns only after
                // the Driver has closed it, since the timer keeps ticking inside the modal loop.
                Click(page, button);
            }
            finally
            {
                // Cleared even on failure, so later modal windows are not driven by this scan's
                // delegate.
                Driver = null;
            }
            // started stays false when no modal window ever reached the Driver.
            Assert.True(started, string.Join(" | ", Messages));
            Assert.Null(failed);
        }

        /// <summary>
        /// The signals grid of the main window holds a row for each signal of the project.
        /// </summary>
        private static List<DataGridViewRow> Signals(frmMain main)
        {
            // Lets pending grid updates run before the rows are read.
            Application.DoEvents();
            return Find<DataGridView>(main, "dgv_signals").Rows.Cast<DataGridViewRow>().ToList();
        }

        /// <summary>
        /// Saves the project from the main window and reads the file into a new project of the
        /// pair, as the parser does.
        /// </summary>
        private static T SavedAndRead<T>(frmMain main, T read) where T : Project
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            // The target file is put into the private saveProjectPath before SaveConfiguration,
            // which must report success.
            main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
            Assert.True((bool)Call(main, "SaveConfiguration"));
            XmlDocument file = new XmlDocument();
            file.Load(path);
            File.Delete(path);
            // The read project receives the same two nodes the file holds, internal side first.
            read.ParseInternalProtocol(file.SelectSingleNode("/Project/InternalProtocol"));
            read.ParseExternalProtocol(file.SelectSingleNode("/Project/ExternalProtocol"));
            return read;
        }

        [Fact]
        public void SmUnitsDiscoveredThroughTheMainWindowsGatewayMakeTheSignalsAndAreSaved()
        {
            WithNewProject("BACnet-Samsung", (main, page) =>
            {
                ProjectBacnetSm project = Assert.IsType<ProjectBacnetSm>(Field<Project>(main, "mProject"));
                Discover(page, "b_discoverUnits_Click", "b_scanStart_Click", "dgv_units", 2);
                // Discovery enables exactly units 0 and 1, and the grid gets one row per BACnet
                // object.
                Assert.Equal(new[] { 0, 1 }, project.mExternal._unitList.Where(u => u.enabled).Select(u => u.idx));
                Assert.Equal(project.mInternal.BacObjects.Count, Signals(main).Count);
                ((frmExternalSM)page).cb_temperatureMode.SelectedIndex = 1;

                // Index 1 of cb_temperatureMode, set just before saving, must come back as
                // FAHRENHEIT.
                ProjectBacnetSm read = SavedAndRead(main, new ProjectBacnetSm(Internal_Protocol.BACNET, External_Protocol.SM, false));
                Assert.Equal(SMTemperatureMode.FAHRENHEIT, read.mExternal.temperatureMode);
                // Unit 1 is formatted as "type outdoor/indoor" and must read type EHS, outdoor 1,
                // indoor 4.
                Assert.Equal("EHS 1/4", read.mExternal._unitList[1].type + " " + read.mExternal._unitList[1].outdoorUnit + "/" + read.mExternal._unitList[1].indoorUnit);
                Assert.Equal(project.mInternal.BacObjects.Count, read.mInternal.BacObjects.Count);
            });
        }

        [Fact]
        public void MdUnitsDiscoveredOnALineThroughTheMainWindowsGatewayMakeTheSignalsAndAreSaved()
        {
            WithNewProject("BACnet-Midea", (main, page) =>
            {
                ProjectBACnetMD project = Assert.IsType<ProjectBACnetMD>(Field<Project>(main, "mProject"));
                // The unit grid already has 64 rows before any scan.
                Assert.Equal(64, Find<DataGridView>(page, "dgv_units").RowCount);
                Discover(page, "b_discoverUnits_Click", "b_scanStart_Click", "dgv_units", 2);
                Assert.Equal(new[] { "WALL_MOUNTED 3", "CASSETE_4WAY 10" }, project.mExternal._linesList[0].UnitsList.Where(u => u.Enabled).Select(u => u.Type + " " + u.IUAddress));
                Assert.True(project.mInternal.BacObjects.Count > 0);
                Assert.Equal(project.mInternal.BacObjects.Count, Signals(main).Count);

                ProjectBACnetMD read = SavedAndRead(main, new ProjectBACnetMD(Internal_Protocol.BACNET, External_Protocol.MD, false));
                Assert.Equal(new[] { 3, 10 }, read.mExternal._linesList[0].UnitsList.Where(u => u.Enabled).Select(u => u.IUAddress));
                Assert.Equal(project.mInternal.BacObjects.Count, read.mInternal.BacObjects.Count);
            });
        }

        /// <summary>
        /// A signal renamed in the grid takes its generated name again, shown in the grid right
        /// after the automatic BACnet names are ticked.
        /// </summary>
        [Theory]
        [InlineData("BACnet-Midea")]
        [InlineData("BACnet-Samsung")]
        public void AutomaticBacnetNamesTickedShowInTheGridAtOnce(string template)
        {
            WithNewProject(template, (main, page) =>
            {
                Discover(page, "b_discoverUnits_Click", "b_scanStart_Click", "dgv_units", 2);
                // The Name column is found by its header text, so the test does not depend on
                // column order.
                int name = Find<DataGridView>(main, "dgv_signals").Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Name").Index;
                MainWindowPrtLonAsciiTests.EditCell(main, 0, name, "Hall on/off");
                Assert.Equal("Hall on/off", Signals(main)[0].Cells[name].Value);
                Find<CheckBox>(main, "cb_autoBacName").Checked = true;
                // Ticking the box alone must replace the name typed in row 0 with the generated
                // one.
                Assert.Equal("On/Off (all units)", Signals(main)[0].Cells[name].Value);
            });
        }

        [Fact]
        public void MeGroupsDiscoveredThroughTheMainWindowsGatewayMakeTheRegistersAndAreSaved()
        {
            WithNewProject("Modbus-Mitsubishi", (main, page) =>
            {
                ProjectMbsMe project = Assert.IsType<ProjectMbsMe>(Field<Project>(main, "mProject"));
                TreeView controllers = Find<TreeView>(page, "tv_g50");
                // Group discovery works on the selected controller node, so the first node is
                // selected before the scan.
                controllers.SelectedNode = controllers.Nodes[0];
                Discover(page, "b_scanGroups_Click", "b_scanStart_Click", "dgv_groups", 2);
                Assert.Equal(new[] { 0, 1 }, project.mExternal._g50List[0].groups.Where(g => g.enabled).Select(g => g.idx));
                // At least one generated object belongs to group 1.
                Assert.Contains(project.mExternal._meObjects, x => x.groupID == 1);
                Assert.Equal(project.mInternal.MbsObjects.Count, Signals(main).Count);

                ProjectMbsMe read = SavedAndRead(main, new ProjectMbsMe(Internal_Protocol.MBS, External_Protocol.ME, false));
                Assert.Equal(new[] { 0, 1 }, read.mExternal._g50List[0].groups.Where(g => g.enabled).Select(g => g.idx));
                // Register addresses are compared in order, so the order must also survive the
                // round trip.
                Assert.Equal(project.mInternal.MbsObjects.Select(x => x.address), read.mInternal.MbsObjects.Select(x => x.address));
            });
        }

        /// <summary>
        /// Send of a KNX-Mitsubishi project with two groups builds its configuration file, which
        /// the gateway receives.
        /// </summary>
        [Fact]
        public void KnxMeProjectWithTwoGroupsIsSentToTheGateway()
        {
            WithNewProject("KNX-Mitsubishi", (main, page) =>
            {
                TreeView controllers = Find<TreeView>(page, "tv_g50");
                controllers.SelectedNode = controllers.Nodes[0];
                Discover(page, "b_scanGroups_Click", "b_scanStart_Click", "dgv_groups", 2);
                // The send needs a configuration password in this box.
                Find<Control>(main, "tb_configPwd").Text = "admin";
                // Send saves the project first.
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
                // Because Send saves first, the save goes to a temporary file removed afterwards.
                main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
                Click(main, "b_send_Click");
                // Waits for the first answered message box; the reconnect-after-transfer text must
                // be the only one.
                WaitFor(() => Messages.Count > 0);
                File.Delete(path);
                Assert.Equal(new[] { Properties.Resources.message_transferReconnect }, Messages);
                Assert.True(Field<Dictionary<string, byte[]>>(Stand, "_files").ContainsKey("SENDCFG"));
            });
        }

        [Fact]
        public void FjUnitsDiscoveredThroughTheMainWindowsGatewayMakeTheSignalsAndAreSaved()
        {
            WithNewProject("KNX-Fujitsu", (main, page) =>
            {
                ProjectKnxFj project = Assert.IsType<ProjectKnxFj>(Field<Project>(main, "mProject"));
                // This page uses a different scan handler and grid name from the other bus pages.
                Discover(page, "b_discoverUnits_Click", "b_scan_Click", "dgv_airUnits", 2);
                ExternalFJ bus = (ExternalFJ)project.mExternal;
                // Each unit is formatted "refrigID unitID isIndoor": unit 0 is not indoor and unit
                // 1 is, both on refrigerant 0.
                Assert.Equal(new[] { "0 0 False", "0 1 True" }, bus._airUnits.Select(u => u.refrigID + " " + u.unitID + " " + u.isIndoor));
                Assert.True(project.mInternal._knxObjects.Count > 0);
                Assert.Equal(project.mInternal._knxObjects.Count, Signals(main).Count);

                ProjectKnxFj read = SavedAndRead(main, new ProjectKnxFj(Internal_Protocol.KNX_HVAC, External_Protocol.FUJITSU, false));
                Assert.Equal(2, ((ExternalFJ)read.mExternal)._airUnits.Count);
                Assert.Equal(project.mInternal._knxObjects.Select(x => x.Description), read.mInternal._knxObjects.Select(x => x.Description));
            });
        }

        [Fact]
        public void HitachiUnitsDiscoveredThroughTheMainWindowsGatewayMakeTheObjectsAndAreSaved()
        {
            WithNewProject("BACnet-Hitachi", (main, page) =>
            {
                ProjectBacnetHs project = Assert.IsType<ProjectBacnetHs>(Field<Project>(main, "mProject"));
                Discover(page, "b_discoverUnits_Click", "b_scanStart_Click", "dgv_units", 1);
                ExternalHs bus = (ExternalHs)project.mExternal;
                Assert.Equal(new[] { "1/4" }, bus._unitList.Where(u => u.enabled).Select(u => u.outdoorUnit + "/" + u.indoorUnit));
                Assert.True(project.mInternal.BacObjects.Count > 0);
                Assert.Equal(project.mInternal.BacObjects.Count, Signals(main).Count);

                ProjectBacnetHs read = SavedAndRead(main, new ProjectBacnetHs(Internal_Protocol.BACNET, External_Protocol.HITACHI, false));
                Assert.Equal(new[] { "1/4" }, ((ExternalHs)read.mExternal)._unitList.Where(u => u.enabled).Select(u => u.outdoorUnit + "/" + u.indoorUnit));
                Assert.Equal(project.mInternal.BacObjects.Select(x => x.Name), read.mInternal.BacObjects.Select(x => x.Name));
            });
        }

        [Fact]
        public void PaUnitsDiscoveredThroughTheMainWindowsGatewayMakeTheRegistersAndAreSaved()
        {
            WithNewProject("Modbus-Panasonic", (main, page) =>
            {
                ProjectMBSPA project = Assert.IsType<ProjectMBSPA>(Field<Project>(main, "mProject"));
                ((frmExternalPA)page).nb_line.Value = 1;
                // The discovery runs after nb_line is set to 1.
                Discover(page, "b_discoverUnits_Click", "b_scanStart_Click", "dgv_units", 2);
                ExternalPA bus = (ExternalPA)project.mExternal;
                // Each unit is formatted "outdoor/indoor type", e.g. "1/2 ERV" for the second
                // unit.
                Assert.Equal(new[] { "0/0 IU", "1/2 ERV" }, bus._unitList.Where(u => u.enabled).Select(u => u.outdoorUnit + "/" + u.indoorUnit + " " + u.type));
                Assert.True(project.mInternal.MbsObjects.Count > 0);
                Assert.Equal(project.mInternal.MbsObjects.Count, Signals(main).Count);

                ProjectMBSPA read = SavedAndRead(main, new ProjectMBSPA(Internal_Protocol.MBS, External_Protocol.PA, false));
                // The ERV type of unit 1 must survive the save and the parse.
                Assert.Equal(PAUnitType.ERV, ((ExternalPA)read.mExternal)._unitList[1].type);
                Assert.Equal(project.mInternal.MbsObjects.Select(x => x.address), read.mInternal.MbsObjects.Select(x => x.address));
            });
        }
    }
}
