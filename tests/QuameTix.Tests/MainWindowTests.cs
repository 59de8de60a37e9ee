/*
 * Tests the main window's project flows and several of its dialogs: opening and saving a project
 * file, the start page's news feed, new projects from the BACnet-DALI template, closing with an
 * invalid field, layout at start size and importing an exported package. The dialog tests create a
 * window directly, show it, set its controls and press save. They then read the result from the
 * window's properties or from the lists and settings objects passed in. Project files are written
 * to the temp folder under GUID names and deleted after the window closes. One test connects to a
 * Gateway over loopback and sends it a compressed project, which the receive window then unpacks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using GatewayStandIn;
using JalvirixComm;
using QuameTix.Enums;
using QuameTix.Projects;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// A project file of the BACnet server to Modbus master pair as the program writes it, with
        /// no edition code (which every edition opens).
        /// </summary>
        private static string NewProjectFile(string name)
        {
            // The default BACnet Server to Modbus Master project is cast to ProjectBacnetMbm
            // below, to set its MS/TP values.
            Project project = new ProjectParser().InitializeDefaultproject("BACnet Server", "Modbus Master", out Project_Error error);
            project.ProjectName = name;
            project.OemCodes.Clear();
            // The BACnet MS/TP settings that a template carries.
            ((ProjectBacnetMbm)project).mInternal.MaxMasters = 127;
            ((ProjectBacnetMbm)project).mInternal.MaxInfoFrames = 1;
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            // The project's XML is written to a GUID-named temp file, which the caller deletes.
            project.GetXMLProject("BACnet Server", "Modbus Master", null, null, null).Save(path);
            return path;
        }

        [Fact]
        public void StartPageShowsTheItemsOfTheNewsFeed()
        {
            // The main window is created inside WithServer, so the feed is there when the start
            // page loads it.
            WithServer("NewsFeedAddress", () => WithMainWindow(main =>
            {
                var news = Find<FlowLayoutPanel>(main, "p_rssNews");
                Assert.True(news.Visible);
                // The feed's items are shown as RssBlock controls, in feed order.
                Assert.Equal(new[] { "Firmware 1.1 for the BACnet-KNX gateway", "New Modbus device templates" },
                    news.Controls.Cast<RssBlock>().Select(b => b.tb_rssTitle.Text));
            }));
        }

        [Fact]
        public void ProjectFileOpensInTheMainWindowAndIsSavedWithItsEdits()
        {
            string path = NewProjectFile("Plant");
            string savedPath = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), JalvirixOem.ProjectExtension);
            WithMainWindow(main =>
            {
                Call(main, "LoadProjectOnInit", path, false);
                Assert.Empty(Messages);
                Project project = Field<Project>(main, "mProject");
                Assert.NotNull(project);
                Assert.True(Find<Control>(main, "ct_mainControlTab").Visible);
                Assert.True(Find<DataGridView>(main, "dgv_signals").Columns.Count > 0);
                // Opening the file puts it first among the recent links.
                Assert.Equal(Path.GetFileName(path), Find<LinkLabel>(main, "link_recent1").Text);

                Find<Control>(main, "tb_projectDescription").Text = "Boiler room";
                main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, savedPath);
                Assert.True((bool)Call(main, "SaveConfiguration"));
                // Saving under a new path puts that path first and moves the opened file to
                // second.
                Assert.Equal(Path.GetFileName(savedPath), Find<LinkLabel>(main, "link_recent1").Text);
                Assert.Equal(Path.GetFileName(path), Find<LinkLabel>(main, "link_recent2").Text);
            });
            // The pair's own edition code goes into the file, as for every project of that pair.
            var saved = new XmlDocument();
            saved.Load(savedPath);
            // The InternalProtocol attribute holds the pair's internal protocol name, and the
            // typed description is written as an attribute too.
            Assert.Equal("BACnet Server", saved.DocumentElement.GetAttribute("InternalProtocol"));
            Assert.Equal("Boiler room", saved.DocumentElement.GetAttribute("ProjectDescription"));
            File.Delete(path);
            File.Delete(savedPath);
        }

        [Fact]
        public void ExtraProtocolWindowReturnsTheChosenProtocol()
        {
            using (var form = new frmExtraProtocol(Extra_Protocol.NONE))
            {
                form.Show();
                // The window starts on the value it was given; index 1 of the type box gives MBS.
                Assert.Equal(Extra_Protocol.NONE, form.ExtraProtocol);
                Find<ComboBox>(form, "cb_extraType").SelectedIndex = 1;
                Find<Button>(form, "b_save").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(Extra_Protocol.MBS, form.ExtraProtocol);
            }
        }

        [Fact]
        public void ViewWindowGivesTheDiagnosticLayoutFileOfTheChosenPreset()
        {
            using (var form = new frmView())
            {
                form.Show();
                // Preset 3 gives the file layout_3.xml.
                Find<RadioButton>(form, "rb_layout3").Checked = true;
                Find<Button>(form, "b_save").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("layout_3.xml", form.DiagLayout);
            }
        }

        [Fact]
        public void AboutAndTestVersionWindowsShowTheRunningVersion()
        {
            // Both windows must contain the version string that VersioningUtils reports.
            string version = JalvirixUtils.VersioningUtils.GetSWVersion();
            using (var about = new frmAbout_AB())
            using (var test = new frmTestVersion())
            {
                about.Show();
                test.Show();
                Assert.Contains(version, Find<Control>(about, "l_version").Text);
                Assert.Contains(version, Find<Control>(test, "l_version").Text);
                Assert.Contains(JalvirixOem.ApplicationName, Find<Control>(test, "l_warnTestVersion").Text);
            }
        }
    
        [Fact]
        public void ConversionsWindowAddsAFilterAndAnOperationToTheProjectLists()
        {
            // The window edits the lists it is given. Adding one of each and saving leaves one
            // filter in filters and one non-filter operation in operations.
            var filters = new List<Conversion>();
            var operations = new List<Conversion>();
            using (var form = new frmConversions(filters, operations))
            {
                form.Show();
                Find<Button>(form, "b_addFilter").PerformClick();
                Find<Button>(form, "b_addConversion").PerformClick();
                Find<Button>(form, "b_save").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Single(filters);
            Assert.Equal(ConversionType.FILTER, filters[0].Type);
            Assert.Single(operations);
            Assert.NotEqual(ConversionType.FILTER, operations[0].Type);
        }

        [Fact]
        public void ConversionsWindowSavesALogicalOperationWithOnlySomeMasks()
        {
            // The first operation, with Param1 5, is never selected, so it keeps its value after
            // the save.
            var operations = new List<Conversion>
            {
                new Conversion { Type = ConversionType.LOGICAL, Description = "Masked", Param1 = 5 },
                new Conversion { Type = ConversionType.LOGICAL, Description = "Unmasked" }
            };
            using (var form = new frmConversions(new List<Conversion>(), operations))
            {
                form.Show();
                Find<ListBox>(form, "lb_operations").SelectedIndex = 1;
                // Only the AND mask of the second operation is ticked. Typed as 11, it is saved as
                // 3 in Param2, and Param1 and Param3 stay 0.
                Find<CheckBox>(form, "cb_logicAND").Checked = true;
                Find<Control>(form, "tb_logicAND").Text = "11";
                Find<Button>(form, "b_save").PerformClick();
            }
            Assert.Equal(5, operations[0].Param1);
            Assert.Equal(0, operations[1].Param1);
            Assert.Equal(3, operations[1].Param2);
            Assert.Equal(0, operations[1].Param3);
        }
    
        [Fact]
        public void UsbSettingsWindowSavesTheEditedSettingsAndShowsVerboseOnlyInSupportModes()
        {
            // The window shows these settings and, on save, writes the edits back into this same
            // object.
            var usb = new UsbConfig { getLogEnabled = true, commsEnabled = false, debugLevel = 1, verboseLevel = 0 };
            // In IDLE mode the verbose panel is hidden; a second window opened in SUPPORT mode
            // shows it.
            using (var form = new frmUSBSettings(usb, null, null, null, AppMode.IDLE))
            {
                form.Show();
                Assert.False(Find<Control>(form, "p_verbose").Visible);
                Assert.True(Find<CheckBox>(form, "cb_getLogsEnabled").Checked);
                Find<CheckBox>(form, "cb_commsEnabled").Checked = true;
                Find<CheckBox>(form, "cb_getLogsEnabled").Checked = false;
                Find<NumericUpDown>(form, "nb_debugLevel").Value = 3;
                Find<Button>(form, "b_save").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.True(usb.commsEnabled);
            Assert.False(usb.getLogEnabled);
            Assert.Equal(3, usb.debugLevel);
            using (var form = new frmUSBSettings(usb, null, null, null, AppMode.SUPPORT))
            {
                form.Show();
                Assert.True(Find<Control>(form, "p_verbose").Visible);
            }
        }
    

        [Fact]
        public void ReceiveWindowUnpacksTheProjectTheGatewayHolds()
        {
            // Port 0 is passed and gateway.Port gives the port to connect to. The devices file
            // comes from the test's output folder, and the same password is used to connect.
            var gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "secret");
            gateway.Start();
            var comm = new V6CommObject();
            try
            {
                // The events are waited on for up to 5 seconds each: first the connection, then
                // the complete send.
                var established = new ManualResetEventSlim();
                var sent = new ManualResetEventSlim();
                comm.ConnectionStablished += (s, e) => established.Set();
                comm.CompleteSentOK += (s, e) => sent.Set();
                comm.ConnectIPTCP(IPAddress.Loopback.ToString(), gateway.Port, "secret", out _);
                Assert.True(established.Wait(5000));
                string projectFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ibox");
                File.WriteAllText(projectFile, "<Project ProjectName=\"received\" />");
                // The payload is an XBL block with a length tag and four bytes, followed by the
                // zipped project. The zip's length is passed separately.
                byte[] xbl = XBLParser.Serialize(new XblNode(JalvirixXBL.TAG_LENGTH, 4, new byte[] { 0, 0, 0, 6 }));
                byte[] zip = JalvirixXBL.CompressProjectFile(projectFile, "received.ibox");
                comm.SendCompleteFile(xbl.Concat(zip).ToArray(), "name", "description", zip.Length);
                Assert.True(sent.Wait(5000));
                // The source file is deleted before receiving, so the text read later comes from
                // what the window unpacked.
                File.Delete(projectFile);

                using (var form = new frmReceive(comm))
                {
                    form.Show();
                    var watch = Stopwatch.StartNew();
                    // Pumps messages until the window sets OK, or until 5 seconds pass.
                    while (form.DialogResult != DialogResult.OK && watch.ElapsedMilliseconds < 5000)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    // The window writes the project and the XBL block to files whose paths it
                    // exposes, and both must equal what was sent.
                    Assert.Equal("<Project ProjectName=\"received\" />", File.ReadAllText(form.projectPath));
                    Assert.Equal(xbl, File.ReadAllBytes(form.xblPath));
                }
            }
            finally
            {
                // Disconnects and stops the gateway even when an assertion has failed.
                comm.Disconnect();
                gateway.Stop();
            }
        }
    

        [Fact]
        public void NewProjectFromTheEditionsTemplateOpensItsSignalsUnsaved()
        {
            // The edition's pair, BACnet server to DALI (JalvirixOem.SupportedAppName).
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "BACnet-DALI.tmpl");
            WithMainWindow(main =>
            {
                Call(main, "ForceCreateNewProject", template);
                Assert.Empty(Messages);
                Project project = Field<Project>(main, "mProject");
                Assert.IsType<ProjectBacnetDali>(project);
                Assert.Equal(CompId.SCY_1DALI, project.CompatibilityID);
                // A new project has no save path until it is saved.
                Assert.Null(Field<string>(main, "saveProjectPath"));
                var grid = Find<DataGridView>(main, "dgv_signals");
                Assert.True(grid.Rows.Count > 0);
                // The grid shows as many rows as the project builds itself. -1 makes a failed
                // build fail the comparison.
                Assert.Equal(grid.Rows.Count, project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string error) ? rows.Count : -1);
            });
        }

        /// <summary>
        /// Closing checks only the field being edited: a field on a hidden page (the BBMD's 0.0.0.0)
        /// does not keep the window from closing; the edited field refuses an invalid value and
        /// keeps the window open.
        /// </summary>
        [Fact]
        public void ClosingTheMainWindowChecksOnlyTheFieldBeingEdited()
        {
            WithMainWindow(main =>
            {
                Call(main, "ForceCreateNewProject", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "BACnet-DALI.tmpl"));
                var ip = Find<Control>(main, "tb_configIP");
                // Every TabPage up the parent chain is selected, so the IP box is visible and can
                // take focus.
                for (Control c = ip; c != null; c = c.Parent)
                    if (c is TabPage page)
                        ((TabControl)page.Parent).SelectedTab = page;
                ip.Select();
                ip.Text = "999.1.1.1";
                string save = Properties.Resources.message_projectSave + "?";
                // The save question is answered No beforehand, so closing continues without
                // saving.
                Answers[save] = DialogResult.No;
                main.Close();
                // The first close shows the IP error and then the save question, and the window
                // stays open.
                Assert.Equal(new[] { Properties.Resources.message_ipNOK, save }, Messages);
                Assert.False(main.IsDisposed);

                Messages.Clear();
                // With a valid address only the save question appears, and the window closes.
                ip.Text = "192.168.1.50";
                main.Close();
                Assert.Equal(new[] { save }, Messages);
                Assert.True(main.IsDisposed);
            });
        }
    

        [Fact]
        public void ConnectAndTheSignalsToolsLieInsideTheMainWindowAtItsStartSize()
        {
            WithMainWindow(main =>
            {
                Call(main, "ForceCreateNewProject", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "BACnet-DALI.tmpl"));
                var tabs = Field<TabControl>(main, "ct_mainControlTab");
                // The controls of both signals flow panels are checked with b_insertRow on the
                // signals page.
                var signals = Field<Control>(main, "fl_signals").Controls.Cast<Control>().Concat(Field<Control>(main, "fl_specific_controls").Controls.Cast<Control>());
                foreach (string page in new[] { "tp_mainTab", "tp_signalsTab" })
                {
                    tabs.SelectedTab = Field<TabPage>(main, page);
                    Application.DoEvents();
                    var controls = page == "tp_mainTab"
                        ? new[] { "b_connect", "tb_connectionPwd", "b_refresh", "tb_connectionDevice", "l_subInternalName" }.Select(name => Field<Control>(main, name))
                        : signals.Append(Field<Control>(main, "b_insertRow"));
                    // Each control lies within its container, and each container within its own, up to the window.
                    foreach (Control control in controls)
                        for (Control c = control; c != main; c = c.Parent)
                            Assert.True(c.Parent.ClientRectangle.Contains(c.Bounds), control.Name + " outside " + c.Parent.Name);
                }
                // The signals grid fills its panel, and Font size switches it and its cells 9 -> 8 -> 9.
                var grid = Field<DataGridView>(main, "dgv_signals");
                // The grid's bounds must equal the panel's client rectangle.
                Assert.Equal(Field<Control>(main, "p_signals").ClientRectangle, grid.Bounds);
                foreach (float size in new[] { 8f, 9f })
                {
                    // Call raises the button's protected OnClick directly. After each click both
                    // the grid font and the first cell's inherited font are checked.
                    Call(Field<Control>(main, "b_signalsFontSize"), "OnClick", EventArgs.Empty);
                    Assert.Equal(size, grid.Font.Size);
                    Assert.Equal(size, grid.Rows[0].Cells[0].InheritedStyle.Font.Size);
                }
            });
        }

        [Fact]
        public void RegisterNumberingIsRaisedWithTheChosenStartAndTheSelectedCellsUnlessCancelled()
        {
            using (var form = new Form())
            using (var grid = new DataGridView { AllowUserToAddRows = false })
            {
                // A bare grid in a form of its own, with three rows, of which cells 0 and 2 are
                // selected.
                grid.Columns.Add("c", "c");
                grid.Rows.Add(3);
                form.Controls.Add(grid);
                form.Show();
                grid.Rows[0].Cells[0].Selected = true;
                grid.Rows[2].Cells[0].Selected = true;
                var tools = new Signals_Tab_Utils(grid);
                var raised = new List<object[]>();
                tools.AutoEnumRegister += (s, e) => raised.Add(new object[] { s, e.Args[0] });
                // ObjectCount 2 matches the two selected cells.
                var numbering = new QuameTix.Common.AutoEnumStruct { StartIndex = 0, MaxValue = 100, ObjectCount = 2 };
                foreach (string button in new[] { "b_cancel", "b_save" })
                {
                    // ApplyAutoEnum shows frmAutoEnum modally, so the timer ticks inside its
                    // message loop. It finds the window, sets the start to 10 and presses this
                    // round's button: cancel first, then save.
                    using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            Form dialog = Application.OpenForms.OfType<frmAutoEnum>().FirstOrDefault();
                            if (dialog == null)
                                return;
                            timer.Stop();
                            Find<NumericUpDown>(dialog, "nb_startValue").Value = 10;
                            Find<Button>(dialog, button).PerformClick();
                        };
                        timer.Start();
                        tools.ApplyAutoEnum(numbering);
                    }
                }
                // Only the saved round raises AutoEnumRegister; Single fails if the cancelled
                // round raised it too.
                var result = (QuameTix.Common.AutoEnumStruct)Assert.Single(raised)[0];
                Assert.Equal(10, result.StartIndex);
                // Increment comes back as 1, though the struct passed in set none.
                Assert.Equal(1, result.Increment);
                // The event's argument is the selected cell collection, here the two selected
                // cells.
                Assert.Equal(2, ((DataGridViewSelectedCellCollection)raised[0][1]).Count);
            }
        }

        [Fact]
        public void ProjectExportedIsImportedFromUsbOnTheStartPageWithNoGatewayConnected()
        {
            // A fresh temp folder holds the saved project and the package, and it is deleted with
            // its contents at the end.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string package = Path.Combine(folder, "Plant." + JalvirixUtils.FileUtils.GATEWAY_PROJECT_EXTENSION);
            WithMainWindow(main =>
            {
                Call(main, "ForceCreateNewProject", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "BACnet-DALI.tmpl"));
                Find<Control>(main, "tb_projectDescription").Text = "Boiler room";
                // Project > Export saves the project first, then writes the package.
                Dialogs.Enqueue(form => MainWindowGatewayTests.ChooseFile(form, Path.Combine(folder, "Plant." + JalvirixOem.ProjectExtension)));
                // The two file dialogs are answered in order: the project path first, then the
                // package.
                Dialogs.Enqueue(form => MainWindowGatewayTests.ChooseFile(form, package));
                Field<ToolStripMenuItem>(main, "ts_export").PerformClick();
                // The description is changed after the export, so the import can be seen to bring
                // back Boiler room.
                Find<Control>(main, "tb_projectDescription").Text = "Plant room";
                // The start page; the package imported in place of the open project.
                Field<ToolStripMenuItem>(main, "lINKBOXToolStripMenuItem").PerformClick();
                Messages.Clear();
                Dialogs.Enqueue(form => MainWindowGatewayTests.ChooseFile(form, package));
                // The download question is answered No, and the replace question follows it.
                Answers[Properties.Resources.message_downloadOKAsk] = DialogResult.No;
                Call(main, "link_ImportUSB_LinkClicked", null, null);
                Assert.Equal(new[] { Properties.Resources.message_downloadOKAsk, Properties.Resources.message_replaceProject }, Messages);
                Assert.True(Find<Control>(main, "ct_mainControlTab").Visible);
                Assert.IsType<ProjectBacnetDali>(Field<Project>(main, "mProject"));
                Assert.Equal("Boiler room", Find<Control>(main, "tb_projectDescription").Text);
            });
            Directory.Delete(folder, true);
        }
    }
}
