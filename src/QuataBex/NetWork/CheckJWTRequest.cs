/*
 * Asks the server whether the saved login token is still accepted. It returns true only on code
 * "200" and otherwise shows a toast with the code and message.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ToastPlugin;
using UnityEngine;

namespace QuataBex.NetWork
{
    internal class CheckJWTRequest : Singleton<CheckJWTRequest>
    {
        internal bool CheckJWT()
        {
            ResponseHeader responseHeader = HttpUtil.GetResponseHeader(HttpRequest.HttpGet(api));
            if (responseHeader.Code.Equals("200"))
            {
                return true;
            }
            ToastHelper.ShowToast($"[ErrorOnCheckJWT]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}", false);
            return false;
        }
        /// <summary>
        /// If no LoginData is saved, the ?. operator yields null and the query ends with an empty
        /// token.
        /// </summary>
        private string api => "jwt?token=" + Singleton<RuntimeData>.Instance.LoginData?.Token;
    }
}
