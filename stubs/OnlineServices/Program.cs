// Stand-in for the online services of the DAM: starts OnlineServicesServer on the port given.
using System;
using System.Threading;

namespace OnlineServices
{
    public static class Program
    {
        /// <summary>
        /// Arguments: the port, then the log file (statistics.log when left out).
        /// </summary>
        public static void Main(string[] args)
        {
            var port = int.Parse(args[0]);
            var server = new OnlineServicesServer(port, args.Length > 1 ? args[1] : "statistics.log");
            server.Start();
            Console.WriteLine($"Online services listening on http://localhost:{port}/ (Ctrl+C stops)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
