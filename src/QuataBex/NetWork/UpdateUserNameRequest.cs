/*
 * Posts a new display name along with the saved token and returns true only on code "200".
 */
using ToastPlugin;

namespace QuataBex.NetWork
{
    internal class UpdateUserNameRequest : Singleton<UpdateUserNameRequest>
    {
        internal bool UpdateUserName(string username)
        {
            // EscapeDataString stops a space, "&" or "=" in the name from breaking the form body;
            // for example, "a&b" is sent as "a%26b".
            ResponseHeader responseHeader=HttpUtil.GetResponseHeader(HttpRequest.HttpPost(api, $"username={System.Uri.EscapeDataString(username)}"));
            if (responseHeader.Code.Equals("200"))//修改成功
            {
                return true;
            }
            ToastHelper.ShowToast($"[ErrorOnUpdateUserName]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}", false);
            return false;
        }
        private string api => "api/v1/user/username?token=" + Singleton<RuntimeData>.Instance.LoginData?.Token;
    }
}
