/*
 * A View that fetches the shared GameModel when notified that scene 5 was entered; it logs every
 * other event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuataBex.NetWork;
using System;

public class PlayManager : View
{
    private GameModel gameModel;

    //金额
    private int Combo, Money;

    //赚钱
    private int MoneyEarned;
    private int MaxCombo = 3;
    private GameObject go;
    private Text WordText;
    Dictionary<int, string> EnglishWordInitDictionary = new Dictionary<int, string>();
    Dictionary<int, string> ChineseWordInitDictionary = new Dictionary<int, string>();
    private StaticData b_staticData;
    private ObjectPool letter_objectPool;
    public override string Name
    {
        get
        {
            return "PlayManager";
        }
    }

    public override void RegisterAttentionEvent()
    {
        AttentionEventList.Add(EventArgs.EnterScene);
    }

    public override void HandleEvent(string eventName, object data)
    {
        Debug.Log("PlayerManager处理事件" + eventName);
        if (eventName == EventArgs.EnterScene)
        {
            // data must be a SceneArgs here; the cast yields null for any other type and the field
            // access then throws.
            if ((data as SceneArgs).sceneIndex == 5)
            {
                // The model is looked up on each entry to scene 5, replacing any earlier
                // reference.
                gameModel = GetModel<GameModel>();
            }
        }
        else
        {
            Debug.Log("其他事件处理");
        }
    }

}
