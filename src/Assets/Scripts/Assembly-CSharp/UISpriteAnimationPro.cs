/*
 * Plays a flipbook on the sibling Image much like UISpriteAnimation, but a Yoyo flag handles the
 * ends and is checked before Loop. With Yoyo the frames bounce back and forth even when Loop is
 * false; with only Loop they wrap; with neither, playback stops at the end. Update advances the
 * frame at FPS frames per second. setSprite shows the frame, can resize to native size, and
 * reports the index to curDelegete. Public methods set IsPlaying and Foward and sometimes the
 * frame: Play keeps the current frame, while Restart, Replay and the setPlay family rewind to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISpriteAnimationPro : MonoBehaviour
{
    public delegate void PlayingEvent(int CurFrame);

    public UISpriteAnimationPro.PlayingEvent curDelegete;
    public List<Sprite> SpriteFrames;
    public float FPS = 5f;
    public bool IsPlaying;
    public bool Foward = true;
    public bool AutoPlay;
    public bool Loop;
    /// <summary>
    /// Bounces at both ends and never stops playback on its own; checked before Loop.
    /// </summary>
    public bool Yoyo;
    private Image m_Image;
    private int m_CurrFrame;
    private float m_FrameDelta;
    private int m_Index = -1;
    private string m_AudioName = string.Empty;
    /// <summary>
    /// When true, each frame change resizes the Image to the sprite's native size.
    /// </summary>
    private bool Scale = true;
    /// <summary>
    /// Sets forward playback, the same as Play.
    /// </summary>
    public void FowardPlay()
    {
        this.IsPlaying = true;
        this.Foward = true;
    }
    public int FrameCount()
    {
        return this.SpriteFrames.Count;
    }
    /// <summary>
    /// Same stepping as Update.
    /// </summary>
    private void OnFrameUpdate()
    {
        if (!this.IsPlaying || this.FrameCount() == 0)
        {
            return;
        }
        this.m_FrameDelta += Time.deltaTime;
        if (this.m_FrameDelta > 1f / this.FPS)
        {
            this.m_FrameDelta = 0f;
            if (this.m_CurrFrame == this.m_Index)
            {
                SoundManager.GetInstance().PlaySound(this.m_AudioName);
            }
            if (this.Foward)
            {
                this.m_CurrFrame++;
            }
            else
            {
                this.m_CurrFrame--;
            }
            if (this.m_CurrFrame >= this.FrameCount())
            {
                if (this.Yoyo)
                {
                    this.m_CurrFrame = this.FrameCount() - 2;
                    this.Foward = false;
                }
                else if (this.Loop)
                {
                    this.m_CurrFrame = 0;
                }
                else
                {
                    this.IsPlaying = false;
                    return;
                }
            }
            else if (this.m_CurrFrame < 0)
            {
                if (this.Yoyo)
                {
                    this.m_CurrFrame = 1;
                    this.Foward = true;
                }
                else if (this.Loop)
                {
                    this.m_CurrFrame = this.FrameCount() - 1;
                }
                else
                {
                    this.IsPlaying = false;
                    return;
                }
            }
            this.setSprite(this.m_CurrFrame);
        }
    }
    /// <summary>
    /// Without AutoPlay, Start clears IsPlaying, which cancels a play request made before Start
    /// ran.
    /// </summary>
    private void Start()
    {
        if (this.AutoPlay)
        {
            this.Play();
        }
        else
        {
            this.IsPlaying = false;
        }
    }
    /// <summary>
    /// The argument sets Scale; rewinds to frame 0 and plays forward.
    /// </summary>
    public void setPlay(bool a = true)
    {
        this.Scale = a;
        this.m_CurrFrame = 0;
        this.setSprite(this.m_CurrFrame);
        this.IsPlaying = true;
        this.Foward = true;
        this.AutoPlay = true;
    }
    public void PlayBackward()
    {
        this.IsPlaying = true;
        this.Foward = false;
    }
    public void PlayY()
    {
        if (!this.IsPlaying)
        {
            this.IsPlaying = true;
        }
    }
    public void Pause()
    {
        this.IsPlaying = false;
    }
    public int getFrameCount()
    {
        return this.SpriteFrames.Count;
    }
    private void Update()
    {
        if (!this.IsPlaying || this.FrameCount() == 0)
        {
            return;
        }
        this.m_FrameDelta += Time.deltaTime;
        // With FPS 5 the threshold is 0.2 s; overshoot is dropped because the accumulator resets
        // to zero, and FPS 0 never advances.
        if (this.m_FrameDelta > 1f / this.FPS)
        {
            this.m_FrameDelta = 0f;
            if (this.m_CurrFrame == this.m_Index)
            {
                SoundManager.GetInstance().PlaySound(this.m_AudioName);
            }
            if (this.Foward)
            {
                this.m_CurrFrame++;
            }
            else
            {
                this.m_CurrFrame--;
            }
            // With four frames under Yoyo, moving forward from 3 gives 4, which becomes frame 2
            // with the direction turned backward.
            if (this.m_CurrFrame >= this.FrameCount())
            {
                if (this.Yoyo)
                {
                    this.m_CurrFrame = this.FrameCount() - 2;
                    this.Foward = false;
                }
                else if (this.Loop)
                {
                    this.m_CurrFrame = 0;
                }
                else
                {
                    this.IsPlaying = false;
                    return;
                }
            }
            else if (this.m_CurrFrame < 0)
            {
                // Under Yoyo, moving back from 0 gives -1, which becomes frame 1 going forward;
                // with only Loop it wraps to the last frame.
                if (this.Yoyo)
                {
                    this.m_CurrFrame = 1;
                    this.Foward = true;
                }
                else if (this.Loop)
                {
                    this.m_CurrFrame = this.FrameCount() - 1;
                }
                else
                {
                    this.IsPlaying = false;
                    return;
                }
            }
            this.setSprite(this.m_CurrFrame);
        }
    }
    /// <summary>
    /// Rewinds to frame 0 and then plays forward; Replay does the same.
    /// </summary>
    public void Restart()
    {
        this.m_CurrFrame = 0;
        this.setSprite(this.m_CurrFrame);
        this.Play();
    }
    private void OnPlay()
    {
        if (this.AutoPlay)
        {
            this.Play();
        }
        else
        {
            this.IsPlaying = false;
        }
    }
    /// <summary>
    /// Shows the last frame and stops; StopToEnd does the same.
    /// </summary>
    public void FowardEnd()
    {
        this.m_CurrFrame = this.SpriteFrames.Count - 1;
        this.setSprite(this.m_CurrFrame);
        this.IsPlaying = false;
    }
    public void StopToEnd()
    {
        this.m_CurrFrame = this.SpriteFrames.Count - 1;
        this.setSprite(this.m_CurrFrame);
        this.IsPlaying = false;
    }
    public void ResumePlay()
    {
        if (!this.IsPlaying)
        {
            this.IsPlaying = true;
        }
    }
    public void setColor(Color c)
    {
        if (this.m_Image != null)
        {
            this.m_Image.color = c;
        }
    }
    /// <summary>
    /// Rewinds to frame 0 and stops; Reset does the same.
    /// </summary>
    public void Stop()
    {
        this.m_CurrFrame = 0;
        this.setSprite(this.m_CurrFrame);
        this.IsPlaying = false;
    }
    /// <summary>
    /// Applies frame a, which must index SpriteFrames; fetches the Image if Awake has not run yet.
    /// </summary>
    private void setSprite(int a)
    {
        if (this.m_Image == null)
        {
            this.m_Image = base.GetComponent<Image>();
        }
        this.m_Image.sprite = this.SpriteFrames[a];
        if (this.Scale)
        {
            this.m_Image.SetNativeSize();
        }
        if (this.curDelegete != null)
        {
            this.curDelegete(a);
        }
    }
    /// <summary>
    /// Same steps as setSprite.
    /// </summary>
    private void SetSprite(int frame)
    {
        if (this.m_Image == null)
        {
            this.m_Image = base.GetComponent<Image>();
        }
        this.m_Image.sprite = this.SpriteFrames[frame];
        if (this.Scale)
        {
            this.m_Image.SetNativeSize();
        }
        if (this.curDelegete != null)
        {
            this.curDelegete(frame);
        }
    }
    /// <summary>
    /// Same steps as setPlay; its argument sets Scale, not Loop.
    /// </summary>
    public void PlayAnimation(bool loop = true)
    {
        this.Scale = loop;
        this.m_CurrFrame = 0;
        this.setSprite(this.m_CurrFrame);
        this.IsPlaying = true;
        this.Foward = true;
        this.AutoPlay = true;
    }
    private void Awake()
    {
        this.m_Image = base.GetComponent<Image>();
    }
    private void InitImage()
    {
        this.m_Image = base.GetComponent<Image>();
    }
    public void Reset()
    {
        this.m_CurrFrame = 0;
        this.setSprite(this.m_CurrFrame);
        this.IsPlaying = false;
    }
    public void Play()
    {
        this.IsPlaying = true;
        this.Foward = true;
    }
    public void SetPause()
    {
        this.IsPlaying = false;
    }
    /// <summary>
    /// SetAudio and PlayAudioAtIndex both store the frame index and the sound name used by the
    /// per-frame check.
    /// </summary>
    public void SetAudio(int a, string b)
    {
        this.m_Index = a;
        this.m_AudioName = b;
    }
    public void SetColor(Color a)
    {
        if (this.m_Image != null)
        {
            this.m_Image.color = a;
        }
    }
    public void PlayAudioAtIndex(int a, string b)
    {
        this.m_Index = a;
        this.m_AudioName = b;
    }
    /// <summary>
    /// Sets backward playback, the same as PlayBackward.
    /// </summary>
    public void ReversePlay()
    {
        this.IsPlaying = true;
        this.Foward = false;
    }
    public void Replay()
    {
        this.m_CurrFrame = 0;
        this.setSprite(this.m_CurrFrame);
        this.Play();
    }
}
