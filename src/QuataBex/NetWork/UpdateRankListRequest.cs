/*
 * Posts a score to the rank-list endpoint, the same path GetRankListRequest reads with GET. It
 * returns true only on code "200" and shows a toast otherwise.
 */
using ToastPlugin;

namespace QuataBex.NetWork
{
    internal class UpdateRankListRequest : Singleton<UpdateRankListRequest>
    {
        internal bool UpdateRankList(string score)
        {
            ResponseHeader responseHeader = HttpUtil.GetResponseHeader(HttpRequest.HttpPost(api, $"score={score}"));
            if (responseHeader.Code.Equals("200"))
            {
                return true;
            }

            ToastHelper.ShowToast($"[ErrorOnUpdateRankList]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}", false);
            return false;
        }
        private string api => "api/v1/rank/rankList?token=" + Singleton<RuntimeData>.Instance.LoginData.Token;
    }
}
