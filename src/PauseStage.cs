/*
 * Pause menu over the game: enabling it resets the backdrop to strips with the yellow pair and
 * fades in from black, then its buttons continue, retry, go home or open other games. Every button
 * but other games goes through buttonPress, which deactivates input and fades to black; Update
 * calls navigate once that fade ends, or activate once a fade to transparent ends. forcePause
 * opens the menu already active with no fade.
 */
using UnityEngine;

public class PauseStage : Stages, MenuButton.ButtonEvent {
	
	public GameStage game;
	
	public static bool forcePause = false;
	
	private MenuButton.buttonType _actionFrom;
	private bool _runOnce = true;

	#region Implementation of ButtonEvent
	
	void MenuButton.ButtonEvent.OnClick(MenuButton button) {
		if (button.type == MenuButton.buttonType.PAUSE_OTHERGAMES){
			// Other games stays on this stage; the interstitial appears only while StageManager's
			// InterstitialShown flag is still false, and the flag is set first.
			PluginScript.Instance.track("pause/othergames");
			PluginScript.Instance.showOtherGames();
			
			if (!StageManager.Instance.InterstitialShown)
			{
				StageManager.Instance.InterstitialShown = true;	
				Interstial.Show();
			}
		} else 
		buttonPress(button);
	}
	
	#endregion

	#region Callbacks

	public override void Awake() {
		base.Awake();
		// When IsAmazon is true, buttons[3], the other-games entry, is made invisible and
		// unclickable.
		if (AndroidPlugin.Core.IsAmazon())
		{
			buttons[3].GetComponent<UISprite>().alpha = 0;
			buttons[3].GetComponent<BoxCollider>().enabled = false;
		}
	}

	public override void Start() {
		// Positions are shifted for ads before base.Start initializes the buttons and transitions.
		refreshForAds();
		
		base.Start();
		
		title.setLabel(TextManager.GetText("res_pause"));
		updateButtonsStrings(new string[] {"res_continue", "res_retry", "res_home", "res_othergames"});
		UIunify.unify(buttons);
		
		foreach (MenuButton button in buttons) {
			if(button == null) continue;
			button.handler = this;
		}
		
		// Unity runs OnEnable before the first Start, so a forced pause is activated in both and
		// cleared only here.
		if (forcePause){
			activate();
			forcePause = false;
		}
		_runOnce = false;
	}

	public override void Update() {
		base.Update();
		
		if (fader.isFinished()) {
			// Alpha 0 means the fade-in has ended and buttons become usable; any other finished
			// state is the black screen after a press, so the chosen action runs.
			if (fader.alpha <= 0) activate();
			else navigate();
		}
	}

	private void OnApplicationPause(bool paused) {
		if(!paused) SoundManager.Instance.Pause();
	}

	#endregion

	#region Public methods

	public override void OnEnable() {		
		if (PluginScript.Instance != null){
			PluginScript.Instance.track("pause/start");
		}
		
		_previousStage = StageManager.STAGE_GAME;
		StageManager.Instance.background.jumpItems.clear();
		StageManager.Instance.background.jumpItems.play(true);
		StageManager.Instance.background.type = Background.TYPE_STRIPS;
		StageManager.Instance.background.setColor(Background.BG_COLOR_YELLOW);
		StageManager.Instance.background.show();
		
		if (forcePause){
			fader.gameObject.SetActive(false);
			activate();
		}
		else{
			fader.color = Color.black;
			fader.hide(4f);
		}
		
		// While Start has not yet run, _runOnce keeps forcePause for Start to consume; on later
		// enables it is cleared right after use.
		forcePause = _runOnce && forcePause;
	}
	
	public override void hide() {
		// Hiding the pause menu, including through the back key, acts as a press on buttons[0],
		// continue.
		buttonPress(buttons[0]);
	}

	#endregion

	#region Private methods

	private void navigate() {
		switch (_actionFrom) {
		case MenuButton.buttonType.PAUSE_CONTINUE:
			StageManager.Instance.setStage(StageManager.STAGE_GAME);
			break;
		case MenuButton.buttonType.PAUSE_RETRY:
			game.init();
			StageManager.Instance.setStage(StageManager.STAGE_GAME);
			break;
		case MenuButton.buttonType.PAUSE_HOME:
			Application.LoadLevel ("Menus");
			break;
		}
	}

	private void buttonPress(MenuButton button) {
		deactivate();
		_actionFrom = button.type;
		fader.color = Color.black;
		// Continue passes 4 to fader.show while retry and home use its default.
		if (button.type == MenuButton.buttonType.PAUSE_CONTINUE) fader.show(4f);
		else fader.show();
	}

	#endregion
}
