using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Common_classes.Models;
using QuameTix.Forms.Controls;
using Xunit;

namespace QuameTix.Tests
{
    public class DiagnosticTests
    {
        [Fact]
        public void FilterShowsOnlyTheMatchingLines()
        {
            using (var list = new DiagnosticListBox())
            {
                list.AddNewItemToListBox(Tuple.Create("1FV:CMD:OK", MessageCategory.MSG_RX), true);
                list.AddNewItemToListBox(Tuple.Create("INFO?", MessageCategory.MSG_TX), true);

                ConfigureFilter(list, "cmd:ok", false);
                Assert.Equal(new[] { "1FV:CMD:OK" }, Lines(list));

                list.AddNewItemToListBox(Tuple.Create("1MD:CMD:OK", MessageCategory.MSG_RX), false);
                list.AddNewItemToListBox(Tuple.Create("END", MessageCategory.MSG_RX), false);
                Assert.Equal(new[] { "1FV:CMD:OK", "1MD:CMD:OK" }, Lines(list));

                ConfigureFilter(list, "^INFO", true);
                Assert.Equal(new[] { "INFO?" }, Lines(list));
            }
        }

        [Fact]
        public void ConsoleLinesGoToTheLogFileWithTheirDirection()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            var log = new JalvirixCommLog(folder, "project.ibox", "BACnet", "KNX");
            using (var console = new frmDiagnosticConsole(log))
            {
                console.WriteInformation("before", true);
                console.EnableLogs();
                console.WriteInformation("INFO?", true);
                console.WriteInformation("END", false);
                for (int i = 0; i < 50 && !File.Exists(Path.Combine(folder, "project_comm.log")); i++)
                    System.Threading.Thread.Sleep(100);
                console.DisableLogs();
                console.WriteInformation("after", false);
            }

            string[] lines = File.ReadAllLines(Path.Combine(folder, "project_comm.log"));
            Directory.Delete(folder, true);
            Assert.Equal(new[] { "[Console] MSG_TX ----LOG ENABLED----", "[Console] MSG_TX INFO?", "[Console] MSG_RX END" },
                lines.Select(l => l.Substring(l.IndexOf('['))));
        }

        private static IEnumerable<string> Lines(ListBox list)
        {
            return list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>Opens the list's filter dialog from its context menu and fills it in.</summary>
        private static void ConfigureFilter(DiagnosticListBox list, string text, bool regex)
        {
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<frmFilterConfiguration>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    timer.Stop();
                    var controls = dialog.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).ToList();
                    controls.OfType<TextBox>().Single().Text = text;
                    controls.OfType<CheckBox>().Single().Checked = true;
                    controls.OfType<RadioButton>().Single(r => r.Text == "Show only them").Checked = true;
                    controls.OfType<RadioButton>().Single(r => r.Text == (regex ? "Regular expression" : "Plain text")).Checked = true;
                    controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                };
                timer.Start();
                list.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Filter configuration").PerformClick();
            }
        }
    }
}
