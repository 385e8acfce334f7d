/*
 * Reads the user's gold count from the response's data.goldNumber field, using the saved token.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using ToastPlugin;
using UnityEngine;

namespace QuataBex.NetWork
{
    internal class GetGoldNumberRequest : Singleton<GetGoldNumberRequest>
    {
        internal int GetGoldNumber()
        {
            string http_response = HttpRequest.HttpGet(this.api);
            ResponseHeader responseHeader = HttpUtil.GetResponseHeader(http_response);
            if (responseHeader.Code.Equals("200"))
            {
                return int.Parse(JObject.Parse(http_response)["data"]["goldNumber"].ToString());
            }
            ToastHelper.ShowToast($"[GetGoldNumberRequest]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}", false);
            // int.MinValue signals failure, so callers can tell a failed request apart from a
            // count of zero.
            return int.MinValue;
        }
        private string api => "api/v1/user/goldNumber?token=" + Singleton<RuntimeData>.Instance.LoginData.Token;
    }
}
