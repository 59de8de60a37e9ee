/*
 * Drives the main window through Modbus master, Modbus slave, Modbus router and M-Bus projects
 * using its own controls and handlers, then saves the project and checks the XML that was written.
 * Each test starts a project from a template listed by the wizard and shows a protocol tab to
 * reach the protocol window embedded there. It then adds and edits rows in the signals grid and
 * answers modal windows with steps queued on Dialogs before clicking the button that opens them.
 * Save writes to a fresh temp file, loads it and deletes it, so the checks are XPath reads under
 * Project. Order matters: a row can name a device only after that device is added, and a grid edit
 * needs the signals tab shown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Projects;
using QuameTix.Protocols.MB.External;
using QuameTix.Protocols.MBUS.External;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The Modbus and M-Bus jobs run from the main window as a user runs them: a new project
    /// from the wizard's template, the protocol tabs, the signals grid, the save.
    /// </summary>
    public class MainWindowModbusTests
    {
        /// <summary>
        /// A new project as a user makes it: the wizard lists the templates of its folder, the
        /// template's row is chosen, and the main window opens the file named after the row's first
        /// cell as its Next button does (the wizard and that button look beside the entry assembly,
        /// which in a test is the test host, so the folder is given here: the pair's template,
        /// stamped with this edition's code).
        /// </summary>
        private static Project NewProject(frmMain main, string template)
        {
            // The folder comes from the stamped template's path, and every file in it is offered
            // to the wizard, so other templates beside it appear in the grid too.
            string folder = Path.GetDirectoryName(EditionTemplate(template));
            string file;
            using (var wizard = new frmWizard())
            {
                // The wizard's template list starts empty, so it holds only what
                // LoadTemplateInformation reads from this folder's files before LoadTemplates
                // builds the grid rows from it.
                typeof(frmWizard).GetField("_templates", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wizard, new List<TemplateProject>());
                foreach (string path in Directory.GetFiles(folder))
                    Call(wizard, "LoadTemplateInformation", path);
                Call(wizard, "LoadTemplates");
                // Single fails the test if the template is missing from the grid or listed twice.
                // The file name is rebuilt from the first cell, e.g. BACnet-ModbusMaster gives
                // BACnet-ModbusMaster.tmpl in the same folder.
                DataGridViewRow row = wizard.dgv_templates.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == template);
                file = Path.Combine(folder, row.Cells[0].Value + ".tmpl");
            }
            // DoEvents lets the work queued by the load finish before the checks. No message shown
            // and a visible main tab control mean the project opened.
            Call(main, "ForceCreateNewProject", file);
            Application.DoEvents();
            Assert.Empty(Messages);
            Assert.True(Find<Control>(main, "ct_mainControlTab").Visible);
            return Field<Project>(main, "mProject");
        }

        /// <summary>The tab pages named chosen in turn, as a user clicks them.</summary>
        private static void Select(frmMain main, params string[] pages)
        {
            // Pages are selected in the order given, so an outer page must come before a page
            // inside it, as Tab does with tp_configTab. DoEvents after each selection lets that
            // tab's handlers run before the next one.
            foreach (string page in pages)
            {
                // A TabPage's parent is its TabControl, so the cast holds for any page found.
                TabPage tab = Find<TabPage>(main, page);
                ((TabControl)tab.Parent).SelectedTab = tab;
                Application.DoEvents();
            }
        }

        /// <summary>The protocol window that a tab of the configuration holds, the tab shown.</summary>
        private static Form Tab(frmMain main, string panel)
        {
            // The protocol window is the panel's first child control. The panel's own page is
            // selected after tp_configTab so the window is visible when it is returned.
            Panel holder = Find<Panel>(main, panel);
            Select(main, "tp_configTab", holder.Parent.Name);
            return (Form)holder.Controls[0];
        }

        /// <summary>
        /// A cell of the signals grid edited as a user does: the cell made current, its editor
        /// opened and given the new value, the edit ended (which the main window validates and
        /// hands to the project).
        /// </summary>
        private static void EditCell(frmMain main, int row, int column, string value)
        {
            // Every edit goes through the main window's grid field, never through a grid found by
            // name, because of the duplicate name.
            DataGridView grid = Grid(main);
            grid.CurrentCell = grid.Rows[row].Cells[column];
            // BeginEdit is called only when the cell is not already in edit mode. It returns false
            // when the grid refuses the edit, for instance on a read-only cell, and that fails the
            // test.
            Assert.True(grid.IsCurrentCellInEditMode || grid.BeginEdit(true));
            // Check-box cells have no editing control, so their formatted value is set through
            // IDataGridViewEditingCell. Combo editors take the item itself, and other editors take
            // text.
            if (grid.CurrentCell is DataGridViewCheckBoxCell check)
                ((IDataGridViewEditingCell)check).EditingCellFormattedValue = bool.Parse(value);
            else if (grid.EditingControl is ComboBox combo)
                combo.SelectedItem = value;
            else
                grid.EditingControl.Text = value;
            // Marking the cell dirty makes EndEdit commit the new value through the main window's
            // validation rather than end the edit on the old one.
            grid.NotifyCurrentCellDirty(true);
            // If EndEdit is refused, the messages shown are joined with | into the failure text.
            Assert.True(grid.EndEdit(), string.Join("|", Messages));
            Application.DoEvents();
            // The cell is read back through Convert.ToString, so a check box's value reads True or
            // False; that is why the Active edit passes "False".
            Assert.Equal(value, Convert.ToString(grid.Rows[row].Cells[column].Value));
        }

        /// <summary>The main window's signals grid (the diagnostic signals window has a grid of that name too).</summary>
        private static DataGridView Grid(frmMain main)
        {
            return Field<DataGridView>(main, "dgv_signals");
        }

        /// <summary>
        /// Sets the count box, then calls the insert button's click handler directly instead of
        /// clicking the button.
        /// </summary>
        private static void AddRows(frmMain main, int count)
        {
            Find<NumericUpDown>(main, "n_rowsAdd").Value = count;
            Call(main, "b_insertMultipleRows_Click", null, EventArgs.Empty);
            // The loading indicator's thread waits half a second before it looks at the window again.
            var watch = Stopwatch.StartNew();
            // 800 ms covers the indicator's half-second wait with 300 ms to spare. The wait is
            // fixed, not a condition, so every call pays it in full.
            while (watch.ElapsedMilliseconds < 800)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>The project saved by the main window into a file of its own, read back.</summary>
        private static XmlDocument Save(frmMain main)
        {
            // A GUID name per save keeps tests from sharing a file, and the extension is the
            // program's own project extension.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            // SaveConfiguration takes its target from the private saveProjectPath field and
            // returns true on success, which is asserted.
            typeof(frmMain).GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
            Assert.True((bool)Call(main, "SaveConfiguration"));
            var saved = new XmlDocument();
            saved.Load(path);
            // The file is deleted once it is loaded, because the XmlDocument keeps its content in
            // memory.
            File.Delete(path);
            return saved;
        }

        /// <summary>
        /// Looks up a column by header text, so tests depend on the header shown rather than the
        /// column's position. Single fails on a missing or repeated header.
        /// </summary>
        private static int Column(frmMain main, string header)
        {
            return Grid(main).Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == header).Index;
        }

        /// <summary>
        /// Finds the one row whose cell in that column equals the value exactly. This locates rows
        /// added with generated names such as New Object_2.
        /// </summary>
        private static int RowOf(frmMain main, string header, string value)
        {
            int column = Column(main, header);
            return Grid(main).Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[column].Value == value).Index;
        }

        /// <summary>
        /// PerformClick raises Click as a user's click would, and DoEvents then runs whatever the
        /// click posted.
        /// </summary>
        private static void Click(Control form, string button)
        {
            Find<Button>(form, button).PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void ModbusMasterDevicesRegistersAndPollRecordsAreEditedFromTheMainWindowAndSaved()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "BACnet-ModbusMaster");
                var master = (frmExternalMBM)Tab(main, "p_configExternal");
                // The serial-line root must be selected for devices to be added under it. With 2
                // in the count box, nodes show name and slave address: Device1 (1) and Device2
                // (2).
                master.tv_devices.SelectedNode = master.tv_devices.Nodes[0];
                Find<NumericUpDown>(master, "nb_RTUdevToAdd").Value = 2;
                Click(master, "b_addRTUDevice");
                Assert.Equal(new[] { "Device1 (1)", "Device2 (2)" }, master.tv_devices.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                // A register of the second device, on a row of its own (after the devices' comm error rows).
                Select(main, "tp_signalsTab");
                AddRows(main, 1);
                // The added row follows the devices' comm error rows, so it is located by its
                // generated name rather than by index.
                int row = RowOf(main, "Name", "New Object_2");
                // The Device cell takes the RTU: prefix followed by the device name, as its combo
                // lists it.
                EditCell(main, row, Column(main, "Device"), "RTU: Device2");
                EditCell(main, row, Column(main, "Register"), "40");

                Find<CheckBox>(master, "cb_enablePollRecords").Checked = true;
                // Queued before the click that opens it, this step answers the poll records window
                // with 20 maximum data and its save button. It returns true to report that it
                // handled the window.
                Dialogs.Enqueue(form =>
                {
                    Find<NumericUpDown>(form, "nb_max_data").Value = 20;
                    Click(form, "b_save");
                    return true;
                });
                // The configuration tab is shown again so the master window's button is visible
                // when clicked.
                Select(main, "tp_configTab");
                Click(master, "b_pollRecords");

                XmlDocument saved = Save(main);
                // Devices are saved in the tree's order.
                Assert.Equal(new[] { "Device1", "Device2" }, saved.SelectNodes("Project/ExternalProtocol/RTUDevices/*").Cast<XmlElement>().Select(d => d.GetAttribute("Name")));
                XmlNode signal = saved.SelectSingleNode("Project/ExternalProtocol/Signals/Signal[@ID='1']");
                Assert.Equal("40", signal.SelectSingleNode("Register").InnerText);
                // DeviceIndex counts from 0, so Device2, the second device, is saved as 1.
                Assert.Equal("1", signal.SelectSingleNode("DeviceIndex").InnerText);
                XmlElement records = (XmlElement)saved.SelectSingleNode("Project/ExternalProtocol/PollRecords");
                // Both values are read as attribute strings: the ticked box gives True, and the
                // dialog's 20 gives 20.
                Assert.Equal(new[] { "True", "20" }, new[] { records.GetAttribute("Enabled"), records.GetAttribute("MaxRegisters") });
            });
        }

        [Fact]
        public void ModbusMasterDeviceDeletedLeavesTheTree()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "BACnet-ModbusMaster");
                var master = (frmExternalMBM)Tab(main, "p_configExternal");
                master.tv_devices.SelectedNode = master.tv_devices.Nodes[0];
                Find<NumericUpDown>(master, "nb_RTUdevToAdd").Value = 3;
                Click(master, "b_addRTUDevice");
                // Deleting the first of three devices does not renumber the others; they keep
                // names and addresses, Device2 (2) and Device3 (3).
                master.tv_devices.SelectedNode = master.tv_devices.Nodes[0].Nodes[0];
                Click(master, "b_deviceDelete");
                Assert.Equal(new[] { "Device2 (2)", "Device3 (3)" }, master.tv_devices.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                // The last device: the page shown is that of the node then selected, the serial line.
                master.tv_devices.SelectedNode = master.tv_devices.Nodes[0].Nodes[1];
                Click(master, "b_deviceDelete");
                // After the second delete the root is selected, so the serial settings panel is
                // shown and the device panel is hidden.
                Assert.Same(master.tv_devices.Nodes[0], master.tv_devices.SelectedNode);
                Assert.True(Find<Control>(master, "p_rtuConfig").Visible);
                Assert.False(Find<Control>(master, "p_slaveInfo").Visible);
            });
        }

        /// <summary>
        /// A file dialog answered as a user does: the path typed as the file name, then its
        /// accept button.
        /// </summary>
        private static Func<Form, bool> ChooseFile(string path)
        {
            return dialog =>
            {
                // A window without an accept button is not answered, and false is returned.
                if (!(dialog.AcceptButton is Button accept))
                    return false;
                // The path goes into the one combo box that is not a drop-down list, the file name
                // box. Single fails if there is none or more than one.
                dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                accept.PerformClick();
                return true;
            };
        }

        /// <summary>A step of a modal window of type T: the action is run once it shows.</summary>
        private static Func<Form, bool> On<T>(Action<T> action) where T : Form
        {
            return form =>
            {
                // A window of another type gets false and the action is not run, so a step made by
                // On acts only on a T.
                if (!(form is T window))
                    return false;
                action(window);
                return true;
            };
        }

        /// <summary>A button that opens a window of its own, clicked once the timer's turn is over.</summary>
        private static void ClickLater(Control form, string button)
        {
            // BeginInvoke posts the click to run after the current step has returned, from the
            // message loop. A button that shows another modal window is then not clicked from
            // inside the step that answered the first window.
            form.BeginInvoke(new Action(() => Click(form, button)));
        }

        [Fact]
        public void ModbusMasterDeviceExportedAsATemplateIsAddedAgainFromTheMainWindow()
        {
            // A unique name with the Modbus master export extension; the file is deleted after the
            // window closes.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bacmbm");
            WithMainWindow(main =>
            {
                NewProject(main, "BACnet-ModbusMaster");
                var master = (frmExternalMBM)Tab(main, "p_configExternal");
                master.tv_devices.SelectedNode = master.tv_devices.Nodes[0];
                Click(master, "b_addRTUDevice");
                Select(main, "tp_signalsTab");
                AddRows(main, 1);
                // With one device added, the new row is New Object_1. Register 300 is the value
                // the exported template must carry back.
                EditCell(main, RowOf(main, "Name", "New Object_1"), Column(main, "Register"), "300");

                Tab(main, "p_configExternal");
                master.tv_devices.SelectedNode = master.tv_devices.Nodes[0].Nodes[0];
                // The export asks for its path in a file dialog, which is answered with the temp
                // file.
                Dialogs.Enqueue(ChooseFile(file));
                Click(master, "b_devExportTemplate");
                Assert.True(File.Exists(file));

                master.tv_devices.SelectedNode = master.tv_devices.Nodes[0];
                // Adding from a template takes three steps in order: the templates window clicks
                // Browse once its step returns, the file dialog gets the exported path, and the
                // templates window, met again, names the device Boiler and saves.
                Dialogs.Enqueue(On<frmMbmTemplates>(templates => ClickLater(templates, "b_browse")));
                Dialogs.Enqueue(ChooseFile(file));
                Dialogs.Enqueue(On<frmMbmTemplates>(templates =>
                {
                    Find<Control>(templates, "tb_devName").Text = "Boiler";
                    ClickLater(templates, "b_save");
                }));
                Click(master, "b_templateRTU");
                // The device keeps the slave address it was exported with.
                Assert.Equal("Boiler (1)", master.tv_devices.Nodes[0].Nodes[1].Text);

                XmlDocument saved = Save(main);
                // Device1 stays first, and Boiler is appended second.
                Assert.Equal(new[] { "Device1", "Boiler" }, saved.SelectNodes("Project/ExternalProtocol/RTUDevices/*").Cast<XmlElement>().Select(d => d.GetAttribute("Name")));
                // The template's register signal, now read from the added device.
                Assert.Contains(saved.SelectNodes("Project/ExternalProtocol/Signals/Signal").Cast<XmlNode>(),
                    s => s.SelectSingleNode("Register").InnerText == "300" && s.SelectSingleNode("DeviceIndex").InnerText == "1");
            });
            File.Delete(file);
        }

        /// <summary>
        /// A Modbus device cloned with the automatic BACnet names ticked: each copied row shows the
        /// prefix of its own new instance.
        /// </summary>
        [Fact]
        public void ModbusMasterDeviceClonedWithAutomaticNamesShowsTheCopiesOwnPrefix()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "BACnet-ModbusMaster");
                var master = (frmExternalMBM)Tab(main, "p_configExternal");
                master.tv_devices.SelectedNode = master.tv_devices.Nodes[0];
                Click(master, "b_addRTUDevice");
                Select(main, "tp_signalsTab");
                AddRows(main, 1);
                // Automatic BACnet names are ticked before the clone, so the copied rows get names
                // built with a prefix.
                Find<CheckBox>(main, "cb_autoBacName").Checked = true;

                Tab(main, "p_configExternal");
                master.tv_devices.SelectedNode = master.tv_devices.Nodes[0].Nodes[0];
                // The clone count window is accepted with its default count. The four rows
                // expected below show that this makes one copy.
                Dialogs.Enqueue(On<frmCloneCount>(count => ((Button)count.AcceptButton).PerformClick()));
                Click(master, "b_devClone");
                Select(main, "tp_signalsTab");
                int name = Column(main, "Name");
                // Each name is an object type code with an instance, then the row's name.
                // Device1's rows are BI_0 and AI_0; the copy's rows are BI_1 and AI_1, and the
                // copy's comm error row is named after the copied device, Device1_0.
                Assert.Equal(new[] { "BI_0_Comm Error Device1", "AI_0_New Object_1", "BI_1_Comm Error Device1_0", "AI_1_New Object_1" },
                    Grid(main).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[name].Value)));
            });
        }

        /// <summary>A value typed into a field of a protocol window, then the focus moved on.</summary>
        private static void Enter(Control form, string field, string value)
        {
            // Only combo boxes and numeric boxes have their value set here; any other control is
            // only validated.
            Control control = Find<Control>(form, field);
            if (control is ComboBox combo)
                combo.SelectedItem = value;
            else if (control is NumericUpDown number)
                number.Value = decimal.Parse(value);
            // OnValidated is protected, so reflection raises Validated as if focus had left the
            // field. The saved file then shows the value reaching the project.
            typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static string Text(XmlDocument file, string path)
        {
            // SelectSingleNode returns null for a missing path, so reading InnerText throws and
            // fails the test.
            return file.SelectSingleNode("Project/" + path).InnerText;
        }

        [Fact]
        public void ModbusSlaveRegisterMapIsEditedFromTheMainWindowAndSaved()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "Modbus-KNX");
                // Slave number 7 goes into the internal protocol's window, which Tab shows first.
                Enter(Tab(main, "p_configInternal"), "nb_slaveNumber", "7");
                Select(main, "tp_signalsTab");
                AddRows(main, 2);
                // Row 1 is the second added row. Row 0 keeps address 0, so the saved addresses
                // read 0 then 10.
                EditCell(main, 1, Column(main, "Address"), "10");
                EditCell(main, 1, Column(main, "Length (bits)"), "32");

                XmlDocument saved = Save(main);
                Assert.Equal("7", Text(saved, "InternalProtocol/SlaveNumber"));
                Assert.Equal(new[] { "0", "10" }, saved.SelectNodes("Project/InternalProtocol/Signals/Signal/Address").Cast<XmlNode>().Select(n => n.InnerText));
                Assert.Equal("32", Text(saved, "InternalProtocol/Signals/Signal[@ID='1']/LenBits"));
            });
        }

        [Fact]
        public void ModbusRouterTableAndSettingsAreEditedFromTheMainWindowAndSaved()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "Modbus-Router");
                Form router = Tab(main, "p_configExternal");
                Enter(router, "nb_tcpPort", "1502");
                Enter(router, "cb_baudrate", "19200");
                Select(main, "tp_signalsTab");
                // A router project starts with 8 rows before any row is added, and the file holds
                // the same count of external signals.
                Assert.Equal(8, Grid(main).Rows.Count);

                XmlDocument saved = Save(main);
                Assert.Equal("1502", Text(saved, "ExternalProtocol/TcpPort"));
                Assert.Equal("19200", Text(saved, "ExternalProtocol/BaudRate"));
                Assert.Equal("Modbus TCP Tx Packets", Text(saved, "InternalProtocol/Signals/Signal[@ID='1']/Description"));
                Assert.Equal(8, saved.SelectNodes("Project/ExternalProtocol/Signals/*").Count);
            });
        }

        [Fact]
        public void ModbusRouterColumnsWindowShowsTheCountersActiveAndDescriptionColumnsAndACounterIsSwitchedOff()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "Modbus-Router");
                Select(main, "tp_signalsTab");
                Dialogs.Enqueue(form =>
                {
                    // The step ticks every box of the common columns and saves with b_Save, which
                    // makes Description visible in the grid.
                    foreach (CheckBox box in Find<FlowLayoutPanel>(form, "flp_common").Controls)
                        box.Checked = true;
                    Click(form, "b_Save");
                });
                Click(main, "b_signalsConfig");
                Assert.Empty(Messages);
                Assert.True(Grid(main).Columns["Description"].Visible);
                // Row 1 is saved as the signal with ID 1, which is where the False is read back.
                EditCell(main, 1, Column(main, "Active"), "False");

                XmlDocument saved = Save(main);
                // SignalsEnabled on the Description column records the ticked box.
                Assert.Equal("True", ((XmlElement)saved.SelectSingleNode("Project/Columns/Internal/Column[@Name='Description']")).GetAttribute("SignalsEnabled"));
                Assert.Equal("False", Text(saved, "InternalProtocol/Signals/Signal[@ID='1']/Active"));
            });
        }

        [Fact]
        public void MetersDeletedOneAfterAnotherLeaveTheTreeTheMetersAndThePageInStep()
        {
            WithMainWindow(main =>
            {
                // The project's external part is kept so its meter list can be compared with the
                // tree.
                var mbus = (ExternalMbus)NewProject(main, "BACnet-MBus").mExternal;
                var meters = (frmExternalMbus)Tab(main, "p_configExternal");
                meters.tv_devices.SelectedNode = meters.tv_devices.Nodes[0];
                Find<NumericUpDown>(meters, "nb_devToAdd").Value = 4;
                Click(meters, "b_addDevice");

                // The last meter, then twice the meter whose page the delete leaves shown.
                meters.tv_devices.SelectedNode = meters.tv_devices.Nodes[0].Nodes[3];
                // Three deletes out of four meters: the first removes the last meter, and each
                // later one removes the meter then shown. The tree, _mbusDevices and the page's
                // name box must all agree on Device 2.
                for (int i = 0; i < 3; i++)
                    Click(meters, "b_deviceDelete");
                Assert.Equal(new[] { "Device 2" }, meters.tv_devices.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Device 2" }, mbus._mbusDevices.Select(d => d.Name));
                Assert.Equal("Device 2", Find<Control>(meters, "tb_deviceName").Text);
            });
        }

        /// <summary>What a field does when the focus leaves it.</summary>
        private static void Leave(Control control)
        {
            // Raises Validated without changing the value, as Enter does; the meter window renames
            // the tree node on this event.
            typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void MbusMetersAndTheirRegistersAreEditedFromTheMainWindowAndSaved()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "KNX-MBus");
                var meters = (frmExternalMbus)Tab(main, "p_configExternal");
                meters.tv_devices.SelectedNode = meters.tv_devices.Nodes[0];
                Find<NumericUpDown>(meters, "nb_devToAdd").Value = 2;
                Click(meters, "b_addDevice");
                meters.tv_devices.SelectedNode = meters.tv_devices.Nodes[0].Nodes[1];
                Control name = Find<Control>(meters, "tb_deviceName");
                name.Text = "Water";
                Leave(name);
                // The typed name reaches the tree only once the field is validated.
                Assert.Equal("Water", meters.tv_devices.Nodes[0].Nodes[1].Text);

                Select(main, "tp_signalsTab");
                // The project already has rows of its own, so the count is taken before adding one
                // more.
                int rows = Grid(main).Rows.Count;
                AddRows(main, 1);
                Assert.Equal(rows + 1, Grid(main).Rows.Count);
                // The added row is the only one with Code 6: Measure, which Single checks.
                int row = RowOf(main, "Code", "6: Measure");
                EditCell(main, row, Column(main, "Meter"), "Water");
                EditCell(main, row, Column(main, "Register"), "3");

                XmlDocument saved = Save(main);
                Assert.Equal(new[] { "Device 0", "Water" }, saved.SelectNodes("Project/ExternalProtocol/Devices/*").Cast<XmlElement>().Select(d => d.GetAttribute("Name")));
                // The register signal reads the second meter's register 3 (counted from 0 in the file).
                XmlNode signal = saved.SelectNodes("Project/ExternalProtocol/Objects/Object")[row];
                // Meter Water, the second, is saved as DeviceIndex 1. The code cell 6: Measure is
                // saved as 6, and the grid's register 3 becomes 2.
                Assert.Equal(new[] { "1", "6", "2" }, new[] { "DeviceIndex", "Code", "Register" }.Select(n => signal.SelectSingleNode(n).InnerText));
            });
        }

        [Fact]
        public void MbusMeterExportedAsATemplateIsAddedAgainFromTheMainWindow()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".knxmbus");
            WithMainWindow(main =>
            {
                NewProject(main, "KNX-MBus");
                var meters = (frmExternalMbus)Tab(main, "p_configExternal");
                meters.tv_devices.SelectedNode = meters.tv_devices.Nodes[0];
                Click(meters, "b_addDevice");
                Select(main, "tp_signalsTab");
                AddRows(main, 1);
                int row = RowOf(main, "Code", "6: Measure");
                EditCell(main, row, Column(main, "Meter"), "Device 0");
                // Register 5 in the grid is saved as 4, which is the value the added meter's
                // signal is checked for.
                EditCell(main, row, Column(main, "Register"), "5");

                Tab(main, "p_configExternal");
                meters.tv_devices.SelectedNode = meters.tv_devices.Nodes[0].Nodes[0];
                Dialogs.Enqueue(ChooseFile(file));
                Click(meters, "b_devExportTemplate");
                Assert.True(File.Exists(file));

                meters.tv_devices.SelectedNode = meters.tv_devices.Nodes[0];
                Dialogs.Enqueue(On<frmMbusTemplates>(templates => ClickLater(templates, "b_browse")));
                Dialogs.Enqueue(ChooseFile(file));
                Dialogs.Enqueue(On<frmMbusTemplates>(templates =>
                {
                    Find<Control>(templates, "tb_devName").Text = "Heat";
                    ClickLater(templates, "b_save");
                }));
                Click(meters, "b_templateMBUS");
                // Meter nodes show only the name, with no address in brackets, unlike Modbus
                // devices.
                Assert.Equal("Heat", meters.tv_devices.Nodes[0].Nodes[1].Text);

                XmlDocument saved = Save(main);
                // Device 0 stays first, and Heat is appended second.
                Assert.Equal(new[] { "Device 0", "Heat" }, saved.SelectNodes("Project/ExternalProtocol/Devices/*").Cast<XmlElement>().Select(d => d.GetAttribute("Name")));
                // The template's register signal, now read from the added meter.
                Assert.Contains(saved.SelectNodes("Project/ExternalProtocol/Objects/Object").Cast<XmlNode>(),
                    o => o.SelectSingleNode("Register").InnerText == "4" && o.SelectSingleNode("DeviceIndex").InnerText == "1");
            });
            File.Delete(file);
        }
    }
}
