/*
 * The operations the ad wrappers share: request, display and a refresh check.
 */
namespace QuataBex.Ads
{
    internal interface IBaseAd
    {
        void Load();
        void Show();
        bool NeedRefresh();
    }
}
