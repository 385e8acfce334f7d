/*
 * Fetches the current user's leaderboard position from data.rankNum, naming the user by id in the
 * path and passing the token in the query. A failed request shows a toast and leaves RankNum
 * unchanged.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ToastPlugin;
using UnityEngine;

namespace QuataBex.NetWork
{
    internal class GetRankNumRequest : Singleton<GetRankNumRequest>
    {
        internal int RankNum { get; set; }
        internal bool GetRankNum()
        {
            string http_response = HttpRequest.HttpGet(api);
            ResponseHeader responseHeader = HttpUtil.GetResponseHeader(http_response);
            if (responseHeader.Code.Equals("200"))
            {
                UpdateRankNum(http_response);
                return true;
            }
            ToastHelper.ShowToast($"[ErrorOnGetRankNum]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}", false);
            return false;
        }
        private void UpdateRankNum(string value)
        {
            JObject rankListJson = JObject.Parse(value);
            // RankNum keeps the server's number unchanged; RequestManager.GetRankNum adds 1 before
            // returning it.
            RankNum = int.Parse(rankListJson["data"]["rankNum"].ToString());
        }
        private string api => $"api/v1/rank/rankList/{Singleton<RuntimeData>.Instance.LoginData.UserId}?token={Singleton<RuntimeData>.Instance.LoginData.Token}";
    }
}
