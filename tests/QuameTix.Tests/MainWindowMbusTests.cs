using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GatewayStandIn;
using JalvirixComm;
using QuameTix.Projects;
using QuameTix.Protocols.MBUS.External;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The discovery of M-Bus meters run from the main window: a new project from its template,
    /// connected over TCP to the gateway stand-in, the meters tab's scan button and its window.
    /// </summary>
    public class MainWindowMbusTests
    {
        private static void WaitFor(Func<bool> done, int timeoutMs = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done(), string.Join(" | ", Messages));
        }

        private static readonly List<string> Messages = new List<string>();

        // A scan's 500 ms timeout thread touches its window when it ends: the window stays open until then.
        private static bool ScanTimeoutRunning(Form form)
        {
            Thread timeout = Field<Thread>(form, "scanningTimeout");
            return timeout != null && timeout.IsAlive;
        }

        // The reader thread enables Save and then shows the end of the scan on the window: the window
        // is closed only after that, or the reader's call on the closed window is taken by the
        // connection as its loss (and the connection is closed).
        private static bool Finished(Form form)
        {
            return Find<Button>(form, "b_save").Enabled && Find<Label>(form, "l_scanInfo").Text == "Scan Finished";
        }

        [Fact]
        public void MetersDiscoveredThroughTheMainWindowsGatewayAreAddedToTheProjectAndSaved()
        {
            Messages.Clear();
            string devices = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            Gateway gateway = null;
            var main = new frmMain();
            Form discover = null;
            bool ended = false;
            string failed = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                DateTime end = DateTime.MaxValue;
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        Messages.Add((string)Field<object>(box, "msgbox_text"));
                        box.DialogResult = DialogResult.Yes;
                    }
                    var form = Application.OpenForms.OfType<frmDiscoverMbus>().FirstOrDefault(f => f.Visible);
                    if (form == null || ended)
                        return;
                    if (discover == null)
                    {
                        // A primary scan of both rates, as the user chooses it.
                        discover = form;
                        end = DateTime.Now.AddSeconds(15);
                        Find<RadioButton>(form, "rb_primary").Checked = true;
                        Find<CheckBox>(form, "cb_baudrate9600").Checked = true;
                        Find<Button>(form, "b_scanStart").PerformClick();
                    }
                    else if (!ScanTimeoutRunning(form) && (Finished(form) || DateTime.Now > end))
                    {
                        // The save warns that the meters answer at different rates (answered above).
                        ended = true;
                        // Clicked after this tick, whose timer does not tick again until it returns.
                        if (Finished(form))
                            form.BeginInvoke(new Action(Find<Button>(form, "b_save").PerformClick));
                        else
                        {
                            failed = "the scan did not end";
                            form.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    main.Show();
                    Application.DoEvents();
                    Call(main, "ForceCreateNewProject", EditionTemplate("KNX-MBus"));
                    Assert.Empty(Messages);
                    ProjectKnxMbus project = Assert.IsType<ProjectKnxMbus>(Field<Project>(main, "mProject"));

                    // The gateway stand-in runs the application of the project's pair.
                    string app = "appName=" + project.CompatibilityID.ToString().Replace('_', '-') + ";";
                    File.WriteAllText(devices, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")).Replace("appName=IBOX-BAC-KNX;", app));
                    gateway = new Gateway(0, devices, "");
                    gateway.Start();
                    Find<RadioButton>(main, "rb_connectionIP").Checked = true;
                    Find<Control>(main, "tb_connectionDevice").Text = "127.0.0.1:" + gateway.Port;
                    Find<Control>(main, "tb_connectionPwd").Text = "";
                    Call(main, "b_connect_Click", null, EventArgs.Empty);
                    var meters = (frmExternalMbus)Find<Panel>(main, "p_configExternal").Controls[0];
                    WaitFor(() => Field<V6CommObject>(main, "_mComm").Connected && Field<V6CommObject>(meters, "_mComm") != null);

                    Call(meters, "b_scanDevices_Click", null, EventArgs.Empty);
                    Assert.Null(failed);
                    Assert.Equal(DialogResult.OK, discover.DialogResult);
                    Assert.Equal(new[] { "Meter_1", "Meter_5", "Meter_9" }, meters.tv_devices.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                    string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
                    main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
                    Assert.True((bool)Call(main, "SaveConfiguration"));
                    var saved = new XmlDocument();
                    saved.Load(path);
                    File.Delete(path);
                    Assert.Equal(new[] { "Meter_1", "Meter_5", "Meter_9" }, saved.SelectNodes("Project/ExternalProtocol/Devices/*").Cast<XmlElement>().Select(d => d.GetAttribute("Name")));
                }
                finally
                {
                    timer.Stop();
                    CloseMainWindow(main);
                    gateway?.Stop();
                    File.Delete(devices);
                }
            }
        }
    }
}
