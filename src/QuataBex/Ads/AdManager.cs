/*
 * Wraps the Tencent GDT SDK in one component that persists across scenes. Init starts the SDK once
 * with the app id from AdID, and ShowAd, PreLoadAd and CheckStatus each call Init first if it has
 * not yet succeeded. Only AdType.REWARDVIDEO is handled. Reward-video objects are created lazily
 * for each ad name and cached in rewardVideoMap, so a preload and later status checks act on the
 * same instance.
 */
using System.Collections.Generic;
using Tencent.GDT;

namespace QuataBex.Ads
{
    public class AdManager : Singleton<AdManager>
    {
        private bool isInit = false;
        public bool Init()
        {
            if (!isInit)
            {
                adID = new AdID();
                rewardVideoMap = new Dictionary<string, RewardVideo>();
                // isInit becomes true only if the SDK reports success; after a failure, the next
                // call builds a new AdID and an empty map and tries again.
                isInit = GDTSDKManager.Init(adID.GetAppId());
            }
            return isInit;
        }

        public void ShowAd(AdType adType, string adName)
        {
            if (!isInit)
            {
                Init();
            }
            if (adType == AdType.REWARDVIDEO)
            {
                ShowRewardVideo(adName);
            }
        }

        /// <summary>
        /// 预加载广告
        /// </summary>
        /// <param name="adType">广告类型（目前只有激励视频）</param>
        /// <param name="adName">广告名称（比如reborn）</param>
        public void PreLoadAd(AdType adType, string adName)
        {
            if (!isInit)
            {
                Init();
            }
            if (adType == AdType.REWARDVIDEO)
            {
                PreLoadRewardVideo(adName);
            }
        }

        public bool CheckStatus(AdType adType, string adName, string status)
        {
            if (!isInit)
            {
                Init();
            }
            bool ok = false;
            if (adType == AdType.REWARDVIDEO)
            {
                ok = CheckRewardVideoStatus(adName, status);
            }
            return ok;
        }

        private void ShowRewardVideo(string adName)//显示广告
        {
            if (!CheckRewardVideo(adName))
            {
                return;
            }
            // Load runs before Show; because NeedRefresh returns true, this requests a fresh ad
            // every time.
            RewardVideo rewardVideo = rewardVideoMap[adName];
            rewardVideo.Load();
            rewardVideo.Show();
        }

        private void PreLoadRewardVideo(string adName)
        {
            if (!CheckRewardVideo(adName))
            {
                return;
            }
            rewardVideoMap[adName].Load();
        }

        private bool CheckRewardVideoStatus(string adName,string status)
        {
            bool ok = false;
            if (!CheckRewardVideo(adName))
            {
                return ok;
            }
            RewardVideo rewardVideo = rewardVideoMap[adName];
            // "over" and "reward" read properties that clear their flag, so a second check returns
            // false until the event happens again. Any unknown status returns false.
            switch (status)
            {
                case "ok":ok = rewardVideo.isLoaded;break;
                case "over": ok = rewardVideo.IsAdClose;break;
                case "reward" : ok = rewardVideo.CanReward; break;
                default:break;
            }
            return ok;
        }

        private bool CheckRewardVideo(string adName)
        {
            // Returns false only when AdID has no placement id for the name; otherwise a
            // RewardVideo is in the map afterwards, so callers can index the map directly.
            if (!rewardVideoMap.ContainsKey(adName))
            {
                string posId = adID.GetPosId(adName);
                if (posId.Equals("error"))
                {
                    return false;
                }
                rewardVideoMap.Add(adName, new RewardVideo(posId));
            }
            return true;
        }

        private AdID adID;

        private Dictionary<string, RewardVideo> rewardVideoMap;
    }
}
