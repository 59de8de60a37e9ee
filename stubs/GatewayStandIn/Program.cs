// Stand-in for the gateway device, started from the command line: GatewayStandIn <port> [devices file] [password]
using System;
using System.IO;
using System.Threading;

namespace GatewayStandIn
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("GatewayStandIn <port> [devices file] [password]");
                return;
            }
            string devicesFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt");
            Gateway gateway = new Gateway(int.Parse(args[0]), devicesFile, args.Length > 2 ? args[2] : "");
            gateway.Start();
            Console.WriteLine("Gateway stand-in listening on 127.0.0.1:" + gateway.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
