using QuameTix.Projects;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.MB.Router;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace QuameTix.Tests
{
    public class ModbusTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// The project written as the program writes its file: internal and external protocol
        /// sections under the Project root.
        /// </summary>
        private static XmlDocument SaveProject(GalneVan project)
        {
            return project.GetXMLProject(project.GetInternalTabName(), project.GetExternalTabName(), null, null, null);
        }

        private static void LoadProject(GalneVan project, XmlDocument xDoc)
        {
            project.ParseInternalProtocol(xDoc.SelectSingleNode("Project/InternalProtocol"));
            project.ParseExternalProtocol(xDoc.SelectSingleNode("Project/ExternalProtocol"));
        }

        private static GalneVanMBSRouter NewRouterProject()
        {
            GalneVanMBSRouter project = new GalneVanMBSRouter(Internal_Protocol.MBS, External_Protocol.MBSROUTER, false);
            Assert.True(project.NeedRecreateSignals(project.HeaderVersion));
            project.RecreateSignals(project.HeaderVersion);
            return project;
        }

        [Fact]
        public void SlaveRegisterMapAndRouterSettingsReadBackFromTheProjectFile()
        {
            GalneVanMBSRouter project = NewRouterProject();
            InternalMbs slave = Field<InternalMbs>(project, "mInternal");
            ExternalMBSRouter router = Field<ExternalMBSRouter>(project, "mExternal");
            Assert.Equal(8, slave.MbsObjects.Count);
            slave.MbsObjects[3].isEnabled = false;
            slave.MbsObjects[5].operationIDs.Add(new ConversionId() { ConversionIndex = 2, IsInverted = true });
            slave.SlaveNumber = 7;
            slave.Media = 2;
            router.tcpPort = 1502;
            router.baudRate = 19200;

            GalneVanMBSRouter readBack = new GalneVanMBSRouter(Internal_Protocol.MBS, External_Protocol.MBSROUTER, false);
            LoadProject(readBack, SaveProject(project));

            InternalMbs readSlave = Field<InternalMbs>(readBack, "mInternal");
            ExternalMBSRouter readRouter = Field<ExternalMBSRouter>(readBack, "mExternal");
            Assert.Equal(8, readSlave.ObjectsCount);
            Assert.Equal(slave.MbsObjects.Select(x => x.address), readSlave.MbsObjects.Select(x => x.address));
            Assert.Equal(slave.MbsObjects.Select(x => x.description), readSlave.MbsObjects.Select(x => x.description));
            Assert.False(readSlave.MbsObjects[3].isEnabled);
            Assert.Equal(MbsReadWrite.READWRITE, readSlave.MbsObjects[1].readWrite);
            Assert.True(readSlave.MbsObjects[5].operationIDs[0].IsInverted);
            Assert.Equal(7, readSlave.SlaveNumber);
            Assert.Equal(2, readSlave.Media);
            Assert.Equal(1502, readRouter.tcpPort);
            Assert.Equal(19200, readRouter.baudRate);
            Assert.Equal(Enumerable.Range(0, 8), readRouter._mbsObjects.Select(x => x.signalIndex));
        }

        [Fact]
        public void RouterCountersArePairedWithTheirRegistersInTheGatewayConfiguration()
        {
            GalneVanMBSRouter project = NewRouterProject();
            InternalMbs slave = Field<InternalMbs>(project, "mInternal");
            ExternalMBSRouter router = Field<ExternalMBSRouter>(project, "mExternal");
            slave.MbsObjects[0].address = 20;
            slave.MbsObjects[2].isEnabled = false;

            Assert.True(project.PreXBLActions(out string message), message);
            Assert.Equal(7, slave.EnabledMbsObjects.Count);
            Assert.Equal(slave.EnabledMbsObjects.Select(x => x.address).OrderBy(x => x), slave.EnabledMbsObjects.Select(x => x.address));
            // Each enabled counter names, by externalID, the position of its register in the map
            // sent to the gateway.
            foreach (MbsRouterObject counter in router._enabledMbsObjects)
            {
                Assert.Equal(counter.configID, slave.EnabledMbsObjects[counter.externalID].configID);
            }
            Assert.True(project.CreateInternalXBLNode(out XblNode slaveNode, out message), message);
            Assert.True(project.CreateExternalXBLNode(out XblNode routerNode, out message), message);
            Assert.Equal(2u, slaveNode.tagId);
            Assert.Equal(22u, routerNode.tagId);
        }

        [Fact]
        public void RouterAndSlaveMayNotShareTheirTcpPort()
        {
            GalneVanMBSRouter project = NewRouterProject();
            int firstError = -1;
            Assert.True(project.CheckProject(ref firstError, false, out ErrorCheckProject error, out string message), message);
            Field<ExternalMBSRouter>(project, "mExternal").tcpPort = Field<InternalMbs>(project, "mInternal").TcpPort;
            Assert.False(project.CheckProject(ref firstError, false, out error, out message));
            Assert.Equal(ErrorCheckProject.GENERAL, error);
        }

        [Theory]
        [InlineData(10, -1, 16, 11, -1, 16, true)]
        [InlineData(10, -1, 16, 10, -1, 16, false)]
        [InlineData(10, 3, 16, 10, 4, 16, true)]
        [InlineData(10, 3, 16, 10, 3, 16, false)]
        [InlineData(10, -1, 32, 11, -1, 16, false)]
        [InlineData(10, 255, 16, 10, 2, 16, false)]
        public void EnabledRegistersMayShareAnAddressOnlyThroughDifferentBits(int address1, int bit1, int len1, int address2, int bit2, int len2, bool valid)
        {
            InternalMbs slave = new InternalMbs(false, false);
            slave.CreateMBSObject(0, 0, "a", true, len1, 0, address1, bit1, 0);
            slave.CreateMBSObject(1, 1, "b", true, len2, 0, address2, bit2, 0);
            int firstError = -1;
            string result = slave.CheckProjectObjects(slave.MbsObjects, ref firstError);
            Assert.Equal(valid, result == "0");
            Assert.Equal(valid ? -1 : 1, firstError);
        }

        [Fact]
        public void EditedGridRowIsStoredInItsRegister()
        {
            InternalMbs slave = new InternalMbs(false, false);
            slave.CreateMBSObject(0, 0, "a", true, 16, 0, 1, -1, 0);
            DataGridViewRow row = new DataGridViewRow();
            slave.PopulateRow(ref row, 0);
            Assert.Equal(slave.columnsCount, row.Cells.Count);
            row.Cells[slave.COL_ADDRESS].Value = "300";
            row.Cells[slave.COL_BIT].Value = "4";
            row.Cells[slave.COL_RW].Value = "R/W";
            row.Cells[slave.COL_FORMAT].Value = "Float";
            slave.SaveThisRow(row, 0);
            Assert.Equal(300, slave.MbsObjects[0].address);
            Assert.Equal(4, slave.MbsObjects[0].bit);
            Assert.Equal(MbsReadWrite.READWRITE, slave.MbsObjects[0].readWrite);
            Assert.Equal((int)DataFormat.FLOAT, slave.MbsObjects[0].format);
            Assert.True(slave.GetWriteEnabled(0));

            bool isCorrect = true;
            row.Cells[slave.COL_ADDRESS].Value = "70000";
            slave.CheckThisRow(row, slave.COL_ADDRESS, ref isCorrect);
            Assert.False(isCorrect);
            Assert.Equal("300", row.Cells[slave.COL_ADDRESS].Value);
            Assert.False(slave.CheckAllowedValue(slave.COL_BIT, "16", out string message, out RowValidation validation));
            Assert.Equal(RowValidation.ERROR, validation);
        }

        [Fact]
        public void SlaveSettingsFormShowsAndReportsTheSettings()
        {
            InternalMbs slave = new InternalMbs(false, false);
            slave.BaudRate = 19200;
            slave.TcpPort = 1502;
            slave.AddressMode = MBSAddressMode.CUSTOM;
            using (frmInternalMBS form = (frmInternalMBS)slave.GetMyForm())
            {
                slave.LoadFormOptions(form);
                Assert.Equal("19200", form.cb_baudrate.Text);
                Assert.Equal(1502, form.nb_tcpPort.Value);
                Assert.Equal(0, form.cb_dataType.SelectedIndex);

                object modeSent = null;
                form.AddressModeChanged += (s, e) => modeSent = s;
                form.cb_addressMode.SelectedIndex = (int)MBSAddressMode.FIXED;
                Assert.Equal(MBSAddressMode.FIXED, modeSent);

                bool changed = false;
                bool updateGrid = false;
                form.UpdateInfo += (s, e) => slave.UpdateInfoInternal(s, e, ref changed, ref updateGrid);
                form.cb_dataType.SelectedIndex = 3;
                Assert.True(changed);
                Assert.Equal(2, slave.StopBits);
                Assert.Equal("2", form.cb_stopBits.Text);

                form.SetAddressModeEnabled(true, false);
                Assert.Equal(2, form.cb_addressMode.Items.Count);
            }
        }
    }
}
