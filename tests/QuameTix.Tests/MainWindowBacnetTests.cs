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
using QuameTix.Projects;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
using QuameTix.Protocols.BAC.Internal;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The BACnet pairs run from the main window: a new project from the wizard's template, the
    /// BACnet server, router and client tabs and their windows, the saved file, and the gateway
    /// stand-in the window is connected to.
    /// </summary>
    public class MainWindowBacnetTests
    {
        private static void WaitFor(Func<bool> done, int timeoutMs = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        private static string Texts(Control control)
        {
            return (control.Text + " " + string.Join(" ", control.Controls.Cast<Control>().Select(Texts))).Trim();
        }

        private static readonly List<string> Messages = new List<string>();

        /// <summary>
        /// The main window with a new project of the named template, connected over TCP to a
        /// gateway stand-in that runs the pair's application (appName), which the main window
        /// checks. Message boxes are answered Yes (their text kept in Messages); another modal
        /// window is handed to drive, once, after the timer's tick, until it answers true.
        /// </summary>
        private static void WithNewProject(string template, string appName, Action<frmMain> job, Func<Form, bool> drive = null)
        {
            Messages.Clear();
            string devices = Path.GetTempFileName();
            File.WriteAllText(devices, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")).Replace("appName=IBOX-BAC-KNX", "appName=" + appName));
            Gateway gateway = new Gateway(0, devices, "");
            File.Delete(devices);
            gateway.Start();
            var main = new frmMain();
            var done = new List<Form>();
            Exception error = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => (f.Modal || f.Text == "Open file") && f.Visible && !done.Contains(f)).ToList())
                    {
                        if (form.GetType().Name.Contains("MessageBox"))
                        {
                            Messages.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string ?? Texts(form));
                            form.DialogResult = DialogResult.Yes;
                        }
                        else if (drive != null)
                        {
                            // Driven after the tick, once a window: a dialog it opens runs its own
                            // loop, in which the timer goes on ticking only when its tick is over.
                            done.Add(form);
                            form.BeginInvoke((Action)(() =>
                            {
                                try
                                {
                                    if (!drive(form))
                                        done.Remove(form);
                                }
                                catch (Exception ex)
                                {
                                    error = error ?? ex;
                                    form.Close();
                                }
                            }));
                        }
                    }
                };
                timer.Start();
                try
                {
                    main.Show();
                    Application.DoEvents();
                    // The main window opens the template the wizard gives (b_wizardNext_Click) or the
                    // edition forces (ForceCreateNewProject), from the templates folder beside the
                    // program; the test host has no entry assembly to find that folder by (so its
                    // wizard lists nothing), and the template, stamped with this edition's code, is handed to the
                    // second path.
                    Call(main, "ForceCreateNewProject", EditionTemplate(template));
                    Assert.Empty(Messages);

                    Find<RadioButton>(main, "rb_connectionIP").Checked = true;
                    // A gateway the discovery finds on this machine fills the address when it is
                    // listed: the discovery ends before the stand-in's address is typed.
                    WaitFor(() => Field<Thread>(main, "discoverThread")?.IsAlive != true);
                    Application.DoEvents();
                    Find<Control>(main, "tb_connectionDevice").Text = "127.0.0.1:" + gateway.Port;
                    Find<Control>(main, "tb_connectionPwd").Text = "";
                    Call(main, "b_connect_Click", null, EventArgs.Empty);
                    WaitFor(() => Find<Control>(main, "l_connected").Text == "Connected");
                    WaitFor(() => Field<object>(main, "connectedDevice") != null);
                    Application.DoEvents();
                    Assert.Empty(Messages);
                    job(main);
                    if (error != null)
                        throw new Exception("driving a window", error);
                }
                finally
                {
                    CloseMainWindow(main);
                    gateway.Stop();
                }
            }
        }

        /// <summary>Shows a tab of the project's configuration page, as a user clicks it, and gives its window.</summary>
        private static Form ConfigTab(frmMain main, string page, string panel)
        {
            Field<TabControl>(main, "ct_mainControlTab").SelectedTab = Field<TabPage>(main, "tp_configTab");
            Field<TabControl>(main, "ct_configControlTab").SelectedTab = Field<TabPage>(main, page);
            Application.DoEvents();
            return (Form)Find<Panel>(main, panel).Controls[0];
        }

        private static void Click(Control form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        private static string SavedFile(frmMain main)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
            Assert.True((bool)Call(main, "SaveConfiguration"));
            return path;
        }

        private static DataGridView SignalsTab(frmMain main)
        {
            Field<TabControl>(main, "ct_mainControlTab").SelectedTab = Field<TabPage>(main, "tp_signalsTab");
            Application.DoEvents();
            return Find<DataGridView>(main, "dgv_signals");
        }

        private static DataGridViewCell Cell(DataGridView grid, int row, string header)
        {
            return grid.Rows[row].Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == header).Index];
        }

        [Fact]
        public void ServerObjectsAndTheirCalendarsSchedulesTrendLogsClassesAndTextsAreEditedFromTheBacnetTabAndSaved()
        {
            string path = null;
            WithNewProject("BACnet-ModbusMaster", "IBOX-BAC-MBM", main =>
            {
                DataGridView grid = SignalsTab(main);
                Call(main, "b_insertRow_Click", null, EventArgs.Empty);
                Call(main, "b_insertRow_Click", null, EventArgs.Empty);
                Assert.Equal(2, grid.Rows.Count);
                // The second object becomes an analog value, which a schedule can write.
                grid.CurrentCell = Cell(grid, 1, "Type");
                grid.BeginEdit(true);
                ((ComboBox)grid.EditingControl).SelectedItem = "2: AV";
                grid.EndEdit();

                Form server = ConfigTab(main, "tabPage3", "p_configInternal");
                Assert.IsType<frmInternalBacnet>(server);
                Find<CheckBox>(server, "cb_advancedConfig").Checked = true;
                Application.DoEvents();
                foreach (string b in new[] { "b_calendars", "b_notifClass", "b_binaryState", "b_multiState", "b_trendLogs", "b_schedulers" })
                    Click(server, b);

                // The first object takes the new notification class in the signals grid.
                grid = SignalsTab(main);
                grid.ClearSelection();
                // A column the template hides, shown as the signals columns window shows it.
                Cell(grid, 0, "NC").OwningColumn.Visible = true;
                grid.CurrentCell = Cell(grid, 0, "NC");
                grid.BeginEdit(true);
                ((TextButton)grid.EditingControl).PerformButtonClick();
                grid.EndEdit();
                path = SavedFile(main);
            }, dialog =>
            {
                switch (dialog)
                {
                    case frmCalendars f:
                        Click(f, "b_addCalendar");
                        Click(f, "b_addEntry");
                        Find<Control>(f, "tb_entryName").Text = "Holiday";
                        Click(f, "b_save");
                        return true;
                    case frmNC f:
                        Click(f, "b_addNC");
                        Click(f, "b_addDestListItem");
                        Click(f, "b_save");
                        return true;
                    case frmNCSelection f:
                        Find<CheckBox>(f, "cb_emptyNC").Checked = false;
                        Find<ComboBox>(f, "cb_nc").SelectedIndex = 0;
                        Click(f, "b_save");
                        return true;
                    case frmBinaryStateText f:
                        Click(f, "b_addStateTextRow");
                        Click(f, "b_Save");
                        return true;
                    case frmMultiStateText f:
                        Click(f, "b_addStateTextRow");
                        Click(f, "b_Save");
                        return true;
                    case frmTrendLogs f:
                        Click(f, "b_addTrendLog");
                        Click(f, "b_addObjects");
                        Click(f, "b_save");
                        return true;
                    case frmTrendLogObjectSelect f:
                        // The first object offered: the analog input for the trend log, the
                        // analog value (the only one offered) for the schedule.
                        Find<DataGridView>(f, "dgv_objects").Rows[0].Cells[0].Value = true;
                        Click(f, "b_save");
                        return true;
                    case frmSchedulers f:
                        Click(f, "b_addSchedule");
                        var week = Find<DataGridView>(f, "dgv_week");
                        week.CurrentCell = week.Rows[2].Cells[0];
                        Click(f, "b_editDay");
                        Click(f, "b_addObjects");
                        Click(f, "b_save");
                        return true;
                    case frmWeekSchedSettings f:
                        Click(f, "b_addTV");
                        Click(f, "b_save");
                        return true;
                }
                return false;
            });
            var saved = new XmlDocument();
            saved.Load(path);
            File.Delete(path);
            XmlNode bac = saved.SelectSingleNode("/Project/InternalProtocol");
            Assert.Equal("Holiday", bac.SelectSingleNode("BACnetCalendars/BACnetCalendarObject/CalendarEntries/CalendarEntry/Description").InnerText);
            Assert.Single(bac.SelectNodes("NotificationClasses/NotificationClassObject/BACNetDestinations/BACnetDestinationObject"));
            Assert.Single(bac.SelectNodes("BinaryStateTextTables/LUT"));
            Assert.Single(bac.SelectNodes("MultiStateTextTables/LUT"));
            Assert.Equal("0", bac.SelectSingleNode("BACnetTrendLogs/TrendLogObject/ObjIds/Id").InnerText);
            XmlNode schedule = bac.SelectSingleNode("BACnetSchedulers/BACnetSchedulerObject");
            Assert.Single(schedule.SelectNodes("WeeklyScheduler/Wednesday/TimeValue"));
            Assert.Equal(JalvirixBACnet.GetObjectID(BacnetType.AV, 1).ToString(), schedule.SelectSingleNode("ObjIds/Id").InnerText);
            XmlNodeList objects = bac.SelectNodes("BACnetObject");
            Assert.Equal("0", objects[0].SelectSingleNode("NotificationClass/@Id").Value);
            Assert.Equal(((int)BacnetType.AV).ToString(), objects[1].SelectSingleNode("BACType").InnerText);
        }

        [Fact]
        public void RouterBroadcastTableIsEditedInTheRouterTabAndSavedAndItsNetworksScannedThroughTheGateway()
        {
            string path = null;
            int scanned = 0;
            WithNewProject("BACnet-Router", "IBOX-BAC-RTR", main =>
            {
                Form router = ConfigTab(main, "tabPage3", "p_configInternal");
                Assert.IsType<frmInternalBacnetRouter>(router);
                var role = Find<ComboBox>(router, "cb_networkRole");
                role.SelectedIndex = 1;
                Call(router, "control_Leave", role, EventArgs.Empty);
                var bdt = Find<DataGridView>(router, "dgv_bdt");
                Assert.True(bdt.Visible);
                // A row typed in, checked, and its description edited last.
                int added = bdt.Rows.Add(true, "10.0.0.1", "47809", "255.255.255.0", "");
                bdt.CurrentCell = bdt.Rows[added].Cells[4];
                bdt.Rows[added].Cells[0].Value = true;
                bdt.BeginEdit(true);
                bdt.EditingControl.Text = "Remote BBMD";
                bdt.EndEdit();
                Click(router, "b_scanDevices");
                path = SavedFile(main);
            }, dialog =>
            {
                var f = (frmDiscoverBacnet)dialog;
                // The router's window only explores: the devices the gateway hears on its networks.
                Assert.False(Find<Button>(f, "b_save").Visible);
                var devices = Find<DataGridView>(f, "dgv_bacDevices");
                WaitFor(() => devices.Rows.Count > 0);
                scanned = devices.Rows.Count;
                Click(f, "b_cancel");
                return true;
            });
            Assert.Equal(1, scanned);
            var saved = new XmlDocument();
            saved.Load(path);
            File.Delete(path);
            XmlNode ip = saved.SelectSingleNode("/Project/InternalProtocol/BACnetIP");
            Assert.Equal("True", ip.SelectSingleNode("BBMD").InnerText);
            XmlElement entry = (XmlElement)ip.SelectSingleNode("BDTTables/BDTObject");
            Assert.Equal("True 10.0.0.1:47809/255.255.255.0", entry.GetAttribute("Enabled") + " " + entry.GetAttribute("IP") + ":" + entry.GetAttribute("Port") + "/" + entry.GetAttribute("Mask"));
        }

        [Fact]
        public void ClientDevicesAreDiscoveredThroughTheGatewayAndImportedFromAnEdeFileInTheBacnetTab()
        {
            // An EDE workbook: sheet "EDE", eight header rows, then one row an object.
            string ede = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, "bacnet.xlsx");
            using (var workbook = new ClosedXML.Excel.XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add("EDE");
                sheet.Cell(1, 1).Value = "# Engineering data exchange";
                sheet.Cell(8, 1).Value = "# keyname";
                object[][] rows = { new object[] { "Boiler", 3003, "Boiler", 8, 3003 }, new object[] { "FT", 3003, "Flow Temperature", 0, 4 } };
                for (int i = 0; i < rows.Length; i++)
                    for (int j = 0; j < rows[i].Length; j++)
                        sheet.Cell(9 + i, j + 1).Value = rows[i][j];
                workbook.SaveAs(ede);
            }
            // The open dialog starts in the desktop folder, which a user's machine has.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            string path = null;
            WithNewProject("KNX-BACnet", "IBOX-KNX-BAC", main =>
            {
                Form client = ConfigTab(main, "tabPage7", "p_configExternal");
                Assert.IsType<frmExternalBacnet>(client);
                Click(client, "b_scanDevices");
                Find<CheckBox>(client, "cb_addTemplate").Checked = true;
                // The devices node of the tree shows the panel that adds devices.
                var tree = Find<TreeView>(client, "tv_devices");
                tree.SelectedNode = tree.Nodes[0];
                Application.DoEvents();
                Click(client, "b_addDevice");
                DataGridView grid = SignalsTab(main);
                // Each device brings its communication error signal.
                Assert.Equal(new[] { "Comm Error Plant Controller", "Comm Error Boiler", "Room Temperature", "Pump Command", "Fan Speed", "Flow Temperature" },
                    grid.Rows.Cast<DataGridViewRow>().Select(r => Cell(grid, r.Index, "Description").Value));
                path = SavedFile(main);
            }, dialog =>
            {
                // The discovery window of the BACnet tab: the devices the gateway finds and their
                // objects, replacing the project's.
                if (dialog is frmDiscoverBacnet f)
                {
                    var devices = Find<DataGridView>(f, "dgv_bacDevices");
                    WaitFor(() => devices.Rows.Count == 1);
                    var all = Find<Button>(f, "b_discoverAll");
                    all.PerformClick();
                    WaitFor(() => all.Text.StartsWith("Stop"));
                    // The discovery threads call into the window: it stays open until they have ended.
                    WaitFor(() => all.Text.StartsWith("Discover") && !ThreadRunning(f, "_massiveDiscoverThread", "_objectNamesThread"));
                    Find<RadioButton>(f, "rb_saveReplace").Checked = true;
                    var save = Find<Button>(f, "b_save");
                    WaitFor(() => save.Enabled && save.Visible);
                    save.PerformClick();
                    return true;
                }
                // The EDE file chosen in the open dialog: its folder opened, then the file picked
                // among those that the dialog's filter lists.
                if (dialog.Text == "Open file")
                {
                    var controls = new List<Control>();
                    Action<Control> walk = null;
                    walk = c => { controls.Add(c); foreach (Control child in c.Controls) walk(child); };
                    walk(dialog);
                    Button open = controls.OfType<Button>().First(c => c.Text.Contains("Open"));
                    controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.GetDirectoryName(ede);
                    open.PerformClick();
                    ListView files = controls.OfType<ListView>().Single();
                    ListViewItem file = null;
                    WaitFor(() => (file = files.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == Path.GetFileName(ede))) != null);
                    file.Selected = true;
                    open.PerformClick();
                    return true;
                }
                return false;
            });
            Directory.Delete(Path.GetDirectoryName(ede), true);
            var saved = new XmlDocument();
            saved.Load(path);
            File.Delete(path);
            Assert.Equal(new[] { "Plant Controller:1001", "Boiler:3003" }, saved.SelectNodes("/Project/ExternalProtocol/BACnetDevices/BACnetDevice").Cast<XmlElement>()
                .Select(d => d.GetAttribute("Name") + ":" + d.GetAttribute("ObjInstance")));
            Assert.Equal(6, saved.SelectNodes("/Project/ExternalProtocol/Objects/Object").Count);
        }

        /// <summary>
        /// A destination of the notification class window whose other address is left empty (an
        /// empty address) is kept: the window of the reopened project shows it and closes on
        /// Cancel without a message, as it does with no class and with a class of no destination.
        /// </summary>
        [Fact]
        public void NotificationClassDestinationWithAnEmptyOtherAddressIsReopenedAndItsWindowClosesOnCancel()
        {
            WithMainWindow(main =>
            {
                Call(main, "ForceCreateNewProject", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "BACnet-DALI.tmpl"));
                WaitFor(() => Field<Thread>(main, "discoverThread")?.IsAlive != true);
                Form server = ConfigTab(main, "tabPage3", "p_configInternal");
                Find<CheckBox>(server, "cb_advancedConfig").Checked = true;
                Application.DoEvents();
                Dialogs.Enqueue(f => Click(f, "b_cancel"));
                Click(server, "b_notifClass");
                Dialogs.Enqueue(f => { Click(f, "b_addNC"); Click(f, "b_cancel"); });
                Click(server, "b_notifClass");
                Dialogs.Enqueue(f =>
                {
                    Click(f, "b_addNC");
                    Click(f, "b_addDestListItem");
                    Find<ComboBox>(f, "cb_destType").SelectedIndex = (int)BacRecipientType.ADDRESS_OTHER;
                    Find<Control>(f, "tb_destOtherAddress").Text = "";
                    Click(f, "b_save");
                });
                Click(server, "b_notifClass");
                string path = SavedFile(main);
                Call(main, "LoadProjectOnInit", path, false);
                File.Delete(path);
                Dialogs.Enqueue(f =>
                {
                    Assert.Equal("", Find<Control>(f, "tb_destOtherAddress").Text);
                    Click(f, "b_cancel");
                });
                Click(ConfigTab(main, "tabPage3", "p_configInternal"), "b_notifClass");
                // A window left open would be cancelled by the driver and named here too.
                Assert.Empty(FormDriver.Messages);
            });
        }

        /// <summary>
        /// Automatic BACnet names ticked, unticked and ticked again: the name shows its prefix once.
        /// </summary>
        [Fact]
        public void AutomaticBacnetNamesTickedAgainShowThePrefixOnce()
        {
            WithMainWindow(main =>
            {
                Call(main, "ForceCreateNewProject", EditionTemplate("BACnet-ModbusMaster"));
                DataGridView grid = SignalsTab(main);
                Find<Button>(main, "b_insertRow").PerformClick();
                CheckBox auto = Find<CheckBox>(main, "cb_autoBacName");
                foreach (bool tick in new[] { true, false, true })
                {
                    auto.Checked = tick;
                    Application.DoEvents();
                }
                Assert.Equal("AI_0_New Object_0", Cell(grid, 0, "Name").Value);
            });
        }
    }
}
