// Stand-in for the game's server side: starts the game server stand-in (Server) and the web stand-in (WebServer) and says
// the UNITY_WWW_HOSTS value a Player run should use.
//   dotnet run --project stubs/GameServer [-- [port [repliesDir [webPort [webDir]]]]]
// Defaults: 7091, stubs/GameServer/replies, 7092, stubs/GameServer/web. Runs until a line "quit" (or, input ended, until killed).
using System;
using System.IO;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : Server.DefaultPort;
            string replies = args.Length > 1 ? args[1] : Server.ShippedReplies;
            int webPort = args.Length > 2 ? int.Parse(args[2]) : WebServer.DefaultPort;
            string web = args.Length > 3 ? args[3] : WebServer.ShippedWeb;

            UnityEngine.Debug.writer = TextWriter.Null;   // the game's decoder, asked for reply types, logs each id it sees
            Server server = new Server(port, replies) { Log = Say };
            WebServer webServer = new WebServer(webPort, web, port) { Log = Say };
            server.Start();
            webServer.Start();
            Say("game server on 127.0.0.1:" + server.Port + ", replies from " + Path.GetFullPath(replies));
            Say("web on http://127.0.0.1:" + webServer.Port + "/, files from " + webServer.WebDir);
            Console.WriteLine("UNITY_WWW_HOSTS='" + webServer.HostsSetting + "'");

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit") { }
            if (line == null) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);   // no input: run until killed
            webServer.Stop();
            server.Stop();
            return 0;
        }

        static void Say(string line)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
        }
    }
}
