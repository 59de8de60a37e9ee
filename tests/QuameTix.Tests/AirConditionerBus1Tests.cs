/*
 * Exercises the SM, MD and ME air conditioner bus protocols of the configuration program through
 * their forms, their XML and the projects that pair them with a KNX or Modbus slave side.
 * Discovery tests start a Gateway from GatewayStandIn and connect a V6CommObject to it over
 * loopback TCP. They then drive the discovery form by invoking its private click handlers, and
 * disconnect and stop the gateway in a finally block. Form tests build the protocol object, open
 * its form, wire the form's events back into it, change cells or tree nodes and fire the
 * validation handler by reflection. The result is written with GetXMLProtocol or GetXMLProject and
 * parsed into a fresh object, to check that the settings survive the round trip.
 */
using System;
using System.Collections.Generic;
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
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MD;
using QuameTix.Protocols.MD.Models;
using QuameTix.Protocols.ME;
using QuameTix.Protocols.SM;
using QuameTix.Projects;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    public class AirConditionerBus1Tests
    {
        /// <summary>
        /// Starts a Gateway on the devices.txt file next to the test assembly and connects a new
        /// V6CommObject to its Port on the loopback address. The connection must report OK and
        /// raise ConnectionStablished within 5000 ms, or the test fails here. The caller owns both
        /// objects and must Disconnect the comm and Stop the gateway, which every discovery test
        /// does in finally.
        /// </summary>
        private static Gateway StartGateway(out V6CommObject comm)
        {
            Gateway gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "");
            gateway.Start();
            comm = new V6CommObject();
            var established = new ManualResetEventSlim();
            comm.ConnectionStablished += (s, e) => established.Set();
            Assert.Equal(ConnectionError.OK, comm.ConnectIPTCP(IPAddress.Loopback.ToString(), gateway.Port, "", out _));
            Assert.True(established.Wait(5000));
            return gateway;
        }

        /// <summary>
        /// Calls a private instance event handler of the form by name, with a null sender and
        /// EventArgs.Empty, as a click would without the button. GetMethod gives null for an
        /// unknown name, so a renamed handler fails here with a NullReferenceException. An
        /// exception thrown inside the handler comes out wrapped in a TargetInvocationException.
        /// </summary>
        private static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Gives write a new document whose only content is an empty ExternalProtocol root element,
        /// and returns the element write returns. This lets one protocol be saved on its own and
        /// fed straight to ParseProtocolXML.
        /// </summary>
        private static XmlElement SaveNode(Func<XmlElement, XmlDocument, XmlElement> write)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement("ExternalProtocol");
            doc.AppendChild(node);
            return write(node, doc);
        }

        #region SM

        /// <summary>
        /// The gateway answers the scan with two units. Saving must keep them in scan order with
        /// idx 0 and 1, type, address pair and sensor as listed, and exportMode 0.
        /// </summary>
        [Fact]
        public void SmDiscoveryListsTheIndoorUnitsTheGatewayFinds()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                using (frmDiscoverSM form = new frmDiscoverSM(comm, 64))
                {
                    form.Show();
                    Click(form, "b_scanStart_Click");
                    // The scan's 500 ms timeout thread calls into the form: the form stays open until it ends.
                    WaitFor(() => form.dgv_units.Rows.Count == 2 && !ThreadRunning(form, "scanningTimeout"));
                    Click(form, "b_save_Click");

                    Assert.True(form.saveChanges);
                    Assert.Equal(0, form.exportMode);
                    Assert.Equal(new[] { "IU 0/1 NA", "EHS 1/4 ENABLED" },
                        form._scannedUnits.Select(u => u.type + " " + u.outdoorUnit + "/" + u.indoorUnit + " " + u.tempSensor));
                    Assert.Equal(new[] { 0, 1 }, form._scannedUnits.Select(u => u.idx));
                }
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void SmUnitSettingsEditedInTheFormAreSavedInTheProjectAndReadBack()
        {
            ExternalSM external = new ExternalSM(false);
            external._unitList[0].enabled = true;
            using (frmExternalSM form = (frmExternalSM)external.GetMyForm())
            {
                SMUnit modified = null;
                // These handlers copy each unit the form sends into _unitList at its idx, and
                // store the temperature mode the form sends on the protocol.
                form.ModifyUnit += (s, e) => { modified = (SMUnit)s; external._unitList[modified.idx] = modified; };
                form.AddRemoveUnit += (s, e) => external._unitList[((SMUnit)s).idx] = (SMUnit)s;
                form.UpdateTemperatureMode += (s, e) => external.temperatureMode = (SMTemperatureMode)s;
                form.Show();
                external.LoadFormOptions(form, null);

                // Row 0 gets type EHS, indoor unit 7 and outdoor unit 2, which is the order the
                // last assert reads them in. Only the type cell is validated, yet the read-back
                // unit carries all three values.
                DataGridViewRow row = form.dgv_units.Rows[0];
                row.Cells[1].Value = "EHS";
                row.Cells[2].Value = "7";
                row.Cells[3].Value = "2";
                form.GetType().GetMethod("dgv_units_CellValidated", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { form.dgv_units, new DataGridViewCellEventArgs(1, 0) });
                // Index 1 of the mode box must come back as FAHRENHEIT after the round trip.
                form.cb_temperatureMode.SelectedIndex = 1;
            }

            // Checked after the form is disposed: turning a unit's type to EHS in the grid gives a
            // DISABLED sensor, unlike the test below where the type cell is left as it was.
            Assert.Equal(SmTempSensor.DISABLED, external._unitList[0].tempSensor);
            // Saved into a bare ExternalProtocol element and parsed by a new ExternalSM, so only
            // what GetXMLProtocol writes can reach read.
            XmlElement node = SaveNode((n, d) => external.GetXMLProtocol(n, d));
            ExternalSM read = new ExternalSM(false);
            read.ParseProtocolXML(node);
            Assert.Equal(SMTemperatureMode.FAHRENHEIT, read.temperatureMode);
            SMUnit unit = read._unitList[0];
            Assert.Equal("True EHS 7 2 DISABLED", unit.enabled + " " + unit.type + " " + unit.indoorUnit + " " + unit.outdoorUnit + " " + unit.tempSensor);
            // Unit 1 was never enabled and must stay disabled after reading.
            Assert.False(read._unitList[1].enabled);
        }

        [Fact]
        public void SmSignalAddressesAreRelativeToTheEnabledUnitsAndReadBackFromTheGateway()
        {
            // Units 3 and 5 are enabled, unit 3 with outdoor unit 2. The four objects get config
            // IDs 0 to 3, and every one of them is put in _enabledSMObjects.
            ExternalSM external = new ExternalSM(false);
            external._unitList[3].enabled = true;
            external._unitList[3].outdoorUnit = 2;
            external._unitList[5].enabled = true;
            external.CreateSMObject(0, 0, -1, true, true, false, JalvirixSM.SIGNAL_ALL_SETTEMP, 8);
            external.CreateSMObject(1, 1, -1, true, true, true, JalvirixSM.SIGNAL_OU_COMMERROR, 0, 0);
            external.CreateSMObject(2, 2, 5, false, true, false, JalvirixSM.SIGNAL_SETTEMP, 40);
            external.CreateSMObject(3, 3, 5, false, true, true, JalvirixSM.SIGNAL_SETTEMP, 41);
            external._enabledSMObjects = external._smObjects.ToList();

            Assert.Equal("1SM:00008005?", external.CreateExternalAskValueLine(0));
            Assert.Equal("1SM:00002000?", external.CreateExternalAskValueLine(1));
            // Unit 5 is the second enabled unit: a command sets bit 14, a status does not.
            Assert.Equal("1SM:00004042=21.5", external.CreateExternalUpdateValueLine("21.5", 2));
            // In the default mode a setpoint of 31 gives an empty line, but once temperatureMode
            // is FAHRENHEIT a value of 70 gives a line. The accepted range therefore follows the
            // mode.
            Assert.Equal("", external.CreateExternalUpdateValueLine("31", 2));
            external.temperatureMode = SMTemperatureMode.FAHRENHEIT;
            Assert.Equal("1SM:00004042=70", external.CreateExternalUpdateValueLine("70", 2));

            double value = 0;
            int id = -1;
            // Parsing goes the other way. Address 0042 without bit 14 (0x4000) resolves to object
            // 3, and 4042 with that bit to object 2. The text after = comes back as a double.
            external.ParseExternalChangeOfValue("1SM:00000042=22.5", ref value, ref id, true);
            Assert.Equal(3, id);
            Assert.Equal(22.5, value);
            external.ParseExternalChangeOfValue("1SM:00004042=19", ref value, ref id, true);
            Assert.Equal(2, id);
            // The address built for object 1, whose unit argument is -1, resolves back to that
            // object.
            external.ParseExternalChangeOfValue("1SM:00002000=1", ref value, ref id, true);
            Assert.Equal(1, id);
        }

        [Fact]
        public void SmHeatModeOnCommandIsSentWithItsValue()
        {
            ExternalSM external = new ExternalSM(false);
            external._unitList[3].enabled = true;
            // A heat-mode-on command for unit 3 carries the given value 50 after the = sign.
            external.CreateSMObject(0, 0, 3, false, true, false, JalvirixSM.SIGNAL_HEAT_MODEON, 40);
            external._enabledSMObjects = external._smObjects.ToList();

            Assert.Equal("1SM:0000401D=50", external.CreateExternalUpdateValueLine("50", 0));
        }

        [Fact]
        public void SmSetpointIsSentWithADotInACommaCulture()
        {
            // CurrentCulture belongs to the thread, so it is restored in finally to keep de-DE
            // from reaching other tests run on the same thread.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                ExternalSM external = new ExternalSM(false);
                external._unitList[3].enabled = true;
                external.CreateSMObject(0, 0, 3, false, true, false, JalvirixSM.SIGNAL_SETTEMP, 2);
                external._enabledSMObjects = external._smObjects.ToList();

                // In de-DE the comma is the decimal separator: 21,5 is read as 21.5 and must be
                // written with a dot.
                Assert.Equal("1SM:00004002=21.5", external.CreateExternalUpdateValueLine("21,5", 0));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SmSensorOfAnEhsUnitStaysWhenItsTypeCellIsLeftUnchanged()
        {
            // Unit 0 starts as an EHS unit with its sensor ENABLED; validating the type cell
            // without changing it must not reset the sensor.
            ExternalSM external = new ExternalSM(false);
            external._unitList[0].enabled = true;
            external._unitList[0].type = SmUnitType.EHS;
            external._unitList[0].tempSensor = SmTempSensor.ENABLED;
            using (frmExternalSM form = (frmExternalSM)external.GetMyForm())
            {
                form.ModifyUnit += (s, e) => external._unitList[((SMUnit)s).idx] = (SMUnit)s;
                form.Show();
                external.LoadFormOptions(form, null);
                form.GetType().GetMethod("dgv_units_CellValidated", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { form.dgv_units, new DataGridViewCellEventArgs(1, 0) });
            }

            Assert.Equal(SmTempSensor.ENABLED, external._unitList[0].tempSensor);
        }

        [Fact]
        public void SmUnitTableRulesCheckLicenseAndAddressPairs()
        {
            ExternalSM external = new ExternalSM(false);
            external._unitList[0].enabled = true;
            external._unitList[1].enabled = true;
            // Units 0 and 1 are both enabled with the same default addresses, so the check fails
            // with a message about uniqueness. Moving unit 1 to indoor unit 1 makes the pairs
            // unique and the check passes. Lowering maxUnits to 1 then makes it fail again, since
            // two units are enabled.
            Assert.False(external.CheckSMParams(out string message));
            Assert.Contains("unique", message);
            external._unitList[1].indoorUnit = 1;
            Assert.True(external.CheckSMParams(out _));
            external.maxUnits = 1;
            Assert.False(external.CheckSMParams(out _));

            // ERV+ maps to ERV_PLUS. The group name Unit 3 - Hall gives index 2, one less than the
            // number in the text, and a name with no number gives -1.
            Assert.Equal(SmUnitType.IU, JalvirixSM.GetTypeFromText("IU"));
            Assert.Equal(SmUnitType.ERV_PLUS, JalvirixSM.GetTypeFromText("ERV+"));
            Assert.Equal(2, JalvirixSM.GetIndexFromGroupName("Unit 3 - Hall"));
            Assert.Equal(-1, JalvirixSM.GetIndexFromGroupName("-"));
        }


        /// <summary>
        /// Saves the project in its file and reads it back the way the project parser does.
        /// </summary>
        private static T ReadBack<T>(Project project, string internalName, string externalName, T read) where T : Project
        {
            // The project is saved into a whole project document, with null for the last three
            // arguments. Its sections are then parsed into read in turn: conversions into
            // mOperations and mFilters, then remap tables, internal protocol, external protocol
            // and HVAC addresses. mRemappings is cleared first, so entries read already holds
            // cannot mix with those of the file.
            XmlDocument file = project.GetXMLProject(internalName, externalName, null, null, null);
            XmlNode ibox = file.SelectSingleNode("/Project/IBOX");
            JalvirixXML.ParseConversionsFromXML(ibox.SelectSingleNode("Conversions"), out read.mOperations, out read.mFilters);
            read.mRemappings.Clear();
            JalvirixXML.ParseRemappingFromXML(ibox.SelectSingleNode("RemapLUTs"), read.mRemappings);
            read.ParseInternalProtocol(file.SelectSingleNode("/Project/InternalProtocol"));
            read.ParseExternalProtocol(file.SelectSingleNode("/Project/ExternalProtocol"));
            read.ParseHvacAddresses(file.SelectSingleNode("/Project/HvacAddresses"));
            return read;
        }

        /// <summary>
        /// A new project as the program opens it from its template, with the units checked in its
        /// SM tab.
        /// </summary>
        private static T SmProjectWithEnabledUnits<T>(T project, params int[] units) where T : Project
        {
            // Empty handlers go on the project's events, as no main window listens in these tests.
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateNeedSave += (s, e) => { };
            if (project.NeedRecreateSignals(new Version("0.0.0.0")))
                project.RecreateSignals(new Version("0.0.0.0"));
            using (frmExternalSM form = (frmExternalSM)project.LoadExternalForm())
            {
                form.Show();
                project.LoadExternalConfigOptions(form);
                // Each listed unit is ticked in column 0 of its row, and the validation handler
                // runs for that cell, as it would after a user's tick. After that the project
                // holds the unit's signals.
                foreach (int unit in units)
                {
                    form.dgv_units.Rows[unit].Cells[0].Value = true;
                    form.GetType().GetMethod("dgv_units_CellValidated", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { form.dgv_units, new DataGridViewCellEventArgs(0, unit) });
                }
            }
            return project;
        }

        [Fact]
        public void KnxSmProjectMakesTheSignalsOfAnEnabledUnitAndSavesThem()
        {
            // Unit 1 is the only unit ticked, so the SM objects must belong to it and none to unit
            // 0. There must be one KNX object per SM object, and config IDs must run from 0 to
            // count - 1 in list order.
            ProjectKnxSm project = SmProjectWithEnabledUnits(new ProjectKnxSm(Internal_Protocol.KNX_HVAC, External_Protocol.SM, true), 1);
            int count = project.mExternal._smObjects.Count;
            Assert.Equal(count, project.mInternal._knxObjects.Count);
            Assert.Contains(project.mExternal._smObjects, x => x.unitID == 1);
            Assert.DoesNotContain(project.mExternal._smObjects, x => x.unitID == 0);
            Assert.Equal(Enumerable.Range(0, count), project.mExternal._smObjects.Select(x => x.configID));
            // The signals grid must build one row per SM object and give no error message.
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string message), message);
            Assert.Equal(count, rows.Count);

            // The saved file is read into a project built with false instead of true. It must give
            // back the enabled unit, the object count and the same KNX sending addresses, then
            // pass CheckProject and yield an XBL file.
            ProjectKnxSm read = ReadBack(project, "KNX", "Samsung NASA", new ProjectKnxSm(Internal_Protocol.KNX_HVAC, External_Protocol.SM, false));
            Assert.True(read.mExternal._unitList[1].enabled);
            Assert.Equal(count, read.mExternal._smObjects.Count);
            Assert.Equal(project.mInternal._knxObjects.Select(x => x.SendingGA.AddressString), read.mInternal._knxObjects.Select(x => x.SendingGA.AddressString));
            int firstError = -1;
            Assert.True(read.CheckProject(ref firstError, false, out _, out message), message);
            Assert.NotNull(JalvirixXBL.GenerateXBLFile(read));
        }

        [Fact]
        public void MbsSmProjectMakesTheSignalsOfAnEnabledUnitAndSavesThem()
        {
            // The same round trip for the Modbus slave side, comparing register addresses where
            // the KNX test compares group addresses.
            ProjectMbsSm project = SmProjectWithEnabledUnits(new ProjectMbsSm(Internal_Protocol.MBS, External_Protocol.SM, true), 1);
            int count = project.mExternal._smObjects.Count;
            Assert.Equal(count, project.mInternal.MbsObjects.Count);
            Assert.Contains(project.mExternal._smObjects, x => x.unitID == 1);
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string message), message);
            Assert.Equal(count, rows.Count);

            ProjectMbsSm read = ReadBack(project, "Modbus Slave", "Samsung NASA", new ProjectMbsSm(Internal_Protocol.MBS, External_Protocol.SM, false));
            Assert.True(read.mExternal._unitList[1].enabled);
            Assert.Equal(count, read.mExternal._smObjects.Count);
            Assert.Equal(project.mInternal.MbsObjects.Select(x => x.address), read.mInternal.MbsObjects.Select(x => x.address));
            int firstError = -1;
            Assert.True(read.CheckProject(ref firstError, false, out _, out message), message);
            Assert.NotNull(JalvirixXBL.GenerateXBLFile(read));
        }

        [Fact]
        public void MbsSmProjectsBroadcastOnSendsOne()
        {
            ProjectMbsSm project = SmProjectWithEnabledUnits(new ProjectMbsSm(Internal_Protocol.MBS, External_Protocol.SM, true), 1);
            // The register with config ID 0 must have exactly one operation, and the conversion it
            // points to must have Param1 equal to 1.
            MbsObject on = project.mInternal.MbsObjects.Single(x => x.configID == 0);
            Assert.Equal(1f, project.mOperations[on.operationIDs.Single().ConversionIndex].Param1);
        }

        #endregion

        #region MD

        [Fact]
        public void MdDiscoveryListsTheIndoorUnitsOfTheLine()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                // The grid is looked up by name with Find. The gateway answers with two indoor
                // units, and the saved list must keep their type and IUAddress in scan order.
                using (frmDiscoverMD form = new frmDiscoverMD(comm, 64, 0))
                {
                    form.Show();
                    Click(form, "b_scanStart_Click");
                    DataGridView grid = Find<DataGridView>(form, "dgv_units");
                    WaitFor(() => grid.Rows.Count == 2 && !ThreadRunning(form, "scanningTimeout"));
                    Click(form, "b_save_Click");

                    Assert.Equal(new[] { "WALL_MOUNTED 3", "CASSETE_4WAY 10" }, form._scannedUnits.Select(u => u.Type + " " + u.IUAddress));
                }
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void MdUnitSettingsEditedInTheFormAreSavedInTheProjectAndReadBack()
        {
            ExternalMD external = new ExternalMD(false);
            // One enabled line holding one enabled wall-mounted unit at address 0. _linesCount is
            // set by hand to match the list.
            MdLine line = new MdLine() { Index = 0, Enabled = true, EnabledUnitList = new List<MdUnit>() };
            line.UnitsList.Add(new MdUnit() { Index = 0, Enabled = true, IUAddress = 0, Description = "", Type = MdUnitType.WALL_MOUNTED });
            external._linesList.Add(line);
            external._linesCount = 1;
            using (frmExternalMD form = (frmExternalMD)external.GetMyForm())
            {
                // The unit the form sends is put at the line index and unit index carried in
                // Args[0] and Args[1]; the other two events get empty handlers.
                form.ModifyUnit += (s, e) => external._linesList[(int)e.Args[0]].UnitsList[(int)e.Args[1]] = (MdUnit)s;
                form.AddRemoveUnit += (s, e) => { };
                form.StopUpdate += (s, e) => { };
                form.Show();
                external.LoadFormOptions(form, null);
                form.FillUnitsTable(0);
                DataGridView grid = Find<DataGridView>(form, "dgv_units");
                Assert.Equal(1, grid.Rows.Count);
                // The address 5 typed in the grid is read back as IUAddress 4, one below the typed
                // value. The description typed in column 3 is saved by the same validation of
                // column 1.
                grid.Rows[0].Cells[1].Value = "5";
                grid.Rows[0].Cells[3].Value = "Office";
                form.GetType().GetMethod("dgv_units_CellValidated", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { grid, new DataGridViewCellEventArgs(1, 0) });
            }

            XmlElement node = SaveNode((n, d) => external.GetXMLProtocol(n, d));
            ExternalMD read = new ExternalMD(false);
            read.ParseProtocolXML(node);
            MdUnit unit = read._linesList[0].UnitsList[0];
            Assert.Equal("4 Office WALL_MOUNTED", unit.IUAddress + " " + unit.Description + " " + unit.Type);
            // The read-back protocol must also pass CheckMDParams.
            Assert.True(read.CheckMDParams(out _));
        }

        [Fact]
        public void MdUnitEditedInTheFormKeepsItsCcAddressInTheProject()
        {
            ExternalMD external = new ExternalMD(false);
            MdLine line = new MdLine() { Index = 0, Enabled = true, EnabledUnitList = new List<MdUnit>() };
            // The unit has CcAddress 3, which no grid cell is set to. After only its description
            // is edited and validated with a null sender, the read-back unit must still have it.
            line.UnitsList.Add(new MdUnit() { Index = 0, Enabled = true, IUAddress = 0, Description = "", Type = MdUnitType.WALL_MOUNTED, CcAddress = "3" });
            external._linesList.Add(line);
            external._linesCount = 1;
            using (frmExternalMD form = (frmExternalMD)external.GetMyForm())
            {
                form.ModifyUnit += (s, e) => external._linesList[(int)e.Args[0]].UnitsList[(int)e.Args[1]] = (MdUnit)s;
                form.AddRemoveUnit += (s, e) => { };
                form.StopUpdate += (s, e) => { };
                form.Show();
                external.LoadFormOptions(form, null);
                form.FillUnitsTable(0);
                Find<DataGridView>(form, "dgv_units").Rows[0].Cells[3].Value = "Office";
                form.GetType().GetMethod("dgv_units_CellValidated", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, new DataGridViewCellEventArgs(3, 0) });
            }

            ExternalMD read = new ExternalMD(false);
            read.ParseProtocolXML(SaveNode((n, d) => external.GetXMLProtocol(n, d)));
            Assert.Equal("Office 3", read._linesList[0].UnitsList[0].Description + " " + read._linesList[0].UnitsList[0].CcAddress);
        }

        #endregion
        #region ME

        [Fact]
        public void MeDiscoveryGivesTheControllerItsScannedGroups()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                // A default controller with index 0. The form is given 50, and the saved
                // controller must hold 50 groups.
                MeController controller = MeController.CreateDefault(0);
                using (frmDiscoverMe form = new frmDiscoverMe(comm, controller, 50))
                {
                    form.Show();
                    Click(form, "b_scanStart_Click");
                    // The gateway answers with two groups; row 1 shows 2,3 in its third cell.
                    WaitFor(() => form.dgv_groups.Rows.Count == 2 && !ThreadRunning(form, "scanningTimeout"));
                    Assert.Equal("2,3", form.dgv_groups.Rows[1].Cells[2].Value);
                    Click(form, "b_save_Click");

                    Assert.True(form.saveChanges);
                    List<MeGroup> groups = form.newController.groups;
                    Assert.Equal(50, groups.Count);
                    // Saving enables exactly the two scanned groups: group 0 as an indoor unit
                    // with fan speed 4, and group 1 as LC.
                    Assert.Equal("True 4", groups[0].enabled + " " + groups[0].fanSpeed);
                    Assert.Equal(MEGroupType.IU, groups[0].type);
                    Assert.Equal("True LC", groups[1].enabled + " " + groups[1].type);
                    Assert.Equal(2, groups.Count(g => g.enabled));
                }
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void MeExportToAnExistingFileReplacesIt()
        {
            // A fresh temp file name, made unique by a GUID; the export creates the file and
            // finally deletes it.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            Gateway gateway = StartGateway(out V6CommObject comm);
            // Each modal dialog is answered once, since HashSet.Add returns false for a form
            // already seen.
            var answered = new HashSet<Form>();
            try
            {
                MeController controller = MeController.CreateDefault(0);
                using (frmDiscoverMe form = new frmDiscoverMe(comm, controller, 50))
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    form.Show();
                    Click(form, "b_scanStart_Click");
                    WaitFor(() => form.dgv_groups.Rows.Count == 2 && !ThreadRunning(form, "scanningTimeout"));
                    // The save dialog is given the file, and its replace prompt answered Yes.
                    timer.Tick += (s, e) =>
                    {
                        // A Windows Forms timer ticks on the UI thread, and the modal dialog the
                        // export click is blocked in keeps pumping messages, so the tick can
                        // answer that dialog. A form whose type is named DialogForm is given the
                        // file name. A message box, such as the replace prompt of the second
                        // export, gets Yes.
                        foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && answered.Add(f)).ToList())
                        {
                            if (open.GetType().Name == "DialogForm")
                                MainWindowGatewayTests.ChooseFile(open, file);
                            else if (open.GetType().Name.Contains("MessageBox"))
                                open.DialogResult = DialogResult.Yes;
                        }
                    };
                    timer.Start();
                    Click(form, "b_exportConfig_Click");
                    // The first export writes 3 lines. The second targets the same file and is
                    // told Yes to replace it, so it must leave the same lines rather than the
                    // first ones twice.
                    string[] first = File.ReadAllLines(file);
                    Click(form, "b_exportConfig_Click");

                    Assert.Equal(3, first.Length);
                    Assert.Equal(first, File.ReadAllLines(file));
                }
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
                File.Delete(file);
            }
        }

        [Fact]
        public void MeGroupsEnabledInTheFormAreSavedInTheProjectAndReadBack()
        {
            ExternalME external = new ExternalME(false);
            int enabledEvents = 0;
            using (frmExternalMe form = (frmExternalMe)external.GetMyForm())
            {
                form.StopUpdate += (s, e) => { };
                // Only counted here. No handler writes the group, so the enabled flag checked
                // below is set by the form itself.
                form.EnableGroup += (s, e) => enabledEvents++;
                form.Show();
                external.LoadFormOptions(form, null);
                // The tree has one top node per controller, MAX_CONTROLLERS of them, with that
                // controller's groups as child nodes.
                Assert.Equal(ExternalME.MAX_CONTROLLERS, form.tv_g50.Nodes.Count);
                form.tv_g50.Nodes[1].Nodes[4].Checked = true;
            }

            Assert.Equal(1, enabledEvents);
            Assert.True(external._g50List[1].groups[4].enabled);
            // One object for group 4 of controller 1 is added by hand. The read-back object must
            // keep that group, that controller and isStatus True.
            external.CreateMEObject(0, 0, 4, 1, false, true, true, 0, 1);
            XmlElement node = SaveNode((n, d) => external.GetXMLProtocol(n, d));
            ExternalME read = new ExternalME(false);
            read.ParseProtocolXML(node);
            Assert.Equal(new[] { 4 }, read._g50List[1].groups.Where(g => g.enabled).Select(g => g.idx));
            Assert.DoesNotContain(read._g50List[0].groups, g => g.enabled);
            Assert.Equal("4 1 True", read._meObjects[0].groupID + " " + read._meObjects[0].g50ID + " " + read._meObjects[0].isStatus);
            Assert.True(read.IsEnabledDevice(read._meObjects[0]));
        }

        [Fact]
        public void MeControllerCheckedInTheFormSendsTheFinalUpdateWithItsLastGroup()
        {
            ExternalME external = new ExternalME(false);
            List<bool> finals = new List<bool>();
            using (frmExternalMe form = (frmExternalMe)external.GetMyForm())
            {
                form.StopUpdate += (s, e) => { };
                // Records Args[2] of each EnableGroup event. Checking the controller node must
                // raise one event per child group.
                form.EnableGroup += (s, e) => finals.Add((bool)((MyEventArgs)e).Args[2]);
                form.Show();
                external.LoadFormOptions(form, null);
                form.tv_g50.Nodes[0].Checked = true;
                Assert.Equal(form.tv_g50.Nodes[0].Nodes.Count, finals.Count);
            }

            // Exactly one event has Args[2] true, and it is the last one.
            Assert.True(finals.Last());
            Assert.Single(finals, true);
        }

        [Fact]
        public void MeSignalAddressesCarryControllerGroupAndSignal()
        {
            ExternalME external = new ExternalME(false);
            external.CreateMEObject(0, 0, -1, 2, true, true, true, 9, 0);
            external.CreateMEObject(1, 1, 7, 2, false, true, true, 5, 3);
            external._enabledMEObjects = external._meObjects.ToList();
            // Object 0 has group -1 and is asked for with a question mark. Object 1, for group 7
            // of controller 2 and signal 5, packs into hex 21C5: 2 shifted left 12 is 0x2000, 7
            // shifted left 6 is 0x1C0, plus 5.
            Assert.Equal("1ME:0000A009?", external.CreateExternalAskValueLine(0));
            Assert.Equal("1ME:000021C5=1", external.CreateExternalUpdateValueLine("1", 1));
            double value = 0;
            int id = -1;
            // The same address with =24.5 resolves back to object 1 and the value 24.5.
            external.ParseExternalChangeOfValue("1ME:000021C5=24.5", ref value, ref id, true);
            Assert.Equal(1, id);
            Assert.Equal(24.5, value);

            // PEFY maps to SYS_COMPONENT. A fan speed of 2STAGES gives 2, and a null first
            // argument gives 0 even with 1 as the second.
            Assert.Equal(MEGroupType.SYS_COMPONENT, JalvirixMe.GetModelIdxFromString("PEFY"));
            Assert.Equal(2, JalvirixMe.GetFanSpeedFromString("2STAGES", ""));
            Assert.Equal(0, JalvirixMe.GetFanSpeedFromString(null, "1"));
        }

        [Fact]
        public void KnxMeProjectMakesTheSignalsOfAnEnabledGroupAndSavesThem()
        {
            // Checks group index 2 of the first controller in a new KNX project.
            ProjectKnxMe project = new ProjectKnxMe(Internal_Protocol.KNX_HVAC, External_Protocol.ME, true);
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateNeedSave += (s, e) => { };
            project.StopUpdateSignalsGridView += (s, e) => { };
            using (frmExternalMe form = (frmExternalMe)project.LoadExternalForm())
            {
                form.Show();
                project.LoadExternalConfigOptions(form);
                form.tv_g50.Nodes[0].Nodes[2].Checked = true;
            }

            int count = project.mExternal._meObjects.Count;
            Assert.True(count > 13);
            Assert.Equal(count, project.mInternal._knxObjects.Count);
            // 13 objects belong to the controller as a whole (group -1) and come first. Every
            // other object belongs to group index 2, which descriptions and the grid name G3.
            Assert.Equal(13, project.mExternal._meObjects.Count(x => x.groupID == -1));
            Assert.All(project.mExternal._meObjects.Where(x => x.groupID != -1), x => Assert.Equal(2, x.groupID));
            Assert.Equal(Enumerable.Range(0, count), project.mExternal._meObjects.Select(x => x.configID));
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out _));
            Assert.Equal(count, rows.Count);
            // Row 13 is therefore the first group row. Its group column sits after the internal
            // columns, at columnsCount plus the external COL_GROUP.
            Assert.Equal("G3", rows[13].Cells[project.mInternal.columnsCount + project.mExternal.COL_GROUP].Value);
            Assert.StartsWith("C1 G3 Control_ONOFF", project.mInternal._knxObjects[13].Description);
            // That row's KNX object is described C1 G3 Control_ONOFF and sends to group address
            // 3/0/1.
            Assert.Equal("3/0/1", project.mInternal._knxObjects[13].SendingGA.AddressString);

            XmlDocument file = project.GetXMLProject("KNX", "Mitsubishi Electric", null, null, null);
            ProjectKnxMe read = new ProjectKnxMe(Internal_Protocol.KNX_HVAC, External_Protocol.ME, false);
            // The //InternalProtocol XPath finds the section at any depth. Only the two protocol
            // sections are parsed here, unlike in ReadBack.
            read.ParseInternalProtocol(file.SelectSingleNode("//InternalProtocol"));
            read.ParseExternalProtocol(file.SelectSingleNode("//ExternalProtocol"));
            Assert.True(read.mExternal._g50List[0].groups[2].enabled);
            Assert.Equal(count, read.mExternal._meObjects.Count);
            Assert.Equal(count, read.mInternal._knxObjects.Count);
        }


        [Fact]
        public void MbsMeProjectMakesTheRegistersOfAnEnabledGroupAndSavesThem()
        {
            ProjectMbsMe project = new ProjectMbsMe(Internal_Protocol.MBS, External_Protocol.ME, true);
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateNeedSave += (s, e) => { };
            project.StopUpdateSignalsGridView += (s, e) => { };
            // With no group enabled, rebuilding the signals leaves no registers at all, not even a
            // controller block.
            project.RecreateSignals(new Version("0.0.0.0"));
            Assert.Empty(project.mInternal.MbsObjects);
            using (frmExternalMe form = (frmExternalMe)project.LoadExternalForm())
            {
                form.Show();
                project.LoadExternalConfigOptions(form);
                form.tv_g50.Nodes[1].Nodes[2].Checked = true;
            }

            int count = project.mExternal._meObjects.Count;
            Assert.Equal(count, project.mInternal.MbsObjects.Count);
            // CONTROLLER_BLOCK registers for controller index 1 come first, followed by those of
            // the checked group.
            Assert.Equal(ProjectMbsMe.CONTROLLER_BLOCK, project.mExternal._meObjects.Count(x => x.groupID == -1));
            Assert.All(project.mExternal._meObjects, x => Assert.Equal(1, x.g50ID));
            Assert.Equal(Enumerable.Range(0, count), project.mExternal._meObjects.Select(x => x.configID));
            // Controller 2 owns registers 10-19, its group 3 the block after those of the 50 groups of controller 1.
            Assert.Equal(10, project.mInternal.MbsObjects[0].address);
            // Controller 1's 50 group blocks plus index 2 of controller 2 make 52 blocks past
            // GROUPS_START.
            Assert.Equal(ProjectMbsMe.GROUPS_START + 52 * ProjectMbsMe.GROUP_BLOCK, project.mInternal.MbsObjects[ProjectMbsMe.CONTROLLER_BLOCK].address);
            Assert.StartsWith("C2 G3 On/Off", project.mInternal.MbsObjects[ProjectMbsMe.CONTROLLER_BLOCK].description);
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string message), message);
            Assert.Equal(count, rows.Count);

            ProjectMbsMe read = ReadBack(project, "Modbus Slave", "Mitsubishi Electric", new ProjectMbsMe(Internal_Protocol.MBS, External_Protocol.ME, false));
            Assert.True(read.mExternal._g50List[1].groups[2].enabled);
            Assert.Equal(count, read.mExternal._meObjects.Count);
            Assert.Equal(project.mInternal.MbsObjects.Select(x => x.address), read.mInternal.MbsObjects.Select(x => x.address));
            int firstError = -1;
            Assert.True(read.CheckProject(ref firstError, false, out _, out message), message);
            Assert.NotNull(JalvirixXBL.GenerateXBLFile(read));
            // Each register points at the gateway address of its ME signal: controller 2, group 3, signal 0.
            Assert.Equal((1 << 12) | (2 << 6), read.mInternal.EnabledMbsObjects.First(x => x.address == ProjectMbsMe.GROUPS_START + 52 * ProjectMbsMe.GROUP_BLOCK).externalID);
        }

        [Fact]
        public void MeGroupEnabledAheadOfAnotherTakesItsPlaceInBothSignalLists()
        {
            ProjectKnxMe project = new ProjectKnxMe(Internal_Protocol.KNX_HVAC, External_Protocol.ME, true);
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateNeedSave += (s, e) => { };
            project.StopUpdateSignalsGridView += (s, e) => { };
            using (frmExternalMe form = (frmExternalMe)project.LoadExternalForm())
            {
                form.Show();
                project.LoadExternalConfigOptions(form);
                // Group 5 is checked before group 2, yet group 2's signals must end up ahead of
                // group 5's in both lists.
                form.tv_g50.Nodes[0].Nodes[5].Checked = true;
                form.tv_g50.Nodes[0].Nodes[2].Checked = true;
            }

            // The room opened for the indoor unit group is the size of the signals it gets.
            int count = project.mExternal._meObjects.Count;
            Assert.Equal(count, project.mInternal._knxObjects.Count);
            // Config IDs must be renumbered 0 to count - 1 in both lists after the insertion.
            // Distinct keeps the order of first appearance, so the group order -1, 2, 5 is checked
            // as well.
            Assert.Equal(Enumerable.Range(0, count), project.mExternal._meObjects.Select(x => x.configID));
            Assert.Equal(Enumerable.Range(0, count), project.mInternal._knxObjects.Select(x => (int)x.ConfigID));
            Assert.Equal(new[] { -1, 2, 5 }, project.mExternal._meObjects.Select(x => x.groupID).Distinct());
        }

        /// <summary>
        /// A Modbus ME project with empty handlers on the four events these tests raise,
        /// UpdateThisSignalGridView included.
        /// </summary>
        private static ProjectMbsMe MbsMeProject()
        {
            ProjectMbsMe project = new ProjectMbsMe(Internal_Protocol.MBS, External_Protocol.ME, true);
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateThisSignalGridView += (s, e) => { };
            project.UpdateNeedSave += (s, e) => { };
            project.StopUpdateSignalsGridView += (s, e) => { };
            return project;
        }

        [Fact]
        public void MbsMeRegistersFollowTheGroupTypeAndGoWithTheLastGroup()
        {
            ProjectMbsMe project = MbsMeProject();
            MeController controller = project.mExternal._g50List[0];
            // Controller 0, in OLD_MODEL mode, gets an LC group with fan speed 3 and a BU group
            // with a dual setpoint. Both are enabled directly in the list, not through the form.
            controller.compatibility = CompatibilityMode.OLD_MODEL;
            controller.groups[0] = new MeGroup { idx = 0, enabled = true, type = MEGroupType.LC, fanSpeed = 3, description = "" };
            controller.groups[1] = new MeGroup { idx = 1, enabled = true, type = MEGroupType.BU, fanSpeed = 0, dualSetPoint = true, description = "" };
            project.mExternal._g50List[0] = controller;
            // As a project file is opened.
            project.RecreateSignals(new Version("0.0.0.0"));

            // Lists the signal spec indexes of the objects of one group.
            Func<int, IEnumerable<int>> registersOf = group => project.mExternal._meObjects.Where(x => x.groupID == group).Select(x => x.signalSpecIndex);
            // The LC group gets a fan speed register but no setpoint or vane position. The BU
            // group with a dual setpoint gets upper setpoint and setpoint but no fan speed.
            Assert.Contains(ProjectMbsMe.SIG_MBS_ME_FANSPEED, registersOf(0));
            Assert.DoesNotContain(ProjectMbsMe.SIG_MBS_ME_SETPOINT, registersOf(0));
            Assert.DoesNotContain(ProjectMbsMe.SIG_MBS_ME_VANEPOS, registersOf(0));
            Assert.Contains(ProjectMbsMe.SIG_MBS_ME_SPOINT_UPPER, registersOf(1));
            Assert.Contains(ProjectMbsMe.SIG_MBS_ME_SETPOINT, registersOf(1));
            Assert.DoesNotContain(ProjectMbsMe.SIG_MBS_ME_FANSPEED, registersOf(1));
            // The register of an ME object sits at the same index in MbsObjects as the object in
            // _meObjects. The BU group's ambient temperature register found this way must be
            // read-only.
            Assert.Equal(MbsReadWrite.READ, project.mInternal.MbsObjects[project.mExternal._meObjects.FindIndex(x => x.groupID == 1 && x.signalSpecIndex == ProjectMbsMe.SIG_MBS_ME_AMBTEMP)].readWrite);

            using (frmExternalMe form = (frmExternalMe)project.LoadExternalForm())
            {
                form.Show();
                project.LoadExternalConfigOptions(form);
                // Unchecking group 0 keeps the controller block while group 1 is still enabled.
                // Unchecking group 1 as well removes every object and register, the controller's
                // included.
                form.tv_g50.Nodes[0].Nodes[0].Checked = false;
                Assert.Equal(ProjectMbsMe.CONTROLLER_BLOCK, project.mExternal._meObjects.Count(x => x.groupID == -1));
                form.tv_g50.Nodes[0].Nodes[1].Checked = false;
            }
            Assert.Empty(project.mExternal._meObjects);
            Assert.Empty(project.mInternal.MbsObjects);
        }

        [Fact]
        public void MbsMeAddressSetByTheUserStaysInCustomModeOnly()
        {
            ProjectMbsMe project = MbsMeProject();
            MeController controller = project.mExternal._g50List[0];
            controller.groups[0] = new MeGroup { idx = 0, enabled = true, type = MEGroupType.IU, fanSpeed = 4, description = "" };
            project.RecreateSignals(new Version("0.0.0.0"));
            // AddressModeChanged is private and takes the new MBSAddressMode as its sender.
            MethodInfo addressModeChanged = typeof(ProjectMbsMe).GetMethod("AddressModeChanged", BindingFlags.NonPublic | BindingFlags.Instance);
            addressModeChanged.Invoke(project, new object[] { MBSAddressMode.CUSTOM, EventArgs.Empty });

            // Row CONTROLLER_BLOCK is the first register of group 0, right after the controller's
            // registers.
            int row = ProjectMbsMe.CONTROLLER_BLOCK;
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out _));
            // In custom mode the address cell is editable. The 4000 typed in it is taken into the
            // object and survives a rebuild of the signals.
            Assert.False(rows[row].Cells[project.mInternal.COL_ADDRESS].ReadOnly);
            rows[row].Cells[project.mInternal.COL_ADDRESS].Value = "4000";
            project.UpdateObjectsFromRowInfo(rows[row], row);
            project.RecreateSignals(new Version("0.0.0.0"));
            Assert.Equal(4000, project.mInternal.MbsObjects[row].address);

            // Back in fixed mode the register returns to GROUPS_START, the place of group 0 of the
            // first controller.
            addressModeChanged.Invoke(project, new object[] { MBSAddressMode.FIXED, EventArgs.Empty });
            Assert.Equal(ProjectMbsMe.GROUPS_START, project.mInternal.MbsObjects[row].address);
        }
        #endregion
    }
}
