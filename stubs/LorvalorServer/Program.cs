// Stand-in for the Lorvalor server: runs StubServer until Enter or Ctrl+C.

using System;
using System.Threading;

namespace LorvalorServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : StubServer.DefaultPrefix;
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            // A closed stdin reads as null and does not stop the server.
            new Thread(() =>
            {
                if (Console.ReadLine() != null)
                    stop.Set();
            }) { IsBackground = true }.Start();

            using (new StubServer(prefix))
            {
                Console.WriteLine($"Lorvalor stub server listening on {prefix} (Enter or Ctrl+C stops it)");
                stop.WaitOne();
            }
        }
    }
}
