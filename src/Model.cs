/*
 * Abstract base for data models. Each subclass supplies a Name, and SendEvent forwards an event
 * name and optional payload to MVC.SendEvent.
 */
using System.Collections.Generic;
using methods = System.Collections.Generic.Dictionary<string, System.Reflection.MethodInfo>.Enumerator;
using properties = System.Collections.Generic.Dictionary<string, System.Reflection.PropertyInfo>.Enumerator;

/// <summary>
/// 数据模型
/// </summary>
public abstract class Model
{
    /// <summary>
    /// 模型名，对应唯一模型
    /// </summary>
    public abstract string Name { get; }

    /// <summary>
    /// 发送事件
    /// </summary>
    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }
}
