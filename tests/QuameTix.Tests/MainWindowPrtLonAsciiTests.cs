using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Projects;
using QuameTix.Protocols.ASCII.Internal;
using QuameTix.Protocols.LON.External;
using QuameTix.Protocols.PRT;
using QuameTix.Protocols.PRT.External;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    public class MainWindowPrtLonAsciiTests
    {
        /// <summary>
        /// A new project from the named template, as the wizard's Next button makes it (the
        /// template file beside the program, named after the chosen row, here stamped with this
        /// edition's code).
        /// </summary>
        private static Project NewProject(frmMain main, string template)
        {
            Call(main, "ForceCreateNewProject", EditionTemplate(template));
            Application.DoEvents();
            Assert.Empty(Messages);
            return Field<Project>(main, "mProject");
        }

        /// <summary>The form shown in a tab of the main window, that tab brought to the front.</summary>
        private static Form Tab(frmMain main, string panel)
        {
            Form form = (Form)Find<Panel>(main, panel).Controls[0];
            Select(form);
            return form;
        }

        /// <summary>The tabs that hold a control brought to the front, as a user clicks them.</summary>
        private static void Select(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
            {
                if (c is TabPage page && page.Parent is TabControl tabs)
                    tabs.SelectedTab = page;
            }
            Application.DoEvents();
            Assert.True(control.Visible);
        }

        /// <summary>
        /// A cell of the signals grid edited as a user does: the cell selected, its new value
        /// validated by the main window, which hands it to the project.
        /// </summary>
        internal static void EditCell(frmMain main, int row, int column, object value)
        {
            DataGridView grid = Find<DataGridView>(main, "dgv_signals");
            DataGridViewCell cell = grid.Rows[row].Cells[column];
            Select(grid);
            // A hidden column (as Active) is shown first, as the columns window does.
            grid.Columns[column].Visible = true;
            grid.CurrentCell = cell;
            // The grid edits on entering a cell.
            Assert.True(cell.IsInEditMode || grid.BeginEdit(true));
            if (grid.EditingControl is ComboBox combo)
                combo.SelectedItem = value;
            else if (grid.EditingControl != null)
                grid.EditingControl.Text = value.ToString();
            else
                ((IDataGridViewEditingCell)cell).EditingCellFormattedValue = value;
            grid.NotifyCurrentCellDirty(true);
            Assert.True(grid.EndEdit(), string.Join("|", Messages));
        }

        private static void AddRows(frmMain main, int count)
        {
            Find<NumericUpDown>(main, "n_rowsAdd").Value = count;
            Call(main, "b_insertMultipleRows_Click", null, EventArgs.Empty);
        }

        private static XmlDocument Save(frmMain main)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
            Assert.True((bool)Call(main, "SaveConfiguration"));
            var saved = new XmlDocument();
            saved.Load(path);
            File.Delete(path);
            return saved;
        }

        private static void Raise(Control control, string method)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static XmlElement Signal(XmlDocument file, string side, int id)
        {
            return (XmlElement)file.SelectSingleNode("Project/" + side + "/Signals/Signal[@ID='" + id + "']");
        }

        /// <summary>
        /// A file dialog answered as a user does: the file name typed, then the dialog's accept
        /// button.
        /// </summary>
        private static Action<Form> ChooseFile(string path)
        {
            return dialog =>
            {
                dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            };
        }

        [Fact]
        public void ProfinetSignalsEditedInTheGridGoToTheGsdFileAndTheSavedProject()
        {
            string gsd = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            WithMainWindow(main =>
            {
                ProjectBacnetPrt project = Assert.IsType<ProjectBacnetPrt>(NewProject(main, "BACnet-PROFINET"));
                AddRows(main, 2);
                int external = project.mInternal.GetInternalCols().Count;
                EditCell(main, 0, 1, true);
                EditCell(main, 1, 1, true);
                EditCell(main, 1, external + ExternalPrt._COL_DATATYPE, "65: 1 bit boolean");
                EditCell(main, 1, external + ExternalPrt._COL_DIRECTION, "0: Input");

                frmExternalPrt page = (frmExternalPrt)Tab(main, "p_configExternal");
                // The page shows the sizes of the signals as edited.
                Assert.Contains(page.Controls.Cast<Control>(), c => c.Text == "Output data size: 4 bytes");
                page.cb_offsetMode.SelectedIndex = (int)PrtOffsetMode.ALIGNMENT_32;
                Raise(page.cb_offsetMode, "OnSelectionChangeCommitted");
                Assert.Contains(page.Controls.Cast<Control>(), c => c.Text == "Input data size: 1 bytes");
                Dialogs.Enqueue(ChooseFile(gsd));
                Find<Button>(page, "b_exportGSD").PerformClick();
                Assert.Single(Messages);

                XmlDocument saved = Save(main);
                Assert.Equal("2", saved.SelectSingleNode("Project/ExternalProtocol/OffsetMode").InnerText);
                Assert.Equal("65", Signal(saved, "ExternalProtocol", 1)["DataType"].InnerText);
                Assert.Equal("0", Signal(saved, "ExternalProtocol", 1)["Direction"].InnerText);
            });
            var file = new XmlDocument();
            file.Load(gsd);
            File.Delete(gsd);
            XmlNamespaceManager ns = PrtLonAsciiTests.GsdNamespace(file);
            Assert.Equal("Float32", ((XmlElement)file.SelectSingleNode("//g:IOData/g:Output/g:DataItem", ns)).GetAttribute("DataType"));
            Assert.Equal("New Object_1", ((XmlElement)file.SelectSingleNode("//g:IOData/g:Input/g:DataItem/g:BitDataItem", ns)).GetAttribute("TextId"));
        }

        [Fact]
        public void LonDevicesAddedAndImportedFromAXifFileOnTheLonTabAreSavedWithTheirSignals()
        {
            WithMainWindow(main =>
            {
                ProjectBacnetLon project = Assert.IsType<ProjectBacnetLon>(NewProject(main, "BACnet-LON"));
                frmExternalLon page = (frmExternalLon)Tab(main, "p_configExternal");
                Find<NumericUpDown>(page, "nb_devToAdd").Value = 1;
                Find<Button>(page, "b_addDevice").PerformClick();
                DataGridView grid = Find<DataGridView>(main, "dgv_signals");
                Assert.Equal(1, grid.Rows.Count);

                // The XIF window: the file chosen with its browse button, one variable left out.
                Dialogs.Enqueue(form => form.BeginInvoke(new Action(() =>
                {
                    Dialogs.Enqueue(ChooseFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "Thermostat.xif")));
                    Find<Button>(form, "b_browse").PerformClick();
                    Find<DataGridView>(form, "dgv_objects").Rows[2].Cells[1].Value = false;
                    Find<Button>(form, "b_save").PerformClick();
                })));
                Find<Button>(page, "b_importXIF").PerformClick();
                Assert.Empty(Messages);
                Assert.Equal(new[] { "LON_Device_0", "Thermostat" }, project.mExternal._lonDevices.Select(x => x.name));
                Assert.Equal(5, grid.Rows.Count);
                // The grid's loading indicator, started when the device's tree node is checked,
                // ends with the grid filled again.
                Assert.False(Field<bool>(main, "isLoading"));

                XmlDocument saved = Save(main);
                Assert.Equal(new[] { "LON_Device_0", "Thermostat" }, saved.SelectNodes("Project/ExternalProtocol/Devices/*").Cast<XmlElement>().Select(d => d["Name"]?.InnerText ?? d.GetAttribute("Name")));
                Assert.Equal(5, saved.SelectNodes("Project/ExternalProtocol/Signals/Signal").Count);
            });
        }

        /// <summary>
        /// The ASCII server tab and the ASCII strings of the grid, as both ASCII pairs take them.
        /// </summary>
        [Theory]
        [InlineData("ASCII-BACnet", typeof(ProjectAsciiBacnet))]
        [InlineData("ASCII-KNX", typeof(ProjectAsciiKnx))]
        public void AsciiServerSettingsAndStringsEditedInTheMainWindowAreSaved(string template, Type projectClass)
        {
            WithMainWindow(main =>
            {
                Assert.IsType(projectClass, NewProject(main, template));
                frmInternalAscii page = (frmInternalAscii)Tab(main, "p_configInternal");
                page.cb_media.SelectedIndex = 1;
                Raise(page.cb_media, "OnValidated");
                page.tb_readCmd.Text = "RD";
                Raise(page.tb_readCmd, "OnValidated");
                page.rb_updateCOV.Checked = true;

                AddRows(main, 2);
                // The string column allows no change of several cells at once; a single cell takes it.
                EditCell(main, 1, InternalAscii._COL_ASCIISTRING, "TEMP1");
                Assert.Empty(Messages);
                // The button of the cell being edited numbers it; its edit ends with the new string.
                DataGridView grid = Find<DataGridView>(main, "dgv_signals");
                grid.CurrentCell = grid.Rows[0].Cells[InternalAscii._COL_ASCIISTRING];
                Assert.True(grid.IsCurrentCellInEditMode || grid.BeginEdit(false));
                Dialogs.Enqueue(form =>
                {
                    if (!(form is frmAutoEnum))
                        return false;
                    Find<NumericUpDown>(form, "nb_startValue").Value = 7;
                    Find<Button>(form, "b_save").PerformClick();
                    return true;
                });
                ((TextButton)grid.EditingControl).PerformButtonClick();
                Assert.True(grid.EndEdit());
                Assert.Empty(Messages);

                XmlDocument saved = Save(main);
                Assert.Equal("1", saved.SelectSingleNode("Project/InternalProtocol/Media").InnerText);
                Assert.Equal("RD", saved.SelectSingleNode("Project/InternalProtocol/ReadCommand").InnerText);
                Assert.Equal("True", saved.SelectSingleNode("Project/InternalProtocol/UpdateCOV").InnerText);
                Assert.Equal(new[] { "D0007", "TEMP1" }, saved.SelectNodes("Project/InternalProtocol/Signals/Signal/AsciiString").Cast<XmlNode>().Select(x => x.InnerText));
            });
        }
    }
}
