/*
 * Checks the shared helper library through xUnit facts. WinForms controls are driven either by
 * direct calls or by shown forms pumped with Application.DoEvents, and protected mouse handlers
 * are reached through FormDriver. Conversion, byte-layout and math helpers are checked against
 * hand-worked values. Project-file and dialog helpers are checked by round-tripping through the
 * temp folder and a background thread. The facts share no fields, and each one disposes the forms
 * and controls it builds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using Xunit;

namespace QuameTix.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void NumericBoxTakesOnlyNumbersThatFitItsLimits()
        {
            // Minimum 10 with no decimals: AcceptsText judges text still being typed, so "2"
            // passes although it is below Minimum, while "256" already exceeds Maximum and no
            // further digit could bring it back.
            using (var box = new NumericBoxEx { Minimum = 10, Maximum = 255, DecimalPlaces = 0 })
            {
                Assert.True(box.AcceptsText("2"));      // below Minimum while still being typed
                Assert.True(box.AcceptsText("255"));
                Assert.False(box.AcceptsText("256"));
                Assert.False(box.AcceptsText("-1"));    // no sign with a positive Minimum
                Assert.False(box.AcceptsText("1a"));
                // A trailing decimal separator is refused because DecimalPlaces is 0; the
                // separator is read from the current culture so the check holds under any locale.
                Assert.False(box.AcceptsText("12" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
            }
            // A negative Minimum admits a lone "-" as the start of a number; with one decimal
            // place "-49.5" fits.
            using (var box = new NumericBoxEx { Minimum = -50, Maximum = 50, DecimalPlaces = 1 })
            {
                string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                Assert.True(box.AcceptsText("-"));
                Assert.True(box.AcceptsText("-49" + sep + "5"));
                Assert.False(box.AcceptsText("-51"));
                Assert.False(box.AcceptsText("1" + sep + "25"));   // two decimals, one allowed
            }
        }

        [Fact]
        public void TriStateTreeCascadesDownAndShowsMixedParents()
        {
            using (var tree = new TriStateTreeView())
            {
                TreeNode root = tree.Nodes.Add("root");
                TreeNode a = root.Nodes.Add("a");
                TreeNode b = root.Nodes.Add("b");
                TreeNode b1 = b.Nodes.Add("b1");
                // AfterCheck records the order in which nodes change, so the next assertion shows
                // the cascade runs parent first, then depth-first through each child's subtree.
                var order = new List<string>();
                tree.AfterCheck += (s, e) => order.Add(e.Node.Text);

                tree.SetChecked(root, TriStateTreeView.CheckState.Checked);
                Assert.Equal(new[] { "root", "a", "b", "b1" }, order);
                Assert.True(b1.Checked);

                // Unchecking one of root's two children leaves root Mixed, yet TreeNode.Checked
                // reads false for it, so Checked alone cannot tell Mixed from Unchecked.
                tree.SetChecked(a, TriStateTreeView.CheckState.Unchecked);
                Assert.Equal(TriStateTreeView.CheckState.Mixed, tree.GetChecked(root));
                Assert.False(root.Checked);

                b1.Checked = false;   // a change made outside SetChecked spreads too
                // b's only child is now unchecked, so b becomes Unchecked, and with a also
                // unchecked, root falls from Mixed to Unchecked.
                Assert.Equal(TriStateTreeView.CheckState.Unchecked, tree.GetChecked(b));
                Assert.Equal(TriStateTreeView.CheckState.Unchecked, tree.GetChecked(root));

                // Root is expanded so that a is laid out with real Bounds to aim at; the click
                // goes through FormDriver to the protected handlers, since a test has no real
                // mouse.
                root.Expand();
                tree.SelectedNode = a;
                tree.SelectedNodes.Clear();   // as a delete leaves it
                // The point is 2 pixels inside a's bounds, so the hit lands on a itself.
                var click = new MouseEventArgs(MouseButtons.Left, 1, a.Bounds.X + 2, a.Bounds.Y + 2, 0);
                FormDriver.Call(tree, "OnMouseDown", click);
                FormDriver.Call(tree, "OnMouseUp", click);
                Assert.Equal(new[] { a }, tree.SelectedNodes);   // a click on the selected node selects it again
            }
        }

        [Fact]
        public void TextButtonCellTakesTheTextItsDialogHandlerGives()
        {
            using (var form = new Form())
            {
                // With AllowUserToAddRows off, the only row is the one added below, at index 0.
                var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
                grid.Columns.Add(new DataGridViewTextButtonColumn { Name = "conv" });
                form.Controls.Add(grid);
                form.Show();
                var cell = new DataGridViewTextButtonCell { Value = "-" };
                string seen = null;
                // The handler receives the cell's current text in e.Text, writes a replacement and
                // sets Handled; the asserts after EndEdit check that the replacement reached the
                // cell's Value.
                cell.ButtonClickHandler = (o, e) =>
                {
                    seen = e.Text;
                    // The sender's grandparent is the grid, so the sender sits two levels inside
                    // the editing control's parent chain.
                    Assert.IsType<DataGridView>(((Control)o).Parent.Parent);
                    e.Text = "Enabled";
                    e.Handled = true;
                };
                var row = new DataGridViewRow();
                row.Cells.Add(cell);
                grid.Rows.Add(row);

                // Making the cell current and calling BeginEdit(false) puts a TextButton in place
                // as the editing control, whose button is then pressed directly.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.True(grid.BeginEdit(false));
                ((TextButton)grid.EditingControl).PerformButtonClick();
                // EndEdit commits the editing control's text back to the cell, which is why Value
                // is read only after it.
                grid.EndEdit();

                Assert.Equal("-", seen);
                Assert.Equal("Enabled", grid.Rows[0].Cells[0].Value);
            }
        }

        [Fact]
        public void GatewayFieldsAndAddressesConvert()
        {
            // The bracketed value is taken whole, so brackets nested inside it are kept:
            // "DESC[a[b]]" gives "a[b]".
            Assert.Equal("12", TypeUtils.ParseParameter("ADDRESS[12]"));
            Assert.Equal("a[b]", TypeUtils.ParseParameter("DESC[a[b]]"));

            // Four address bytes followed by the port as two high-first bytes: 192, 168, 1, 10 are
            // C0 A8 01 0A and 47808 is 0xBAC0, six bytes in all.
            byte[] mac = TypeUtils.IpPortToByteArray("192.168.1.10", 47808);
            Assert.Equal("C0A8010ABAC0", TypeUtils.ByteArrayToString(mac));
            // The six-byte hex string parses back to the same address and port.
            Assert.True(TypeUtils.ConvertHexStringToIPPort("C0A8010ABAC0", out string ip, out ushort port));
            Assert.Equal("192.168.1.10", ip);
            Assert.Equal(47808, port);
            Assert.False(TypeUtils.ConvertHexStringToIPPort("0A", out ip, out port));   // an MS/TP MAC
            // An odd number of hex digits cannot form whole bytes, so it is rejected.
            Assert.False(TypeUtils.IsValidHexByteArray("0A1"));

            // With no port in the text, the supplied default of 23 is used.
            Assert.True(TypeUtils.ConvertStringToIPPort("10.0.0.5", out string address, out int tcpPort, 23));
            Assert.Equal(23, tcpPort);
            // ConvertIPPortToString's output parses back to the same address and port.
            Assert.True(TypeUtils.ConvertStringToIPPort(TypeUtils.ConvertIPPortToString("10.0.0.5", 5000), out address, out tcpPort, 23));
            Assert.Equal("10.0.0.5", address);
            Assert.Equal(5000, tcpPort);
            // 70000 is above the 16-bit port range, so parsing fails.
            Assert.False(TypeUtils.ConvertStringToIPPort("10.0.0.5:70000", out address, out tcpPort, 23));

            // Byte limits count UTF-8 bytes and never split a character.
            Assert.Equal("ab\u00e9", TypeUtils.GetStringWithTruncate("ab\u00e9\u00e9", 5));
            // é takes two UTF-8 bytes: "ab" plus one é is 4 bytes, and a second é would make 6,
            // over the limit of 5, so it is dropped whole; three é are 6 bytes, too long for 5.
            Assert.False("\u00e9\u00e9\u00e9".CheckByteLength(5));
            // An integer equal to the maximum passes, while a float just above the maximum fails.
            Assert.True(TypeUtils.CheckInteger("5", out int v, 0, 5));
            Assert.False(TypeUtils.CheckFloat("86.5", out float f, 60.8f, 86.0f));
        }

        [Fact]
        public void ExternalIdsAreWrittenBigEndianAndLinkTableIdsMarked()
        {
            // 300 is 0x012C, written high byte first; short.MinValue gives 0x80 0x00, its
            // two's-complement pattern; a link-table id puts LINK_TABLE_MARK before the same
            // two-byte form.
            Assert.Equal(new byte[] { 0x01, 0x2C }, JalvirixBinaryOps.GetExternalIdBytes(300, false));
            Assert.Equal(new byte[] { 0x80, 0x00 }, JalvirixBinaryOps.GetExternalIdBytes(short.MinValue, false));
            Assert.Equal(new byte[] { JalvirixBinaryOps.LINK_TABLE_MARK, 0x00, 0x05 }, JalvirixBinaryOps.GetExternalIdBytes(5, true));
        }

        [Fact]
        public void CalibrationLineAndLightLevelsFollowTheirCurves()
        {
            // The points (0,5), (10,25) and (20,45) lie exactly on y = 2x + 5, so slope 2,
            // intercept 5 and r² 1 are expected to six decimals.
            Assert.True(JalvirixMath.LinearRegression(new double[] { 0, 10, 20 }, new double[] { 5, 25, 45 }, out double r2, out double intercept, out double slope));
            Assert.Equal(2, slope, 6);
            Assert.Equal(5, intercept, 6);
            Assert.Equal(1, r2, 6);
            // Two equal x values leave no spread in x, so no line can be fitted and the call
            // returns false.
            Assert.False(JalvirixMath.LinearRegression(new double[] { 3, 3 }, new double[] { 1, 2 }, out r2, out intercept, out slope));

            // Passing true maps a 0..254 level onto the 0..100 scale (254 gives 100, 1 gives 0.1,
            // 0 stays 0), and passing false maps back, so 170 survives the round trip; inverted
            // stays false for these ranges.
            bool inverted = false;
            Assert.Equal(100, JalvirixMath.ApplyLogarithmicScale(254, 0, 100, 0, 254, ref inverted, true), 6);
            Assert.Equal(0.1, JalvirixMath.ApplyLogarithmicScale(1, 0, 100, 0, 254, ref inverted, true), 6);
            Assert.Equal(0, JalvirixMath.ApplyLogarithmicScale(0, 0, 100, 0, 254, ref inverted, true));
            Assert.Equal(170, JalvirixMath.ApplyLogarithmicScale(JalvirixMath.ApplyLogarithmicScale(170, 0, 100, 0, 254, ref inverted, true), 0, 100, 0, 254, ref inverted, false), 6);
            Assert.False(inverted);

            // The result snaps to a multiple of 50, with the halfway value rounding up: 74 gives
            // 50 and 75 gives 100.
            Assert.Equal(50m, JalvirixMath.RoundOff(74, 50));
            Assert.Equal(100m, JalvirixMath.RoundOff(75, 50));
        }

        [Fact]
        public void DiscoveryAnswerFillsTheDeviceOnce()
        {
            // The answer's lines arrive joined, the closing END included.
            string info = "gatewayName=GW1;serialNumber=000000001;appName=IBOX-BAC-KNX;appVersion=1.0.0.0;macAddress=02:00:00:00:00:01;ip=127.0.0.1;port=5000;isSwap=1;END";
            // The key=value pairs fill the device's fields, with isSwap=1 read as true; column 2
            // of ReturnCellValue gives the app name, and column 3 gives "-" for this answer.
            var device = new DiscoveredDevice();
            DeviceUtils.ExtractRelevantInformation(ref device, info);
            Assert.Equal("GW1", device.gatewayName);
            Assert.Equal("1.0.0.0", device.appVersion);
            Assert.True(device.isSwap);
            Assert.Equal("IBOX-BAC-KNX", DeviceUtils.ReturnCellValue(2, device));
            Assert.Equal("-", DeviceUtils.ReturnCellValue(3, device));

            // A second device parsed from the same answer is found in a list that already holds
            // the first.
            var again = new DiscoveredDevice();
            DeviceUtils.ExtractRelevantInformation(ref again, info);
            Assert.True(DeviceUtils.DeviceAlreadyDiscovered(again, new List<DiscoveredDevice> { device }));
        }

        [Fact]
        public void CompleteFileGivesBackItsConfigurationAndProject()
        {
            // A real file is compressed under a different stored name and then deleted, so later
            // reads must come from the extracted copy.
            string projectPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "utils_test_project.dimaps");
            System.IO.File.WriteAllText(projectPath, "<Project Name=\"P\" />");
            byte[] zip = JalvirixXBL.CompressProjectFile(projectPath, "received.dimaps");
            System.IO.File.Delete(projectPath);

            // A configuration as GenerateXBLFile starts it: its own length, then the general node.
            byte[] general = XBLParser.Serialize(new XblNode(JalvirixXBL.TAG_GENERAL, 3, new byte[] { 1, 2, 3 }, false));
            // The length node's last byte holds 6 plus the general node's serialized size, which
            // lets the configuration be cut back out of the joined bytes exactly.
            byte[] length = XBLParser.Serialize(new XblNode(JalvirixXBL.TAG_LENGTH, 4, new byte[] { 0, 0, 0, (byte)(6 + general.Length) }, false));
            byte[] xbl = length.Concat(general).ToArray();

            // The same configuration and zip are joined once with no gap and once with
            // HEADER_LENGTH zero bytes between them; ExtractProjectData is told the gap, and both
            // layouts must yield the same data.
            foreach (int header in new[] { 0, ProjectUtils.HEADER_LENGTH })   // sent over TCP / kept on USB
            {
                byte[] complete = xbl.Concat(new byte[header]).Concat(zip).ToArray();
                Assert.Equal(xbl, ProjectUtils.ExtractXBLDataFromComplete(complete));
                byte[] project = ProjectUtils.ExtractProjectData(complete, header);
                string saved = "";
                // The unzipped project is written to disk and its path returned through ref; the
                // file name comes from the name stored in the zip, not from the source file's
                // name.
                Assert.True(ProjectUtils.SaveProjectFileData(project, ref saved));
                Assert.Equal("received.dimaps", System.IO.Path.GetFileName(saved));
                Assert.Equal("<Project Name=\"P\" />", System.IO.File.ReadAllText(saved));
            }
            // Three bytes that are not a zip make the save return false.
            Assert.False(ProjectUtils.SaveProjectFileData(new byte[] { 1, 2, 3 }, ref projectPath));
        }

        [Fact]
        public void FormChangesAreReportedByTheInputThatChanged()
        {
            using (var form = new Form())
            {
                var panel = new Panel();
                var number = new NumericBoxEx { Name = "nb_port", Maximum = 100 };
                var text = new MetroFramework.Controls.MetroTextBox { Name = "tb_name" };
                var check = new CheckBox { Name = "cb_enabled" };
                var label = new Label { Name = "l_title" };
                panel.Controls.AddRange(new Control[] { number, text, check, label });
                form.Controls.Add(panel);
                var senders = new List<string>();
                // The inputs inside the panel are hooked through the form; the label's change is
                // not reported, and the list keeps the order in which changes happened.
                CommonUtils.EventsChangedOnForm(form, (s, e) => senders.Add(((Control)s).Name));

                number.Value = 5;
                text.Text = "GW";
                check.Checked = true;
                label.Text = "not an input";
                Assert.Equal(new[] { "nb_port", "tb_name", "cb_enabled" }, senders);
            }
        }

        [Fact]
        public void DatePickerPopupWritesTheChosenDatePattern()
        {
            using (var form = new Form())
            {
                // The text is a slash-separated pattern; after the popup is opened and saved
                // unchanged, the first three parts come back as they were and the fourth is an
                // English day name.
                var picker = new QuameTix.Forms.Controls.DatePicker.AdvancedDatePicker { Text = "Last Day/Odd/*/Monday" };
                form.Controls.Add(picker);
                form.Show();
                // The picker's first Button child opens the popup; DoEvents then pumps messages so
                // the popup can load before Save is pressed, and close afterwards.
                picker.Controls.OfType<Button>().First().PerformClick();
                var popup = Application.OpenForms.OfType<QuameTix.Forms.Controls.DatePicker.frmDatePicker>().Single();
                Application.DoEvents();
                popup.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                Application.DoEvents();

                string[] parts = picker.Text.Split('/');
                Assert.Equal(new[] { "Last Day", "Odd", "*" }, parts.Take(3));
                Assert.Contains(parts[3], System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.DayNames);
            }
        }

        [Fact]
        public void DatePickerPopupOpensOnAnEmptyText()
        {
            using (var form = new Form())
            {
                var picker = new QuameTix.Forms.Controls.DatePicker.AdvancedDatePicker();
                form.Controls.Add(picker);
                form.Show();
                picker.Controls.OfType<Button>().First().PerformClick();
                var popup = Application.OpenForms.OfType<QuameTix.Forms.Controls.DatePicker.frmDatePicker>().Single();
                Application.DoEvents();
                popup.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                Application.DoEvents();

                // With empty text the popup starts from today, so the saved text begins with
                // day/month/year; Join's trailing empty string adds the slash after the year.
                Assert.StartsWith(string.Join("/", System.DateTime.Today.Day, System.DateTime.Today.Month, System.DateTime.Today.Year, ""), picker.Text);
            }
        }

        [Fact]
        public void SaveDialogAskedFromAnotherThreadIsShownOnTheMainWindowsThread()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Received.dimaps");
            using (var main = new Form())
            using (var timer = new Timer { Interval = 50 })
            {
                main.Show();
                bool? onMainThread = null;
                // The timer ticks on the main thread, watching for a visible modal form named
                // DialogForm; the null check makes it record the thread and fill in the path only
                // once.
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f.GetType().Name == "DialogForm");
                    if (dialog != null && onMainThread == null)
                    {
                        // InvokeRequired being false means the dialog belongs to the thread
                        // running this timer, the main window's thread.
                        onMainThread = !dialog.InvokeRequired;
                        MainWindowGatewayTests.ChooseFile(dialog, path);
                    }
                };
                timer.Start();
                string chosen = null;
                // As a gateway's reader thread asks for it once a project has been received.
                var reader = new System.Threading.Thread(() => chosen = FileUtils.SaveFileDialog("", "", "Save file", "new_project", true)) { IsBackground = true };
                reader.Start();
                FormDriver.WaitFor(() => !reader.IsAlive);
                Assert.True(onMainThread);
                Assert.Equal(path, chosen);
            }
        }
    }
}
