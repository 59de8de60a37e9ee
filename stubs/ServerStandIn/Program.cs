// Stand-in for the update server, the template service and the news feed, started from the command line:
// ServerStandIn <port> [folder]
using System;
using System.Threading;

namespace ServerStandIn
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("ServerStandIn <port> [folder]");
                return;
            }
            Server server = new Server(int.Parse(args[0]), args.Length > 1 ? args[1] : AppDomain.CurrentDomain.BaseDirectory);
            server.Start();
            Console.WriteLine("Server stand-in listening on http://127.0.0.1:" + server.Port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
