// Stand-in for the game's server: accounts, tokens, names, coins and the rank list, kept in memory.
// It answers on 127.0.0.1 under /hit/ with JSON {"code", "msg", "data"}, as the requests in
// src/QuataBex/NetWork read them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Threading;
using System.Web;

public sealed class GameServer : IDisposable
{
    private sealed class User
    {
        public string Id, Phone, Password, Name = "";
        public int Gold;
        public int? Best;
    }

    private readonly HttpListener listener = new HttpListener();
    private readonly List<User> users = new List<User>();
    private readonly Dictionary<string, User> tokens = new Dictionary<string, User>();
    private readonly string version;
    private readonly int coins;

    public GameServer(int port, string version = "1.0", int coins = 3)
    {
        this.version = version;
        this.coins = coins;
        listener.Prefixes.Add($"http://127.0.0.1:{port}/hit/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            object reply;
            lock (users)
            {
                reply = Answer(context.Request.HttpMethod, context.Request.Url.AbsolutePath.Substring("/hit/".Length),
                    HttpUtility.ParseQueryString(context.Request.Url.Query), HttpUtility.ParseQueryString(body));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply, new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) }));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    private static object Reply(int code, string msg, object data = null)
    {
        return new { code, msg, data };
    }

    private object Answer(string method, string path, NameValueCollection query, NameValueCollection form)
    {
        bool post = method == "POST";
        switch (path)
        {
            case "version":
                return Reply(200, "ok", new { version });
            case "register":
                if (users.Any(u => u.Phone == form["phoneNumber"])) return Reply(10001, "phone number taken");
                users.Add(new User { Id = (users.Count + 1).ToString(), Phone = form["phoneNumber"], Password = form["password"], Gold = coins });
                return Reply(200, "ok");
            case "login":
                User account = users.FirstOrDefault(u => u.Phone == form["phoneNumber"]);
                if (account == null) return Reply(10002, "unknown account");
                if (account.Password != form["password"]) return Reply(10003, "wrong password");
                string token = Guid.NewGuid().ToString("N");
                tokens[token] = account;
                return Reply(200, "ok", new { token, userId = account.Id });
        }
        if (query["token"] == null || !tokens.TryGetValue(query["token"], out User user)) return Reply(401, "invalid token");
        switch (path)
        {
            case "jwt":
                return Reply(200, "ok");
            case "api/v1/user/username":
                if (post) user.Name = form["username"];
                return Reply(200, "ok", new { username = user.Name });
            case "api/v1/user/goldNumber":
                if (post) user.Gold += int.Parse(form["goldNumberChange"]);
                return Reply(200, "ok", new { goldNumber = user.Gold });
            case "api/v1/rank/rankList":
                if (post) user.Best = Math.Max(user.Best ?? int.MinValue, int.Parse(form["score"]));
                return Reply(200, "ok", Ranked().Select(u => new { score = u.Best.ToString(), userName = u.Name }));
        }
        if (path.StartsWith("api/v1/rank/rankList/"))
        {
            string id = path.Substring("api/v1/rank/rankList/".Length);
            return Reply(200, "ok", new { rankNum = Ranked().FindIndex(u => u.Id == id) });
        }
        return Reply(404, "not found");
    }

    /// <summary>One row per user with a score, best first.</summary>
    private List<User> Ranked()
    {
        return users.Where(u => u.Best != null).OrderByDescending(u => u.Best).ToList();
    }
}
