// The game server stand-in as a console program: GameServer [port] [--version V] [--coins N]
using System;
using System.Threading;

int port = 5080, coins = 3;
string version = "1.0";
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--version") version = args[++i];
    else if (args[i] == "--coins") coins = int.Parse(args[++i]);
    else port = int.Parse(args[i]);
}
using GameServer server = new GameServer(port, version, coins);
Console.WriteLine($"game server on http://127.0.0.1:{port}/hit/ (version {version}, {coins} coins for a new account)");
Thread.Sleep(Timeout.Infinite);
