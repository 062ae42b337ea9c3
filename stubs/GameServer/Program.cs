// Stand-in for the game's servers: console entry. Reads settings.json (or the path given),
// then takes "kick <reason>" and "quit" on standard input.
using System;
using System.IO;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json");
            Server server = new Server(Settings.Load(path));
            server.Start();
            Console.WriteLine("gate " + server.GatePort + ", trans " + server.TransPort + ", status " + server.StatusPort);
            string line;
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                string[] w = line.Split(' ');
                if (w[0] == "kick")
                    server.Kickout(w.Length > 1 ? int.Parse(w[1]) : 0);
            }
            server.Stop();
        }
    }
}
