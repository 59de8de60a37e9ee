using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GatewayStandIn;
using JalvirixComm;
using JalvirixComm.Enums;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.FJ;
using QuameTix.Protocols.HS;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.PA;
using QuameTix.Projects;
using Xunit;

namespace QuameTix.Tests
{
    public class AirConditionerBus2Tests
    {
        private static void WaitFor(Func<bool> done, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        private static Gateway StartGateway(out V6CommObject comm)
        {
            Gateway gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "");
            gateway.Start();
            comm = new V6CommObject();
            var established = new ManualResetEventSlim();
            comm.ConnectionStablished += (s, e) => established.Set();
            Assert.Equal(ConnectionError.OK, comm.ConnectIPTCP(IPAddress.Loopback.ToString(), gateway.Port, "", out _));
            Assert.True(established.Wait(5000));
            return gateway;
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Runs the action while a timer drives the dialogs it opens: each open dialog is handed to
        /// drive (which answers true once it is done with it), and message boxes are answered Yes.
        /// </summary>
        private static void Driving(Action action, Func<Form, bool> drive = null)
        {
            List<Form> done = new List<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !done.Contains(f)).ToList())
                    {
                        if (form.GetType().Name.Contains("MessageBox"))
                            form.DialogResult = DialogResult.Yes;
                        else if (drive != null && drive(form))
                            done.Add(form);
                    }
                };
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// A project as the main window has it: its events answered and its bus page open.
        /// </summary>
        private static Form OpenExternalPage(GalneVan project, V6CommObject comm = null)
        {
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateThisSignalGridView += (s, e) => { };
            project.UpdateNeedSave += (s, e) => { };
            project.StopUpdateSignalsGridView += (s, e) => { };
            Form page = project.LoadExternalForm();
            project.LoadExternalConfigOptions(page);
            if (comm != null)
                project.InitializeExternalComms(comm, page);
            page.Show();
            return page;
        }

        /// <summary>
        /// The project file written and read back into a new project, as opening it does.
        /// </summary>
        private static T SaveAndRead<T>(T project, string internalName, string externalName, Func<T> create) where T : GalneVan
        {
            XmlDocument file = project.GetXMLProject(internalName, externalName, null, null, null);
            T read = create();
            read.ParseInternalProtocol(file.SelectSingleNode("//InternalProtocol"));
            read.ParseExternalProtocol(file.SelectSingleNode("//ExternalProtocol"));
            return read;
        }

        #region FJ

        [Fact]
        public void FjDiscoveryKeepsTheRefrigerantSystemsWithAMasterAndIndoorUnits()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                using (frmDiscoverFj form = new frmDiscoverFj(comm, new DefaultAirUnit(), 64, 64))
                {
                    form.Show();
                    DataGridView grid = Find<DataGridView>(form, "dgv_airUnits");
                    Driving(() =>
                    {
                        Click(form, "b_scan_Click");
                        WaitFor(() => grid.Rows.Count == 2 && Find<Button>(form, "b_save").Enabled);
                    });
                    Click(form, "b_save_Click");

                    // Refrigerant system 1 has no master outdoor unit: its unit is left out.
                    Assert.Equal(new[] { "0 0 False True", "0 1 True False" },
                        form._airUnits.Select(u => u.refrigID + " " + u.unitID + " " + u.isIndoor + " " + u.isMaster));
                    Assert.Equal(new[] { 0, 1 }, form._airUnits.Select(u => u.idx));
                    DefaultAirUnit defaults = new DefaultAirUnit();
                    Assert.Equal(1, defaults.GetParamValue(form._airUnits[0].extraParameters, "POWER_MONITOR"));
                    Assert.Equal(-1, defaults.GetParamValue(form._airUnits[1].extraParameters, "RCG_REFR"));
                }
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void FjUnitsEditedInTheSettingsPageMakeTheSignalsAndAreSavedInTheProjectFile()
        {
            GalneVanMbsFj project = new GalneVanMbsFj(Internal_Protocol.MBS, External_Protocol.FUJITSU, false);
            ExternalFJ bus = (ExternalFJ)project.mExternal;
            frmExternalFj page = (frmExternalFj)OpenExternalPage(project);
            Driving(() =>
            {
                Click(page, "b_addUnit_Click");
                Click(page, "b_addUnit_Click");
            }, dialog =>
            {
                bool indoor = bus._airUnits.Count == 0;
                Find<RadioButton>(dialog, indoor ? "rb_indoor" : "rb_outdoor").Checked = true;
                Find<NumericUpDown>(dialog, "nb_refID").Value = 2;
                Find<NumericUpDown>(dialog, "nb_unitID").Value = indoor ? 5 : 0;
                Find<TextBox>(dialog, "tb_description").Text = indoor ? "Hall" : "";
                Find<Button>(dialog, "b_accept").PerformClick();
                return true;
            });

            Assert.Equal(new[] { "IU_Hall *", "OU_0 *" }, page.tv_airUnits.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(9, project.mInternal.MbsObjects.Count);
            Assert.Equal("IU_Hall Setpoint (ºC)", project.mInternal.MbsObjects[3].description);
            Assert.Equal(new[] { 100, 101, 102, 103, 104, 105, 106, 200, 201 }, project.mInternal.MbsObjects.Select(x => x.address));
            Assert.Equal(MbsReadWrite.READWRITE, project.mInternal.MbsObjects[0].readWrite);
            Assert.Equal(MbsReadWrite.READ, project.mInternal.MbsObjects[4].readWrite);

            // The outdoor unit is deleted; the indoor unit is renamed; the settings change.
            page.tv_airUnits.SelectedNode = page.tv_airUnits.Nodes[0].Nodes[1];
            Driving(() => Click(page, "b_applyDelete_Click"));
            page.tv_airUnits.SelectedNode = page.tv_airUnits.Nodes[0].Nodes[0];
            Find<Control>(page, "tb_unitDescription").Text = "Lobby";
            page.GetType().GetMethod("tb_unitDescription_Validated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });
            page.nb_sourceNumber.Value = 7;
            page.GetType().GetMethod("control_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page.nb_sourceNumber, EventArgs.Empty });
            page.cb_tempMode.SelectedIndex = 1;
            page.GetType().GetMethod("control_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page.cb_tempMode, EventArgs.Empty });
            page.Dispose();

            Assert.Equal(7, project.mInternal.MbsObjects.Count);
            Assert.Equal("IU_Lobby Setpoint (ºF)", project.mInternal.MbsObjects[3].description);

            GalneVanMbsFj read = SaveAndRead(project, "Modbus Slave", "Fujitsu VRF", () => new GalneVanMbsFj(Internal_Protocol.MBS, External_Protocol.FUJITSU, false));
            ExternalFJ readBus = (ExternalFJ)read.mExternal;
            FjAirUnit unit = readBus._airUnits.Single();
            Assert.Equal("2 5 True Lobby True", unit.refrigID + " " + unit.unitID + " " + unit.isIndoor + " " + unit.description + " " + unit.isManual);
            Assert.Equal(0, readBus.defAirUnit.GetParamValue(unit.extraParameters, "POWER_MONITOR"));
            Assert.Equal("7 1", readBus.sourceNumber + " " + readBus.temperatureMode);
            Assert.Equal(project.mInternal.MbsObjects.Select(x => x.description + x.address), read.mInternal.MbsObjects.Select(x => x.description + x.address));
            Assert.Equal(project.mExternal._objects.Select(x => x.unitID + ":" + x.signalIndex), read.mExternal._objects.Select(x => x.unitID + ":" + x.signalIndex));
        }

        #endregion
    }
}
