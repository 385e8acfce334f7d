/*
 * Registers a phone number with the SHA-512 hash of the password and returns true only on code
 * "200". Code "10001" is shown both as a toast and on the login screen; other codes show only a
 * toast with the raw code and message.
 */
using UnityEngine;
using ToastPlugin;
using UnityEngine.UI;
namespace QuataBex.NetWork
{
    internal class RegisterRequest : Singleton<RegisterRequest>
    {
        internal bool Register(string phoneNumber,string password)
        {
            password = Security.PwdEncryptor(password);
            ResponseHeader responseHeader = HttpUtil.GetResponseHeader(HttpRequest.HttpPost(api, $"phoneNumber={phoneNumber}&password={password}"));
            if (responseHeader.Code.Equals("200"))//注册成功
            {
                return true;
            }
            else if(responseHeader.Code.Equals("10001"))//手机号已被注册
            {
                ToastHelper.ShowToast($"该手机号已被注册", false);
                // Requires a GameObject named "UILogin" with a UILogin component in the scene; if
                // it is missing, Find returns null and this line throws.
                GameObject.Find("UILogin").GetComponent<UILogin>().DisplayMessage("该手机号已被注册");
            }
            else//其他错误
            {
                ToastHelper.ShowToast($"[ErrorOnRegister]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}", false);
            }
            return false;
        }
        private readonly string api = "register";
    }
}
