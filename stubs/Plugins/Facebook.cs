// Stands in for the Facebook SDK (Facebook.Unity.FB). A stand-in written for this project: nothing
// is sent anywhere; events logged after FB.Init are recorded in FB.LoggedEvents (for tests), and
// events logged before it are dropped.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public static class FB
	{
		public class AppEvent
		{
			public string Name;
			public Dictionary<string, object> Parameters;
		}

		public static readonly List<AppEvent> LoggedEvents = new List<AppEvent>();

		public static bool IsInitialized { get; private set; }

		public static void Init(Action onInitComplete = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			if (!IsInitialized)
			{
				return;
			}
			LoggedEvents.Add(new AppEvent { Name = logEvent, Parameters = parameters });
		}

		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
		{
		}

		/// <summary>
		/// Test hook: back to the uninitialised state with nothing recorded.
		/// </summary>
		public static void ResetForTest()
		{
			IsInitialized = false;
			LoggedEvents.Clear();
		}
	}
}
