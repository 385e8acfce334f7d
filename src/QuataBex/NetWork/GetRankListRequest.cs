/*
 * Downloads the leaderboard and deserializes its data array into userDatas, which
 * RequestManager.GetRankList returns after the call. After a failed request the list keeps its
 * earlier contents; it starts empty with capacity for 50.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using ToastPlugin;
using UnityEngine;

namespace QuataBex.NetWork
{
    internal class GetRankListRequest : Singleton<GetRankListRequest>
    {
        internal bool GetRankList()
        {
            string http_response = HttpRequest.HttpGet(api);
            ResponseHeader responseHeader = HttpUtil.GetResponseHeader(http_response);
            if (responseHeader.Code.Equals("200"))
            {
                UpdateUserDatas(http_response);
                return true;
            }
            ToastHelper.ShowToast($"[ErrorOnGetRankList]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}", false);
            return false;
        }
        private void UpdateUserDatas(string value)
        {
            JObject rankListJson = JObject.Parse(value);
            // Replaces the whole list object rather than refilling it, so references taken earlier
            // still see the old entries.
            userDatas = JsonConvert.DeserializeObject<List<UserData>>(rankListJson["data"].ToString());
        }
        private string api => "api/v1/rank/rankList?token="+Singleton<RuntimeData>.Instance.LoginData.Token;
        internal List<UserData> userDatas=new List<UserData>(50);
    }
}
