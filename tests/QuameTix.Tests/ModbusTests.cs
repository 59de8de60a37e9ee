using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace QuameTix.Tests
{
    public class ModbusTests
    {
        [Fact]
        public void SlaveRegisterMapReadsBackFromItsProjectFileSection()
        {
            InternalMbs slave = new InternalMbs(false, false);
            slave.CreateMBSObject(0, 0, "Setpoint", true, 16, (int)DataFormat.SHORT, 40, -1, (int)MbsReadWrite.READWRITE, false, false, false, 3, true);
            slave.CreateMBSObject(1, 1, "Alarm", false, 1, (int)DataFormat.BITFIELD, 41, 5, (int)MbsReadWrite.READ, true, true, false);
            slave.SlaveNumber = 7;
            slave.Media = 2;
            slave.AddressMode = MBSAddressMode.CUSTOM;

            XmlDocument xDoc = new XmlDocument();
            XmlElement node = slave.GetXMLProtocol(xDoc.CreateElement("InternalProtocol"), xDoc);
            InternalMbs readBack = new InternalMbs(false, false);
            readBack.ParseProtocolXML(node);

            Assert.Equal(2, readBack.ObjectsCount);
            Assert.Equal(new[] { "Setpoint", "Alarm" }, readBack.MbsObjects.Select(x => x.description));
            Assert.Equal(new[] { 40, 41 }, readBack.MbsObjects.Select(x => x.address));
            Assert.Equal(5, readBack.MbsObjects[1].bit);
            Assert.False(readBack.MbsObjects[1].isEnabled);
            Assert.True(readBack.MbsObjects[1].isVirtual);
            Assert.Equal(MbsReadWrite.READWRITE, readBack.MbsObjects[0].readWrite);
            Assert.Equal(3, readBack.MbsObjects[0].operationIDs[0].ConversionIndex);
            Assert.True(readBack.MbsObjects[0].operationIDs[0].IsInverted);
            Assert.Equal(7, readBack.SlaveNumber);
            Assert.Equal(2, readBack.Media);
            Assert.Equal(MBSAddressMode.CUSTOM, readBack.AddressMode);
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
