/*
 * Uses the same lazy find-or-create pattern as the Ads singleton: it reuses a scene component of
 * type T, or else creates a persistent GameObject named after T with T added. RequestManager
 * relies on this to exist as a component.
 */
using UnityEngine;

namespace QuataBex.NetWork
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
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
                        DontDestroyOnLoad(obj);
                        Debug.Log("已创建该管理类单例：" + typeof(T).Name);
                    }
                }
                return instance;
            }
        }
        private static T instance;
    }
}
