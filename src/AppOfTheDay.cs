/*
 * Picks one app to promote and shows its icon on a UITexture button, either from a weighted list
 * or from parameters passed to AppOfTheDayReady. On Start, getIcon reads the list from a cached
 * file in persistentDataPath, or from the bundled "appofdayios" text asset when the cache is
 * missing or has no usable entry. It then drops ignored package names, draws one item by weight
 * and downloads that item's icon. The same pass downloads a fresh list into the cache, so a newly
 * fetched list is only used on a later run. getIcon and askAppOfDayAgain share getTryCount, which
 * OnEnable resets before Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AppOfTheDay : MonoBehaviour {

	/// <summary>
	/// Package names removed from the list before the draw; Start throws if this list is empty.
	/// </summary>
	public List<string> listIgnorePackageName = new List<string>();
	/// <summary>
	/// One list entry; WeightStart and WeightEnd are filled in by getIcon, not by the constructor.
	/// </summary>
	public class AppOfTheDayItem {

		private string _icon;        
		private string _packageName; 
		private string _appName;     
		private string _appStoreID;  
		/// <summary>
		/// Relative chance of being drawn; entries read from the cached file only keep a weight of
		/// zero or more.
		/// </summary>
		private int    _weight;
		private int    _weightStart;
		private int    _weightEnd;
		
		public AppOfTheDayItem(string icon,
		                   string packageName,
		                   string appName,
		                   string appStoreID,
		                   int    weigth
		                   ) {
			
			_icon = icon;
			_packageName = packageName;
			_appName = appName;
			_appStoreID = appStoreID;
			_weight = weigth;
			
		}

		public string Icon {
			get { return _icon; }
			set { _icon = value; }
		}

		public string PackageName {
			get { return _packageName; }
			set { _packageName = value; }
		}

		public string AppName {
			get { return _appName; }
			set { _appName = value; }
		}

		public string AppStoreID {
			get { return _appStoreID; }
			set { _appStoreID = value; }
		}

		public int Weight {
			get { return _weight; }
			set { _weight = value; }
		}

		public int WeightStart {
			get { return _weightStart; }
			set { _weightStart = value; }
		}

		public int WeightEnd {
			get { return _weightEnd; }
			set { _weightEnd = value; }
		}

	}

	/// <summary>
	/// Rebuilt on each getIcon pass that gets past the guards.
	/// </summary>
	public List<AppOfTheDayItem> lstIOS;
	public AppOfTheDayItem currentAppOfDayIos;
	public UITexture spriteButton;
	public bool succesLoad;
	public GameObject target;
	public string callback;
	/// <summary>
	/// Counts getIcon passes (a third one returns at once) and NOAPPOFDAY retries (more than twenty
	/// end the chain).
	/// </summary>
	private int getTryCount = 0;
	private string url = string.Empty;
	private string url2click = string.Empty;
	private string idAppOfDay = string.Empty;

	void Start () {
		if (listIgnorePackageName.Count == 0) {
			throw new UnityException("PACKAGENAME NOT SET FOR APP OF THE DAY IOS PLUGIN !");
		}

		getIcon(false);
	}

	public void AppOfTheDayReady(string AppOfDayParams){
		Debug.Log("params : "+AppOfDayParams);
		// Each NOAPPOFDAY answer schedules another plugin request one second later.
		if (AppOfDayParams == "NOAPPOFDAY") {
			StartCoroutine(askAppOfDayAgain());
			return;
		}
		// Parts are separated by '§' and exactly four are accepted: index 1 is the icon URL, 2 the
		// id logged on click, 3 the click URL; index 0 is not read.
		string[] appOfDayParams = AppOfDayParams.Split("§"[0]);	
	
		for (int i = 0; i < appOfDayParams.Length; i++) {
			Debug.Log("param "+i+" = "+appOfDayParams[i]);
		}
		
		if (appOfDayParams.Length == 4) {
			Debug.Log("Load Icon URL : "+appOfDayParams[1]);
			url = appOfDayParams[1];
			idAppOfDay = appOfDayParams[2];
			url2click = appOfDayParams[3];
			StartCoroutine(loadAppOfTheDayIcon(url));
			base.gameObject.SetActiveRecursively(true);
		}
		else {
			Debug.Log("APPOFTHEDAY MISSING PARAMS !!! : "+appOfDayParams.Length);
		}
	}

	private IEnumerator  askAppOfDayAgain() {
		yield return new WaitForSeconds(1);
		getTryCount++;
		// After the twenty-first retry the counter goes back to 0 and no further request is sent.
		if (getTryCount > 20) {
			getTryCount = 0;
			yield break;
		}
		AndroidPlugin.Zalrivia.sendAppOfTheDay();
	}

	private void getIcon(bool forceLocal) {
		getTryCount++;
		// Allows the first call plus one forced-local retry: Start brings the counter to 1, a
		// rejected cache brings it to 2, and any further call returns here.
		if (getTryCount > 2) {
			return;
		}

		if (succesLoad) {
			return;
		}

		// The singleton is claimed here rather than in Awake, so a duplicate is only destroyed
		// once it reaches this point.
		if (instance != null && instance != this) {
			Destroy (this);
			Destroy (this.gameObject);
			return;
		}
		else {
			instance = this; 
		}

		lstIOS = new List<AppOfTheDayItem>();
		if (System.IO.File.Exists(Application.persistentDataPath+"/appofdayios") && !forceLocal) {
			string someText = System.IO.File.ReadAllText(Application.persistentDataPath+"/appofdayios");
			// Lines read packageName;appName;appStoreID;icon;weight and are reordered into the
			// constructor's icon-first order. A cache with fewer than three lines is deleted and
			// the bundled list is used instead.
			string[] lines = someText.Split("\n"[0]);
			if (lines.Length < 3) {
				System.IO.File.Delete(Application.persistentDataPath+"/appofdayios");
				getIcon(true);
				return;
			}
			for (int i = 0; i < lines.Length; i++) {
				if (lines[i] != string.Empty) {
					string[] values = lines[i].Split(";"[0]);
					int weight;
					// Cached lines need five fields and a non-negative integer weight; any other
					// line is skipped instead of failing.
					if (values.Length == 5 && int.TryParse(values[4], out weight) && weight >= 0) {
						lstIOS.Add(new AppOfTheDayItem(values[3],
						                           values[0],
						                           values[1],
						                           values[2],
						                           weight));
					}
				}
			}

			// A cache with no valid entry is deleted as well.
			if (lstIOS.Count == 0) {
				System.IO.File.Delete(Application.persistentDataPath+"/appofdayios");
				getIcon(true);
				return;
			}
		}
		else {
			TextAsset textDataIOS = (TextAsset) Resources.Load("appofdayios", typeof(TextAsset));
			string[] lines = textDataIOS.text.Split("\n"[0]);
			for (int i = 0; i < lines.Length; i++) {
				if (lines[i] != string.Empty) {
					string[] values = lines[i].Split(";"[0]);
					// The bundled list uses int.Parse, so a malformed weight there throws.
					if (values.Length == 5) {
						lstIOS.Add(new AppOfTheDayItem(values[3],
						                           values[0],
						                           values[1],
						                           values[2],
						                           int.Parse(values[4])));
					}
				}
			}
		}

		
		if (listIgnorePackageName.Count != 0) {
			// Walks backwards so RemoveAt does not shift entries that are still to be checked.
			for (int i = lstIOS.Count-1; i >= 0; i--) {
				for (int j = 0; j < listIgnorePackageName.Count; j++) {
					if (lstIOS[i].PackageName == listIgnorePackageName[j]) {
						lstIOS.RemoveAt(i);
						break;
					}
				}
			}
		}
		
		// On génére les index de weight pour être sûr d'avoir une app sélectionné !
		int start = 0;
		// Builds cumulative ranges: weights 3, 5, 2 give 0–3, 3–8 and 8–10, with start ending at
		// 10.
		for (int x = 0; x < lstIOS.Count; x++) {
			lstIOS[x].WeightStart = start;
			start += lstIOS[x].Weight;
			lstIOS[x].WeightEnd = start;
		}
		
		
		// Integer Random.Range excludes its maximum, so randNum is 1..10 in that example. Both
		// ends count and the first match wins, so randNum 3 picks the first item. A zero-weight
		// item never wins, because the item before it already owns the shared bound.
		int randNum = UnityEngine.Random.Range(0, start)+1;
		
		for (int i = 0; i < lstIOS.Count; i++) {
			if (lstIOS[i].WeightStart <= randNum && lstIOS[i].WeightEnd >= randNum) {
				currentAppOfDayIos = lstIOS[i];
				break;
			}
		}
		
		// Reached when no range holds randNum. If all weights are zero, Random.Range(0, 0) gives
		// 0, randNum is 1 and every range is 0–0, so an item is then picked uniformly.
		if (currentAppOfDayIos == null) {
			Debug.LogWarning("App Of The Day Empty with Weight Method !");
			currentAppOfDayIos = lstIOS[UnityEngine.Random.Range(0, lstIOS.Count)];
		}
		
		StartCoroutine(loadAppOfTheDayIcon(currentAppOfDayIos.Icon));
		
		// Overwrites the cache only after this pass has read it.
		StartCoroutine(loadAppListFromWeb());
		
		succesLoad = true;
	}

	void OnEnable() {
		getTryCount = 0;
		// Starts a retry chain; the first plugin request goes out one second after enabling.
		AppOfTheDayReady("NOAPPOFDAY");
	}

	void OnClick() {
		// url2click is only set by AppOfTheDayReady, so an app drawn by getIcon alone does not
		// react to clicks; the literal text "null" is skipped too.
		if (url2click != string.Empty && url2click != "null") {
			AndroidPlugin.Zalrivia.logAppOfDayClick(idAppOfDay);
			Application.OpenURL(url2click);
		}
	}

	void Update () {
	
	}

	private IEnumerator loadAppListFromWeb() {
		// A random 0–999 query is appended to each request. The response is saved without checks;
		// getIcon validates it on the next read.
		WWW www = new WWW("http://api.renrivan.com/ios/appofdayios.txt?"+UnityEngine.Random.Range(0, 1000));
		yield return www;
		if (www.error == null) {
			string txt = www.text;
			System.IO.File.WriteAllText(Application.persistentDataPath+"/appofdayios", txt);
		}
	}

	private IEnumerator loadAppOfTheDayIcon(string url) {
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null) {
			spriteButton.mainTexture = www.texture;
			spriteButton.alpha = 1;
			// callback is a message name sent to target, and no receiver is required.
			if (target != null && !string.IsNullOrEmpty(callback)) {
				target.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
			}
		}
		else {
			// A failed icon download hides the whole button hierarchy.
			base.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Set in getIcon.
	/// </summary>
	private static AppOfTheDay instance = null;
	public static AppOfTheDay Instance {
		get {
			return instance;
		}
	}


}
