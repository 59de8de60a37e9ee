/*
 * Drives a V6CommObject against a Gateway started on loopback for each test: it connects with a
 * password, waits for the connection events, sends a complete project file and reads it back, and
 * checks that a wrong password is refused. Each event is hooked before the call that raises it.
 * Each wait gives up after five seconds, so a silent gateway fails the test instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using GatewayStandIn;
using JalvirixComm;
using JalvirixComm.Enums;
using Xunit;

namespace QuameTix.Tests
{
    public class CommTests : IDisposable
    {
        private readonly Gateway _gateway;
        private readonly V6CommObject _comm = new V6CommObject();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own freshly started
        /// gateway and comm object. The tests connect to the Port property rather than to the 0
        /// given here.
        /// </summary>
        public CommTests()
        {
            _gateway = new Gateway(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"), "secret");
            _gateway.Start();
        }

        public void Dispose()
        {
            _comm.Disconnect();
            _gateway.Stop();
        }

        [Fact]
        public void ProjectSentToTheGatewayComesBack()
        {
            var established = new ManualResetEventSlim();
            List<string> appInfo = null;
            _comm.AppNameReceived += (s, e) => appInfo = (List<string>)s;
            _comm.ConnectionStablished += (s, e) => established.Set();
            // Returning OK only means the attempt started; the connection is confirmed later by
            // ConnectionStablished, which also follows the AppNameReceived list.
            Assert.Equal(ConnectionError.OK, _comm.ConnectIPTCP(IPAddress.Loopback.ToString(), _gateway.Port, "secret", out _));
            Assert.True(established.Wait(5000));
            Assert.True(_comm.Connected);
            Assert.Equal(new List<string> { "IBOX-BAC-KNX", "1" }, appInfo);

            // A complete file as the program builds it: the configuration, here its length element
            // alone, then the zipped project.
            string projectFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ibox");
            File.WriteAllText(projectFile, "<Project ProjectName=\"p\" />");
            byte[] xbl = XBLParser.Serialize(new XblNode(JalvirixXBL.TAG_LENGTH, 4, new byte[] { 0, 0, 0, 6 }));
            byte[] zip = JalvirixXBL.CompressProjectFile(projectFile, "received.ibox");
            byte[] complete = xbl.Concat(zip).ToArray();

            var sent = new ManualResetEventSlim();
            int sentBytes = 0;
            _comm.IncrementSendData += (s, e) => sentBytes = (int)s;
            _comm.CompleteSentOK += (s, e) => sent.Set();
            // The last IncrementSendData report must equal the whole buffer, configuration and zip
            // together, not just the zip length passed as the last argument.
            _comm.SendCompleteFile(complete, "name", "description", zip.Length);
            Assert.True(sent.Wait(5000));
            Assert.Equal(complete.Length, sentBytes);

            var received = new ManualResetEventSlim();
            byte[] back = null;
            string progress = null;
            _comm.IncrementReceiveData += (s, e) => progress = (string)s;
            _comm.CompleteReceivedOK += (s, e) => { back = (byte[])s; received.Set(); };
            _comm.ReceiveCMPLTFile();
            Assert.True(received.Wait(5000));
            // Once reception ends, the progress string holds the byte count twice, joined by a
            // semicolon.
            Assert.Equal(complete.Length + ";" + complete.Length, progress);

            var parser = new RecProjectParser();
            // The parser must split the returned bytes back into the same configuration bytes and
            // an unpacked project file with the original text.
            Assert.True(parser.InitializeProject(back, out Project_Rec_Error error));
            Assert.Equal(xbl, parser.XBLData);
            Assert.Equal(File.ReadAllText(projectFile), File.ReadAllText(parser.ProjectPath));
            parser.ClearFiles();
            File.Delete(projectFile);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var refused = new ManualResetEventSlim();
            _comm.ConnectionRefused += (s, e) => refused.Set();
            // A wrong password still returns OK here; the refusal arrives afterwards through
            // ConnectionRefused, and Connected stays false.
            Assert.Equal(ConnectionError.OK, _comm.ConnectIPTCP(IPAddress.Loopback.ToString(), _gateway.Port, "wrong", out _));
            Assert.True(refused.Wait(5000));
            Assert.False(_comm.Connected);
        }
    }
}
