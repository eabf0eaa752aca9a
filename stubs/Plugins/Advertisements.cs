// Stands in for Unity Ads (UnityEngine.Advertisements). A stand-in written for this project: the ad
// is ready and reports Finished at once when shown, unless a test's own code sets TestReady.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Test hook: whether an ad is ready.</summary>
		public static bool TestReady = true;

		/// <summary>How many ads have been shown.</summary>
		public static int ShowCount;

		public static bool IsReady()
		{
			return TestReady;
		}

		public static void Show(ShowOptions options)
		{
			ShowResult result = TestReady ? ShowResult.Finished : ShowResult.Failed;
			if (TestReady)
			{
				ShowCount++;
			}
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(result);
			}
		}

		/// <summary>
		/// Test hook: back to a ready ad that finishes.
		/// </summary>
		public static void ResetForTest()
		{
			TestReady = true;
			ShowCount = 0;
		}
	}
}
