using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 视图：启用时以 Name 注册到 MVC，只处理 AttentionEventList 中的事件
/// </summary>
public abstract class View : MonoBehaviour
{
    /// <summary>
    /// 视图名，同名的后一个视图取代前一个
    /// </summary>
    public abstract string Name { get; }

    /// <summary>
    /// 关心的事件列表
    /// </summary>
    [HideInInspector]
    public List<string> AttentionEventList = new List<string>();

    /// <summary>
    /// 注册关心的事件
    /// </summary>
    public virtual void RegisterAttentionEvent()
    {
    }

    /// <summary>
    /// 处理事件
    /// </summary>
    public abstract void HandleEvent(string eventName, object data);

    protected virtual void OnEnable()
    {
        AttentionEventList.Clear();
        RegisterAttentionEvent();
        MVC.RegisterView(this);
    }

    protected T GetModel<T>() where T : Model
    {
        return MVC.GetModel<T>();
    }

    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }
}
