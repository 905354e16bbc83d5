// Stand-in for Unity Ads (UnityEngine.Advertisements): a plain replacement with no ad service.
// Once initialized an ad is always ready, and a shown video ends as watched on the next frame.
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
		static bool _initialized;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId, bool testMode)
		{
			Engine.Record("ads Initialize " + appId);
			_initialized = true;
		}

		public static bool IsReady() { return _initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Engine.Record("ads Show " + zoneId);
			Engine.Post(() => options.resultCallback?.Invoke(ShowResult.Finished));
		}
	}
}
