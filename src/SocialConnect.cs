/*
 * Runs the social panel with three buttons: connect or disconnect, leaderboard, and achievements.
 * The buttons are enabled and labelled from the plugin's signed-in state, and the home screen's
 * social button is kept in sync. show resets the transitions and either plays them at once or
 * after a countdown in Update. hide deactivates the buttons and plays the exit transitions. go is
 * switched off only once lastTransition reports finished.
 */
using UnityEngine;

public class SocialConnect : MonoBehaviour {
	
	public ButtonLabel[] buttons;
	public Transitions[] transitions;

	public Transitions lastTransition;
	
	public HomeStage home;
	
	public GameObject go;
	
	// membres statiques
	private static SocialConnect _i;
	
	public static SocialConnect Instance {
		get {
			// The first SocialConnect found in the scene is cached for later calls.
			if(_i == null) _i = FindObjectOfType(typeof(SocialConnect)) as SocialConnect;
			Debug.Log(_i);
			return _i;
		}
	}
	
	private bool _hiding;
	
	private float _delay;
	
	// Use this for initialization
	void Start () {
		foreach(MenuButton b in buttons) {
			if(b == null) continue;
			b.init();
		}
		foreach(Transitions t in transitions) {
			if(t == null) continue;
			t.init();
		}
		init();
	}
	
	// Update is called once per frame
	void Update () {
		if(_delay > 0) {
			_delay -= Time.deltaTime;
			if(_delay <= 0) {
				_delay = 0;
				showIn();
			}
		}
		// Waiting for lastTransition lets the exit animation play out before the panel object is
		// turned off.
		if(_hiding && lastTransition.isFinished()) {
			_hiding = false;
			go.SetActive(false);
		}
	}
	
	private void init() {
		refresh();
		foreach(Transitions t in transitions) t.setToStart();
	}
	
	public void refresh() {
		refresh(PluginScript.Instance.isSignedIn());
	}
	
	public void refresh(bool connected) {
		// Button order is fixed: 0 is connect, 1 is leaderboard and 2 is achievements. The last
		// two are disabled while signed out.
		buttons[0].setLabel(TextManager.GetText(connected ? "res_disconnect" : "res_connect"));
		buttons[1].setLabel(TextManager.GetText("res_leaderboard"));
		buttons[1].setEnabled(connected);
		buttons[2].setLabel(TextManager.GetText("res_achievements"));
		buttons[2].setEnabled(connected);
		UIunify.unifyLabel(buttons);
		home.updateSocialButton(connected);
	}

	public void activate() { setActivated(true); }
	public void deactivate() { setActivated(false); }
	
	public void setActivated(bool active) {
		foreach(MenuButton b in buttons) b.setActivated(active);
	}
	
	public void show(float delay) {
		_delay = delay;
		foreach(Transitions t in transitions) t.setToStart();
		go.SetActive(true);
		// A delay of zero or less shows at once instead of waiting for Update.
		if(_delay <= 0) showIn();
	}
	
	private void showIn() {
		activate();
		foreach(Transitions t in transitions) t.show();
	}
	
	public void hide() {
		deactivate();
		_hiding = true;
		foreach(Transitions t in transitions) t.hide();
	}

}
