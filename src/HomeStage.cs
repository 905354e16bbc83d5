/*
 * Runs the main menu. It lays out buttons for the Amazon build or for the screen width, and signs
 * into game services on first launch. On the first start it fades in from white with a promo; on
 * later returns it fades in from black. Clicks start the loading stage, open external features
 * through PluginScript, or open a social dialog over a half-dimmed fader. The Google Play button
 * sprite follows the sign-in state; it is refreshed on enable, on each activate and after connect
 * or disconnect.
 */
using UnityEngine;

public class HomeStage : Stages, MenuButton.ButtonEvent
{
    public GameObject logo;
    public DialogBox dial;
    public SocialConnect social;

    public UISprite gameCenter;
    public SocialConnect socialConnect;

    public override void Awake()
    {
        // On Amazon, the logo drops by 25, the first button drops by 50, and the second button is
        // hidden.
        if (AndroidPlugin.Core.IsAmazon())
        {
            Vector3 pos = logo.transform.localPosition;
            pos.y -= 25f;
            logo.transform.localPosition = pos;
            pos = buttons[0].transform.localPosition;
            pos.y -= 50f;
            buttons[0].transform.localPosition = pos;
            buttons[1].gameObject.SetActive(false);
        }
    }

    public override void Start()
    {
        // Option buttons are repositioned before base.Start and rescaled after it, from the final
        // spacing of buttons 4 and 5.
        manageOptions();
        base.Start();
        rescaleOptions();

        // Automatic sign-in happens once; the flag is cleared before the login call.
        if (PrefManager.isFirstSignIn && !AndroidPlugin.Core.IsAmazon())
        {
            PrefManager.isFirstSignIn = false;
            PluginScript.Instance.GPGSLogin();
        }

        foreach (MenuButton button in buttons)
            if (button != null)
                button.handler = this;

        updateButtonsStrings("res_play", "res_moregames");

        // The first launch fades from white and shows the promo; later returns fade from black and
        // reinit StageManager.
        if (GameManager.startOnce)
        {
            GameManager.startOnce = false;
            fader.color = Color.white;
            fader.fade(1, 1, 0);
            show(1);
            SoundManager.Instance.PlayMusic("music_icecream_menu", 2);
            PluginScript.Instance.showPromo();
            AchievementsManager.refresh();
        }
        else
        {
            fader.color = Color.black;
            fader.fade(2, 1, 0);
            StageManager.Instance.reinit();
            StageManager.Instance.background.setColor(Background.BG_COLOR_YELLOW);
            show();
            SoundManager.Instance.PlayMusic("music_icecream_menu");
        }
        SocialConnect.Instance.refresh();
    }

    public override void Update()
    {
        base.Update();
        // Escape closes the dialog only while it is open and this stage's own input is off, as
        // showSocialDialBox leaves it.
        if (Input.GetKeyDown(KeyCode.Escape))
            if (dial.isVisible() && !_activated)
                closeDial();

        // Input is enabled once the fader has finished and its object is inactive.
        if (fader.isFinished() && !fader.gameObject.activeSelf)
            activate();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        _previousStage = StageManager.STAGE_QUIT;
        StageManager.Instance.background.jumpItems.play(false);
        // OnEnable runs before Start, so on first launch startOnce is still true here and the
        // items wait 3 s.
        StageManager.Instance.background.jumpItems.delay = GameManager.startOnce ? 3f : 1f;
        PluginScript.Instance.track("home/start");
        PluginScript.Instance.hidePub();
        updateSocialButton();
    }

    protected override void activate()
    {
        base.activate();
        this.updateSocialButton();
    }

    public void OnClick(MenuButton button)
    {
        switch (button.type)
        {
            case MenuButton.buttonType.HOME_PLAY:
                PluginScript.Instance.track("home/play");
                SoundManager.Instance.StopSoundFadeOut("music_icecream_menu", 0.75f);
                // Sets _nextStage to loading before hiding; the menu music fades out over 0.75 s.
                _nextStage = StageManager.LOADING;
                hide();
                fader.color = Color.black;
                fader.fade(2f, 0, 1);
                break;
            case MenuButton.buttonType.HOME_MOREGAME:
                PluginScript.Instance.track("home/moregames");
                PluginScript.Instance.showMoreGames();
                PluginScript.Instance.submitAchievement(2, 100);
                // The interstitial is shown at most once while StageManager's flag stays set.
                if (!StageManager.Instance.InterstitialShown)
                {
                    StageManager.Instance.InterstitialShown = true;
                    Interstial.Show();
                }
                break;
            case MenuButton.buttonType.HOME_GAMECENTER:
                showSocialDialBox();
                break;
            case MenuButton.buttonType.HOME_FACEBOOK:
                PluginScript.Instance.track("home/facebook");
                PluginScript.Instance.showFacebook("YOUR_FACEBOOK_PAGE_ID");
                PluginScript.Instance.submitAchievement(0, 100);
                break;
            case MenuButton.buttonType.HOME_SHARE:
                PluginScript.Instance.track("home/share");
                PluginScript.Instance.submitAchievement(1, 100);
                // %1s is replaced by the app name and %2s by a link.
                string body = TextManager.GetText("res_share").Replace("%1s", TextManager.GetText("app_name")).Replace("%2s", "http://goo.gl/z2n1kh");
                string name = TextManager.GetText("app_name");
                PluginScript.Instance.share(body, name, name, "m.gamestudio.example/IceCream/");
                break;
            case MenuButton.buttonType.HOME_SETTINGS:
                PluginScript.Instance.track("home/settings");
                _nextStage = StageManager.STAGE_SETTINGS;
                hide();
                break;
            case MenuButton.buttonType.HOME_NEWS_LETTER:
                Application.OpenURL("http://m.gamestudio.example/redir.aspx?quid=nl&os=Android&source=IceCream");
                break;
            case MenuButton.buttonType.DIALOGUE_CLOSE:
                closeDial();
                break;
            case MenuButton.buttonType.SOCIAL_CONNECT:
                // Toggles the connection: a signed-in player is logged out, otherwise a login
                // starts, and the sprite is refreshed either way.
                if (AndroidPlugin.GameServices.isSignedIn())
                {
                    PluginScript.Instance.GPGSLogout();
                    socialConnect.refresh(false);
                    updateSocialButton();
                }
                else
                {
                    PluginScript.Instance.GPGSLogin();
                    updateSocialButton();
                }
                break;

            case MenuButton.buttonType.SOCIAL_LEADERBOARD:
                PluginScript.Instance.showLeaderboards();
                PluginScript.Instance.track("home/leaderboard");
                break;
            case MenuButton.buttonType.SOCIAL_ACHIEVEMENT:
                PluginScript.Instance.showAchievements();
                PluginScript.Instance.track("home/achievements");
                break;
        }
    }

    public void updateSocialButton()
    {
        updateSocialButton(PluginScript.Instance.isSignedIn());
    }

    public void updateSocialButton(bool connected)
    {
        gameCenter.spriteName = "Bouton_Option_GooglePlay" + (connected ? "_On" : "_Off");
    }

    private void openDial()
    {
        fader.color = Color.black;
        fader.fade(4f, 0f, 0.5f);
        dial.type = DialogBox.TYPE_CLOSE;
        // Close-type dialog with a fixed height and empty texts; the social panel is shown with
        // it.
        dial.finalHeight = 640;
        dial.clearTexts();
        dial.show(0.2f);
        social.show(0.5f);
    }

    private void closeDial()
    {
        fader.fade(3f, 0.5f, 0f, 0.3f);
        dial.hide(0.2f);
        social.hide();
    }

    private void showSocialDialBox()
    {
        deactivate();
        openDial();
        socialConnect.refresh();
    }

    private void manageOptions()
    {
        if (AndroidPlugin.Core.IsAmazon())
        {
            Vector3 pos = buttons[2].transform.localPosition;
            buttons[2].gameObject.SetActive(false);
            buttons[3].gameObject.SetActive(false);
            // Example with mWidth 800: buttons 4 to 7 land at x -600, -200, 200 and 600, keeping
            // button 2's y and z.
            for (int i = 0; i < 4; i++)
            {
                pos.x = ((ScreenManager.mWidth / 2f) * (i + 0.5f)) - ScreenManager.mWidth;
                buttons[i + 4].transform.localPosition = pos;
            }
        }
    }

    private void rescaleOptions()
    {
        float width = buttons[3].GetComponent<UISprite>().width;
        float scale = buttons[3].transform.localScale.x;
        float mesure = buttons[5].transform.localPosition.x - buttons[4].transform.localPosition.x;

        float newScale;
        // Example: width 100, scale 0.7 and gap 100. 100 is not above 115 but is above 80.5, so
        // newScale is 100 / 1.15 / 100, about 0.87. A gap of 80.5 or less leaves the scales as
        // they are.
        if (mesure > width * 1.15f)
            newScale = 1f;
        else if (mesure > width * scale * 1.15f)
            newScale = mesure / 1.15f / width;
        else
            return;

        Vector3 newScaleV = new Vector3(newScale, newScale, newScale);
        // Applies to buttons 2 through 7, including any hidden on Amazon.
        for (int i = 2; i < 8; ++i)
            buttons[i].transform.localScale = newScaleV;
    }
}
