/*
 * Tests the KNX editing paths of the main window, each inside WithMainWindow on a project opened
 * directly from a template file. Helpers select tab pages, add grid rows, edit cells through the
 * grid's editing control, save to a temporary file and query the XML by signal ID. File and import
 * windows are answered by predicates queued on Dialogs in the order the windows appear. Each test
 * asserts that the queue was used up and that no message box appeared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Projects;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal.HVAC;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The KNX jobs run from the main window on a new project of a KNX pair's template: the KNX
    /// signals in the signals grid, the KNX HVAC settings of the internal tab, the numbering of
    /// group addresses and the import of an ESF file and an ETS project, each saved in the file.
    /// </summary>
    public class MainWindowKnxTests
    {
        /// <summary>
        /// New project of the pair's template, as the wizard's Next button opens it (the wizard looks
        /// beside the entry assembly, which a test host does not have).
        /// </summary>
        private static Project NewProject(frmMain main, string template)
        {
            // Opens the template's file as the wizard's Next button would.
            Call(main, "ForceCreateNewProject", EditionTemplate(template));
            Application.DoEvents();
            Assert.Empty(Messages);
            // The main control tab becomes visible only once a project is loaded.
            Assert.True(Find<Control>(main, "ct_mainControlTab").Visible);
            return Field<Project>(main, "mProject");
        }

        private static void Select(frmMain main, params string[] pages)
        {
            foreach (string page in pages)
            {
                TabPage tab = Find<TabPage>(main, page);
                ((TabControl)tab.Parent).SelectedTab = tab;
                // Pumped after each selection so that a page and the controls inside it exist
                // before a page nested in it is selected, e.g. tp_configTab and then its inner
                // tab.
                Application.DoEvents();
            }
        }

        private static DataGridView Grid(frmMain main)
        {
            return Field<DataGridView>(main, "dgv_signals");
        }

        private static int Column(frmMain main, string header)
        {
            // First throws when no column has that header.
            return Grid(main).Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == header).Index;
        }

        /// <summary>A cell of the signals grid edited as a user does, the edit ended.</summary>
        private static void EditCell(frmMain main, int row, int column, string value)
        {
            DataGridView grid = Grid(main);
            // The cell is made current first, because BeginEdit works on the current cell.
            grid.CurrentCell = grid.Rows[row].Cells[column];
            // Some columns are already in edit mode once their cell becomes current, so BeginEdit
            // is called only when needed.
            Assert.True(grid.IsCurrentCellInEditMode || grid.BeginEdit(true));
            // A combo cell takes the value as its selected item, which must match one of its items
            // exactly; other cells take it as text.
            if (grid.EditingControl is ComboBox combo)
                combo.SelectedItem = value;
            else
                grid.EditingControl.Text = value;
            // Marking the cell dirty makes EndEdit commit the editor's value and run the grid's
            // validation; a rejected edit fails here with the message texts.
            grid.NotifyCurrentCellDirty(true);
            Assert.True(grid.EndEdit(), string.Join("|", Messages));
            Application.DoEvents();
            // Convert.ToString lets non-string cell values be compared as text.
            Assert.Equal(value, Convert.ToString(grid.Rows[row].Cells[column].Value));
        }

        private static void AddRows(frmMain main, int count)
        {
            Find<NumericUpDown>(main, "n_rowsAdd").Value = count;
            Call(main, "b_insertMultipleRows_Click", null, EventArgs.Empty);
            // The loading indicator's thread waits half a second before it looks at the window again.
            var watch = Stopwatch.StartNew();
            // Waits 800 ms, longer than the loading indicator's half-second wait, so that its
            // thread has finished before the test goes on.
            while (watch.ElapsedMilliseconds < 800)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>The project saved by the main window into a file of its own, read back.</summary>
        private static XmlDocument Save(frmMain main)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            typeof(frmMain).GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
            Assert.True((bool)Call(main, "SaveConfiguration"));
            var saved = new XmlDocument();
            saved.Load(path);
            File.Delete(path);
            return saved;
        }

        private static XmlNode Signal(XmlDocument saved, string side, int id)
        {
            // Matches a signal by its ID attribute under the given side; the result is null when
            // no such signal exists.
            return saved.SelectSingleNode("Project/" + side + "/Signals/Signal[@ID='" + id + "']");
        }

        [Fact]
        public void KnxSignalsGroupAddressesAndDptAreEditedInTheSignalsGridAndSaved()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "KNX-ModbusMaster");
                Select(main, "tp_signalsTab");
                AddRows(main, 1);
                int row = Grid(main).Rows.Count - 1;
                EditCell(main, row, Column(main, "DPT"), "9.001: temperature (ºC)");
                EditCell(main, row, Column(main, "Sending GA"), "1/1/5");
                EditCell(main, row, Column(main, "Listening GA"), "1/1/6,1/1/7");

                XmlNode signal = Signal(Save(main), "InternalProtocol", row);
                // The DPT is saved as a number: 2305 = 9 × 256 + 1 for DPT 9.001.
                Assert.Equal("2305", signal.SelectSingleNode("DPT").InnerText);
                Assert.Equal("1/1/5", signal.SelectSingleNode("SendingGA").InnerText);
                // Several listening addresses stay one comma-separated string.
                Assert.Equal("1/1/6,1/1/7", signal.SelectSingleNode("ListeningGA").InnerText);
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
                // Windows without an accept button are not the file dialog, so false leaves the
                // answer queued for the next window.
                if (!(dialog.AcceptButton is Button accept))
                    return false;
                // The single editable combo box is the file name box; Single throws if there are
                // none or several.
                dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                accept.PerformClick();
                return true;
            };
        }

        /// <summary>
        /// The import window opened by the main window's button, the list read from the file
        /// chosen by its ESF or ETS project button, and imported.
        /// </summary>
        private static void Import(frmMain main, string path, string browseButton)
        {
            // Three answers are queued in the order the windows appear: the import window, the
            // file dialog, then the import window once it is ready to import.
            Dialogs.Enqueue(form =>
            {
                if (!(form is frmImport))
                    return false;
                // The browse click is posted with BeginInvoke so this answer returns before the
                // file dialog opens; a direct click would block here until that dialog closed.
                form.BeginInvoke(new Action(() => Find<Button>(form, browseButton).PerformClick()));
                return true;
            });
            Dialogs.Enqueue(ChooseFile(path));
            Dialogs.Enqueue(form =>
            {
                Button import = Find<Button>(form, "b_ok");
                // b_ok stays disabled until the chosen file has been read, so false waits for a
                // later check.
                if (!import.Enabled)
                    return false;
                import.PerformClick();
                return true;
            });
            Call(main, "b_import_Click", null, EventArgs.Empty);
            Application.DoEvents();
            // All three queued answers must have been used.
            Assert.Empty(Dialogs);
            Assert.Empty(Messages);
        }

        [Fact]
        public void KnxHvacSettingsOfTheInternalTabAreSaved()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "KNX-Mitsubishi");
                Panel holder = Find<Panel>(main, "p_configInternal");
                Select(main, "tp_configTab", holder.Parent.Name);
                var form = (frmInternalKNX_HVAC)holder.Controls[0];
                // Focus moves through the controls as a user's clicks would, before the values are
                // set.
                form.tb_physicalAddress.Focus();
                form.tb_physicalAddress.Text = "1.2.3";
                form.cb_opModeBaseDPT.Focus();
                Application.DoEvents();
                // The combo indexes are the enum values, so the items must follow the enum order.
                form.cb_opModeBaseDPT.SelectedIndex = (int)Base_Dpt_Hvac.DPT_5X;
                // The check boxes are toggled rather than set, so the change shows whatever the
                // template's default is.
                form.cb_opModeBitStatus.Checked = !form.cb_opModeBitStatus.Checked;
                form.cb_fanSpeedDPT.SelectedIndex = (int)DptFanSpeed.DPT_VALUE2;
                form.cb_fanSpeedAutoEnabled.Checked = !form.cb_fanSpeedAutoEnabled.Checked;
                form.cb_tempSensorEnabled.Checked = true;

                XmlNode knx = Save(main).SelectSingleNode("Project/InternalProtocol");
                // The dotted address is saved as one number: 1 × 4096 + 2 × 256 + 3 = 4611 for
                // 1.2.3.
                Assert.Equal("4611", knx.SelectSingleNode("PhysicalAddress").InnerText);
                Assert.Equal(((int)Base_Dpt_Hvac.DPT_5X).ToString(), ((XmlElement)knx.SelectSingleNode("HVAC/OperatingMode")).GetAttribute("Dpt"));
                Assert.Equal(((int)DptFanSpeed.DPT_VALUE2).ToString(), ((XmlElement)knx.SelectSingleNode("HVAC/FanSpeed")).GetAttribute("Dpt"));
                Assert.Equal("True", ((XmlElement)knx.SelectSingleNode("HVAC/TempSensor")).GetAttribute("Enabled"));
            });
        }

        /// <summary>
        /// The button of a sending address cell numbers the selected sending addresses, on the
        /// internal KNX side of KNX-BACnet and the external one of Modbus-KNX; the edited cell
        /// keeps its new address when its edit ends.
        /// </summary>
        [Theory]
        [InlineData("KNX-BACnet", "InternalProtocol")]
        [InlineData("Modbus-KNX", "ExternalProtocol")]
        public void SendingAddressButtonNumbersTheSelectedAddresses(string template, string side)
        {
            WithMainWindow(main =>
            {
                NewProject(main, template);
                Select(main, "tp_signalsTab");
                AddRows(main, 3);
                DataGridView grid = Grid(main);
                int column = Column(main, "Sending GA");
                int last = grid.Rows.Count - 1;
                // The last row becomes the current cell and row last − 2 is also selected, while
                // the row between them is not. The numbering therefore covers two cells.
                grid.CurrentCell = grid.Rows[last].Cells[column];
                grid.Rows[last - 2].Cells[column].Selected = true;
                // BeginEdit(false) opens the cell's TextButton editor, whose button opens the
                // numbering window.
                Assert.True(grid.IsCurrentCellInEditMode || grid.BeginEdit(false));
                Dialogs.Enqueue(form =>
                {
                    if (!(form is frmAutoEnumKNX))
                        return false;
                    Find<Control>(form, "tb_startVal").Text = "2/1/10";
                    // rb_level3 chooses three-level addresses such as 2/1/10.
                    Find<RadioButton>(form, "rb_level3").Checked = true;
                    Find<Button>(form, "b_save").PerformClick();
                    return true;
                });
                ((TextButton)grid.EditingControl).PerformButtonClick();
                Assert.Empty(Dialogs);
                // Ending the edit must keep the number just given to the edited cell.
                Assert.True(grid.EndEdit());
                Assert.Empty(Messages);
                // The selected cells are numbered in row order from the start value: 2/1/10, then
                // 2/1/11.
                Assert.Equal("2/1/10", grid.Rows[last - 2].Cells[column].Value);
                Assert.Equal("2/1/11", grid.Rows[last].Cells[column].Value);

                List<string> saved = Save(main).SelectNodes("Project/" + side + "/Signals/Signal/SendingGA").Cast<XmlNode>().Select(x => x.InnerText).ToList();
                // The saved signals are indexed by the grid rows, because they are saved in the
                // grid's order.
                Assert.Equal(new[] { "2/1/10", "2/1/11" }, new[] { saved[last - 2], saved[last] });
            });
        }

        [Fact]
        public void EsfFileImportedFromTheImportWindowGivesASignalPerGroupAddress()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "Modbus-KNX");
                Select(main, "tp_signalsTab");
                Import(main, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "knx.esf"), "b_browseEsf");
                // The ESF file gives three rows, one per group address in the file.
                Assert.Equal(3, Grid(main).Rows.Count);
                XmlDocument saved = Save(main);
                Assert.Equal(new[] { "1/1/1", "1/1/2", "2/1/1" }, saved.SelectNodes("Project/ExternalProtocol/Signals/Signal/SendingGA").Cast<XmlNode>().Select(x => x.InnerText));
                // The description from the file lands on internal signal 0.
                Assert.Equal("Kitchen switch", saved.SelectSingleNode("Project/InternalProtocol/Signals/Signal[@ID='0']/Description").InnerText);
            });
        }

        [Fact]
        public void EtsProjectImportedFromTheImportWindowGivesASignalPerObject()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string archive = Path.Combine(folder, "demo.knxproj");
            // The archive is built at test time by zipping the TestData project folder.
            ZipFile.CreateFromDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "KnxProject"), archive);
            WithMainWindow(main =>
            {
                NewProject(main, "BACnet-KNX");
                Select(main, "tp_signalsTab");
                Import(main, archive, "b_browseKnxProj");
                Assert.Equal(2, Grid(main).Rows.Count);
                XmlDocument saved = Save(main);
                XmlNode signal = Signal(saved, "ExternalProtocol", 0);
                Assert.Equal("1/1/1", signal.SelectSingleNode("SendingGA").InnerText);
                // Signal 0 gets a separate listening address, 1/1/3, besides its sending one.
                Assert.Equal("1/1/3", signal.SelectSingleNode("ListeningGA").InnerText);
                Assert.Equal("2/1/1", Signal(saved, "ExternalProtocol", 1).SelectSingleNode("SendingGA").InnerText);
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AsciiKnxImportWindowOffersTheWorkbookImportOnly()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "ASCII-KNX");
                bool[] offered = null;
                // This answer records which browse buttons are visible and cancels the window.
                Dialogs.Enqueue((Form form) =>
                {
                    offered = new[] { "b_browse", "b_browseEsf", "b_browseKnxProj" }.Select(b => Find<Button>(form, b).Visible).ToArray();
                    Find<Button>(form, "b_cancel").PerformClick();
                });
                Call(main, "b_import_Click", null, EventArgs.Empty);
                // Only the workbook browse button is offered; the ESF and KNX project buttons are
                // hidden.
                Assert.Equal(new[] { true, false, false }, offered);
            });
        }
    }
}
