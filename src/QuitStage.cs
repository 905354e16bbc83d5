/*
 * Quit-confirmation screen: yes fades the camera to black, fades out the menu music and sets
 * STAGE_QUIT as the stage to open after hiding; no returns home; other games stays and may show an
 * interstitial. Start moves the title and buttons to leave room for the square ad shown on enable,
 * and the base back handler also leads home because _previousStage is STAGE_HOME.
 */
using UnityEngine;

public class QuitStage : Stages, MenuButton.ButtonEvent {

	#region Implementation of ButtonEvent
	
	void MenuButton.ButtonEvent.OnClick(MenuButton button) {
		switch (button.type) {
		case MenuButton.buttonType.QUIT_YES:
			PluginScript.Instance.track("quit/yes");
			PluginScript.Instance.hidePub();
			// Stages.Update hands _nextStage to StageManager once the hide transition has
			// finished.
			_nextStage = StageManager.STAGE_QUIT;
			hide();
			fadeOut(1.2f);
			
			SoundManager.Instance.StopSoundFadeOut("music_icecream_menu", 0.75f);
			break;
		case MenuButton.buttonType.QUIT_NO:
			PluginScript.Instance.track("quit/no");
			_nextStage = StageManager.STAGE_HOME;
			hide();
			break;
		
		case MenuButton.buttonType.QUIT_OTHERGAMES:
			PluginScript.Instance.track("quit/othergames");
			if (!StageManager.Instance.InterstitialShown)
			{
				StageManager.Instance.InterstitialShown = true;	
				Interstial.Show();
			}
			PluginScript.Instance.showOtherGames();
			break;
		}
	}
	
	#endregion

	#region Callbacks

	public override void Awake() {
		base.Awake();
		// When IsAmazon is true, buttons[2], the other-games entry, is made invisible and
		// unclickable.
		if (AndroidPlugin.Core.IsAmazon())
		{
			buttons[2].GetComponent<UISprite>().alpha = 0;
			buttons[2].GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public override void Start() {
		refreshForAds();
		base.Start();
		
		foreach (MenuButton button in buttons) {
			if(button == null) continue;
			button.handler = this;
		}
			
		title.setLabel(TextManager.GetText("res_quit"));
		updateButtonsStrings(new string[] {"res_yes", "res_no", "res_othergames"});
		// Only the yes and no labels are unified; other games keeps its own.
		UIunify.unifyLabel(new MenuButton[] {buttons[0], buttons[1]});
		
		_previousStage = StageManager.STAGE_HOME;
		
		show();
	}

	public override void Update() {
		base.Update();
	}

	#endregion

	#region Public methods

	public override void OnEnable() {
		base.OnEnable();
		StageManager.Instance.background.jumpItems.stop();
		PluginScript.Instance.changeDefaultPub(1);
		PluginScript.Instance.showPub();
	}
	
	#endregion

	#region Private methods

	/// <summary>
	/// The objects argument is ignored here. The title drops by the full ad height, and each
	/// button's y is remapped to h - mHeight + (y / mHeight) * h, with h half of the height left
	/// after half the ad: height 960, ad 200, mHeight 480 give h 430, so y 240 becomes 165.
	/// </summary>
	protected override void refreshForAds(params GameObject[] objects) {
		float ratio;
		Vector3 localPosition = title.transform.localPosition;
		localPosition.y -= ScreenManager.adsSquareHeight;
		title.transform.localPosition = localPosition;
		
		float h = (ScreenManager.height - ScreenManager.adsSquareHeight / 2) / 2;
		float y = h - ScreenManager.mHeight;
		
		foreach (MenuButton button in buttons) {
			localPosition = button.transform.localPosition;
			ratio = localPosition.y / ScreenManager.mHeight;
			localPosition.y = y + ratio * h;
			button.transform.localPosition = localPosition;
		}
		
		// When the title's bottom edge sits below the first button's top edge, every button drops
		// by the overlap plus 10: title bottom 100 and button top 130 move all buttons down by 40.
		if (title.transform.localPosition.y - title.GetComponent<UISprite>().localSize.y / 2 < buttons[0].transform.localPosition.y + buttons[0].GetComponent<UISprite>().localSize.y / 2){
			var size = 10;
			var offset = Mathf.Abs(title.transform.localPosition.y - title.GetComponent<UISprite>().localSize.y / 2 - (buttons[0].transform.localPosition.y + buttons[0].GetComponent<UISprite>().localSize.y / 2)) + size;
			
			foreach (MenuButton button in buttons) {
				localPosition = button.transform.localPosition;
				localPosition.y -= offset;
				button.transform.localPosition = localPosition;
			}
			// If that drop pushes the third button's bottom edge below the screen bottom at
			// -height / 2, the button is made invisible and unclickable.
			if (buttons[2].transform.localPosition.y - buttons[2].GetComponent<UISprite>().localSize.y / 2 < -ScreenManager.height / 2){
				buttons[2].GetComponent<UISprite>().alpha = 0;
				buttons[2].GetComponent<BoxCollider>().enabled = false;
			}
		}
	}

	#endregion
}
