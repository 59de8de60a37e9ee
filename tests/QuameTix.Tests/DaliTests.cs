/*
 * Tests for the DALI side of the projects, run against real WinForms windows, XML round trips and
 * a Gateway that answers on loopback. Most tests parse the fixed two-port configuration into an
 * ExternalDali or a KNX, Modbus or BACnet DALI project, then act through a form or a public
 * method. Private fields and event handlers are reached by reflection through Field and Call.
 * Modal dialogs opened during an action are filled in by WithDialogs, which polls with a UI timer.
 * Results are checked either on the live objects or after writing the protocol to XML and parsing
 * it back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.DALI.External.Inputs;
using QuameTix.Protocols.DALI.Inputs;
using QuameTix.Projects;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// Each test builds its own objects from PROTOCOL_XML, so the tests share no state. The
    /// exception is the thread culture, which one test changes and then restores.
    /// </summary>
    public class DaliTests
    {
        /// <summary>
        /// Two ports. Port 0 has Hall (short address 0, groups 1 and 3, one scene of 40% at index
        /// 2), Stairs (short address -1, no groups), two groups, and one sensor at short address 1
        /// with a single instance that has three calibration measures. Port 1 has only Office
        /// (short address 5, FadeTime 3) and no groups. The tests look things up by these
        /// positions, names and values, so editing this string changes their expectations.
        /// </summary>
        private const string PROTOCOL_XML =
            "<ExternalProtocol><Ports>2</Ports><DefaultECGParams />" +
            "<PortList>" +
            "<Port Index='0' ChannelID='0'><UpdateOnInit>True</UpdateOnInit><ECGList>" +
            "<ECG Index='0' Description='Hall' Enabled='True' Type='2' Port='0' ShortAddress='0' Groups='1,3' PhysicalMin='0.1' MinLevel='1' MaxLevel='100' PowerDisabled='False' PowerLevel='100' FailDisabled='True' FailLevel='100' FadeRate='6' FadeTime='0'>" +
            "<Scenes><Scene SceneIndex='2' Percent='40' Port='0' /></Scenes></ECG>" +
            "<ECG Index='1' Description='Stairs' Enabled='True' Type='1' Port='0' ShortAddress='-1' Groups='' PhysicalMin='0.1' MinLevel='1' MaxLevel='100' PowerDisabled='False' PowerLevel='100' FailDisabled='False' FailLevel='100' FadeRate='6' FadeTime='0' />" +
            "</ECGList><GroupList><Group Index='0' Description='Ground floor' Enabled='True' Port='0' /><Group Index='1' Description='First floor' Enabled='True' Port='0' /></GroupList>" +
            "<InputDeviceList><InputDevice Index='0' Description='Sensor_1' Enabled='True' ShortAddress='1'><InstancesList>" +
            "<Instance Index='0' InstanceNumber='1' Enabled='True' Type='4' Resolution='10'><OccupancyConfig Occupancy='True' Vacant='True' Repeat='False' Movement='False' NoMovement='False' HoldTime='900' ReportTime='20' DeadTime='0' />" +
            "<LightConfig Illumination='True' ReportTime='30' DeadTime='50' HysteresisMin='1' Hysteresis='5'><CalibrationConfig><Measure Lux='150' Raw='200' /><Measure Lux='350' Raw='600' /><Measure Lux='-1' Raw='-1' /></CalibrationConfig></LightConfig></Instance>" +
            "</InstancesList></InputDevice></InputDeviceList></Port>" +
            "<Port Index='1' ChannelID='1'><UpdateOnInit>False</UpdateOnInit><ECGList>" +
            "<ECG Index='0' Description='Office' Enabled='True' Type='0' Port='1' ShortAddress='5' Groups='' PhysicalMin='0.1' MinLevel='1' MaxLevel='100' PowerDisabled='False' PowerLevel='100' FailDisabled='False' FailLevel='100' FadeRate='6' FadeTime='3' />" +
            "</ECGList><GroupList /></Port>" +
            "</PortList><Signals /></ExternalProtocol>";

        /// <summary>
        /// Parses the whole constant again on each call and returns the first match in document
        /// order. Callers therefore get a node from a fresh document, and "//ECG" gives Hall while
        /// "//Instance" gives the single sensor instance.
        /// </summary>
        private static XmlNode Node(string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(PROTOCOL_XML);
            return doc.SelectSingleNode(xpath);
        }

        /// <summary>
        /// Always builds the ExternalDali with Internal_Protocol.BACNET and false, whichever
        /// project the test is about. The same call reads back saved XML when given other text.
        /// </summary>
        private static ExternalDali LoadExternal(string xml = PROTOCOL_XML)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            ExternalDali external = new ExternalDali(Internal_Protocol.BACNET, false);
            external.ParseProtocolXML(doc.DocumentElement);
            return external;
        }

        /// <summary>The KNX-, Modbus- and BACnet-DALI projects in turn, each with the DALI side of
        /// xml read and its signals made.</summary>
        private static IEnumerable<Project> DaliProjects(string xml = PROTOCOL_XML)
        {
            // The document is parsed when enumeration starts, and each project is only built and
            // filled when the loop asks for it. A test that stops early never creates the
            // remaining projects.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            Project[] projects =
            {
                new ProjectKnxDali(Internal_Protocol.KNX, External_Protocol.DALI, false),
                new ProjectMbsDali(Internal_Protocol.MBS, External_Protocol.DALI, false),
                new ProjectBacnetDali(Internal_Protocol.BACNET, External_Protocol.DALI, false),
            };
            foreach (Project project in projects)
            {
                // No-op handlers are attached to the three project events so that each event has a
                // subscriber before parsing and signal creation raise it.
                project.UpdateNeedSave += (s, e) => { };
                project.UpdateSignalsGridView += (s, e) => { };
                project.StopUpdateSignalsGridView += (s, e) => { };
                // The order matters: signals are only recreated after the external protocol has
                // been parsed, so that RecreateSignals sees the ports, ECGs, groups and instances.
                project.ParseExternalProtocol(doc.DocumentElement);
                project.RecreateSignals(new Version("0.0.0.0"));
                yield return project;
            }
        }

        /// <summary>The external protocol as the project file keeps it, read back.</summary>
        private static ExternalDali SaveAndReload(ExternalDali external)
        {
            // Writes the protocol into a fresh ExternalProtocol root element, then parses the
            // resulting text with LoadExternal. What comes back is exactly what survives the
            // project file format.
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement("ExternalProtocol");
            doc.AppendChild(node);
            external.GetXMLProtocol(node, doc);
            return LoadExternal(doc.OuterXml);
        }

        /// <summary>
        /// Reads an instance field by name through reflection, public or not. A wrong name makes
        /// GetField return null, so the test then fails with a NullReferenceException rather than
        /// an assertion.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Invokes an instance method by name, private event handlers included. It passes args as
        /// they are, so the caller must supply the handler's sender and event-args shapes.
        /// </summary>
        private static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>
        /// Fills in each dialog that opens while the action runs, in turn: the next filler of the
        /// list gets the next dialog (a message box gets its OK).
        /// </summary>
        private static void WithDialogs(Action action, params Action<Form>[] fillers)
        {
            // Fillers are used in the order given, one per new modal form. A dialog that opens
            // after the queue is empty is left alone.
            Queue<Action<Form>> pending = new Queue<Action<Form>>(fillers);
            // Forms already open before the action are marked as handled, so the window under test
            // is never mistaken for a dialog.
            HashSet<Form> handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // A WinForms timer ticks on the UI thread. It keeps firing inside the nested
                // message loop of a modal dialog, so it can reach a dialog that the action is
                // blocked on.
                timer.Tick += (s, e) =>
                {
                    // Only a modal form on this thread that has not been seen yet qualifies. At
                    // each tick at most one dialog is taken, and any further dialog waits for a
                    // later tick.
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !f.InvokeRequired && !handled.Contains(f));
                    if (dialog == null || pending.Count == 0)
                        return;
                    // The form is recorded before its filler runs, so it is not filled a second
                    // time if it is still open at the next tick.
                    handled.Add(dialog);
                    pending.Dequeue()(dialog);
                };
                timer.Start();
                // The action runs synchronously and returns only after every dialog it opened has
                // closed. The using block then stops and disposes the timer.
                action();
            }
            // Every filler must have been used. Fewer dialogs than expected fails the test here.
            Assert.Empty(pending);
        }

        private static void PressOK(Form messageBox)
        {
            // Setting DialogResult on a modal form closes it with OK, which is all a plain
            // confirmation needs.
            messageBox.DialogResult = DialogResult.OK;
        }

        private static Gateway StartGateway(out V6CommObject comm)
        {
            // The gateway is started with 0 and a devices.txt file taken from the test output
            // folder. The client then connects to whatever port gateway.Port reports.
            Gateway gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "");
            gateway.Start();
            comm = new V6CommObject();
            // The ConnectionStablished event is turned into a wait handle. A successful
            // ConnectIPTCP result alone is not taken as proof that the link is usable.
            var established = new ManualResetEventSlim();
            comm.ConnectionStablished += (s, e) => established.Set();
            Assert.Equal(ConnectionError.OK, comm.ConnectIPTCP(IPAddress.Loopback.ToString(), gateway.Port, "", out _));
            // Waits at most five seconds for the event, so a gateway that never answers fails the
            // test instead of hanging it.
            Assert.True(established.Wait(5000));
            return gateway;
        }

        [Fact]
        public void EachPortListsItsEcgsAndTheProjectFileKeepsThem()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(PROTOCOL_XML);
            Project project = new ProjectMbsDali(Internal_Protocol.MBS, External_Protocol.DALI, false);
            project.ParseExternalProtocol(doc.DocumentElement);
            // The ExternalDali is taken out of the project before the form is opened, so the same
            // object, with any changes the form makes, is the one saved below.
            ExternalDali external = Field<ExternalDali>(project, "mExternal");
            using (frmExternalDali form = (frmExternalDali)project.LoadExternalForm())
            {
                project.LoadExternalConfigOptions(form);
                // Under port node 0, child 0 lists the ECGs. Each label is the description, the
                // type text, and the short address in brackets. Stairs, at short address -1, gets
                // no brackets.
                Assert.Equal(new[] { "Hall - LED (0)", "Stairs - EM" }, form.tv_devices.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Office - FL (5)" }, form.tv_devices.Nodes[1].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }

            // The rest checks the saved form of the data: ECG order, a Type of 2 read as LED,
            // FailDisabled, port 1's FadeTime of 3 read as S_1_4, and the port's ChannelID.
            ExternalDali reloaded = SaveAndReload(external);
            DaliEcg hall = reloaded._portsList[0].EcgList[0];
            Assert.Equal(new[] { "Hall", "Stairs" }, reloaded._portsList[0].EcgList.Select(x => x.Description));
            Assert.Equal(DaliTypeEcg.LED, hall.Type);
            Assert.True(hall.FailDisabled);
            Assert.Equal(DaliEcgFadeTime.S_1_4, reloaded._portsList[1].EcgList[0].FadeTime);
            Assert.Equal(1, reloaded._portsList[1].ChannelID);
        }

        /// <summary>Opens the discovery window on a stand-in gateway, scans, then runs the checks.</summary>
        private static void AfterScan(Action<frmDiscoverDali, DaliComm, DataGridView> checks)
        {
            // Shared setup for the scan tests. It starts a gateway, connects, opens the discovery
            // window on port A with the configured port list, clicks Scan, and waits until the
            // scan has filled in.
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                DaliComm daliComm = new DaliComm(comm, DaliPortType.A);
                daliComm.InitializeComms(comm);
                // The port list comes from a fresh LoadExternal, so changes made in the window do
                // not reach any other test.
                using (frmDiscoverDali form = new frmDiscoverDali(daliComm, LoadExternal()._portsList))
                {
                    form.Show();
                    Button scan = Field<Button>(form, "b_scan");
                    // The Scan button must lie entirely inside the window's client area before it
                    // is clicked. A button laid out off-screen fails here.
                    Assert.True(form.ClientRectangle.Contains(form.RectangleToClient(scan.RectangleToScreen(scan.ClientRectangle))));
                    scan.PerformClick();
                    DataGridView scanList = Field<DataGridView>(form, "dgv_scanList");
                    // Four rows are expected once the scan has ended: the two gears and the two
                    // input instances that the first scan test counts.
                    WaitFor(() => !daliComm.IsWaitingInfo() && scanList.Rows.Count == 4);
                    checks(form, daliComm, scanList);
                    form.Close();
                }
            }
            finally
            {
                // The finally block disconnects and stops the gateway even when a check throws, so
                // no listener is left running for later tests.
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void ScanThroughTheGatewayListsItsEcgsAndInputInstances()
        {
            AfterScan((form, daliComm, scanList) =>
            {
                // Index 0 of each scanned list is port 0. The test reads the form's private lists
                // rather than the grid text.
                List<DaliScannedECG> ecgs = Field<List<List<DaliScannedECG>>>(form, "_scannedECGs")[0];
                // The gear without an address is reported with ShortAddress -1, in the order the
                // gateway returned it.
                Assert.Equal(new[] { 0, -1 }, ecgs.Select(x => x.ShortAddress));
                Assert.Equal(new[] { DaliTypeEcg.LED, DaliTypeEcg.FLUORESCENT }, ecgs.Select(x => x.Type).ToArray());
                // Exactly one input device is expected. Its random address must also appear on
                // every instance scanned from it, which links the instances back to the device.
                DaliInputScanSA inputSA = Field<List<List<DaliInputScanSA>>>(form, "_scannedInputSA")[0].Single();
                Assert.Equal(0x3C4D5E, inputSA.RandomAddress);
                List<DaliScannedInstance> instances = Field<List<List<DaliScannedInstance>>>(form, "_scannedInstances")[0];
                Assert.Equal(new[] { DaliInstanceType.OCCUPANCY, DaliInstanceType.LIGHT }, instances.Select(x => x.Type).ToArray());
                // Resolutions are reported per instance: 8 for the occupancy instance and 10 for
                // the light instance.
                Assert.Equal(new[] { 8, 10 }, instances.Select(x => x.Resolution));
                Assert.All(instances, x => Assert.Equal(0x3C4D5E, x.RandomAddress));
            });
        }

        [Fact]
        public void NewShortAddressGoesToTheGear()
        {
            AfterScan((form, daliComm, scanList) =>
            {
                // Double-clicking row 1, the gear at -1, opens the address dialog. The first
                // filler types 7 and saves. A second dialog then opens and is confirmed with OK.
                WithDialogs(() => Call(form, "dgv_scanList_CellDoubleClick", scanList, new DataGridViewCellEventArgs(0, 1)),
                    dialog =>
                    {
                        Field<NumericBoxEx>(dialog, "nb_shortAddress").Value = 7;
                        Field<Button>(dialog, "b_save").PerformClick();
                    },
                    PressOK);
                // Both the private list and the grid cell must show 7. The grid stores the address
                // as the string "7".
                Assert.Equal(7, Field<List<List<DaliScannedECG>>>(form, "_scannedECGs")[0][1].ShortAddress);
                Assert.Equal("7", scanList.Rows[1].Cells[0].Value);

                List<DaliScannedECG> rescanned = null;
                // The ScanECGFinish sender is the list of scanned gear. It is captured to confirm
                // the address really reached the gateway, not just the window.
                daliComm.ScanECGFinish += (s, e) => rescanned = (List<DaliScannedECG>)s;
                daliComm.StartScanECG(DaliPortType.A);
                WaitFor(() => rescanned != null);
                // After a new scan the gateway reports 0 and 7, so the new address was stored by
                // the gear itself.
                Assert.Equal(new[] { 0, 7 }, rescanned.Select(x => x.ShortAddress));
            });
        }

        /// <summary>The ECG window of the project's external tab on the port list, its edits kept as the project keeps them.</summary>
        private static frmExternalDali OpenExternalForm(ExternalDali external)
        {
            // Wires the form the same way the project does. ModifyECG goes to the ExternalDali,
            // UpdateNeedSave gets a no-op subscriber, and an unconnected V6CommObject is passed
            // for comms.
            frmExternalDali form = (frmExternalDali)external.GetMyForm();
            form.ModifyECG += external.ModifyEcg;
            external.UpdateNeedSave += (s, e) => { };
            external.LoadFormOptions(form, new V6CommObject());
            // Hall, the first ECG of port 0, is selected because the group and scene buttons act
            // on the selected ECG.
            form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[0].Nodes[0];
            return form;
        }

        [Fact]
        public void EcgGroupsChosenInTheEcgWindowAreKept()
        {
            ExternalDali external = LoadExternal();
            using (frmExternalDali form = OpenExternalForm(external))
            {
                // The dialog shows only the port's two defined groups, with group 1 ticked from
                // Groups='1,3'. Index 3 has no matching group entry, so it gets no checkbox.
                WithDialogs(() => Call(form, "b_ecgGroups_Click", form, EventArgs.Empty), dialog =>
                {
                    List<CheckBox> groups = Field<Panel>(dialog, "p_groups").Controls.Cast<CheckBox>().ToList();
                    Assert.Equal(new[] { "Ground floor", "First floor" }, groups.Select(x => x.Text));
                    Assert.Equal(new[] { false, true }, groups.Select(x => x.Checked));
                    // Ticking Ground floor and saving leaves exactly groups 0 and 1 once saved and
                    // reloaded.
                    groups[0].Checked = true;
                    Field<Button>(dialog, "b_save").PerformClick();
                });
            }
            Assert.Equal(new[] { 0, 1 }, SaveAndReload(external)._portsList[0].EcgList[0].Groups);
        }

        [Fact]
        public void EcgScenesSetInTheEcgWindowAreKept()
        {
            ExternalDali external = LoadExternal();
            using (frmExternalDali form = OpenExternalForm(external))
            {
                // Scene 2 starts at 40% from the XML. Scene 5 is switched on and set to 70%, and
                // both must survive the save.
                WithDialogs(() => Call(form, "b_ecgScenes_Click", form, EventArgs.Empty), dialog =>
                {
                    Assert.Equal(40, Field<NumericUpDown>(dialog, "nb_p2").Value);
                    Field<CheckBox>(dialog, "cb_s5").Checked = true;
                    Field<NumericUpDown>(dialog, "nb_p5").Value = 70;
                    Field<Button>(dialog, "b_save").PerformClick();
                });
            }
            List<DaliScene> scenes = SaveAndReload(external)._portsList[0].EcgList[0].Scenes;
            // Scenes are sorted by index before comparing, so the order in which they are stored
            // does not matter.
            Assert.Equal(new[] { "2:40", "5:70" }, scenes.OrderBy(x => x.Index).Select(x => x.Index + ":" + x.PercentValue));
        }

        [Fact]
        public void LinkedEcgIsRenamedInTheDiscoveryWindow()
        {
            // No gateway here. The window is only used to rename a linked ECG, which does not need
            // a live connection.
            V6CommObject comm = new V6CommObject();
            DaliComm daliComm = new DaliComm(comm, DaliPortType.A);
            daliComm.InitializeComms(comm);
            using (frmDiscoverDali form = new frmDiscoverDali(daliComm, LoadExternal()._portsList))
            {
                form.Show();
                DataGridView ecgList = Field<DataGridView>(form, "dgv_ecgList");
                // The handler is invoked with the ECG grid as sender. Row 0 is Hall, which the
                // rename dialog shows as the old name.
                WithDialogs(() => Call(form, "dgv_linkedList_CellDoubleClick", ecgList, new DataGridViewCellEventArgs(0, 0)), dialog =>
                {
                    Assert.Equal("Hall", Field<Control>(dialog, "tb_oldName").Text);
                    Field<Control>(dialog, "tb_newName").Text = "Lobby";
                    Field<Button>(dialog, "b_save").PerformClick();
                });
                // The rename changes the port list the window was given, updates the grid cell,
                // and sets NeedInitializeSignals.
                Assert.Equal("Lobby", form.PortList[0].EcgList[0].Description);
                Assert.Equal("Lobby", ecgList.Rows[0].Cells[0].Value);
                Assert.True(form.NeedInitializeSignals);
                form.Close();
            }
        }

        [Fact]
        public void ScannedInstanceTakesThePlaceOfItsSensorsPlaceholderRow()
        {
            // Calls the window's scan handlers directly, with sender objects, to simulate the
            // gateway reporting an input device and then one of its instances.
            V6CommObject comm = new V6CommObject();
            DaliComm daliComm = new DaliComm(comm, DaliPortType.A);
            daliComm.InitializeComms(comm);
            using (frmDiscoverDali form = new frmDiscoverDali(daliComm, LoadExternal()._portsList))
            {
                form.Show();
                DataGridView scanList = Field<DataGridView>(form, "dgv_scanList");
                // A device found at short address 3 first appears as a placeholder row.
                Call(form, "ScannedInputSA", new DaliInputScanSA { ShortAddress = 3, RandomAddress = 0x123 }, EventArgs.Empty);
                // The instance from the same short address must replace that row rather than add a
                // new one.
                Call(form, "ScannedInstance", new DaliScannedInstance { ShortAddress = 3, InstanceNumber = 0, Type = DaliInstanceType.LIGHT, Resolution = 10 }, new MyEventArgs(false));
                // Pending window messages are processed before the grid is read.
                Application.DoEvents();
                // Exactly one row should remain, with the light instance's type text in column 3.
                Assert.Equal(new[] { JalvirixDali.GetStringFromInstanceType(DaliInstanceType.LIGHT) }, scanList.Rows.Cast<DataGridViewRow>().Select(x => x.Cells[3].Value));
                form.Close();
            }
        }

        [Fact]
        public void LightSensorIsCalibratedWithValuesReadFromTheGateway()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                DaliComm daliComm = new DaliComm(comm, DaliPortType.A);
                daliComm.InitializeComms(comm);
                // Port A is named and WinkStart is given a subscriber before reading the value.
                // The -1 in raw marks that no reading has arrived yet.
                daliComm.PortString = "A";
                daliComm.WinkStart += (s, e) => { };
                int raw = -1;
                daliComm.InputValueFinish += (s, e) => raw = (int)s;
                DaliInstance light = new DaliInstance(Node("//Instance"));
                // Asks short address 1, the sensor in the XML, for the current value of its light
                // instance at that instance's resolution. The answer arrives through
                // InputValueFinish.
                Assert.True(daliComm.GetInputValue(1, light.InstanceNumber, light.Resolution));
                WaitFor(() => raw != -1);
                Assert.Equal(512, raw);

                // The third measure, stored as the -1/-1 placeholder, is filled with the reading
                // and a lux value of 306.
                light.LightConfig.Calibration.Measures[2].Raw = raw;
                light.LightConfig.Calibration.Measures[2].Lux = 306;
                // The instance is saved to XML and rebuilt before fitting, so the conversion is
                // made from measures that survived serialization.
                Conversion line = new DaliInstance(light.ToXML(new XmlDocument())).LightConfig.Calibration.GenerateConversion(light.Resolution, false);
                // The points (200, 150), (600, 350) and (512, 306) all lie on lux = 0.5 × raw +
                // 50. That is where the expected 0.5 and 50 come from.
                Assert.Equal(0.5, line.Param2, 3);
                Assert.Equal(50, line.Param3, 3);
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void CalibrationRowsWithAnEmptyCellLeaveTheStoredMeasures()
        {
            DaliInstanceCalibration calibration = new DaliInstance(Node("//Instance")).LightConfig.Calibration;
            using (DataGridView grid = new DataGridView { ColumnCount = 4 })
            {
                // The grid needs four columns before the rows are added. The rows are built for
                // the limited maximum resolution, with 10 and false as passed.
                grid.Rows.AddRange(calibration.GetCalibrationRows(DaliInstanceCalibration.MAX_LIMITED_RESOLUTION, 10, false).ToArray());
                // Emptying the first cell of row 1 makes the whole set invalid.
                grid.Rows[1].Cells[0].Value = "";
                Assert.False(calibration.SetCalibrationParamsFromRows(grid.Rows, 10, false));
            }
            // A rejected set leaves every stored measure unchanged, the -1/-1 placeholder
            // included.
            Assert.Equal(new[] { "150/200", "350/600", "-1/-1" }, calibration.Measures.Select(x => x.Lux + "/" + x.Raw));
        }

        [Fact]
        public void CalibrationSavedUnderACommaCultureKeepsItsFractionalLux()
        {
            ExternalDali external = LoadExternal();
            // A fractional lux value is what exposes a culture-dependent decimal separator.
            external._portsList[0].InputDeviceList[0].Instances[0].LightConfig.Calibration.Measures[0].Lux = 150.5m;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The file is written while de-DE is the current culture, which uses a comma for
                // decimals, and read back while en-US is current.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(external.GetXMLProtocol(doc.CreateElement("ExternalProtocol"), doc));
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Assert.Equal(150.5m, LoadExternal(doc.OuterXml)._portsList[0].InputDeviceList[0].Instances[0].LightConfig.Calibration.Measures[0].Lux);
            }
            finally
            {
                // The thread culture is restored even when an assertion fails, so later tests on
                // this thread keep their culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SignalValuesGoToTheGatewayAndComeBackByTheSignalsId()
        {
            ExternalDali external = LoadExternal();
            // Four signals, configuration ids 0 to 3. Id 0 is built with the TRIGGER_POLL read
            // type and a different flag, ids 1 and 2 are ECG signals on ports 0 and 1, and id 3 is
            // a group signal.
            external.CreateDaliObject(0, 0, 0, -1, -1, -1, -1, false, true, true, 3, 3, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL);
            external.CreateDaliObject(1, 0, 0, -1, -1, -1, -1, false, true, false, 128, 12, DaliSignalType.ECG);
            external.CreateDaliObject(2, 1, 0, -1, -1, -1, -1, false, true, false, 128, 12, DaliSignalType.ECG);
            external.CreateDaliObject(3, 0, -1, 1, -1, -1, -1, false, true, false, 128, 73, DaliSignalType.GROUP);
            // Each signal is marked enabled so that the line builders can find it.
            external._enabledDlbjects = external._dlObjects.ToList();

            // Ids 1 to 3 must each give a distinct 1DL line: eight uppercase hex digits, then =50.
            List<string> lines = Enumerable.Range(1, 3).Select(id => external.CreateExternalUpdateValueLine("50", id)).ToList();
            Assert.Equal(3, lines.Distinct().Count());
            Assert.All(lines, line => Assert.Matches("^1DL:[0-9A-F]{8}=50$", line));
            // A value of 101 gives an empty line. Id 1 also gives no ask line, while id 0, the
            // trigger-poll signal, does.
            Assert.Equal("", external.CreateExternalUpdateValueLine("101", 1));
            Assert.Equal("", external.CreateExternalAskValueLine(1));

            string ask = external.CreateExternalAskValueLine(0);
            double value = 0;
            int id = 0;
            // The ask line for id 0, with the ? replaced by =42.5 and CRLF, parses back to id 0
            // and 42.5.
            external.ParseExternalChangeOfValue(ask.TrimEnd('?') + "=42.5\r\n", ref value, ref id);
            Assert.Equal(0, id);
            Assert.Equal(42.5, value);
            // An address that no signal uses leaves id at -1.
            external.ParseExternalChangeOfValue("1DL:00007FFF=1", ref value, ref id);
            Assert.Equal(-1, id);
        }

        [Fact]
        public void EcgSettingsSentToTheGearAreReadBackFromItsAnswer()
        {
            // Starts from Hall in the XML, so its groups and its scene at index 2 (40%) are part
            // of the string sent.
            DaliEcg sent = new DaliEcg(Node("//ECG"), new DaliEcg());
            sent.ShortAddress = 9;
            sent.MinLevel = 10;
            sent.PowerDisabled = true;
            sent.FadeRate = DaliEcgFadeRate.STEPS_2_8;
            sent.DimmingCurve = DimmingCurve.LINEAR;
            string settings = JalvirixDali.GetAllParamsStringECG(sent, out int count);
            // The reported parameter count is two fewer than the number of parts in the
            // ;-separated string.
            Assert.Equal(settings.Split(';').Length - 2, count);

            // No comm object is needed, because parsing a GETCFG answer only works on the text
            // given.
            DaliComm daliComm = new DaliComm(null, DaliPortType.A);
            DaliEcg read = JalvirixDali.CreateDefaultECG(new List<DaliEcg>(), 9);
            read.Type = DaliTypeEcg.LED;
            // The answer is parsed into a default ECG for address 9. Every edited setting, the
            // groups and the scene must match what was sent.
            Assert.True(daliComm.ParseECGConfig(read, "1DL:CMD:A:GETCFG:" + settings, out _));
            Assert.Equal(10, read.MinLevel, 0);
            Assert.True(read.PowerDisabled);
            Assert.Equal(DaliEcgFadeRate.STEPS_2_8, read.FadeRate);
            Assert.Equal(DimmingCurve.LINEAR, read.DimmingCurve);
            Assert.Equal(sent.Groups, read.Groups);
            Assert.Equal(new[] { "2:40" }, read.Scenes.Select(x => x.Index + ":" + x.PercentValue));

            read.ShortAddress = 8;
            // The same answer parsed into an ECG at address 8 is rejected, because the answer
            // belongs to address 9.
            Assert.False(daliComm.ParseECGConfig(read, "1DL:CMD:A:GETCFG:" + settings, out _));
        }

        [Theory]
        [InlineData(2)]
        [InlineData(0)]
        public void EachInstanceSignalOfTheConfigurationPointsAtItsOwnInstance(int secondAddress)
        {
            ExternalDali external = LoadExternal();
            // The copy of the sensor becomes device 1, with the address given by the theory. It
            // gets three instances numbered 0 to 2.
            DaliInputDevice second = new DaliInputDevice(external._portsList[0].InputDeviceList[0]) { Idx = 1, ShortAddress = secondAddress };
            second.Instances = Enumerable.Range(0, 3).Select(i => new DaliInstance(second.Instances[0]) { Index = i, InstanceNumber = i }).ToList();
            external._portsList[0].InputDeviceList.Add(second);
            // Signal 0 points at device 0, instance 0. Signals 1 to 3 point at device 1, instances
            // 0 to 2.
            external.CreateDaliObject(0, 0, -1, -1, -1, 0, 0, false, true, true, 0, 0, DaliSignalType.INSTANCE);
            for (int i = 0; i < 3; i++)
                external.CreateDaliObject(i + 1, 0, -1, -1, -1, 1, i, false, true, true, 0, 0, DaliSignalType.INSTANCE);
            external._enabledDlbjects = external._dlObjects.ToList();

            // Building the enabled arrays sets each signal's InstanceIndex into
            // _enabledInstances[0], the list for port 0.
            external.MountEnabledECGArray();
            // Signal 0 must resolve to address 1, instance number 1. The other three must resolve
            // to the second device's address and numbers 0 to 2, both when the address is 2 and
            // when it is 0.
            Assert.Equal(new[] { "1/1" }.Concat(Enumerable.Range(0, 3).Select(i => secondAddress + "/" + i)),
                external._enabledDlbjects.Select(x => external._enabledInstances[0][x.InstanceIndex]).Select(x => x.ShortAddress + "/" + x.InstanceNumber));
        }

        [Theory]
        [InlineData("1DL:CMD:A:IBUSSCAN:SA[01];IN[00];TYPE[03];RES[00];", false)]
        [InlineData("1DL:CMD:A:IBUSSCAN:SA[01];IN[0G];TYPE[03];RES[08];", false)]
        [InlineData("1DL:CMD:A:IBUSSCAN:SA[FF];IN[00];TYPE[04];RES[08];", true)]
        public void ScannedInstanceLinesAreChecked(string line, bool valid)
        {
            // Rejected: RES[00], and IN[0G], which is not hex. Accepted: the SA[FF] line, whose
            // short address comes back as -1.
            Assert.Equal(valid, new DaliComm(null, DaliPortType.A).ParseScannedInstance(line, out DaliScannedInstance instance));
            if (valid)
                Assert.Equal(-1, instance.ShortAddress);
        }

        [Theory]
        [InlineData("12", 12, "")]
        [InlineData("-", 255, "")]
        [InlineData("64", -1, "Please, insert a valid Short Address (0..63)")]
        [InlineData("0", -1, "Short Address already in use")]
        public void TypedShortAddressIsChecked(string typed, int address, string error)
        {
            // Row 0 is a gear at 0 and row 1 a gear without an address. Every case types an
            // address for row 1.
            List<DaliScannedECG> scanned = new List<DaliScannedECG> { new DaliScannedECG { ShortAddress = 0, RowIndex = 0 }, new DaliScannedECG { ShortAddress = -1, RowIndex = 1 } };
            // Example: "12" gives 12 and "-" gives 255. "64" is out of 0..63 and "0" belongs to
            // row 0, so both fail with the messages shown.
            Assert.Equal(error == "", JalvirixDali.CheckIfValidECGAddress(scanned, typed, 1, out int shortAddress, out string message));
            Assert.Equal(error, message);
            if (error == "")
                Assert.Equal(address, shortAddress);
            // Typing a row's own address is allowed. The lowest free address with 0 taken is 1.
            Assert.True(JalvirixDali.CheckIfValidECGAddress(scanned, "0", 0, out _, out _));
            Assert.True(JalvirixDali.GetMinAddress(scanned, out int free));
            Assert.Equal(1, free);
        }

        [Fact]
        public void EachProjectMakesTheSignalsOfItsDaliPorts()
        {
            foreach (Project project in DaliProjects())
            {
                ExternalDali external = Field<ExternalDali>(project, "mExternal");
                List<DaliObject> signals = external._dlObjects;

                // ConfigIDs run 0, 1, 2 … in list order, with no gaps.
                Assert.Equal(Enumerable.Range(0, signals.Count), signals.Select(x => x.ConfigID));
                // Each of the two ports gets broadcast signals. Group 1 and the ECGs on both
                // ports, Stairs included, appear with the signal indices asserted here.
                Assert.Equal(new[] { 0, 1 }, signals.Where(x => x.Type == DaliSignalType.BDCAST).Select(x => x.PortIndex).Distinct());
                Assert.Contains(signals, x => x.Type == DaliSignalType.GROUP && x.GroupIndex == 1);
                Assert.Contains(signals, x => x.EcgIndex == 0 && x.PortIndex == 0 && x.SignalIndex == 32);
                Assert.Contains(signals, x => x.EcgIndex == 0 && x.PortIndex == 1 && x.SignalIndex == 128);
                // The one enabled sensor instance gives exactly one instance signal.
                Assert.Single(signals, x => x.Type == DaliSignalType.INSTANCE);
                Assert.Contains(signals, x => x.EcgIndex == 1 && x.PortIndex == 0 && x.SignalIndex == 142);

                // The project is saved, and a new project of the same type and internal protocol
                // is built from the ExternalProtocol node of the saved file.
                XmlDocument saved = project.GetXMLProject("", "DALI", null, null, null);
                Project reopened = (Project)Activator.CreateInstance(project.GetType(), project._internalProtocol, External_Protocol.DALI, false);
                reopened.ParseExternalProtocol(saved.SelectSingleNode("Project/ExternalProtocol"));
                ExternalDali reread = Field<ExternalDali>(reopened, "mExternal");
                // The reread signal list must match the original in order, by signal index, type
                // and ECG index.
                Assert.Equal(signals.Select(x => x.SignalIndex + "/" + x.Type + "/" + x.EcgIndex), reread._dlObjects.Select(x => x.SignalIndex + "/" + x.Type + "/" + x.EcgIndex));
                Assert.Equal("Hall", reread._portsList[0].EcgList[0].Description);
            }
        }

        [Fact]
        public void EcgAddedAndSensorClonedInTheEcgListGetTheirSignalsAsWhenChecked()
        {
            foreach (Project project in DaliProjects())
            {
                ExternalDali external = Field<ExternalDali>(project, "mExternal");
                using (frmExternalDali form = (frmExternalDali)project.LoadExternalForm())
                {
                    project.LoadExternalConfigOptions(form);
                    form.Show();
                    // Port 0's ECG folder is selected before adding, so the new ECG lands on port
                    // 0 as index 2.
                    form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[0];
                    Call(form, "b_addECG_Click", form, EventArgs.Empty);
                    // The sensor node under port 0's input device folder is selected and cloned.
                    // The clone asks for confirmation once, which is given with OK.
                    form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[1].Nodes[0];
                    WithDialogs(() => Call(form, "b_inputDeviceClone_Click", form, EventArgs.Empty), PressOK);
                    form.Close();
                }
                // After the add and the clone, port 0 has two input devices and two instance
                // signals, one of them on device 1. The ConfigIDs are numbered again with no gaps.
                Assert.Equal(2, external._portsList[0].InputDeviceList.Count);
                Assert.Contains(external._dlObjects, x => x.Type == DaliSignalType.ECG && x.PortIndex == 0 && x.EcgIndex == 2);
                Assert.Equal(2, external._dlObjects.Count(x => x.Type == DaliSignalType.INSTANCE && x.PortIndex == 0));
                Assert.Contains(external._dlObjects, x => x.Type == DaliSignalType.INSTANCE && x.InputDeviceIndex == 1);
                Assert.Equal(Enumerable.Range(0, external._dlObjects.Count), external._dlObjects.Select(x => x.ConfigID));
            }
        }

        [Fact]
        public void GroupSwitchedOnInTheGroupsWindowOfTheDaliTabGetsItsSignals()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(PROTOCOL_XML);
            ProjectKnxDali project = new ProjectKnxDali(Internal_Protocol.KNX, External_Protocol.DALI, false);
            project.UpdateNeedSave += (s, e) => { };
            project.UpdateSignalsGridView += (s, e) => { };
            project.StopUpdateSignalsGridView += (s, e) => { };
            project.ParseExternalProtocol(doc.DocumentElement);
            project.RecreateSignals(new Version("0.0.0.0"));
            ExternalDali external = Field<ExternalDali>(project, "mExternal");
            // Group 2 does not exist in the XML, so it has no signal before the dialog opens.
            Assert.DoesNotContain(external._dlObjects, x => x.Type == DaliSignalType.GROUP && x.GroupIndex == 2);
            using (frmExternalDali form = (frmExternalDali)project.LoadExternalForm())
            {
                project.LoadExternalConfigOptions(form);
                form.Show();
                // The groups dialog is opened with port 0's ECG folder selected. Row 2 of its
                // grid, column 1, switches group 2 on.
                form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[0];
                WithDialogs(() => Call(form, "b_manageGroups_Click", form, EventArgs.Empty), dialog =>
                {
                    Field<DataGridView>(dialog, "dgv_groups").Rows[2].Cells[1].Value = true;
                    Field<MetroFramework.Controls.MetroButton>(dialog, "b_save").PerformClick();
                });
                form.Close();
            }
            // Saving enables group 2 on port 0 and gives it signals, with the ConfigIDs kept
            // contiguous.
            Assert.True(external._portsList[0].GroupList[2].Enabled);
            Assert.Contains(external._dlObjects, x => x.Type == DaliSignalType.GROUP && x.PortIndex == 0 && x.GroupIndex == 2);
            Assert.Equal(Enumerable.Range(0, external._dlObjects.Count), external._dlObjects.Select(x => x.ConfigID));
        }

        [Fact]
        public void EcgTurnedOffOrRetypedInTheEcgListChangesOnlyItsOwnSignals()
        {
            foreach (Project project in DaliProjects())
            {
                ExternalDali external = Field<ExternalDali>(project, "mExternal");
                // Only the ECG and ERROR signals of Stairs and Hall may change. Every other signal
                // is captured in full except its ConfigID, which the renumbering may change.
                Func<DaliObject, bool> stairs = x => x.PortIndex == 0 && x.EcgIndex == 1 && (x.Type == DaliSignalType.ECG || x.Type == DaliSignalType.ERROR);
                Func<DaliObject, bool> hall = x => x.PortIndex == 0 && x.EcgIndex == 0 && (x.Type == DaliSignalType.ECG || x.Type == DaliSignalType.ERROR);
                Func<IEnumerable<string>> others = () => external._dlObjects.Where(x => !stairs(x) && !hall(x)).Select(x => x.SignalIndex + "/" + x.Type + "/" + x.PortIndex + "/" + x.EcgIndex + "/" + x.GroupIndex + "/" + x.InstanceIndex).ToList();
                List<string> before = others().ToList();
                int hallSignals = external._dlObjects.Count(hall);
                Assert.Contains(external._dlObjects, x => stairs(x));

                using (frmExternalDali form = (frmExternalDali)project.LoadExternalForm())
                {
                    project.LoadExternalConfigOptions(form);
                    form.Show();
                    TreeNode stairsNode = form.tv_devices.Nodes[0].Nodes[0].Nodes[1];
                    form.tv_devices.SelectedNode = stairsNode;
                    // Unchecking Stairs in the tree disables it and removes its signals at once.
                    form.tv_devices.ToggleChecked(stairsNode);
                    Assert.False(external._portsList[0].EcgList[1].Enabled, project.GetType().Name);
                    Assert.DoesNotContain(external._dlObjects, x => stairs(x));

                    form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[0].Nodes[0];
                    // Hall's type is changed to EMERGENCY through the combo box and its Validated
                    // handler. Hall must gain signals.
                    form.cb_ecgType.SelectedIndex = (int)DaliTypeEcg.EMERGENCY;
                    Call(form, "cb_ecgType_Validated", form.cb_ecgType, EventArgs.Empty);
                    Assert.Equal(DaliTypeEcg.EMERGENCY, external._portsList[0].EcgList[0].Type);
                    Assert.True(external._dlObjects.Count(hall) > hallSignals);
                    // Signals of other devices keep their signal index, type and indices, even
                    // though their ConfigIDs are renumbered.
                    Assert.Equal(before, others());
                    Assert.Equal(Enumerable.Range(0, external._dlObjects.Count), external._dlObjects.Select(x => x.ConfigID));
                    form.Close();
                }
            }
        }

        [Fact]
        public void EcgOrInstanceRetypedWhileTurnedOffMarksTheProjectChanged()
        {
            foreach (Project project in DaliProjects())
            {
                // Counts UpdateNeedSave raises. The counter is reset after each toggle, so only
                // the retype is counted.
                int changes = 0;
                project.UpdateNeedSave += (s, e) => changes++;
                ExternalDali external = Field<ExternalDali>(project, "mExternal");
                using (frmExternalDali form = (frmExternalDali)project.LoadExternalForm())
                {
                    project.LoadExternalConfigOptions(form);
                    form.Show();
                    TreeNode stairsNode = form.tv_devices.Nodes[0].Nodes[0].Nodes[1];
                    form.tv_devices.SelectedNode = stairsNode;
                    form.tv_devices.ToggleChecked(stairsNode);
                    changes = 0;
                    // Stairs is still off when it is retyped to LED. The type is stored and the
                    // project is marked changed anyway.
                    form.cb_ecgType.SelectedIndex = (int)DaliTypeEcg.LED;
                    Call(form, "cb_ecgType_Validated", form.cb_ecgType, EventArgs.Empty);
                    Assert.Equal(DaliTypeEcg.LED, external._portsList[0].EcgList[1].Type);
                    Assert.True(changes > 0, project.GetType().Name);

                    // The first instance of port 0's first input device. It is switched off before
                    // being retyped.
                    TreeNode instanceNode = form.tv_devices.Nodes[0].Nodes[1].Nodes[0].Nodes[0];
                    form.tv_devices.SelectedNode = instanceNode;
                    form.tv_devices.ToggleChecked(instanceNode);
                    Assert.False(external._portsList[0].InputDeviceList[0].Instances[0].Enabled, project.GetType().Name);
                    changes = 0;
                    // Entry 0 of the instance type box is OCCUPANCY. The instance is off, so no
                    // instance signal remains.
                    form.cb_instanceType.SelectedIndex = 0;
                    Call(form, "cb_instanceType_Validated", form.cb_instanceType, EventArgs.Empty);
                    Assert.Equal(DaliInstanceType.OCCUPANCY, external._portsList[0].InputDeviceList[0].Instances[0].Type);
                    Assert.True(changes > 0, project.GetType().Name);
                    Assert.DoesNotContain(external._dlObjects, x => x.Type == DaliSignalType.INSTANCE);
                    form.Close();
                }
            }
        }

        [Fact]
        public void InstanceTurnedOffGetsNoSignalsWhenItsPortIsRebuilt()
        {
            // The only instance is switched off in the XML before loading. The replaced text
            // occurs once, on that instance.
            foreach (Project project in DaliProjects(PROTOCOL_XML.Replace("InstanceNumber='1' Enabled='True'", "InstanceNumber='1' Enabled='False'")))
            {
                ExternalDali external = Field<ExternalDali>(project, "mExternal");
                // With the instance off, the rebuilt ports have no instance signals, and the
                // remaining ConfigIDs are still contiguous.
                Assert.DoesNotContain(external._dlObjects, x => x.Type == DaliSignalType.INSTANCE);
                Assert.Equal(Enumerable.Range(0, external._dlObjects.Count), external._dlObjects.Select(x => x.ConfigID));
            }
        }
    }
}
