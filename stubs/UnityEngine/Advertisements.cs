// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: Show prints the placement
// and reports the result, "watched to the end" unless a test sets another.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>What the viewer does with the next ads; only a test sets another value.</summary>
		public static ShowResult result = ShowResult.Finished;

		public static void Show(string placementId) => Show(placementId, null);

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Ad shown: " + placementId + " (" + result + ")");
			options?.resultCallback?.Invoke(result);
		}
	}
}
