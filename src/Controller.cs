/*
 * Abstract base for controllers. Subclasses implement Execute, and protected wrappers forward
 * model and view lookup, registration and event sending to the static MVC class.
 */
using System;
using UnityEngine;

public abstract class Controller : MonoBehaviour
{
    /// <summary>
    /// 执行服务类
    /// </summary>
    public abstract void Execute(object data);

    #region Sub
    protected T GetModel<T>() where T : Model
    {
        return MVC.GetModel<T>();
    }
    protected T GetView<T>() where T : View
    {
        return MVC.GetView<T>();
    }
    protected void RegisterModel(Model model)
    {
        MVC.RegisterModel(model);
    }
    protected void RegisterView(View view)
    {
        MVC.RegisterView(view);
    }
    protected void RegisterController(string eventName, Type controllerType)
    {
        MVC.RegisterController(eventName, controllerType);
    }
    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }
    #endregion
}
