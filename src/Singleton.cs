/*
 * Two singleton bases. Singleton<T> serves MonoBehaviours: Awake records the scene copy, and
 * Instance falls back to FindObjectOfType and then to a new GameObject. NormalSingleton<T> creates
 * a plain class lazily with new.
 */
using UnityEngine;

/// <summary>
/// 单例基类，所有单例都继承它。
/// </summary>
/// <typeparam name="T">单例类型</typeparam>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    /// <summary>
    /// 场景中的实例即为单例
    /// </summary>
    protected virtual void Awake()
    {
        // Each Awake overwrites the stored instance, so the copy that awakened last wins.
        instance = this as T;
    }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    instance = obj.AddComponent<T>();
                    // Only objects created here survive scene loads. A destroyed scene copy
                    // compares equal to null, so Instance looks it up again.
                    DontDestroyOnLoad(obj);

                    Debug.Log("已创建该管理类单例：" + typeof(T).Name);
                }
            }
            return instance;
        }
    }
}

//普通单例：自使用基类
public class NormalSingleton<T> where T : class, new()
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance != null) return instance;

            T t = new T();
            // A MonoBehaviour created with new has no GameObject, so such types must use
            // Singleton.
            if (t is MonoBehaviour) Debug.LogError("Mono类请使用Singleton");
            instance = t;
            return instance;
        }
    }
}
