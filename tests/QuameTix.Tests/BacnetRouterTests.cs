/*
 * Drives a BACnet router project through its configuration window, its project XML and its gateway
 * XBL configuration, checking at each step that the settings and the broadcast table survive. The
 * first test edits the window, saves to XML, reopens that XML in a fresh project, serialises the
 * XBL node and parses it into a third project. Each project stage starts from what the previous
 * stage wrote. The second test checks that validation rejects equal network numbers, and rejects a
 * BBMD router when CheckProject's boolean argument is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Projects;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using Xunit;

namespace QuameTix.Tests
{
    public class BacnetRouterTests
    {
        private static T Find<T>(Control form, string name) where T : Control
        {
            // Controls.Find with true searches nested containers; Single throws when no control or
            // several controls carry the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>An edit the router window reports when the control is left.</summary>
        private static void Leave(Form form, Control control)
        {
            // Setting values from code raises no Leave event, so the private handler is invoked by
            // reflection; if it is renamed, GetMethod returns null and Invoke throws.
            form.GetType().GetMethod("control_Leave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { control, EventArgs.Empty });
        }

        private static InternalBacNetRouter RouterOf(ProjectBacNetRouter project)
        {
            return (InternalBacNetRouter)project.GetInternalProtocol();
        }

        [Fact]
        public void RouterBroadcastTableIsEditedSavedAndSentToTheGateway()
        {
            var project = new ProjectBacNetRouter(Internal_Protocol.BACNETROUTER, External_Protocol.DUMMY, true);
            bool needSave = false;
            project.UpdateNeedSave += (s, e) => needSave = true;
            using (Form form = project.LoadInternalForm())
            {
                project.LoadInternalConfigOptions(form);
                form.Show();
                var role = Find<ComboBox>(form, "cb_networkRole");
                role.SelectedIndex = 1;
                Leave(form, role);
                var bdt = Find<DataGridView>(form, "dgv_bdt");
                Assert.True(bdt.Visible);
                // Cells are enabled, address, port, mask and description, in the grid's column
                // order.
                bdt.Rows.Add(true, "192.168.1.10", "47808", "255.255.255.255", "Router");
                bdt.Rows.Add(true, "10.0.0.1", "47809", "255.255.255.0", "Remote BBMD");
                Leave(form, bdt);
            }
            Assert.True(needSave);
            project.ChangedIPDetected("192.168.1.30");

            // Saved in the project file and read back.
            var xDoc = new XmlDocument();
            XmlElement node = xDoc.CreateElement("InternalProtocol");
            xDoc.AppendChild(node);
            project.GetInternalXMLNode(ref node, xDoc);
            var opened = new ProjectBacNetRouter(Internal_Protocol.BACNETROUTER, External_Protocol.DUMMY, false);
            opened.ParseInternalProtocol(node);
            InternalBacNetRouter router = RouterOf(opened);
            // The network numbers 1 and 2 are never set here, so they are the defaults carried
            // through save and load.
            Assert.True(router.isBBMD);
            Assert.Equal(1, router.ipNetNumber);
            Assert.Equal(2, router.mstpNetNumber);

            // Sent in the gateway configuration and taken back from it.
            Assert.True(opened.CreateInternalXBLNode(out XblNode xbl, out string error), error);
            var received = new ProjectBacNetRouter(Internal_Protocol.BACNETROUTER, External_Protocol.DUMMY, false);
            // The router's XBL element is read from the third list position, so the first two are
            // padded with null.
            received.UpdateProjectParametersFromXBL(new List<XblElement> { null, null, XBLParser.parse(XBLParser.Serialize(xbl)).Single() });
            List<BacBDTObject> table = RouterOf(received)._BDTTable;
            Assert.Equal(new[] { "192.168.1.30:47808/255.255.255.255", "10.0.0.1:47809/255.255.255.0" }, table.Select(b => b.Ip + ":" + b.Port + "/" + b.Mask));
            Assert.True(table[0].FixedBDT);
        }

        [Fact]
        public void RouterNeedsDistinctNetworkNumbersAndNoDhcpAsBbmd()
        {
            var project = new ProjectBacNetRouter(Internal_Protocol.BACNETROUTER, External_Protocol.DUMMY, false);
            int first = 0;
            Assert.True(project.CheckProject(ref first, false, out _, out _));
            // Copying the IP network number into the MS/TP one makes the two equal, which
            // validation must refuse.
            RouterOf(project).mstpNetNumber = RouterOf(project).ipNetNumber;
            Assert.False(project.CheckProject(ref first, false, out _, out string message));
            Assert.NotEqual("", message);
            RouterOf(project).mstpNetNumber = 5;
            RouterOf(project).isBBMD = true;
            Assert.False(project.CheckProject(ref first, true, out _, out _));
        }
    }
}
