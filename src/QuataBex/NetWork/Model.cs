/*
 * Plain data holders for login, credential, response-header and user records, exposed as
 * auto-properties that Newtonsoft.Json reads and writes when RuntimeData persists them and
 * HttpUtil fills a header.
 */
using UnityEngine;

namespace QuataBex.NetWork
{
    [System.Serializable]
    public class LoginData
    {
        public string Token
        {
            get;
            set;
        }

        /// <summary>
        /// RuntimeData uses this value as the storage key for the user's UserData record.
        /// </summary>
        public string UserId
        {
            get;
            set;
        }
    }

    [System.Serializable]
    public class LoginParams
    {
        public string PhoneNumber
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }
    }

    [System.Serializable]
    public class ResponseHeader
    {
        /// <summary>
        /// Holds either the server's "code" text or, when no response arrived, the
        /// WebExceptionStatus name that HttpRequest puts in place of it.
        /// </summary>
        public string Code
        {
            get;
            set;
        }

        public string Msg
        {
            get;
            set;
        }
    }

    [System.Serializable]
    public class UserData
    {
        public string Score
        {
            get;
            set;
        }

        public string UserName
        {
            get;
            set;
        }
    }
}
