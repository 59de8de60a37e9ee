/*
 * Tests of the KNX side of the program, in two groups. The first converts group addresses,
 * physical addresses and DPT labels between text and numbers, encodes flags, and builds value
 * lines. The second runs whole jobs: KNX objects paired with Modbus registers, BACnet objects,
 * ASCII strings or HVAC settings, and imports from ESF files and ETS project archives. Most job
 * tests follow one path: they fill grid rows, check them, copy them into the objects, write XML,
 * parse it into a fresh project, then run PreXBLActions and build the device nodes. In a combined
 * grid, the KNX cells come after the internal protocol's columns, so their index is columnsCount
 * plus the KNX column.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Projects;
using QuameTix.Protocols.ASCII;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.External;
using QuameTix.Protocols.KNX.Internal;
using QuameTix.Protocols.KNX.Internal.HVAC;
using Xunit;

namespace QuameTix.Tests
{
    public class KnxTests
    {
        /// <summary>
        /// Builds the path of a data file in the TestData folder under the test run's base
        /// directory; nothing checks that the file exists.
        /// </summary>
        private static string TestData(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", name);
        }

        #region Group addresses

        /// <summary>
        /// The expected numbers match main group × 2048 + middle group × 256 + subgroup. For
        /// example, 1/2/3 gives 2048 + 512 + 3 = 2563. Two-level text uses main × 2048 + sub, so
        /// 1/5 gives 2053. Plain digits are taken as the number itself, and both 31/2047 and
        /// 31/7/255 reach the top value, 65535.
        /// </summary>
        [Theory]
        [InlineData("1/2/3", 2563)]
        [InlineData("1/5", 2053)]
        [InlineData("31/2047", 65535)]
        [InlineData("31/7/255", 65535)]
        [InlineData("300", 300)]
        public void GroupAddressTextConverts(string text, int expected)
        {
            ushort address;
            // ConvertStringToKNXAddress returns success and writes the address to an out
            // parameter, so both results are checked.
            Assert.True(JalvirixKnx.ConvertStringToKNXAddress(text, out address));
            Assert.Equal(expected, address);
        }

        /// <summary>
        /// The rejected cases cover: address zero, main group above 31, middle group above 7,
        /// subgroup above 255, a two-level subgroup above 2047, dots instead of slashes, four
        /// parts, a letter, and empty text.
        /// </summary>
        [Theory]
        [InlineData("0/0/0")]
        [InlineData("32/0/0")]
        [InlineData("1/8/0")]
        [InlineData("1/2/256")]
        [InlineData("1/2048")]
        [InlineData("1.1.1")]
        [InlineData("1/2/3/4")]
        [InlineData("a/1/1")]
        [InlineData("")]
        public void InvalidGroupAddressTextIsRejected(string text)
        {
            ushort address;
            Assert.False(JalvirixKnx.ConvertStringToKNXAddress(text, out address));
            // Rejection also leaves the out value at 0, so a caller that ignores the result still
            // sees no address.
            Assert.Equal(0, address);
        }

        [Fact]
        public void GroupAddressFormatsInEachLevelAndHidesExtendedMainGroups()
        {
            // The second argument is the number of levels shown. 2563 splits into 1/2/3 at three
            // levels. At two levels the same number gives 1/515, since 515 = 2 × 256 + 3. At one
            // level it is the plain number.
            Assert.Equal("1/2/3", JalvirixKnx.ConvertKNXAddressToString(2563, 3));
            Assert.Equal("1/515", JalvirixKnx.ConvertKNXAddressToString(2563, 2));
            Assert.Equal("2563", JalvirixKnx.ConvertKNXAddressToString(2563, 1));
            // 32768 is main group 16 (16 × 2048). It formats as empty unless the third argument
            // asks for extended main groups. Address 0 is always empty.
            Assert.Equal("", JalvirixKnx.ConvertKNXAddressToString(32768, 3));
            Assert.Equal("16/0/0", JalvirixKnx.ConvertKNXAddressToString(32768, 3, true));
            Assert.Equal("", JalvirixKnx.ConvertKNXAddressToString(0, 3));
        }

        [Fact]
        public void AddressListsKeepTheTypedTextAndRejectEmptyEntries()
        {
            // The text is split at commas and each part is trimmed: " 1/5" keeps its text without
            // the space, while "bad" and the invalid 0/0/0 are dropped from the list.
            List<GroupAddress> list = JalvirixKnx.ExtractGroupAddress("1/1/1, 1/5,bad,0/0/0");
            Assert.Equal(new[] { "1/1/1", "1/5" }, list.Select(x => x.AddressString));
            // The listening string joins the kept entries with a bare comma, which is the form
            // ValidKNXAddresses accepts back.
            Assert.Equal("1/1/1,1/5", JalvirixKnx.GetListeningGAString(list));
            Assert.True(JalvirixKnx.ValidKNXAddresses("1/1/1,1/5"));
            // A trailing comma leaves an empty entry, and ValidKNXAddresses fails the whole text
            // for it.
            Assert.False(JalvirixKnx.ValidKNXAddresses("1/1/1,"));
            // CheckKNXAddresses treats empty text as valid (no addresses) but null as invalid.
            Assert.True(JalvirixKnx.CheckKNXAddresses(""));
            Assert.False(JalvirixKnx.CheckKNXAddresses(null));
        }

        [Fact]
        public void PhysicalAddressRoundTripsAndChecksItsRanges()
        {
            // Physical addresses pack as area × 4096 + line × 256 + device: 1.1.1 gives 4096 + 256
            // + 1 = 4353, and 65535 reads back as 15.15.255.
            Assert.Equal(4353, JalvirixKnx.ConvertStringToPhysicalKNXAddress("1.1.1"));
            Assert.Equal("1.1.1", JalvirixKnx.ConvertKNXPhysicalAddressToString(4353));
            Assert.Equal("15.15.255", JalvirixKnx.ConvertKNXPhysicalAddressToString(65535));
            // Failure is reported as -1 rather than by an out flag. An area of 16 is out of range,
            // and two parts are not enough. Plain digits pass through unchanged, as 40000 shows.
            Assert.Equal(-1, JalvirixKnx.ConvertStringToPhysicalKNXAddress("16.1.1"));
            Assert.Equal(-1, JalvirixKnx.ConvertStringToPhysicalKNXAddress("1.1"));
            Assert.Equal(40000, JalvirixKnx.ConvertStringToPhysicalKNXAddress("40000"));
        }

        #endregion Group addresses

        #region DPT rules

        /// <summary>
        /// The DPT value is main type × 256 + subtype, and only the text before any colon counts.
        /// 9.001 gives 9 × 256 + 1 = 2305 with or without its label. An "x" subtype stands for 255:
        /// 9.x gives 2559 and 1.x gives 511. 20.102 gives 5120 + 102 = 5222.
        /// </summary>
        [Theory]
        [InlineData("9.001: temperature (ºC)", 2305)]
        [InlineData("9.001", 2305)]
        [InlineData("9.x", 2559)]
        [InlineData("1.x: (1-bit)", 511)]
        [InlineData("20.102: HVAC mode", 5222)]
        public void DptTextEncodesMainAndSubNumber(string text, int expected)
        {
            Assert.True(JalvirixKnx.IsValidDPT(text));
            Assert.Equal(expected, JalvirixKnx.ConvertStringToDPTValue(text).Value);
        }

        /// <summary>
        /// Main type 0, subtype 000, a missing subtype, a non-numeric main type and null are all
        /// rejected by IsValidDPT.
        /// </summary>
        [Theory]
        [InlineData("0.001")]
        [InlineData("9.000")]
        [InlineData("9")]
        [InlineData("x.1")]
        [InlineData(null)]
        public void InvalidDptTextIsRejected(string text)
        {
            Assert.False(JalvirixKnx.IsValidDPT(text));
        }

        [Fact]
        public void DptLabelsMatchTheComboEntries()
        {
            // AddAllDPTItemsToCombo fills the cell's item list and returns the cell, so the labels
            // can be compared with the combo's entries.
            DataGridViewComboBoxCell combo = JalvirixKnx.AddAllDPTItemsToCombo(new DataGridViewComboBoxCell());
            // 3329 is 13 × 256 + 1, a 13.001 entry. The other values are the ones encoded in the
            // theory above.
            foreach (int value in new[] { 2305, 2559, 511, 3329, 5222 })
            {
                Assert.Contains(JalvirixKnx.ConvertDPTValueToString(new DptObject() { Value = value }), combo.Items.Cast<object>());
            }
            // 2304 is 9 × 256 + 0, the subtype-zero case, and has no label, so
            // ConvertDPTValueToString gives empty text.
            Assert.Equal("", JalvirixKnx.ConvertDPTValueToString(new DptObject() { Value = 2304 }));
        }

        [Fact]
        public void FlagsAndDptTypeGiveTheDeviceBytes()
        {
            // The object has U and W set, is enabled, has priority 1 and DPT 9.001. The test pins
            // its two device bytes and its five-character flag string.
            KnxComObject knxObject = new KnxComObject() { U = true, W = true, Enabled = true, Priority = 1, Dpt = new DptObject() { Value = 2305 } };
            Assert.Equal(new byte[] { 0x95, 0x08 }, JalvirixKnx.ConvertKNXFlagsToByte(knxObject));
            Assert.Equal("10010", JalvirixKnx.GetFlagsStringFromObject(knxObject));
            // A main type without a device type code cannot be encoded.
            knxObject.Dpt = new DptObject() { Value = 0x16FF };
            Assert.Null(JalvirixKnx.ConvertKNXFlagsToByte(knxObject));
            // The DPT is still 0x16FF here, so the result stays null.
            knxObject.Priority = -1;
            Assert.Null(JalvirixKnx.ConvertKNXFlagsToByte(knxObject));
        }

        [Fact]
        public void ValueLineChecksTheRangeOfTheDptGroup()
        {
            // DPT 511 is 1.x, a 1-bit type, and the sending address 1/2/3 is 2563, which is
            // 0x0A03.
            KnxComObject knxObject = new KnxComObject() { Dpt = new DptObject() { Value = 511 } };
            knxObject.SendingGA = JalvirixKnx.ExtractGroupAddress("1/2/3")[0];
            string error;
            // The line is four hex digits of the object index plus one, then the sending address
            // in hex, then "=" and the value. Index 0 gives 0001 and index 1 gives 0002, each
            // followed by 0A03.
            Assert.Equal("00010A03=1", JalvirixKnx.CreateSignalViewerLineNoPrefix(knxObject, 0, "1", out error));
            // A value of 2 is outside the 1-bit range, so the line is empty and the error text is
            // set.
            Assert.Equal("", JalvirixKnx.CreateSignalViewerLineNoPrefix(knxObject, 0, "2", out error));
            Assert.NotEqual("", error);
            knxObject.Dpt = new DptObject() { Value = 2305 };
            Assert.Equal("00020A03=21.5", JalvirixKnx.CreateSignalViewerLineNoPrefix(knxObject, 1, "21.5", out error));
        }

        [Fact]
        public void OnlyMainTypeOneImportsAsBinary()
        {
            // GetBACTypeFromKNXEIS reads the main type from the label. Main type 1 maps to a
            // binary value; float and unsigned 4-byte types both map to an analog value.
            Assert.Equal(BacnetType.BV, JalvirixKnx.GetBACTypeFromKNXEIS("1.001: switch"));
            Assert.Equal(BacnetType.AV, JalvirixKnx.GetBACTypeFromKNXEIS("14.x: (4-byte, Float Value)"));
            Assert.Equal(BacnetType.AV, JalvirixKnx.GetBACTypeFromKNXEIS("12.x: (4-byte, Unsigned Value)"));
        }

        #endregion DPT rules

        #region Jobs

        [Fact]
        public void KnxSignalsKeepTheirAddressesDptAndFlagsThroughTheGridAndTheProjectFile()
        {
            // CreateKNXObject adds at the position given. The first object gets DPT 1.001, sending
            // address 1/1/1 and allowed values; the second gets no DPT and no address, so the grid
            // edits below supply them.
            InternalKnx knx = new InternalKnx(false);
            knx.CreateKNXObject(0, 0, "1.001: switch", "Light", false, false, false, true, false, true, 3, 0, "1/1/1", "", false, false, false, "0-Off;1-On");
            knx.CreateKNXObject(1, 1, "", "Temperature", false, true, false, false, true, true, 3, 0, "", "", false, false, false, "");

            DataGridViewRow row = new DataGridViewRow();
            // PopulateRow fills a row from object 1 with one cell per column, and SaveThisRow
            // later writes the edited cells back to the same object.
            knx.PopulateRow(ref row, 1);
            Assert.Equal(knx.columnsCount, row.Cells.Count);
            row.Cells[knx.COL_DPT].Value = "9.001: temperature (ºC)";
            row.Cells[knx.COL_SENDING].Value = "1/1/5";
            row.Cells[knx.COL_LISTENING].Value = "1/1/6,1/1/7";
            // The U cell is moved to its next state with GetNextFlagValue, as a click in the grid
            // would do. After the round trip, U reads true.
            row.Cells[knx.COL_U].Value = knx.GetNextFlagValue((string)row.Cells[knx.COL_U].Value, knx.COL_U);
            bool isCorrect = true;
            // CheckThisRow is given the column just edited and clears isCorrect on failure. A
            // one-address sending cell and a two-address listening cell pass.
            knx.CheckThisRow(row, knx.COL_SENDING, ref isCorrect);
            Assert.True(isCorrect);
            knx.SaveThisRow(row, 1);

            XmlDocument xDoc = new XmlDocument();
            // The XML is written into a bare "Internal" element and parsed by a new InternalKnx,
            // so only what the XML carries survives.
            XmlElement node = knx.GetXMLProtocol(xDoc.CreateElement("Internal"), xDoc);
            InternalKnx read = new InternalKnx(false);
            read.ParseProtocolXML(node);

            KnxComObject temperature = read._knxObjects[1];
            Assert.Equal(2305, temperature.Dpt.Value);
            Assert.Equal("1/1/5", temperature.SendingGA.AddressString);
            Assert.Equal(new[] { "1/1/6", "1/1/7" }, temperature.ListeningGAList.Select(x => x.AddressString));
            Assert.True(temperature.U && temperature.T && temperature.R && !temperature.W);
            Assert.Equal("0-Off;1-On", read._knxObjects[0].AllowedValues);

            // The device file lists the four addresses once each, and an association per address
            // of each object, the sending one first.
            read._enabledKnxObjects = read._knxObjects.Where(x => x.Enabled).ToList();
            read.MountAssociationsObject();
            // The four addresses are 1/1/1 = 2048 + 256 + 1 = 2305 from object 0, then 1/1/5 =
            // 2309, 1/1/6 = 2310 and 1/1/7 = 2311 from object 1. Each one appears once, in order
            // of first use.
            Assert.Equal(new ushort[] { 2305, 2309, 2310, 2311 }, read._groupAddresses.Addresses);
            // Keys are positions in the address table and values are object positions: address 0
            // belongs to object 0, and addresses 1 to 3 belong to object 1.
            Assert.Equal(new[] { 0, 1, 2, 3 }, read._associations.Associations.Select(x => x.Key));
            Assert.Equal(new[] { 0, 1, 1, 1 }, read._associations.Associations.Select(x => x.Value));
            XblNode xbl;
            string message;
            // The message is passed as the assertion text, so a failed node build shows its
            // reason.
            Assert.True(read.CreateInternalXBLNode(out xbl, out message), message);
        }

        [Fact]
        public void ModbusKnxProjectEditsSavesAndSendsItsKnxSignals()
        {
            ProjectMBSKNX project = new ProjectMBSKNX(Internal_Protocol.MBS, External_Protocol.KNX, false);
            // An empty handler is attached so that raising the grid-update event needs no window.
            project.UpdateSignalsGridView += (s, e) => { };
            project.CreateNewRow();
            project.CreateNewRow();
            List<DataGridViewRow> rows;
            string message;
            // PopulateSignalsGridView returns one row per object made by CreateNewRow. Row 1 is
            // the second signal.
            Assert.True(project.PopulateSignalsGridView(out rows, out message));
            int knx = project.mInternal.columnsCount;
            DataGridViewRow row = rows[1];
            // Cell 1 is set to true to make the signal active; GetActiveSignals then counts 1 of
            // the 2 rows.
            row.Cells[1].Value = true;
            row.Cells[knx + project.mExternal.COL_DPT].Value = "9.001: temperature (ºC)";
            row.Cells[knx + project.mExternal.COL_SENDING].Value = "2/1/1";
            row.Cells[knx + project.mExternal.COL_LISTENING].Value = "2/1/2";
            bool isCorrect = true;
            // The project's CheckThisRow returns a non-null result for a valid row; only that is
            // checked here.
            Assert.NotNull(project.CheckThisRow(row, ref isCorrect, knx + project.mExternal.COL_SENDING));
            project.UpdateObjectsFromRowInfo(row, 1);
            Assert.Equal(1, project.GetActiveSignals());
            // The two Modbus registers made by CreateNewRow sit at consecutive addresses.
            Assert.Equal(project.mInternal.MbsObjects[0].address + 1, project.mInternal.MbsObjects[1].address);

            XmlDocument xDoc = new XmlDocument();
            XmlElement internalNode = xDoc.CreateElement("Internal");
            XmlElement externalNode = xDoc.CreateElement("External");
            // The internal and external sides are written to separate elements and parsed
            // separately, as a project file keeps them.
            project.GetInternalXMLNode(ref internalNode, xDoc);
            project.GetExternalXMLNode(ref externalNode, xDoc);
            ProjectMBSKNX read = new ProjectMBSKNX(Internal_Protocol.MBS, External_Protocol.KNX, false);
            read.ParseInternalProtocol(internalNode);
            read.ParseExternalProtocol(externalNode);
            KnxComObject knxObject = read.mExternal._knxObjects[1];
            Assert.Equal("2/1/1", knxObject.SendingGA.AddressString);
            Assert.Equal(2305, knxObject.Dpt.Value);
            Assert.Equal("2/1/2", JalvirixKnx.GetListeningGAString(knxObject.ListeningGAList));

            // Only the active signal goes to the gateway, paired with its register.
            Assert.True(read.PreXBLActions(out message), message);
            Assert.Single(read.mExternal._enabledKnxObjects);
            Assert.Equal(4353, read.mExternal._enabledKnxObjects[0].SendingGA.Address);
            XblNode xbl;
            Assert.True(read.CreateExternalXBLNode(out xbl, out message), message);
        }

        [Fact]
        public void BacnetKnxProjectEditsSavesAndSendsItsSignals()
        {
            ProjectBacNetKnx project = new ProjectBacNetKnx(Internal_Protocol.BACNET, External_Protocol.KNX, false);
            // Without a BBMD address, the BACnet side would differ from a project loaded from a
            // file.
            project.mInternal.BbmdIP = "0.0.0.0"; // as a project file sets it
            project.UpdateSignalsGridView += (s, e) => { };
            project.CreateNewRow();
            project.CreateNewRow();
            List<DataGridViewRow> rows;
            string message;
            Assert.True(project.PopulateSignalsGridView(out rows, out message));
            int knx = project.mInternal.columnsCount;
            DataGridViewRow row = rows[1];
            row.Cells[project.mInternal.COL_ENABLED].Value = true;
            row.Cells[project.mInternal.COL_BACNAME].Value = "Light";
            // The BACnet type cell holds a label whose text is set directly here.
            row.Cells[project.mInternal.COL_BACTYPE].Value = "5: BV";
            row.Cells[knx + project.mExternal.COL_DPT].Value = "1.001: switch";
            row.Cells[knx + project.mExternal.COL_SENDING].Value = "3/1/1";
            row.Cells[knx + project.mExternal.COL_LISTENING].Value = "3/1/2";
            bool isCorrect = true;
            Assert.NotNull(project.CheckThisRow(row, ref isCorrect, knx + project.mExternal.COL_SENDING));
            project.UpdateObjectsFromRowInfo(row, 1);
            Assert.Equal(1, project.GetActiveSignals());

            // GetXMLProject builds a whole project document. Each side is found again by its
            // element name anywhere in the document.
            XmlDocument file = project.GetXMLProject("BACnet Server", "KNX", null, null, null);
            ProjectBacNetKnx read = new ProjectBacNetKnx(Internal_Protocol.BACNET, External_Protocol.KNX, false);
            read.ParseInternalProtocol(file.SelectSingleNode("//InternalProtocol"));
            read.ParseExternalProtocol(file.SelectSingleNode("//ExternalProtocol"));
            Assert.Equal(BacnetType.BV, read.mInternal.BacObjects[1].TypeIndex);
            Assert.Equal("Light", read.mInternal.BacObjects[1].Name);
            KnxComObject knxObject = read.mExternal._knxObjects[1];
            Assert.Equal("3/1/1", knxObject.SendingGA.AddressString);
            // 257 is 1 × 256 + 1, DPT 1.001.
            Assert.Equal(257, knxObject.Dpt.Value);
            Assert.Equal("3/1/2", JalvirixKnx.GetListeningGAString(knxObject.ListeningGAList));

            // Only the active signal goes to the gateway, its BACnet object paired with its KNX object.
            Assert.True(read.PreXBLActions(out message), message);
            Assert.Single(read.mInternal.EnabledBacObjects);
            // The enabled BACnet object's ExternalID is 0x8000 plus the position of its KNX
            // object, here 0. 3/1/1 is 3 × 2048 + 256 + 1 = 6401.
            Assert.Equal(0x8000, read.mInternal.EnabledBacObjects[0].ExternalID);
            Assert.Equal(6401, read.mExternal._enabledKnxObjects[0].SendingGA.Address);
            XblNode xbl;
            Assert.True(read.CreateInternalXBLNode(out xbl, out message), message);
            Assert.True(read.CreateExternalXBLNode(out xbl, out message), message);
        }

        [Fact]
        public void BacnetKnxCheckStopsAtTheFirstSignalWithoutGroupAddress()
        {
            ProjectBacNetKnx project = new ProjectBacNetKnx(Internal_Protocol.BACNET, External_Protocol.KNX, false);
            project.UpdateSignalsGridView += (s, e) => { };
            List<DataGridViewRow> rows;
            string message;
            project.CreateNewRow();
            project.CreateNewRow();
            project.CreateNewRow();
            Assert.True(project.PopulateSignalsGridView(out rows, out message));
            int knx = project.mInternal.columnsCount;
            string[] names = { "A", "B", "C" };
            // Row A is enabled with an address, row B is enabled without one, and row C is
            // disabled without one.
            string[] addresses = { "1/1/1", "", "" };
            for (int i = 0; i < 3; i++)
            {
                rows[i].Cells[project.mInternal.COL_ENABLED].Value = i < 2;
                rows[i].Cells[project.mInternal.COL_BACNAME].Value = names[i];
                rows[i].Cells[knx + project.mExternal.COL_SENDING].Value = addresses[i];
                // UpdateObjectsFromRowInfo copies each row into the objects at the same index,
                // which is what CheckProject reads.
                project.UpdateObjectsFromRowInfo(rows[i], i);
            }
            int firstError = -1;
            ErrorCheckProject error;
            // The check fails on row B, index 1, and reports the signal error with its message.
            // The disabled row C does not change the first error.
            Assert.False(project.CheckProject(ref firstError, false, out error, out message));
            Assert.Equal(ErrorCheckProject.SIGNAL, error);
            Assert.Equal(1, firstError);
            Assert.Equal("Set a group address", message);
        }

        [Fact]
        public void BacnetKnxLicenceLimitsTheObjectsOfTheProject()
        {
            ProjectBacNetKnx project = new ProjectBacNetKnx(Internal_Protocol.BACNET, External_Protocol.KNX, false);
            // The licence is set either by a numeric level or by a text. Level 1 allows 100
            // signals and the text "250" allows 250. For "7", GetMaxSignals returns -1.
            project.SetManualLicense(1, null);
            Assert.Equal(100, project.GetMaxSignals());
            project.SetManualLicense(0, "250");
            Assert.Equal(250, project.GetMaxSignals());
            project.SetManualLicense(0, "7");
            Assert.Equal(-1, project.GetMaxSignals());
        }

        [Fact]
        public void EsfImportCreatesARegisterAndAKnxObjectPerSelectedAddress()
        {
            List<DataGridViewRow> rows = null;
            Knx_Extract_Rows_Esf_Error error;
            // "MS" selects the import layout for a Modbus project. The rows are loaded into a grid
            // whose columns come from CreateImportColumns(false).
            Assert.True(new EsfProjectParser().ExtractRowsFromESFProj(TestData("knx.esf"), "MS", ref rows, out error));
            using (DataGridView grid = new DataGridView() { AllowUserToAddRows = false })
            {
                grid.Columns.AddRange(EsfProjectParser.CreateImportColumns(false).ToArray());
                grid.Rows.AddRange(rows.ToArray());
                // The second ESF row is deselected, so only rows 0 and 2 of the three become
                // signals.
                grid.Rows[1].Cells[EsfProjectParser.IMPORT_COL_SELECT].Value = false;
                ProjectMBSKNX project = new ProjectMBSKNX(Internal_Protocol.MBS, External_Protocol.KNX, false);
                project.UpdateSignalsGridView += (s, e) => { };
                // The "-" argument joins the group name and the address name into each register's
                // description, as the expected "Lights-Kitchen switch" shows.
                project.PopulateProjectFromKNXDataGridView(grid, 0, true, false, true, false, "-", true);

                Assert.Equal(new[] { "Lights-Kitchen switch", "Heating-Kitchen temperature" }, project.mInternal.MbsObjects.Select(x => x.description));
                // The new registers are numbered from 0 in import order, and the first one is
                // read-write.
                Assert.Equal(new[] { 0, 1 }, project.mInternal.MbsObjects.Select(x => x.address));
                Assert.Equal(MbsReadWrite.READWRITE, project.mInternal.MbsObjects[0].readWrite);
                Assert.Equal(new[] { "1/1/1", "2/1/1" }, project.mExternal._knxObjects.Select(x => x.SendingGA.AddressString));
                // 511 is 1.x and 2047 is 7 × 256 + 255, the 7.x type of the third ESF row.
                Assert.Equal(new[] { 511, 2047 }, project.mExternal._knxObjects.Select(x => x.Dpt.Value));
            }
        }

        [Fact]
        public void EtsProjectImportGivesBacnetObjectsOfTheRowTypes()
        {
            // This folder differs from the one used by EtsProjectGivesItsObjectsAddressesAndTypes,
            // and any earlier archive is deleted before zipping, because CreateFromDirectory fails
            // on an existing file.
            string folder = Path.Combine(Path.GetTempPath(), "KnxTestsBacnet");
            Directory.CreateDirectory(folder);
            string archive = Path.Combine(folder, "demo.knxproj");
            File.Delete(archive);
            ZipFile.CreateFromDirectory(TestData("KnxProject"), archive);
            KnxProjectParser parser = new KnxProjectParser();
            Knx_Project_Parser_Error error;
            Assert.True(parser.InitializeKNXProject(archive, out error) && parser.LoadKNXProject() && parser.PopulateKNXObjects());
            using (DataGridView grid = new DataGridView() { AllowUserToAddRows = false })
            {
                grid.Columns.AddRange(EsfProjectParser.CreateImportColumns(true).ToArray());
                // The rows use the ESF import layout with BACnet columns, at group-address level
                // 3.
                grid.Rows.AddRange(parser.ExtractRowsFromKNXProj("BS", 3).ToArray());
                ProjectBacNetKnx project = new ProjectBacNetKnx(Internal_Protocol.BACNET, External_Protocol.KNX, false);
                project.UpdateSignalsGridView += (s, e) => { };
                // The " " argument is the name separator: each BACnet name is the address name, a
                // space, then the object description.
                project.PopulateProjectFromKNXDataGridView(grid, 0, false, false, true, true, " ", false);

                Assert.Equal(new[] { "Kitchen switch Switch", "Kitchen temperature Temperature" }, project.mInternal.BacObjects.Select(x => x.Name));
                Assert.Equal(new[] { BacnetType.BV, BacnetType.AV }, project.mInternal.BacObjects.Select(x => x.TypeIndex).ToArray());
                Assert.Equal("1/1/3", JalvirixKnx.GetListeningGAString(project.mExternal._knxObjects[0].ListeningGAList));
                // The temperature object keeps its transmit and read flags from the project.
                Assert.True(project.mExternal._knxObjects[1].T && project.mExternal._knxObjects[1].R);

                string message;
                Assert.True(project.PreXBLActions(out message));
                // Each BACnet object points at the position of its KNX object.
                Assert.Equal(new[] { 0x8000, 0x8001 }, project.mInternal.EnabledBacObjects.OrderBy(x => x.ConfigID).Select(x => x.ExternalID));
                // and each KNX object at the row of its BACnet object in the table sorted by object ID.
                Assert.Equal(new[] { 1, 0 }, project.mExternal._enabledKnxObjects.Select(x => x.ExternalID));
            }
        }

        /// <summary>
        /// Each ASCII string is paired with the KNX object in the same row. The gateway gets the
        /// pairs in string order, not row order.
        /// </summary>
        [Fact]
        public void AsciiStringsFollowTheirKnxObjectsAndAreSentInStringOrder()
        {
            ProjectAsciiKnx project = new ProjectAsciiKnx(false);
            project.CreateNewRow();
            project.CreateNewRow();
            List<DataGridViewRow> rows;
            string message;
            Assert.True(project.PopulateSignalsGridView(out rows, out message));
            int knx = project.mInternal.columnsCount;
            DataGridViewRow row = rows[0];
            row.Cells[project.mInternal.COL_ENABLED].Value = true;
            row.Cells[project.mInternal.COL_ASCIISTRING].Value = "Z0001";
            row.Cells[knx + project.mExternal.COL_DPT].Value = "1.001: switch";
            // Both the transmit and read flags are turned off before the row is checked.
            row.Cells[knx + project.mExternal.COL_T].Value = KnxComObject.FLAG_OFF;
            row.Cells[knx + project.mExternal.COL_R].Value = KnxComObject.FLAG_OFF;
            bool isCorrect = true;
            // Checking the DPT cell also fills the ASCII side: the 1-bit type sets the digital
            // kind, and with transmit and read off the string becomes read-only, as the next two
            // assertions read back.
            Assert.NotNull(project.CheckThisRow(row, ref isCorrect, knx + project.mExternal.COL_DPT));
            Assert.Equal(JalvirixAscii.ConvertADToString(AsciiAdMode.DIGITAL), row.Cells[project.mInternal.COL_DIGITAL].Value);
            Assert.Equal(JalvirixAscii.GetRWStringFromIndex(AsciiReadWrite.READ), row.Cells[project.mInternal.COL_READWRITE].Value);
            project.UpdateObjectsFromRowInfo(row, 0);
            // Row 1 is enabled with its default string, which sorts before "Z0001".
            rows[1].Cells[project.mInternal.COL_ENABLED].Value = true;
            project.UpdateObjectsFromRowInfo(rows[1], 1);

            // "D0001" sorts before "Z0001", so the second signal is sent first.
            Assert.True(project.PreXBLActions(out message));
            Assert.Equal(new[] { "D0001", "Z0001" }, project.mInternal._enabledAsciiObjects.Select(x => x.asciiString));
            // After sorting, the first KNX object sent points at row 1 and the second at row 0.
            Assert.Equal(new[] { 1, 0 }, project.mExternal._enabledKnxObjects.Select(x => x.ExternalID));
        }

        /// <summary>
        /// Each case pairs a DPT with the register length and format that GetRegisterFromDPT
        /// returns. 1-bit and 2-byte types give 16 bits, 4-byte types give 32, and the signed
        /// 4-byte type 13.x gives SHORT.
        /// </summary>
        [Theory]
        [InlineData("1.001: switch", 16, DataFormat.UNSIGNED)]
        [InlineData("9.001: temperature (ºC)", 16, DataFormat.SHORT)]
        [InlineData("13.x: (4-byte, Signed Value)", 32, DataFormat.SHORT)]
        [InlineData("14.x: (4-byte, Float Value)", 32, DataFormat.FLOAT)]
        [InlineData("12.001: counter pulses (unsigned)", 32, DataFormat.UNSIGNED)]
        public void ImportedDptGivesTheRegisterThatHoldsIt(string dpt, int lenBits, DataFormat format)
        {
            int actualLenBits, actualFormat;
            ProjectMBSKNX.GetRegisterFromDPT(dpt, out actualLenBits, out actualFormat);
            Assert.Equal(lenBits, actualLenBits);
            Assert.Equal((int)format, actualFormat);
        }

        [Fact]
        public void InvalidAddressesAreRejectedInTheGrid()
        {
            InternalKnx knx = new InternalKnx(false);
            string message;
            RowValidation error;
            // The sending column takes only one address, so a list fails there. In the listening
            // column, main group 40 fails the list, while a spaced list mixing three-level and
            // two-level addresses passes.
            Assert.False(knx.CheckAllowedValue(knx.COL_SENDING, "1/1/1,1/1/2", out message, out error));
            Assert.False(knx.CheckAllowedValue(knx.COL_LISTENING, "1/1/1, 40/1/1", out message, out error));
            Assert.True(knx.CheckAllowedValue(knx.COL_LISTENING, "1/1/1, 1/5", out message, out error));
            // An empty sending cell is allowed by CheckAllowedValue.
            Assert.True(knx.CheckAllowedValue(knx.COL_SENDING, "", out message, out error));
        }

        [Fact]
        public void HvacSettingsEditedOnTheKnxPageAreSavedInTheProject()
        {
            ProjectKnxMe project = new ProjectKnxMe(Internal_Protocol.KNX_HVAC, External_Protocol.ME, false);
            // All four project events get empty handlers so that raising them needs no window.
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateThisSignalGridView += (s, e) => { };
            project.UpdateNeedSave += (s, e) => { };
            project.StopUpdateSignalsGridView += (s, e) => { };
            // LoadInternalForm returns the HVAC settings page, and LoadInternalConfigOptions fills
            // it from the project before the controls are changed.
            using (frmInternalKNX_HVAC form = (frmInternalKNX_HVAC)project.LoadInternalForm())
            {
                project.LoadInternalConfigOptions(form);
                form.cb_opModeBaseDPT.SelectedIndex = (int)Base_Dpt_Hvac.DPT_5X;
                form.cb_opModeBitStatus.Checked = true;
                form.cb_fanSpeedDPT.SelectedIndex = (int)DptFanSpeed.DPT_VALUE2;
                form.cb_fanSpeedAutoEnabled.Checked = true;
                form.cb_vanePositionDPT.SelectedIndex = (int)DptVanePosition.DPT_SCALING;
                form.cb_vanePositionBitControl.Checked = true;
                form.cb_tempSensorEnabled.Checked = true;
            }

            XmlDocument xDoc = new XmlDocument();
            XmlElement node = xDoc.CreateElement("InternalProtocol");
            // The XML is written after the page has been disposed, so the test checks that the
            // edits reached the project by then.
            project.GetInternalXMLNode(ref node, xDoc);
            ProjectKnxMe read = new ProjectKnxMe(Internal_Protocol.KNX_HVAC, External_Protocol.ME, false);
            read.ParseInternalProtocol(node);
            Assert.Equal(Base_Dpt_Hvac.DPT_5X, read.mInternal.operatingModeConfig.OpmodeDpt);
            Assert.True(read.mInternal.operatingModeConfig.BitStatusEnabled);
            Assert.Equal(DptFanSpeed.DPT_VALUE2, read.mInternal.fanSpeedConfig.DptValue);
            Assert.True(read.mInternal.fanSpeedConfig.AutoEnabled);
            Assert.Equal(DptVanePosition.DPT_SCALING, read.mInternal.vanePositionConfig.DptValue);
            Assert.True(read.mInternal.vanePositionConfig.BitControlEnabled);
            Assert.True(read.mInternal.tempSensorConfig.Enabled);
        }

        [Fact]
        public void AutoEnumerationNumbersTheSelectedSendingAddresses()
        {
            KnxAutoEnumStruct result;
            // The dialog is shown so that its controls exist; the argument 3 is passed to its
            // constructor.
            using (frmAutoEnumKNX form = new frmAutoEnumKNX(3))
            {
                form.Show();
                form.Controls.Find("tb_startVal", true)[0].Text = "1/1/10";
                ((NumericBoxEx)form.Controls.Find("nb_increment", true)[0]).Value = 2;
                ((RadioButton)form.Controls.Find("rb_level3", true)[0]).Checked = true;
                ((Button)form.Controls.Find("b_save", true)[0]).PerformClick();
                // The result is read after Save is clicked, while the dialog is not yet disposed.
                // 1/1/10 is 2048 + 256 + 10 = 2314.
                result = form.AutoEnumResult;
            }
            Assert.Equal(2314, result.StartAddress);
            Assert.Equal(2, result.Increment);
            Assert.Equal(3, result.Level);

            InternalKnx knx = new InternalKnx(false);
            using (DataGridView grid = new DataGridView())
            using (Form host = new Form())
            {
                // The grid gets its columns from GetInternalCols, so the KNX column indexes apply
                // to it directly.
                host.Controls.Add(grid);
                grid.Columns.AddRange(knx.GetInternalCols().ToArray());
                for (int i = 0; i < 3; i++)
                {
                    knx.CreateKNXObject(i, i, "1.001: switch", "", false, false, false, true, false, true, 3, 0, "", "", false, false, false, "");
                    DataGridViewRow row = new DataGridViewRow();
                    knx.PopulateRow(ref row, i);
                    grid.Rows.Add(row);
                }
                host.Show();
                grid.ClearSelection();
                grid.Rows[0].Cells[knx.COL_SENDING].Selected = true;
                grid.Rows[2].Cells[knx.COL_SENDING].Selected = true;
                // Only the selected sending cells are numbered. Row 0 gets the start address
                // 1/1/10, row 1 is skipped, and row 2 gets 2314 + 2 = 2316, which is 1/1/12. The
                // increment counts selected cells, not rows.
                Assert.True(knx.AutoEnumGroupAddresses(result.StartAddress, result.Increment, result.Level, grid.SelectedCells, knx.columnsCount));
                Assert.Equal("1/1/10", knx._knxObjects[0].SendingGA.AddressString);
                Assert.Equal("", knx._knxObjects[1].SendingGA.AddressString);
                Assert.Equal("1/1/12", knx._knxObjects[2].SendingGA.AddressString);
                // The grid cell is rewritten as well as the object.
                Assert.Equal("1/1/12", grid.Rows[2].Cells[knx.COL_SENDING].Value);
                // A cancelled dialog numbers nothing.
                Assert.False(knx.AutoEnumGroupAddresses(-1, -1, 3, grid.SelectedCells, knx.columnsCount));
            }
        }

        [Fact]
        public void EsfFileGivesOneSelectableRowPerGroupAddress()
        {
            EsfProjectParser parser = new EsfProjectParser();
            List<DataGridViewRow> rows = null;
            Knx_Extract_Rows_Esf_Error error;
            // The "BS" layout adds a BACnet type cell at index 7 after the seven ESF cells.
            Assert.True(parser.ExtractRowsFromESFProj(TestData("knx.esf"), "BS", ref rows, out error));
            Assert.Equal(Knx_Extract_Rows_Esf_Error.OK, error);
            Assert.Equal(3, rows.Count);
            DataGridViewRow first = rows[0];
            // The cells in order: selected, group name, middle name, address, address name, DPT
            // label and description.
            Assert.Equal(new object[] { true, "Lights", "Ground floor", "1/1/1", "Kitchen switch", "1.x: (1-bit)", "Kitchen light" },
                first.Cells.Cast<DataGridViewCell>().Take(7).Select(x => x.Value));
            Assert.Equal(JalvirixBACnet.ParseBacTypeString(BacnetType.BV), first.Cells[7].Value);
            // The 2-byte unsigned type of the third row maps to an analog value, while the 1-bit
            // first row maps to a binary value.
            Assert.Equal("7.x: (2-byte, Unsigned Value)", rows[2].Cells[5].Value);
            Assert.Equal(JalvirixBACnet.ParseBacTypeString(BacnetType.AV), rows[2].Cells[7].Value);
        }

        [Fact]
        public void EsfLineThatDoesNotParseAfterTheHeaderStopsTheImport()
        {
            string file = Path.GetTempFileName();
            // The first line is a header and is skipped. The second is a tab-separated address
            // line that parses. The third does not parse, so the whole import fails with LINE_FAIL
            // rather than skipping it.
            File.WriteAllLines(file, new[] { "Header", "Lights.Floor.Lamp\t1/1/1\tEIS 1 'Switching' (1 Bit)\tLow", "broken line" });
            EsfProjectParser parser = new EsfProjectParser();
            List<DataGridViewRow> rows = null;
            Knx_Extract_Rows_Esf_Error error;
            Assert.False(parser.ExtractRowsFromESFProj(file, "MS", ref rows, out error));
            Assert.Equal(Knx_Extract_Rows_Esf_Error.LINE_FAIL, error);
            // Once the file is deleted, the same parser call reports FILE_NOT_FOUND.
            File.Delete(file);
            Assert.False(parser.ExtractRowsFromESFProj(file, "MS", ref rows, out error));
            Assert.Equal(Knx_Extract_Rows_Esf_Error.FILE_NOT_FOUND, error);
        }

        [Fact]
        public void EtsProjectGivesItsObjectsAddressesAndTypes()
        {
            // The parser extracts into a temp folder named after the archive, so the archive
            // itself is kept elsewhere.
            string folder = Path.Combine(Path.GetTempPath(), "KnxTestsArchive");
            Directory.CreateDirectory(folder);
            string archive = Path.Combine(folder, "demo.knxproj");
            File.Delete(archive);
            ZipFile.CreateFromDirectory(TestData("KnxProject"), archive);
            KnxProjectParser parser = new KnxProjectParser();
            Knx_Project_Parser_Error error;
            // InitializeKNXProject, LoadKNXProject and PopulateKNXObjects are called in that
            // order, each one using what the one before it loaded.
            Assert.True(parser.InitializeKNXProject(archive, out error));
            Assert.False(parser.NeedPassword);
            Assert.True(parser.LoadKNXProject());
            Assert.Equal(KNXProjectSchema.SCHEMA_20, parser.ProjectSchema);
            Assert.Equal(3, parser.ExtractGALevel());
            Assert.True(parser.PopulateKNXObjects());

            Assert.Equal(2, parser.comObjects.Count);
            KnxProjComObject sw = parser.comObjects[0];
            Assert.Equal("Switch", sw.description);
            Assert.True(sw.W && sw.commEnabled && !sw.R && !sw.T);
            // Address lookups take the group-address table, the object's address reference and the
            // level. The switch sends on 1/1/1 and listens on 1/1/3.
            Assert.Equal("1/1/1", parser.ExtractGAValueOfThisAddress(parser.GAddresses, sw.sendingName, 3));
            Assert.Equal("1/1/3", parser.ExtractSendingAddresses(parser.GAddresses, sw.listeningName, 3));
            Assert.Equal("Lights", parser.ExtractGPNameOfThisAddress(parser.GAddresses, sw.sendingName));
            Assert.Equal("Kitchen switch", parser.ExtractGANameOfThisAddress(parser.GAddresses, sw.sendingName));
            // Without a type of its own, the object takes the type of its sending address.
            Assert.Equal("1.001: switch", parser.GetValueFromKNXProjDPTType(sw.dataType, sw.sendingName, parser.GAddresses));

            KnxProjComObject temperature = parser.comObjects[1];
            // The project sets the read flag over the catalog.
            Assert.True(temperature.R && temperature.T);
            Assert.Equal("2/1/1", parser.ExtractGAValueOfThisAddress(parser.GAddresses, temperature.sendingName, 3));
            Assert.Equal("9.001: temperature (ºC)", parser.GetValueFromKNXProjDPTType(temperature.dataType, temperature.sendingName, parser.GAddresses));
            // GetValueFromKNXProjObjSize maps the object size to a generic type label, here the
            // 2-byte unsigned one, without needing the address table.
            Assert.Equal("7.x: (2-byte, Unsigned Value)", parser.GetValueFromKNXProjObjSize(temperature.objectSize, null, null));

            // The import rows have the layout of the ESF rows, with the listening addresses last.
            List<DataGridViewRow> rows = parser.ExtractRowsFromKNXProj("BS", parser.ExtractGALevel());
            Assert.Equal(new object[] { true, "Lights", "Ground floor", "1/1/1", "Kitchen switch", "1.001: switch", "Switch" },
                rows[0].Cells.Cast<DataGridViewCell>().Take(7).Select(x => x.Value));
            Assert.Equal(JalvirixBACnet.ParseBacTypeString(BacnetType.BV), rows[0].Cells[7].Value);
            // After the BACnet cell, the flag cells hold " " when unset and the letter when set;
            // only W is set here, and the listening addresses are the last cell.
            Assert.Equal(new object[] { " ", " ", " ", "W", " ", "1/1/3" }, rows[0].Cells.Cast<DataGridViewCell>().Skip(8).Select(x => x.Value));
            Assert.Equal("9.001: temperature (ºC)", rows[1].Cells[5].Value);
            Assert.Equal(JalvirixBACnet.ParseBacTypeString(BacnetType.AV), rows[1].Cells[7].Value);
        }

        [Fact]
        public void ArchiveThatIsNotAProjectIsReportedAsMissing()
        {
            // A file that is not a zip archive is reported as FILE_NOT_FOUND, the same code as a
            // missing file.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "not a zip");
            Knx_Project_Parser_Error error;
            Assert.False(new KnxProjectParser().InitializeKNXProject(file, out error));
            Assert.Equal(Knx_Project_Parser_Error.FILE_NOT_FOUND, error);
            File.Delete(file);
        }

        #endregion Jobs
    }
}
