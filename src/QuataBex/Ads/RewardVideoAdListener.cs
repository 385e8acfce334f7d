/*
 * Receives SDK callbacks for one RewardVideo and turns them into its flags, toasts and game
 * events. A load sets isLoaded, a reward sets canReward and sends E_Reborn with "success", and an
 * error sets isError so that a waiting Show stops.
 */
using System;
using ToastPlugin;
using Tencent.GDT;

namespace QuataBex.Ads
{
    /** 激励视频广告回调事件使用示例.*/
    // 以下是激励视频广告事件回调方法，需要访问Unity方法都建议使用主线程执行
    public sealed class RewardVideoAdListener : IRewardVideoAdListener
    {
        private RewardVideo rewardVideo;
        public RewardVideoAdListener(RewardVideo rewardVideo)
        {
            this.rewardVideo = rewardVideo;
        }
        public void OnAdLoaded()
        {
            //广告已准备就绪，可以展示广告
            //请尽量避免在回调中直接访问Unity Android方法
            rewardVideo.isLoaded = true;
        }

        public void OnVideoCached()
        {
        }

        public void OnAdShown()
        {
        }

        public void OnAdExposured()
        {
        }

        public void OnRewarded()
        {
            rewardVideo.canReward = true;
            MVC.SendEvent(Consts.E_Reborn, "success");
        }

        public void OnAdClicked()
        {
        }

        public void OnVideoCompleted()
        {
        }

        public void OnAdClosed()
        {
            rewardVideo.isAdClose = true;
            // canReward is still true here only if OnRewarded fired and nobody has read CanReward
            // since; otherwise the close is reported as a failed reborn.
            if (!rewardVideo.canReward)
            {
                ToastHelper.ShowToast("需要完整看完视频", false);
                MVC.SendEvent(Consts.E_Reborn, "failed");
            }
        }

        public void OnError(AdError error)
        {
            rewardVideo.isError = true;
            int errorCode = error.GetErrorCode();
            String errorMsg = error.GetErrorMsg();
            ToastHelper.ShowToast(errorCode + ": " + errorMsg, false);
        }
    }
}
