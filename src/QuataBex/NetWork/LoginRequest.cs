/*
 * Logs in with a phone number and password and stores what the server returns. The token and user
 * id go into RuntimeData.LoginData and are saved, and the password hash is kept in
 * RuntimeData.Auth under the user id. AutoLogin reuses that stored hash once the current token
 * passes CheckJWT, so Login must first have succeeded for that user.
 */
using Newtonsoft.Json.Linq;
using ToastPlugin;

namespace QuataBex.NetWork
{
    internal class LoginRequest : Singleton<LoginRequest>
    {
        internal bool Login(string phoneNumber, string password)
        {
            // The SHA-512 hex digest is what the server receives and what SaveAuth stores, never
            // the typed text.
            password = Security.PwdEncryptor(password);
            string http_response = HttpRequest.HttpPost(api, $"phoneNumber={phoneNumber}&password={password}");
            ResponseHeader responseHeader = HttpUtil.GetResponseHeader(http_response);
            if (responseHeader.Code.Equals("200"))
            {
                SaveLoginData(http_response);
                // This must follow SaveLoginData, because SaveAuth keys Auth by the user id just
                // written to LoginData.
                SaveAuth(phoneNumber, password);
                ToastHelper.show("欢迎" + phoneNumber + "！", false);
                return true;
            }
            // Codes "10002" and "10003" show the same wrong-account-or-password toast; any other
            // code shows the raw code and message.
            switch (responseHeader.Code)
            {
                case "10002":ToastHelper.ShowToast($"账号或密码错误", false); break;
                case "10003": ToastHelper.ShowToast($"账号或密码错误", false); break;
                default : ToastHelper.ShowToast($"[ErrorOnLogin]\tCode={responseHeader.Code}\tMsg={responseHeader.Msg}",false);break;
            }
            return false;
        }

        internal bool AutoLogin()
        {
            if (Singleton<CheckJWTRequest>.Instance.CheckJWT())
            {
                // The stored value is already a hash, so it is posted as is; hashing it again
                // would send a different string.
                string phoneNumber = Singleton<RuntimeData>.Instance.Auth[Singleton<RuntimeData>.Instance.LoginData.UserId].PhoneNumber;
                string password = Singleton<RuntimeData>.Instance.Auth[Singleton<RuntimeData>.Instance.LoginData.UserId].Password;
                string http_response= HttpRequest.HttpPost(api, $"phoneNumber={phoneNumber}&password={password}");
                ResponseHeader responseHeader = HttpUtil.GetResponseHeader(http_response);
                if (responseHeader.Code.Equals("200"))
                {
                    ToastHelper.show("欢迎" + phoneNumber + "！", false);
                    SaveLoginData(http_response);
                    return true;
                }
            }
            return false;
        }

        private void SaveLoginData(string value)
        {
            LoginData loginData = new();
            JObject loginResponseHeaderJson = JObject.Parse(value);
            loginData.Token = loginResponseHeaderJson["data"]["token"].ToString();
            loginData.UserId = loginResponseHeaderJson["data"]["userId"].ToString();
            Singleton<RuntimeData>.Instance.LoginData = loginData;
            Singleton<RuntimeData>.Instance.SaveLoginData();
        }

        private void SaveAuth(string phoneNumber, string password)
        {
            if (Singleton<RuntimeData>.Instance.Auth.ContainsKey(Singleton<RuntimeData>.Instance.LoginData.UserId))
            {
                //已保存的账号记下这次登录的密码
                Singleton<RuntimeData>.Instance.Auth[Singleton<RuntimeData>.Instance.LoginData.UserId].Password = password;
                Singleton<RuntimeData>.Instance.SaveAuth();
                return;
            }
            // A first login for this user id adds a new entry pairing the phone number with the
            // hash.
            LoginParams loginParams =new()
            {
                PhoneNumber=phoneNumber,
                Password=password
            };
            Singleton<RuntimeData>.Instance.Auth.Add(Singleton<RuntimeData>.Instance.LoginData.UserId,loginParams);
            Singleton<RuntimeData>.Instance.SaveAuth();
        }

        private readonly string api = "login";
    }
}
