using UnityEngine;

/// <summary>
/// 背景音乐与音效
/// </summary>
public class SoundManager : LMMonoSingleton<SoundManager>
{
    private AudioSource mMusicSource;
    private AudioSource mEffectSource;

    public void Init()
    {
        if (mMusicSource == null)
        {
            mMusicSource = gameObject.AddComponent<AudioSource>();
            mEffectSource = gameObject.AddComponent<AudioSource>();
        }
    }

    public void PlayMusic(string path, bool loop)
    {
        Init();
        if (PlayerPrefs.GetInt(PrefsKeys.MusicMuted, 0) != 0)
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>(path);
        if (clip == null)
        {
            Debug.LogError("no music " + path);
            return;
        }
        mMusicSource.clip = clip;
        mMusicSource.loop = loop;
        mMusicSource.Play();
    }

    public void PlaySound(string path)
    {
        Init();
        if (PlayerPrefs.GetInt(PrefsKeys.SoundMuted, 0) != 0)
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>(path);
        if (clip != null)
        {
            mEffectSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// 停下正在播的音效
    /// </summary>
    public void StopSound(string path)
    {
        Init();
        mEffectSource.Stop();
    }
}
