/*
 * Derives scale factors that fit a 640×1066 portrait layout to the device's aspect ratio, and
 * sizes the ad areas in UI units. init runs only once and computes horizontal scales from ratio,
 * which is read from Screen when the class is first used. It then calls updateAds, which needs
 * PluginScript.Instance and a UIRoot in the scene. Aspect ratios outside the 9:16 to 3:4 range
 * also get a correction in scaleForced.x.
 */
using UnityEngine;

public static class ScreenManager {

		// Settings.
		private const int SCREEN_X = 640;
		private const int SCREEN_Y = 1066;
		private const float RATIO = SCREEN_X / (float) SCREEN_Y;
		private const float MIN_RATIO = 9 / (float) 16; //16/9
		private const float MAX_RATIO = 3 / (float) 4; //4/3
		public static bool forceResize = false;

	public static int width = SCREEN_X;
	public static int height = SCREEN_Y;
	public static int mWidth = SCREEN_X / 2;
	public static int mHeight = SCREEN_Y / 2;


	public static float screenWidth = width;
	public static float screenHeight = height;
	public static float mScreenWidth = mWidth;
	public static float mScreenHeight = mHeight;
	public static float dpi = Screen.dpi;
	


	// BANDEAU PUB TAILLE
	public static float adsBannerHeight = 0f;
	public static float adsSquareHeight = 0f;

	public static float scaleX = 1;
	public static float scaleY = 1;

	/// <summary>
	/// Width over height, fixed when the class initializes; later screen changes are not picked up.
	/// </summary>
	public static float ratio = Screen.width / (float) Screen.height;

	public static Vector3 scale = Vector3.one;
	public static Vector3 scaleMiddle = Vector3.one;
	public static Vector3 scaleForced = Vector3.one;

	private static bool _inited = false;
	
	
	public static void init () {
		if (_inited ) return ;

		// Example: 1080×2400 gives 0.45, which is below 0.5625, so scaleForced.x is 0.8.
		if (ratio < MIN_RATIO) {
						scaleForced.x = ratio / MIN_RATIO;
						forceResize = true;

				} else if (ratio > MAX_RATIO) {
						scaleForced.x = ratio / MAX_RATIO;
						forceResize = true;

				}


		// With 0.45, scaleX ≈ 0.45/0.6004 ≈ 0.75, scaleMiddle.x ≈ 0.94 and screenWidth ≈
		// 640·0.75/0.8 ≈ 600; screenHeight stays 1066 because scaleForced.y is never changed.
		scaleX = ratio / RATIO;
		scaleY = 1;
		scale.Set(scaleX, scaleY, 1);

		scaleMiddle.x = (scaleX / scaleForced.x);
		
		screenWidth = width * scaleX / scaleForced.x;
		screenHeight = height * scaleY / scaleForced.y;
		mScreenWidth = screenWidth / 2;
		mScreenHeight  = screenHeight / 2;
		
		updateAds();
		
		_inited = true;
	}

	public static float screenSize {
		get {
			try {
				// Diagonal in inches from pixel size and reported dpi; any exception gives 0.
				float x = Screen.width/Screen.dpi;
				float y = Screen.height/Screen.dpi;
				return (Mathf.Sqrt(x*x+y*y));
			} catch (System.Exception) {
				return 0f;
			}

		}
	}

	static Vector2 computeAdsSize() {

		if (StageManager.isAndroid) {
			if( Application.platform == RuntimePlatform.Android ) {
				AndroidJavaClass unity3dPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
			
				AndroidJavaObject currentActivity = unity3dPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaObject windowManager = currentActivity.Call<AndroidJavaObject>("getWindowManager");
				AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
				display.Call("getMetrics", metrics);
				
				float density = metrics.Get<float>("density");
				int heightPixels = metrics.Get<int>("heightPixels");
				Debug.Log(""+(density/heightPixels));
				// Banner and square heights as fractions of screen height: 52 and 250 units times
				// density, divided by height in pixels. Density 2 at 1920 px gives about 0.054 and
				// 0.26.
				return new Vector2(52f*density/heightPixels, 250f*density/heightPixels);
			}
		} else if (StageManager.isIOS) {
			// Height times 3 equal to width times 4 means a 3:4 aspect; other platforms fall
			// through to (0, 0).
			bool iPad = ((Screen.height)*3==(Screen.width)*4);
			if (iPad) {
				return new Vector2(0.12362637f, 0.3434066f);
			} else {
				return new Vector2(0.104166664f, 0.5208333f);
			}
		}
		return default(Vector2);
	}

	public static void updateAds() {
		float dpi = PluginScript.Instance.dpi();
		// Screen pixels per UI unit; this local hides the static ratio.
		float ratio = Screen.height / (float)UnityEngine.Object.FindObjectOfType<UIRoot>().activeHeight;
		float margin = 10;
		float mediumBannerHeight = 50;
		if (PluginScript.isTablet()) {
			mediumBannerHeight = 90;
		}
		// A 50-unit banner (90 on tablets) is scaled by dpi/160, gets a 10-pixel margin, and is
		// converted to UI units. With dpi 320, 1920 px and activeHeight 1066: (100 + 10)/1.80 ≈
		// 61.
		adsBannerHeight = ((mediumBannerHeight*dpi/160) + margin) / ratio;
		float mediumRectSize = 250;
		if (AndroidPlugin.Adskit.UseHeader) {
			mediumRectSize += 20;
		}
		adsSquareHeight = (((mediumRectSize*dpi/160)) + margin)/ratio* 1.2f;
	}




}
