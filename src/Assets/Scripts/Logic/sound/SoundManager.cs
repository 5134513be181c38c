/*
 * Plays background music and one-shot effects through two AudioSources that are added lazily to
 * this singleton's GameObject. Most public methods call Init first, so the sources exist on first
 * use. Mute state lives in PlayerPrefs and is read again on each play request. Turning sound off
 * or on writes both flags together. The music source keeps its last clip, so music can be resumed
 * later without the path.
 */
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
        // Checking only the music source is enough because both sources are created together;
        // later calls do nothing.
        if (mMusicSource == null)
        {
            mMusicSource = gameObject.AddComponent<AudioSource>();
            mEffectSource = gameObject.AddComponent<AudioSource>();
        }
    }

    /// <summary>
    /// 停掉正在放的音效
    /// </summary>
    public void StopSound()
    {
        Init();
        mEffectSource.Stop();
    }

    public void PlayMusic(string path, bool loop)
    {
        Init();
        // When muted it returns before loading, so the previous clip stays on the source and
        // SoundOn or PlayEffectBGSound can restart it.
        if (PlayerPrefs.GetInt(PrefsKeys.MusicMuted, 0) != 0)
        {
            return;
        }
        // Resources.Load returns null for a missing asset, which is logged and leaves the current
        // music untouched.
        AudioClip clip = Resources.Load<AudioClip>(path);
        if (clip == null)
        {
            Debug.LogError("no music " + path);
            return;
        }
        // Replaces whatever music was playing; only one music clip plays at a time.
        mMusicSource.clip = clip;
        mMusicSource.loop = loop;
        mMusicSource.Play();
    }

    public void StopMusic()
    {
        Init();
        mMusicSource.Stop();
    }

    /// <summary>
    /// 音乐与音效开着 (游戏里的喇叭按钮)
    /// </summary>
    public bool IsSoundOn()
    {
        // Reads only the music flag, which stays in step with the effect flag when SoundOff and
        // SoundOn are used.
        return PlayerPrefs.GetInt(PrefsKeys.MusicMuted, 0) == 0;
    }

    public void SoundOff()
    {
        PlayerPrefs.SetInt(PrefsKeys.MusicMuted, 1);
        PlayerPrefs.SetInt(PrefsKeys.SoundMuted, 1);
        StopMusic();
    }

    public void SoundOn()
    {
        PlayerPrefs.SetInt(PrefsKeys.MusicMuted, 0);
        PlayerPrefs.SetInt(PrefsKeys.SoundMuted, 0);
        // Restarts the last music clip; nothing plays if no music was ever loaded.
        if (mMusicSource.clip != null)
        {
            mMusicSource.Play();
        }
    }

    /// <summary>
    /// 一个游戏的音效 (路径都由 LocManager.GetSoundPath 给出)
    /// </summary>
    public void AddGameSounds(GameType game, System.Type keys)
    {
        Init();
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
            // PlayOneShot lets effects overlap on the single effect source; StopSound stops all of
            // them at once.
            mEffectSource.PlayOneShot(clip);
        }
    }

    /// <summary>背景音乐是否在播放</summary>
    public bool HasEffectBGSoundPlayed()
    {
        // Checks for null instead of calling Init, so asking before first use returns false
        // without creating sources.
        return mMusicSource != null && mMusicSource.isPlaying;
    }

    public void StopEffectBGSound()
    {
        if (mMusicSource != null)
        {
            mMusicSource.Stop();
        }
    }

    /// <summary>接着放停下的背景音乐</summary>
    public void PlayEffectBGSound()
    {
        Init();
        if (mMusicSource.clip != null && PlayerPrefs.GetInt(PrefsKeys.MusicMuted, 0) == 0)
        {
            mMusicSource.Play();
        }
    }

    /// <summary>
    /// 停下这个音效 (音效只有一个在放)
    /// </summary>
    public void StopSound(string path)
    {
        StopSound();
    }
}
