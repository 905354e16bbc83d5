/*
 * Base class for menu screens: a small state machine plays show and hide transitions, activates
 * the buttons once showing ends, and asks StageManager to switch to _nextStage once hiding ends.
 * Start sets up screen metrics, the title, buttons and transitions, and rescales the UI;
 * subclasses shift their layout with refreshForAds before calling base.Start. Escape while active
 * runs backButton, which quits the app or hides toward _previousStage. fade drives a separate
 * black camera overlay.
 */
using UnityEngine;

public class Stages : MonoBehaviour {
	
	#region Fields

	protected const int STATE_NONE = 0;
	protected const int STATE_SHOW = 1;
	protected const int STATE_HIDE = 2;
	
	public Camera cam;
	public TitleLabel title;
	public Fader fader;
	public MenuButton[] buttons;
	public Transitions[] transitions;
	public Transitions lastTransitionIn;
	public Transitions lastTransitionOut;
	public GameObject[] objectsToResize;
	
	/// <summary>
	/// Only while this is true does Escape reach backButton, and activate and deactivate keep every
	/// button's state in step with it.
	/// </summary>
	protected bool _activated;
	protected bool _started;
	protected int _state;
	protected int _previousStage;
	protected int _nextStage;
	protected float _delay;
	
	public bool zalriviaIsOpen;
	
	#endregion

	#region Callbacks

	public virtual void Awake() {
		
	}

	public virtual void Start() {
		ScreenManager.init();
		
		if (title != null) title.init();
		foreach (MenuButton button in buttons) {
			if(button == null) continue;
			button.init();
		}
		
		foreach (Transitions transition in transitions) {
			if(transition == null) continue;
			transition.init();
		}

		rescaleUI();
		setToStart();
		
		_started = true;
	}
	
	public virtual void OnEnable() {
		_state = STATE_NONE;
		// On the first enable Start has not run yet, so the show is left to subclasses' Start;
		// later enables replay it.
		if (_started) show();
	}
	
	#endregion

	#region ZALRIVIACallbacks
	
	private bool needPub;
	
	private void ZALRIVIAListOpen(){
		// Records whether the ad banner was visible so closing the list restores it.
		needPub = PluginScript.Instance.pubShown;
		PluginScript.Instance.hidePub();
		zalriviaIsOpen = true;
	}
	
	private void ZALRIVIAListClose(){
		if (needPub){
			PluginScript.Instance.showPub();
		}
		zalriviaIsOpen = false;
	}

	#endregion
	
	#region Update handler
	
	public virtual void Update() {
		if (_activated){
			// While the list is open, Escape is ignored and the transition handling below is
			// skipped for this frame.
			if (zalriviaIsOpen)
				return;
			if (Input.GetKeyDown(KeyCode.Escape)) {
				backButton();
			}
		}
		if (_state == STATE_NONE) return;

		if (_state == STATE_SHOW) {
			// Delayed show counts down, then calls the virtual show(), so an override such as
			// UnityAdsStage's decides the background fade.
			if (_delay > 0) {
				_delay -= Time.deltaTime;
				if (_delay < 0) {
					_delay = 0;
					show();
				}
				return;
			}
			// A null lastTransitionIn ends the show at once; every transition is snapped to its
			// final pose before the buttons are activated.
			if (lastTransitionIn == null || lastTransitionIn.isFinished()) {
				_state = STATE_NONE;
				foreach (Transitions transition in transitions) {
					if(transition == null) continue;
					transition.setToFinal();
				}
				activate();
				return;
			}
		}

		if (_state == STATE_HIDE) {
			if (_delay > 0) {
				_delay -= Time.deltaTime;
				if (_delay < 0) {
					_delay = 0;
					hide();
				}
				return;
			}
			
			// Switching stage needs lastTransitionOut set; with it null the state stays at hide
			// and StageManager is not called.
			if (lastTransitionOut != null && lastTransitionOut.isFinished()) {
				_state = STATE_NONE;
				foreach (Transitions transition in transitions) {
					if(transition == null) continue;
					transition.setToStart();
				}
				StageManager.Instance.setStage(_nextStage);
				return;
			}
		}

	}

	#endregion
	
	#region Protected methods

	protected void updateButtonsStrings(params string[] strings) {
		for (int i = 0; i < strings.Length; i++) {
			// Strings map to buttons by index, so there may be no more strings than buttons; an
			// empty string keeps that button's label.
			if(strings[i] == string.Empty) continue;
			buttons[i].setLabel(TextManager.GetText(strings[i]));
		}
	}

	protected virtual void activate() {
		_activated = true;
		foreach (MenuButton button in buttons) {
			if(button == null) continue;
			button.setActivated(true);
		}
	}

	protected virtual void deactivate() {
		_activated = false;
		foreach (MenuButton button in buttons) {
			if(button == null) continue;
			button.setActivated(false);
		}
	}

	private void rescaleUI() {
		// In forced mode the whole stage uses scaleForced, listed objects scaleMiddle, and the
		// background's bubbles and jump items scaleForced too.
		if (ScreenManager.forceResize) {
			transform.localScale = ScreenManager.scaleForced;
			foreach (GameObject resizable in objectsToResize) {
				resizable.transform.localScale = ScreenManager.scaleMiddle;
			}
			
			StageManager.Instance.background.transform.localScale = ScreenManager.scale;
			StageManager.Instance.background.bubbles.transform.localScale = ScreenManager.scaleForced;
			StageManager.Instance.background.jumpItems.transform.localScale = ScreenManager.scaleForced;
		}
		else {
			foreach (GameObject resizable in objectsToResize) {
				resizable.transform.localScale = ScreenManager.scale;
			}
			
			StageManager.Instance.background.transform.localScale = ScreenManager.scale;
		}
	}
	
	protected virtual void refreshForAds(params GameObject[] objects) {
		float ratio;
		// Each ad-reactive button and extra object's y is remapped to h - mHeight + (y / mHeight)
		// * h: height 960, banner 100 and mHeight 480 give h 430, so y 480 becomes 380 while -480
		// stays -480.
		float h = (ScreenManager.height - ScreenManager.adsBannerHeight) / 2;
		float y = h - ScreenManager.mHeight;
		
		if (title != null) {
			Vector3 localPosition = title.transform.localPosition;
			localPosition.y -= ScreenManager.adsBannerHeight;
			title.transform.localPosition = localPosition;
		}
		
		foreach (MenuButton button in buttons) {
			if(button == null || !button.adsReactif) continue;
			Vector3 localPosition = button.transform.localPosition;
			ratio = localPosition.y / ScreenManager.mHeight;
			localPosition.y = y + ratio * h;
			button.transform.localPosition = localPosition;
		}
		
		foreach (GameObject go in objects) {
			Vector3 localPosition = go.transform.localPosition;
			ratio = localPosition.y / ScreenManager.mHeight;
			localPosition.y = y + ratio * h;
			go.transform.localPosition = localPosition;
		}
	}

	protected virtual void backButton() {
		deactivate();
		
		// A stage whose previous stage is the quit stage exits the app instead of hiding.
		if (_previousStage == StageManager.STAGE_QUIT) {
			Application.Quit();
		}
		else {
			_nextStage = _previousStage;
			hide();
		}
	}

	#endregion

	#region Public methods

	public void setToStart() {
		foreach (Transitions transition in transitions) {
			if(transition == null) continue;
			transition.setToStart();
		}
	}

	public void show(float delay) {
		_state = STATE_SHOW;
		_delay = delay;
	}

	public virtual void show() {
		show(true);
	}

	public void show(bool bg) {
		_state = STATE_SHOW;
		foreach (Transitions transition in transitions) {
			if(transition == null) continue;
			transition.show();
		}
				
		if (bg) {
			// The current stage number doubles as the backdrop color index.
			StageManager.Instance.background.fadeToStage(StageManager.currentStage);
		}
	}

	public void hide(float delay) {
		_state = STATE_HIDE;
		_delay = delay;
	}
	
	/// <summary>
	/// Unlike show, hiding never changes the background.
	/// </summary>
	public virtual void hide() {
		_state = STATE_HIDE;
		
		foreach (Transitions transition in transitions) {
			if(transition == null) continue;
			transition.hide();
		}
	}
	
	public void fadeIn() {
		fade(1, 1, 0);
	}

	public void fadeIn(float duration) {
		fade(duration, 1, 0);
	}

	public void fadeOut() {
		fade(1, 0, 1);
	}

	public void fadeOut(float duration) {
		fade(duration, 0, 1);
	}
	
	public void fade(float duration, float from, float to) {
		
		// The overlay is set to alpha from, then fades to alpha to over duration seconds, so
		// fadeIn clears black to transparent.
		cam.GetComponent<CameraFade>().SetScreenOverlayColor(new Color(0, 0, 0, from));
		cam.GetComponent<CameraFade>().StartFade(new Color(0, 0, 0, to), duration);
	}
	#endregion
}
