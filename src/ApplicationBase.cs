using System;
using UnityEngine;

/// <summary>
/// 游戏框架全局管理器
/// </summary>
public abstract class ApplicationBase<T> : Singleton<T> where T : MonoBehaviour
{
    /// <summary>
    /// 注册控制器    统一规范
    /// </summary>
    protected void RegisterController(string eventName, Type controllerType)
    {
        // Forwards to the shared MVC registry, so every event name maps to one controller type.
        MVC.RegisterController(eventName, controllerType);
    }

    /// <summary>
    /// 发送消息      统一规范
    /// </summary>
    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }
}
