// Stands in for the AppOnboard ad plug-in. A stand-in written for this project: there is no ad
// network here, so no zone is ready unless a test's own call marks it ready (SetZoneReadyForTest).
using System.Collections.Generic;

public class AppOnboard
{
	private static AppOnboard instance;

	public static AppOnboard Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AppOnboard();
			}
			return instance;
		}
	}

	public string AppId;
	public readonly List<string> ZoneIds = new List<string>();
	public readonly List<string> PresentationsShown = new List<string>();
	private readonly HashSet<string> readyZones = new HashSet<string>();

	public void InitWithAppIdZoneIds(string appId, string[] zoneIds)
	{
		AppId = appId;
		ZoneIds.Clear();
		if (zoneIds != null)
		{
			ZoneIds.AddRange(zoneIds);
		}
	}

	public bool IsZoneIdReady(string zoneId)
	{
		return zoneId != null && readyZones.Contains(zoneId);
	}

	/// <summary>
	/// Shows the zone's presentation when it is ready; answers false otherwise.
	/// </summary>
	public bool ShowPresentationForZoneId(string zoneId)
	{
		if (!IsZoneIdReady(zoneId))
		{
			return false;
		}
		PresentationsShown.Add(zoneId);
		return true;
	}

	/// <summary>
	/// Test hook: marks a zone ready (or not). Nothing in the game or host calls it.
	/// </summary>
	public static void SetZoneReadyForTest(string zoneId, bool ready = true)
	{
		if (ready)
		{
			Instance.readyZones.Add(zoneId);
		}
		else
		{
			Instance.readyZones.Remove(zoneId);
		}
	}
}
