/*
 * Loads the login scene in the background, shows its progress on a slider, and activates the scene
 * only after a tap once loading is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingBar : Singleton<LoadingBar>
{
    [HideInInspector]
    public Slider slider;
    [HideInInspector]
    public Text text;
    [HideInInspector]
    AsyncOperation op;
    private void PreLoading()
    {
        Debug.Log("进度条加载样式");
        StartCoroutine(ILoading());
    }
    private void Loading()
    {
        if (op != null)
        {
            slider.value = op.progress;

            // With allowSceneActivation false, Unity's progress stops at 0.9, so the bar snaps to
            // full there.
            if (slider.value >= 0.9f)
            {
                slider.value = 1f;
            }
        }

        if (slider.value == 1f)
        {
            text.text = "轻触屏幕进入游戏";
            if (Input.GetMouseButtonDown(0))
            {
                op.allowSceneActivation = true;
            }
        }
    }
    IEnumerator ILoading()
    {
        slider.value = 0;
        op = SceneManager.LoadSceneAsync("01_LogIn");
        // Holds the loaded scene back until a tap sets this flag.
        op.allowSceneActivation = false;
        yield return op;
    }

}
