/*
 * Plays audio through two AudioSources that Awake adds to the singleton's object: a looping one
 * for background music and one for effects. Each play call loads its clip from Resources, using a
 * path built from the Consts directories and the name, and then restarts its source. The volume
 * properties read and write those sources, so they need Awake to have run.
 */
using UnityEngine;

/// <summary>
/// 声音：一个背景音乐源和一个音效源，音频从 Resources 的 Sounds 目录加载
/// </summary>
public class Sound : Singleton<Sound>
{
    private AudioSource m_BgSound;
    private AudioSource m_EffectSound;

    public float BgMusicVolumn
    {
        get { return m_BgSound.volume; }
        set { m_BgSound.volume = value; }
    }

    public float EffectMusicVolumn
    {
        get { return m_EffectSound.volume; }
        set { m_EffectSound.volume = value; }
    }

    protected override void Awake()
    {
        base.Awake();
        m_BgSound = gameObject.AddComponent<AudioSource>();
        m_BgSound.loop = true;
        m_EffectSound = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 循环播放背景音乐
    /// </summary>
    public void PlayBgMusic(string audioName)
    {
        m_BgSound.clip = Resources.Load<AudioClip>(Consts.MusicResourceDir + "/" + Consts.BgMusicResourceDir + "/" + audioName);
        m_BgSound.Play();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayEffectMusic(string audioName)
    {
        // A new effect replaces the clip on the single effect source and cuts off one that is
        // still playing; IfEffectMusicPlaying reports only on the latest effect.
        m_EffectSound.clip = Resources.Load<AudioClip>(Consts.MusicResourceDir + "/" + Consts.EffectMusicResourceDir + "/" + audioName);
        m_EffectSound.Play();
    }

    public bool IfEffectMusicPlaying()
    {
        return m_EffectSound.isPlaying;
    }
}
