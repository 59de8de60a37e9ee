// Stand-in for the gateway device: answers the line protocol of the JalvirixComm library (see the top of
// stubs/JalvirixComm/V6CommObject.cs) on 127.0.0.1, TCP and UDP discovery on one port. It keeps the
// project, configuration and firmware it receives in memory and sends them back when asked, reports its
// INFO from its devices file and answers bus scans with the device lines of that file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GatewayStandIn
{
    public class Gateway
    {
        private const int ANSWER_DELAY = 100;
        private static readonly Regex CommandLine = new Regex(@"^(\d[A-Z]{2}):CMD:([^,?]*)");

        private readonly string _password;
        private readonly List<string> _gateways = new List<string>();
        private readonly List<string> _devices = new List<string>();
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
        private readonly DateTime _started = DateTime.Now;
        private DateTime _configDate = DateTime.Now;
        private TcpListener _listener;
        private UdpClient _discovery;

        public int Port { get; private set; }

        /// <param name="port">Port to listen on, TCP and UDP; 0 takes a free one.</param>
        /// <param name="devicesFile">The gateways and devices it stands for.</param>
        /// <param name="password">The connection password; empty accepts any.</param>
        public Gateway(int port, string devicesFile, string password)
        {
            Port = port;
            _password = password ?? "";
            foreach (string line in File.ReadAllLines(devicesFile).Select(l => l.Trim()))
            {
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (CommandLine.IsMatch(line))
                    _devices.Add(line);
                else
                    _gateways.Add(line);
            }
        }

        public void Start()
        {
            _listener = new TcpListener(IPAddress.Loopback, Port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _discovery = new UdpClient(new IPEndPoint(IPAddress.Loopback, Port));
            Run(AcceptLoop);
            Run(DiscoveryLoop);
        }

        public void Stop()
        {
            _listener.Stop();
            _discovery.Close();
        }

        private static void Run(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    Run(() => Serve(client));
                }
            }
            catch (Exception)
            {
                // Stopped.
            }
        }

        private void DiscoveryLoop()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    string request = Encoding.UTF8.GetString(_discovery.Receive(ref from)).Trim();
                    if (request != "INFO?")
                        continue;
                    foreach (string gateway in _gateways)
                    {
                        byte[] answer = Encoding.UTF8.GetBytes(Info(gateway) + "\r\nEND\r\n");
                        _discovery.Send(answer, answer.Length, from);
                    }
                }
            }
            catch (Exception)
            {
                // Stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            Console.WriteLine("Connection from " + client.Client.RemoteEndPoint);
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string line;
                    while ((line = ReadLine(stream)) != null)
                    {
                        Console.WriteLine("< " + line);
                        if (!Answer(stream, line))
                            break;
                    }
                }
                catch (IOException)
                {
                    // The program closed the connection.
                }
            }
            Console.WriteLine("Connection closed");
        }

        /// <summary>Answers one line; false closes the connection.</summary>
        private bool Answer(Stream stream, string line)
        {
            int colon = line.IndexOf(':');
            string command = colon > 0 ? line.Substring(0, colon) : line;
            string[] fields = colon > 0 ? line.Substring(colon + 1).Split(',') : new string[0];

            switch (command)
            {
                case "LOGIN":
                    bool accepted = _password.Length == 0 || line.Substring(colon + 1) == _password;
                    Send(stream, accepted ? "LOGIN:OK" : "LOGIN:ERR");
                    return accepted;
                case "INFO?":
                    Send(stream, Info(_gateways[0]));
                    Send(stream, "END");
                    return true;
                case "RESET!":
                    return false;
                case "SENDPROJ":
                case "SENDCFG":
                case "SENDCMPLT":
                case "SENDFW":
                    Receive(stream, command, fields);
                    return true;
                case "RECVPROJ":
                case "RECVCFG":
                case "RECVCMPLT":
                    SendFile(stream, command);
                    return true;
            }

            Match match = CommandLine.Match(line);
            if (match.Success)
                Scan(stream, match.Groups[1].Value, match.Groups[2].Value, line.Split(','));
            return true;
        }

        /// <summary>The INFO line of a gateway, with its address and its present state.</summary>
        private string Info(string gateway)
        {
            byte[] complete;
            lock (_files)
                _files.TryGetValue("SENDCMPLT", out complete);
            TimeSpan up = DateTime.Now - _started;
            return gateway.TrimEnd(';') + ";ip=" + IPAddress.Loopback + ";port=" + Port
                + ";cfgFileDate=" + _configDate.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture)
                + ";dateTime=" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture)
                + ";upTime=" + (int)up.TotalHours + "h" + up.Minutes + "m"
                + ";cmpltSize=" + (complete == null ? 0 : complete.Length) + ";";
        }

        /// <summary>Takes a file: READY, its bytes, then OK; a complete file also gives its two parts.</summary>
        private void Receive(Stream stream, string command, string[] fields)
        {
            int length;
            if (fields.Length == 0 || !int.TryParse(fields[0], out length) || length <= 0)
            {
                Send(stream, command + ":ERR");
                return;
            }
            Send(stream, command + ":READY");
            byte[] data = ReadBytes(stream, length);
            lock (_files)
            {
                _files[command] = data;
                int projectLength;
                if (command == "SENDCMPLT" && fields.Length > 1 && int.TryParse(fields[1], out projectLength) && projectLength <= length)
                {
                    _files["SENDCFG"] = data.Take(length - projectLength).ToArray();
                    _files["SENDPROJ"] = data.Skip(length - projectLength).ToArray();
                }
                if (command != "SENDFW")
                    _configDate = DateTime.Now;
            }
            Console.WriteLine("Kept " + command.Substring(4) + ": " + length + " bytes");
            Send(stream, command + ":OK");
        }

        private void SendFile(Stream stream, string command)
        {
            byte[] data;
            lock (_files)
                _files.TryGetValue("SEND" + command.Substring(4), out data);
            if (data == null)
            {
                Send(stream, command + ":ERR");
                return;
            }
            Send(stream, command + ":" + data.Length);
            stream.Write(data, 0, data.Length);
            Console.WriteLine("> " + data.Length + " bytes");
        }

        /// <summary>
        /// Answers a protocol command: OK, then for all but the STOP commands the device lines of that
        /// prefix and verb, and the END line of the verb.
        /// </summary>
        private void Scan(Stream stream, string prefix, string topic, string[] arguments)
        {
            Thread.Sleep(ANSWER_DELAY);
            Send(stream, prefix + ":CMD:OK");
            if (topic.StartsWith("STOP"))
                return;

            // The verb ends with the part that names the scan: 1MD:CMD:BUSSCAN:LNK:0 ends BUSSCAN:END.
            List<string> parts = topic.Split(':').ToList();
            int verb = parts.FindIndex(p => p.Contains("SCAN") || p == "DISCOVER");
            string path = prefix + ":CMD:" + string.Join(":", verb < 0 ? parts : parts.Take(verb + 1)) + ":";
            foreach (string device in _devices.Where(d => d.StartsWith(path) && Discovers(d, topic, arguments)))
            {
                Thread.Sleep(ANSWER_DELAY);
                Send(stream, device);
            }
            Send(stream, path + "END");
        }

        /// <summary>
        /// A BACnet DISCOVER asks one device (D,instance,mac,net) for its objects or one of its objects
        /// (O,instance,mac,net,object,property) for a property: the lines that name that device, and
        /// that object and property or none, answer it.
        /// </summary>
        private static bool Discovers(string device, string topic, string[] arguments)
        {
            if (topic != "DISCOVER" || arguments.Length < 3)
                return true;
            if (!device.Contains("DEVINST[" + arguments[2] + "]"))
                return false;
            if (arguments[1] == "O" && arguments.Length > 6)
                return device.Contains("OBJID[" + arguments[5] + "]:PROP[" + arguments[6] + "]");
            return !device.Contains(":PROP[");
        }

        private static void Send(Stream stream, string line)
        {
            Console.WriteLine("> " + line);
            byte[] data = Encoding.UTF8.GetBytes(line + "\r\n");
            stream.Write(data, 0, data.Length);
        }

        private static string ReadLine(Stream stream)
        {
            List<byte> line = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                    return Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
                line.Add((byte)b);
            }
            return null;
        }

        private static byte[] ReadBytes(Stream stream, int length)
        {
            byte[] data = new byte[length];
            for (int read = 0; read < length;)
            {
                int count = stream.Read(data, read, length - read);
                if (count <= 0)
                    throw new IOException("Connection closed in the middle of a file");
                read += count;
            }
            return data;
        }
    }
}
