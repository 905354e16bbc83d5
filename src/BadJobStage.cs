/*
 * Shows the lost-day screen. On enable it sets a blue striped background and clears the black
 * fader. A button click or a back request records a choice and fades back to black. Update watches
 * the fader: it enables input once the fader is clear, and calls navigate once a fade to black
 * ends, which restarts the game stage or loads the Menus scene.
 */
using UnityEngine;

public class BadJobStage : Stages, MenuButton.ButtonEvent
{
    /// <summary>
    /// The choice made by the last click or back request; navigate reads it once the fade to black
    /// has finished.
    /// </summary>
    private MenuButton.buttonType _actionFrom;

    public override void Start()
    {
        refreshForAds();
        base.Start();

        title.setLabel(TextManager.GetText("res_badjob"));
        updateButtonsStrings("res_retry", "res_home");
        UIunify.unify(buttons);

        foreach (MenuButton button in buttons)
            if (button != null)
                button.handler = this;
    }

    public override void Update()
    {
        base.Update();
        // A finished fade at alpha 0 means the screen has been revealed, so input is enabled; any
        // other finished state is the exit fade.
        if (fader.isFinished())
            if (fader.alpha <= 0)
                activate();
            else
                navigate();
    }

    public override void OnEnable()
    {
        if (PluginScript.Instance != null) PluginScript.Instance.track("badjob/start");
        _previousStage = StageManager.STAGE_GAME;
        StageManager.Instance.background.type = Background.TYPE_STRIPS;
        StageManager.Instance.background.setColor(Background.BG_COLOR_BLUE);
        StageManager.Instance.background.jumpItems.hide();
        StageManager.Instance.background.show();
        show(0.5f);
        fader.color = Color.black;
        fader.hide();
    }

    public override void show()
    {
        show(false);
    }

    public override void hide()
    {
        // A back request is handled as if the home button had been pressed.
        _actionFrom = MenuButton.buttonType.BADJOB_HOME;
        base.hide();
        fader.color = Color.black;
        fader.show(1f);
    }

    public void OnClick(MenuButton button)
    {
        _actionFrom = button.type;
        base.hide();
        StageManager.Instance.background.jumpItems.stop();
        fader.color = Color.black;
        fader.show(1f);
    }

    public void navigate()
    {
        switch (_actionFrom)
        {
            case MenuButton.buttonType.BADJOB_RETRY:
            // Any button type other than home falls through to retrying the game.
            default:
                if (PluginScript.Instance != null) PluginScript.Instance.track("badjob/retry");
                StageManager.Instance.setStage(StageManager.STAGE_GAME);
                break;
            case MenuButton.buttonType.BADJOB_HOME:
                if (PluginScript.Instance != null) PluginScript.Instance.track("badjob/home");
                Application.LoadLevel("Menus");
                break;
        }
    }
}
