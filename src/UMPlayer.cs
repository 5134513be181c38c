using System;
using UMP;
using UnityEngine;

/// <summary>
/// Wrapper for all implementations of IUMediaPlayer
/// </summary>
public class UMPlayer : IUMediaPlayer, IUMControlsManager, IUMEventsManager
{
	#region Members

	/// <summary>
	/// Actual implementation of the interfaces
	/// </summary>
	object Player;

	/// <summary>
	/// IUMediaPlayer common interface implementation for each platform.
	/// </summary>
	IUMediaPlayer Bridge;

	/// <summary>
	/// Null when the implementation lacks IUMEventsManager. Subtitle tracks and PrepareFor depend
	/// on this field.
	/// </summary>
	IUMEventsManager BridgeWithEvents;

	IUMControlsManager BridgeWithControls;

	#endregion

	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="UMPlayer"/> class.
	/// </summary>
	/// <param name="iMono">The MonoBehaviour used for coroutines.</param>
	/// <param name="GOs">List of GameObjects that acts as controls for UMP</param>
	/// <param name="outsideMedia">A bundle of media to use on the player(depending of the player, this will have different results).</param>
	public UMPlayer(MonoBehaviour iMono, GameObject[] GOs, IUMPMedia outsideMedia)
	{
		// A target not listed below leaves Player null. Bridge then stays null, so every member
		// that forwards to Bridge throws NullReferenceException, and the track members return
		// null.
		switch (UMPSettings.SettingsTarget())
		{
			case UMPSettings.Target.Win:
			case UMPSettings.Target.Mac:
			case UMPSettings.Target.Linux:
				AbstractUMPMediaDesktop desktopMedia = null;

				// Media built for another platform is dropped along with null media, and a new
				// empty media for this platform is used instead.
				if (outsideMedia is AbstractUMPMediaDesktop)
				{
					desktopMedia = outsideMedia as AbstractUMPMediaDesktop;
				}
				else
				{
					desktopMedia = new AbstractUMPMediaDesktop(null);
				}

				Player = new UMPlayerDesktopImplementation(iMono, GOs, desktopMedia);
				break;

			case UMPSettings.Target.iOS:
				AbstractUMPMediaiOS iOSMedia = null;

				if (outsideMedia is AbstractUMPMediaiOS)
				{
					iOSMedia = outsideMedia as AbstractUMPMediaiOS;
				}
				else
				{
					iOSMedia = new AbstractUMPMediaiOS(null);
				}

				Player = new UMPlayeriOSImplementation(iMono, GOs, iOSMedia);
				break;

			case UMPSettings.Target.Android:
				AbstractUMPMediaAndroid androidMedia = null;

				if (outsideMedia is AbstractUMPMediaAndroid)
				{
					androidMedia = outsideMedia as AbstractUMPMediaAndroid;
				}
				else
				{
					androidMedia = new AbstractUMPMediaAndroid(null);
				}

				Player = new UMPlayerAndroidImplementation(iMono, GOs, androidMedia);
				break;
		}

		// Each bridge is null unless the implementation provides that interface. Only the control
		// and event members below check for null.
		if (Player is IUMediaPlayer)
		{
			Bridge = Player as IUMediaPlayer;
		}

		if (Player is IUMControlsManager)
		{
			BridgeWithControls = Player as IUMControlsManager;
		}

		if (Player is IUMEventsManager)
		{
			BridgeWithEvents = Player as IUMEventsManager;
		}
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UMPlayer"/> class without outside media.
	/// </summary>
	/// <param name="iMono">The MonoBehaviour used for coroutines.</param>
	/// <param name="gos">List of GameObjects that acts as controls for UMP</param>
	public UMPlayer(MonoBehaviour iMono, GameObject[] gos) : this(iMono, gos, (IUMPMedia)null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UMPlayer"/> class.
	/// This will use the game objects, media and settings of the given player
	/// </summary>
	/// <param name="iMono">The MonoBehaviour used for coroutines.</param>
	/// <param name="valuesToCopy">Original player to sample</param>
	public UMPlayer(MonoBehaviour iMono, UMPlayer valuesToCopy) : this(iMono, valuesToCopy.GameObjects, valuesToCopy.Media)
	{
		// A null or empty source is not copied, so the new player keeps the one it already has.
		// The this(...) call runs first, so Bridge is already set here.
		if (valuesToCopy.DataSource != null && !string.IsNullOrEmpty(valuesToCopy.DataSource.ToString()))
		{
			Bridge.DataSource = valuesToCopy.DataSource;
		}

		// The argument passed to this(...) already read valuesToCopy, so a null valuesToCopy
		// throws before this body runs.
		Bridge.EventManager.CopyEvents(valuesToCopy.EventManager);

		Bridge.Mute = valuesToCopy.Mute;

		Bridge.Volume = valuesToCopy.Volume;

		Bridge.PlaybackRate = valuesToCopy.PlaybackRate;
	}

	#endregion

	#region Properties

	/// <summary>
	/// The platform implementation chosen in the constructor, or null for an unlisted target.
	/// </summary>
	public object Value { get { return Player; } }

	#endregion

	//--------------------------------------------------------------
	// IUMediaPlayer methods
	//--------------------------------------------------------------

	/// <summary>
	/// Game objects that will act as controls for the player.
	/// </summary>
	public GameObject[] GameObjects { get { return Bridge.GameObjects; } set { Bridge.GameObjects = value; } }

	public PlayerManagerEvents EventManager { get { return Bridge.EventManager; } }

	/// <summary>
	/// The media that is in use.
	/// </summary>
	public IUMPMedia Media { get { return Bridge.Media; } }

	public PlayerManagerAudios AudioManager { get { return Bridge.AudioManager; } }

	public object PlatformPlayer { get { return Bridge.PlatformPlayer; } }

	public void AddMediaListener(IMediaListener listener)
	{
		Bridge.AddMediaListener(listener);
	}

	public void RemoveMediaListener(IMediaListener listener)
	{
		Bridge.RemoveMediaListener(listener);
	}

	public void Prepare()
	{
		Bridge.Prepare();
	}

	public bool Play()
	{
		return Bridge.Play();
	}

	public void Pause()
	{
		Bridge.Pause();
	}

	/// <summary>
	/// With no argument, the player stops with animation.
	/// </summary>
	public void Stop()
	{
		Stop(true);
	}

	/// <summary>
	/// Stops the player.
	/// </summary>
	public void Stop(bool animate)
	{
		Bridge.Stop(animate);
	}

	public void Release()
	{
		Bridge.Release();
	}

	public string DataSource { get { return Bridge.DataSource; } set { Bridge.DataSource = value; } }

	public bool IsPlaying { get { return Bridge.IsPlaying; } }

	public bool IsPreparedToPlay { get { return Bridge.IsPreparedToPlay; } }

	public bool IsPreparing { get { return Bridge.IsPreparing; } }

	public string GetFormattedLength(bool detail)
	{
		return Bridge.GetFormattedLength(detail);
	}

	public float FrameRate { get { return Bridge.FrameRate; } }

	public int FramesCounter { get { return Bridge.FramesCounter; } }

	public byte[] FramePixels { get { return Bridge.FramePixels; } }

	public long Time { get { return Bridge.Time; } set { Bridge.Time = value; } }

	public float Position { get { return Bridge.Position; } set { Bridge.Position = value; } }

	public float PlaybackRate { get { return Bridge.PlaybackRate; } set { Bridge.PlaybackRate = value; } }

	public int Volume { get { return Bridge.Volume; } set { Bridge.Volume = value; } }

	public bool Mute { get { return Bridge.Mute; } set { Bridge.Mute = value; } }

	public int Width { get { return Bridge.Width; } }

	public int Height { get { return Bridge.Height; } }

	/// <summary>
	/// The video size.
	/// </summary>
	public Vector2 VideoSize
	{
		// For example, a Width of 1920 and a Height of 1080 give (1920, 1080).
		get { return new Vector2(Width, Height); }
	}

	public long Length { get { return Bridge.Length; } }

	//--------------------------------------------------------------
	// IUMControlsManager methods
	//--------------------------------------------------------------

	public TrackInfo[] AudioTracks
	{
		get
		{
			// Returns null when the implementation has no controls manager.
			if (BridgeWithControls != null)
			{
				return BridgeWithControls.AudioTracks;
			}
			else
			{
				return null;
			}
		}
	}

	public TrackInfo AudioTrack
	{
		get
		{
			if (BridgeWithControls != null)
			{
				return BridgeWithControls.AudioTrack;
			}
			else
			{
				return null;
			}
		}
		set
		{
			// Ignored when there is no controls manager.
			if (BridgeWithControls != null)
			{
				BridgeWithControls.AudioTrack = value;
			}
		}
	}

	//--------------------------------------------------------------
	// IUMEventsManager methods
	//--------------------------------------------------------------

	public TrackInfo[] SubtitleTracks
	{
		get
		{
			// Returns null when the implementation has no events manager.
			if (BridgeWithEvents != null)
			{
				return BridgeWithEvents.SubtitleTracks;
			}
			else
			{
				return null;
			}
		}
	}

	public TrackInfo SubtitleTrack
	{
		get
		{
			if (BridgeWithEvents != null)
			{
				return BridgeWithEvents.SubtitleTrack;
			}
			else
			{
				return null;
			}
		}
		set
		{
			// Ignored when there is no events manager.
			if (BridgeWithEvents != null)
			{
				BridgeWithEvents.SubtitleTrack = value;
			}
		}
	}

	public bool PrepareFor(Uri sourceURI)
	{
		// Returns false without preparing anything when there is no events manager.
		if (BridgeWithEvents != null)
		{
			return BridgeWithEvents.PrepareFor(sourceURI);
		}
		else
		{
			return false;
		}
	}
}
