/*
 * Fades a shared image in and out, or fades an image and text toward transparent; callers assign
 * the fields first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GraduallyInAndOut : Singleton<GraduallyInAndOut>
{
    [HideInInspector]
    public Image image;
    [HideInInspector]
    public Text text;
    [HideInInspector]
    public float duartion;
    [HideInInspector]
    public float startAlpha;
    [HideInInspector]
    public float endAlpha;

    public void GraduallyInandOut()
    {
        image.gameObject.SetActive(true);
        Debug.Log("渐入渐出加载样式");
        StartCoroutine(FadeEffect());
    }

    public void DecreaseAlpha()
    {
        image.gameObject.SetActive(true);
        StartCoroutine(decreaseAlpha());
    }

    IEnumerator FadeEffect()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 would stall the waits below.
        Time.timeScale = 1;
        // Zero duration snaps to startAlpha before fading.
        image.CrossFadeAlpha(startAlpha, 0, true);
        image.CrossFadeAlpha(endAlpha, duartion, true);
        yield return new WaitForSeconds(duartion);
        image.CrossFadeAlpha(startAlpha, duartion, true);
        yield return new WaitForSeconds(duartion);
        yield return null;
        image.gameObject.SetActive(false);
    }
    IEnumerator decreaseAlpha()
    {
        // Drops 0.01 per frame from the image's alpha, so alpha 1 takes about 100 frames; the text
        // copies the image's value.
        for (float i = image.color.a; i > 0; i -= 0.01f)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, i);
            text.color = new Color(text.color.r, text.color.g, text.color.b, i);
            yield return null;
        }
    }
}
