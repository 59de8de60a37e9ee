using QuameTix.Protocols.ASCII;
using QuameTix.Protocols.ASCII.Internal;
using QuameTix.Protocols.LON;
using QuameTix.Protocols.PRT;
using QuameTix.Protocols.PRT.External;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace QuameTix.Tests
{
    public class PrtLonAsciiTests
    {
        private static ExternalPrt PrtSignals(PrtOffsetMode mode, params AbDataType[] inputs)
        {
            ExternalPrt prt = new ExternalPrt() { offsetMode = mode };
            for (int i = 0; i < inputs.Length; i++)
            {
                prt.CreatePRTObject(i, i, "Signal" + i, true, inputs[i], PrtDirection.INPUT, true);
            }
            return prt;
        }

        [Fact]
        public void GsdFileDescribesTheCyclicDataOfTheSignals()
        {
            ExternalPrt prt = PrtSignals(PrtOffsetMode.ALIGNMENT_16, AbDataType.ABP_BIT1, AbDataType.ABP_FLOAT);
            prt.CreatePRTObject(2, 2, "Command", true, AbDataType.ABP_UINT16, PrtDirection.OUTPUT, true);
            string path = Path.Combine(Path.GetTempPath(), "prt_test_gsd.xml");

            Assert.True(prt.ExportGSD(path, Internal_Protocol.BACNET, out GsdError error));

            XmlDocument gsd = new XmlDocument();
            gsd.Load(path);
            XmlNodeList inputs = gsd.SelectNodes("//IOData/Input/DataItem");
            Assert.Equal(new[] { "Unsigned8", "OctetString", "Float32" }, inputs.Cast<XmlElement>().Select(x => x.GetAttribute("DataType")));
            Assert.Equal("Signal0", ((XmlElement)inputs[0].FirstChild).GetAttribute("TextId"));
            Assert.Equal("Unsigned16", ((XmlElement)gsd.SelectSingleNode("//IOData/Output/DataItem")).GetAttribute("DataType"));
            Assert.Equal(GsdError.NO_ERROR, error);
        }

        [Theory]
        [InlineData(PrtOffsetMode.NOT_ALIGNMENT, new[] { 0, 0, 1, 5, 7 }, 8)]
        [InlineData(PrtOffsetMode.ALIGNMENT_16, new[] { 0, 0, 2, 6, 8 }, 9)]
        [InlineData(PrtOffsetMode.ALIGNMENT_32, new[] { 0, 0, 4, 8, 12 }, 13)]
        public void CyclicSignalsAreLaidOutByTheAlignment(PrtOffsetMode mode, int[] byteOffsets, int blobSize)
        {
            ExternalPrt prt = PrtSignals(mode, AbDataType.ABP_BIT1, AbDataType.ABP_BIT1, AbDataType.ABP_FLOAT, AbDataType.ABP_UINT16, AbDataType.ABP_BIT1);
            prt.UpdateOffsets();
            Assert.Equal(byteOffsets, prt._prtObjects.Select(x => x.inputByteOffset));
            Assert.Equal(new[] { 0, 1, -1, -1, 0 }, prt._prtObjects.Select(x => x.inputBitOffset));
            Assert.Equal(blobSize, prt.inputBlobSize);
            Assert.Equal(0, prt.outputBlobSize);
        }

        [Fact]
        public void DisabledAndAcyclicSignalsTakeNoOffset()
        {
            ExternalPrt prt = PrtSignals(PrtOffsetMode.NOT_ALIGNMENT, AbDataType.ABP_FLOAT, AbDataType.ABP_FLOAT, AbDataType.ABP_FLOAT);
            prt._prtObjects[0].isEnabled = false;
            prt._prtObjects[1].isCyclic = false;
            prt.UpdateOffsets();
            Assert.Equal(new[] { -1, -1, 0 }, prt._prtObjects.Select(x => x.inputByteOffset));
            Assert.Equal(4, prt.inputBlobSize);
        }

        [Fact]
        public void XifFileGivesTheNetworkVariablesOfTheDevice()
        {
            List<LonObject> variables = JalvirixLon.ReadXifVariables(Path.Combine("TestData", "Thermostat.xif"));
            Assert.Equal(new[] { "nvoSpaceTemp", "nviSetpoint", "nviFanSwitch" }, variables.Select(x => x.nvName));
            Assert.Equal(new[] { 0, 1, 2 }, variables.Select(x => x.nvIndex));
            Assert.Equal(new[] { 105, 105, JalvirixLon.SNVT_SWITCH }, variables.Select(x => x.snvtNumber));
            Assert.Equal(new[] { LonReadWrite.READ, LonReadWrite.WRITE, LonReadWrite.WRITE }, variables.Select(x => x.rwMode).ToArray());
            Assert.Null(JalvirixLon.ReadXifVariables(Path.Combine("TestData", "knx.esf")));
        }

        [Theory]
        [InlineData("D0001", true)]
        [InlineData("", false)]
        [InlineData("TEMP 1", false)]
        [InlineData("A1234567890123456", false)]
        public void AsciiStringsArePrintableWithoutSpaces(string text, bool valid)
        {
            InternalAscii ascii = new InternalAscii(false, false);
            Assert.Equal(valid, ascii.CheckAllowedValue(ascii.COL_ASCIISTRING, text, out string message, out RowValidation result));
        }
    }
}
