/*
 * Base behaviour for menu buttons, whose subclasses override refresh and setLabel to lay out their
 * label. The owner must call init; Start is empty. init caches the collider and the original font
 * size, runs refresh, then rescales the x position to the screen width. A click goes to the
 * ButtonEvent handler, and the click sound plays only when a handler is set.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {

	public interface ButtonEvent {
		void OnClick(MenuButton b);
	}

	public enum buttonType {
		BACK = -1,
		NONE = 0,
		HOME_PLAY, HOME_MOREGAME, HOME_AOTD, HOME_GAMECENTER, HOME_FACEBOOK,
		HOME_SHARE, HOME_SETTINGS,
		GOODJOB_CONTINUE, GOODJOB_HOME, GOODJOB_REMOVEADS,
		BADJOB_RETRY, BADJOB_HOME,
		GAME_PAUSE, PAUSE_CONTINUE, PAUSE_RETRY, PAUSE_HOME,
		NEWITEM_CONTINUE,
		QUIT_YES, QUIT_NO, QUIT_OTHERGAMES,
		SETTINGS_SOUND, SETTINGS_MUSIC, SETTINGS_ABOUT, SETTINGS_RESET, SETTINGS_RESTORE,
		DIALOGUE_CLOSE, DIALOGUE_YES, DIALOGUE_NO, DIALOGUE_VALID, DIALOGUE_ASK,
		SOCIAL_CONNECT, SOCIAL_LEADERBOARD, SOCIAL_ACHIEVEMENT,
		HOME_NEWS_LETTER, DIALOGUE_NEWS, PAUSE_OTHERGAMES,

		UNITY_ADS_YES, UNITY_ADS_NO

	};

	protected const int MAX_WIDTH = 560;

	public UISprite sprite;
	
	public UILabel label;
	
	public buttonType type;
	
	public string clickSound;
	public bool muteSound;

	public ButtonEvent handler;
	
	/// <summary>
	/// This field hides the inherited Behaviour.enabled. setEnabled writes this field and recolours
	/// the label, and the component itself keeps running.
	/// </summary>
	public bool enabled = true;
	
	public bool scaleFixed = true;

	public bool adsReactif = true;
	
	protected int _fontSize;
	
	protected bool _pressed;
	
	protected bool _activated;
	
	protected bool _running;
	
	protected BoxCollider _collider;

	private const string _defaultSound = "sfx_menu_glideintro";

	#region Color

	public readonly Color32 enabledColor = new Color32(77, 76, 67, 255); // 4D4C43
	public readonly Color32 disabledColor = new Color32(166, 164, 145, 255);// A6A491
	#endregion

	// Use this for initialization
	protected virtual void Start () { }
	
	// Update is called once per frame
	protected virtual void Update () { }
	
	public void init() {
		_pressed = false;
		_activated = false;
		_collider = GetComponent<BoxCollider>();

		// The font size is captured only once. Later shrinking then always scales from the
		// designed size, not from an already reduced one.
		if(label != null && _fontSize == 0) _fontSize = label.fontSize;
		
		refresh();
		
		if(scaleFixed) {
			Vector3 p = transform.localPosition;
			// This keeps the button at the same fraction of the width. For example, x = 200 with
			// mWidth 640 and mScreenWidth 720 becomes 225.
			float m = p.x / ScreenManager.mWidth;
			p.x = ScreenManager.mScreenWidth * m;
			transform.localPosition = p;
		}

		// Si le son n'a pas été spécifié, on prend le son par défaut
		if(string.IsNullOrEmpty(clickSound) && ! (this is ButtonCheck)) clickSound = _defaultSound;
	}
	
	public void activate() { setActivated(true); }
	
	public void deactivate() { setActivated(false); }
	
	public void setActivated(bool active) {
		_activated = active;
	}

	public void OnClick() {
		if (handler != null) {
			handler.OnClick(this);
			// On joue le son du bouton s'il a été spécifié
			if(!string.IsNullOrEmpty(clickSound) && !muteSound) {
				SoundManager.Instance.PlaySound(clickSound);
			}
		}
	}
	
	public bool isPressed() {
		// The flag is consumed on read, so each press reports true exactly once.
		if(!_pressed) return false;
		_pressed = false;
		return true;
	}
	
	public void enable() { setEnabled(true); }
	public void disable() { setEnabled(false); }
	
	public void setEnabled(bool b) {
		enabled = b;

		// Unlike the other label helpers, this assumes label is not null.
		label.color = enabled ? enabledColor : disabledColor;
	}

	protected string text {
		set {
			if(label == null) return;
			// The designed font size is restored before new text is set, so an earlier shrink
			// doesn't carry over.
			label.fontSize = _fontSize;
			label.text = value;
		}
		get {
			if(label == null) return string.Empty;
			return label.text;
		}
	}
	
	protected virtual void refresh() { }
	
	public virtual void setLabel(string label) { }
	
	protected void resizeLabel(int width) {
		if(label == null) return;
		// The scale factor is the target width over the label's drawn width. For example, 448 /
		// (600 * 1) at font size 40 gives 29.
		float w = (width)/(label.width * label.transform.localScale.x);
		label.fontSize = (int)(_fontSize * w);
	}
	
	public bool resizeCollider(float w) {
		// This returns false when init hasn't cached a BoxCollider or the object has none.
		if(_collider == null) return false;
		Vector3 v = _collider.size;
		v.x = w;
		_collider.size = v;
		return true;
	}

}
