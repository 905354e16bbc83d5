/*
 * Shows the won-day screen. It removes the remove-ads button, shows how many days remain before
 * the next item, and waits for the player to continue or go home. Continuing may first open a
 * rate-the-app dialog behind a second fader, faderDial; when that fader finishes, Update either
 * enables input or moves on. Leaving fades the main fader to white when a new item is due, or to
 * black otherwise. Once the fader is opaque, navigate opens the new item stage, the game stage or
 * the Menus scene, based on _actionFrom.
 */
using UnityEngine;

public class GoodJobStage : Stages, MenuButton.ButtonEvent
{
    public ButtonBanner dayLeft;
    public DialogBox dial;
    public Fader faderDial;

    /// <summary>
    /// When true, the rate dialog opens on every continue and the preference checks are skipped.
    /// </summary>
    public bool forceASK4RATE = false;
    private MenuButton.buttonType _actionFrom;


    public override void Start()
    {
        hideRemoveAds();

        base.refreshForAds(dayLeft.gameObject, dial.gameObject);
        base.Start();

        title.setLabel(TextManager.GetText("res_goodjob"));
        
        
        updateButtonsStrings("res_continue", "res_home", "res_removeads");
        // Only the two visible buttons are unified; hideRemoveAds has hidden the third.
        UIunify.unify(buttons[0], buttons[1]);

        foreach (MenuButton button in buttons)
        {
            if (button != null)
            {
                button.handler = this;
            }
        }
    }

    public override void Update()
    {
        base.Update();
        if (fader.isFinished())
        {
            if (fader.alpha <= 0)
            {
                activate();
            }
            else if (fader.alpha >= 1f)
            {
                setToStart();
                navigate();
            }
        }

        // faderDial ends at 0 when the dialog closes with a new item due, which leads to
        // nextStage. It ends above 0 after opening (0.5), so the dialog buttons get input.
        if (faderDial.isFinished())
        {
            if (faderDial.alpha <= 0)
                nextStage();
            else
                activate();
        }
    }

    public override void OnEnable()
    {
        if (PluginScript.Instance != null) PluginScript.Instance.track("goodjob/start");

        _previousStage = StageManager.STAGE_GAME;
        StageManager.Instance.background.type = Background.TYPE_STRIPS;
        StageManager.Instance.background.setColor(Background.BG_COLOR_PINK);
        StageManager.Instance.background.jumpItems.clear();
        StageManager.Instance.background.jumpItems.play(false);
        StageManager.Instance.background.show();

        dayLeft.init();
        // The banner appears only while days remain before the next item, and %1s in its text is
        // replaced by that count.
        dayLeft.gameObject.SetActive(GameManager.nextItemDayLeft > 0);
        dayLeft.setLabel(TextManager.GetText("res_itemdayleft").Replace("%1s", GameManager.nextItemDayLeft.ToString()));
        dayLeft.show(0.6f);

        show(0.5f);
        faderDial.gameObject.SetActive(false);
        fader.color = Color.black;
        fader.hide();
    }

    private void hideRemoveAds()
    {
        Vector3 newPos;
        // Half the spacing of the first two buttons. Example: buttons at y -100 and -200 give a
        // step of -50, so they end at -150 and -250.
        float mesure = (buttons[1].transform.localPosition.y - buttons[0].transform.localPosition.y) / 2;
        for (int i = 0; i <= 1; ++i)
        {
            newPos = buttons[i].transform.localPosition; newPos.y += mesure; buttons[i].transform.localPosition = newPos;
        }
        buttons[2].gameObject.SetActive(false);
    }

    public override void show()
    {
        show(false);
    }

    public override void hide()
    {
        _actionFrom = MenuButton.buttonType.GOODJOB_CONTINUE;
        // A back request acts as continue but skips the rate check.
        nextStage();
    }

    public void nextStage()
    {
        // A white flash marks a new item; navigate then picks the new item stage.
        if (GameManager.hasNewItem())
        {
            fader.color = Color.white;
            fader.show();
            SoundManager.Instance.PlaySound("sfx_menu_wave");
        }
        else
        {
            base.hide();
            dayLeft.hide();
            fader.color = Color.black;
            fader.show(1f);
        }
    }

    public void OnClick(MenuButton button)
    {
        _actionFrom = button.type;
        switch (button.type)
        {
            case MenuButton.buttonType.GOODJOB_CONTINUE:
                if (PluginScript.Instance != null) PluginScript.Instance.track("goodjob/continue");
                deactivate();
                StageManager.Instance.background.jumpItems.stop();
                if (askForRate())
                {
                    showAsk4Rate();
                }
                else
                    nextStage();

                break;
            case MenuButton.buttonType.GOODJOB_HOME:
                if (PluginScript.Instance != null) PluginScript.Instance.track("goodjob/home");
                deactivate();
                base.hide();
                dayLeft.hide();
                fader.color = Color.black;
                fader.show(1f);
                break;
            case MenuButton.buttonType.GOODJOB_REMOVEADS:
                if (PluginScript.Instance != null)
                {
                    PluginScript.Instance.track("goodjob/removeads");
                    string sku = "com.renrivan.game.IceCream.RemoveAds";
                    sku = sku.ToLower();	
                    // The purchase tag is a fixed prefix followed by the lowercased sku.
                    string tag = "Purchase - " + sku;
                    PluginScript.Instance.showBuyFeature(sku, TextManager.GetText("res_removeads"), TextManager.GetText("res_removeads"), tag);
                }
                break;
            case MenuButton.buttonType.DIALOGUE_YES:
                if (PluginScript.Instance != null)
                {
                    PluginScript.Instance.track("goodjob/ask4rate/yes");
                    PluginScript.Instance.rate();
                }
                // Yes and stop both turn off future rate requests; no leaves them on, so the
                // dialog can come back after another interval.
                PrefManager.disableAsk4Rate();
                closeDial();
                break;
            case MenuButton.buttonType.DIALOGUE_NO:
                if (PluginScript.Instance != null)
                {
                    PluginScript.Instance.track("goodjob/ask4rate/no");
                }
                closeDial();
                break;
            case MenuButton.buttonType.DIALOGUE_ASK:
                if (PluginScript.Instance != null)
                {
                    PluginScript.Instance.track("goodjob/ask4rate/stop");
                }
                PrefManager.disableAsk4Rate();
                closeDial();
                break;
        }
    }

    public void navigate()
    {
        switch (_actionFrom)
        {
            case MenuButton.buttonType.GOODJOB_CONTINUE:
            default:
                if (GameManager.hasNewItem())
                    StageManager.Instance.setStage(StageManager.STAGE_NEWITEM);
                else
                    StageManager.Instance.setStage(StageManager.STAGE_GAME);
                break;
            case MenuButton.buttonType.GOODJOB_HOME:
                Application.LoadLevel("Menus");
                break;
        }
    }

    private bool askForRate()
    {
        if (forceASK4RATE) return true;
        if (!PrefManager.ask4RateEnabled) return false;
        // Example: last asked at game 3 with GAME_PER_ASK4RATE of 5, the dialog is offered again
        // from game 8 on.
        if (PrefManager.gameCount >= (PrefManager.lastAsk4RateGame + GameManager.GAME_PER_ASK4RATE)) return true;
        return false;
    }

    private void showAsk4Rate()
    {
        if (PluginScript.Instance != null)
        {
            PluginScript.Instance.track("goodjob/ask4rate");
        }
        // Recording the current game count restarts that interval.
        PrefManager.lastAsk4RateGame = PrefManager.gameCount;
        base.hide();
        dayLeft.hide();
        deactivate();
        openDial();
    }

    private void openDial()
    {
        faderDial.color = Color.black;
        // Dims the screen to half black behind the dialog.
        faderDial.fade(4f, 0f, 0.5f);
        dial.type = DialogBox.TYPE_ASK4RATE;
        dial.titleText = TextManager.GetText("res_ask4ratetitle");
        dial.contentText = TextManager.GetText("res_ask4rate").Replace("%1s", TextManager.GetText("app_name"));
        dial.show(0.2f);
    }

    private void closeDial()
    {
        // With a new item, the dim clears and faderDial reaching 0 calls nextStage. Otherwise both
        // faders go opaque, and the main fader finishing triggers navigate to the game stage.
        if (GameManager.hasNewItem())
            faderDial.fade(3f, 0.5f, 0f, 0.3f);
        else
        {
            fader.fade(2f, 0f, 1f, 0.3f);
            faderDial.fade(2f, 0.5f, 1f, 0.3f);
        }
        dial.hide(0.2f);
    }
}
