/*
 * Keeps session state in one shared RuntimeData instance and persists parts of it as JSON passed
 * through AES.AESEncryptor under PersistenceUtils keys, with each Load method undoing its Save
 * method using the same key string. UserData is stored under LoginData.UserId, so LoginData must
 * be set or loaded before SaveUserData or LoadUserData. HttpRequest sends blocking GET and form
 * POST requests to a base URL and returns the body text; when no response arrives it builds a JSON
 * string with "code" and "msg", so HttpUtil.GetResponseHeader can parse that and server replies
 * alike.
 */
using QuataBex;
using System.Collections.Generic;
using UnityEngine;

namespace QuataBex.NetWork
{
    internal class RuntimeData : Singleton<RuntimeData>
    {
        /// <summary>
        /// Stays null until assigned or restored by LoadLoginData; the user-data methods
        /// dereference it.
        /// </summary>
        internal LoginData LoginData
        {
            get;
            set;
        }

        internal UserData UserData
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as an empty dictionary, so SaveAuth writes "{}" instead of "null" when nothing
        /// was added; LoadAuth replaces the whole instance.
        /// </summary>
        internal Dictionary<string, LoginParams> Auth
        {
            get;
            set;
        } = new Dictionary<string, LoginParams>();

        /// <summary>
        /// No method here saves or loads this value, so it lasts only for the running session.
        /// </summary>
        internal string Username
        {
            get;
            set;
        }

        /// <summary>
        /// Each record is loaded only when PersistenceUtils.Exit is true for its key; otherwise
        /// LoginData stays null and Auth stays empty.
        /// </summary>
        internal void Init()
        {
            if(PersistenceUtils.Exit("1C31B577726F8F92"))
            {
                LoadLoginData();
            }
            if(PersistenceUtils.Exit("449C54959C03C3D0"))
            {
                LoadAuth();
            }
        }

        internal void SaveLoginData()
        {
            var result = AES.AESEncryptor(Newtonsoft.Json.JsonConvert.SerializeObject(LoginData), "QMU51tx/JxCtDidJbEb+7EKMShklQjSNAv8yibhU1Vc=");
            PersistenceUtils.Save("1C31B577726F8F92", result);
        }

        internal void LoadLoginData()
        {
            var result = AES.AESDecryptor(PersistenceUtils.Load<string>("1C31B577726F8F92"), "QMU51tx/JxCtDidJbEb+7EKMShklQjSNAv8yibhU1Vc=");
            LoginData = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginData>(result);
        }

        internal void SaveUserData()
        {
            var result = AES.AESEncryptor(Newtonsoft.Json.JsonConvert.SerializeObject(UserData), "/jZ+O5rI5cnsqwPigNboew6tA3im1iSgzN6cW/fRqRs=");
            // Keying by UserId gives each user id its own record; a null LoginData throws
            // NullReferenceException here.
            PersistenceUtils.Save(LoginData.UserId, result);
        }

        internal void LoadUserData()
        {
            // Reads the same UserId key and key string that SaveUserData used, so it finds only
            // data saved while the same UserId was set.
            var result = AES.AESDecryptor(PersistenceUtils.Load<string>(LoginData.UserId), "/jZ+O5rI5cnsqwPigNboew6tA3im1iSgzN6cW/fRqRs=");
            UserData = Newtonsoft.Json.JsonConvert.DeserializeObject<UserData>(result);
        }

        internal void SaveAuth()
        {
            var result = AES.AESEncryptor(Newtonsoft.Json.JsonConvert.SerializeObject(Auth), "G3LAYbUpYhXyGhb+Y/p+EyPW+wt+mICSMxuQMWGP4yY=");
            PersistenceUtils.Save("449C54959C03C3D0", result);
        }

        internal void LoadAuth()
        {
            var result = AES.AESDecryptor(PersistenceUtils.Load<string>("449C54959C03C3D0"), "G3LAYbUpYhXyGhb+Y/p+EyPW+wt+mICSMxuQMWGP4yY=");
            // Replaces Auth as a whole, so entries added before the load are lost.
            Auth = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, LoginParams>>(result);
        }
    }

    /// <summary>
    /// The api text is joined to the base URL with no separator: a base ending in "/hit/" plus
    /// "login" gives ".../hit/login", so a GAME_SERVER value needs its trailing slash.
    /// </summary>
    internal static class HttpRequest
    {
        //服务器地址，可由环境变量 GAME_SERVER 指定
        private static readonly string server = System.Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://203.0.113.10/hit/";

        /// <summary>
        /// Runs synchronously on the calling thread and returns the body for any HTTP status; the
        /// status code itself is not returned.
        /// </summary>
        internal static string HttpGet(string api)
        {
            var httpWebRequest = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(server + api);
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "text/html;charset=UTF-8";
            System.Net.HttpWebResponse response;
            try
            {
                response = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
            }
            catch(System.Net.WebException ex)
            {
                // GetResponse throws WebException for non-success statuses, and taking ex.Response
                // lets an error page's body be read like a normal reply.
                response = ex.Response as System.Net.HttpWebResponse;
                if(response == null)
                {
                    //没有收到服务器的响应（无法连接、超时等），以错误码返回
                    return new Newtonsoft.Json.Linq.JObject { ["code"] = ex.Status.ToString(), ["msg"] = ex.Message }.ToString();
                }
            }
            System.IO.Stream myResponseStream = response.GetResponseStream();
            System.IO.StreamReader myStreamReader = new System.IO.StreamReader(myResponseStream, System.Text.Encoding.UTF8);
            string retString = myStreamReader.ReadToEnd();
            myStreamReader.Close();
            myResponseStream.Close();

            return retString;
        }

        /// <summary>
        /// The request body is written in full before GetResponse is called, as HttpWebRequest
        /// requires.
        /// </summary>
        internal static string HttpPost(string api, string value)
        {
            string url = server + api;
            string result = "";
            var httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            var data = System.Text.Encoding.UTF8.GetBytes(value);
            // ContentLength must be the UTF-8 byte count, not the character count: "a=é" has 3
            // characters but 4 bytes.
            httpWebRequest.ContentLength = data.Length;
            using(var newStream = httpWebRequest.GetRequestStream())
            {
                newStream.Write(data, 0, data.Length);
                newStream.Close();
            }

            System.Net.HttpWebResponse response;
            try
            {
                response = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
            }
            catch(System.Net.WebException ex)
            {
                // As in HttpGet, a server that answered with an error status still yields its
                // body.
                response = ex.Response as System.Net.HttpWebResponse;
                if(response == null)
                {
                    //没有收到服务器的响应（无法连接、超时等），以错误码返回
                    return new Newtonsoft.Json.Linq.JObject { ["code"] = ex.Status.ToString(), ["msg"] = ex.Message }.ToString();
                }
            }
            using(System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
            {
                result = reader.ReadToEnd();
            }
            return result;
        }

        internal static string HttpPost(string api, Dictionary<string, string> value)
        {
            // Encodes the dictionary as a form body first, then sends it through the string
            // overload.
            return HttpPost(api, HttpUtil.DictToPostStr(value));
        }
    }

    internal static class HttpUtil
    {
        /// <summary>
        /// Escapes each key and value with EscapeDataString and puts "&amp;" only between pairs:
        /// {"name":"a b","pw":"x&amp;y"} becomes "name=a%20b&amp;pw=x%26y". An empty dictionary
        /// gives "", and a null value becomes an empty one.
        /// </summary>
        internal static string DictToPostStr(Dictionary<string, string> value)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            int index = 0;
            foreach(var data in value)
            {
                if(index > 0)
                {
                    builder.Append("&");
                }
                builder.AppendFormat("{0}={1}", System.Uri.EscapeDataString(data.Key ?? ""), System.Uri.EscapeDataString(data.Value ?? ""));
                index++;
            }
            return builder.ToString();
        }

        /// <summary>
        /// A body that is not JSON makes Parse throw, and a body without "code" or "msg" gives a
        /// null token, so ToString throws NullReferenceException.
        /// </summary>
        internal static ResponseHeader GetResponseHeader(string value)
        {
            var result = new ResponseHeader();
            var json = Newtonsoft.Json.Linq.JObject.Parse(value);
            result.Code = json["code"].ToString();
            result.Msg = json["msg"].ToString();
            return result;
        }
    }
}
