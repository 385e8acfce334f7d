/*
 * Loads the user's display name from data.username into RuntimeData.Username and returns true. On
 * any code other than "200" it shows a toast and leaves Username as it was; RequestManager then
 * falls back to a default name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ToastPlugin;
using UnityEngine;

namespace QuataBex.NetWork
{
    internal class GetUsernameRequest : Singleton<GetUsernameRequest>
    {
        internal bool GetUsername()
        {
            string http_response = HttpRequest.HttpGet(api);
            ResponseHeader responseHeader = HttpUtil.GetResponseHeader(http_response);
            if (responseHeader.Code.Equals("200"))
            {
                JObject responseHeaderJson = JObject.Parse(http_response);
                Singleton<RuntimeData>.Instance.Username = responseHeaderJson["data"]["username"].ToString();
                return true;
            }
            ToastHelper.ShowToast($"[ErrorOnGetUsername]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}", false);
            return false;
        }
        private string api => $"api/v1/user/username?token={Singleton<RuntimeData>.Instance.LoginData.Token}";
    }
}
