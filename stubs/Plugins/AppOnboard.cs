// Stands in for the AppOnboard ad plug-in. A stand-in written for this project: there is no ad
// network here, so no zone is ever ready.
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

	public readonly List<string> PresentationsShown = new List<string>();

	public void InitWithAppIdZoneIds(string appId, string[] zoneIds)
	{
	}

	public bool IsZoneIdReady(string zoneId)
	{
		return false;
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
}
