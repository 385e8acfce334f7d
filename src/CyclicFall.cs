/*
 * Scrolls a UI image down 0.5 units per frame without end, wrapping it to the top after it leaves
 * the bottom.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CyclicFall : Singleton<CyclicFall>
{
    public void cyclicFall(Image image)
    {
        Debug.Log("循环移动效果");
        StartCoroutine(Fall(image));
    }
    IEnumerator Fall(Image image)
    {
        while (true)
        {

            Vector3 tempPosition = image.gameObject.transform.localPosition;
            image.gameObject.transform.localPosition = new Vector3(tempPosition.x, tempPosition.y - 0.5f, tempPosition.z);
            // The wrap bound assumes centre-relative positions: with Screen.height 1080 and rect
            // height 200, the image wraps below -640 and reappears at 640.
            if (image.gameObject.transform.localPosition.y < -Screen.height / 2 - image.rectTransform.rect.height / 2)
            {
                image.gameObject.transform.localPosition = new Vector3(tempPosition.x, Screen.height /2 + image.rectTransform.rect.height / 2, tempPosition.z);
            }
            yield return null;
        }
    }

}
