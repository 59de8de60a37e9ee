// Stand-in for the gateway communication library (JalvirixComm): the comm object with the members that
// the program calls. It talks to the gateway over TCP (System.Net.Sockets) or a serial port
// (System.IO.Ports) with a plain line protocol, each line ended by CR LF:
//   TCP login:      LOGIN:<password>                      -> LOGIN:OK | LOGIN:ERR
//   Device info:    INFO?                                 -> name=value;name=value;...   then END
//                   (one line; names as the fields of DiscoveredDevice, plus cmpltSize and blMode)
//   File to it:     <CMD>:<length>[,<field>...]           -> <CMD>:READY, the bytes, then <CMD>:OK | <CMD>:ERR
//                   CMD: SENDPROJ (name, comments), SENDCFG (apply), SENDCMPLT (project length, name,
//                   description), SENDFW
//   File from it:   RECVPROJ | RECVCFG | RECVCMPLT         -> <CMD>:<length> and the bytes | <CMD>:ERR
//   Discovery:      UDP datagram INFO? to the broadcast address on the given port (or to the address in
//                   the setting GatewayDiscoverAddress of the program's config file); each gateway
//                   answers with its INFO reply.
// Every other line is the program's own command or the gateway's answer, handed on through NewCommMessage.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using JalvirixComm.Enums;

namespace JalvirixComm
{
    public class V6CommObject
    {
        private const int CONNECT_TIMEOUT = 3000;
        private const int ANSWER_TIMEOUT = 5000;
        private const int FIRMWARE_CHECK_TIMEOUT = 60000;
        private const int KEEPALIVE_PERIOD = 10000;
        private const int SERIAL_BAUDRATE = 115200;
        private const int BLOCK_SIZE = 1024;
        private const string END_OF_LINE = "\r\n";
        private static readonly string[] RECEPTION_COMMANDS = { "RECVPROJ", "RECVCFG", "RECVCMPLT" };

        #region Events

        /// <summary>Text received from the gateway; the sender is the text, lines split by CR LF.</summary>
        public event EventHandler NewCommMessage;
        /// <summary>The gateway answered from its boot loader; the console should be shown.</summary>
        public event EventHandler ShowConsole;
        public event EventHandler ConnectionStablished;
        /// <summary>The sender is the reason, for the user.</summary>
        public event EventHandler ConnectionRefused;
        /// <summary>The sender is the reason, for the user; empty when there is nothing to tell.</summary>
        public event EventHandler ConnectionLoss;
        /// <summary>The sender is the count of bytes sent so far.</summary>
        public event EventHandler IncrementSendData;
        /// <summary>The sender is "position;total".</summary>
        public event EventHandler IncrementReceiveData;
        /// <summary>The sender is the count of firmware bytes sent so far.</summary>
        public event EventHandler IncrementSendFirmware;
        public event EventHandler CompleteSentOK;
        /// <summary>The sender is a DataSentError.</summary>
        public event EventHandler CompleteSentNOK;
        /// <summary>The sender is the byte array received.</summary>
        public event EventHandler CompleteReceivedOK;
        /// <summary>The sender is a DataReceptionError.</summary>
        public event EventHandler CompleteReceivedNOK;
        public event EventHandler FirmwareSentOK;
        /// <summary>The sender is a DataSentError.</summary>
        public event EventHandler FirmwareSentNOK;
        /// <summary>Raised every keep-alive period while connected, for the program to renew its spontaneous messages.</summary>
        public event EventHandler SendSponsStatus;
        /// <summary>The sender is a list with the application name and its licence.</summary>
        public event EventHandler AppNameReceived;

        #endregion

        #region State

        public bool Connected { get; set; }
        public bool IsConnecting { get; set; }
        public bool IsWaitingInfo { get; set; }
        public bool IsWaitingAppInfo { get; set; }
        public bool MustAbort { get; set; }
        public bool BLMode { get; set; }
        public bool Discovering { get; set; }
        public bool IsSendingData { get; private set; }
        public ConnMode ConnectionMode { get; private set; }
        public string addressIP { get; private set; } = "";
        public string portSerial { get; private set; } = "";
        public int totalReceptionBytes { get; private set; }

        public int internalDebugLevel { get; set; }
        public int externalDebugLevel { get; set; }
        public bool internalCommsEnabled { get; set; }
        public bool externalCommsEnabled { get; set; }

        #endregion

        private readonly object _writeLock = new object();
        private readonly AutoResetEvent _answerReceived = new AutoResetEvent(false);
        private readonly ManualResetEvent _receptionStarted = new ManualResetEvent(false);
        private Session _session;
        private Thread _reader;
        private Timer _keepAlive;
        private UdpClient _discoverClient;
        private string _transferCommand;
        private string _transferAnswer;
        private volatile bool _abortTransfer;
        private volatile bool _reportAbort;
        private volatile bool _receiving;
        private bool _portQuery;

        /// <summary>One open link: its stream and what its reader thread has in hand.</summary>
        private class Session
        {
            public TcpClient Tcp;
            public SerialPort Serial;
            public Stream Stream;
            public volatile bool Closed;
            public readonly List<byte> Pending = new List<byte>();
            public readonly Dictionary<string, string> Info = new Dictionary<string, string>();
            public byte[] ReceptionData;
            public int ReceptionPosition;
        }

        #region Connection

        public ConnectionError ConnectIPTCP(string address, int port, string password, out string errorMessage)
        {
            Disconnect();
            errorMessage = "";
            ConnectionMode = ConnMode.TCP;
            addressIP = address;
            TcpClient client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(address, port).Wait(CONNECT_TIMEOUT))
                {
                    client.Close();
                    errorMessage = "No answer from " + address + ":" + port;
                    return ConnectionError.NO_RESPONSE;
                }
            }
            catch (AggregateException ex) when (ex.InnerException is SocketException)
            {
                client.Close();
                errorMessage = ex.InnerException.Message;
                return ConnectionError.NO_RESPONSE;
            }
            catch (Exception ex)
            {
                client.Close();
                errorMessage = ex.Message;
                return ConnectionError.UNKNOWN;
            }

            Open(new Session { Tcp = client, Stream = client.GetStream() }, "LOGIN:" + password);
            return ConnectionError.OK;
        }

        public ConnectionError ConnectSerial(string port, out string errorMessage)
        {
            Disconnect();
            return OpenSerial(port, out errorMessage);
        }

        private ConnectionError OpenSerial(string port, out string errorMessage)
        {
            errorMessage = "";
            ConnectionMode = ConnMode.Serial;
            portSerial = port;
            SerialPort serial = new SerialPort(port, SERIAL_BAUDRATE);
            try
            {
                serial.Open();
            }
            catch (UnauthorizedAccessException ex)
            {
                errorMessage = ex.Message;
                return ConnectionError.USED_PORT;
            }
            catch (IOException ex)
            {
                errorMessage = ex.Message;
                return ConnectionError.NO_RESPONSE;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return ConnectionError.UNKNOWN;
            }

            Open(new Session { Serial = serial, Stream = serial.BaseStream }, "INFO?");
            return ConnectionError.OK;
        }

        /// <summary>
        /// Opens the port and asks the gateway for its information, which is handed on through
        /// NewCommMessage while Discovering is set.
        /// </summary>
        public bool GetComPortInformation(string port, ref COMPortError errorCode)
        {
            Disconnect();
            Discovering = true;
            _portQuery = true;
            string errorMessage;
            switch (OpenSerial(port, out errorMessage))
            {
                case ConnectionError.OK:
                    errorCode = COMPortError.None;
                    return true;
                case ConnectionError.USED_PORT:
                    errorCode = COMPortError.Open;
                    return false;
                default:
                    errorCode = COMPortError.UnknownError;
                    return false;
            }
        }

        public static string[] DiscoverSerialPorts()
        {
            return SerialPort.GetPortNames();
        }

        private void Open(Session session, string firstLine)
        {
            _session = session;
            IsConnecting = true;
            IsWaitingInfo = true;
            IsWaitingAppInfo = true;
            BLMode = false;
            _reader = new Thread(() => ReadLoop(session)) { IsBackground = true, Name = "Gateway reader" };
            _reader.Start();
            WriteLine(session, firstLine);
        }

        public void Disconnect()
        {
            StopKeepAlive();
            Session session = _session;
            _session = null;
            Connected = false;
            IsConnecting = false;
            if (_portQuery)
            {
                _portQuery = false;
                Discovering = false;
            }
            if (session != null)
                Close(session);
        }

        private void Close(Session session)
        {
            session.Closed = true;
            try
            {
                session.Stream.Close();
                if (session.Tcp != null) session.Tcp.Close();
                if (session.Serial != null) session.Serial.Close();
            }
            catch (Exception)
            {
                // The link is already gone.
            }
            _receiving = false;
            _answerReceived.Set();
        }

        private void StartKeepAlive()
        {
            StopKeepAlive();
            _keepAlive = new Timer(state =>
            {
                if (Connected && !IsTransfering())
                    SendSponsStatus?.Invoke(this, EventArgs.Empty);
            }, null, KEEPALIVE_PERIOD, KEEPALIVE_PERIOD);
        }

        public void StopKeepAlive()
        {
            Timer keepAlive = _keepAlive;
            _keepAlive = null;
            if (keepAlive != null)
                keepAlive.Dispose();
        }

        #endregion

        #region Discovery

        /// <summary>
        /// Asks every gateway on the network for its information. Each answer is handed on through
        /// NewCommMessage until StopDiscover.
        /// </summary>
        public void Discover(string port)
        {
            StopDiscover();
            Discovering = true;
            IPEndPoint target = new IPEndPoint(IPAddress.Broadcast, int.Parse(port));
            string setting = ConfigurationManager.AppSettings["GatewayDiscoverAddress"];
            if (!string.IsNullOrEmpty(setting))
            {
                string[] parts = setting.Split(':');
                target = new IPEndPoint(IPAddress.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : target.Port);
            }

            UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Any, 0)) { EnableBroadcast = true };
            _discoverClient = client;
            Thread listener = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] answer = client.Receive(ref from);
                        NewCommMessage?.Invoke(Encoding.UTF8.GetString(answer), EventArgs.Empty);
                    }
                }
                catch (Exception)
                {
                    // StopDiscover closed the socket.
                }
            }) { IsBackground = true, Name = "Gateway discovery" };
            listener.Start();

            byte[] request = Encoding.UTF8.GetBytes("INFO?" + END_OF_LINE);
            client.Send(request, request.Length, target);
        }

        public void StopDiscover()
        {
            UdpClient client = _discoverClient;
            _discoverClient = null;
            Discovering = false;
            if (client != null)
                client.Close();
        }

        #endregion

        #region Strings

        /// <summary>
        /// Sends one line. Without forceSend nothing is written while a file transfer holds the link.
        /// </summary>
        public void SendString(string text, bool forceSend)
        {
            Session session = _session;
            if (session == null || (IsTransfering() && !forceSend))
                return;

            if (Array.IndexOf(RECEPTION_COMMANDS, text) >= 0)
            {
                _receptionStarted.Reset();
                _receiving = true;
            }
            WriteLine(session, text);
        }

        private void WriteLine(Session session, string text)
        {
            Write(session, Encoding.UTF8.GetBytes(text + END_OF_LINE));
        }

        private void Write(Session session, byte[] data)
        {
            lock (_writeLock)
            {
                session.Stream.Write(data, 0, data.Length);
                session.Stream.Flush();
            }
        }

        #endregion

        #region Reading

        private void ReadLoop(Session session)
        {
            byte[] buffer = new byte[4096];
            string reason = "";
            try
            {
                while (true)
                {
                    int count = session.Stream.Read(buffer, 0, buffer.Length);
                    if (count <= 0)
                    {
                        reason = "The gateway closed the connection";
                        break;
                    }
                    for (int i = 0; i < count; i++)
                        session.Pending.Add(buffer[i]);
                    Process(session);
                }
            }
            catch (Exception ex)
            {
                reason = "Connection lost: " + ex.Message;
            }

            if (session.Closed)
                return;
            bool wasConnected = Connected;
            if (_session == session)
                Disconnect();
            else
                Close(session);
            if (wasConnected)
                ConnectionLoss?.Invoke(reason, EventArgs.Empty);
        }

        /// <summary>Takes the received bytes apart into lines and announced binary blocks.</summary>
        private void Process(Session session)
        {
            StringBuilder text = new StringBuilder();
            while (session.Pending.Count > 0 && !session.Closed)
            {
                if (session.ReceptionData != null)
                {
                    int count = Math.Min(session.Pending.Count, session.ReceptionData.Length - session.ReceptionPosition);
                    session.Pending.CopyTo(0, session.ReceptionData, session.ReceptionPosition, count);
                    session.Pending.RemoveRange(0, count);
                    int before = session.ReceptionPosition / BLOCK_SIZE;
                    session.ReceptionPosition += count;
                    // One event for each block that this read completes, the last, shorter block included.
                    int after = session.ReceptionPosition == session.ReceptionData.Length ? (session.ReceptionPosition + BLOCK_SIZE - 1) / BLOCK_SIZE : session.ReceptionPosition / BLOCK_SIZE;
                    for (int block = before + 1; block <= after; block++)
                        IncrementReceiveData?.Invoke(Math.Min(block * BLOCK_SIZE, session.ReceptionData.Length) + ";" + session.ReceptionData.Length, EventArgs.Empty);
                    if (session.ReceptionPosition == session.ReceptionData.Length)
                    {
                        byte[] data = session.ReceptionData;
                        session.ReceptionData = null;
                        _receiving = false;
                        CompleteReceivedOK?.Invoke(data, EventArgs.Empty);
                    }
                    continue;
                }

                int end = session.Pending.IndexOf((byte)'\n');
                if (end < 0)
                    break;
                string line = Encoding.UTF8.GetString(session.Pending.GetRange(0, end).ToArray()).TrimEnd('\r');
                session.Pending.RemoveRange(0, end + 1);
                if (HandleLine(session, line))
                {
                    // A binary block follows: hand on the text before it first.
                    Flush(text);
                    continue;
                }
                if (text.Length > 0)
                    text.Append(END_OF_LINE);
                text.Append(line);
                if (line == "END" && session.Info.Count > 0)
                {
                    // The program reads the information first, then hears that the link is up.
                    Flush(text);
                    InfoReceived(session);
                    session.Info.Clear();
                }
            }
            Flush(text);
        }

        private void Flush(StringBuilder text)
        {
            if (text.Length == 0)
                return;
            string message = text.ToString();
            text.Clear();
            NewCommMessage?.Invoke(message, EventArgs.Empty);
        }

        /// <summary>
        /// Acts on the lines that belong to this library. Returns true when the line announces a
        /// binary block, which is then read before any further line.
        /// </summary>
        private bool HandleLine(Session session, string line)
        {
            int colon = line.IndexOf(':');
            string command = colon > 0 ? line.Substring(0, colon) : line;
            string value = colon > 0 ? line.Substring(colon + 1) : "";

            if (command == "LOGIN")
            {
                if (value == "OK")
                {
                    WriteLine(session, "INFO?");
                }
                else
                {
                    Disconnect();
                    ConnectionRefused?.Invoke("The gateway refused the connection: wrong password", EventArgs.Empty);
                }
                return false;
            }

            if (Array.IndexOf(RECEPTION_COMMANDS, command) >= 0)
            {
                int length;
                _receptionStarted.Set();
                if (!int.TryParse(value, out length) || length <= 0)
                {
                    _receiving = false;
                    CompleteReceivedNOK?.Invoke(DataReceptionError.INVALID_DATA, EventArgs.Empty);
                    return false;
                }
                totalReceptionBytes = length;
                session.ReceptionData = new byte[length];
                session.ReceptionPosition = 0;
                return true;
            }

            if (command == _transferCommand && (value == "READY" || value == "OK" || value == "ERR"))
            {
                _transferAnswer = value;
                _answerReceived.Set();
                return false;
            }

            if (line.Contains("appName="))
            {
                foreach (string field in line.Split(';'))
                {
                    int equal = field.IndexOf('=');
                    if (equal > 0)
                        session.Info[field.Substring(0, equal).Trim()] = field.Substring(equal + 1).Trim();
                }
            }
            return false;
        }

        /// <summary>The gateway's information is complete: the connection is up.</summary>
        private void InfoReceived(Session session)
        {
            string size;
            int length;
            if (session.Info.TryGetValue("cmpltSize", out size) && int.TryParse(size, out length))
                totalReceptionBytes = length;
            IsWaitingInfo = false;
            if (!IsConnecting)
                return;

            string appName, appLicense, blMode;
            session.Info.TryGetValue("appName", out appName);
            session.Info.TryGetValue("appLicense", out appLicense);
            BLMode = session.Info.TryGetValue("blMode", out blMode) && blMode == "1";
            IsConnecting = false;
            Connected = true;
            if (BLMode)
            {
                ShowConsole?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                IsWaitingAppInfo = false;
                AppNameReceived?.Invoke(new List<string> { appName ?? "", appLicense ?? "" }, EventArgs.Empty);
            }
            if (Connected)
                StartKeepAlive();
            ConnectionStablished?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Files to the gateway

        public void SendProjectFile(byte[] data, string fileName, string comments)
        {
            StartTransfer("SENDPROJ", data.Length + "," + fileName + "," + comments, data, false);
        }

        public void SendXBLFile(byte[] data, bool apply)
        {
            StartTransfer("SENDCFG", data.Length + "," + (apply ? "1" : "0"), data, false);
        }

        public void SendCompleteFile(byte[] data, string name, string description, int projectLength)
        {
            StartTransfer("SENDCMPLT", data.Length + "," + projectLength + "," + name + "," + description, data, false);
        }

        public void SendFWFile(byte[] data)
        {
            StartTransfer("SENDFW", data.Length.ToString(), data, true);
        }

        /// <summary>Stops a firmware transfer without reporting it.</summary>
        public void StopFWTransmission()
        {
            _reportAbort = false;
            _abortTransfer = true;
        }

        /// <summary>Stops a firmware transfer and reports it through FirmwareSentNOK.</summary>
        public void CancelFWTransmission()
        {
            if (!IsSendingData)
                return;
            _reportAbort = true;
            _abortTransfer = true;
        }

        public bool IsTransfering()
        {
            return IsSendingData || _receiving;
        }

        public void ForceStopTransfering()
        {
            _reportAbort = false;
            _abortTransfer = true;
            Disconnect();
        }

        private void StartTransfer(string command, string header, byte[] data, bool firmware)
        {
            Session session = _session;
            if (session == null || !Connected)
            {
                (firmware ? FirmwareSentNOK : CompleteSentNOK)?.Invoke(DataSentError.NOT_CONNECTED, EventArgs.Empty);
                return;
            }
            IsSendingData = true;
            _abortTransfer = false;
            _transferCommand = command;
            _transferAnswer = null;
            _answerReceived.Reset();
            Thread sender = new Thread(() => Transfer(session, command, header, data, firmware)) { IsBackground = true, Name = "Gateway transfer" };
            sender.Start();
        }

        private void Transfer(Session session, string command, string header, byte[] data, bool firmware)
        {
            EventHandler progress = firmware ? IncrementSendFirmware : IncrementSendData;
            DataSentError? error = null;
            try
            {
                WriteLine(session, command + ":" + header);
                if (WaitAnswer(ANSWER_TIMEOUT) != "READY")
                {
                    error = DataSentError.READY_NO_RECEIVED;
                    return;
                }
                for (int sent = 0; sent < data.Length;)
                {
                    if (_abortTransfer)
                    {
                        if (_reportAbort)
                            error = DataSentError.XMODEM_ERROR;
                        return;
                    }
                    int count = Math.Min(BLOCK_SIZE, data.Length - sent);
                    byte[] block = new byte[count];
                    Buffer.BlockCopy(data, sent, block, 0, count);
                    Write(session, block);
                    sent += count;
                    progress?.Invoke(sent, EventArgs.Empty);
                }
                if (WaitAnswer(firmware ? FIRMWARE_CHECK_TIMEOUT : ANSWER_TIMEOUT) != "OK")
                    error = DataSentError.OK_NOT_RECEIVED;
            }
            catch (Exception)
            {
                error = DataSentError.XMODEM_ERROR;
            }
            finally
            {
                _transferCommand = null;
                IsSendingData = false;
                if (error.HasValue)
                    (firmware ? FirmwareSentNOK : CompleteSentNOK)?.Invoke(error.Value, EventArgs.Empty);
                else if (!_abortTransfer)
                    (firmware ? FirmwareSentOK : CompleteSentOK)?.Invoke(this, EventArgs.Empty);
            }
        }

        private string WaitAnswer(int timeout)
        {
            _answerReceived.WaitOne(timeout);
            string answer = _transferAnswer;
            _transferAnswer = null;
            return answer;
        }

        #endregion

        #region Files from the gateway

        /// <summary>Waits for the project that the RECVPROJ command asked for.</summary>
        public void ReceivePROJFile()
        {
            WaitReception();
        }

        /// <summary>Waits for the configuration that the RECVCFG command asked for.</summary>
        public void ReceiveCFGFile()
        {
            WaitReception();
        }

        /// <summary>Asks the gateway for its configuration and project together, and waits for them.</summary>
        public void ReceiveCMPLTFile()
        {
            SendString("RECVCMPLT", true);
            WaitReception();
        }

        private void WaitReception()
        {
            if (_session == null || !Connected)
            {
                _receiving = false;
                CompleteReceivedNOK?.Invoke(DataReceptionError.NOT_CONNECTED, EventArgs.Empty);
                return;
            }
            Thread watchdog = new Thread(() =>
            {
                if (!_receptionStarted.WaitOne(ANSWER_TIMEOUT) && _receiving)
                {
                    _receiving = false;
                    CompleteReceivedNOK?.Invoke(DataReceptionError.READY_NO_RECEIVED, EventArgs.Empty);
                }
            }) { IsBackground = true, Name = "Gateway reception" };
            watchdog.Start();
        }

        #endregion
    }
}
