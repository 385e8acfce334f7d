/*
 * Carries ad error and size values between C# and Java objects and runs queued callbacks on
 * Unity's main thread. AdError reads its code and message from a Java proxy or takes them
 * directly; AdSize holds a width and height and builds the matching Java size object.
 * UnityDispatcher takes actions from any thread through a locked list and runs them in its Update,
 * on one GameObject created at startup and kept across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tencent.GDT
{
    public class AdError
    {
        private int code;
        private string msg;

        /// <summary>
        /// Reads both values from the Java object once, so later changes on the Java side are not
        /// seen.
        /// </summary>
        internal AdError(AndroidJavaObject proxy)
        {
            code = proxy.Call<int>("getErrorCode");
            msg = proxy.Call<string>("getErrorMsg");
        }

        internal AdError(int errCode, string msg)
        {
            this.code = errCode;
            this.msg = msg;
        }

        /// <summary>
        /// Leaves code at 0 and msg at null.
        /// </summary>
        internal AdError()
        {
        }

        public int GetErrorCode()
        {
            return code;
        }

        public string GetErrorMsg()
        {
            return msg;
        }
    }

    public class AdSize
    {
        /// <summary>
        /// Negative sentinels that GetAndroidAdSize passes to the Java constructor unchanged, like
        /// any other width or height.
        /// </summary>
        public static readonly int FULL_WIDTH = -1;
        public static readonly int AUTO_HEIGHT = -2;
        public int width;
        public int height;
        public AdSize(int width, int height)
        {
            this.height = height;
            this.width = width;
        }

        internal AndroidJavaObject GetAndroidAdSize()
        {
            return new AndroidJavaObject("com.qq.e.ads.nativ.ADSize", width, height);
        }

        public int GetHeight()
        {
            return height;
        }

        public int GetWidth()
        {
            return width;
        }
    }

    [DisallowMultipleComponent]
    public sealed class UnityDispatcher : MonoBehaviour
    {
        private static UnityDispatcher instance;
        private static List<System.Action> postTasks = new List<System.Action>();
        /// <summary>
        /// Used only on the main thread inside Update, so it needs no lock.
        /// </summary>
        private static List<System.Action> executing = new List<System.Action>();

        private static UnityDispatcher Instance
        {
            get
            {
                CheckInstance();
                return instance;
            }
        }

        /// <summary>
        /// Tasks run on the next Update at the earliest; PostTask does not create the dispatcher
        /// itself.
        /// </summary>
        public static void PostTask(System.Action task)
        {
            lock(postTasks)
            {
                postTasks.Add(task);
            }
        }

        /// <summary>
        /// Runs once at startup without being called, so the dispatcher exists before most code
        /// posts tasks.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void CheckInstance()
        {
            // The isPlaying check stops a GameObject from being created outside play mode.
            if(instance == null && Application.isPlaying == true)
            {
                var obj = new GameObject("UnityDispatcher", typeof(UnityDispatcher));
                DontDestroyOnLoad(obj);
                instance = obj.GetComponent<UnityDispatcher>();
            }
        }

        private void Awake()
        {
            DontDestroyOnLoad(this);
        }

        private void OnDestroy()
        {
            // Tasks still queued when the dispatcher is destroyed are dropped and never run.
            postTasks.Clear();
            executing.Clear();
            instance = null;
        }

        private void Update()
        {
            // Only the move into executing is locked, so other threads can post while tasks run; a
            // task posted during a run waits for the next frame.
            lock(postTasks)
            {
                if(postTasks.Count > 0)
                {
                    for(int index = 0; index < postTasks.Count; index++)
                    {
                        executing.Add(postTasks[index]);
                    }
                    postTasks.Clear();
                }
            }
            for(int index = 0; index < executing.Count; index++)
            {
                var fun = executing[index];
                try
                {
                    fun();
                }
                catch(System.Exception e)
                {
                    // Logs only the message and continues with the other tasks, so one failing
                    // task does not block the rest.
                    Debug.LogError(e.Message, this);
                }
            }
            executing.Clear();
        }
    }
}
