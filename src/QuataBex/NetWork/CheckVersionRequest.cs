/*
 * Fetches the server's version and compares it with the app's version. It returns a Msg with code
 * 0 on a match, 500 on a mismatch, and 100 when the request itself fails.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ToastPlugin;
using UnityEngine;

namespace QuataBex.NetWork
{
    internal class CheckVersionRequest : Singleton<CheckVersionRequest>
    {
        internal Msg CheckVersion()
        {
            string http_response=HttpRequest.HttpGet(api);
            ResponseHeader responseHeader = HttpUtil.GetResponseHeader(http_response);
            if (responseHeader.Code.Equals("200"))
            {
                string version = JObject.Parse(http_response)["data"]["version"].ToString();
                // This is a prefix match: app version "1.2.3" passes against a server version of
                // "1.2" but fails against "1.3".
                if (Application.version.StartsWith(version))
                {
                    return new Msg(0,"OK");
                }
                else
                {
                    return new Msg(500, "当前服务器版本为" + version + "，请更新！");
                }
            }
            ToastHelper.ShowToast($"[ErrorOnCheckJWT]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}", false);
            return new Msg(100,"检查版本出错");
        }
        private readonly string api = "version";
    }
}
