// Stand-in of the studio's servers: the console program; GAME_SERVER is the URL it listens on.
using System;
using System.Threading;

namespace StubServer
{
    public static class Program
    {
        public static void Main()
        {
            var url = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(url))
                url = "http://127.0.0.1:8085";
            var server = new GameServer(url);
            server.Start();
            Console.WriteLine("Game server stand-in listening on " + url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
