using UnityEngine;

public class KillMeIfNecessary : MonoBehaviour {

	public bool KillMeIfIOS;
	public bool KillMeIfAndroid;
	public bool KillMeIfWP8;
	public bool KillMeIfWin8;
	public bool KillMeIfMacOS;

	void Awake () {
		if(KillMeIfIOS) {
#if UNITY_IOS
			DestroyImmediate(this.gameObject);
#endif
		}

		if(KillMeIfAndroid) {
#if UNITY_ANDROID
			DestroyImmediate(this.gameObject);
#endif
		}
		
		if(KillMeIfWP8) {
#if UNITY_WP8
			DestroyImmediate(this.gameObject);
#endif
		}

		if(KillMeIfWin8) {
#if UNITY_METRO
			DestroyImmediate(this.gameObject);
#endif
		}

		if(KillMeIfMacOS) {
#if UNITY_STANDALONE_OSX
			DestroyImmediate(this.gameObject);
#endif
		}
	}	
}
