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
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.DALI.External.Inputs;
using QuameTix.Protocols.DALI.Inputs;
using Xunit;

namespace QuameTix.Tests
{
    public class DaliTests
    {
        private const string PROTOCOL_XML =
            "<ExternalProtocol><Ports>2</Ports><DefaultECGParams />" +
            "<PortList>" +
            "<Port Index='0' ChannelID='0'><UpdateOnInit>True</UpdateOnInit><ECGList>" +
            "<ECG Index='0' Description='Hall' Enabled='True' Type='2' Port='0' ShortAddress='0' Groups='1,3' PhysicalMin='0.1' MinLevel='1' MaxLevel='100' PowerDisabled='False' PowerLevel='100' FailDisabled='True' FailLevel='100' FadeRate='6' FadeTime='0'>" +
            "<Scenes><Scene SceneIndex='2' Percent='40' Port='0' /></Scenes></ECG>" +
            "<ECG Index='1' Description='Stairs' Enabled='True' Type='1' Port='0' ShortAddress='-1' Groups='' PhysicalMin='0.1' MinLevel='1' MaxLevel='100' PowerDisabled='False' PowerLevel='100' FailDisabled='False' FailLevel='100' FadeRate='6' FadeTime='0' />" +
            "</ECGList><GroupList><Group Index='0' Description='Ground floor' Enabled='True' Port='0' /><Group Index='1' Description='First floor' Enabled='True' Port='0' /></GroupList>" +
            "<InputDeviceList><InputDevice Index='0' Description='Sensor_1' Enabled='True' ShortAddress='1'><InstancesList>" +
            "<Instance Index='0' InstanceNumber='1' Enabled='True' Type='4' Resolution='10'><OccupancyConfig Occupancy='True' Vacant='True' Repeat='False' Movement='False' NoMovement='False' HoldTime='900' ReportTime='20' DeadTime='0' />" +
            "<LightConfig Illumination='True' ReportTime='30' DeadTime='50' HysteresisMin='1' Hysteresis='5'><CalibrationConfig><Measure Lux='150' Raw='200' /><Measure Lux='350' Raw='600' /><Measure Lux='-1' Raw='-1' /></CalibrationConfig></LightConfig></Instance>" +
            "</InstancesList></InputDevice></InputDeviceList></Port>" +
            "<Port Index='1' ChannelID='1'><UpdateOnInit>False</UpdateOnInit><ECGList>" +
            "<ECG Index='0' Description='Office' Enabled='True' Type='0' Port='1' ShortAddress='5' Groups='' PhysicalMin='0.1' MinLevel='1' MaxLevel='100' PowerDisabled='False' PowerLevel='100' FailDisabled='False' FailLevel='100' FadeRate='6' FadeTime='3' />" +
            "</ECGList><GroupList /></Port>" +
            "</PortList><Signals /></ExternalProtocol>";

        private static XmlNode Node(string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(PROTOCOL_XML);
            return doc.SelectSingleNode(xpath);
        }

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

        [Fact]
        public void LightSensorIsCalibratedWithValuesReadFromTheGateway()
        {
            Gateway gateway = StartGateway(out V6CommObject comm);
            try
            {
                DaliComm daliComm = new DaliComm(comm, DaliPortType.A);
                daliComm.InitializeComms(comm);
                daliComm.PortString = "A";
                daliComm.WinkStart += (s, e) => { };
                int raw = -1;
                daliComm.InputValueFinish += (s, e) => raw = (int)s;
                DaliInstance light = new DaliInstance(Node("//Instance"));
                Assert.True(daliComm.GetInputValue(1, light.InstanceNumber, light.Resolution));
                WaitFor(() => raw != -1);
                Assert.Equal(512, raw);

                light.LightConfig.Calibration.Measures[2].Raw = raw;
                light.LightConfig.Calibration.Measures[2].Lux = 306;
                Conversion line = new DaliInstance(light.ToXML(new XmlDocument())).LightConfig.Calibration.GenerateConversion(light.Resolution, false);
                Assert.Equal(0.5, line.Param2, 3);
                Assert.Equal(50, line.Param3, 3);
            }
            finally
            {
                comm.Disconnect();
                gateway.Stop();
            }
        }

        [Fact]
        public void EcgSettingsSentToTheGearAreReadBackFromItsAnswer()
        {
            DaliEcg sent = new DaliEcg(Node("//ECG"), new DaliEcg());
            sent.ShortAddress = 9;
            sent.MinLevel = 10;
            sent.PowerDisabled = true;
            sent.FadeRate = DaliEcgFadeRate.STEPS_2_8;
            sent.DimmingCurve = DimmingCurve.LINEAR;
            string settings = JalvirixDali.GetAllParamsStringECG(sent, out int count);
            Assert.Equal(settings.Split(';').Length - 2, count);

            DaliComm daliComm = new DaliComm(null, DaliPortType.A);
            DaliEcg read = JalvirixDali.CreateDefaultECG(new List<DaliEcg>(), 9);
            read.Type = DaliTypeEcg.LED;
            Assert.True(daliComm.ParseECGConfig(read, "1DL:CMD:A:GETCFG:" + settings, out _));
            Assert.Equal(10, read.MinLevel, 0);
            Assert.True(read.PowerDisabled);
            Assert.Equal(DaliEcgFadeRate.STEPS_2_8, read.FadeRate);
            Assert.Equal(DimmingCurve.LINEAR, read.DimmingCurve);
            Assert.Equal(sent.Groups, read.Groups);
            Assert.Equal(new[] { "2:40" }, read.Scenes.Select(x => x.Index + ":" + x.PercentValue));

            read.ShortAddress = 8;
            Assert.False(daliComm.ParseECGConfig(read, "1DL:CMD:A:GETCFG:" + settings, out _));
        }

        [Theory]
        [InlineData("1DL:CMD:A:IBUSSCAN:SA[01];IN[00];TYPE[03];RES[00];", false)]
        [InlineData("1DL:CMD:A:IBUSSCAN:SA[01];IN[0G];TYPE[03];RES[08];", false)]
        [InlineData("1DL:CMD:A:IBUSSCAN:SA[FF];IN[00];TYPE[04];RES[08];", true)]
        public void ScannedInstanceLinesAreChecked(string line, bool valid)
        {
            Assert.Equal(valid, new DaliComm(null, DaliPortType.A).ParseScannedInstance(line, out DaliScannedInstance instance));
            if (valid)
                Assert.Equal(-1, instance.ShortAddress);
        }

        [Theory]
        [InlineData("12", 12, "")]
        [InlineData("-", 255, "")]
        [InlineData("64", -1, "Please, insert a valid Short Address (0..63)")]
        [InlineData("0", -1, "Short Address already in use")]
        public void TypedShortAddressIsChecked(string typed, int address, string error)
        {
            List<DaliScannedECG> scanned = new List<DaliScannedECG> { new DaliScannedECG { ShortAddress = 0, RowIndex = 0 }, new DaliScannedECG { ShortAddress = -1, RowIndex = 1 } };
            Assert.Equal(error == "", JalvirixDali.CheckIfValidECGAddress(scanned, typed, 1, out int shortAddress, out string message));
            Assert.Equal(error, message);
            if (error == "")
                Assert.Equal(address, shortAddress);
            Assert.True(JalvirixDali.CheckIfValidECGAddress(scanned, "0", 0, out _, out _));
            Assert.True(JalvirixDali.GetMinAddress(scanned, out int free));
            Assert.Equal(1, free);
        }
    }
}
