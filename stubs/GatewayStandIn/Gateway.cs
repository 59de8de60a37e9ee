// Stand-in for the gateway device: answers the line protocol of the JalvirixComm library (see the top of
// stubs/JalvirixComm/V6CommObject.cs) on 127.0.0.1, TCP and UDP discovery on one port. It keeps the
// project, configuration and firmware it receives in memory and sends them back when asked, reports its
// INFO from its devices file and answers bus scans and hardware tests with the device lines of that file. It
// keeps the signal values written to it and reports them, asked for or changed.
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
        private static readonly Regex ValueLine = new Regex(@"^(\d[A-Z]{2}:[0-9A-F]+)(\?|=([^;]*))");

        private readonly string _password;
        private readonly List<string> _gateways = new List<string>();
        private readonly List<string> _devices = new List<string>();
        private readonly List<string> _hardwareTests = new List<string>();
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, Dictionary<string, string>> _daliSettings = new Dictionary<string, Dictionary<string, string>>();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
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
                else if (line.StartsWith("HWTEST:"))
                    _hardwareTests.Add(line);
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
            _discovery?.Close();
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
                case "HWTEST?":
                    Send(stream, "HWTEST:" + string.Join(";", _hardwareTests.Select(t => t.Substring(7, t.IndexOf('=') - 7))));
                    return true;
                case "HWTEST":
                    HardwareTest(stream, line.Substring(colon + 1));
                    return true;
            }

            Match value = ValueLine.Match(line);
            if (value.Success)
            {
                SignalValue(stream, value);
                return true;
            }
            Match match = CommandLine.Match(line);
            if (match.Success && DaliCommand(stream, match.Groups[1].Value, match.Groups[2].Value))
                return true;
            if (match.Success)
                Scan(stream, match.Groups[1].Value, match.Groups[2].Value, line.Split(','));
            return true;
        }

        /// <summary>
        /// A signal's value, named by the side, prefix and identifier of the program's lines:
        /// "0MS:0000000A?" asks for it and gets "0MS:0000000A=value" (0 until one is written);
        /// "0MS:0000000A=value[;...]" writes it, and the change of value is reported the same way.
        /// </summary>
        private void SignalValue(Stream stream, Match value)
        {
            string signal = value.Groups[1].Value;
            string kept;
            lock (_values)
            {
                if (value.Groups[2].Value != "?")
                    _values[signal] = value.Groups[3].Value;
                if (!_values.TryGetValue(signal, out kept))
                    kept = "0";
            }
            Send(stream, signal + "=" + kept);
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
            // The Panasonic scan of the units by central address gives the lines of its bus scan.
            if (verb >= 0 && parts[verb] == "CABUSSCAN")
                parts[verb] = "BUSSCAN";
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
            if (device.StartsWith("1MU:"))
                return MbusAnswers(device, topic, arguments);
            if (topic != "DISCOVER" || arguments.Length < 3)
                return true;
            if (!device.Contains("DEVINST[" + arguments[2] + "]"))
                return false;
            if (arguments[1] == "O" && arguments.Length > 6)
                return device.Contains("OBJID[" + arguments[5] + "]:PROP[" + arguments[6] + "]");
            return !device.Contains(":PROP[");
        }

        /// <summary>
        /// Runs the hardware tests, all (HWTEST:START) or one (HWTEST:code:START): each gives its
        /// HWTEST:code=result line.
        /// </summary>
        private void HardwareTest(Stream stream, string test)
        {
            string code = test == "START" ? "" : test.Split(':')[0] + "=";
            foreach (string result in _hardwareTests.Where(t => t.StartsWith("HWTEST:" + code)))
            {
                Thread.Sleep(ANSWER_DELAY);
                Send(stream, result);
            }
        }

        /// <summary>
        /// An M-Bus meter (BUSSCAN line: ADDR, ID, MAN, VER, MED, BAUD) answers a scan at its baud
        /// rate: BUSSCAN,P,first,last,baud,... when its primary address is in the range, S,baud,...
        /// and T,baud,... always. A register (DISCOVER line) answers DISCOVER,P,address,... or
        /// DISCOVER,S,identifier,manufacturer,version,medium,... of its meter.
        /// </summary>
        private static bool MbusAnswers(string device, string topic, string[] arguments)
        {
            Dictionary<string, string> meter = DaliItems(device);
            if (arguments.Length < 3)
                return false;
            if (topic == "BUSSCAN")
            {
                string baud = arguments[1] == "P" ? (arguments.Length > 4 ? arguments[4] : "") : arguments[2];
                if (!meter.ContainsKey("BAUD") || meter["BAUD"] != baud)
                    return false;
                int address = int.Parse(meter["ADDR"]);
                return arguments[1] != "P" || (address >= int.Parse(arguments[2]) && address <= int.Parse(arguments[3]));
            }
            if (topic == "DISCOVER")
            {
                if (arguments[1] == "P")
                    return meter["ADDR"] == arguments[2];
                return arguments.Length > 5 && meter["ID"] == arguments[2] && meter["MAN"] == arguments[3]
                    && Convert.ToInt32(meter["VER"], 16) == Convert.ToInt32(arguments[4], 16) && Convert.ToInt32(meter["MED"], 16) == Convert.ToInt32(arguments[5], 16);
            }
            return true;
        }

        /// <summary>
        /// The DALI commands other than the scans, for the gear (BUSSCAN lines) and the input devices
        /// (IBUSSCAN lines) of a channel, addressed SA[short address] or RA[random address]:
        /// SETSA/ISETSA give a device a new short address (NEWSA, FF for none); WINK/IID flash it;
        /// GETINST lists the instances of an input device; SETCFG/ISETCFG keep its NAME[value] items
        /// and GETCFG/IGETCFG give back those asked for, from what was kept or from its device line;
        /// INVAL gives an instance's values from its INVAL device lines (SA, IN, VAL), in turn. An unknown
        /// device gets CMD:ERR.
        /// </summary>
        private bool DaliCommand(Stream stream, string prefix, string topic)
        {
            string[] parts = topic.Split(new[] { ':' }, 3);
            string[] verbs = { "GETINST", "SETSA", "ISETSA", "WINK", "IID", "GETCFG", "SETCFG", "IGETCFG", "ISETCFG", "INVAL" };
            if (prefix != "1DL" || parts.Length < 3 || !verbs.Contains(parts[1]))
                return false;
            string channel = parts[0], verb = parts[1];
            Dictionary<string, string> items = DaliItems(parts[2]);
            bool input = verb.StartsWith("I") && verb != "INVAL" || verb == "GETINST" || verb == "INVAL";
            string scan = prefix + ":CMD:" + channel + (input ? ":IBUSSCAN:" : ":BUSSCAN:");
            string head = prefix + ":CMD:" + channel + ":" + verb + ":";
            Thread.Sleep(ANSWER_DELAY);
            lock (_devices)
            {
                List<string> found = _devices.Where(d => d.StartsWith(scan) && DaliMatches(DaliItems(d.Substring(scan.Length)), items)).ToList();
                string device = verb == "INVAL" ? _devices.Find(d => d.StartsWith(head) && DaliMatches(DaliItems(d.Substring(head.Length)), items, "IN")) : found.FirstOrDefault();
                if (device == null)
                {
                    Send(stream, prefix + ":CMD:ERR");
                    return true;
                }
                Send(stream, prefix + ":CMD:OK");
                string address = "SA[" + DaliItems(device.Substring(device.IndexOf("SA["))).First().Value + "]";
                string key = channel + ":" + address + (items.ContainsKey("IN") ? ":IN[" + items["IN"] + "]" : "");
                switch (verb)
                {
                    case "SETSA":
                    case "ISETSA":
                        string newAddress = "SA[" + Convert.ToInt32(items["NEWSA"], 16).ToString("X2") + "]";
                        // An input device's instance and value lines move with it; a gear is its own line.
                        for (int i = 0; i < _devices.Count; i++)
                        {
                            bool ofDevice = input ? (_devices[i].StartsWith(scan) || _devices[i].StartsWith(prefix + ":CMD:" + channel + ":INVAL:")) : found.Contains(_devices[i]);
                            if (ofDevice && _devices[i].Contains(address))
                                _devices[i] = _devices[i].Replace(address, newAddress);
                        }
                        foreach (string oldKey in _daliSettings.Keys.Where(k => k.StartsWith(channel + ":" + address)).ToList())
                        {
                            _daliSettings[oldKey.Replace(address, newAddress)] = _daliSettings[oldKey];
                            _daliSettings.Remove(oldKey);
                        }
                        Send(stream, head + "OK");
                        break;
                    case "WINK":
                    case "IID":
                        Send(stream, head + "OK");
                        break;
                    case "GETINST":
                        foreach (string instance in found.Where(d => d.Contains("IN[")))
                            Send(stream, head + instance.Substring(scan.Length));
                        Send(stream, head + "END");
                        break;
                    case "SETCFG":
                    case "ISETCFG":
                        if (!_daliSettings.ContainsKey(key))
                            _daliSettings[key] = new Dictionary<string, string>();
                        // An instance's write codes (P80 and up) set what its read codes give back: P80, the
                        // active flag, is bit 1 of the status P1, and P81 to P88 are read as P2 to P9.
                        foreach (KeyValuePair<string, string> item in items.Where(x => x.Key != "SA" && x.Key != "IN"))
                        {
                            int code;
                            if (verb == "ISETCFG" && item.Key.StartsWith("P") && int.TryParse(item.Key.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code) && code >= 0x80)
                                _daliSettings[key]["P" + (code - 0x7F).ToString("X")] = code == 0x80 ? (Convert.ToInt32(item.Value, 16) << 1).ToString("X") : item.Value;
                            else
                                _daliSettings[key][item.Key] = item.Value;
                        }
                        Send(stream, head + key.Substring(channel.Length + 1) + ";");
                        break;
                    case "GETCFG":
                    case "IGETCFG":
                        Dictionary<string, string> kept = _daliSettings.ContainsKey(key) ? _daliSettings[key] : new Dictionary<string, string>();
                        Dictionary<string, string> known = DaliItems(device.Substring(scan.Length));
                        StringBuilder answer = new StringBuilder(head + key.Substring(channel.Length + 1) + ";");
                        foreach (string name in items.Keys.Where(x => x != "SA" && x != "IN"))
                        {
                            if (kept.ContainsKey(name) || known.ContainsKey(name))
                                answer.Append(name + "[" + (kept.ContainsKey(name) ? kept[name] : known[name]) + "];");
                        }
                        Send(stream, answer.ToString());
                        break;
                    case "INVAL":
                        Send(stream, prefix + ":CMD:" + channel + ":INVAL[" + DaliItems(device.Substring(head.Length))["VAL"] + "]");
                        // An instance with several value lines gives them in turn.
                        _devices.Remove(device);
                        _devices.Add(device);
                        break;
                }
            }
            return true;
        }

        /// <summary>The NAME[value] items of a DALI line, separated by ';' or ':'.</summary>
        private static Dictionary<string, string> DaliItems(string text)
        {
            Dictionary<string, string> items = new Dictionary<string, string>();
            foreach (Match item in Regex.Matches(text, @"([A-Z0-9]+)\[([^\]]*)\]"))
                items[item.Groups[1].Value] = item.Groups[2].Value;
            return items;
        }

        /// <summary>A device line names the device a command addresses: the same SA (or RA), and IN if asked.</summary>
        private static bool DaliMatches(Dictionary<string, string> device, Dictionary<string, string> command, string needed = null)
        {
            foreach (string name in new[] { "SA", "RA", "IN" })
            {
                if (!command.ContainsKey(name))
                    continue;
                int value;
                if (!device.ContainsKey(name) || !int.TryParse(device[name], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)
                    || value != Convert.ToInt32(command[name], 16))
                    return false;
            }
            return needed == null || device.ContainsKey(needed);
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
