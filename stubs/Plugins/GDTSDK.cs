// Stand-in for the ad SDK (Tencent.GDT: GDTSDKManager, RewardVideoAd, IRewardVideoAdListener).
// Init succeeds; a loaded video is shown to the end and rewarded, the listener called back at once
// on the caller's thread. No ad server is reached.
namespace Tencent.GDT
{
    public static class GDTSDKManager
    {
        public static bool Init(string appId)
        {
            UnityEngine.Debug.Log("[ad] init " + appId);
            return true;
        }
    }

    public interface IRewardVideoAdListener
    {
        void OnAdLoaded();
        void OnVideoCached();
        void OnAdShown();
        void OnAdExposured();
        void OnRewarded();
        void OnAdClicked();
        void OnVideoCompleted();
        void OnAdClosed();
        void OnError(AdError error);
    }

    public class RewardVideoAd
    {
        private readonly string posId;
        private IRewardVideoAdListener listener;

        public RewardVideoAd(string posId)
        {
            this.posId = posId;
        }

        public void SetListener(IRewardVideoAdListener listener)
        {
            this.listener = listener;
        }

        public void SetVideoMuted(bool muted)
        {
        }

        public void LoadAd()
        {
            listener.OnAdLoaded();
            listener.OnVideoCached();
        }

        public void ShowAD()
        {
            UnityEngine.Debug.Log("[ad] reward video " + posId);
            listener.OnAdShown();
            listener.OnAdExposured();
            listener.OnVideoCompleted();
            listener.OnRewarded();
            listener.OnAdClosed();
        }
    }
}
