/*
 * A short-lived blast. init tags it "boom", parents it under answerS and resets its transform at
 * scale 100. boomer returns it to the pool 0.1 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class boom : MonoBehaviour
{
    public IEnumerator boomer()
    {
        yield return new WaitForSeconds(0.1f);
        Singleton<Game>.Instance.a_ObjectPool.Unspawn(this.gameObject);
        yield return null;
    }
    public void init()
    {
        transform.tag = "boom";
        // Passing true keeps the world position during reparenting. The lines below then reset the
        // local transform.
        transform.SetParent(GameObject.Find("answerS").transform, true);
        transform.localPosition = new Vector3(0, -1000, 0);
        transform.localScale = new Vector3(100, 100, 1);
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

    }
}
