/*
 * Wraps one SDK reward-video placement and tracks its state in flags. RewardVideoAdListener
 * callbacks write these flags, and AdManager reads them. Load requests an ad, and Show waits for
 * the load result before displaying it. The IsAdClose and CanReward properties each report a close
 * or reward event only once.
 */
using System;
using ToastPlugin;
using Tencent.GDT;

namespace QuataBex.Ads
{
    public class RewardVideo : IBaseAd
    {
        private readonly String posId;
        private readonly RewardVideoAd rewardVideoAd;
        //由SDK的线程回调写入，主线程等待时读取
        internal volatile bool isLoaded = false;
        internal volatile bool isError = false;
        internal bool isAdClose = false;
        internal bool canReward = false;
        private bool volumeOn = true;
        public RewardVideo(string PosId)//激励视频广告构造方法
        {
            posId = PosId;
            rewardVideoAd = new RewardVideoAd(posId);
            rewardVideoAd.SetListener(new RewardVideoAdListener(this));
            rewardVideoAd.SetVideoMuted(!volumeOn);
        }

        public void Load()//广告加载方法
        {
            // Because NeedRefresh returns true, this condition always holds, so every Load clears
            // both flags and requests a new ad.
            if (!isLoaded || NeedRefresh())//如果当前缓存不可用就加载广告
            {
                isLoaded = false;
                isError = false;
                rewardVideoAd.LoadAd();
            }
        }

        public void Show()//广告展示方法
        {
            // Loops on the calling thread until the listener sets isLoaded or isError; on error it
            // shows a toast and returns without showing anything.
            while (!isLoaded)//广告未加载时
            {
                if (isError)
                {
                    ToastHelper.show("广告正在准备中", false);
                    return;
                }
                //等待广告加载完成
            }
            rewardVideoAd.ShowAD();
            // Clearing isLoaded means the next Show must wait for another load callback.
            isLoaded = false;//ad needs refresh
        }

        public bool NeedRefresh()//检查广告是否可用
        {
            return true;
        }

        public bool IsAdClose
        {
            get
            {
                // Reading this property resets the flag, so each close event is reported to only
                // one caller.
                if (isAdClose)
                {
                    isAdClose = false;
                    return true;
                }
                return false;
            }
        }

        public bool CanReward
        {
            get
            {
                if (canReward)
                {
                    canReward = false;
                    return true;
                }
                return false;
            }
        }
    }
}
