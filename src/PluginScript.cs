using UnityEngine;
using PluginProps;
using System.Collections.Generic;
using System;
using Utils;
using AndroidPlugin;

/// <summary>
/// <para>This monobehaviour is used to link Unity to native.</para>
/// <para>This class is a singleton, to use it, get the instance of this script and call the functions you need 
/// <example>PluginScript.Instance.showPub();</example>
/// </para>
/// Available on : iOS and Android
/// </summary>
/// <remarks>Use this code to get the instance of this behaviour :
/// 
/// <example>PluginScript plugin = PluginScript.Instance;</example>
/// </remarks>
public class PluginScript : MonoBehaviour
{
	/// <summary>
	/// You need to check to have access to zalrivia's features.
	/// </summary>
	public bool zalrivia = false;
	/// <summary>
	/// You need to check to have access to inApp's feature.
	/// </summary>
	public bool inApp = false;
	/// <summary>
	/// You need to check to have access to tracker's feature.
	/// </summary>
	public bool tracker = false;
	/// <summary>
	/// You need to check to have access to GameCenter's feature.
	/// </summary>
	public bool gameCenter = false;
	/// <summary>
	/// This variables is used to setup InApp, if you set this variable as False, plugin will never connect to apple store/Google Play Store and e-commerce API/Billing library
	/// </summary>
	public bool testInapp = false;
	/// <summary>
	/// You need to check to have access to AdMob's feature.
	/// </summary>
	public bool pub = false;
	/// <summary>
	/// You need to check to have access to cloud's features.
	/// </summary>
	public bool cloud = false;
	
	/// <summary>
	/// This variable is used for iOS Google Analytics.
	/// </summary>
	/// <remarks>When setup this, don't forget to active googleAnalyticsV1 boolean</remarks>
	public string idenTrackerIOS;
	/// <summary>
	/// Enables Google Analytics V1 on iOS.
	/// </summary>
	public bool googleAnalyticsV1;
	/// <summary>
	/// This variable is used for Android Analytics, it will overwrite idenTracterIOS variable.
	/// </summary>
	public string idenTrackerAndroid;
	/// <summary>
	/// This variable is used to set your application's ID
	/// </summary>
	/// <remarks>Ask 4 rate need this variable to setup correctly</remarks>
	public string idApp;
	/// <summary>
	/// This variable is used to handle your appId used in InMobi
	/// </summary>
	public string InMobiAppId;
	/// <summary>
	/// This variable is used to get image's path, for mobile it's the same value but for Windows Phone, it's a "Browser"
	/// </summary>
	private GameObject targetSIA;
	/// <summary>
	/// This variable is used to send message when image is save or cancel.
	/// </summary>
	private string callbackSIA;
	/// <summary>
	/// This variable is used to get image's path when user saved the image.
	/// </summary>
	private string pathSIA;
	/// <summary>
	/// Id last Pub created.
	/// </summary>
	private int idLastPub;
	private int indexLastPub;
	/// <summary>
	/// This variable is used to know if Ads banner is currently show or hidden. Automatically update when you call showPub or hidePub.
	/// </summary>
	[HideInInspector]
	public bool pubShown = false;
	/// <summary>
	/// Is event is launch when you need to execute some code when InApp status change. (InApp not paid, InApp paid, InApp restored).
	/// </summary>
	public event Action<bool, InAppType, string> InAppTransaction = delegate {};
	/// <summary>
	/// This event is launch when the price changed, the price this return is not formated, you need to use the class Currency with the variable pricetext.
	/// </summary>
	public event Action<string, string> InAppPrice = delegate {};
	/// <summary>
	/// The list of your iOS achievements.
	/// </summary>
	public List<Achievement>	listAchievements	 = new List<Achievement>();
	/// <summary>
	/// The list of your iOS leaderbord.
	/// </summary>
	public List<Leaderboard>	listLeaderboards	 = new List<Leaderboard>();
	/// <summary>
	/// The list of your iOS bundle InApp.
	/// </summary>
	public List<InApp>			listInApp			 = new List<InApp>();
	
	/// <summary>
	/// The list of your iOS AdMob's unit id.
	/// </summary>
	public List<Pub>			listPub				 = new List<Pub>();
	public List<PubAndroid>		listPubAndroid		 = new List<PubAndroid>();
	
	/// <summary>
	/// The screen density of the device.
	/// </summary>
	/// <returns>The dpi.</returns>
	public float dpi()
	{		
		return Core.dpi(160);
	}

	#region InApp PluginDelegate
	
	public delegate void PluginCloudDelegate(string keyvalue);
	public event PluginCloudDelegate CloudChange;
	public delegate void PluginFinishCloudDelegate();
	public event PluginFinishCloudDelegate CloudFinish;
	public delegate void PluginDataCloudDelegate(byte[] data);
	public event PluginDataCloudDelegate CloudData;
	
	public delegate void PluginSignInDelegate();
	public event PluginSignInDelegate SignIn;
	#endregion

	#region Instance of the plugin	
	/// <summary>
	/// the plugin object.
	/// </summary>
	private static PluginScript instance = null;
	
	/// <summary>
	/// Property to get the instance of this plugin
	/// </summary>
	/// <value>returns the instance.</value>
	public static PluginScript Instance
	{
		get
		{
			if(instance == null)
				instance = (PluginScript) FindObjectOfType(typeof(PluginScript));
			
			return instance;
		}
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		InAppTransaction += selfInAppTransaction;
		
		if (instance != null && instance != this)
        {
			//if you already have an instance of my class, just destroy this component
			DestroyObject(this);
			//Also Destroy the MyManager GameObject
			DestroyObject(gameObject);
			
            return;
        }
		
		//the instance is not initialize, so I set the variable
		instance = this;

		//Don't destroy this Plugin GameObject between scenes
		DontDestroyOnLoad(gameObject);
		
		Core.Initialize (new MyEventHandler ());
		
		if (zalrivia)
			initZalriVia();
					
		if (tracker)
			initTracker(idenTrackerAndroid);
		
		if (inApp)
		{
			foreach(InApp inap in listInApp)
			{
				Debug.Log("add product " + inap.identifier.ToLower());
				Inapp.addProduct(inap.identifier.ToLower());
			}
		}
		
		if (gameCenter)
			initGameCenter();
		
		if(pub)
		{
			Adskit.UseHeader = true;
			
			foreach(PubAndroid pubAd in listPubAndroid)
				initPub (pubAd.identifier, pubAd.type, pubAd.posX | pubAd.posY,pubAd.provider, pubAd.device);
		}
		
		if(string.IsNullOrEmpty(idApp))
			Debug.LogWarning("idApp vide, le ask4rate ne fonctionnera pas");
		
		changeDefaultPub(0);
	}
	#endregion

	
	#region ZalriVia Functions

	/// <summary>
	/// Initializes the ZalriVia.
	/// </summary>
	/// <remarks>Mandatory to use this plugin. It is, also, necessary (not mandatory) to make an Ask4Rate and Promo.</remarks>
	public void initZalriVia()
	{
		
		if(!zalrivia)
			return;
		
	}
	
	
	/// <summary>
	/// Show the More Games page.
	/// </summary>
	public void showMoreGames()
	{
		if(!zalrivia)
			return;
		
		Zalrivia.showMoreGames();
	}
	
	/// <summary>
	/// Show the Other Games page.
	/// </summary>
	public void showOtherGames()
	{
		if(!zalrivia)
			return;
		
		Zalrivia.showOtherGames();
	}
	
	/// <summary>
	/// Shows the news.
	/// </summary>
	public void showNews()
	{
		if(!zalrivia)
			return;
		
		Zalrivia.showNews();
	}
	
	/// <summary>
	/// Shows the promo.
	/// </summary>
	public void showPromo()
	{
		if(!zalrivia)
			return;
	}
	
	/// <summary>
	/// Starts the ask4rate.
	/// </summary>
	public void startAsk4Rate()
	{
		Zalrivia.startAsk4Rate();
	}
	
	/// <summary>
	/// Open the fake links and click on the rate's poupup link.
	/// </summary>
	public void rate()
	{
		Core.showGooglePlayGamePage();
	}
	
	/// <summary>
	/// Setups the ask4rate (check myApp ID and enable/disable TestingOffiline).
	/// </summary>
	public void showAsk4Rate()
	{
		// You should call this as soon as possible when the game start, after initZalriVia
		
		Zalrivia.showAsk4Rate();
	}

	#endregion
	
	#region AdMob Functions / Const
	
	/// <summary>
	/// Init the AdMob ad
	/// </summary>
	/// <param name="adKey">The identifier of AdMob</param>
	/// <param name="adType">The type of pub (AdView or InterstitialAd)</param>
	/// <param name="adPos">The position of the ads</param>
	public void initPub(string adKey, AdType adType, AdPos adPos, AdProvider provider, PubChooser.DeviceType device)
	{
		if (!pub)
			return;

		PubChooser.DeviceType deviceType = PubChooser.getDeviceType();

		if (adType == AdType.BANNER || adType == AdType.SMARTBANNER) {
			if (deviceType == device)
				Adskit.addAdView (adKey, provider, adType, adPos);
		} else {
			Adskit.addAdView (adKey, provider, adType, adPos);
		}

		Adskit.setKeywords (indexLastPub, "Ice Cream", "Cream", "Free game");
		indexLastPub++;
	}
	
	public static bool isTablet()
	{
		try {
			float dpi = Instance.dpi ();
			float width_inches = Screen.width / dpi;
			float height_inches = Screen.height / dpi;
			double diagonal_inches = Mathf.Sqrt (width_inches*width_inches + height_inches*height_inches);
			return diagonal_inches >= 6;
		} catch (Exception) {
			return false;
		}
	}
	/// <summary>
	/// Move the Ads at the right position
	/// </summary>
	/// <param name="adPos">Position of the ads</param>
	public void movePub(AdPos adPos)
	{
		if (!pub)
			return;
	}
	
	/// <summary>
	/// Show the AdMob Ads
	/// </summary>
	public void showPub()
	{
		if (!pub)
			return;
		
		pubShown = true;

		Adskit.showAds (idLastPub);
	}
	
	/// <summary>
	/// Hide the Ads
	/// </summary>
	public void hidePub()
	{
		if (!pub)
			return;
		
		pubShown = false;
		
		Adskit.hideAds (idLastPub);
	}
	
	#region Utils
	/// <summary>
	/// Changes the default pub.
	/// </summary>
	/// <param name="idPub">identifier publicity.</param>
	public void changeDefaultPub(int idPub)
	{
		if (!pub)
			return;
		
		idLastPub = idPub;
	}
	#endregion
	#endregion

	#region Google Analytics Functions
	
	/// <summary>
	/// Initializes the InMobi tracking.
	/// </summary>
	/// <param name="appId">The app ID.</param>
	/// <remarks>Mandatory to use this plugin</remarks>
	public void initInMobiTracking(string idApp)
	{		
	}
	
	/// <summary>
	/// Initialize the Google Analytics for iOS V1
	/// </summary>
	public void enableAnalyticsV1()
	{
		if(!tracker)
			return;
		
	}
	
	/// <summary>
	/// Initializes the tracker.
	/// </summary>
	/// <param name="idTracker">identifierTracker</param>
	/// <remarks>Mandatory to use this plugin</remarks>
	public void initTracker(string idTracker)
	{
		if(!tracker)
			return;
		
	}
	
	/// <summary>
	/// Track the specified track.
	/// </summary>
	/// <param name="track">InApp name.</param>
	public void track(string track)
	{
		if(!tracker)
			return;
		
		Analytics.trackAndDispatch(track);
	}
	#endregion
	
	#region GameCenter Functions
	
	/// <summary>
	/// Initializes the game center.
	/// </summary>
	public void initGameCenter()
	{
		if(!gameCenter)
			return;
		
	}
	
	/// <summary>
	/// Resets the GameCenter achievement.
	/// </summary>
	public void resetAchievement()
	{
		if(!gameCenter)
			return;
		
	}

	public void submitAchievement (int idAchievement, int percent)
	{
		if (!gameCenter)
						return;
		
		if (!GameServices.isSignedIn ())
			return;

		if (percent >= 100) {
			GameServices.Achievements.unlock(listAchievements [idAchievement].idAndroid);
		}
	}
	
	public void submitAchievementAndroidIncrement(int idAchievement, int value) {
		if(!gameCenter)
			return;
		
		if(!GameServices.isSignedIn())
			return;
		
		GameServices.Achievements.increment(listAchievements [idAchievement].idAndroid, value);
	}

	public int getAchievementIncrementalActualNumber(int idAchievement) {
		if(!gameCenter)
			return -1;
		
		if(!GameServices.isSignedIn())
			return -1;
		
		return -1;
	}
	
	/// <summary>
	/// Submit the score to LeaderBoard
	/// </summary>
	/// <param name="idLeaderboard">The Identifier of the LeaderBoard</param>
	/// <param name="score">The value</param>
	public void submitScore(int idLeaderboard, int score)
	{
		if(!gameCenter)
			return;
		
		GameServices.Leaderboards.submitScore(listLeaderboards [idLeaderboard].idAndroid, score);
	}
	
	/// <summary>
	/// Shows the Achievement and Leaderboards to the GameCenter Authentication boards.
	/// </summary>
	/// <remarks>Alternative function of showAchievements and showLeaderboards. Not use it if the first and second functions are available.</remarks>
	public void showLeaderboardAchievements()
	{
		if(!gameCenter)
			return;
	}
	
	/// <summary>
	/// Shows the achievements.
	/// </summary>
	/// <remarks>Alternative function of showLeaderboardAchievements.</remarks>
	public void showAchievements()
	{
		GameServices.Achievements.show();
	}
	
	/// <summary>
	/// Shows the leaderboards.
	/// </summary>
	/// <remarks>Alternative function of showLeaderboardAchievements.</remarks>
	public void showLeaderboards()
	{
		GameServices.Leaderboards.showAll();
	}
	
	public void GPGSLogin()
	{
		GameServices.signIn();
	}
	
	public void GPGSLogout()
	{
		GameServices.signOut();
	}
	
	/// <summary>
	/// Check if GameCenter was init
	/// </summary>
	/// <returns><c>true</c>, if game center was available, <c>false</c> otherwise.</returns>
	public bool isGameCenterAvailable()
	{
		if(!gameCenter)
			return false;
		
		return false;
	}
	
	public bool isSignedIn()
	{
		return GameServices.isSignedIn();
	}
		
	#endregion
	
	#region InApp Functions
	
	public void showBuyFeature(string featureID, string title, string desc, string developerPayload)
	{
		if(!inApp)
			return;

Debug.Log("showBuyFeature(" + featureID.ToLower() + ");");
		Inapp.purchaseItem(featureID.ToLower(), developerPayload);
	}
	
	public void restorePurchases()
	{
		if(!inApp)
			return;
		
		Inapp.loadPurchaseDetails();
	}
	
	#endregion

	#region Social Functions
	/// <summary>
	/// Show the Facebook page.
	/// </summary>
	/// <param name="idPage">url has folow www.facebook.com/RenriVan, you need to set the url page RenriVan.</param>
	public void showFacebook(string idPage)
	{

		if(Core.HasFacebookApp())
		{
			Application.OpenURL("fb://page/" + idPage);
		}
		else
		{
			Application.OpenURL("http://www.facebook.com/RenriVan");
		}
	}
	/// <summary>
	/// The the ask until to share when first starting facebook,
	/// just in case if it has not been opened before.
	/// The user has the option to continue using facebook or to login with another profile. (wish to do that?)
	/// </summary>
	/// <param name="msg">Body message to send.</param>
	/// <param name="subject">Subject the title of the body.</param>
	/// <param name="title">Title of the App.</param>
	public void showAskShare(string msg, string subject, string title)
	{

	}
	/// <summary>
	/// Share the specified msg, subject, title and url.
	/// </summary>
	/// <param name="msg">Body message to send.</param>
	/// <param name="subject">Subject the title of the body.</param>
	/// <param name="title">Title of the App.</param>
	/// <param name="url">Download page of the App.</param>
	public void share(string msg,string subject,string title,string url)
	{
		Core.share (msg, subject, title, url);
	}

	/// <summary>
	/// Show the HTML about page.
	/// </summary>
	/// <param name="title">title of the about page.</param>
	/// <param name="url">Html of the about page.</param>
	public void showAbout(string title,string html)
	{

	}
	#endregion
	#region Utils functions
	/// <summary>
	/// Save Image in Album.
	/// </summary>
	/// <param name="path">the Browser adding path of the image.</param>
	/// <param name="target">the gameobject waiting the saving</param>
	/// <param name="callback">the callback</param>
	public void saveImageInAlbum(string path, GameObject target, string callback)
	{
		this.targetSIA = target;
		this.callbackSIA = callback;
		this.pathSIA = path;
	}
	
	/// <summary>
	/// Finishs the save image in album.
	/// </summary>
	/// <param name="n">not used for Android</param>
	private void OnFinishSaveImageInAlbum(string n)
	{		
		if (targetSIA != null)
			targetSIA.SendMessage(callbackSIA, pathSIA, SendMessageOptions.DontRequireReceiver);
		
		targetSIA = null;
	}

	/// <summary>
	/// Cancels all notifications.
	/// </summary>
	public void cancelAllNotifications()
	{
	}
	/// <summary>
	/// Notify you of alerts at the top of your iPhone.
	/// </summary>
	/// <param name="seconds">Seconds for the notification to appear after the application closed.</param>
	/// <param name="msg">the message.</param>
	public void notify(int seconds, string msg)
	{
	}
	/// <summary>
	/// Notify you of alerts at the top of your iPhone with a loop enable.
	/// </summary>
	/// <param name="seconds">Seconds for the notification to appear after the application closed or at the selected time.</param>
	/// <param name="msg">the message.</param>
	/// <param name="unit">the time of the loop.</param>
	public void notifyRepeat(int seconds, string msg, CalendarUnit unit)
	{
	}
	/// <summary>
	/// Show the page.
	/// </summary>
	/// <remarks>On mobile, we show this automatically WebViewController in plugin or in a browser.</remarks>
	/// <param name="title">title of the page</param>
	/// <param name="url">url of the page</param>
	public void showWeb(string title, string url)
	{	
		Core.showBrowser (url);

	}
	#endregion

	#region Cloud Functions
	/// <summary>
	/// Inits the cloud.
	/// </summary>
	public void initCloud()
	{		
		if(!cloud)
			return;
		Debug.Log("INIT CLOUD");
	}
	
	
	/// <summary>
	/// Resets the cloud.
	/// </summary>
	public void resetCloud()
	{
		if(!cloud)
			return;
		
	}
	
	/// <summary>
	/// Saves the bool for cloud.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="val">Value.</param>
	public void saveBoolForCloud(string key,bool val)
	{
		if(!cloud)
			return;
		
	}
	
	/// <summary>
	/// Saves the int for cloud.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="val">Value.</param>
	public void saveIntForCloud(string key,int val)
	{
		if(!cloud)
			return;
		
	}
	
	/// <summary>
	/// Saves the float for cloud.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="val">Value.</param>
	public void saveFloatForCloud(string key,float val)
	{
		if(!cloud)
			return;
		
	}
	
	/// <summary>
	/// Saves the string for cloud.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="val">Value.</param>
	public void saveStringForCloud(string key,string val)
	{
		if(!cloud)
			return;

	}

	
	/// <summary>
	/// Saves the bytes for cloud.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="val">Value.</param>
	public void saveBytesForCloud(string key,byte[] data, int length)
	{
		if(!cloud)
			return;

	}

	/// <summary>
	/// Saves the data for cloud.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="val">Value.</param>
	public void saveDataForCloud(byte[] data, int length)
	{
		if(!cloud)
			return;
		
	}
	#endregion
	#region GetSet functions
	public string getPName()
	{
		return Core.getPackageName ();
	}
	public string[] getPackageUser() {
		return null;
	}
	#endregion

	#region INAPP functions
	//for iOS
	/// <summary>
	/// Diffusion of InApp event, this function is internal
	/// </summary>
	/// <param name="buy">If set to <c>false</c>, deblockage item, otherwise unlock item.</param>
	/// <param name="type">Type of the InAppType</param>
	/// <param name="identifier">Identifier.</param>
	void selfInAppTransaction(bool buy, InAppType ty, string identifier)
	{
		
		foreach(InApp a in listInApp)
		{
			if (a.identifier.ToLower().Equals(identifier.ToLower()))
			{
				if (buy && (ty == InAppType.InAppBuyed || ty == InAppType.InAppRestored))
				{
					a.paid = true;
					a.changed(true);
				}
				else if (buy)
				{
					a.paid = false;
					a.changed(false);
				}
			}
		}
	}

	
	/// <summary>
	/// Gets the type InApp.
	/// </summary>
	/// <param name="str">Internal use : Type/product .</param>
	/// <param name="type">Type.</param>
	/// <param name="identifier">Identifier.</param>
	public void getTypeInApp(string str, out InAppType type, out string identifier)
	{
		string[] split = str.Split('/');
		type = (InAppType) int.Parse(split[0]);
		identifier = split[1];
	}
	
	
	/// <summary>
	/// Transactions the ok.
	/// </summary>
	/// <param name="idInApp">Type / idInApp (0 for buyed, 1 for restored, e.g. : 0/arrow1).</param>
	public void transactionOk(string idInApp)
	{
		if (InAppTransaction != null)
		{
			InAppType type;
			string identifier;
			getTypeInApp(idInApp, out type, out identifier);
			InAppTransaction(true, type, identifier);
		}
	}
	
	
	/// <summary>
	/// Transactions the no k.
	/// </summary>
	/// <param name="idInApp">Type / idInApp (0 for buyed, 1 for restored, e.g. : 0/arrow1).</param>
	public void transactionNok(string idInApp)
	{
		if (InAppTransaction != null)
		{
			InAppType type;
			string identifier;
			getTypeInApp(idInApp, out type, out identifier);
			InAppTransaction(false, type, identifier);
		}
	}
	
	/// <summary>
	/// Transaction the specified buy, type, idInApp.
	/// </summary>
	/// <param name="buy">InApp advancement.</param>
	/// <param name="type">Type of the InApp</param>
	/// <param name="idAnpp">identifier InApp.</param>
	public void transaction(bool buy, InAppType type, string idInApp)
	{
		Debug.Log("transaction" + type + " " + idInApp + " " + buy);
		if (InAppTransaction != null)
			InAppTransaction(buy, type, idInApp);
	}
	/// <summary>
	/// Retrieves the price. (iOS internal use).
	/// </summary>
	/// <param name="idInApp">Type / idInappId / Price.</param>
	public void retrievePrice(string idInApp)
	{
		string[] split = idInApp.Split('/');

		foreach(InApp a in listInApp)
		{
			if (a.identifier == split[0])
			{
				a.price = split[1];
				InAppPrice(split[0], split[1]);
				break;
			}
		}
	}
	
	/// <summary>
	/// Retrieves the price (internal iOs use).
	/// </summary>
	/// <param name="idInApp">identifier InApp.</param>
	/// <param name="price">Price.</param>
	public void retrievePrice(string idInApp, string price)
	{
		if (InAppPrice != null)
			InAppPrice(idInApp, price);
	}
	/// <summary>
	/// Gets the price.
	/// </summary>
	/// <returns>The price.</returns>
	/// <param name="idInApp">Identifier of the InApp.</param>
	public string getPrice(string idInApp)
	{
		foreach(InApp a in listInApp)
		{
			if (a.identifier.ToLower() == idInApp.ToLower())
				return a.price;
		}
		
		return null;
	}

	#region Cloud Container
	/// <summary>
	/// Changes the cloud value (iOS internal use).
	/// </summary>
	/// <param name="keyvalue">Keyvalue.</param>
	public void changeCloudValue(string keyvalue)
	{
		if (CloudChange != null)
			CloudChange(keyvalue);
	}
	
	
	/// <summary>
	/// WeFinished the change cloud (iOS internal use).
	/// </summary>
	/// <param name="keyvalue">Keyvalue.</param>
	public void finishChangeCloud(string keyvalue)
	{
		if (CloudFinish != null)
			CloudFinish();
	}		
	#endregion
	#endregion
	
	#region Cloud Functions

	/// <summary>
	/// Data from server / obsolete.
	/// </summary>
	/// <param name="data">Data.</param>
	public void DataCloud(string data)
	{
		byte[] bytes = Convert.FromBase64String(data);

		DataCloud (bytes);
	}

	/// <summary>
	/// Data from server.
	/// </summary>
	/// <param name="data">Data.</param>
	public void DataCloud(byte[] data)
	{
		if (CloudData != null)
			CloudData(data);
	}
	#endregion
	#region Sign in from iCloud
	/// <summary>
	/// User needs to sign in for iCloud to work (iOS internal use).
	/// </summary>
	public void sign()
	{
		if (SignIn != null)
			SignIn();
	}
	#endregion
}
