/// <summary>
/// 截屏测试脚本
/// </summary>

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Hooks the "screenShoot" button to take a screenshot.
/// </summary>
public class test : MonoBehaviour
{
    GameObject rat, boomer;
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("screenShoot").GetComponent<Button>().onClick.AddListener(onclicked);
    }

    private void onclicked()
    {
        Debug.Log("onclicked");
        CaptureScreenshotMgr csmgr = new CaptureScreenshotMgr();
        csmgr.CaptureScreenshot();
    }
}
