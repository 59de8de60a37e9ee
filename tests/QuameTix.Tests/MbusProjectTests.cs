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
using QuameTix.Projects;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MBUS;
using QuameTix.Protocols.MBUS.External;
using Xunit;

namespace QuameTix.Tests
{
    /// <summary>
    /// xUnit creates a new instance for every fact and calls Dispose after it, so no state is
    /// shared between tests.
    /// </summary>
    public class MbusProjectTests : IDisposable
    {
        /// <summary>
        /// Set only by the discovery test; null in the others, hence the check in Dispose.
        /// </summary>
        private Gateway _gateway;
        /// <summary>
        /// Created for every test but connected only in the discovery test; Disconnect is still
        /// called in Dispose either way.
        /// </summary>
        private readonly V6CommObject _comm = new V6CommObject();
        /// <summary>
        /// Host forms made by OpenMeters; disposing a host also disposes the meters window added to
        /// its controls.
        /// </summary>
        private readonly List<Form> _forms = new List<Form>();
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so every instance gets its own
        /// folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "mbus-" + Guid.NewGuid().ToString("N"));

        public MbusProjectTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            _comm.Disconnect();
            if (_gateway != null)
                _gateway.Stop();
            foreach (Form form in _forms)
                form.Dispose();
            // Recursive, so the template file written by the template test goes with the folder.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Polls every 20 ms and pumps the message loop in between, so work posted to the UI thread
        /// can run; after 20000 ms by default, the Assert fails the test. A condition already true
        /// returns at once without pumping.
        /// </summary>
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
            // Searches nested controls too; Single throws when the name is missing or appears
            // twice, so a renamed control fails the test here.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void Click(Control form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        /// <summary>What a control does when the focus leaves it.</summary>
        private static void Leave(Control control)
        {
            // OnValidated is protected, so it is reached by reflection; it raises Validated
            // without real focus, which the meters window needs before an edited field reaches its
            // tree.
            typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Runs step on every tick of the message loop of the modal window of type T, once shown,
        /// until step answers true.
        /// </summary>
        private static void WhenShown<T>(Func<T, bool> step) where T : Form
        {
            // A WinForms timer ticks on the UI thread's message loop, so it keeps firing while a
            // modal dialog runs its own loop.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The list is copied first because step may close a form and change OpenForms
                // while it is being enumerated; hidden forms are skipped.
                foreach (T form in Application.OpenForms.OfType<T>().Where(f => f.Visible).ToList())
                {
                    // The break follows the timer's disposal so no later form in the snapshot is
                    // stepped on the same tick.
                    if (step(form))
                    {
                        timer.Stop();
                        timer.Dispose();
                        break;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// A project as the main window holds it: its events handled, its M-Bus window shown with
        /// the project's settings.
        /// </summary>
        private frmExternalMbus OpenMeters(Project project)
        {
            int saves = 0;
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateThisSignalGridView += (s, e) => { };
            project.UpdateNeedSave += (s, e) => saves++;
            project.StopUpdateSignalsGridView += (s, e) => { };
            project.AutoEnumColMainHandler += (s, e) => { };
            // The window comes from the project's external protocol, so the cast holds only for
            // M-Bus projects.
            var form = (frmExternalMbus)project.LoadExternalForm();
            project.LoadExternalConfigOptions(form);
            var host = new Form();
            _forms.Add(host);
            host.Controls.Add(form);
            // Both are shown because Button.PerformClick does nothing for a button that can't be
            // selected, as in a window that is not visible.
            host.Show();
            form.Show();
            return form;
        }

        private static XmlDocument Save(Project project)
        {
            // The protocol names and the three null arguments build a whole project document; only
            // its two protocol nodes are read back.
            return project.GetXMLProject(project._internalProtocol.ToString(), "M-Bus", null, null, null);
        }

        private static T ReadBack<T>(XmlDocument file) where T : Project
        {
            // ProjectMbsMbus is built with MBS as the internal protocol and every other type with
            // KNX, matching how the tests create them. SelectSingleNode gives null when a node is
            // absent.
            T project = (T)Activator.CreateInstance(typeof(T), typeof(T) == typeof(ProjectMbsMbus) ? Internal_Protocol.MBS : Internal_Protocol.KNX, External_Protocol.MBUS, false);
            project.ParseInternalProtocol(file.SelectSingleNode("Project/InternalProtocol"));
            project.ParseExternalProtocol(file.SelectSingleNode("Project/ExternalProtocol"));
            return project;
        }

        private static ExternalMbus Meters(Project project)
        {
            // Throws InvalidCastException when the project's external protocol is not M-Bus.
            return (ExternalMbus)project.mExternal;
        }

        [Fact]
        public void MetersAddedAndEditedInTheirWindowAreSavedWithTheirSignals()
        {
            var project = new ProjectKnxMbus(Internal_Protocol.KNX, External_Protocol.MBUS, true);
            var form = OpenMeters(project);
            // Adding meters needs the root node selected.
            form.tv_devices.SelectedNode = form.tv_devices.Nodes[0];
            Find<NumericUpDown>(form, "nb_devToAdd").Value = 2;
            Click(form, "b_addDevice");
            Assert.Equal(new[] { "Device 0", "Device 1" }, form.tv_devices.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Each meter comes with its comm error, force reading and status signals.
            Assert.Equal(6, project.mInternal._knxObjects.Count);

            form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[1];
            var name = Find<Control>(form, "tb_deviceName");
            name.Text = "Water";
            Leave(name);
            Find<RadioButton>(form, "rb_devSecondary").Checked = true;
            Find<Control>(form, "tb_devIdentifier").Text = "00004321";
            Leave(Find<Control>(form, "tb_devIdentifier"));
            Assert.Equal("Water", form.tv_devices.Nodes[0].Nodes[1].Text);

            // A register signal read from the second meter.
            project.CreateNewRow();
            List<DataGridViewRow> rows;
            Assert.True(project.PopulateSignalsGridView(out rows, out _));
            DataGridViewRow row = rows[6];
            // External columns follow the internal ones, so an external column index is the
            // internal count plus the COL_ value.
            int meters = project.mInternal.columnsCount;
            row.Cells[meters + Meters(project).COL_DEVICE].Value = "Water";
            // By the read-back check, the register typed here is one above the stored index: "3"
            // is saved as Register 2. The name "Water" resolves to DeviceIndex 1.
            row.Cells[meters + Meters(project).COL_REGISTER].Value = "3";
            row.Cells[QuameTix.Protocols.KNX.Internal.InternalKnx._COL_DESCRIPTION].Value = "Water volume";
            project.UpdateObjectsFromRowInfo(row, 6);

            var read = ReadBack<ProjectKnxMbus>(Save(project));
            var readMeters = Meters(read);
            Assert.Equal(new[] { "Device 0", "Water" }, readMeters._mbusDevices.Select(d => d.Name));
            Assert.False(readMeters._mbusDevices[1].IsPrimary);
            Assert.Equal("00004321", readMeters._mbusDevices[1].Identifier);
            // Meter 0's status signals are objects 0 to 2, so meter 1's are 3 to 5, in this order.
            Assert.Equal(new List<MbusCode> { MbusCode.COMM_ERR, MbusCode.DEV_FORCE_READ, MbusCode.DEV_STATUS }, readMeters._mbusObjects.Skip(3).Take(3).Select(o => o.Code).ToList());
            MbusObject signal = readMeters._mbusObjects[6];
            Assert.Equal(new object[] { 1, MbusCode.MEASURE, 2, false }, new object[] { signal.DeviceIndex, signal.Code, signal.Register, signal.IsVirtual });
            Assert.Equal("Water volume", read.mInternal._knxObjects[6].Description);
        }

        [Fact]
        public void MetersDiscoveredThroughTheGatewayBecomeTheProjectsMetersAndSignals()
        {
            _gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "");
            _gateway.Start();
            Assert.Equal(ConnectionError.OK, _comm.ConnectIPTCP(IPAddress.Loopback.ToString(), _gateway.Port, "", out _));
            WaitFor(() => _comm.Connected);

            var project = new ProjectKnxMbus(Internal_Protocol.KNX, External_Protocol.MBUS, true);
            var form = OpenMeters(project);
            // Gives the project the live connection before the scan button is used.
            project.InitializeExternalComms(_comm, form);

            bool started = false;
            WhenShown<frmDiscoverMbus>(discover =>
            {
                // The first tick sets primary addressing and starts the scan; later ticks only
                // wait for its end.
                if (!started)
                {
                    Find<RadioButton>(discover, "rb_primary").Checked = true;
                    Click(discover, "b_scanStart");
                    started = true;
                    return false;
                }
                // The scan's 500 ms timeout thread and the gateway reader, which shows the end of the
                // scan after Save is enabled, call into the window: it stays open until they are done.
                if (!Find<Button>(discover, "b_save").Enabled || Find<Label>(discover, "l_scanInfo").Text != "Scan Finished" || FormDriver.ThreadRunning(discover, "scanningTimeout"))
                    return false;
                Click(discover, "b_save");
                return true;
            });
            // Returns only after the discovery dialog is saved and closed by the callback above.
            Click(form, "b_scanDevices");

            var meters = Meters(project);
            Assert.Equal(new[] { "Meter_1", "Meter_5" }, meters._mbusDevices.Select(d => d.Name));
            Assert.Equal(new[] { "Meter_1", "Meter_5" }, form.tv_devices.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Three status signals a meter, then one signal a discovered register.
            Assert.Equal(9, meters._mbusObjects.Count);
            // Registers 0 and 1 come from Meter_1 (device 0), register 0 from Meter_5 (device 1).
            Assert.Equal(new[] { 0, 1, 0 }, meters._mbusObjects.Skip(6).Select(o => o.Register));
            Assert.Equal(new[] { 0, 0, 1 }, meters._mbusObjects.Skip(6).Select(o => o.DeviceIndex));
            Assert.Equal("Volume flow", project.mInternal._knxObjects[7].Description);
            Assert.Equal("14.076: volume (m3)", JalvirixKnx.ConvertDPTValueToString(project.mInternal._knxObjects[6].Dpt));
            // The volume is in litres (10^-3 m3): an operation of the project converts it.
            Conversion operation = project.mOperations[meters._mbusObjects[6].OperationIDs.Single().ConversionIndex];
            // Param1 is the exponent: -3 scales litres to m3.
            Assert.Equal(-3f, operation.Param1);

            var read = ReadBack<ProjectKnxMbus>(Save(project));
            Assert.Equal(9, Meters(read)._mbusObjects.Count);
            // Meter_5 keeps index 1 after save and read back.
            Assert.Equal(1, Meters(read)._mbusDevices[1].Index);
        }

        [Fact]
        public void TheBusTimeoutsEditedFromTheMetersWindowAreSavedInTheProject()
        {
            var project = new ProjectMbsMbus(Internal_Protocol.MBS, External_Protocol.MBUS, true);
            var form = OpenMeters(project);
            // The advanced parameters button is used only after this box is checked.
            Find<CheckBox>(form, "cb_advancedConfig").Checked = true;
            WhenShown<frmAdvTimeouts>(timeouts =>
            {
                Find<NumericUpDown>(timeouts, "nb_2400ToutUser").Value = 1800;
                Find<NumericUpDown>(timeouts, "nb_timeInterframe").Value = 30;
                Click(timeouts, "b_save");
                return true;
            });
            Click(form, "b_advParams");

            var read = Meters(ReadBack<ProjectMbsMbus>(Save(project)));
            // By these checks, the field edited sets entry 3 of timeoutsUD1, while entry 3 of
            // timeoutsNKE is not edited and stays 1500 through save and read back.
            Assert.Equal(1800, read.timeoutsUD1[3]);
            Assert.Equal(1500, read.timeoutsNKE[3]);
            Assert.Equal(30, read.timeInterFrame);
        }

        [Fact]
        public void AMeterExportedAsATemplateIsAddedAgainWithItsSignalsAndConversions()
        {
            var project = new ProjectKnxMbus(Internal_Protocol.KNX, External_Protocol.MBUS, true);
            var form = OpenMeters(project);
            form.tv_devices.SelectedNode = form.tv_devices.Nodes[0];
            // One meter gives status objects 0 to 2; the two new rows are objects 3 and 4.
            Click(form, "b_addDevice");
            var meters = Meters(project);
            project.CreateNewRow();
            project.CreateNewRow();
            meters._mbusObjects[3].DeviceIndex = 0;
            meters._mbusObjects[3].Register = 4;
            meters._mbusObjects[4].DeviceIndex = 0;
            // The meter's name prefix in a description is replaced by the new meter's name on
            // import: "Device 0 Energy" becomes "Heat Energy".
            project.mInternal._knxObjects[3].Description = "Device 0 Energy";
            project.mInternal._knxObjects[4].Enabled = false;
            project.mOperations.Add(new Conversion { Type = Enums.ConversionType.ARITH, Param1 = 3, Param2 = 1 });
            project.mOperations.Add(new Conversion { Type = Enums.ConversionType.ARITH, Param1 = -2, Param2 = 1 });
            // Index 1 is the second operation added, the -2 one, which the target also holds at
            // index 0.
            meters._mbusObjects[3].OperationIDs.Add(new ConversionId { ConversionIndex = 1 });

            string file = Path.Combine(_folder, "meter.knxmbus");
            Assert.True(new MbusTemplate().GenerateTemplate(project, meters._mbusDevices[0], project.mInternal._knxObjects, meters._mbusObjects, project.mFilters, project.mOperations, file));

            // The template is added from the meters window as a third meter.
            var target = new ProjectKnxMbus(Internal_Protocol.KNX, External_Protocol.MBUS, true);
            // An equal operation placed in the target beforehand lets the import reuse it instead
            // of adding a copy.
            target.mOperations.Add(new Conversion { Type = Enums.ConversionType.ARITH, Param1 = -2, Param2 = 1 });
            var targetForm = OpenMeters(target);
            targetForm.tv_devices.SelectedNode = targetForm.tv_devices.Nodes[0];
            // Two meters fill objects 0 to 5, so the imported meter gets index 2, status objects 6
            // to 8 and its register at 9.
            Find<NumericUpDown>(targetForm, "nb_devToAdd").Value = 2;
            Click(targetForm, "b_addDevice");
            WhenShown<frmMbusTemplates>(templates =>
            {
                // The private loader is called with the path, so no file dialog is needed; the
                // grid then lists the template's two signals.
                typeof(frmMbusTemplates).GetMethod("LoadTemplate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(templates, new object[] { file });
                Assert.Equal(2, Find<DataGridView>(templates, "dgv_objects").Rows.Count);
                Find<Control>(templates, "tb_devName").Text = "Heat";
                // Unchecked, so the disabled signal at object 4 is not imported.
                Find<CheckBox>(templates, "cb_importDisabled").Checked = false;
                Click(templates, "b_save");
                return true;
            });
            Click(targetForm, "b_templateMBUS");

            var targetMeters = Meters(target);
            Assert.Equal("Heat", targetMeters._mbusDevices[2].Name);
            Assert.Equal(2, targetMeters._mbusDevices[2].Index);
            // Its status signals and its enabled register; the disabled one is left out.
            Assert.Equal(10, targetMeters._mbusObjects.Count);
            MbusObject register = targetMeters._mbusObjects[9];
            Assert.Equal(new object[] { 2, 4, MbusCode.MEASURE }, new object[] { register.DeviceIndex, register.Register, register.Code });
            Assert.Equal("Heat Energy", target.mInternal._knxObjects[9].Description);
            // The template's operation equals the target's first one, which is used again.
            Assert.Equal(0, register.OperationIDs.Single().ConversionIndex);
            Assert.Single(target.mOperations);
        }

        [Fact]
        public void TheGatewayConfigurationLinksEachSignalToItsMeterAndTheBusSettingsComeBack()
        {
            // No window is opened, so only the handlers the project raises here are attached.
            var project = new ProjectMbsMbus(Internal_Protocol.MBS, External_Protocol.MBUS, false);
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateNeedSave += (s, e) => { };
            var meters = Meters(project);
            meters.baudrate = 9600;
            meters.timePolling = 60;
            meters._mbusDevices.Add(new MbusDevice { Index = 0, Name = "A", Enabled = false, IsPrimary = true, Address = 1, Identifier = "0", Manufacturer = "ABC" });
            meters._mbusDevices.Add(new MbusDevice { Index = 1, Name = "B", Enabled = true, IsPrimary = true, Address = 2, Identifier = "0", Manufacturer = "ABC" });
            // The private helper makes the three status signals of each meter, objects 0 to 5; the
            // two new rows are objects 6 and 7.
            typeof(ProjectMbsMbus).GetMethod("CreateVirtualErrorSignals", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(project, new object[] { 0 });
            typeof(ProjectMbsMbus).GetMethod("CreateVirtualErrorSignals", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(project, new object[] { 1 });
            project.CreateNewRow();
            project.CreateNewRow();
            meters._mbusObjects[6].DeviceIndex = 0;
            meters._mbusObjects[7].DeviceIndex = 1;
            meters._mbusObjects[7].Register = 5;

            // Only enabled meters are kept and renumbered from 0, so B, index 1 in the project,
            // becomes index 0 at the gateway.
            Assert.True(project.PreXBLActions(out _));
            // Only meter B is enabled: it is the gateway's first meter, with its register and its
            // status signals (the Modbus registers at positions 0 to 3).
            Assert.Equal("B", meters._enabledDevices.Single().Name);
            Assert.Equal(0, meters._enabledDevices[0].Index);
            Assert.Equal(new[] { 0, 2 }, new[] { meters._enabledDevices[0].IdxCommError, meters._enabledDevices[0].IdxStatus });
            Assert.Equal(new[] { 0, 0 }, new[] { meters._enabledDevices[0].FirstIndex, meters._enabledDevices[0].LastIndex });
            MbsObject register = project.mInternal.EnabledMbsObjects[3];
            Assert.Equal(unchecked((short)0x8000), register.externalID);
            Assert.Equal(unchecked((short)0xC002), project.mInternal.EnabledMbsObjects[2].externalID);

            XblNode node;
            Assert.True(project.CreateExternalXBLNode(out node, out _));
            var received = Meters(new ProjectMbsMbus(Internal_Protocol.MBS, External_Protocol.MBUS, false));
            // Serializing and parsing the node mimics sending the configuration, so only what
            // survives that trip is checked.
            received.UpdateMBUSParametersFromXBL((XblNode)XBLParser.parse(XBLParser.Serialize(node))[0]);
            Assert.Equal(new[] { 9600, 60 }, new[] { received.baudrate, received.timePolling });
        }

        [Fact]
        public void DeletingAMeterDeletesItsStatusSignalsAndMovesTheLaterMetersSignals()
        {
            var project = new ProjectKnxMbus(Internal_Protocol.KNX, External_Protocol.MBUS, true);
            var form = OpenMeters(project);
            form.tv_devices.SelectedNode = form.tv_devices.Nodes[0];
            // Three meters fill objects 0 to 8; the two new rows, 9 and 10, go to meters 1 and 2.
            Find<NumericUpDown>(form, "nb_devToAdd").Value = 3;
            Click(form, "b_addDevice");
            project.CreateNewRow();
            project.CreateNewRow();
            var meters = Meters(project);
            meters._mbusObjects[9].DeviceIndex = 1;
            meters._mbusObjects[10].DeviceIndex = 2;

            form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[1];
            // The delete acts on the multi-selection, so both properties are set.
            form.tv_devices.SelectedNodes = new List<TreeNode> { form.tv_devices.Nodes[0].Nodes[1] };
            // The confirmation asked before deleting is answered yes.
            WhenShown<Form>(message =>
            {
                // The message box is recognised by type name; setting DialogResult on a modal form
                // closes it.
                if (message.GetType().Name != "MessageBoxForm")
                    return false;
                message.DialogResult = DialogResult.Yes;
                return true;
            });
            Click(form, "b_deviceDelete");

            // The remaining meters are renumbered without a gap.
            Assert.Equal(new[] { 0, 1 }, meters._mbusDevices.Select(d => d.Index));
            Assert.Equal(new[] { "Device 0", "Device 2" }, form.tv_devices.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Eleven objects lose the deleted meter's three status signals.
            Assert.Equal(8, meters._mbusObjects.Count);
            // Meter 1's signal is unassigned with NO_DEVICE, and meter 2's signal moves to the new
            // index 1.
            Assert.Equal(new[] { ExternalMbus.NO_DEVICE, 1 }, meters._mbusObjects.Skip(6).Select(o => o.DeviceIndex));
            // ConfigIDs are renumbered to run from 0 to 7 with no gap.
            Assert.Equal(Enumerable.Range(0, 8), meters._mbusObjects.Select(o => o.ConfigID));
        }
    }
}
