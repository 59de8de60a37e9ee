using System;
using System.Collections.Generic;
using System.IO;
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
            Assert.Equal(ConnectionError.OK, _comm.ConnectIPTCP(IPAddress.Loopback.ToString(), _gateway.Port, "secret", out _));
            Assert.True(established.Wait(5000));
            Assert.True(_comm.Connected);
            Assert.Equal(new List<string> { "IBOX-BAC-KNX", "1" }, appInfo);

            byte[] complete = new byte[5000];
            new Random(1).NextBytes(complete);
            var sent = new ManualResetEventSlim();
            int sentBytes = 0;
            _comm.IncrementSendData += (s, e) => sentBytes = (int)s;
            _comm.CompleteSentOK += (s, e) => sent.Set();
            _comm.SendCompleteFile(complete, "name", "description", 3000);
            Assert.True(sent.Wait(5000));
            Assert.Equal(complete.Length, sentBytes);

            var received = new ManualResetEventSlim();
            byte[] back = null;
            string progress = null;
            _comm.IncrementReceiveData += (s, e) => progress = (string)s;
            _comm.CompleteReceivedOK += (s, e) => { back = (byte[])s; received.Set(); };
            _comm.ReceiveCMPLTFile();
            Assert.True(received.Wait(5000));
            Assert.Equal(complete, back);
            Assert.Equal("5000;5000", progress);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var refused = new ManualResetEventSlim();
            _comm.ConnectionRefused += (s, e) => refused.Set();
            Assert.Equal(ConnectionError.OK, _comm.ConnectIPTCP(IPAddress.Loopback.ToString(), _gateway.Port, "wrong", out _));
            Assert.True(refused.Wait(5000));
            Assert.False(_comm.Connected);
        }
    }
}
