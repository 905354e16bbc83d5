// Stand-in for the maker's native Android plugin (sign-in, ads, billing, analytics and
// cross-promotion services): a plain replacement, no service behind it. Every call is recorded for
// the start to print; the plugin's callbacks reach the kept EventHandler on a later frame, as a
// device's messages do.
using System;
using System.IO;
using PluginProps;
using UnityEngine;

namespace AndroidPlugin
{
	/// <summary>The callbacks the plugin sends to the game.</summary>
	public abstract class EventHandler
	{
		public virtual void Zalrivia_AppOfTheDayReady(string key) { }
		public virtual void GameServices_onSignInSucceeded() { }
		public virtual void GameServices_onSignInFailed() { }
		public virtual void GameServices_onSignInCanceled() { }
		public virtual void GameServices_onSnapshotLoaded(byte[] data) { }
		public virtual void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data) { }
		public virtual void Adskit_onInterstitialAdClosed(int index) { }
		public virtual void Adskit_onInterstitialAdLoaded(int index) { }
	}

	public static class Core
	{
		static EventHandler _handler;

		internal static void Log(string call) { Engine.Record("plugin " + call); }

		/// <summary>A message from the device to the game's handler, delivered on the next frame.</summary>
		public static void Send(Action<EventHandler> message)
		{
			Engine.Post(() => { if (_handler != null) message(_handler); });
		}

		public static void Initialize(EventHandler handler)
		{
			_handler = handler;
			Log("Core.Initialize");
		}

		public static bool IsAmazon() { return false; }
		public static float dpi(float defaultDpi) { return Screen.dpi; }
		public static string getCountry() { return "US"; }
		public static string getLocale() { return "en_US"; }
		public static bool HasFacebookApp() { return false; }
		public static string getPackageName() { return "com.example.icecream"; }
		public static void showGooglePlayGamePage() { Log("Core.showGooglePlayGamePage"); }
		public static void showBrowser(string url) { Log("Core.showBrowser " + url); }
		public static void share(string msg, string subject, string title, string url) { Log("Core.share " + msg + " | " + subject + " | " + title + " | " + url); }
	}

	public static class GameServices
	{
		static bool _signedIn;

		public static void signIn()
		{
			Core.Log("GameServices.signIn");
			_signedIn = true;
			Core.Send(h => h.GameServices_onSignInSucceeded());
		}

		public static void signOut()
		{
			Core.Log("GameServices.signOut");
			_signedIn = false;
		}

		public static bool isSignedIn() { return _signedIn; }

		public static class Achievements
		{
			public static void unlock(string id) { Core.Log("Achievements.unlock " + id); }
			public static void increment(string id, int steps) { Core.Log("Achievements.increment " + id + " " + steps); }
			public static void show() { Core.Log("Achievements.show"); }
		}

		public static class Leaderboards
		{
			public static void submitScore(string id, long score) { Core.Log("Leaderboards.submitScore " + id + " " + score); }
			public static void showAll() { Core.Log("Leaderboards.showAll"); }
		}

		/// <summary>The cloud save's small replacement: the last committed data, in a file.</summary>
		public static class Snapshots
		{
			internal static string file { get { return Path.Combine(Application.persistentDataPath, "cloudsave"); } }

			public static void commitAndClose(long playedTime, string description, byte[] image, byte[] data)
			{
				Core.Log("Snapshots.commitAndClose " + description);
				File.WriteAllBytes(file, data);
			}
		}

		public static class AppState
		{
			public static void load(int stateKey)
			{
				Core.Log("AppState.load " + stateKey);
				byte[] data = File.Exists(Snapshots.file) ? File.ReadAllBytes(Snapshots.file) : null;
				Core.Send(h => h.GameServices_onStateLoaded(0, stateKey, data));
			}
		}
	}

	/// <summary>Billing: requests are recorded, no purchase is ever confirmed.</summary>
	public static class Inapp
	{
		public static void addProduct(string sku) { Core.Log("Inapp.addProduct " + sku); }
		public static void purchaseItem(string sku, string developerPayload) { Core.Log("Inapp.purchaseItem " + sku); }
		public static void loadPurchaseDetails() { Core.Log("Inapp.loadPurchaseDetails"); }
	}

	public static class Adskit
	{
		public static bool UseHeader;

		public static void addAdView(string key, AdProvider provider, AdType type, AdPos pos) { Core.Log("Adskit.addAdView " + key + " " + type); }
		public static void setKeywords(int index, params string[] keywords) { Core.Log("Adskit.setKeywords " + index + " " + string.Join(",", keywords)); }
		public static void showAds(int index) { Core.Log("Adskit.showAds " + index); }
		public static void hideAds(int index) { Core.Log("Adskit.hideAds " + index); }

		public static void loadInterstitial()
		{
			Core.Log("Adskit.loadInterstitial");
			Core.Send(h => h.Adskit_onInterstitialAdLoaded(0));
		}

		public static void showInterstitial()
		{
			Core.Log("Adskit.showInterstitial");
			Core.Send(h => h.Adskit_onInterstitialAdClosed(0));
		}
	}

	/// <summary>Cross-promotion: page requests are recorded; there is no campaign here.</summary>
	public static class Zalrivia
	{
		public static void showMoreGames() { Core.Log("Zalrivia.showMoreGames"); }
		public static void showOtherGames() { Core.Log("Zalrivia.showOtherGames"); }
		public static void showNews() { Core.Log("Zalrivia.showNews"); }
		public static void startAsk4Rate() { Core.Log("Zalrivia.startAsk4Rate"); }
		public static void showAsk4Rate() { Core.Log("Zalrivia.showAsk4Rate"); }
		public static void logAppOfDayClick(string id) { Core.Log("Zalrivia.logAppOfDayClick " + id); }

		public static void sendAppOfTheDay()
		{
			Core.Log("Zalrivia.sendAppOfTheDay");
			Core.Send(h => h.Zalrivia_AppOfTheDayReady("NOAPPOFDAY"));
		}
	}

	public static class Analytics
	{
		public static void trackAndDispatch(string track) { Core.Log("Analytics.track " + track); }
	}
}
