/*
 * Starts the framework in scene 0 and lives across scene loads. Awake fetches the pool and sound
 * singletons, hooks scene loads, and then registers and sends the start-up event. Each later load
 * sends ExitScene for the previous index before EnterScene for the new one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏入口：放在场景0，跨场景常驻，启动框架并在切换场景时发送事件
/// </summary>
public class Game : ApplicationBase<Game>
{
    //对象池
    public ObjectPool a_ObjectPool;
    //声音
    public Sound a_Sound;

    //当前场景索引，-1 表示还没有场景
    private int m_SceneIndex = -1;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);

        a_ObjectPool = Singleton<ObjectPool>.Instance;
        a_Sound = Singleton<Sound>.Instance;

        SceneManager.sceneLoaded += OnSceneLoaded;

        //启动游戏
        RegisterController(Consts.E_StartUp, typeof(StartUpController));
        SendEvent(Consts.E_StartUp);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log("进入场景" + scene.buildIndex);
        // On the first load the index is still -1, so only EnterScene is sent.
        if (m_SceneIndex >= 0)
        {
            SendEvent(Consts.E_ExitScene, new SceneArgs() { sceneIndex = m_SceneIndex });
        }
        m_SceneIndex = scene.buildIndex;
        SendEvent(Consts.E_EnterScene, new SceneArgs() { sceneIndex = scene.buildIndex });
    }

    /// <summary>
    /// 失去最后一条命
    /// </summary>
    public void Die()
    {
        a_Sound.PlayEffectMusic("die");
    }
}
