/*
 * Keeps one persistent instance that tracks the remove-ads purchase. The flag is stored in
 * SecurePrefs as 1 or 0. Store callbacks arrive through HandleInAppTransaction, which compares
 * product ids against inAppName without regard to case.
 */
using UnityEngine;

public class Wp8InAppManager : MonoBehaviour {
	private static Wp8InAppManager instance = null;
	public static Wp8InAppManager Instance {
		get { return instance; }
	}
		
	public string inAppName;
	[HideInInspector]
	public bool RemoveAdsBought;

	/// <summary>
	/// A second copy destroys itself and its object, so the first instance stays in place.
	/// </summary>
	void Awake() {
		if (instance != null && instance != this)
		{
			Destroy(this);
			Destroy(gameObject);
			return;
		}
			
		instance = this;
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void checkRemoveAds() {
		// Must be called to load the stored flag. Until then RemoveAdsBought stays false. Any
		// stored value other than 1 counts as not bought.
		RemoveAdsBought = SecurePrefs.GetInt("RemoveAdsBought", 0) == 1;
	}

	public void HandleInAppTransaction(bool buy, PluginProps.InAppType type, string idInApp)
	{
		// A bought or restored event with buy true grants the purchase, and a failed event with
		// buy false clears it. Every other combination is ignored.
		if(buy && (type == PluginProps.InAppType.InAppBuyed || type == PluginProps.InAppType.InAppRestored)) {
			if(idInApp.ToLower() == inAppName.ToLower()) {
				boughtRemoveAds();
			}
		}
		else if(!buy && type == PluginProps.InAppType.InAppFailed) {
			if(idInApp.ToLower ()== inAppName.ToLower()) {
				refundedRemoveAds();
			}
		}
	}

	public void boughtRemoveAds() {
		RemoveAdsBought = true;
		SecurePrefs.SetInt("RemoveAdsBought", 1);
		PluginScript.Instance.hidePub();
		
		PluginScript.Instance.track("Purchase/RemoveAds");
	}

	public void refundedRemoveAds() {
		RemoveAdsBought = false;
		SecurePrefs.SetInt("RemoveAdsBought", 0);
		
		PluginScript.Instance.track("Purchase/Refunded/RemoveAds");
	}

	public void RequestPurchaseRemoveAds() {
	}
		
	public void RequestRestorePurchase() {
		PluginScript.Instance.track ("AskRestorePurchase");
	}
}
