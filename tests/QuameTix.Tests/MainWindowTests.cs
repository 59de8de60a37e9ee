using System.Windows.Forms;
using QuameTix.Projects;
using Xunit;

namespace QuameTix.Tests
{
    public class MainWindowTests
    {
        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void ExtraProtocolWindowReturnsTheChosenProtocol()
        {
            using (var form = new frmExtraProtocol(Extra_Protocol.NONE))
            {
                form.Show();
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
                Find<RadioButton>(form, "rb_layout3").Checked = true;
                Find<Button>(form, "b_save").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("layout_3.xml", form.DiagLayout);
            }
        }

        [Fact]
        public void AboutAndTestVersionWindowsShowTheRunningVersion()
        {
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
    }
}
