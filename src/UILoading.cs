/*
 * Shows a splash that runs for a fixed time. Start sends "InitSDK", fetches the game model, and
 * starts a coroutine that waits two seconds and then loads scene 1. The "EnterScene" event is
 * subscribed to, but its case does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UILoading : View
{
    GameModel gameModel;
    public override string Name
    {
        get
        {
            return "UILoading";
        }
    }


    private void Start()
    {

        Debug.Log("进入场景");
        SendEvent("InitSDK", null);

        gameModel = GetModel<GameModel>();
        StartCoroutine(loadScene());
        
    }

    public override void RegisterAttentionEvent()
    {
        AttentionEventList.Add("EnterScene");


    }

    public override void HandleEvent(string eventName, object data)
    {
        Debug.Log("UILoading处理事件");

        switch (eventName)
        {
            case "EnterScene":

                break;
        }
    }
    /// <summary>
    /// The delay uses WaitForSeconds, which follows Time.timeScale, so the two seconds stretch if
    /// time is slowed.
    /// </summary>
    IEnumerator loadScene()
    {    
            yield return new WaitForSeconds(2f);
            SceneManager.LoadScene(1);       
    }
}
