/*
 * Handles the InitSDK event by starting the QuataBex.Ads ad manager singleton.
 */
using QuataBex.Ads;

/// <summary>
/// 初始化广告SDK
/// </summary>
public class InitSDKController : Controller
{
    public override void Execute(object data)
    {
        QuataBex.Ads.Singleton<AdManager>.Instance.Init();
    }
}
