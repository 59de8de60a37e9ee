using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuameTix.Projects;
using QuameTix.Protocols.MD;
using QuameTix.Protocols.MD.Models;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The Midea bus page run from the main window: a new project of the wizard's template, its
    /// line's unit table, the signals its units make, the project saved and opened again.
    /// </summary>
    public class MainWindowMdTests
    {
        /// <summary>
        /// The main window, shown, with a new project of the named template (opened as the wizard's
        /// Next button does).
        /// </summary>
        private static void WithNewProject(string template, Action<frmMain> job)
        {
            WithMainWindow(main =>
            {
                Call(main, "ForceCreateNewProject", EditionTemplate(template));
                Assert.Empty(Messages);
                job(main);
            });
        }

        /// <summary>The configuration tab's bus page, shown.</summary>
        private static frmExternalMD MdTab(frmMain main)
        {
            Field<TabControl>(main, "ct_mainControlTab").SelectedTab = Field<TabPage>(main, "tp_configTab");
            Field<TabControl>(main, "ct_configControlTab").SelectedTab = Field<TabPage>(main, "tabPage7");
            Application.DoEvents();
            return (frmExternalMD)Find<Panel>(main, "p_configExternal").Controls[0];
        }

        /// <summary>Types a value in a cell of the unit table and leaves the cell, as a user does.</summary>
        private static void Edit(DataGridView grid, int column, int row, object value)
        {
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            if (grid.EditingControl != null)
                grid.EditingControl.Text = (string)value;
            else
            {
                ((IDataGridViewEditingCell)grid.CurrentCell).EditingCellFormattedValue = value;
                grid.NotifyCurrentCellDirty(true);
            }
            grid.CurrentCell = grid[column == 3 ? 1 : 3, row];
        }

        [Fact]
        public void MideaLineUnitTableShowsOnOpeningAndItsEditsMakeTheSignalsAndAreSaved()
        {
            WithNewProject("BACnet-Midea", main =>
            {
                ProjectBACnetMD project = Assert.IsType<ProjectBACnetMD>(Field<Project>(main, "mProject"));
                // The page selects its only line on loading, which shows the line's unit table and
                // its discovery button.
                Assert.True(Find<Panel>(MdTab(main), "p_line").Visible);
                DataGridView units = MdTab(main).dgv_units;
                Assert.Equal(64, units.RowCount);
                int signals = project.mInternal.BacObjects.Count;

                Edit(units, 0, 2, true);
                Edit(units, 1, 2, "7");
                Edit(units, 3, 2, "Office");
                // Mono raises CellValidated before it stores the cell's new value: the row's last
                // edit is read when the user goes on to another unit.
                units.CurrentCell = units[1, 0];
                MdUnit unit = project.mExternal._linesList[0].UnitsList[2];
                Assert.Equal("True 6 Office", unit.Enabled + " " + unit.IUAddress + " " + unit.Description);
                Assert.True(project.mInternal.BacObjects.Count > signals);
                Assert.Equal(project.mInternal.BacObjects.Count, Find<DataGridView>(main, "dgv_signals").RowCount);

                // The file is saved with no edition code (the pair's is the standard one, which
                // this edition does not open), so that every edition opens it again.
                project.OemCodes.Clear();
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
                main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
                Assert.True((bool)Call(main, "SaveConfiguration"));
                Call(main, "LoadProjectOnInit", path, false);
                File.Delete(path);
                Assert.Empty(Messages);
                units = MdTab(main).dgv_units;
                Assert.Equal(new object[] { true, "7", "Office" }, new[] { 0, 1, 3 }.Select(c => units[c, 2].Value));
                Assert.Equal(project.mInternal.BacObjects.Count, ((ProjectBACnetMD)Field<Project>(main, "mProject")).mInternal.BacObjects.Count);
            });
        }
    }
}
