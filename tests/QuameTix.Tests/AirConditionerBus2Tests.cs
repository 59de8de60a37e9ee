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
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.FJ;
using QuameTix.Protocols.HS;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.PA;
using QuameTix.Projects;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    public class AirConditionerBus2Tests
    {
        /// <summary>
        /// Port 0 is passed, and the port actually used is read back from gateway.Port for the
        /// connection. Because Path.Combine returns its second argument when that argument is
        /// absolute, a full temp path such as the one built in the FJ limit test is used unchanged.
        /// </summary>
        private static Gateway StartGateway(out V6CommObject comm, string devicesFile = "devices.txt")
        {
            Gateway gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, devicesFile), "");
            gateway.Start();
            comm = new V6CommObject();
            var established = new ManualResetEventSlim();
            // The handler is attached before connecting, so the event cannot be raised before
            // anything listens for it; the test fails if it has not come within 5 s.
            comm.ConnectionStablished += (s, e) => established.Set();
            Assert.Equal(ConnectionError.OK, comm.ConnectIPTCP(IPAddress.Loopback.ToString(), gateway.Port, "", out _));
            Assert.True(established.Wait(5000));
            return gateway;
        }

        private static void Click(Form form, string handler)
        {
            // The handler is found by its name among the non-public instance methods and called
            // with a null sender, the same way a button click raises it.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Runs the action while a timer drives the dialogs it opens: each open dialog is handed to
        /// drive (which answers true once it is done with it), and message boxes are answered Yes.
        /// </summary>
        private static void Driving(Action action, Func<Form, bool> drive = null)
        {
            // Forms that drive has finished with are recorded here, so drive is not called again
            // for them while they close.
            List<Form> done = new List<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // A WinForms timer ticks through the message loop, so these ticks still run while
                // the action is blocked inside a modal dialog's loop.
                timer.Tick += (s, e) =>
                {
                    // The list is copied first, because answering a dialog can close it and change
                    // Application.OpenForms while it is being walked.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !done.Contains(f)).ToList())
                    {
                        // Forms whose type name contains "MessageBox" are answered Yes directly;
                        // they never reach drive and are not recorded in done.
                        if (form.GetType().Name.Contains("MessageBox"))
                            form.DialogResult = DialogResult.Yes;
                        else if (drive != null && drive(form))
                            done.Add(form);
                    }
                };
                timer.Start();
                // The action runs on the test thread. The timer is disposed once the action
                // returns, so dialogs opened after that point are not answered.
                action();
            }
        }

        /// <summary>
        /// A project as the main window has it: its events answered and its bus page open.
        /// </summary>
        private static Form OpenExternalPage(Project project, V6CommObject comm = null)
        {
            // Each project event gets an empty handler, so the project can raise these events
            // without a main window listening.
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateThisSignalGridView += (s, e) => { };
            project.UpdateNeedSave += (s, e) => { };
            project.StopUpdateSignalsGridView += (s, e) => { };
            // The page is created first, and the configuration options are then loaded into it.
            Form page = project.LoadExternalForm();
            project.LoadExternalConfigOptions(page);
            // Only the discovery tests pass a comm object. The other tests edit units offline,
            // without comms.
            if (comm != null)
                project.InitializeExternalComms(comm, page);
            // Showing the page creates its controls, which the tests then read and edit.
            page.Show();
            return page;
        }

        /// <summary>
        /// The project file written and read back into a new project, as opening it does.
        /// </summary>
        private static T SaveAndRead<T>(T project, string internalName, string externalName, Func<T> create) where T : Project
        {
            // Only the protocol sections are filled in; the three other arguments are null.
            XmlDocument file = project.GetXMLProject(internalName, externalName, null, null, null);
            T read = create();
            // The "//" XPath finds each section wherever it sits in the file. The internal section
            // is parsed before the external one, in this order.
            read.ParseInternalProtocol(file.SelectSingleNode("//InternalProtocol"));
            read.ParseExternalProtocol(file.SelectSingleNode("//ExternalProtocol"));
            return read;
        }

        #region FJ

        /// <summary>
        /// The first tick presses Scan and keeps the dialog. Later ticks wait until two units are
        /// listed, Save is enabled and the scan's timeout thread has ended, and only then press
        /// Save.
        /// </summary>
        [Fact]
        public void FjDiscoveryFromTheUnitsPageGivesTheBacnetProjectTheUnitsOfCompleteRefrigerantSystems()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                ProjectBacnetFj project = new ProjectBacnetFj(Internal_Protocol.BACNET, External_Protocol.FUJITSU, false);
                frmExternalFj page = (frmExternalFj)OpenExternalPage(project, comm);
                bool started = false;
                Driving(() => Click(page, "b_discoverUnits_Click"), dialog =>
                {
                    if (!started)
                    {
                        started = true;
                        Click(dialog, "b_scan_Click");
                        return false;
                    }
                    // Saving while the timeout thread still runs would close the window under it,
                    // so the test waits for the thread as well as the rows.
                    if (Find<DataGridView>(dialog, "dgv_airUnits").Rows.Count != 2 || !Find<Button>(dialog, "b_save").Enabled || ThreadRunning(dialog, "scanningTimeout"))
                        return false;
                    Click(dialog, "b_save_Click");
                    return true;
                });

                // Refrigerant system 1 has no master outdoor unit: its unit is left out.
                ExternalFJ bus = (ExternalFJ)project.mExternal;
                // Only refrigerant system 0 is taken: its outdoor master, unit 0, is followed by
                // indoor unit 1, which is not a master.
                Assert.Equal(new[] { "0 0 False True", "0 1 True False" },
                    bus._airUnits.Select(u => u.refrigID + " " + u.unitID + " " + u.isIndoor + " " + u.isMaster));
                Assert.Equal(new[] { "OU_0", "IU_1" }, page.tv_airUnits.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // -1 is the value the indoor unit's RCG_REFR parameter holds after discovery.
                Assert.Equal(-1, bus.defAirUnit.GetParamValue(bus._airUnits[1].extraParameters, "RCG_REFR"));
                // The outdoor unit monitors its power, so it also gives its energy.
                Assert.Equal("BI AI AI BV MV MV AV AI AI BI", string.Join(" ", project.mInternal.BacObjects.Select(x => x.TypeIndex)));
                Assert.Equal("OU_0 Energy (kWh)", project.mInternal.BacObjects[2].Name);
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void FjUnitTickedAfterASaveOverTheLimitIsTheUnitOfItsRow()
        {
            // The indoor unit is reported ahead of its outdoor master.
            string devices = Path.Combine(Path.GetTempPath(), "fj-" + Guid.NewGuid() + ".txt");
            // Lines starting with "1FV" are dropped from the stock device list and replaced by two
            // scan answers: indoor unit 1 first, then outdoor master 65.
            File.WriteAllLines(devices, File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")).Where(l => !l.StartsWith("1FV"))
                .Concat(new[] { "1FV:CMD:BUSSCAN:REFR[0]:IU[1]:M/S[SLAVE]", "1FV:CMD:BUSSCAN:REFR[0]:OU[65]:M/S[MASTER]" }));
            Gateway gateway = StartGateway(out V6CommObject comm, devices);
            try
            {
                using (frmDiscoverFj form = new frmDiscoverFj(comm, new DefaultAirUnit(), 0, 1))
                {
                    form.Show();
                    DataGridView grid = Find<DataGridView>(form, "dgv_airUnits");
                    // No drive is given here, so only the message box raised by the refused save
                    // is answered. The grid is filled by WaitFor before Save is pressed.
                    Driving(() =>
                    {
                        Click(form, "b_scan_Click");
                        WaitFor(() => grid.Rows.Count == 2 && !ThreadRunning(form, "scanningTimeout"));
                        // No indoor unit is allowed: the save is refused and the window stays open.
                        Click(form, "b_save_Click");
                    });

                    // The current cell is moved to row 0 before the untick, so the edit lands on
                    // that row, which the next line shows is the indoor unit.
                    grid.CurrentCell = grid[0, 0];
                    grid[0, 0].Value = false;
                    Assert.Equal("IU", grid[3, 0].Value);
                    // The pairs are sorted so that the check does not depend on list order: the
                    // outdoor unit stays enabled, and the unticked indoor unit is disabled.
                    Assert.Equal(new[] { "False True", "True False" }, form._discoveredUnits.Select(u => u.isIndoor + " " + u.enabled).OrderBy(x => x));
                }
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
                File.Delete(devices);
            }
        }

        [Fact]
        public void FjDiscoveryCancelledAfterASaveOverTheLimitGivesNoUnits()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                using (frmDiscoverFj form = new frmDiscoverFj(comm, new DefaultAirUnit(), 0, 1))
                {
                    form.Show();
                    Driving(() =>
                    {
                        Click(form, "b_scan_Click");
                        WaitFor(() => Find<DataGridView>(form, "dgv_airUnits").Rows.Count == 2 && !ThreadRunning(form, "scanningTimeout"));
                        Click(form, "b_save_Click");
                    });
                    // Cancel is pressed after the refused save has left the window open.
                    Click(form, "b_cancel_Click");

                    // The units page takes the units of a window whose list is not null.
                    Assert.Null(form._airUnits);
                }
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void FjUnitMovedToANewRefrigerantSystemIsShownUnderThatSystem()
        {
            // No comm object is passed, so units are only added by hand.
            ProjectMbsFj project = new ProjectMbsFj(Internal_Protocol.MBS, External_Protocol.FUJITSU, false);
            frmExternalFj page = (frmExternalFj)OpenExternalPage(project);
            // The add-unit dialog is filled with refrigerant system 2 and the description "Hall",
            // then accepted in a single tick.
            Driving(() => Click(page, "b_addUnit_Click"), dialog =>
            {
                Find<NumericUpDown>(dialog, "nb_refID").Value = 2;
                Find<TextBox>(dialog, "tb_description").Text = "Hall";
                Find<Button>(dialog, "b_accept").PerformClick();
                return true;
            });

            page.tv_airUnits.SelectedNode = page.tv_airUnits.Nodes[0].Nodes[0];
            // AfterSelect is invoked so the page loads the selected unit into its edit boxes
            // before they are changed.
            page.GetType().GetMethod("tv_airUnits_AfterSelect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, null });
            Find<Control>(page, "tb_refID").Text = "4";
            Find<Control>(page, "tb_unitDescription").Text = "Lobby";
            // Only the description's Validated handler is called. The assertions show that the
            // refrigerant ID typed before it is applied as well, and that the emptied system 2
            // node is removed.
            page.GetType().GetMethod("tb_unitDescription_Validated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });

            Assert.Equal(new[] { "Ref. System 4" }, page.tv_airUnits.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("IU_Lobby *", page.tv_airUnits.SelectedNode.Text);
            Assert.Equal(4, ((ExternalFJ)project.mExternal)._airUnits.Single().refrigID);
            page.Dispose();
        }

        [Fact]
        public void FjUnitsEditedInTheSettingsPageMakeTheSignalsAndAreSavedInTheProjectFile()
        {
            ProjectMbsFj project = new ProjectMbsFj(Internal_Protocol.MBS, External_Protocol.FUJITSU, false);
            ExternalFJ bus = (ExternalFJ)project.mExternal;
            frmExternalFj page = (frmExternalFj)OpenExternalPage(project);
            Driving(() =>
            {
                Click(page, "b_addUnit_Click");
                Click(page, "b_addUnit_Click");
            }, dialog =>
            {
                // The first dialog sees an empty unit list and adds indoor unit 5 "Hall"; the
                // second dialog adds outdoor unit 0, both in refrigerant system 2.
                bool indoor = bus._airUnits.Count == 0;
                Find<RadioButton>(dialog, indoor ? "rb_indoor" : "rb_outdoor").Checked = true;
                Find<NumericUpDown>(dialog, "nb_refID").Value = 2;
                Find<NumericUpDown>(dialog, "nb_unitID").Value = indoor ? 5 : 0;
                Find<TextBox>(dialog, "tb_description").Text = indoor ? "Hall" : "";
                Find<Button>(dialog, "b_accept").PerformClick();
                return true;
            });

            Assert.Equal(new[] { "IU_Hall *", "OU_0 *" }, page.tv_airUnits.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Seven registers for the indoor unit plus two for the outdoor unit give nine. Each
            // unit gets its own block: 100–106 for the first unit and 200–201 for the second.
            Assert.Equal(9, project.mInternal.MbsObjects.Count);
            Assert.Equal("IU_Hall Setpoint (ºC)", project.mInternal.MbsObjects[3].description);
            Assert.Equal(new[] { 100, 101, 102, 103, 104, 105, 106, 200, 201 }, project.mInternal.MbsObjects.Select(x => x.address));
            Assert.Equal(MbsReadWrite.READWRITE, project.mInternal.MbsObjects[0].readWrite);
            Assert.Equal(MbsReadWrite.READ, project.mInternal.MbsObjects[4].readWrite);

            // The indoor unit's extra parameters are edited in its advanced window.
            page.tv_airUnits.SelectedNode = page.tv_airUnits.Nodes[0].Nodes[0];
            Driving(() => Click(page, "b_unitAdvanced_Click"), dialog =>
            {
                DataGridView parameters = Find<DataGridView>(dialog, "dgv_params");
                // The RCG_REFR row is found by its name in column 0, and its value in column 1 is
                // set as text. The saved file later reads it back as 3.
                parameters.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "RCG_REFR").Cells[1].Value = "3";
                Find<Button>(dialog, "b_accept").PerformClick();
                return true;
            });

            // The outdoor unit is deleted; the indoor unit is renamed; the settings change.
            page.tv_airUnits.SelectedNode = page.tv_airUnits.Nodes[0].Nodes[1];
            // Deleting asks for confirmation, which Driving answers Yes.
            Driving(() => Click(page, "b_applyDelete_Click"));
            page.tv_airUnits.SelectedNode = page.tv_airUnits.Nodes[0].Nodes[0];
            Find<Control>(page, "tb_unitDescription").Text = "Lobby";
            page.GetType().GetMethod("tb_unitDescription_Validated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });
            page.nb_sourceNumber.Value = 7;
            // control_Leave is handed the edited control as its sender, so one handler serves both
            // settings.
            page.GetType().GetMethod("control_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page.nb_sourceNumber, EventArgs.Empty });
            page.cb_tempMode.SelectedIndex = 1;
            page.GetType().GetMethod("control_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page.cb_tempMode, EventArgs.Empty });
            // The page is disposed before saving. The checks that follow show the project kept
            // every edit made through it.
            page.Dispose();

            // With the outdoor unit gone, only the indoor unit's seven registers are left.
            // Temperature mode 1 turns the setpoint unit into ºF.
            Assert.Equal(7, project.mInternal.MbsObjects.Count);
            Assert.Equal("IU_Lobby Setpoint (ºF)", project.mInternal.MbsObjects[3].description);

            ProjectMbsFj read = SaveAndRead(project, "Modbus Slave", "Fujitsu VRF", () => new ProjectMbsFj(Internal_Protocol.MBS, External_Protocol.FUJITSU, false));
            ExternalFJ readBus = (ExternalFJ)read.mExternal;
            FjAirUnit unit = readBus._airUnits.Single();
            // The unit read back keeps its IDs, its new description and its manual flag.
            Assert.Equal("2 5 True Lobby True", unit.refrigID + " " + unit.unitID + " " + unit.isIndoor + " " + unit.description + " " + unit.isManual);
            Assert.Equal(3, readBus.defAirUnit.GetParamValue(unit.extraParameters, "RCG_REFR"));
            Assert.Equal("7 1", readBus.sourceNumber + " " + readBus.temperatureMode);
            // The registers and the bus objects are compared pairwise with the project they were
            // saved from, so a reordering on reading would fail the test.
            Assert.Equal(project.mInternal.MbsObjects.Select(x => x.description + x.address), read.mInternal.MbsObjects.Select(x => x.description + x.address));
            Assert.Equal(project.mExternal._objects.Select(x => x.unitID + ":" + x.signalIndex), read.mExternal._objects.Select(x => x.unitID + ":" + x.signalIndex));
        }

        #endregion
        #region HS

        [Fact]
        public void HsDiscoveryFromTheUnitsPageGivesTheKnxProjectTheSignalsOfTheIndoorUnits()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                ProjectKnxHs project = new ProjectKnxHs(Internal_Protocol.KNX_HVAC, External_Protocol.HISENSE, false);
                frmExternalHs page = (frmExternalHs)OpenExternalPage(project, comm);
                bool started = false;
                // The dialog is driven in the same two steps as the FJ discovery test, without the
                // Save-enabled check.
                Driving(() => Click(page, "b_discoverUnits_Click"), dialog =>
                {
                    if (!started)
                    {
                        started = true;
                        Click(dialog, "b_scanStart_Click");
                        return false;
                    }
                    // The scan's 500 ms timeout thread calls into the window: the window stays open until it ends.
                    if (Find<DataGridView>(dialog, "dgv_units").Rows.Count != 2 || ThreadRunning(dialog, "scanningTimeout"))
                        return false;
                    Click(dialog, "b_save_Click");
                    return true;
                });

                ExternalHs bus = (ExternalHs)project.mExternal;
                // The outdoor unit is not listed; the indoor units come in their order on the bus.
                Assert.Equal(new[] { "0/0", "0/1" }, bus._unitList.Where(u => u.enabled).Select(u => u.outdoorUnit + "/" + u.indoorUnit));
                Assert.Equal(true, page.dgv_units.Rows[1].Cells[0].Value);
                // Seven objects for each of the two indoor units give fourteen.
                Assert.Equal(14, project.mInternal._knxObjects.Count);
                Assert.Equal("Unit 2 Room Temperature", project.mInternal._knxObjects[11].Description);
                // Objects 0, 7 and 13 are unit 1's first object, unit 2's first object and unit
                // 2's last object. The middle group of the sending address follows the unit (0,
                // then 1), and the last part follows the object's place in its unit, counting from
                // 1.
                Assert.Equal(new[] { "1/0/1", "1/1/1", "1/1/7" }, new[] { 0, 7, 13 }.Select(i => project.mInternal._knxObjects[i].SendingGA.AddressString));
                Assert.True(project.mInternal._knxObjects[0].W);
                Assert.False(project.mInternal._knxObjects[4].W);
                Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out _));
                // The two columns just after the internal ones hold the unit's name and its bus
                // address text.
                Assert.Equal("Unit 2 01/02", rows[7].Cells[project.mInternal.columnsCount + 1].Value + " " + rows[7].Cells[project.mInternal.columnsCount + 2].Value);

                // The read project must have the same two enabled units, the same descriptions and
                // all fourteen bus objects.
                ProjectKnxHs read = SaveAndRead(project, "KNX", "Hisense", () => new ProjectKnxHs(Internal_Protocol.KNX_HVAC, External_Protocol.HISENSE, false));
                Assert.Equal(2, ((ExternalHs)read.mExternal)._unitList.Count(u => u.enabled));
                Assert.Equal(project.mInternal._knxObjects.Select(x => x.Description), read.mInternal._knxObjects.Select(x => x.Description));
                Assert.Equal(14, read.mExternal._objects.Count);
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void AScanCancelledAtOnceClosesItsWindowOnlyOnceTheScansTimeoutThreadHasEnded()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                // The window is used without Driving, so nothing answers a dialog here.
                using (frmDiscoverHs form = new frmDiscoverHs(comm, 64, false))
                {
                    form.Show();
                    // Cancel follows Scan straight away, while the scan's timeout thread is still
                    // young.
                    Click(form, "b_scanStart_Click");
                    Click(form, "b_cancel_Click");

                    // The thread would call into the window after it has gone.
                    Assert.True(form.IsDisposed);
                    // Click runs the handler synchronously, so both checks hold as soon as the
                    // cancel handler returns.
                    Assert.False(ThreadRunning(form, "scanningTimeout"));
                }
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        #endregion

        #region PA

        [Fact]
        public void PaDiscoveryOfALineGivesTheBacnetProjectTheObjectsOfItsUnits()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                ProjectBACnetPA project = new ProjectBACnetPA(Internal_Protocol.BACNET, External_Protocol.PA, false);
                frmExternalPA page = (frmExternalPA)OpenExternalPage(project, comm);
                // The line is chosen on the page before its discovery window is opened.
                page.nb_line.Value = 1;
                bool started = false;
                Driving(() => Click(page, "b_discoverUnits_Click"), dialog =>
                {
                    if (!started)
                    {
                        started = true;
                        Click(dialog, "b_scanStart_Click");
                        return false;
                    }
                    // The scan's 500 ms timeout thread calls into the window: the window stays open until it ends.
                    if (Find<DataGridView>(dialog, "dgv_units").Rows.Count != 2 || ThreadRunning(dialog, "scanningTimeout"))
                        return false;
                    Click(dialog, "b_save_Click");
                    return true;
                });

                ExternalPA bus = (ExternalPA)project.mExternal;
                // The first unit is an air conditioner on 0/0, master, with controller address 5.
                // The second is a ventilator on 1/2, not a master, with controller address -1.
                Assert.Equal(new[] { "0 0/0 IU True 5", "0 1/2 ERV False -1" }, bus._unitList.Where(u => u.enabled)
                    .Select(u => u.line + " " + u.outdoorUnit + "/" + u.indoorUnit + " " + u.type + " " + u.isMaster + " " + u.ccAddress));
                // An air conditioner gives seven objects, a ventilator four.
                Assert.Equal("BV MV MV AV AI AI BI BV MV AI BI", string.Join(" ", project.mInternal.BacObjects.Select(x => x.TypeIndex)));
                // Unit 1 takes instances 100–106. The ventilator's four objects keep their signal
                // offsets 0, 2, 5 and 6 in block 200, which gives 200, 202, 205 and 206.
                Assert.Equal(new[] { 100, 101, 102, 103, 104, 105, 106, 200, 202, 205, 206 }, project.mInternal.BacObjects.Select(x => x.BacInstance));
                Assert.Equal(new[] { "Off/On", "No error/Error" }, project.mInternal.BinaryStateValues.Select(x => x.InactiveText + "/" + x.ActiveText));
                // Two binary state texts and two multistate sets are made, with five and four
                // states.
                Assert.Equal(new[] { 5, 4 }, project.mInternal.MultiStateValues.Select(x => x.ElementsCount));
                Assert.Equal("Unit 2 Fan Speed", project.mInternal.BacObjects[8].Name);
                Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out _));
                Assert.Equal(11, rows.Count);
                // Row 10, the ventilator's last object, shows its address text "1-02/03".
                Assert.Equal("1-02/03", rows[10].Cells[project.mInternal.columnsCount + 2].Value);

                ProjectBACnetPA read = SaveAndRead(project, "BACnet Server", "Panasonic", () => new ProjectBACnetPA(Internal_Protocol.BACNET, External_Protocol.PA, false));
                // The read unit list has all MAX_UNITS entries, not only the two enabled ones, and
                // the ventilator type survives the round trip.
                Assert.Equal(ExternalPA.MAX_UNITS, ((ExternalPA)read.mExternal)._unitList.Count);
                Assert.Equal(PAUnitType.ERV, ((ExternalPA)read.mExternal)._unitList[1].type);
                Assert.Equal(project.mInternal.BacObjects.Select(x => x.ObjectID), read.mInternal.BacObjects.Select(x => x.ObjectID));
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        #endregion
        #region Rules

        [Fact]
        public void BusLinesNameASignalByItsUnitAmongTheEnabledUnitsAndTakeOnlyItsStates()
        {
            // Units 1 and 3 are enabled, and the two objects are made only for unit 3.
            ExternalHs bus = new ExternalHs(true, false);
            bus._unitList[1].enabled = true;
            bus._unitList[3].enabled = true;
            bus.CreateObject(0, 3, bus.GetUnitSignals(3)[ExternalHs.SIG_MODE]);
            bus.CreateObject(1, 3, bus.GetUnitSignals(3)[ExternalHs.SIG_SETPOINT]);

            // Unit 3 is the second enabled unit: its mode is 1 << 6 | 1.
            Assert.Equal("1HI:00000041?", bus.CreateExternalAskValueLine(0));
            Assert.Equal("1HI:00000041=4", bus.CreateExternalUpdateValueLine("4", 0));
            // A value outside the mode's states (5) and a fractional value (1.5) both give an
            // empty line.
            Assert.Equal("", bus.CreateExternalUpdateValueLine("5", 0));
            Assert.Equal("", bus.CreateExternalUpdateValueLine("1.5", 0));
            // The setpoint's 0x43 is built like the mode's: 1 << 6 for the second enabled unit,
            // with 3 in the low bits, and it takes a fractional value.
            Assert.Equal("1HI:00000043=21.5", bus.CreateExternalUpdateValueLine("21.5", 1));
            double value = 0;
            int id = -1;
            // The parser maps the address in the line back to object 1 and its value.
            bus.ParseExternalChangeOfValue("1HI:00000043=22.5", ref value, ref id);
            Assert.Equal("1 22.5", id + " " + value);
        }

        [Fact]
        public void UnitTablesRefuseRepeatedAddressesAndUnitsPastTheLicense()
        {
            ExternalFJ fj = new ExternalFJ(false);
            fj._airUnits.Add(new FjAirUnit() { enabled = true, isIndoor = true, refrigID = 1, unitID = 4 });
            fj._airUnits.Add(new FjAirUnit() { enabled = true, isIndoor = false, refrigID = 1, unitID = 4 });
            // An indoor unit and an outdoor unit may share refrigerant system 1 and unit ID 4. A
            // second indoor unit with the same IDs is refused.
            Assert.True(fj.CheckUnitsParams(out _));
            fj._airUnits.Add(new FjAirUnit() { enabled = true, isIndoor = true, refrigID = 1, unitID = 4 });
            Assert.False(fj.CheckUnitsParams(out string message));
            Assert.Contains("unique", message);
            fj._airUnits[2].enabled = false;
            // With the duplicate disabled, a license of 0 still makes the check fail.
            fj.SetLicense(0);
            Assert.False(fj.CheckUnitsParams(out _));

            ExternalPA pa = new ExternalPA(false);
            pa._unitList[0].enabled = true;
            pa._unitList[1].enabled = true;
            pa._unitList[1].line = 1;
            Assert.True(pa.CheckUnitsParams(out _));
            pa.maxLines = 1;
            Assert.False(pa.CheckUnitsParams(out _));
            pa.maxLines = -1;
            // After maxLines is set to -1, a license of 1 refuses the two enabled units.
            pa.SetLicense(1);
            Assert.False(pa.CheckUnitsParams(out _));
        }

        [Fact]
        public void HisenseAndHitachiProjectsAreToldApartByTheirExternalProtocol()
        {
            ProjectBacnetHs hisense = new ProjectBacnetHs(Internal_Protocol.BACNET, External_Protocol.HISENSE, false);
            ProjectMbsHs hitachi = new ProjectMbsHs(Internal_Protocol.MBS, External_Protocol.HITACHI, false);
            // The same project classes serve both makers: the external protocol passed in picks
            // the compatibility ID, the prefix and the tab name.
            Assert.Equal("HS_AC_BAC HS Hisense", hisense.CompatibilityID + " " + hisense.GetExternalPrefix() + " " + hisense.GetExternalTabName());
            Assert.Equal("HI_AC_MBS HI Hitachi", hitachi.CompatibilityID + " " + hitachi.GetExternalPrefix() + " " + hitachi.GetExternalTabName());
            Assert.Equal(CompId.HI_AC_KNX, new ProjectKnxHs(Internal_Protocol.KNX_HVAC, External_Protocol.HITACHI, false).CompatibilityID);
        }

        [Fact]
        public void RegisterAddressesSetByTheUserStayWhenTheSignalsOfTheirUnitAreMadeAgain()
        {
            ProjectMbsHs project = new ProjectMbsHs(Internal_Protocol.MBS, External_Protocol.HISENSE, false);
            ((ExternalHs)project.mExternal)._unitList[0].enabled = true;
            frmExternalHs page = (frmExternalHs)OpenExternalPage(project);
            // Unit 0 is enabled before the page opens, so the page's unit grid lists it when the
            // signals are made.
            project.CreateUnitSignals(0);
            project.mInternal.AddressMode = MBSAddressMode.CUSTOM;
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out _));
            // Row 2 is the unit's third register, which gets the custom address 3000 while custom
            // addressing is on.
            rows[2].Cells[project.mInternal.COL_ADDRESS].Value = "3000";
            project.UpdateObjectsFromRowInfo(rows[2], 2);

            // Renaming the unit in the page grid remakes its signal descriptions. The check on the
            // next line shows the new name applied while the custom address 3000 is kept.
            page.dgv_units.Rows[0].Cells[4].Value = "Hall";
            Assert.Equal("Unit 1 - Hall Fan Speed (0-Auto, 1-Low, 2-Medium, 3-High)", project.mInternal.MbsObjects[2].description);
            Assert.Equal(3000, project.mInternal.MbsObjects[2].address);

            // Back to fixed addresses, the register takes its unit block address again.
            project.GetType().BaseType.GetMethod("AddressModeChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(project, new object[] { MBSAddressMode.FIXED, EventArgs.Empty });
            Assert.Equal(102, project.mInternal.MbsObjects[2].address);
            page.Dispose();
        }

        [Fact]
        public void TheConfigurationPairsEachEnabledRegisterWithTheSignalOfItsUnit()
        {
            ProjectMbsFj project = new ProjectMbsFj(Internal_Protocol.MBS, External_Protocol.FUJITSU, false);
            ExternalFJ bus = (ExternalFJ)project.mExternal;
            // Unit 0 is disabled, and only unit 1 gets signals, so it is the only unit that makes
            // registers.
            bus._airUnits.Add(new FjAirUnit() { idx = 0, enabled = false, isIndoor = true, description = "A" });
            bus._airUnits.Add(new FjAirUnit() { idx = 1, enabled = true, isIndoor = true, unitID = 1, description = "B" });
            project.CreateUnitSignals(1);
            // Register 0, the unit's On/Off register, is disabled.
            project.mInternal.MbsObjects[0].isEnabled = false;

            // PreXBLActions builds the enabled lists. The registers keep their external IDs 1–6,
            // while the bus objects are renumbered 0–5.
            Assert.True(project.PreXBLActions(out _));
            // Unit 1 is the first enabled unit; its On/Off register is left out.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, project.mInternal.EnabledMbsObjects.Select(x => (int)x.externalID));
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, bus._enabledObjects.Select(x => (int)x.externalID));
            Assert.True(project.CreateExternalXBLNode(out XblNode node, out _));
            Assert.Equal(25u, node.tagId);
            // The node's item tags are the ones the configuration writes for these enabled
            // objects.
            Assert.Equal(new uint[] { 1, 2, 3 }, node.Items.Cast<XblElement>().Select(x => x.tagId));
        }

        [Fact]
        public void PaScanLinesThatDoNotReadAreLeftOut()
        {
            List<PAUnit> units = new List<PAUnit>();
            // A line without an indoor unit returns false and adds no unit, which the Single check
            // below confirms.
            Assert.False(JalvirixPA.ParseScannedIUUnit("1PA:CMD:BUSSCAN:LNK[0]:OU[1]", units));
            Assert.True(JalvirixPA.ParseScannedIUUnit("1PA:CMD:BUSSCAN:LNK[1]:OU[3]:IU[4]:TYPE[9]:MS[0]:CC[-1]", units));
            // The bus numbers come out one lower than in the text (LNK 1, OU 3 and IU 4 give 1,
            // 2/3), and a controller address of -1 is shown as "-".
            Assert.Equal("1 2/3 IU -", units.Single().line + " " + units[0].outdoorUnit + "/" + units[0].indoorUnit + " " + units[0].type + " " + JalvirixPA.GetCCAddressText(units[0].ccAddress));
            Assert.Equal("", JalvirixPA.GetOUArrayForScan(new List<int>()));
            // The outdoor unit list is sorted and has its duplicate removed: 5, 1, 2, 1 gives
            // "1,2,5", and an empty list gives "".
            Assert.Equal("1,2,5", JalvirixPA.GetOUArrayForScan(new List<int> { 5, 1, 2, 1 }));
        }

        #endregion
    }
}
