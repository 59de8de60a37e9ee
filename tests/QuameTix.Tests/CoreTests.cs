/*
 * Checks the editor's core rules without a gateway or a window. They cover which edition codes and
 * gateway applications a project accepts, how template names follow from an application and
 * licence, and how conversions and remap tables survive writing and reading their XML nodes. They
 * also cover how imported conversion cells are validated, and how the binary configuration tree is
 * serialized, parsed and rejected when cut short. Most tests build their input inline and compare
 * it with the result of one static call.
 */
using QuameTix.Enums;
using QuameTix.Projects;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Xunit;

namespace QuameTix.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// A code list is accepted when one entry is 4. A list with an empty entry, as in "0,,4",
        /// is refused even though it holds 4. A project with no OEMCode attribute is accepted.
        /// </summary>
        [Theory]
        [InlineData("4", true)]
        [InlineData("0,4", true)]
        [InlineData("0,3", false)]
        [InlineData("0,,4", false)]
        public void ProjectOpensOnlyWithThisEditionsCode(string codes, bool compatible)
        {
            var xDoc = new XmlDocument();
            XmlAttribute attribute = xDoc.CreateAttribute("OEMCode");
            attribute.Value = codes;
            Assert.Equal(compatible, JalvirixOem.CheckProjectCompatibilityOEM(attribute));
            Assert.True(JalvirixOem.CheckProjectCompatibilityOEM(null));
        }

        /// <summary>
        /// The name match is case-sensitive, and one project id can accept more than one
        /// application name. A longer name that starts with the expected one can also pass, as the
        /// fourth row expects.
        /// </summary>
        [Theory]
        [InlineData(CompId.IBOX_BAC_DALI, "IBOX-BAC-DALI", true)]
        [InlineData(CompId.IBOX_BAC_MBM, "IBOX-BACIP-MBM", true)]
        [InlineData(CompId.IBOX_BACIP_MBM, "IBOX-BAC-MBM", false)]
        [InlineData(CompId.IBOX_BAC_KNX, "IBOX-BAC-KNX-d", true)]
        [InlineData(CompId.SCY_2DALI, "IBOX-BAC-DALI", true)]
        [InlineData(CompId.SCY_1DALI, "IBOX-BACIP-DALI", true)]
        [InlineData(CompId.SCY_1DALI, "IBOX-BAC-DALI", false)]
        [InlineData(CompId.IBOX_KNX_DALI, "ibox-knx-dali", false)]
        public void GatewayApplicationMustMatchTheProject(CompId projectId, string appName, bool accepted)
        {
            Assert.Equal(accepted, IntesisLicense.CheckDeviceAppname(projectId, appName));
        }

        [Fact]
        public void GatewayLicenceMustMatchWhenTheProjectAsksForIt()
        {
            // When the last argument is -1 no licence comparison happens. Otherwise 64 against 64
            // passes and 64 against 128 fails, for either project id.
            Assert.True(IntesisLicense.CheckDeviceAppname(CompId.IBOX_BAC_DALI, "IBOX-BAC-DALI", 64, -1));
            Assert.True(IntesisLicense.CheckDeviceAppname(CompId.IBOX_BAC_DALI, "IBOX-BAC-DALI", 64, 64));
            Assert.False(IntesisLicense.CheckDeviceAppname(CompId.IBOX_BAC_DALI, "IBOX-BAC-DALI", 64, 128));
            Assert.False(IntesisLicense.CheckDeviceAppname(CompId.SCY_2DALI, "IBOX-BAC-DALI", 64, 128));
        }

        /// <summary>
        /// Expected names use underscores. Some applications get the licence appended in
        /// parentheses and others do not, an application can map to a template of another name, and
        /// an unknown application yields NOT_DEF.
        /// </summary>
        [Theory]
        [InlineData("IBOX-BACIP-DALI", "64", "IBOX_BAC_DALI (64)")]
        [InlineData("IBOX-MBTCP-MBUS", "64", "IBOX_MBS_MBUS")]
        [InlineData("PA-AC-KNX", "16", "PA_AC_KNX (16)")]
        [InlineData("IBOX-BAC-KNX", "1", "IBOX_BAC_KNX")]
        [InlineData("NOT-AN-APP", "1", "NOT_DEF")]
        public void TemplateNameComesFromTheApplicationAndLicence(string appName, string licence, string expected)
        {
            Assert.Equal(expected, IntesisLicense.GetTemplateAppname(appName, licence));
        }

        [Fact]
        public void EditionSupportsOnlyItsOwnApplications()
        {
            // The edition accepts only its own two ids, and its order code is matched
            // case-sensitively.
            Assert.True(JalvirixOem.SupportedAppName(CompId.SCY_1DALI));
            Assert.True(JalvirixOem.SupportedAppName(CompId.SCY_2DALI));
            Assert.False(JalvirixOem.SupportedAppName(CompId.IBOX_BAC_DALI));
            Assert.True(JalvirixOem.CheckOrderCode("SCY-1DALI"));
            Assert.False(JalvirixOem.CheckOrderCode("scy-1DALI"));
        }

        [Fact]
        public void ConversionsAndRemappingsReadBackFromTheProjectFileNodes()
        {
            // Running under de-DE, whose decimal separator is a comma, checks that 2.5 and 20.5
            // are written and read independently of the thread culture. The finally block restores
            // the culture so later tests on this thread are unaffected.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                ConversionsAndRemappingsReadBack();
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static void ConversionsAndRemappingsReadBack()
        {
            var xDoc = new XmlDocument();
            var filters = new List<Conversion> { new Conversion { Index = 0, Description = "f", Type = ConversionType.FILTER, Param1 = 2 } };
            var operations = new List<Conversion> { new Conversion { Index = 1, Description = "x2", Type = ConversionType.ARITH, Param1 = 0, Param2 = 2.5f } };
            // Filters and arithmetic operations share one Conversions node but must come back in
            // their own lists, keeping their type and float parameter.
            XmlElement conversions = JalvirixXML.GetConversionsNode(xDoc, filters, operations);

            Assert.True(JalvirixXML.ParseConversionsFromXML(conversions, out List<Conversion> readOperations, out List<Conversion> readFilters));
            Assert.Single(readFilters);
            Assert.Equal(ConversionType.FILTER, readFilters[0].Type);
            Assert.Single(readOperations);
            Assert.Equal(ConversionType.ARITH, readOperations[0].Type);
            Assert.Equal(2.5f, readOperations[0].Param2);

            // A remap table pairs each input value with the output at the same position, so both
            // lists must round-trip in order.
            var map = new RemapLut { index = 0, numberOfElements = 2, inputValues = new List<float> { 0, 1 }, outputValues = new List<float> { 10, 20.5f } };
            XmlElement remaps = JalvirixXML.GetRemappingsNode(xDoc, new List<RemapLut> { map });
            var readMaps = new List<RemapLut>();
            Assert.True(JalvirixXML.ParseRemappingFromXML(remaps, readMaps));
            Assert.Equal(new List<float> { 0, 1 }, readMaps[0].inputValues);
            Assert.Equal(new List<float> { 10, 20.5f }, readMaps[0].outputValues);
        }

        /// <summary>
        /// A cell names a direction and its conversion slots, with "-" for an unused slot. A
        /// repeated index, or index 1 in the first slot, is an error. An unknown direction symbol
        /// or a three-slot list is a format error. A five-slot cell passes this table check even
        /// with index 7, which is not in the table.
        /// </summary>
        [Theory]
        [InlineData("-", RowValidation.OK)]
        [InlineData("DIRECTION[>]:INDEXES[0;1;-;-]", RowValidation.OK)]
        [InlineData("DIRECTION[</>]:INDEXES[-;-;2;0]", RowValidation.OK)]
        [InlineData("DIRECTION[>]:INDEXES[0;0;-;-]", RowValidation.ERROR)]
        [InlineData("DIRECTION[>]:INDEXES[1;-;-;-]", RowValidation.ERROR)]
        [InlineData("DIRECTION[>]:INDEXES[7;-;-;-;-]", RowValidation.OK)]
        [InlineData("DIRECTION[=]:INDEXES[0;-;-;-]", RowValidation.ERROR_FORMAT)]
        [InlineData("DIRECTION[>]:INDEXES[0;-;-]", RowValidation.ERROR_FORMAT)]
        public void ImportedConversionCellIsCheckedAgainstTheConversionsTable(string cell, RowValidation expected)
        {
            var conversions = new List<Conversion>
            {
                new Conversion { Index = 0, Type = ConversionType.FILTER },
                new Conversion { Index = 1, Type = ConversionType.ARITH },
                new Conversion { Index = 2, Type = ConversionType.SCALE }
            };
            Assert.Equal(expected, JalvirixConversion.CheckConversionsTable(cell, conversions));
        }

        [Fact]
        public void ConversionCellMapIndexMustBeAStateMap()
        {
            var maps = new List<QuameTix.Protocols.BAC.BACnetMAPState> { new QuameTix.Protocols.BAC.BACnetMAPState { index = 3 } };
            // In the five-slot form the index is looked up among the state maps: 3 exists and
            // passes, while 4 does not and is a format error.
            Assert.Equal(RowValidation.OK, JalvirixConversion.CheckThisConversionValue("DIRECTION[>]:INDEXES[3;-;-;-;-]", maps));
            Assert.Equal(RowValidation.ERROR_FORMAT, JalvirixConversion.CheckThisConversionValue("DIRECTION[>]:INDEXES[4;-;-;-;-]", maps));
        }

        [Fact]
        public void ConversionNodeWithoutAnAttributeIsRejected()
        {
            var xDoc = new XmlDocument();
            // The element carries fewer attributes than the writer produces, and the whole parse
            // returns false rather than a partial list.
            xDoc.LoadXml("<Conversions><Conversion Id=\"0\" Description=\"a\" Type=\"2\" Param1=\"1\" /></Conversions>");
            Assert.False(JalvirixXML.ParseConversionsFromXML(xDoc.DocumentElement, out _, out _));
        }

        [Fact]
        public void ConfigurationNodesAndArraysReadBackFromTheirBytes()
        {
            var root = new XblNode(7, 0, null, true);
            root.Items.Add(new XblNode(1, 4, XBLParser.ConvertStringToByteArrayNull("Gateway", 3, 10)));
            var array = new XblArray(2, 0, null, true, 2);
            for (int i = 0; i < 2; i++)
            {
                array.items[i] = new List<XblElement> { new XblNode(200, 2, new byte[] { (byte)i, 0xFF }) };
                // Each array item's length and data are recomputed right after the item is set,
                // and the root's only after all its children are added, before anything is
                // serialized.
                XBLParser.UpdateArrayLenghtAndData(ref array, i);
            }
            root.Items.Add(array);
            XBLParser.UpdateNodeLenghtAndData(ref root);

            // Serialize followed by parse must give back one root with the same tag, child order
            // and array contents.
            List<XblElement> parsed = XBLParser.parse(XBLParser.Serialize(root));

            var readRoot = Assert.IsType<XblNode>(Assert.Single(parsed));
            Assert.Equal(7u, readRoot.tagId);
            // The string was written with 3 as its second argument and reads back as its first
            // three characters, "Gat".
            Assert.Equal("Gat", XBLParser.ConvertByteArrayFixedToString(readRoot.Items[0].rawContent));
            var readArray = Assert.IsType<XblArray>(readRoot.Items[1]);
            Assert.Equal(200u, readArray.items[1][0].tagId);
            Assert.Equal(new byte[] { 1, 0xFF }, readArray.items[1][0].rawContent);
        }

        /// <summary>
        /// The configuration of a Modbus-DALI project of the template with two ECGs: the DALI node's
        /// containers (ports, ECGs), left for the writer to fill, and the Modbus registers array,
        /// empty with no signals, read back as they were built.
        /// </summary>
        [Fact]
        public void ModbusDaliConfigurationReadsBackWithItsEcgsAndEmptyRegisters()
        {
            var file = new XmlDocument();
            file.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "Modbus-DALI.tmpl"));
            var project = new ProjectMbsDali(Internal_Protocol.MBS, External_Protocol.DALI, false);
            project.ParseInternalProtocol(file.SelectSingleNode("/Project/InternalProtocol"));
            project.ParseExternalProtocol(file.SelectSingleNode("/Project/ExternalProtocol"));
            // The DALI model is read from the private mExternal field so that ECGs can be added
            // straight to port 0's list.
            var dali = (ExternalDali)typeof(ProjectMbsDali).GetField("mExternal", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(project);
            List<DaliEcg> ecgs = dali._portsList[0].EcgList;
            // CreateDefaultECG gets the current list and a short address; the generated
            // configuration must keep addresses 3 and 4 in that order.
            ecgs.Add(JalvirixDali.CreateDefaultECG(ecgs, 3));
            ecgs.Add(JalvirixDali.CreateDefaultECG(ecgs, 4));

            List<XblElement> read = XBLParser.parse(JalvirixXBL.GenerateXBLFile(project));

            // DALI node > ports node > ports array > port 0's ECG node (tag 3) > ECGs array, each ECG with its short address (tag 1).
            var ports = (XblArray)((XblNode)((XblNode)read[3]).Items[0]).Items[0];
            var readEcgs = (XblArray)((XblNode)ports.items[0].Single(x => x.tagId == 3)).Items[0];
            Assert.Equal(new[] { 3, 4 }, readEcgs.items.Select(ecg => (int)ecg.Single(x => x.tagId == 1).rawContent[0]));
            // Modbus node > registers node (tag 8) > registers array.
            Assert.Empty(((XblArray)((XblNode)((XblNode)read[2]).Items.Single(x => x.tagId == 8)).Items[0]).items);
        }

        [Fact]
        public void TruncatedConfigurationIsRejected()
        {
            // A configuration cut short must make parse throw FormatException rather than return a
            // partial tree.
            Assert.Throws<System.FormatException>(() => XBLParser.parse(new byte[] { 0x01, 0x05, 0x00 }));
        }
    }
}
