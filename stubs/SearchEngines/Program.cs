// Command line of the search engines' stand-in (see SearchEngineServer.cs); not the real engines.
// Run: dotnet run --project stubs/SearchEngines -- PORT CORPUS_DIR
using System;
using System.Threading;

namespace SearchEngines
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SearchEngines PORT CORPUS_DIR");
                Environment.Exit(2);
            }
            using (var server = new SearchEngineServer(int.Parse(args[0]), args[1]))
            {
                Console.WriteLine("Serving " + server.Root + " until stopped");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
