/*
 * Registers itself as the StaticData singleton and deletes all PlayerPrefs on Awake, so each run
 * starts with no saved preferences.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 项目和数值的映射，用于动态查找
/// </summary>
public class StaticData : Singleton<StaticData>
{
    private Dictionary<int, Sprite> m_NumberValueOfSprite = new Dictionary<int, Sprite>();
    private Dictionary<int, string> m_LetterValueOfText = new Dictionary<int, string>();
    protected override void Awake()
    {
        base.Awake();
        //清除所有PlayerPrefs数据，重新开始游戏
        PlayerPrefs.DeleteAll();
    }
}
