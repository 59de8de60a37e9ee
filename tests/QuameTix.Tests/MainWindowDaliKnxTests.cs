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
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.DALI.Inputs;
using Xunit;
using static QuameTix.Tests.FormDriver;

namespace QuameTix.Tests
{
    /// <summary>
    /// The DALI and KNX jobs run from the main window: a new project of the wizard's template, its
    /// tabs and windows, the project saved and opened again.
    /// </summary>
    public class MainWindowDaliKnxTests
    {
        private static readonly List<string> Messages = new List<string>();
        private static readonly Queue<Action<Form>> Dialogs = new Queue<Action<Form>>();

        /// <summary>
        /// The main window, shown. A message box that opens meanwhile is answered Yes and its text
        /// kept in Messages; any other modal window gets the next filler of Dialogs, or with none
        /// left is cancelled and named in Messages.
        /// </summary>
        private static void WithMainWindow(Action<frmMain> job)
        {
            Messages.Clear();
            Dialogs.Clear();
            var main = new frmMain();
            var handled = new HashSet<Form>();
            bool closing = false;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !handled.Contains(f)).ToList())
                    {
                        handled.Add(box);
                        if (box.GetType().Name.Contains("MessageBox"))
                        {
                            Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) ?? box.Text);
                            box.DialogResult = closing ? DialogResult.No : DialogResult.Yes;
                        }
                        else if (Dialogs.Count > 0)
                        {
                            // Filled outside the tick, so that a box opening meanwhile is answered.
                            Action<Form> filler = Dialogs.Dequeue();
                            box.BeginInvoke(new Action(() => filler(box)));
                        }
                        else
                        {
                            // A window that no filler expects is cancelled and told, so that the job fails rather than hangs.
                            Messages.Add(box.GetType().Name + " " + box.Text);
                            box.DialogResult = DialogResult.Cancel;
                        }
                    }
                };
                timer.Start();
                try
                {
                    main.Show();
                    Application.DoEvents();
                    job(main);
                }
                finally
                {
                    // A project left unsaved by a failed job is not saved on closing.
                    closing = true;
                    CloseMainWindow(main);
                }
            }
        }

        /// <summary>
        /// New project with the named template, by the same steps as the wizard's Next button (the
        /// wizard finds its templates beside the entry assembly, which a test host does not have).
        /// </summary>
        private static GalneVan NewProject(frmMain main, string template)
        {
            Call(main, "ForceCreateNewProject", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", template + ".tmpl"));
            Assert.Empty(Messages);
            Assert.True(Find<Control>(main, "ct_mainControlTab").Visible);
            return Field<GalneVan>(main, "mProject");
        }

        /// <summary>Saves the open project under a new path and opens that file again in the window.</summary>
        private static string SaveAndReopen(frmMain main)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
            Assert.True((bool)Call(main, "SaveConfiguration"));
            Call(main, "LoadProjectOnInit", path, false);
            Assert.Empty(Messages);
            return path;
        }

        private static frmExternalDali DaliTab(frmMain main)
        {
            return (frmExternalDali)Find<Panel>(main, "p_configExternal").Controls[0];
        }

        [Fact]
        public void BacnetDaliProjectListsItsEcgsAndReopensWithThem()
        {
            WithMainWindow(main =>
            {
                NewProject(main, "BACnet-DALI");
                frmExternalDali form = DaliTab(main);
                form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[0];
                Call(form, "b_addECG_Click", form, EventArgs.Empty);
                int ecgs = form.tv_devices.Nodes[0].Nodes[0].Nodes.Count;
                Assert.True(ecgs > 0);
                int rows = Find<DataGridView>(main, "dgv_signals").Rows.Count;
                Assert.True(rows > 0);
                string path = SaveAndReopen(main);
                form = DaliTab(main);
                Assert.Equal(ecgs, form.tv_devices.Nodes[0].Nodes[0].Nodes.Count);
                Assert.Equal(rows, Find<DataGridView>(main, "dgv_signals").Rows.Count);
                File.Delete(path);
            });
        }

        [Fact]
        public void BacnetDaliProjectScansTheGatewaysEcgsFromTheDaliTab()
        {
            // The stand-in runs the pair's application, which the main window checks on connecting.
            string devices = Path.GetTempFileName();
            File.WriteAllText(devices, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")).Replace("appName=IBOX-BAC-KNX", "appName=SCY-1DALI"));
            Gateway gateway = new Gateway(0, devices, "");
            File.Delete(devices);
            gateway.Start();
            try
            {
                WithMainWindow(main =>
                {
                    NewProject(main, "BACnet-DALI");
                    WaitFor(() => Field<Thread>(main, "discoverThread")?.IsAlive != true);
                    Find<RadioButton>(main, "rb_connectionIP").Checked = true;
                    Find<Control>(main, "tb_connectionDevice").Text = "127.0.0.1:" + gateway.Port;
                    Find<Control>(main, "tb_connectionPwd").Text = "";
                    Call(main, "b_connect_Click", null, EventArgs.Empty);
                    // The connection, once established, is handed to the DALI tab.
                    WaitFor(() => Field<V6CommObject>(Field<DaliComm>(DaliTab(main), "_daliComm"), "_mComm") != null);
                    Assert.Empty(Messages);
                    // The project's port has no ECG yet: the unaddressed one scanned is new to it.
                    List<DaliScannedECG> ecgs = null;
                    Exception error = null;
                    Dialogs.Enqueue(form =>
                    {
                        try
                        {
                            Find<Button>(form, "b_scan").PerformClick();
                            DaliComm daliComm = Field<DaliComm>(form, "_daliComm");
                            // The ECG scan is followed by the instance scan; the window's buttons come back at the end.
                            WaitFor(() => Find<Button>(form, "b_scan").Text == "Scan" && !daliComm.IsWaitingInfo(), 30000);
                            ecgs = Field<List<List<DaliScannedECG>>>(form, "_scannedECGs")[0];
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        form.DialogResult = DialogResult.Cancel;
                    });
                    Call(DaliTab(main), "b_scanDALI_Click", null, EventArgs.Empty);
                    Assert.Null(error);
                    Assert.Equal(new[] { 0, -1 }, ecgs.Select(x => x.ShortAddress));
                    Assert.True(Field<V6CommObject>(main, "_mComm").Connected);
                    WaitFor(() => Field<Thread>(main, "connectionTimeout")?.IsAlive != true);
                    Call(main, "DisconnectFromDevice");
                });
            }
            finally
            {
                gateway.Stop();
            }
        }
    }
}
