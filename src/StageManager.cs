/*
 * Singleton that switches between stage cameras, handles quitting and the move to the Loading
 * scene, and exposes the platform chosen in currentOS. A stage value is an index into cameras, and
 * setStage leaves index 0, the background camera, untouched. Start initializes interstitials.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {


	public static int currentOS = UNITY_ANDROID;

	/// <summary>
	/// Values overlap (STAGE_HOME and STAGE_GAME are both 1), so a stage only has meaning as an
	/// index into this scene's cameras. QUIT and LOADING are negative and never used as an index.
	/// </summary>
	public const int BACKGROUND = 0;
	public const int STAGE_HOME = 1;
	public const int STAGE_QUIT = 2;
	public const int STAGE_SETTINGS = 3;
	public const int STAGE_GAME = 1;
	public const int STAGE_PAUSE = 2;
	public const int STAGE_GOODJOB = 3;
	public const int STAGE_BADJOB = 4;
	public const int STAGE_NEWITEM = 5;
	public const int STAGE_UNITYADS = 6;
	public const int QUIT = -1;
	public const int LOADING = -2;

	public const int UNITY_DEFAULT = 0;
	public const int UNITY_ANDROID = 1;
	public const int UNITY_IOS = 2;
	public const int UNITY_WP8 = 3;

	public Background background;
	public Camera[] cameras;
	public bool InterstitialShown = false;

	private StageManager(){}

	private static StageManager _instance;
	
	public static StageManager Instance {
		get {
			return _instance;
		}
	}
	
	private void Awake () {
		if (_instance != null && _instance != this) {
			Destroy (this);
			Destroy (this.gameObject);
			return;
		}
		else {
			_instance = this; 
		}
	}

	void Start(){
		Interstial.Initialize();
	}
	
	public void reinit(){
		_currentStage = STAGE_HOME;
		background.type = Background.TYPE_STRIPS;
	}
	
	public GameObject backgroundCamera {
		get {
			return this.cameras [BACKGROUND].gameObject;
		}
	}
	
	public Camera currentCamera {
		get {
			return this.cameras[_currentStage];
		}
	}
		
	/// <summary>
	/// Static, so it survives instance changes and scene loads until reinit or setStage changes it.
	/// </summary>
	static int _currentStage = STAGE_HOME;
	public static int currentStage {
		get {
			return _currentStage;
		}
	}
	
	public void setStage (int stage) {
		if (stage == QUIT) {
			Debug.Log("quit");
			Application.Quit ();
			return;
		}

		if (stage == LOADING) {
			// Stops pending delayed plays and fades on the SoundManager, and both music tracks,
			// before the scene load.
			SoundManager.Instance.StopAllCoroutines();
			SoundManager.Instance.StopSound("music_icecream_menu");
			SoundManager.Instance.StopSound("music_icecream_ingame");
			Application.LoadLevel("Loading"); 
			return;
		}
		_currentStage = stage;
		// Starts at 1 so the background camera stays as it is; every other camera is turned off
		// before the chosen one is turned on.
		for (int i = 1; i < cameras.Length; ++i) {
			if (cameras[i].gameObject.activeSelf) {
				cameras[i].gameObject.SetActive(false);
			}
		}
		cameras [currentStage].gameObject.SetActive (true);
	}

	public static bool isAndroid {
		get {
			return currentOS == UNITY_ANDROID;
		}
	}
	
	public static bool isIOS {
		get {
			return currentOS == UNITY_IOS;
		}
	}
	
	public static bool isWP8 {
		get {
			return currentOS == UNITY_WP8;
		}
	}


}
