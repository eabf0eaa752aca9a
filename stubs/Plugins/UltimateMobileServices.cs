// Stands in for the Ultimate Mobile game-service and sign-in plug-ins (SA.Common.Pattern.Singleton,
// UM_GameServiceManager, UltimateMobileSettings, GooglePlayConnection, UM_NotificationController).
// A stand-in written for this project: the player is signed in only after sign-in is asked for
// (Connect) and signed out by Disconnect; achievement progress is kept in a dictionary.
using System;
using System.Collections.Generic;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> where T : class, new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}
}

public class UM_Achievement
{
	public string Id;
}

/// <summary>
/// The project's settings: the achievements it knows, registered by the host scene or a test.
/// </summary>
public class UltimateMobileSettings : SA.Common.Pattern.Singleton<UltimateMobileSettings>
{
	public readonly List<UM_Achievement> Achievements = new List<UM_Achievement>();

	public UM_Achievement GetAchievementById(string id)
	{
		foreach (UM_Achievement a in Achievements)
		{
			if (a.Id == id)
			{
				return a;
			}
		}
		return null;
	}
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	public bool IsConnected { get; private set; }

	public void Connect()
	{
		IsConnected = true;
	}

	public void Disconnect()
	{
		IsConnected = false;
	}
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
	private readonly Dictionary<string, float> progress = new Dictionary<string, float>();

	/// <summary>How many times the achievements screen was asked for while signed in.</summary>
	public int AchievementsUIShownCount;

	public bool IsConnected
	{
		get { return GooglePlayConnection.Instance.IsConnected; }
	}

	public void Connect()
	{
		GooglePlayConnection.Instance.Connect();
	}

	public void Disconnect()
	{
		GooglePlayConnection.Instance.Disconnect();
	}

	/// <summary>
	/// Progress in percent (0 to 100); 0 for an achievement never reported.
	/// </summary>
	public float GetAchievementProgress(string id)
	{
		float value;
		return progress.TryGetValue(id, out value) ? value : 0f;
	}

	/// <summary>
	/// Adds percent to an achievement's progress, up to 100; the service is reached only while
	/// signed in, so nothing is kept otherwise.
	/// </summary>
	public void IncrementAchievement(string id, float percent)
	{
		if (!IsConnected || id == null)
		{
			return;
		}
		progress[id] = Math.Min(100f, GetAchievementProgress(id) + percent);
	}

	public void ShowAchievementsUI()
	{
		if (IsConnected)
		{
			AchievementsUIShownCount++;
		}
	}
}

public class UM_NotificationController : SA.Common.Pattern.Singleton<UM_NotificationController>
{
	// The device notifications are the Simple Android plug-in's; this service schedules none of its own.
	public void CancelAllLocalNotifications()
	{
	}
}
