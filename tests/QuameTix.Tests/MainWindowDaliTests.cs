using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GatewayStandIn;
using JalvirixComm;
using QuameTix.Projects;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The windows of the DALI tab run from the main window on a BACnet-DALI project of the
    /// wizard's template: what they edit is saved in the project file and read back.
    /// </summary>
    public class MainWindowDaliTests
    {
        /// <summary>New BACnet-DALI (or the template's) project, as the wizard's Next button makes it, with one ECG on its port.</summary>
        private static frmExternalDali NewProjectWithEcg(frmMain main, string template = "BACnet-DALI")
        {
            // The template path is built from the test output folder, so templates/<name>.tmpl
            // must be copied there for any test to run.
            Call(main, "ForceCreateNewProject", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", template + ".tmpl"));
            // The condition is true both when the thread field is null and when the thread has
            // ended, so a project that started no discover thread does not hang the wait.
            WaitFor(() => Field<Thread>(main, "discoverThread")?.IsAlive != true);
            frmExternalDali form = DaliTab(main);
            // Selects the node under which b_addECG_Click adds the ECG; the new ECG then sits at
            // Nodes[0].Nodes[0].Nodes[0], which the group and scene tests select.
            form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[0];
            Call(form, "b_addECG_Click", form, EventArgs.Empty);
            // No message may appear while the template loads or while the ECG is added; a shown
            // error would fail here rather than later in the caller's test.
            Assert.Empty(Messages);
            return form;
        }

        /// <summary>New BACnet-DALI project with one ECG, and Modbus slave chosen as its extra protocol on the general page.</summary>
        private static void NewProjectWithExtraModbus(frmMain main)
        {
            NewProjectWithEcg(main);
            // Queued before the click below that opens the extra protocol window: the handler
            // picks index 1 of cb_extraType and saves, which closes the window.
            Dialogs.Enqueue(form =>
            {
                Find<ComboBox>(form, "cb_extraType").SelectedIndex = 1;
                Find<Button>(form, "b_save").PerformClick();
            });
            // A null sender is enough here; the same holds for the other main window handlers
            // called this way.
            Call(main, "b_internalExtra_Click", null, EventArgs.Empty);
        }

        /// <summary>The gateway stand-in with its devices, running the pair's application (SCY-1DALI), which the main window checks on connecting.</summary>
        private static Gateway StartDaliGateway()
        {
            // A temporary copy of devices.txt is used, so the shared file in the output folder
            // stays unchanged for the other tests.
            string devices = Path.GetTempFileName();
            // Only the appName entry changes, from the KNX application to SCY-1DALI, which the
            // main window accepts for this pair when it connects.
            File.WriteAllText(devices, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")).Replace("appName=IBOX-BAC-KNX", "appName=SCY-1DALI"));
            Gateway gateway = new Gateway(0, devices, "");
            // The copy is deleted before Start, so this works only if the Gateway constructor has
            // already read it.
            File.Delete(devices);
            gateway.Start();
            return gateway;
        }

        /// <summary>
        /// Connects by TCP through the main window's connect controls and waits, as a user does, for
        /// the window to say "Connected": the DALI tab holds the window's comm object from the start,
        /// and a scan started before the gateway's information has come cannot start.
        /// </summary>
        private static void Connect(frmMain main, Gateway gateway)
        {
            // The IP radio button must be checked before the connect click, so that
            // tb_connectionDevice is read as host:port.
            Find<RadioButton>(main, "rb_connectionIP").Checked = true;
            // The port comes from gateway.Port rather than from the 0 passed to the constructor.
            Find<Control>(main, "tb_connectionDevice").Text = "127.0.0.1:" + gateway.Port;
            Find<Control>(main, "tb_connectionPwd").Text = "";
            Call(main, "b_connect_Click", null, EventArgs.Empty);
            // Waits on the label text and not on the comm object, because the scan tests need the
            // gateway's information, which arrives only after the connect call returns.
            WaitFor(() => Find<Control>(main, "l_connected").Text == "Connected");
        }

        /// <summary>
        /// Returns the DALI tab, which is the first control of p_configExternal; the cast throws if
        /// any other control sits there.
        /// </summary>
        private static frmExternalDali DaliTab(frmMain main)
        {
            return (frmExternalDali)Find<Panel>(main, "p_configExternal").Controls[0];
        }

        /// <summary>Saves the open project under a new path, opens that file again and returns its first port.</summary>
        private static DaliPort SaveAndReopen(frmMain main)
        {
            // A GUID name in the temp folder keeps concurrent or repeated runs from sharing a
            // file, and the OEM's project extension is the one the loader expects.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            // Setting the private saveProjectPath makes SaveConfiguration write to this path; it
            // returns a bool, which must be true.
            main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
            Assert.True((bool)Call(main, "SaveConfiguration"));
            // Loads the written file back into the same main window, replacing mProject, so
            // anything read after this comes from the file and not from memory.
            Call(main, "LoadProjectOnInit", path, false);
            // The file is removed once it is loaded; the returned port is the reloaded project's
            // data.
            File.Delete(path);
            Assert.Empty(Messages);
            // Reads the reloaded project's mExternal and returns its first port, through which the
            // tests reach the saved ECGs, input devices and port timings.
            return Field<ExternalDali>(Field<Project>(main, "mProject"), "mExternal")._portsList[0];
        }

        [Fact]
        public void ScanWindowOpenedBeforeConnectingSaysItsScanCannotStart()
        {
            // No gateway is started or connected here, so the scan has no device information to
            // work with.
            WithMainWindow(main =>
            {
                frmExternalDali tab = NewProjectWithEcg(main);
                // Set inside the handler, so the test can tell that the scan window really opened
                // and the handler ran.
                bool opened = false;
                Dialogs.Enqueue(form =>
                {
                    opened = true;
                    // Pressing scan while unconnected must show exactly one message; cancel then
                    // closes the window.
                    Find<Button>(form, "b_scan").PerformClick();
                    Find<Button>(form, "b_cancel").PerformClick();
                });
                Call(tab, "b_scanDALI_Click", null, EventArgs.Empty);
                Assert.True(opened);
                // The single message is the one that says the scan cannot start; any more would
                // mean further errors.
                Assert.Single(Messages);
                // The main window must still be shown once the scan window has closed.
                Assert.True(main.Visible);
            });
        }

        [Fact]
        public void EcgGroupsChosenOnTheDaliTabAreSaved()
        {
            WithMainWindow(main =>
            {
                frmExternalDali tab = NewProjectWithEcg(main);
                // Selects the ECG that NewProjectWithEcg added, one level below the port node it
                // selected.
                tab.tv_devices.SelectedNode = tab.tv_devices.Nodes[0].Nodes[0].Nodes[0];
                Dialogs.Enqueue(form =>
                {
                    // The checkboxes of p_groups are taken in control order; the assertion below
                    // shows that the box at index 2 stands for group 2.
                    List<CheckBox> groups = Find<Panel>(form, "p_groups").Controls.Cast<CheckBox>().ToList();
                    groups[2].Checked = true;
                    Find<Button>(form, "b_save").PerformClick();
                });
                Call(tab, "b_ecgGroups_Click", tab, EventArgs.Empty);
                // After the reload, the first ECG's Groups must be exactly { 2 }: one box checked
                // gives one group.
                Assert.Equal(new[] { 2 }, SaveAndReopen(main).EcgList[0].Groups);
            });
        }

        [Fact]
        public void EcgScenesSetOnTheDaliTabAreSaved()
        {
            WithMainWindow(main =>
            {
                frmExternalDali tab = NewProjectWithEcg(main);
                tab.tv_devices.SelectedNode = tab.tv_devices.Nodes[0].Nodes[0].Nodes[0];
                Dialogs.Enqueue(form =>
                {
                    // Checking cb_s5 turns scene 5 on, and nb_p5 gives its level; both have to be
                    // set for the scene to be stored.
                    Find<CheckBox>(form, "cb_s5").Checked = true;
                    Find<NumericUpDown>(form, "nb_p5").Value = 70;
                    Find<Button>(form, "b_save").PerformClick();
                });
                Call(tab, "b_ecgScenes_Click", tab, EventArgs.Empty);
                // Each scene is formatted as Index:PercentValue, so scene 5 at 70 gives "5:70",
                // and it must be the only scene saved.
                Assert.Equal(new[] { "5:70" }, SaveAndReopen(main).EcgList[0].Scenes.Select(x => x.Index + ":" + x.PercentValue));
            });
        }

        /// <summary>
        /// With the extra Modbus protocol chosen for a BACnet-DALI project, the general page's summary
        /// button shows the summary that the extra tab's button shows.
        /// </summary>
        [Fact]
        public void ExtraProtocolSummaryOfTheGeneralPageIsTheExtraTabs()
        {
            WithMainWindow(main =>
            {
                // Modbus slave is chosen as the extra protocol, which fills p_configExtra with the
                // extra tab that is used below.
                NewProjectWithExtraModbus(main);
                var rows = new List<int>();
                // Two handlers are queued, one for each summary window opened below; rows[0] comes
                // from the general page and rows[1] from the extra tab.
                for (int i = 0; i < 2; i++)
                    Dialogs.Enqueue(form => { rows.Add(Find<DataGridView>(form, "dgv_summary").Rows.Count); form.Close(); });
                // Opens the first summary window, the one of the general page.
                Call(main, "b_internalExtraSummary_Click", null, EventArgs.Empty);
                // Opens the second summary window through the extra tab's own button, on the first
                // control of p_configExtra.
                Call(Find<Panel>(main, "p_configExtra").Controls[0], "b_summary_Click", null, EventArgs.Empty);
                Assert.Empty(Messages);
                // A nonzero count keeps the equality below from passing when both summaries are
                // empty.
                Assert.NotEqual(0, rows[1]);
                Assert.Equal(rows[1], rows[0]);
            });
        }

        /// <summary>
        /// The extra protocol's columns (Modbus slave) show in its summary, after the pair's, and not
        /// in the signals grid, which holds the pair's columns only.
        /// </summary>
        [Fact]
        public void ExtraProtocolColumnsShowInTheSummaryOnlyNotInTheSignalsGrid()
        {
            WithMainWindow(main =>
            {
                NewProjectWithExtraModbus(main);
                string[] summary = null;
                // Records the header text of every summary column, then closes the window so that
                // the click below returns.
                Dialogs.Enqueue(form => { summary = Find<DataGridView>(form, "dgv_summary").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray(); form.Close(); });
                Call(main, "b_internalExtraSummary_Click", null, EventArgs.Empty);
                // The signals grid is read straight from the main window's field, after the
                // summary has closed.
                string[] signals = Field<DataGridView>(main, "dgv_signals").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
                Assert.Empty(Messages);
                // The summary must have more columns than the signals grid; the extra protocol's
                // columns are the surplus.
                Assert.True(summary.Length > signals.Length);
                // The summary's first columns must match the signals grid's headers in the same
                // order, so the extra columns come after the pair's.
                Assert.Equal(summary.Take(signals.Length), signals);
            });
        }

        /// <summary>
        /// The summary, of the general page and of the extra tab, leaves the signals grid its own
        /// header cells: after it closes, each of them still belongs to the grid.
        /// </summary>
        [Fact]
        public void ExtraProtocolSummaryLeavesTheSignalsGridItsHeaderCells()
        {
            WithMainWindow(main =>
            {
                NewProjectWithExtraModbus(main);
                // Both summary windows are closed at once; only their side effects on the signals
                // grid are checked.
                for (int i = 0; i < 2; i++)
                    Dialogs.Enqueue(form => form.Close());
                Call(main, "b_internalExtraSummary_Click", null, EventArgs.Empty);
                Call(Find<Panel>(main, "p_configExtra").Controls[0], "b_summary_Click", null, EventArgs.Empty);
                DataGridView signals = Field<DataGridView>(main, "dgv_signals");
                Assert.Empty(Messages);
                // Assert.Same checks that each header cell still reports the signals grid as its
                // DataGridView, and not the summary grid it may have been shown in.
                Assert.All(signals.Columns.Cast<DataGridViewColumn>(), c => Assert.Same(signals, c.HeaderCell.DataGridView));
            });
        }

        /// <summary>
        /// Over the main window's connection: the unaddressed ECG scanned gets a new short address
        /// (frmChgAddress), is linked to the project's ECG, which is renamed (frmChgName).
        /// </summary>
        [Fact]
        public void ScannedEcgReaddressedLinkedAndRenamedInTheScanWindowIsSaved()
        {
            // The gateway is started outside WithMainWindow so the finally block below can stop it
            // even when the window's code throws.
            Gateway gateway = StartDaliGateway();
            try
            {
                WithMainWindow(main =>
                {
                    frmExternalDali tab = NewProjectWithEcg(main);
                    Connect(main, gateway);
                    // Assertions inside the dialog handler cannot fail the test directly, so any
                    // exception is stored here and checked once the scan window has closed.
                    Exception error = null;
                    Dialogs.Enqueue(form =>
                    {
                        try
                        {
                            DaliComm daliComm = Field<DaliComm>(form, "_daliComm");
                            DataGridView scanList = Find<DataGridView>(form, "dgv_scanList");
                            Find<Button>(form, "b_scan").PerformClick();
                            // The ECG scan is followed by the instance scan; the window's buttons come back at the end.
                            WaitFor(() => Find<Button>(form, "b_scan").Text == "Scan" && !daliComm.IsWaitingInfo(), 30000);
                            Assert.Equal(2, Field<List<List<DaliScannedECG>>>(form, "_scannedECGs")[0].Count);
                            // Queued before the double click that opens frmChgAddress; it sets
                            // short address 7 and saves.
                            Dialogs.Enqueue(address =>
                            {
                                Find<NumericBoxEx>(address, "nb_shortAddress").Value = 7;
                                Find<Button>(address, "b_save").PerformClick();
                            });
                            // Double-clicking column 0 of row 1 opens the address window for that
                            // scanned row.
                            Call(form, "dgv_scanList_CellDoubleClick", scanList, new DataGridViewCellEventArgs(0, 1));
                            // The scanned row and the project's ECG row must both be selected
                            // before the link click joins them.
                            scanList.Rows[1].Selected = true;
                            Find<DataGridView>(form, "dgv_ecgList").Rows[0].Selected = true;
                            Call(form, "b_linkECG_Click", null, EventArgs.Empty);
                            // Queued before the double click that opens frmChgName; it names the
                            // linked ECG Lobby.
                            Dialogs.Enqueue(name =>
                            {
                                Find<Control>(name, "tb_newName").Text = "Lobby";
                                Find<Button>(name, "b_save").PerformClick();
                            });
                            Call(form, "dgv_linkedList_CellDoubleClick", Find<DataGridView>(form, "dgv_ecgList"), new DataGridViewCellEventArgs(0, 0));
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        // Runs even after an exception, so the scan window always closes and the
                        // test does not hang on it.
                        Find<Button>(form, "b_save").PerformClick();
                    });
                    Call(tab, "b_scanDALI_Click", null, EventArgs.Empty);
                    Assert.Null(error);
                    // Setting the address shows exactly this one message; Clear follows so that
                    // SaveAndReopen's empty check passes.
                    Assert.Equal(new[] { "The address has been set." }, Messages);
                    Messages.Clear();
                    // Disconnects before saving, so the reload works on the project alone without
                    // the gateway.
                    Call(main, "DisconnectFromDevice");
                    DaliEcg ecg = SaveAndReopen(main).EcgList[0];
                    Assert.Equal("Lobby", ecg.Description);
                    // Both the name from frmChgName and the address from frmChgAddress must
                    // survive the save and the reload.
                    Assert.Equal(7, ecg.ShortAddress);
                });
            }
            finally
            {
                gateway.Stop();
            }
        }

        [Fact]
        public void PortInterFrameTimeSetOnTheDaliTabIsSaved()
        {
            WithMainWindow(main =>
            {
                // Built without an ECG, since only the port's settings are edited.
                Call(main, "ForceCreateNewProject", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "BACnet-DALI.tmpl"));
                WaitFor(() => Field<Thread>(main, "discoverThread")?.IsAlive != true);
                frmExternalDali tab = DaliTab(main);
                // Selecting the port node shows its settings, including nb_timeInterFrame.
                tab.tv_devices.SelectedNode = tab.tv_devices.Nodes[0];
                Find<NumericBoxEx>(tab, "nb_timeInterFrame").Value = 50;
                // As the box raises it on leaving.
                Call(tab, "PortConfigurationChanged", null, EventArgs.Empty);
                // TimeInterFrame of the reloaded port must hold the 50 that was typed.
                Assert.Equal(50, SaveAndReopen(main).TimeInterFrame);
            });
        }

        [Fact]
        public void BacnetDaliProjectListsItsEcgsAndReopensWithThem()
        {
            WithMainWindow(main =>
            {
                frmExternalDali form = NewProjectWithEcg(main);
                // The template's ECG count under the port, the added one included, must be above
                // zero so the comparison after the reload means something.
                int ecgs = form.tv_devices.Nodes[0].Nodes[0].Nodes.Count;
                Assert.True(ecgs > 0);
                // The signals grid must be filled too, for the same reason.
                int rows = Find<DataGridView>(main, "dgv_signals").Rows.Count;
                Assert.True(rows > 0);
                SaveAndReopen(main);
                // The tab is looked up again, since after the load p_configExternal may hold a new
                // tab.
                form = DaliTab(main);
                Assert.Equal(ecgs, form.tv_devices.Nodes[0].Nodes[0].Nodes.Count);
                // Same ECG count and same signal row count after the reload.
                Assert.Equal(rows, Find<DataGridView>(main, "dgv_signals").Rows.Count);
            });
        }

        [Fact]
        public void BacnetDaliProjectScansTheGatewaysEcgsFromTheDaliTab()
        {
            Gateway gateway = StartDaliGateway();
            try
            {
                WithMainWindow(main =>
                {
                    // No ECG is added here, so the scanned ECGs are compared with an empty port.
                    Call(main, "ForceCreateNewProject", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "BACnet-DALI.tmpl"));
                    WaitFor(() => Field<Thread>(main, "discoverThread")?.IsAlive != true);
                    Connect(main, gateway);
                    // Connecting must raise no message before the scan starts.
                    Assert.Empty(Messages);
                    // The project's port has no ECG yet: the unaddressed one scanned is new to it.
                    List<DaliScannedECG> ecgs = null;
                    Exception error = null;
                    Dialogs.Enqueue(form =>
                    {
                        try
                        {
                            Find<Button>(form, "b_scan").PerformClick();
                            DaliComm daliComm = Field<DaliComm>(form, "_daliComm");
                            // The ECG scan is followed by the instance scan; the window's buttons come back at the end.
                            WaitFor(() => Find<Button>(form, "b_scan").Text == "Scan" && !daliComm.IsWaitingInfo(), 30000);
                            // Stored for the assertion made after the window closes; only the
                            // first port's list is kept.
                            ecgs = Field<List<List<DaliScannedECG>>>(form, "_scannedECGs")[0];
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        // Closes the scan window by its dialog result, without saving anything.
                        form.DialogResult = DialogResult.Cancel;
                    });
                    Call(DaliTab(main), "b_scanDALI_Click", null, EventArgs.Empty);
                    Assert.Null(error);
                    // One addressed ECG at 0 and one unaddressed ECG at -1, in that order.
                    Assert.Equal(new[] { 0, -1 }, ecgs.Select(x => x.ShortAddress));
                    // The main window's connection must still be open once the scan window has
                    // closed.
                    Assert.True(Field<V6CommObject>(main, "_mComm").Connected);
                    // Waits for the connection timeout thread to end before disconnecting, so it
                    // does not run on after the test.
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
        /// In the scan window, the light sensor scanned is added to the project and calibrated
        /// (frmInstanceCalibration): two readings taken from the gateway with the lux typed beside
        /// them give the line that the sensor's signal converts by.
        /// </summary>
        [Fact]
        public void LightSensorCalibratedInTheScanWindowIsSavedWithItsLine()
        {
            Gateway gateway = StartDaliGateway();
            try
            {
                WithMainWindow(main =>
                {
                    Call(main, "ForceCreateNewProject", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "BACnet-DALI.tmpl"));
                    WaitFor(() => Field<Thread>(main, "discoverThread")?.IsAlive != true);
                    Connect(main, gateway);
                    Exception error = null;
                    Dialogs.Enqueue(form =>
                    {
                        try
                        {
                            DaliComm daliComm = Field<DaliComm>(form, "_daliComm");
                            Find<Button>(form, "b_scan").PerformClick();
                            // The same end-of-scan condition as in the scan test: button text back
                            // to Scan and no information pending.
                            WaitFor(() => Find<Button>(form, "b_scan").Text == "Scan" && !daliComm.IsWaitingInfo(), 30000);
                            DataGridView scanList = Find<DataGridView>(form, "dgv_scanList");
                            // Clears the selection so that only the light sensor's row is selected
                            // for the link.
                            scanList.ClearSelection();
                            // Finds the single LIGHT instance on the first port and selects its
                            // row by the RowIndex stored with it.
                            scanList.Rows[Field<List<List<Protocols.DALI.Inputs.DaliScannedInstance>>>(form, "_scannedInstances")[0].Single(x => x.Type == Protocols.DALI.Inputs.DaliInstanceType.LIGHT).RowIndex].Selected = true;
                            // Adds the selected light sensor to the project, so that an input
                            // device exists for the calibration below.
                            Call(form, "b_linkMultiInstance_Click", null, EventArgs.Empty);
                            Dialogs.Enqueue(calibration =>
                            {
                                // Counted after the window's own handler, which ends by redrawing the line.
                                int readings = 0;
                                // Counts InputValueFinish events; since it is added after the
                                // window's own handler, each count comes after the window has
                                // drawn its line.
                                EventHandler counted = (s, e) => readings++;
                                daliComm.InputValueFinish += counted;
                                DataGridView measures = Find<DataGridView>(calibration, "dgv_calibration");
                                try
                                {
                                    // Takes two readings, one for each row of the calibration
                                    // grid.
                                    foreach (int row in new[] { 0, 1 })
                                    {
                                        // Cells[0] holds the lux typed in: 306 in row 0 and 178 in
                                        // row 1.
                                        measures.Rows[row].Cells[0].Value = row == 0 ? "306" : "178";
                                        // Called by hand because setting Value in code does not
                                        // raise the validation event.
                                        Call(calibration, "dgv_calibration_CellValidated", measures, new DataGridViewCellEventArgs(0, row));
                                        // Column 2 starts a reading from the gateway for that row.
                                        Call(calibration, "dgv_calibration_CellContentClick", measures, new DataGridViewCellEventArgs(2, row));
                                        // Waits for that row's reading before going to the next
                                        // one, so the two readings do not overlap.
                                        WaitFor(() => readings == row + 1);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    error = ex;
                                }
                                // Removed before saving, so the counter does not stay subscribed
                                // to the comm after the calibration window closes.
                                daliComm.InputValueFinish -= counted;
                                Find<Button>(calibration, "b_save").PerformClick();
                            });
                            // Column 9 of the first input device row opens frmInstanceCalibration,
                            // which the queued handler drives.
                            Call(form, "dgv_inputDevList_CellContentClick", Find<DataGridView>(form, "dgv_inputDevList"), new DataGridViewCellEventArgs(9, 0));
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        Find<Button>(form, "b_save").PerformClick();
                    });
                    Call(DaliTab(main), "b_scanDALI_Click", null, EventArgs.Empty);
                    Assert.Null(error);
                    // The window asks whether to read the input device's parameters and then says
                    // the configuration was read, in that order.
                    Assert.Equal(new[] { "Do you want to get InputDevice' current parameters?", "The configuration has been read." }, Messages);
                    Messages.Clear();
                    Call(main, "DisconnectFromDevice");
                    var light = SaveAndReopen(main).InputDeviceList[0].Instances[0];
                    // The gateway's raw readings are 512 and 256 for 306 and 178 lux, and these
                    // first two measures must be saved.
                    Assert.Equal(new[] { "306:512", "178:256" }, light.LightConfig.Calibration.Measures.Take(2).Select(x => x.Lux + ":" + x.Raw));
                    Project project = Field<Project>(main, "mProject");
                    // The single instance signal that has an operation is the sensor's, and its
                    // first operation points to the conversion.
                    DaliObject signal = Field<ExternalDali>(project, "mExternal")._dlObjects.Single(x => x.Type == DaliSignalType.INSTANCE && x.OperationIDs.Count > 0);
                    Conversion line = project.mOperations[signal.OperationIDs[0].ConversionIndex];
                    // Slope is (306 - 178) / (512 - 256) = 128 / 256 = 0.5, checked to three
                    // decimals.
                    Assert.Equal(0.5, line.Param2, 3);
                    // Offset is 306 - 0.5 * 512 = 50, so lux = 0.5 * raw + 50.
                    Assert.Equal(50, line.Param3, 3);
                });
            }
            finally
            {
                gateway.Stop();
            }
        }

        /// <summary>
        /// Load XBL of the file that Save XBL wrote brings back the name and IP it holds, and the
        /// BACnet server page its device name and instance, once they have been changed and the
        /// project saved.
        /// </summary>
        [Fact]
        public void ConfigurationSavedWithSaveXblIsLoadedBackWithItsNameIpAndBacnetDevice()
        {
            // The .bin file is created by Save XBL and deleted in finally, whatever the result.
            string xbl = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
            try
            {
                WithMainWindow(main =>
                {
                    NewProjectWithEcg(main);
                    // ChooseFile, taken from the gateway tests, answers the file dialog with the
                    // xbl path.
                    Dialogs.Enqueue(form => MainWindowGatewayTests.ChooseFile(form, xbl));
                    Call(main, "b_save_Click", null, EventArgs.Empty);
                    Control name = Find<Control>(main, "tb_configName"), ip = Find<Control>(main, "tb_configIP");
                    Func<string, Control> server = field => Find<Control>(Find<Panel>(main, "p_configInternal"), field);
                    // The values the file was saved with, compared after loading.
                    string[] saved = { name.Text, ip.Text, server("tb_deviceName").Text, server("tb_devInstance").Text };
                    name.Text = "Other";
                    ip.Text = "10.0.0.9";
                    // The BACnet server fields are changed so that the load has to restore them.
                    server("tb_deviceName").Text = "ALPHA-BAC";
                    server("tb_devInstance").Text = "7001";
                    foreach (string field in new[] { "tb_deviceName", "tb_devInstance" })
                        Call(server(field).FindForm(), "control_Leave", server(field), EventArgs.Empty);
                    // The changed values go into the project file, so only Load XBL can bring back
                    // the saved ones.
                    SaveAndReopen(main);
                    Dialogs.Enqueue(form => MainWindowGatewayTests.ChooseFile(form, xbl));
                    Call(main, "b_loadXBL_Click", null, EventArgs.Empty);
                    // All four values must equal the ones the file was saved with.
                    Assert.Equal(saved, new[] { name.Text, ip.Text, server("tb_deviceName").Text, server("tb_devInstance").Text });
                });
            }
            finally
            {
                File.Delete(xbl);
            }
        }

        /// <summary>
        /// In a Modbus-DALI project, Load XBL of the file that Save XBL wrote brings back the
        /// slave number and TCP port it holds onto the Modbus page, once they have been changed
        /// and the project saved.
        /// </summary>
        [Fact]
        public void ConfigurationSavedWithSaveXblIsLoadedBackWithItsModbusSettings()
        {
            string xbl = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
            try
            {
                WithMainWindow(main =>
                {
                    // Same check as the BACnet test, on the Modbus-DALI template and its Modbus
                    // page.
                    NewProjectWithEcg(main, "Modbus-DALI");
                    Dialogs.Enqueue(form => MainWindowGatewayTests.ChooseFile(form, xbl));
                    Call(main, "b_save_Click", null, EventArgs.Empty);
                    Func<string, NumericUpDown> page = field => Find<NumericUpDown>(Find<Panel>(main, "p_configInternal"), field);
                    decimal[] saved = { page("nb_slaveNumber").Value, page("nb_tcpPort").Value };
                    // Adding 5 to the slave number makes it differ from the saved one.
                    page("nb_slaveNumber").Value = saved[0] + 5;
                    page("nb_tcpPort").Value = 1502;
                    foreach (string field in new[] { "nb_slaveNumber", "nb_tcpPort" })
                        Call(page(field).FindForm(), "control_Leave", page(field), EventArgs.Empty);
                    SaveAndReopen(main);
                    Dialogs.Enqueue(form => MainWindowGatewayTests.ChooseFile(form, xbl));
                    Call(main, "b_loadXBL_Click", null, EventArgs.Empty);
                    // Both the slave number and the TCP port must match the ones in the file.
                    Assert.Equal(saved, new[] { page("nb_slaveNumber").Value, page("nb_tcpPort").Value });
                });
            }
            finally
            {
                File.Delete(xbl);
            }
        }
    }
}
