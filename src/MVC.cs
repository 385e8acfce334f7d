/*
 * Static registry that routes events. SendEvent first runs a fresh instance of the controller type
 * mapped to the event, then calls HandleEvent on each registered view whose AttentionEventList
 * holds the event name. Models and views are keyed by Name, so a second one with the same name
 * replaces the first. GetModel and GetView return the first entry of the requested type in
 * dictionary order, or null if there is none.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 模型、视图和事件控制器的注册表
/// </summary>
public static class MVC
{
    //名字 -> 模型
    public static Dictionary<string, Model> Models = new Dictionary<string, Model>();
    //名字 -> 视图
    public static Dictionary<string, View> Views = new Dictionary<string, View>();
    //事件名 -> 控制器类型
    public static Dictionary<string, Type> CommandMap = new Dictionary<string, Type>();

    public static void RegisterModel(Model model)
    {
        Models[model.Name] = model;
    }

    public static void RegisterView(View view)
    {
        Views[view.Name] = view;
    }

    public static void RegisterController(string eventName, Type controllerType)
    {
        CommandMap[eventName] = controllerType;
    }

    public static T GetModel<T>() where T : Model
    {
        return Models.Values.OfType<T>().FirstOrDefault();
    }

    public static T GetView<T>() where T : View
    {
        return Views.Values.OfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// 先执行事件的控制器，再通知关心该事件的视图
    /// </summary>
    public static void SendEvent(string eventName, object data = null)
    {
        if (CommandMap.TryGetValue(eventName, out Type controllerType))
        {
            // A new controller is created for every event, so controllers keep no state between
            // events.
            Controller controller = Activator.CreateInstance(controllerType) as Controller;
            controller.Execute(data);
        }

        // ToList iterates over a copy, so a handler that registers another view does not change
        // the dictionary while it is being enumerated.
        foreach (View view in Views.Values.ToList())
        {
            if (view.AttentionEventList.Contains(eventName))
            {
                view.HandleEvent(eventName, data);
            }
        }
    }
}
