/*
 * Drives the Profinet, LON and ASCII protocol code the way the main window does, then checks what
 * a project keeps. Most tests build a project and fill its signals grid through Grid and Edit, or
 * work its configuration form. ReadBack then writes the project to XML and parses it into a new
 * instance, so anything asserted on the result has passed through the file. Non-public handlers
 * and event fields are reached by reflection. Any modal dialog opened during a call is closed by
 * the timer in Answering. The remaining tests call the protocol classes directly for offsets, GSD
 * export, XIF parsing and value checks.
 */
using QuameTix.Projects;
using QuameTix.Protocols.ASCII;
using QuameTix.Protocols.ASCII.Internal;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
using QuameTix.Protocols.LON;
using QuameTix.Protocols.LON.External;
using QuameTix.Protocols.PRT;
using QuameTix.Protocols.PRT.External;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace QuameTix.Tests
{
    public class PrtLonAsciiTests
    {
        /// <summary>
        /// The signals grid of the main window: the project's columns and rows.
        /// </summary>
        private static DataGridView Grid(Project project)
        {
            DataGridView grid = new DataGridView();
            // A DataGridViewColumn can belong to only one grid, so the project's columns are
            // cloned. The order is internal, external, then specific, so the external columns
            // start at mInternal.columnsCount.
            grid.Columns.AddRange(project.GetInternalColumnHeaders().Concat(project.GetExternalColumnHeaders()).Concat(project.GetSpecificColumnHeaders())
                .Select(x => (DataGridViewColumn)x.Clone()).ToArray());
            // The project's own message is passed to the assertion, so a failure shows why the
            // rows could not be built.
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string message), message);
            grid.Rows.AddRange(rows.ToArray());
            return grid;
        }

        /// <summary>
        /// A cell edited as the main window takes it: the row is checked, then saved.
        /// </summary>
        private static void Edit(Project project, DataGridView grid, int row, int column, object value)
        {
            bool isCorrect = true;
            grid.Rows[row].Cells[column].Value = value;
            // isCorrect starts true and is passed by ref, so only a false written by CheckThisRow
            // fails the next assertion.
            Assert.NotNull(project.CheckThisRow(grid.Rows[row], ref isCorrect, column));
            Assert.True(isCorrect);
            // The row is saved only after it has been checked. The row index ties it to the
            // project object at the same position.
            project.UpdateObjectsFromRowInfo(grid.Rows[row], row);
        }

        /// <summary>
        /// Builds the new instance with the (internal, external, bool) constructor through
        /// Activator. Every Project type used here must have that public signature, or
        /// CreateInstance throws. The copy shares only the protocol values with the original.
        /// </summary>
        private static T ReadBack<T>(T project) where T : Project
        {
            XmlDocument file = project.GetXMLProject(project.GetInternalTabName(), project.GetExternalTabName(), null, null, null);
            T read = (T)Activator.CreateInstance(typeof(T), project._internalProtocol, project._externalProtocol, false);
            read.ParseInternalProtocol(file.SelectSingleNode("Project/InternalProtocol"));
            read.ParseExternalProtocol(file.SelectSingleNode("Project/ExternalProtocol"));
            return read;
        }

        /// <summary>
        /// Calls a non-public one-argument handler such as OnValidated, because changing a
        /// control's value in code does not raise the event a user's input would. The name must
        /// match exactly one instance method, or GetMethod returns null or throws.
        /// </summary>
        private static void Raise(object control, string method)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// A field-like event keeps its delegate in a private field with the event's name. That
        /// delegate is read and invoked directly. If nothing has subscribed, the field is null and
        /// the call throws.
        /// </summary>
        private static void RaiseEvent(object source, string name, object sender, EventArgs e)
        {
            Delegate handler = (Delegate)source.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(source);
            handler.DynamicInvoke(sender, e);
        }

        /// <summary>
        /// Runs action while a timer answers the modal windows it opens with answer.
        /// </summary>
        private static void Answering(Action action, Action<Form> answer)
        {
            // This is the Windows Forms timer. Its Tick runs on the UI thread, and it still fires
            // while a modal dialog's own message loop is running. Disposing it at the end of the
            // using block stops it.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The open forms are copied to a list first, because answering a form closes
                    // it and changes OpenForms during the loop. Only modal forms are answered, so
                    // a form opened with Show stays open.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        answer(form);
                    }
                };
                // The timer must start before action, because action blocks inside ShowDialog
                // until a tick answers it.
                timer.Start();
                action();
            }
        }

        [Fact]
        public void ProfinetSignalsMakeTheGsdFileAndAreSavedInTheProject()
        {
            ProjectBacnetPrt project = new ProjectBacnetPrt(Internal_Protocol.BACNET, External_Protocol.PROFINET, false);
            project.CreateNewRow();
            project.CreateNewRow();
            DataGridView grid = Grid(project);
            int external = project.mInternal.columnsCount;
            Edit(project, grid, 0, 1, true);
            Edit(project, grid, 1, 1, true);
            // Row 1 becomes a 1-bit boolean input. Row 0 keeps its defaults, which read back below
            // as a float output.
            Edit(project, grid, 1, external + ExternalPrt._COL_DATATYPE, "65: 1 bit boolean");
            Edit(project, grid, 1, external + ExternalPrt._COL_DIRECTION, "0: Input");
            Assert.False(project.RowModificationPostActions(out string message));
            // Only row 0 is an output, so it gets output byte offset 0. The input row has no
            // output offset and keeps -1.
            Assert.Equal(new[] { 0, -1 }, project.mExternal._prtObjects.Select(x => x.outputByteOffset));

            string path = Path.Combine(Path.GetTempPath(), "prt_project_gsd.xml");
            using (frmExternalPrt form = (frmExternalPrt)project.LoadExternalForm())
            {
                // TopLevel is set so that Show opens the page as its own window.
                form.TopLevel = true;
                form.Show();
                project.LoadExternalConfigOptions(form);
                form.cb_offsetMode.SelectedIndex = (int)PrtOffsetMode.ALIGNMENT_32;
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
                // handler is called directly to store the offset mode in the project.
                Raise(form.cb_offsetMode, "OnSelectionChangeCommitted");
                // Raises the page's ExportGSD event with the target path. Every modal window the
                // handler opens is answered with OK.
                Answering(() => RaiseEvent(form, "ExportGSD", form, new MyEventArgs(path)), f => f.DialogResult = DialogResult.OK);
            }
            XmlDocument gsd = new XmlDocument();
            gsd.Load(path);
            XmlNamespaceManager ns = GsdNamespace(gsd);
            // The float output of row 0 is a Float32 item under Output. The bit input is a
            // BitDataItem under Input, named after the BACnet object of its row.
            Assert.Equal("Float32", ((XmlElement)gsd.SelectSingleNode("//g:IOData/g:Output/g:DataItem", ns)).GetAttribute("DataType"));
            Assert.Equal(project.mInternal.BacObjects[1].Name, ((XmlElement)gsd.SelectSingleNode("//g:IOData/g:Input/g:DataItem/g:BitDataItem", ns)).GetAttribute("TextId"));

            ProjectBacnetPrt read = ReadBack(project);
            Assert.Equal(PrtOffsetMode.ALIGNMENT_32, read.mExternal.offsetMode);
            Assert.Equal(new[] { AbDataType.ABP_FLOAT, AbDataType.ABP_BIT1 }, read.mExternal._prtObjects.Select(x => x.dataType).ToArray());
            Assert.Equal(new[] { PrtDirection.OUTPUT, PrtDirection.INPUT }, read.mExternal._prtObjects.Select(x => x.direction).ToArray());
            // A single 1-bit input fills one byte, so the reloaded input blob size is 1.
            Assert.Equal(1, read.mExternal.inputBlobSize);
        }

        /// <summary>
        /// Builds an ExternalPrt in the given offset mode, with one input signal per data type,
        /// named Signal0, Signal1 and so on, in order.
        /// </summary>
        private static ExternalPrt PrtSignals(PrtOffsetMode mode, params AbDataType[] inputs)
        {
            ExternalPrt prt = new ExternalPrt() { offsetMode = mode };
            for (int i = 0; i < inputs.Length; i++)
            {
                prt.CreatePRTObject(i, i, "Signal" + i, true, inputs[i], PrtDirection.INPUT, true);
            }
            return prt;
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Controls.Find searches every nested control. Single throws if the name is missing or
            // used twice, so a renamed control fails at once.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static frmExternalLon LonPage(ProjectBacnetLon project)
        {
            // The caller owns the returned form and disposes it.
            frmExternalLon form = (frmExternalLon)project.LoadExternalForm();
            form.TopLevel = true;
            form.Show();
            project.LoadExternalConfigOptions(form);
            return form;
        }

        [Fact]
        public void LonDevicesEditedOnTheLonPageAreSavedInTheProject()
        {
            ProjectBacnetLon project = new ProjectBacnetLon(Internal_Protocol.BACNET, External_Protocol.LON, false);
            using (frmExternalLon form = LonPage(project))
            {
                Find<NumericUpDown>(form, "nb_devToAdd").Value = 2;
                // One click adds as many devices as the spinner holds, here two.
                Find<Button>(form, "b_addDevice").PerformClick();
                // Selects the second device under the root node. The name edit below applies to
                // it.
                form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[1];
                Find<Control>(form, "tb_devName").Text = "Boiler";
                // Setting Text in code does not validate the box, so OnValidated is raised to copy
                // the name into the selected device.
                Raise(Find<Control>(form, "tb_devName"), "OnValidated");
                form.nb_pollPeriod.Value = 30;
                Raise(form.nb_pollPeriod, "OnValidated");
            }

            ProjectBacnetLon read = ReadBack(project);
            Assert.Equal(new[] { "LON_Device_0", "Boiler" }, read.mExternal._lonDevices.Select(x => x.name));
            Assert.Equal(30, read.mExternal.pollPeriod);
            // Each added device gets one virtual LON object with its own device index. It also
            // gets one virtual BACnet object, so two devices give two of each.
            Assert.Equal(new[] { 0, 1 }, read.mExternal._lonObjects.Where(x => x.isVirtual).Select(x => x.deviceIndex));
            Assert.Equal(2, read.mInternal.BacObjects.Count(x => x.IsVirtual));
        }

        [Fact]
        public void XifFileImportAddsTheDeviceWithItsVariables()
        {
            ProjectBacnetLon project = new ProjectBacnetLon(Internal_Protocol.BACNET, External_Protocol.LON, false);
            using (frmExternalLon form = LonPage(project))
            {
                // The timer may tick again before the dialog closes, so loaded makes sure the file
                // is loaded and saved only once. Other modal windows are left alone.
                bool loaded = false;
                Answering(() => Find<Button>(form, "b_importXIF").PerformClick(), dialog =>
                {
                    frmXifTemplates templates = dialog as frmXifTemplates;
                    if (templates != null && !loaded)
                    {
                        loaded = true;
                        // Calls the non-public loader with the file path, instead of going through
                        // a file dialog.
                        templates.GetType().GetMethod("LoadXIFFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(templates, new object[] { Path.Combine("TestData", "Thermostat.xif") });
                        DataGridView grid = Find<DataGridView>(templates, "dgv_objects");
                        // Clears the cell at row 2, column 1 of the variables grid. The Active
                        // assertion below shows which BACnet object this leaves inactive.
                        grid.Rows[2].Cells[1].Value = false;
                        Find<Button>(templates, "b_save").PerformClick();
                    }
                });
            }

            Assert.Equal("Thermostat", project.mExternal._lonDevices.Single().name);
            // The import puts a LON object with an empty name and SNVT -1 ahead of the three
            // variables. Each LON object gets a BACnet object named device_variable.
            Assert.Equal(new[] { "", "nvoSpaceTemp", "nviSetpoint", "nviFanSwitch" }, project.mExternal._lonObjects.Select(x => x.nvName));
            Assert.Equal(new[] { -1, 105, 105, JalvirixLon.SNVT_SWITCH }, project.mExternal._lonObjects.Select(x => x.snvtNumber));
            Assert.Equal(new[] { true, true, false, true }, project.mInternal.BacObjects.Select(x => x.Active));
            Assert.Equal("Thermostat_nvoSpaceTemp", project.mInternal.BacObjects[1].Name);
            // The first BACnet object is BI. The read variable becomes AI, and the two written
            // variables become AO and BO.
            Assert.Equal(new[] { Protocols.BAC.BacnetType.BI, Protocols.BAC.BacnetType.AI, Protocols.BAC.BacnetType.AO, Protocols.BAC.BacnetType.BO },
                project.mInternal.BacObjects.Select(x => x.TypeIndex).ToArray());
        }

        [Fact]
        public void AsciiServerSettingsAndSignalsAreSavedInTheProject()
        {
            ProjectAsciiBacnet project = new ProjectAsciiBacnet(Internal_Protocol.ASCII, External_Protocol.BACNET, false);
            project.UpdateNeedSave += (s, e) => { };
            using (frmInternalAscii form = (frmInternalAscii)project.LoadInternalForm())
            {
                form.TopLevel = true;
                form.Show();
                project.LoadInternalConfigOptions(form);
                form.cb_media.SelectedIndex = 2;
                // Each setting is stored only when its control validates, so OnValidated follows
                // every change.
                Raise(form.cb_media, "OnValidated");
                form.cb_dataType.SelectedIndex = 1;
                // Index 1 of cb_dataType reads back as parity 2, so the stored value is not the
                // combo index itself.
                Raise(form.cb_dataType, "OnValidated");
                form.tb_readCmd.Text = "RD";
                Raise(form.tb_readCmd, "OnValidated");
                // Setting Checked in code raises CheckedChanged itself, and detectCOV reads back
                // true without a Raise.
                form.rb_updateCOV.Checked = true;
            }
            project.CreateNewRow();
            project.CreateNewRow();
            DataGridView grid = Grid(project);
            // Only row 1 is edited, so row 0 keeps its default string D0000.
            Edit(project, grid, 1, InternalAscii._COL_ASCIISTRING, "TEMP1");

            ProjectAsciiBacnet read = ReadBack(project);
            InternalAscii ascii = (InternalAscii)read.GetInternalProtocol();
            Assert.Equal(2, ascii.media);
            Assert.Equal(2, ascii.parity);
            Assert.Equal("RD", ascii.readCommand);
            Assert.True(ascii.detectCOV);
            Assert.Equal(new[] { "D0000", "TEMP1" }, ascii._asciiObjects.Select(x => x.asciiString));
        }

        [Fact]
        public void AsciiSignalsGoToTheGatewaySortedByStringAndLinkedToTheirBacnetObjects()
        {
            ProjectAsciiBacnet project = new ProjectAsciiBacnet(Internal_Protocol.ASCII, External_Protocol.BACNET, false);
            InternalAscii ascii = (InternalAscii)project.GetInternalProtocol();
            ExternalBacNet bac = (ExternalBacNet)project.GetExternalProtocol();
            // A default BACnet device is added, so the DeviceIndex 0 given to each object points
            // at a real device.
            bac._bacDevices.Add(JalvirixBACnet.CreateDefaultDevice(bac._bacDevices));
            // The strings are created out of order, so sorting can be seen.
            string[] strings = { "C1", "A1", "B1" };
            for (int i = 0; i < strings.Length; i++)
            {
                project.CreateNewRow();
                ascii._asciiObjects[i].asciiString = strings[i];
                ascii._asciiObjects[i].isEnabled = true;
                bac._bacObjects[i].DeviceIndex = 0;
            }

            Assert.True(project.PreXBLActions(out string message), message);
            // PreXBLActions sorts the enabled ASCII objects by string. A1, created in row 1, moves
            // to position 0.
            Assert.Equal(new[] { "A1", "B1", "C1" }, ascii._enabledAsciiObjects.Select(x => x.asciiString));
            for (int e = 0; e < 3; e++)
            {
                // externalID of an ASCII entry indexes the enabled BACnet list. That partner
                // points back with ExternalID equal to the ASCII position and has the same
                // ConfigID, so the links survive the sort.
                BACNetClientObject partner = bac._enabledBacObjects[ascii._enabledAsciiObjects[e].externalID];
                Assert.Equal(e, partner.ExternalID);
                Assert.Equal(ascii._enabledAsciiObjects[e].configID, partner.ConfigID);
            }
        }

        [Fact]
        public void LonGatewayTablesHoldTheSignalsOfEnabledDevicesLinkedToTheirBacnetRows()
        {
            ProjectBacnetLon project = new ProjectBacnetLon(Internal_Protocol.BACNET, External_Protocol.LON, false);
            List<LonObject> variables = JalvirixLon.ReadXifVariables(Path.Combine("TestData", "Thermostat.xif"));
            project.AddDeviceWithVariables(JalvirixLon.CreateDefaultDevice(0), variables);
            LonDevice disabled = JalvirixLon.CreateDefaultDevice(1);
            disabled.enabled = false;
            // The same variables go to a second, disabled device, whose signals must not reach the
            // tables.
            project.AddDeviceWithVariables(disabled, variables);

            Assert.True(project.PreXBLActions(out string message), message);
            // Four objects remain: the empty-named device object plus the three variables, all
            // from device 0.
            Assert.Equal(4, project.mExternal._enabledLonObjects.Count);
            Assert.All(project.mExternal._enabledLonObjects, x => Assert.Equal(0, x.deviceIndex));
            foreach (LonObject lonObject in project.mExternal._enabledLonObjects)
            {
                // configID indexes BacObjects and externalID indexes BacObjectIdTable. Both must
                // give the same object ID.
                Assert.Equal(project.mInternal.BacObjects[lonObject.configID].ObjectID, project.mInternal.BacObjectIdTable[lonObject.externalID].objectID);
            }
        }

        /// <summary>
        /// The data type reaches the check as the single entry of the trailing list. 70000 is above
        /// the unsigned 16-bit maximum of 65535, and 1.5 is not an integer. A lone "-" is accepted.
        /// </summary>
        [Theory]
        [InlineData("65: 1 bit boolean", "1", true)]
        [InlineData("65: 1 bit boolean", "2", false)]
        [InlineData("5: Unsigned 16 bit integer", "70000", false)]
        [InlineData("5: Unsigned 16 bit integer", "1.5", false)]
        [InlineData("18: Floating point/real number", "-1.5", true)]
        [InlineData("5: Unsigned 16 bit integer", "-", true)]
        public void ProfinetLimitsMustFitTheDataType(string dataType, string value, bool valid)
        {
            ExternalPrt prt = new ExternalPrt();
            Assert.Equal(valid, prt.CheckAllowedValue(ExternalPrt._COL_DEFAULT, value, out string message, out RowValidation result, new List<object>() { dataType }));
        }

        [Fact]
        public void GsdFileDescribesTheCyclicDataOfTheSignals()
        {
            // Uses 16-bit alignment, with a bit input and a float input, plus one UINT16 output
            // added below.
            ExternalPrt prt = PrtSignals(PrtOffsetMode.ALIGNMENT_16, AbDataType.ABP_BIT1, AbDataType.ABP_FLOAT);
            prt.CreatePRTObject(2, 2, "Command", true, AbDataType.ABP_UINT16, PrtDirection.OUTPUT, true);
            string path = Path.Combine(Path.GetTempPath(), "prt_test_gsd.xml");

            Assert.True(prt.ExportGSD(path, Internal_Protocol.BACNET, out GsdError error));

            XmlDocument gsd = new XmlDocument();
            gsd.Load(path);
            XmlNamespaceManager ns = GsdNamespace(gsd);
            XmlNodeList inputs = gsd.SelectNodes("//g:IOData/g:Input/g:DataItem", ns);
            // The bit input becomes an Unsigned8 item holding a BitDataItem. With 16-bit alignment
            // the float sits at offset 2, and an OctetString item comes between the two.
            Assert.Equal(new[] { "Unsigned8", "OctetString", "Float32" }, inputs.Cast<XmlElement>().Select(x => x.GetAttribute("DataType")));
            Assert.Equal("Signal0", ((XmlElement)inputs[0].FirstChild).GetAttribute("TextId"));
            Assert.Equal("Unsigned16", ((XmlElement)gsd.SelectSingleNode("//g:IOData/g:Output/g:DataItem", ns)).GetAttribute("DataType"));
            Assert.Equal(GsdError.NO_ERROR, error);
        }

        /// <summary>
        /// Every element of the GSD file is in the device profile namespace, here with the prefix g.
        /// </summary>
        internal static XmlNamespaceManager GsdNamespace(XmlDocument gsd)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(gsd.NameTable);
            ns.AddNamespace("g", "http://www.profibus.com/GSDML/2003/11/DeviceProfile");
            return ns;
        }

        /// <summary>
        /// For NOT_ALIGNMENT, both bits share byte 0 at bit offsets 0 and 1. The float takes bytes
        /// 1 to 4 and the UINT16 bytes 5 to 6. The last bit comes after other signals, so it starts
        /// a new byte at 7, making 8 bytes in all. The 16 and 32 rows push the float to 2 or 4,
        /// giving 9 and 13 bytes.
        /// </summary>
        [Theory]
        [InlineData(PrtOffsetMode.NOT_ALIGNMENT, new[] { 0, 0, 1, 5, 7 }, 8)]
        [InlineData(PrtOffsetMode.ALIGNMENT_16, new[] { 0, 0, 2, 6, 8 }, 9)]
        [InlineData(PrtOffsetMode.ALIGNMENT_32, new[] { 0, 0, 4, 8, 12 }, 13)]
        public void CyclicSignalsAreLaidOutByTheAlignment(PrtOffsetMode mode, int[] byteOffsets, int blobSize)
        {
            ExternalPrt prt = PrtSignals(mode, AbDataType.ABP_BIT1, AbDataType.ABP_BIT1, AbDataType.ABP_FLOAT, AbDataType.ABP_UINT16, AbDataType.ABP_BIT1);
            prt.UpdateOffsets();
            Assert.Equal(byteOffsets, prt._prtObjects.Select(x => x.inputByteOffset));
            // Non-bit signals have no bit offset and keep -1.
            Assert.Equal(new[] { 0, 1, -1, -1, 0 }, prt._prtObjects.Select(x => x.inputBitOffset));
            Assert.Equal(blobSize, prt.inputBlobSize);
            // All signals are inputs, so no output bytes are laid out.
            Assert.Equal(0, prt.outputBlobSize);
        }

        [Fact]
        public void DisabledAndAcyclicSignalsTakeNoOffset()
        {
            ExternalPrt prt = PrtSignals(PrtOffsetMode.NOT_ALIGNMENT, AbDataType.ABP_FLOAT, AbDataType.ABP_FLOAT, AbDataType.ABP_FLOAT);
            prt._prtObjects[0].isEnabled = false;
            prt._prtObjects[1].isCyclic = false;
            prt.UpdateOffsets();
            // The disabled signal and the acyclic signal both keep -1. Only the third float is
            // placed, at 0, which makes a 4-byte blob.
            Assert.Equal(new[] { -1, -1, 0 }, prt._prtObjects.Select(x => x.inputByteOffset));
            Assert.Equal(4, prt.inputBlobSize);
        }

        [Fact]
        public void XifFileGivesTheNetworkVariablesOfTheDevice()
        {
            List<LonObject> variables = JalvirixLon.ReadXifVariables(Path.Combine("TestData", "Thermostat.xif"));
            Assert.Equal(new[] { "nvoSpaceTemp", "nviSetpoint", "nviFanSwitch" }, variables.Select(x => x.nvName));
            Assert.Equal(new[] { 0, 1, 2 }, variables.Select(x => x.nvIndex));
            Assert.Equal(new[] { 105, 105, JalvirixLon.SNVT_SWITCH }, variables.Select(x => x.snvtNumber));
            // The output variable is read and the two input variables are written.
            Assert.Equal(new[] { LonReadWrite.READ, LonReadWrite.WRITE, LonReadWrite.WRITE }, variables.Select(x => x.rwMode).ToArray());
            // A file that is not XIF gives null rather than an empty list.
            Assert.Null(JalvirixLon.ReadXifVariables(Path.Combine("TestData", "knx.esf")));
        }

        [Theory]
        [InlineData("D0001", true)]
        [InlineData("", false)]
        [InlineData("TEMP 1", false)]
        [InlineData("A1234567890123456", false)]
        public void AsciiStringsArePrintableWithoutSpaces(string text, bool valid)
        {
            InternalAscii ascii = new InternalAscii(false, false);
            Assert.Equal(valid, ascii.CheckAllowedValue(ascii.COL_ASCIISTRING, text, out string message, out RowValidation result));
        }
    }
}
