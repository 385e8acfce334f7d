/*
 * The ad kinds AdManager accepts; it acts only on REWARDVIDEO.
 */
namespace QuataBex.Ads
{
    public enum AdType
    {
        REWARDVIDEO
    }
}
