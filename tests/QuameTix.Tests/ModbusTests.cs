/*
 * Checks the Modbus slave, router and master sides. Projects are built in code or through their
 * forms, saved to XML through the same GetXMLProject path the program uses, and parsed back into a
 * fresh project for comparison. Other tests check the gateway (XBL) configuration, grid row
 * editing and validation, and poll record grouping. Private fields and handlers are reached by
 * reflection, which lets the settings forms be driven without being shown. NewRouterProject,
 * NewMaster and NewMasterProject build the fixtures that several tests share.
 */
using QuameTix.Projects;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.External;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.MB.Router;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace QuameTix.Tests
{
    public class ModbusTests
    {
        private static T Field<T>(object owner, string name)
        {
            // Public and non-public instance fields of the runtime type are searched. A wrong name
            // gives a null FieldInfo and a NullReferenceException, and a wrong type fails the
            // cast.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// The project written as the program writes its file: internal and external protocol
        /// sections under the Project root.
        /// </summary>
        private static XmlDocument SaveProject(Project project)
        {
            return project.GetXMLProject(project.GetInternalTabName(), project.GetExternalTabName(), null, null, null);
        }

        private static void LoadProject(Project project, XmlDocument xDoc)
        {
            // The XPath names match the sections that SaveProject writes under the Project root.
            project.ParseInternalProtocol(xDoc.SelectSingleNode("Project/InternalProtocol"));
            project.ParseExternalProtocol(xDoc.SelectSingleNode("Project/ExternalProtocol"));
        }

        private static ProjectMBSRouter NewRouterProject()
        {
            ProjectMBSRouter project = new ProjectMBSRouter(Internal_Protocol.MBS, External_Protocol.MBSROUTER, false);
            // A new router project starts out needing its signals rebuilt for its header version.
            // RecreateSignals then fills in the eight slave registers that the tests rely on.
            Assert.True(project.NeedRecreateSignals(project.HeaderVersion));
            project.RecreateSignals(project.HeaderVersion);
            return project;
        }

        [Fact]
        public void SlaveRegisterMapAndRouterSettingsReadBackFromTheProjectFile()
        {
            ProjectMBSRouter project = NewRouterProject();
            InternalMbs slave = Field<InternalMbs>(project, "mInternal");
            ExternalMBSRouter router = Field<ExternalMBSRouter>(project, "mExternal");
            Assert.Equal(8, slave.MbsObjects.Count);
            // The edits cover a per-register flag, a conversion, slave settings and router
            // settings, so each kind is checked after reload.
            slave.MbsObjects[3].isEnabled = false;
            slave.MbsObjects[5].operationIDs.Add(new ConversionId() { ConversionIndex = 2, IsInverted = true });
            slave.SlaveNumber = 7;
            slave.Media = 2;
            router.tcpPort = 1502;
            router.baudRate = 19200;

            // The read-back project skips RecreateSignals, so every register it holds comes from
            // the saved file.
            ProjectMBSRouter readBack = new ProjectMBSRouter(Internal_Protocol.MBS, External_Protocol.MBSROUTER, false);
            LoadProject(readBack, SaveProject(project));

            InternalMbs readSlave = Field<InternalMbs>(readBack, "mInternal");
            ExternalMBSRouter readRouter = Field<ExternalMBSRouter>(readBack, "mExternal");
            Assert.Equal(8, readSlave.ObjectsCount);
            Assert.Equal(slave.MbsObjects.Select(x => x.address), readSlave.MbsObjects.Select(x => x.address));
            Assert.Equal(slave.MbsObjects.Select(x => x.description), readSlave.MbsObjects.Select(x => x.description));
            Assert.False(readSlave.MbsObjects[3].isEnabled);
            // Register 1 was never edited, so READWRITE here is the value set by RecreateSignals
            // surviving the round trip.
            Assert.Equal(MbsReadWrite.READWRITE, readSlave.MbsObjects[1].readWrite);
            Assert.True(readSlave.MbsObjects[5].operationIDs[0].IsInverted);
            Assert.Equal(7, readSlave.SlaveNumber);
            Assert.Equal(2, readSlave.Media);
            Assert.Equal(1502, readRouter.tcpPort);
            Assert.Equal(19200, readRouter.baudRate);
            // Each router counter's signalIndex follows its slave register's position, 0 through
            // 7.
            Assert.Equal(Enumerable.Range(0, 8), readRouter._mbsObjects.Select(x => x.signalIndex));
        }

        [Fact]
        public void RouterCountersArePairedWithTheirRegistersInTheGatewayConfiguration()
        {
            ProjectMBSRouter project = NewRouterProject();
            InternalMbs slave = Field<InternalMbs>(project, "mInternal");
            ExternalMBSRouter router = Field<ExternalMBSRouter>(project, "mExternal");
            // Moving register 0 to address 20 breaks the address order, and disabling register 2
            // leaves seven enabled.
            slave.MbsObjects[0].address = 20;
            slave.MbsObjects[2].isEnabled = false;

            Assert.True(project.PreXBLActions(out string message), message);
            Assert.Equal(7, slave.EnabledMbsObjects.Count);
            // PreXBLActions leaves the enabled registers sorted by ascending address.
            Assert.Equal(slave.EnabledMbsObjects.Select(x => x.address).OrderBy(x => x), slave.EnabledMbsObjects.Select(x => x.address));
            // Each enabled counter names, by externalID, the position of its register in the map
            // sent to the gateway.
            foreach (MbsRouterObject counter in router._enabledMbsObjects)
            {
                // externalID is an index into the sorted enabled list. So the counter of the
                // register moved to address 20 must point at that register's new position.
                Assert.Equal(counter.configID, slave.EnabledMbsObjects[counter.externalID].configID);
            }
            Assert.True(project.CreateInternalXBLNode(out XblNode slaveNode, out message), message);
            Assert.True(project.CreateExternalXBLNode(out XblNode routerNode, out message), message);
            Assert.Equal(2u, slaveNode.tagId);
            Assert.Equal(22u, routerNode.tagId);
        }

        [Fact]
        public void RouterAndSlaveMayNotShareTheirTcpPort()
        {
            ProjectMBSRouter project = NewRouterProject();
            int firstError = -1;
            // A fresh project passes, which shows the failure below comes only from the port
            // change.
            Assert.True(project.CheckProject(ref firstError, false, out ErrorCheckProject error, out string message), message);
            // Copying the slave's TCP port into the router is the only change made, and it must be
            // reported as GENERAL.
            Field<ExternalMBSRouter>(project, "mExternal").tcpPort = Field<InternalMbs>(project, "mInternal").TcpPort;
            Assert.False(project.CheckProject(ref firstError, false, out error, out message));
            Assert.Equal(ErrorCheckProject.GENERAL, error);
        }

        /// <summary>
        /// Two 16-bit words at 10 and 11 do not overlap. The same address with no bit clashes,
        /// while bits 3 and 4 of one address may coexist and a repeated bit clashes. A 32-bit value
        /// at 10 also covers 11, so it clashes with a word at 11. Bit 255 beside bit 2 at one
        /// address is refused.
        /// </summary>
        [Theory]
        [InlineData(10, -1, 16, 11, -1, 16, true)]
        [InlineData(10, -1, 16, 10, -1, 16, false)]
        [InlineData(10, 3, 16, 10, 4, 16, true)]
        [InlineData(10, 3, 16, 10, 3, 16, false)]
        [InlineData(10, -1, 32, 11, -1, 16, false)]
        [InlineData(10, 255, 16, 10, 2, 16, false)]
        public void EnabledRegistersMayShareAnAddressOnlyThroughDifferentBits(int address1, int bit1, int len1, int address2, int bit2, int len2, bool valid)
        {
            InternalMbs slave = new InternalMbs(false, false);
            slave.CreateMBSObject(0, 0, "a", true, len1, 0, address1, bit1, 0);
            slave.CreateMBSObject(1, 1, "b", true, len2, 0, address2, bit2, 0);
            int firstError = -1;
            // The method returns "0" when all registers pass.
            string result = slave.CheckProjectObjects(slave.MbsObjects, ref firstError);
            Assert.Equal(valid, result == "0");
            // firstError stays -1 when the registers pass and becomes 1, the second register, when
            // the pair clashes.
            Assert.Equal(valid ? -1 : 1, firstError);
        }

        [Fact]
        public void EditedGridRowIsStoredInItsRegister()
        {
            InternalMbs slave = new InternalMbs(false, false);
            slave.CreateMBSObject(0, 0, "a", true, 16, 0, 1, -1, 0);
            DataGridViewRow row = new DataGridViewRow();
            // The row is filled with columnsCount cells, and each cell is then set as text, as a
            // user would type it.
            slave.PopulateRow(ref row, 0);
            Assert.Equal(slave.columnsCount, row.Cells.Count);
            row.Cells[slave.COL_ADDRESS].Value = "300";
            row.Cells[slave.COL_BIT].Value = "4";
            row.Cells[slave.COL_RW].Value = "R/W";
            row.Cells[slave.COL_FORMAT].Value = "Float";
            // SaveThisRow parses the text cells into the register, including "R/W" and "Float".
            slave.SaveThisRow(row, 0);
            Assert.Equal(300, slave.MbsObjects[0].address);
            Assert.Equal(4, slave.MbsObjects[0].bit);
            Assert.Equal(MbsReadWrite.READWRITE, slave.MbsObjects[0].readWrite);
            Assert.Equal((int)DataFormat.FLOAT, slave.MbsObjects[0].format);
            // Writing is enabled because the register was made READWRITE.
            Assert.True(slave.GetWriteEnabled(0));

            bool isCorrect = true;
            row.Cells[slave.COL_ADDRESS].Value = "70000";
            // 70000 is refused, and CheckThisRow puts back the last saved value, "300", instead of
            // keeping the bad one.
            slave.CheckThisRow(row, slave.COL_ADDRESS, ref isCorrect);
            Assert.False(isCorrect);
            Assert.Equal("300", row.Cells[slave.COL_ADDRESS].Value);
            // Bit 16 is refused as an error, while bit 4 was accepted above.
            Assert.False(slave.CheckAllowedValue(slave.COL_BIT, "16", out string message, out RowValidation validation));
            Assert.Equal(RowValidation.ERROR, validation);
        }

        [Fact]
        public void SlaveSettingsFormShowsAndReportsTheSettings()
        {
            InternalMbs slave = new InternalMbs(false, false);
            slave.BaudRate = 19200;
            slave.TcpPort = 1502;
            slave.AddressMode = MBSAddressMode.CUSTOM;
            using (frmInternalMBS form = (frmInternalMBS)slave.GetMyForm())
            {
                // The form is never shown. LoadFormOptions alone copies the slave's settings into
                // its controls.
                slave.LoadFormOptions(form);
                Assert.Equal("19200", form.cb_baudrate.Text);
                Assert.Equal(1502, form.nb_tcpPort.Value);
                Assert.Equal(0, form.cb_dataType.SelectedIndex);

                object modeSent = null;
                form.AddressModeChanged += (s, e) => modeSent = s;
                form.cb_addressMode.SelectedIndex = (int)MBSAddressMode.FIXED;
                // The form raises AddressModeChanged with the new mode as the sender.
                Assert.Equal(MBSAddressMode.FIXED, modeSent);

                bool changed = false;
                bool updateGrid = false;
                form.UpdateInfo += (s, e) => slave.UpdateInfoInternal(s, e, ref changed, ref updateGrid);
                // Once UpdateInfo is wired to the slave, picking data type 3 changes the slave's
                // stop bits to 2 and the form shows the same value.
                form.cb_dataType.SelectedIndex = 3;
                Assert.True(changed);
                Assert.Equal(2, slave.StopBits);
                Assert.Equal("2", form.cb_stopBits.Text);

                form.SetAddressModeEnabled(true, false);
                // Calling SetAddressModeEnabled(true, false) leaves two address modes to choose
                // from.
                Assert.Equal(2, form.cb_addressMode.Items.Count);
            }
        }

        [Fact]
        public void RouterSettingsFormShowsTheProjectsSettingsAndTakesItsEdits()
        {
            ProjectMBSRouter project = NewRouterProject();
            ExternalMBSRouter router = Field<ExternalMBSRouter>(project, "mExternal");
            router.timeInterFrame = 25;
            bool needSave = false;
            project.UpdateNeedSave += (s, e) => needSave = true;
            using (frmExternalMBSRouter form = (frmExternalMBSRouter)project.LoadExternalForm())
            {
                project.LoadExternalConfigOptions(form);
                Assert.Equal(25, form.nb_timeInterFrame.Value);
                form.nb_keepAlive.Value = 30;
                MethodInfo leave = typeof(frmExternalMBSRouter).GetMethod("control_Leave", BindingFlags.Instance | BindingFlags.NonPublic);
                // The form is never shown or focused, so Leave never fires on its own. Invoking
                // the private handler is what copies the new keep-alive value back into the router
                // and raises UpdateNeedSave.
                leave.Invoke(form, new object[] { form.nb_keepAlive, EventArgs.Empty });
            }
            // Both checks run after the form is disposed, which shows the edit was stored in the
            // project and not only in the control.
            Assert.True(needSave);
            Assert.Equal(30, router.keepAlive);
        }
    
        /// <summary>
        /// A master with slave 1 (two holding register runs and an input register) and slave 2
        /// on the serial line.
        /// </summary>
        private static ExternalMbm NewMaster()
        {
            ExternalMbm master = new ExternalMbm(false);
            master._rtuDevices.Add(new MbmDevice() { Index = 0, Name = "Boiler", SlaveIndex = 1, Enabled = true });
            master._rtuDevices.Add(new MbmDevice() { Index = 1, Name = "Meter", SlaveIndex = 2, Enabled = true });
            // Slave 1's float at register 10 is 32 bits wide, so it covers registers 10 and 11.
            master.CreateMBMObject(0, 0, 0, 0, FunctionCodes.READ_HOLDING_REGISTER, 10, 32, DataFormat.FLOAT, -1, MbsReadWrite.READ);
            master.CreateMBMObject(1, 1, 0, 0, FunctionCodes.READ_HOLDING_REGISTER, 0, 16, DataFormat.UNSIGNED, -1, MbsReadWrite.READ);
            master.CreateMBMObject(2, 2, 0, 0, FunctionCodes.WRITE_HOLDING_REGISTER, 1, 16, DataFormat.UNSIGNED, -1, MbsReadWrite.READWRITE);
            master.CreateMBMObject(3, 3, 0, 0, FunctionCodes.READ_INPUT_REGISTER, 0, 16, DataFormat.UNSIGNED, -1, MbsReadWrite.READ);
            master.CreateMBMObject(4, 4, 0, 1, FunctionCodes.READ_HOLDING_REGISTER, 5, 16, DataFormat.UNSIGNED, -1, MbsReadWrite.READ);
            // Slave 2's write at register 6 is a TRIGGER, and the expected poll records below
            // never include register 6.
            master.CreateMBMObject(5, 5, 0, 1, FunctionCodes.WRITE_HOLDING_REGISTER, 6, 16, DataFormat.UNSIGNED, -1, MbsReadWrite.TRIGGER);
            // Filling the enabled list directly lets poll generation run without PreXBLActions.
            master._enabledMbmObjects = master._mbmObjects.ToList();
            return master;
        }

        private static string Records(List<PollRecord> records)
        {
            // Each record prints as device:function:first-last register:first-last value index,
            // with the function code cast to int.
            return string.Join(" ", records.Select(x => x.device + ":" + (int)x.func + ":" + x.regStart + "-" + x.regStop + ":" + x.indexFirst + "-" + x.indexLast));
        }

        /// <summary>
        /// With requests of up to 125 registers and gaps allowed, slave 1's holding registers 0 to
        /// 11 (twelve, counting the write at 1 and the float at 10-11) form one request covering
        /// values 0-2. Without gaps, 0-1 and 10-11 split. A limit of 4 splits them too, since 0 to
        /// 11 spans 12 registers. The input register and slave 2 always get records of their own.
        /// </summary>
        [Theory]
        [InlineData(125, true, "1:0:0-11:0-2 1:1:0-0:3-3 2:0:5-5:4-4")]
        [InlineData(125, false, "1:0:0-1:0-1 1:0:10-11:2-2 1:1:0-0:3-3 2:0:5-5:4-4")]
        [InlineData(4, true, "1:0:0-1:0-1 1:0:10-11:2-2 1:1:0-0:3-3 2:0:5-5:4-4")]
        public void PollRecordsGroupEachDevicesRegistersUpToTheRequestSize(int maxRegisters, bool missingRegisters, string expected)
        {
            Assert.Equal(expected, Records(NewMaster().GenerateAllPollRecords(maxRegisters, missingRegisters)));
        }

        [Fact]
        public void PollRecordsDialogPreviewsTheRecordsAndKeepsTheChosenSize()
        {
            ExternalMbm master = NewMaster();
            // A size of 1 is set below the minimum, and the dialog must raise it.
            master.pollRecordMaxReg = 1;
            using (frmPollRecords form = new frmPollRecords(master))
            {
                form.Show();
                // The widest enabled value takes two registers, so no request may be smaller.
                Assert.Equal(2, form.max_data);
                // The preview shows the same four records as the split cases of the theory above.
                Assert.Equal(4, form.dgv_pollRecords.Rows.Count);
                // The first record, registers 0-1, shows 2 in Cells[4].
                Assert.Equal("2", form.dgv_pollRecords.Rows[0].Cells[4].Value);
                form.Close();
            }
        }

        [Fact]
        public void RemovingADeviceOrANodeRenumbersTheDevicesAfterIt()
        {
            ExternalMbm master = NewMaster();
            master._tcpNodes.Add(new MbmTcpNode() { Index = 0, Description = "Node0" });
            master._tcpNodes.Add(new MbmTcpNode() { Index = 1, Description = "Node1" });
            // The chiller sits in the second TCP node and carries NodeIndex 2.
            master._tcpNodes[1].ContainedDevices.Add(new MbmDevice() { Index = 0, Name = "Chiller", SlaveIndex = 1, NodeIndex = 2, Enabled = true });
            master.CreateMBMObject(6, 6, 2, 0, FunctionCodes.READ_HOLDING_REGISTER, 0, 16, DataFormat.UNSIGNED, -1, MbsReadWrite.READ);

            // Boiler's objects are removed first, so that only renumbering of the remaining
            // objects is tested.
            master._mbmObjects.RemoveAll(x => x.nodeIndex == 0 && x.deviceIndex == 0);
            // Removing the Boiler moves the Meter to index 0, and objects on that device follow,
            // as GetDeviceText now resolves to "RTU: Meter".
            master.RemoveDevice(master._rtuDevices[0]);
            Assert.Equal("Meter", master._rtuDevices[0].Name);
            Assert.Equal(0, master._rtuDevices[0].Index);
            Assert.Equal("RTU: Meter", master.GetDeviceText(master._mbmObjects[0].nodeIndex, master._mbmObjects[0].deviceIndex));

            // Removing the first node lowers the chiller's NodeIndex from 2 to 1. The last
            // object's node index follows too, since its text still resolves to Node1.
            master.RemoveTCPNode(0);
            Assert.Equal(1, master._tcpNodes[0].ContainedDevices[0].NodeIndex);
            Assert.Equal("Node1: Chiller", master.GetDeviceText(master._mbmObjects.Last().nodeIndex, master._mbmObjects.Last().deviceIndex));
        }

        [Fact]
        public void MasterDevicesNodesAndRegistersReadBackFromTheProjectFile()
        {
            ExternalMbm master = NewMaster();
            master._tcpNodes.Add(new MbmTcpNode() { Index = 0, Description = "Node0", IPAddress = System.Net.IPAddress.Parse("127.0.0.1"), Port = 502 });
            master._tcpNodes[0].ContainedDevices.Add(new MbmDevice() { Index = 0, Name = "Chiller", SlaveIndex = 9, NodeIndex = 1, Enabled = false });
            master.mediaType = 2;
            master.pollRecordsEnabled = true;
            master.pollRecordMaxReg = 40;

            XmlDocument xDoc = new XmlDocument();
            XmlElement node = master.GetXMLProtocol(xDoc.CreateElement("ExternalProtocol"), xDoc);
            ExternalMbm readBack = new ExternalMbm(false);
            // A fresh master is filled only from the element written above, so every value checked
            // must have passed through the XML.
            readBack.ParseProtocolXML(node);

            Assert.Equal(new[] { "Boiler", "Meter" }, readBack._rtuDevices.Select(x => x.Name));
            Assert.Equal("127.0.0.1", readBack._tcpNodes[0].IPAddress.ToString());
            Assert.Equal(9, readBack._tcpNodes[0].ContainedDevices[0].SlaveIndex);
            Assert.False(readBack._tcpNodes[0].ContainedDevices[0].Enabled);
            Assert.Equal(master._mbmObjects.Select(x => x.register), readBack._mbmObjects.Select(x => x.register));
            Assert.Equal(MbsReadWrite.TRIGGER, readBack._mbmObjects[5].readWrite);
            Assert.Equal(DataFormat.FLOAT, readBack._mbmObjects[0].format);
            Assert.Equal(40, readBack.pollRecordMaxReg);
            Assert.True(readBack.pollRecordsEnabled);
            Assert.Equal(2, readBack.mediaType);

            // The enabled list is not stored in the file, so it is rebuilt by SortForPolling
            // before the gateway node is made.
            readBack._enabledMbmObjects = readBack.SortForPolling(readBack._mbmObjects);
            Assert.True(readBack.CreateExternalXBLNode(out XblNode xbl, out string message), message);
            Assert.Equal(4u, xbl.tagId);
        }

        [Fact]
        public void RegisterRowOfTheGridIsStoredInItsObject()
        {
            ExternalMbm master = NewMaster();
            DataGridViewRow row = new DataGridViewRow();
            // Object 4 belongs to the second serial device, so its device cell reads "RTU: Meter".
            master.PopulateRow(ref row, 4);
            Assert.Equal("RTU: Meter", row.Cells[master.COL_DEVICE].Value);
            row.Cells[master.COL_DEVICE].Value = "RTU: Boiler";
            row.Cells[master.COL_REGISTER].Value = "40";
            row.Cells[master.COL_FUNCTION].Value = JalvirixMb.FunctionDescriptions[(int)FunctionCodes.READ_COILS];
            // The device is chosen by its "RTU: name" text, and the function by its description
            // text. SaveThisRow maps both back to an index and a code.
            master.SaveThisRow(row, 4);
            Assert.Equal(0, master._mbmObjects[4].deviceIndex);
            Assert.Equal(40, master._mbmObjects[4].register);
            Assert.Equal(FunctionCodes.READ_COILS, master._mbmObjects[4].function);
            // A device name that no device has is refused.
            Assert.False(master.CheckAllowedValue(master.COL_DEVICE, "RTU: Nobody", out string message, out RowValidation validation));
        }

        private static void Invoke(object owner, string method, params object[] args)
        {
            // Only non-public instance methods are searched, so a public method by that name would
            // not be found.
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>
        /// A KNX to Modbus master project with the devices given added on the serial line through
        /// its external form, as a user adds them.
        /// </summary>
        private static ProjectKnxMbm NewMasterProject(int devices, out frmExternalMBM form)
        {
            ProjectKnxMbm project = new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, false);
            form = (frmExternalMBM)project.LoadExternalForm();
            project.LoadExternalConfigOptions(form);
            // The serial line's root node is selected so that the added devices go onto the RTU
            // line.
            form.tv_devices.SelectedNode = form.tv_devices.Nodes[0];
            ((NumericUpDown)typeof(frmExternalMBM).GetField("nb_RTUdevToAdd", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Value = devices;
            form.allowCreate = true;
            // The form is never shown, so the private click handler is invoked directly instead of
            // clicking the button.
            Invoke(form, "b_addRTUDevice_Click", form, EventArgs.Empty);
            return project;
        }

        [Fact]
        public void MasterDevicesAndRegistersAddedOnTheFormReadBackFromTheProjectFile()
        {
            ProjectKnxMbm project = NewMasterProject(2, out frmExternalMBM form);
            using (form)
            {
                Assert.Equal(new[] { "Device1", "Device2" }, project.mExternal._rtuDevices.Select(x => x.Name));
                Assert.Equal(new[] { 1, 2 }, project.mExternal._rtuDevices.Select(x => x.SlaveIndex));
                // Each device brings its communication error signal.
                Assert.Equal(2, project.mInternal._knxObjects.Count(x => x.IsVirtual));
            }
            project.CreateNewRow();
            DataGridViewRow row = new DataGridViewRow();
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string message), message);
            // Row 2 is the signal made by CreateNewRow, after the two error signals.
            row = rows[2];
            // In the combined grid the internal columns come first, so an external column sits at
            // its own index plus the internal columnsCount.
            int register = project.mInternal.columnsCount + project.mExternal.COL_REGISTER;
            row.Cells[register].Value = "123";
            row.Cells[project.mInternal.columnsCount + project.mExternal.COL_DEVICE].Value = "RTU: Device2";
            // UpdateObjectsFromRowInfo writes the row back into the objects, moving signal 2 to
            // register 123 on Device2.
            project.UpdateObjectsFromRowInfo(row, 2);

            ProjectKnxMbm readBack = new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, false);
            LoadProject(readBack, SaveProject(project));
            Assert.Equal(2, readBack.mExternal._rtuDevices.Count);
            Assert.Equal(3, readBack.mExternal._mbmObjects.Count);
            Assert.Equal(123, readBack.mExternal._mbmObjects[2].register);
            Assert.Equal(1, readBack.mExternal._mbmObjects[2].deviceIndex);
            // Object 1 is Device2's error signal, and it reads back as virtual.
            Assert.True(readBack.mExternal._mbmObjects[1].isVirtual);
        }

        [Fact]
        public void RemovingADeviceOnTheFormDeletesItsSignals()
        {
            ProjectKnxMbm project = NewMasterProject(2, out frmExternalMBM form);
            using (form)
            {
                project.CreateNewRow();
                form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[0];
                // A copy of the first device is passed on, so the removal is told which device to
                // drop without relying on the list entry itself.
                MbmDevice first = new MbmDevice(project.mExternal._rtuDevices[0]);
                form.GetType().GetMethod("RemoveSlave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { first });
                // The project's private handler removes Device1's signals, namely its error signal
                // and the new row, leaving one of the three.
                Invoke(project, "RemoveDevice", first, new MyEventArgs(true));
            }
            Assert.Equal("Device2", project.mExternal._rtuDevices.Single().Name);
            Assert.Single(project.mInternal._knxObjects);
            // The remaining signal now points at device index 0 and its configID is renumbered to
            // 0.
            Assert.Equal(0, project.mExternal._mbmObjects.Single().deviceIndex);
            Assert.Equal(Enumerable.Range(0, 1), project.mExternal._mbmObjects.Select(x => (int)x.configID));
        }

        [Fact]
        public void DeviceTemplateAddsTheDeviceWithItsEnabledSignals()
        {
            ProjectKnxMbm source = NewMasterProject(1, out frmExternalMBM form);
            form.Dispose();
            source.CreateNewRow();
            source.CreateNewRow();
            // The source has three signals: the error signal and two new rows. The third is set to
            // register 300 so it can be recognised after import.
            source.mExternal._mbmObjects[2].register = 300;
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mbm-template-test.knxmbm");
            Assert.True(ModbusTemplate.Save(path, source.CreateTemplateProject(source.mExternal._rtuDevices[0]), Internal_Protocol.KNX));

            ProjectKnxMbm project = NewMasterProject(1, out form);
            form.Dispose();
            using (frmMbmTemplates templates = new frmMbmTemplates(new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, false), project.mExternal._rtuDevices, Internal_Protocol.KNX))
            {
                templates.Show();
                // The template is loaded from the temp file through the form's private loader,
                // giving one grid row per signal.
                Invoke(templates, "LoadTemplate", path);
                DataGridView grid = (DataGridView)templates.GetType().GetField("dgv_objects", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(templates);
                Assert.Equal(3, grid.Rows.Count);
                grid.Rows[1].Cells[1].Value = false;
                grid.Rows[2].Cells[1].Value = true;
                ((Control)templates.GetType().GetField("tb_devName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(templates)).Text = "Boiler";
                // Without "import disabled" only the signals left enabled are added.
                ((CheckBox)templates.GetType().GetField("cb_importDisabled", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(templates)).Checked = false;
                Invoke(templates, "b_save_Click", templates, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, templates.DialogResult);
                ModbusTemplate template = templates.InitializedTemplate;
                MbmDevice newDevice = new MbmDevice(template.MBMDevice) { Index = 1 };
                // The new device is placed at index 1, after Device1, and the signals taken from
                // the template are attached to it.
                project.AddTemplate(template, new MyEventArgs(newDevice));
            }
            Assert.Equal(new[] { "Device1", "Boiler" }, project.mExternal._rtuDevices.Select(x => x.Name));
            MbmObject added = project.mExternal._mbmObjects.Last();
            Assert.Equal(300, added.register);
            Assert.Equal(1, added.deviceIndex);
            // Device1's one signal plus two of the three template signals make three, since the
            // second template row was left unchecked.
            Assert.Equal(3, project.mExternal._mbmObjects.Count);
        }

        [Fact]
        public void BacnetObjectsAndTheirRegistersArePairedInTheGatewayConfiguration()
        {
            ProjectBacnetMbm project = new ProjectBacnetMbm(Internal_Protocol.BACNET, External_Protocol.MBM, false);
            MbmDevice device = new MbmDevice() { Index = 0, Name = "Boiler", SlaveIndex = 3, Enabled = true };
            project.mExternal.AddDevice(device);
            // The device error signal comes first, so the two rows made next sit at positions 1
            // and 2.
            project.CreateDeviceErrorSignal(device);
            project.CreateNewRow();
            project.CreateNewRow();
            project.mInternal.BacObjects[1].Active = true;
            project.mInternal.BacObjects[2].Active = true;
            // Registers 20 and 10 are given in reverse order, so that the sort for polling must
            // swap them.
            project.mExternal._mbmObjects[1].register = 20;
            project.mExternal._mbmObjects[2].register = 10;

            Assert.True(project.PreXBLActions(out string message), message);
            // The registers go to the gateway in polling order, and each BACnet object names the
            // position of its register, each register the row of its BACnet object.
            Assert.Equal(new[] { 10, 20 }, project.mExternal._enabledMbmObjects.Select(x => x.register));
            foreach (var bacObject in project.mInternal.EnabledBacObjects)
            {
                // Each BACnet object's ExternalID indexes the polling-ordered register list. Each
                // register's externalID indexes BacObjectIdTable, closing the pairing both ways.
                MbmObject register = project.mExternal._enabledMbmObjects[bacObject.ExternalID];
                Assert.Equal(bacObject.ConfigID, register.configID);
                Assert.Equal(bacObject.ObjectID, project.mInternal.BacObjectIdTable[register.externalID].objectID);
            }
            // The device's ErrExternalID points into the same table, at the object id of its error
            // signal.
            Assert.Equal(project.mInternal.ErrorSignals.Single().ObjectID, project.mInternal.BacObjectIdTable[project.mExternal._rtuDevices[0].ErrExternalID].objectID);
            Assert.True(project.CreateExternalXBLNode(out XblNode node, out message), message);
            Assert.True(project.PostXBLActions(out message), message);
        }
    }
}
