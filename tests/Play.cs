using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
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
        port = FreePort();
        Server = new GameServer(port, version, coins);
        Start();
    }

    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int free = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return free;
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

    /// <summary>Runs commands and returns what the game printed meanwhile.</summary>
    public string Do(params string[] commands)
    {
        foreach (string command in commands) example.StandardInput.WriteLine(command);
        example.StandardInput.WriteLine("wait 0");
        example.StandardInput.Flush();
        StringBuilder printed = new StringBuilder();
        while (output.TryTake(out string line, TimeSpan.FromSeconds(60)) && line != "> wait 0") printed.AppendLine(line);
        return printed.ToString();
    }

    /// <summary>Opens the registration panel and registers, as a player types it.</summary>
    public string Register(string account, string password, string confirm)
    {
        return Do("tap Panel/optBar/regist", "type RegistPanel/inputPannel/count/InputField " + account,
            "type RegistPanel/inputPannel/password/InputField " + password,
            "type RegistPanel/inputPannel/confirmpassword/InputField " + confirm, "tap RegistPanel/optBar/regist");
    }

    public string Login(string account, string password)
    {
        return Do("type Panel/inputPannel/count/InputField " + account, "type Panel/inputPannel/password/InputField " + password, "tap Panel/optBar/login");
    }

    /// <summary>A new player: registers, logs in and reaches the start menu.</summary>
    public void LogIn()
    {
        Do("wait 3");
        Register("abc123", "pass123", "pass123");
        Login("abc123", "pass123");
        Do("wait 1");
    }

    /// <summary>The number that answers the question on the screen.</summary>
    public int Answer()
    {
        Match question = Regex.Match(Do("screen"), @"question: (\d+)(.)(\d+)=\?");
        int a = int.Parse(question.Groups[1].Value), b = int.Parse(question.Groups[3].Value);
        return question.Groups[2].Value switch { "X" => a * b, "+" => a + b, "-" => a - b, _ => a / b };
    }

    /// <summary>
    /// Asks the server directly, as another client would: registers the account if it is new, logs
    /// in, then GETs the api's data, or POSTs the form to it.
    /// </summary>
    public string Ask(string account, string password, string api, string form = null)
    {
        using HttpClient http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/hit/") };
        string credentials = $"phoneNumber={account}&password={Convert.ToHexStringLower(SHA512.HashData(Encoding.UTF8.GetBytes(password)))}";
        Func<string, string, string> post = (path, body) => http.PostAsync(path, new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result;
        post("register", credentials);
        string token = JsonDocument.Parse(post("login", credentials)).RootElement.GetProperty("data").GetProperty("token").GetString();
        api += (api.Contains('?') ? "&" : "?") + "token=" + token;
        return JsonDocument.Parse(form == null ? http.GetStringAsync(api).Result : post(api, form)).RootElement.GetProperty("data").ToString();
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
