/*
 * Posts the given integer to the gold endpoint as goldNumberChange, along with the saved token.
 * Any code other than "200" shows a toast and returns false. GetGoldNumberRequest reads the same
 * path with GET.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ToastPlugin;
using UnityEngine;

namespace QuataBex.NetWork
{
    internal class UpdateGoldNumberRequest : Singleton<UpdateGoldNumberRequest>
    {
        internal bool UpdateGoldNumber(int goldNumberChange)
        {
            ResponseHeader responseHeader = HttpUtil.GetResponseHeader(HttpRequest.HttpPost(api, $"goldNumberChange={goldNumberChange}"));
            if (responseHeader.Code.Equals("200"))
            {
                return true;
            }
            ToastHelper.ShowToast($"[UpdateGoldNumberRequest]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}", false);
            return false;
        }
        private string api => "api/v1/user/goldNumber?token=" + Singleton<RuntimeData>.Instance.LoginData.Token;
    }
}
