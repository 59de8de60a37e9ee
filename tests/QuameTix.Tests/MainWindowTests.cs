using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using GatewayStandIn;
using JalvirixComm;
using QuameTix.Enums;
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
    
        [Fact]
        public void ConversionsWindowAddsAFilterAndAnOperationToTheProjectLists()
        {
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
        public void UsbSettingsWindowSavesTheEditedSettingsAndShowsVerboseOnlyInSupportModes()
        {
            var usb = new UsbConfig { getLogEnabled = true, commsEnabled = false, debugLevel = 1, verboseLevel = 0 };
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
            var gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "secret");
            gateway.Start();
            var comm = new V6CommObject();
            try
            {
                var established = new ManualResetEventSlim();
                var sent = new ManualResetEventSlim();
                comm.ConnectionStablished += (s, e) => established.Set();
                comm.CompleteSentOK += (s, e) => sent.Set();
                comm.ConnectIPTCP(IPAddress.Loopback.ToString(), gateway.Port, "secret", out _);
                Assert.True(established.Wait(5000));
                string projectFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ibox");
                File.WriteAllText(projectFile, "<Project ProjectName=\"received\" />");
                byte[] xbl = XBLParser.Serialize(new XblNode(JalvirixXBL.TAG_LENGTH, 4, new byte[] { 0, 0, 0, 6 }));
                byte[] zip = JalvirixXBL.CompressProjectFile(projectFile, "received.ibox");
                comm.SendCompleteFile(xbl.Concat(zip).ToArray(), "name", "description", zip.Length);
                Assert.True(sent.Wait(5000));
                File.Delete(projectFile);

                using (var form = new frmReceive(comm))
                {
                    form.Show();
                    var watch = Stopwatch.StartNew();
                    while (form.DialogResult != DialogResult.OK && watch.ElapsedMilliseconds < 5000)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    Assert.Equal("<Project ProjectName=\"received\" />", File.ReadAllText(form.projectPath));
                    Assert.Equal(xbl, File.ReadAllBytes(form.xblPath));
                }
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }
    }
}
