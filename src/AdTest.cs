/*
 * A test view for the ad plugin. It listens for Reborn and shows a toast when the payload is the
 * string "success". Init shows a toast with the result of AdManager.Init, and Show asks for a
 * rewarded video tagged "reborn".
 */
using UnityEngine;
using ToastPlugin;
using QuataBex.Ads;

public class AdTest : View
{
    public override string Name
    {
        get
        {
            return "AdTest";
        }
    }
    public override void RegisterAttentionEvent()
    {
        AttentionEventList.Add("Reborn");
    }
    public override void HandleEvent(string eventName, object data)
    {
        Debug.Log("进入Answer处理时间");
        switch (eventName)
        {

            case "Reborn":
                // The payload must be a string. Any other type becomes null here, and Equals then
                // throws.
                if ((data as string).Equals("success"))
                {
                    ToastPlugin.ToastHelper.ShowToast("成功复活", false);
                }
                break;
        }
    }

    public void Init() { ToastPlugin.ToastHelper.ShowToast("Init", false); ToastPlugin.ToastHelper.ShowToast(QuataBex.Ads.Singleton<AdManager>.Instance.Init().ToString(), false); }
    public void Show() { ToastPlugin.ToastHelper.ShowToast("show", false); QuataBex.Ads.Singleton<AdManager>.Instance.ShowAd(AdType.REWARDVIDEO, "reborn"); }
}
