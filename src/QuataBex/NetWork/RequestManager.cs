/*
 * The single entry point the game uses for server work: each method forwards to one request
 * singleton and reshapes its result. Init loads RuntimeData first because the requests read the
 * token and user id from it, then checks the version and shows a toast on a mismatch or failure.
 */
using QuataBex.NetWork;
using Newtonsoft.Json;
using System.Collections.Generic;
using ToastPlugin;
using UnityEngine;

namespace QuataBex.NetWork
{
    public class RequestManager : MonoSingleton<RequestManager>
    {
        public void Init()
        {
            Singleton<RuntimeData>.Instance.Init();
            CheckVersion();
        }
        public bool Register(string phoneNumber, string password)
        {
            return Singleton<RegisterRequest>.Instance.Register(phoneNumber, password);
        }

        public bool Login(string phoneNumber, string password)
        {
            return Singleton<LoginRequest>.Instance.Login(phoneNumber, password);
        }

        public bool AutoLogin()
        {
            return Singleton<LoginRequest>.Instance.AutoLogin();
        }

        public bool UpdateUserName(string username)
        {
            return Singleton<UpdateUserNameRequest>.Instance.UpdateUserName(username);
        }

        public string GetUsername()
        {
            // A failed lookup returns a fixed default name rather than null.
            return Singleton<GetUsernameRequest>.Instance.GetUsername() ? Singleton<RuntimeData>.Instance.Username : "神秘用户";
        }

        public bool UpdateRankList(string score)
        {
            return Singleton<UpdateRankListRequest>.Instance.UpdateRankList(score);
        }

        public List<UserData> GetRankList()
        {
            Singleton<GetRankListRequest>.Instance.GetRankList();
            return Singleton<GetRankListRequest>.Instance.userDatas;
        }

        public int GetRankNum()
        {
            if (!Singleton<GetRankNumRequest>.Instance.GetRankNum())
            {
                //请求失败时按未上榜（0）返回
                return 0;
            }
            // Adds 1 to the stored rank, so a server rank of 0 is returned as 1, which keeps 0
            // free to mean failure.
            return Singleton<GetRankNumRequest>.Instance.RankNum + 1;
        }

        public bool UpdateGoldNumber(int goldNumberChange)
        {
            // The request's result is ignored and this method always returns true; failures appear
            // only as the request's toast.
            Singleton<UpdateGoldNumberRequest>.Instance.UpdateGoldNumber(goldNumberChange);
            return true;
        }

        public int GetGoldNumber()
        {
           return Singleton<GetGoldNumberRequest>.Instance.GetGoldNumber();
        }

        public Msg CheckVersion()
        {
            Msg msg = Singleton<CheckVersionRequest>.Instance.CheckVersion();
            if (msg.Code != 0)
            {
                ToastHelper.show(msg.Message, false);
            }
            return msg;
        }
    }
}
