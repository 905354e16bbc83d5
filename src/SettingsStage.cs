/*
 * Settings menu: toggles the sound and music preferences, opens a shared dialog for the about text
 * or a reset prompt, starts purchase restoring, and returns home on back. _actionFrom records
 * which button opened the dialog so the dialog's close, valid, yes and no buttons know what to do,
 * and closeDial clears it to NONE. Update reactivates the buttons when the fader finishes and,
 * after a confirmed reset, chains a confirmation dialog. Start hides the restore button and closes
 * the gap it leaves before the shared layout setup runs.
 */
using UnityEngine;

public class SettingsStage : Stages, MenuButton.ButtonEvent {

	#region Fields
	
	public ButtonCheck soundCheck;
	public ButtonCheck musicCheck;
	
	public DialogBox dial;

	private string _changeLog;
	private MenuButton.buttonType _actionFrom;
	
	#endregion

	#region Implementation of ButtonEvent
	
	void MenuButton.ButtonEvent.OnClick(MenuButton button) {
		switch (button.type) {
		case MenuButton.buttonType.SETTINGS_SOUND:
			// toggle returns the new check state, which is saved straight into the preference.
			PrefManager.soundEnabled = soundCheck.toggle();
			SoundManager.Instance.PlaySound("sfx_menu_pause");
			break;
		case MenuButton.buttonType.SETTINGS_MUSIC:
			PrefManager.musicEnabled = musicCheck.toggle();
			if (PrefManager.musicEnabled){
				// The menu track is stopped first so turning music back on restarts it from the
				// beginning.
				SoundManager.Instance.StopSound("music_icecream_menu");
				SoundManager.Instance.PlayMusic("music_icecream_menu");
			}
			else{
				SoundManager.Instance.StopSoundFadeOut("music_icecream_menu", 0.25f);
			}
			break;
		case MenuButton.buttonType.SETTINGS_ABOUT:
			PluginScript.Instance.track("settings/about");
			// The changelog is loaded on first use and reused after that.
			if (string.IsNullOrEmpty(_changeLog)) _changeLog = getChangeLog();
			_actionFrom = button.type;
			dial.type = DialogBox.TYPE_ABOUT;
			dial.titleText = TextManager.GetText("res_about");
			dial.contentText = TextManager.GetText("about").Replace("%1s", _changeLog);
			openDial();
			break;
		case MenuButton.buttonType.SETTINGS_RESET:
			PluginScript.Instance.track("settings/reset");
			// Pads the day to two digits: 7 becomes "07" and 12 stays "12".
			string day = PrefManager.progressDay < 10 ? "0" : string.Empty;
			day += PrefManager.progressDay;
			_actionFrom = button.type;
			dial.type = DialogBox.TYPE_PROMPT;
			dial.titleText = TextManager.GetText("res_reset");
			dial.contentText = TextManager.GetText("res_resetask").Replace("%1d", day);
			openDial();
			break;
		case MenuButton.buttonType.SETTINGS_RESTORE:
			PluginScript.Instance.track("settings/restore");
			_actionFrom = button.type;
			// Restore runs at once with no dialog, though _actionFrom is still recorded.
			PluginScript.Instance.restorePurchases();
			break;
		case MenuButton.buttonType.BACK:
			_nextStage = StageManager.STAGE_HOME;
			deactivate();
			hide();
			break;
		case MenuButton.buttonType.DIALOGUE_CLOSE:
			closeDial();
			break;
		case MenuButton.buttonType.DIALOGUE_VALID:
			// For the about dialog, the valid button opens an external page and leaves the dialog
			// open.
			if (_actionFrom == MenuButton.buttonType.SETTINGS_ABOUT){
				Application.OpenURL("http://www.studio.example/privacypolicy/");
				break;
			}
			closeDial();
			break;
		case MenuButton.buttonType.DIALOGUE_YES:
			if (_actionFrom == MenuButton.buttonType.SETTINGS_RESET){
				PrefManager.resetGameData();
				CloudManager.Instance.resetCloud();
				PluginScript.Instance.track("settings/reset/yes");
				
				// After a reset the reset button is disabled and hasValid is set, so Update can
				// show the confirmation once the prompt has hidden.
				buttons[3].disable();
				dial.hasValid = true;
			}
			if (_actionFrom == MenuButton.buttonType.SETTINGS_RESTORE){
				PluginScript.Instance.restorePurchases();
				PluginScript.Instance.track("settings/restore/yes");
			}
			// dial.hide is used instead of closeDial, so _actionFrom and the dimmed fader remain,
			// and Update needs both to chain the confirmation dialog.
			dial.hide();
			break;
		case MenuButton.buttonType.DIALOGUE_NO:
			if (_actionFrom == MenuButton.buttonType.SETTINGS_RESET){
				dial.hasValid = false;
				PluginScript.Instance.track("settings/reset/no");
			}
			if (_actionFrom == MenuButton.buttonType.SETTINGS_RESTORE) PluginScript.Instance.track("settings/restore/no");
			closeDial();
			break;
		case MenuButton.buttonType.DIALOGUE_NEWS:
			PluginScript.Instance.showNews();
			break;
		}
	}
	
	#endregion

	#region Callbacks

	public override void Awake() {
		base.Awake();
		// When IsAmazon is true, buttons[10] is made invisible and unclickable.
		if (AndroidPlugin.Core.IsAmazon())
		{
			buttons[10].GetComponent<UISprite>().alpha = 0;
			buttons[10].GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public override void Start() {
		
		hideRestore();
		
		// The dialog is passed in so it is repositioned for ads along with the buttons.
		refreshForAds(dial.gameObject);
		
		base.Start();
		
		title.setLabel(TextManager.GetText("res_settings"));
		updateButtonsStrings(new string[] {"res_sound", "res_music", "res_about", "res_reset", "res_restore"});
		UIunify.unify(new MenuButton[] {buttons[0], buttons[1]});
		UIunify.unify(new MenuButton[] {buttons[2], buttons[3]});
		
		foreach (MenuButton button in buttons) {
			if(button == null) continue;
			button.handler = this;
		}
		
		show();
	}

	public override void Update() {
		base.Update();
 		
 		// Escape closes the dialog only while the buttons are deactivated; otherwise the base
 		// Update handles it as back.
 		if (Input.GetKeyDown(KeyCode.Escape) && dial.isVisible() && !_activated) {
 			closeDial();
 		}

		// Buttons are reactivated once the fader has finished and its object is inactive.
		if (fader.isFinished() && !fader.gameObject.activeSelf) activate();
		
		if (dial.isFinished()){
			if (!dial.isVisible() || dial.hasValid){
				// The confirmation appears only while the fader is still active and a dialog
				// action is pending; closeDial's NONE stops it from showing again.
				if (fader.gameObject.activeSelf && _actionFrom != MenuButton.buttonType.NONE){
					dial.type = DialogBox.TYPE_VALID;
					dial.titleText = string.Empty;
					dial.contentText = TextManager.GetText("res_resetconfirm");
					dial.show();
				}
			}
		}
	}
	
	#endregion

	#region Public methods

	public override void OnEnable() {
		PluginScript.Instance.track("settings/start");
		base.OnEnable();
		PluginScript.Instance.changeDefaultPub(0);
		PluginScript.Instance.showPub();
		
		_previousStage = StageManager.STAGE_HOME;
		StageManager.Instance.background.jumpItems.limited = true;
		soundCheck.initCheck(PrefManager.soundEnabled);
		musicCheck.initCheck(PrefManager.musicEnabled);
		// Reset can be pressed only when some day has been reached.
		buttons[3].setEnabled(PrefManager.progressDay > 0);
	}

	#endregion

	#region Private methods

	private void hideRestore() {
		// Half the spacing between buttons 2 and 3: y -100 and -220 give -60, so both shift by
		// -60.
		float sizeButton = (buttons[3].transform.localPosition.y - buttons[2].transform.localPosition.y) / 2;
		Vector3 pos;
		
		for (int i = 2; i <= 3; i++){
			pos = buttons[i].transform.localPosition;
			pos.y += sizeButton;
			buttons[i].transform.localPosition = pos;
		}
		
		buttons[4].gameObject.SetActive(false);
		// With button 4 disabled, Stages.Update waits on buttons[3]'s transition to finish the
		// show.
		lastTransitionIn = buttons[3].GetComponent<Transitions>();
	}

	private void openDial() {
		deactivate();
		// openDial and closeDial mirror each other: one fades the fader from 0 to 0.5, the other
		// from 0.5 back to 0.
		fader.fade(4f, 0, 0.5f);
		dial.show(0.2f);
	}

	private void closeDial() {
		_actionFrom = MenuButton.buttonType.NONE;
		fader.fade(3f, 0.5f, 0, 0.3f);
		dial.hide();
	}
	
	private string getChangeLog() {
		return Resources.Load("changelog/changelog_android").ToString();
	}
	
	#endregion
}
