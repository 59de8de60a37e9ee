using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Projects;
using QuameTix.Protocols.MB.External;
using QuameTix.Protocols.MBUS.External;
using GatewayStandIn;
using System.Globalization;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The general jobs run from the main window as a user runs them: a new project from the
    /// wizard's template, the signals grid and its tools, Excel, the menus and the general windows.
    /// </summary>
    public class MainWindowGeneralTests
    {
        private static Project NewProject(frmMain main, string template)
        {
            Call(main, "ForceCreateNewProject", EditionTemplate(template));
            Application.DoEvents();
            Assert.Empty(Messages);
            Assert.True(Find<Control>(main, "ct_mainControlTab").Visible);
            return Field<Project>(main, "mProject");
        }

        private static void Select(frmMain main, params string[] pages)
        {
            foreach (string page in pages)
            {
                TabPage tab = Find<TabPage>(main, page);
                ((TabControl)tab.Parent).SelectedTab = tab;
                Application.DoEvents();
            }
        }

        private static void Click(Control form, string button)
        {
            Find<Button>(form, button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>A step of a modal window of type T: the action is run once it shows.</summary>
        private static Func<Form, bool> On<T>(Action<T> action) where T : Form
        {
            return form =>
            {
                if (!(form is T window))
                    return false;
                action(window);
                return true;
            };
        }

        /// <summary>
        /// A file dialog answered as a user does: the path typed as the file name, then its
        /// accept button (a folder dialog, which starts at the folder it is given, is accepted).
        /// </summary>
        private static Func<Form, bool> ChooseFile(string path)
        {
            return dialog =>
            {
                if (!(dialog.AcceptButton is Button accept))
                    return false;
                ComboBox name = dialog.Controls.OfType<ComboBox>().SingleOrDefault(c => c.DropDownStyle != ComboBoxStyle.DropDownList);
                if (name != null)
                    name.Text = path;
                accept.PerformClick();
                return true;
            };
        }

        /// <summary>A button that opens a window of its own, clicked once the timer's turn is over.</summary>
        private static void ClickLater(Control form, string button)
        {
            form.BeginInvoke(new Action(() => Click(form, button)));
        }

        private static int Column(frmMain main, string header)
        {
            return Find<DataGridView>(main, "dgv_signals").Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == header).Index;
        }

        private static string[] Names(frmMain main)
        {
            int column = Column(main, "Name");
            return Find<DataGridView>(main, "dgv_signals").Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        /// <summary>The values of each row of the signals grid.</summary>
        private static string[] Rows(frmMain main)
        {
            return Find<DataGridView>(main, "dgv_signals").Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
        }

        /// <summary>A new BACnet to Modbus master project, its first Modbus RTU device, added in its external tab, and rows added in the signals grid.</summary>
        private static frmExternalMBM AddDeviceAndRows(frmMain main, int rows)
        {
            NewProject(main, "BACnet-ModbusMaster");
            Panel holder = Find<Panel>(main, "p_configExternal");
            Select(main, "tp_configTab", holder.Parent.Name);
            var master = (frmExternalMBM)holder.Controls[0];
            master.tv_devices.SelectedNode = master.tv_devices.Nodes[0];
            Click(master, "b_addRTUDevice");
            Select(main, "tp_signalsTab");
            if (rows == 0)
                return master;
            Find<NumericUpDown>(main, "n_rowsAdd").Value = rows;
            Click(main, "b_insertMultipleRows");
            return master;
        }

        private static XmlDocument Save(frmMain main)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            typeof(frmMain).GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
            Assert.True((bool)Call(main, "SaveConfiguration"));
            var saved = new XmlDocument();
            saved.Load(path);
            File.Delete(path);
            return saved;
        }

        /// <summary>The BACnet objects and Modbus registers of the saved file, their kind flags included.</summary>
        private static string SavedSignals(frmMain main)
        {
            return string.Join("", Save(main).SelectNodes("//BACnetObject|//Signal").Cast<XmlNode>().Select(n => n.OuterXml));
        }

        [Fact]
        public void SignalsColumnsChosenInTheConfigurationWindowAreHiddenInTheGrid()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "BACnet-ModbusMaster");
                Select(main, "tp_signalsTab");
                var grid = Find<DataGridView>(main, "dgv_signals");
                string hidden = null;
                Dialogs.Enqueue(On<frmSignalsConfiguration>(form =>
                {
                    var box = Find<FlowLayoutPanel>(form, "flp_internal").Controls.Cast<CheckBox>().First(c => c.Visible && c.Checked);
                    hidden = box.Text;
                    box.Checked = false;
                    Click(form, "b_Save");
                }));
                Click(main, "b_signalsConfig");
                Assert.Empty(Messages);
                Assert.NotNull(hidden);
                Assert.False(grid.Columns[hidden].Visible);
                Assert.Equal("False", ((XmlElement)Save(main).SelectSingleNode("Project/Columns/Internal/Column[@Name='" + hidden + "']")).GetAttribute("SignalsEnabled"));
            });
        }

        [Fact]
        public void SignalsAreAddedMovedDeletedAndCheckedWithTheGridTools()
        {
            WithMainWindow(main =>
            {
                AddDeviceAndRows(main, 3);
                var grid = Find<DataGridView>(main, "dgv_signals");
                Assert.Equal(new[] { "Comm Error Device1", "New Object_1", "New Object_2", "New Object_3" }, Names(main));
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                Click(main, "b_moveDown");
                Assert.Equal(new[] { "Comm Error Device1", "New Object_2", "New Object_1", "New Object_3" }, Names(main));
                Assert.Equal(new[] { 2 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
                grid.ClearSelection();
                grid.Rows[3].Cells[1].Selected = true;
                Click(main, "b_deleteRow");
                Assert.Equal(new[] { "Comm Error Device1", "New Object_2", "New Object_1" }, Names(main));
                Assert.Empty(Messages);
                // The check asks first for the gateway password that the template leaves empty.
                Click(main, "b_Check");
                Assert.Equal(new[] { Properties.Resources.message_projectPwdNOK }, Messages);
                Find<Control>(main, "tb_configPwd").Text = "admin";
                Select(main, "tp_signalsTab");
                Click(main, "b_Check");
                Assert.Equal(new[] { Properties.Resources.message_projectPwdNOK, Properties.Resources.message_ProjectOK }, Messages);
            });
        }

        /// <summary>
        /// Two rows apart (Ctrl+click) moved down each swap with the row below them, in the grid
        /// and in the saved project, and stay selected.
        /// </summary>
        [Fact]
        public void SignalsRowsApartAreMovedDownTogether()
        {
            WithMainWindow(main =>
            {
                AddDeviceAndRows(main, 4);
                var grid = Find<DataGridView>(main, "dgv_signals");
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                grid.Rows[3].Selected = true;
                Click(main, "b_moveDown");
                var moved = new[] { "Comm Error Device1", "New Object_2", "New Object_1", "New Object_4", "New Object_3" };
                Assert.Equal(moved, Names(main));
                Assert.Equal(new[] { 2, 4 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i));
                Assert.Equal(moved, Save(main).SelectNodes("//BACnetObject/BACName").Cast<XmlNode>().Select(n => n.InnerText));
                Assert.Empty(Messages);
            });
        }

        /// <summary>
        /// The BACnet instances numbered with the grid's tool (from 100, by 5), and then the
        /// automatic names ticked, show in the grid at once, in each kind of BACnet server pair.
        /// </summary>
        [Theory]
        [InlineData("BACnet-ModbusMaster")]
        [InlineData("BACnet-KNX")]
        [InlineData("BACnet-MBus")]
        public void BacnetInstancesNumberedAndAutomaticNamesShowInTheGridAtOnce(string pair)
        {
            WithMainWindow(main =>
            {
                NewProject(main, pair);
                Select(main, "tp_signalsTab");
                Find<NumericUpDown>(main, "n_rowsAdd").Value = 3;
                Click(main, "b_insertMultipleRows");
                Dialogs.Enqueue(On<frmAutoEnum>(form =>
                {
                    Find<NumericUpDown>(form, "nb_startValue").Value = 100;
                    Find<NumericUpDown>(form, "nb_increment").Value = 5;
                    Click(form, "b_save");
                }));
                Click(main, "b_autoEnumBacInstance");
                int instance = Column(main, "Instance");
                var grid = Find<DataGridView>(main, "dgv_signals");
                Assert.Equal(new[] { "100", "105", "110" }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[instance].Value)));
                Find<CheckBox>(main, "cb_autoBacName").Checked = true;
                Assert.Equal(new[] { "100", "105", "110" }, Names(main).Select(n => n.Split('_')[1]));
                Assert.Empty(Messages);
            });
        }

        /// <summary>
        /// The signals exported to a workbook of the main window's own and imported again in
        /// place of the grid's (a row deleted meanwhile comes back) give back the same rows, no
        /// conversion added; the comm error row of the device, a binary object with no units, is
        /// taken back too, and stays a comm error row (virtual and fixed) in the saved file; with
        /// the automatic names ticked, whose prefix the workbook's names carry, as well.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SignalsExportedToExcelAreImportedAgainFromTheMainWindow(bool automaticNames)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            WithMainWindow(main =>
            {
                AddDeviceAndRows(main, 2);
                Find<CheckBox>(main, "cb_autoBacName").Checked = automaticNames;
                string[] names = Names(main);
                string[] rows = Rows(main);
                string signals = SavedSignals(main);
                Dialogs.Enqueue(ChooseFile(file));
                Click(main, "b_export");
                Assert.True(File.Exists(file));
                Assert.Equal(new[] { Properties.Resources.message_XLSExportedOK }, Messages);
                Messages.Clear();

                var grid = Find<DataGridView>(main, "dgv_signals");
                grid.ClearSelection();
                grid.Rows[grid.Rows.Count - 1].Cells[1].Selected = true;
                Click(main, "b_deleteRow");
                Assert.Equal(names.Take(names.Length - 1), Names(main));

                string result = null;
                Dialogs.Enqueue(On<frmImport>(import => ClickLater(import, "b_browse")));
                Dialogs.Enqueue(ChooseFile(file));
                Dialogs.Enqueue(On<frmImport>(import =>
                {
                    result = Find<Control>(import, "l_result").Text;
                    if (Find<Button>(import, "b_ok").Enabled)
                        ClickLater(import, "b_ok");
                    else
                        ClickLater(import, "b_cancel");
                }));
                Click(main, "b_import");
                Assert.Equal(names.Length + " signals", result);
                Assert.Empty(Messages);
                Assert.Equal(rows, Rows(main));
                Assert.Equal(signals, SavedSignals(main));
            });
            File.Delete(file);
        }

        /// <summary>
        /// The template explorer, opened from the Modbus master tab's device templates window,
        /// lists the templates of the server stand-in; the chosen one is added as a device with
        /// its signals.
        /// </summary>
        [Fact]
        public void TemplateExplorerOfTheModbusMasterTabAddsTheServersTemplate()
        {
            WithServer("TemplateServerAddress", () => WithMainWindow(main =>
            {
                frmExternalMBM master = AddDeviceAndRows(main, 0);
                Select(main, "tp_configTab", Find<Panel>(main, "p_configExternal").Parent.Name);
                master.tv_devices.SelectedNode = master.tv_devices.Nodes[0];
                string[] models = null;
                string name = null;
                Dialogs.Enqueue(On<frmMbmTemplates>(templates => ClickLater(templates, "b_download")));
                Dialogs.Enqueue(On<frmTemplateExplorer>(explorer =>
                {
                    var grid = Find<DataGridView>(explorer, "dgv_templates");
                    models = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray();
                    grid.ClearSelection();
                    grid.Rows[1].Selected = true;
                    ClickLater(explorer, "b_save");
                }));
                // Once the downloaded template is loaded (its device name shown).
                Dialogs.Enqueue(form =>
                {
                    if (!(form is frmMbmTemplates templates) || Find<Control>(templates, "tb_devName").Text == "")
                        return false;
                    name = Find<Control>(templates, "tb_devName").Text;
                    Find<Control>(templates, "tb_devName").Text = "Meter";
                    ClickLater(templates, "b_save");
                    return true;
                });
                Click(master, "b_templateRTU");
                Assert.Equal(new[] { "PM-100-1", "PM-200-2", "ND-5-1" }, models);
                Assert.Equal("PM-200", name);
                Assert.Empty(Messages);
                Assert.Equal("Meter", master.tv_devices.Nodes[0].Nodes[1].Text.Split(' ')[0]);
                Select(main, "tp_signalsTab");
                Assert.Equal(new[] { "Comm Error Device1", "Comm Error Meter", "Meter_Active power", "Meter_Energy", "Meter_Reset energy" }, Names(main));
                XmlDocument saved = Save(main);
                Assert.Equal(new[] { "Device1", "Meter" }, saved.SelectNodes("Project/ExternalProtocol/RTUDevices/*").Cast<XmlElement>().Select(d => d.GetAttribute("Name")));
            }));
        }

        /// <summary>
        /// The template explorer, opened from the M-Bus tab's meter templates window of a KNX
        /// project, downloads the server's HC-3 template; its meter and signals join the project.
        /// </summary>
        [Fact]
        public void TemplateExplorerOfTheMbusTabAddsTheServersMeter()
        {
            WithServer("TemplateServerAddress", () => WithMainWindow(main =>
            {
                NewProject(main, "KNX-MBus");
                Panel holder = Find<Panel>(main, "p_configExternal");
                Select(main, "tp_configTab", holder.Parent.Name);
                var meters = (frmExternalMbus)holder.Controls[0];
                Dialogs.Enqueue(On<frmMbusTemplates>(templates => ClickLater(templates, "b_download")));
                Dialogs.Enqueue(On<frmTemplateExplorer>(explorer =>
                {
                    Find<DataGridView>(explorer, "dgv_templates").Rows[0].Selected = true;
                    ClickLater(explorer, "b_save");
                }));
                // Once the downloaded template is loaded (its meter's name shown).
                Dialogs.Enqueue(form =>
                {
                    if (!(form is frmMbusTemplates templates) || Find<Control>(templates, "tb_devName").Text == "")
                        return false;
                    ClickLater(templates, "b_save");
                    return true;
                });
                Click(meters, "b_templateMBUS");
                Assert.Empty(Messages);
                Assert.Equal(new[] { "HC-3" }, meters.tv_devices.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                XmlDocument saved = Save(main);
                Assert.Equal(new[] { "HC-3 Energy", "HC-3 Volume", "HC-3 Power", "HC-3 Volume flow", "HC-3 Flow temperature", "HC-3 Return temperature", "HC-3 Temperature difference" },
                    saved.SelectNodes("Project/InternalProtocol/Signals/Signal/Description").Cast<XmlNode>().Select(d => d.InnerText).Where(d => d.StartsWith("HC-3")));
                Assert.Equal(7, saved.SelectNodes("Project/ExternalProtocol/Objects/Object[DeviceIndex='0' and Code='6']").Count);
            }));
        }

        /// <summary>
        /// The hardware test of the diagnostic tab's toolbar, with the main window connected to
        /// the gateway stand-in, shows the gateway's tests and their results.
        /// </summary>
        [Fact]
        public void HardwareTestOfTheDiagnosticToolbarShowsTheGatewaysResults()
        {
            var gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "");
            gateway.Start();
            try
            {
                WithMainWindow(main =>
                {
                    NewProject(main, "BACnet-KNX");
                    WaitFor(() => Field<Thread>(main, "discoverThread")?.IsAlive != true);
                    Find<RadioButton>(main, "rb_connectionIP").Checked = true;
                    Find<Control>(main, "tb_connectionDevice").Text = "127.0.0.1:" + gateway.Port;
                    Find<Control>(main, "tb_connectionPwd").Text = "";
                    var comm = Field<JalvirixComm.V6CommObject>(main, "_mComm");
                    var testHW = Field<ToolStripButton>(Field<frmDiagnosticBox>(main, "_frmDiagnosticBox"), "b_testHW");
                    Call(main, "b_connect_Click", null, EventArgs.Empty);
                    // Connected is set before the reader thread takes the connection in and enables the
                    // toolbar through this thread, which the window's wait for its tests would block.
                    WaitFor(() => testHW.Enabled || Messages.Count > 0);
                    Assert.True(comm.Connected, string.Join("|", Messages));
                    Select(main, "tp_diagnosticTab");
                    string[] tests = null, results = null;
                    bool running = false;
                    // The results are waited for inside the timer's turn, in which the timer
                    // may tick again: that tick leaves the step alone.
                    Dialogs.Enqueue(form =>
                    {
                        if (running || !(form is frmHardwareTest test))
                            return false;
                        running = true;
                        var rows = test.dgv_tests.Rows.Cast<DataGridViewRow>().ToList();
                        tests = rows.Select(r => (string)r.Cells[1].Value).ToArray();
                        Click(test, "b_testStart");
                        DateTime end = DateTime.Now.AddSeconds(10);
                        while (!rows.All(r => r.Cells[2].Value is string) && DateTime.Now < end)
                        {
                            Application.DoEvents();
                            Thread.Sleep(20);
                        }
                        results = rows.Select(r => Convert.ToString(r.Cells[2].Value)).ToArray();
                        ClickLater(test, "b_close");
                        return true;
                    });
                    testHW.PerformClick();
                    Assert.Equal(new[] { "Front panel LEDs", "Ethernet port", "Real time clock", "KNX bus port" }, tests);
                    Assert.Equal(new[] { "OK", "OK", "ERR", "OK" }, results);
                    WaitFor(() => Field<Thread>(main, "connectionTimeout")?.IsAlive != true);
                    Call(main, "DisconnectFromDevice");
                });
            }
            finally
            {
                gateway.Stop();
            }
        }

        /// <summary>
        /// The language menu offers the edition's languages only (JalvirixOem.LanguagesSupported);
        /// with another language stored, choosing English stores it and asks for a restart.
        /// </summary>
        [Fact]
        public void LanguageMenuOffersTheEditionsLanguagesAndStoresTheChosenOne()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            new JalvirixConfig().SaveConfigParam("Language", "es", "SW");
            try
            {
                WithMainWindow(main =>
                {
                    var menu = Field<ToolStripMenuItem>(main, "languageToolStripMenuItem");
                    Assert.Equal(new[] { "englishToolStripMenuItem" }, menu.DropDownItems.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Name));
                    Assert.Equal("es", Thread.CurrentThread.CurrentUICulture.Name);
                    var english = Field<ToolStripMenuItem>(main, "englishToolStripMenuItem");
                    english.PerformClick();
                    Application.DoEvents();
                    Assert.Equal(new[] { Properties.Resources.message_restartRequired }, Messages);
                    Assert.Equal("en", new JalvirixConfig().GetConfigParam("Language", "", "SW"));
                    Assert.NotNull(english.Image);
                });
            }
            finally
            {
                new JalvirixConfig().SaveConfigParam("Language", "en", "SW");
                CultureInfo.DefaultThreadCurrentCulture = null;
                CultureInfo.DefaultThreadCurrentUICulture = null;
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }

        /// <summary>
        /// A project folder of the former tool (README's "Projects of the former tool"), made of
        /// the given settings file and signals list, imported from the start page; then the check.
        /// </summary>
        private static void ImportFormerProject(string[] settings, string[] signals, Action<frmMain> check, Action<frmMain> open = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Plant");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Plant.ini"), string.Join("\r\n", settings));
            File.WriteAllText(Path.Combine(folder, "Plant.txt"), string.Join("\r\n", signals));
            string saved = IntesisPaths._PATH_V4FOLDER;
            IntesisPaths._PATH_V4FOLDER = folder;
            try
            {
                WithMainWindow(main =>
                {
                    open?.Invoke(main);
                    string support = null;
                    Dialogs.Enqueue(On<frmImportV4>(import => ClickLater(import, "b_browse")));
                    // The folder dialog opens at the folder last chosen, which is accepted.
                    Dialogs.Enqueue(ChooseFile(folder));
                    Dialogs.Enqueue(On<frmImportV4>(import =>
                    {
                        support = Find<Control>(import, "l_mapsSupport").Text;
                        ClickLater(import, "b_save");
                    }));
                    Call(main, "link_Import_LinkClicked", null, null);
                    Assert.Equal("SUPPORTED PROJECT", support);
                    Assert.Empty(Messages);
                    check(main);
                });
            }
            finally
            {
                IntesisPaths._PATH_V4FOLDER = saved;
                Directory.Delete(Path.GetDirectoryName(folder), true);
            }
        }

        /// <summary>
        /// A BACnet to M-Bus project of the former tool, imported while a saved project is open; Save
        /// asks for a file, writes the pair's protocols there and leaves the former project's file.
        /// </summary>
        [Fact]
        public void FormerToolsProjectFolderIsImportedFromTheStartPage()
        {
            string former = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            string path = Path.ChangeExtension(former, ".imported." + JalvirixOem.ProjectExtension), text = null;
            ImportFormerProject(new[] {
                "[BACNET]", "Version=4.2", "DevName=Plant", "Device=1234", "Port=47808", "EnableBBMD=0",
                "[MBus]", "Baudios=2400 - 2400 bps", "ReadOnStart=1", "ResetAtStart=0", "PollContinuos=1", "TimePollCycle=60",
                "Devices=1", "UseSecondAdd=0", "D1-On=1", "D1-Name=Heat meter", "D1-Pri=5", "D1-Add=---" }, new[] {
                "Signals", "", "", "#\tDevice\tCode\tRegister\tName\tType\tInstance\tRel\tUnits",
                "1\t0\t0-Comm Error\t-\tBus error\t3-BI\t1\t0\t95",
                "2\t1\t6-Measure\t2\tEnergy\t0-AI\t2\t0\t19-kWh" }, main =>
            {
                Assert.IsType<ProjectBacnetMbus>(Field<Project>(main, "mProject"));
                Assert.Equal(new[] { "Bus error", "Energy" }, Names(main));

                Dialogs.Enqueue(ChooseFile(path));
                Call(main, "ts_save_Click", null, EventArgs.Empty);
                Assert.Equal(text, File.ReadAllText(former));
                var project = new XmlDocument();
                project.Load(path);
                File.Delete(path);
                File.Delete(former);
                Assert.Equal(new[] { "BACnet Server", "M-Bus" }, new[] { "InternalProtocol", "ExternalProtocol" }.Select(a => project.DocumentElement.GetAttribute(a)));
                Assert.Equal("1234", project.SelectSingleNode("Project/InternalProtocol/DevInstance").InnerText);
                Assert.Equal("Heat meter", ((XmlElement)project.SelectSingleNode("Project/ExternalProtocol/Devices/Device")).GetAttribute("Name"));
            }, main =>
            {
                NewProject(main, "BACnet-DALI");
                typeof(frmMain).GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, former);
                Assert.True((bool)Call(main, "SaveConfiguration"));
                text = File.ReadAllText(former);
            });
        }

        /// <summary>
        /// An ASCII to BACnet client project of the former tool opens with its signals (its
        /// settings file has no MS/TP settings) and saves.
        /// </summary>
        [Fact]
        public void FormerToolsAsciiBacnetProjectIsImportedAndSaved()
        {
            ImportFormerProject(new[] {
                "[BACNET]", "Version=4.2", "DevName=Plant", "Device=1234", "SecuencialComms=0", "Maquinas=1",
                "M1-Activada=1", "M1-Nombre=Boiler", "M1-Device=77", "M1-IP=127.0.0.1", "M1-Port=47808", "M1-Lectura=0",
                "[ASCI-INT]", "Baudios=9600 - 9600 bps", "RS_TCP=0", "Port=5000" }, new[] {
                "Signals", "", "", "#\tDevice\tType\tDescription\tASCII\tInstance",
                "1\t1\t0-AI\tFlow temperature\tFLOW\t3",
                "2\t1\t3-BI\tPump running\tPUMP\t4" }, main =>
            {
                Assert.IsType<ProjectAsciiBacnet>(Field<Project>(main, "mProject"));
                int description = Column(main, "Description");
                Assert.Equal(new[] { "Flow temperature", "Pump running" }, Find<DataGridView>(main, "dgv_signals").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[description].Value));
                XmlDocument project = Save(main);
                Assert.Equal(new[] { "FLOW", "PUMP" }, project.SelectNodes("Project/InternalProtocol/Signals/Signal/AsciiString").Cast<XmlNode>().Select(n => n.InnerText));
                Assert.Equal("127", project.SelectSingleNode("Project/ExternalProtocol/BACnetMSTP/MaxMasters").InnerText);
            });
        }
    }
}
