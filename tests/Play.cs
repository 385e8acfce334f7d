using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as a player does: the example (the host) in its own process, fed commands, with a
/// server stand-in of its own on loopback and a data folder of its own.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly GameServer Server;
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private readonly int port;
    private Process example;
    private BlockingCollection<string> output;

    public Play(string version = "1.0", int coins = 3)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new GameServer(port, version, coins);
        Start();
    }

    /// <summary>Starts the game again, with the same data folder and server.</summary>
    public void Restart()
    {
        Stop();
        Start();
    }

    private void Start()
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
        };
        info.Environment["GAME_SERVER"] = $"http://127.0.0.1:{port}/hit/";
        info.Environment["GAME_DATA"] = Data;
        output = new BlockingCollection<string>();
        BlockingCollection<string> lines = output;
        example = Process.Start(info);
        example.OutputDataReceived += (_, e) => { if (e.Data != null) lines.Add(e.Data); };
        example.BeginOutputReadLine();
    }

    /// <summary>Runs one command and returns what the game printed meanwhile.</summary>
    public string Do(string command)
    {
        example.StandardInput.WriteLine(command);
        example.StandardInput.WriteLine("wait 0");
        example.StandardInput.Flush();
        StringBuilder printed = new StringBuilder();
        while (output.TryTake(out string line, TimeSpan.FromSeconds(60)) && line != "> wait 0") printed.AppendLine(line);
        return printed.ToString();
    }

    private void Stop()
    {
        example.StandardInput.Close();
        if (!example.WaitForExit(10000)) example.Kill();
    }

    public void Dispose()
    {
        Stop();
        Server.Dispose();
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}
