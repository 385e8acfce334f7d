/*
 * Keeps values in PlayerPrefs as JSON strings. Save serializes with Newtonsoft.Json and calls
 * PlayerPrefs.Save; Load deserializes into the requested type, and Exit only tells whether the key
 * exists.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace QuataBex
{
    /// <summary>
    /// 以 JSON 存取 PlayerPrefs 中的数据
    /// </summary>
    public static class PersistenceUtils
    {
        public static bool Exit(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void Save<T>(string key, T value)
        {
            PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
            PlayerPrefs.Save();
        }

        public static T Load<T>(string key)
        {
            return JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key));
        }
    }
}
