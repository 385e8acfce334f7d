// Stand-in for the screenshot plug-in (CaptureScreenshotMgr): saves the screen through the
// engine's ScreenCapture, in a file named by the time.
using UnityEngine;

public class CaptureScreenshotMgr
{
    public void CaptureScreenshot()
    {
        string file = "Screenshot_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png";
        ScreenCapture.CaptureScreenshot(file);
        Debug.Log("截图：" + file);
    }
}
