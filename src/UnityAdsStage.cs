/*
 * Offer screen for a rewarded video with yes and no buttons, shown after half a second without a
 * background fade. A click or hide records the choice, runs the hide transitions and fades to
 * black; once the fader finishes opaque, navigate plays the video or opens STAGE_BADJOB, and
 * continueAds resumes the game only when the video finished.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsStage : Stages, MenuButton.ButtonEvent {
	
	#region Fields
	
	private MenuButton.buttonType _actionFrom;
	
	#endregion
	
	#region Implementation of ButtonEvent
	
	void MenuButton.ButtonEvent.OnClick(MenuButton button) {
		_actionFrom = button.type;		
		// base.hide is called so the clicked button's type is kept instead of being overwritten
		// with no by the override.
		base.hide();
		StageManager.Instance.background.jumpItems.stop();
		fader.color = Color.black;
		fader.show(1f);
	}
	
	#endregion
	
	#region Callbacks
	
	public override void Start() {
		base.refreshForAds();
		
		base.Start();
		
		title.setLabel(TextManager.GetText("res_badjob"));
		updateButtonsStrings(new string[] {"res_yes", "res_no"});
		UIunify.unify(buttons);
		
		foreach (MenuButton button in buttons) {
			if(button == null) continue;
			button.handler = this;
		}
	}
	
	public override void Update() {
		base.Update();
		
		if (fader.isFinished()) {
			if (fader.alpha <= 0) activate();
			else navigate();
		}
	}
	
	#endregion
	
	#region Public methods
	
	public override void OnEnable() {		
		if (PluginScript.Instance != null){
			PluginScript.Instance.track("UnityAds/start");
		}
		
		_previousStage = StageManager.STAGE_GAME;
		StageManager.Instance.background.type = Background.TYPE_STRIPS;
		StageManager.Instance.background.setColor(Background.BG_COLOR_BLUE);
		StageManager.Instance.background.jumpItems.hide();
		StageManager.Instance.background.show();
		
		// When the delay ends, Stages.Update calls the overridden show(), so the blue backdrop set
		// here is not faded.
		show(0.5f);
		
		fader.color = Color.black;
		fader.hide();
	}
	
	public override void show() {
		show(false);
	}
	
	public override void hide() {
		// Back and Escape reach this override, so leaving the screen that way counts as declining.
		_actionFrom = MenuButton.buttonType.UNITY_ADS_NO;
		base.hide();
		fader.color = Color.black;
		fader.show(1f);
	}
	
	#endregion
	
	#region Private methods
	
	public void navigate() {
		switch (_actionFrom) {
		case MenuButton.buttonType.UNITY_ADS_YES:
		// default shares the yes branch, so any type other than no, including NONE, plays the
		// video.
		default:
			PluginScript.Instance.track("UnityAds/Yes");
			
			ShowOptions options = new ShowOptions();
			// The result arrives later through continueAds, which picks the next stage.
			options.resultCallback = continueAds;
			Advertisement.Show("rewardedVideoZone", options);
			break;
		case MenuButton.buttonType.UNITY_ADS_NO:
			PluginScript.Instance.track("UnityAds/No");
			GameStage.unityAds = false;
			StageManager.Instance.setStage(StageManager.STAGE_BADJOB);
			break;
		}
	}
	
	public void continueAds(ShowResult result){
		switch(result){
		
		case ShowResult.Finished:
			PluginScript.Instance.track("UnityAds/finished");
			StageManager.Instance.setStage(StageManager.STAGE_GAME);
			break;
			
		case ShowResult.Skipped:
			PluginScript.Instance.track("UnityAds/skipped");
			// Skipped and failed both clear GameStage.unityAds and go to the bad-job stage, the
			// same as declining.
			GameStage.unityAds = false;
			StageManager.Instance.setStage(StageManager.STAGE_BADJOB);
			break;
			
		case ShowResult.Failed:
			PluginScript.Instance.track("UnityAds/failed");
			GameStage.unityAds = false;
			StageManager.Instance.setStage(StageManager.STAGE_BADJOB);
			break;
		}
	}
	
	#endregion
}
