using System;
using UMP;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles debug messages sent by native code
/// </summary>
public class UMPDebugger
{
	/// <summary>
	/// Inner class to store logs
	/// </summary>
	public class DebugMessage
	{
		#region Members

		string message;
		public string Message
		{
			get { return message; }
			private set { message = value; }
		}

		LogLevels level;
		public LogLevels Level
		{
			get { return level; }
			private set { level = value; }
		}

		#endregion

		public DebugMessage(LogLevels level, string message)
		{
			this.Message = message;
			this.Level = level;
		}
	}

	MonoBehaviour MonoComp;

	IEnumerator MonitorEnum;

	Queue<DebugMessage> LogQueue;

	UMPlayerDesktopImplementation Debug;

	event Action<DebugMessage> OnLogReceived;

	public event Action<DebugMessage> LogReceived
	{
		add
		{
			OnLogReceived += value;
		}

		remove
		{
			// Guarded so removing from an event with no subscribers is a no-op.
			if (OnLogReceived != null)
			{
				OnLogReceived -= value;
			}
		}
	}

	string name = string.Empty;

	public string Name { get { return name; } }

	LogLevels logLevel;

	/// <summary>
	/// Only messages of this level are passed to the subscribers
	/// </summary>
	public LogLevels LogLevel { get { return logLevel; } set { logLevel = value; } }

	/// <summary>
	/// Initializes a new instance of the UMPDebugger class.
	/// A monitor must be subscribed to the event LogReceived to see some information
	/// </summary>
	/// <param name="iMono">I mono.</param>
	/// <param name="iDebug">I debug.</param>
	internal UMPDebugger(MonoBehaviour iMono, UMPlayerDesktopImplementation iDebug)
	{
		// Polling runs as a coroutine on this MonoBehaviour. It stops if that component's
		// GameObject is deactivated or destroyed.
		this.MonoComp = iMono;

		this.Debug = iDebug;

		this.LogQueue = new Queue<DebugMessage>();
	}

	internal void DebugFromNative(LogLevels level, string message)
	{
		// Only queued here. Subscribers see it on the next poll, a Flush, or never if Start clears
		// the queue first.
		this.LogQueue.Enqueue(new DebugMessage(level, message));
	}

	IEnumerator CheckLogs()
	{
		while (true)
		{
			// At most one native message is read per frame. The queue is then fully drained to
			// subscribers.
			DebugMessage iMessage = QueryLogs();

			if (iMessage != null)
			{
				LogQueue.Enqueue(iMessage);
			}

			// Cycle until no logs are available
			while (LogQueue.Count > 0)
			{
				Log();
			}

			yield return null;
		}
	}

	DebugMessage QueryLogs()
	{
		string iMessage = Debug.GetLastMessage();

		if (!string.IsNullOrEmpty(iMessage))
		{
			int level = Debug.GetLastMessageLevel();

			LogLevels type = LogLevels.Debug;

			// Native level 3 becomes Error and 4 becomes Warning. Any other value stays Debug.
			switch (level)
			{
			case 3:
				type = LogLevels.Error;
				break;

			case 4:
				type = LogLevels.Warning;
				break;
			}

			DebugMessage DMessage = new DebugMessage(type, iMessage);

			return DMessage;
		}
		else
		{
			return null;
		}
	}

	void Log()
	{
		// Dequeued before the level check, so a message at any other level is dropped, not kept.
		DebugMessage iMessage = LogQueue.Dequeue();

		if (iMessage != null)
		{
			if (iMessage.Level == logLevel)
			{
				if (OnLogReceived != null)
				{
					OnLogReceived(iMessage);
				}
			}
		}
	}

	public void Start()
	{
		// Clear previous logs
		LogQueue.Clear();

		// Stop any active routines
		if (MonitorEnum != null)
		{
			// Stopped by the same IEnumerator instance that was started, so at most one poller
			// runs.
			MonoComp.StopCoroutine(MonitorEnum);
		}

		// Start coroutine
		MonitorEnum = CheckLogs();
		MonoComp.StartCoroutine(MonitorEnum);
	}

	/// <summary>
	/// Removes all the subscribers of the LogReceived event
	/// </summary>
	public void Clear()
	{
		// Clear all the events
		if (OnLogReceived != null)
		{
			// GetInvocationList returns a copy, so removing handlers during the loop is fine.
			foreach (Action<DebugMessage> iAction in OnLogReceived.GetInvocationList())
			{
				OnLogReceived -= iAction;
			}
		}
	}

	/// <summary>
	/// Stops polling and delivers only what is already queued. Native is not read again until Start
	/// runs.
	/// </summary>
	public void Flush()
	{
		// Stop all previous routines
		if (MonitorEnum != null)
		{
			MonoComp.StopCoroutine(MonitorEnum);
		}

		// Read all the remaining messages
		while (LogQueue.Count > 0)
		{
			Log();
		}
	}
}
