// Stand-in of the Unity Ads network: supported, nothing is shown; Show answers Skipped unless a
// test sets NextResult for the next call.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished, Skipped, Failed }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static string GameId;
		public static ShowResult? NextResult;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId)
		{
			GameId = gameId;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			var result = NextResult ?? ShowResult.Skipped;
			NextResult = null;
			if (options != null && options.resultCallback != null)
				options.resultCallback(result);
		}
	}
}
