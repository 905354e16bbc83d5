/*
 * The interstitial ad, through the plugin's Adskit. Initialize asks for one; the plugin tells when
 * it is loaded (NotifyLoaded) and when the shown one is closed (NotifyClosed), which loads the next.
 * Show does nothing until one is ready.
 */
public static class Interstial {

	private static bool _ready;

	public static void Initialize() {
		_ready = false;
		AndroidPlugin.Adskit.loadInterstitial();
	}

	public static void NotifyLoaded() {
		_ready = true;
	}

	public static void Show() {
		if (!_ready) return;
		AndroidPlugin.Adskit.showInterstitial();
	}

	public static void NotifyClosed() {
		_ready = false;
		AndroidPlugin.Adskit.loadInterstitial();
	}
}
