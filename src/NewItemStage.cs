/*
 * Presents the item unlocked for the day. On enable it fills in the item and its name, unlocks the
 * achievement, starts a looping sound and fades in from white. Continue or back fades to black,
 * and Update then switches to the game stage.
 */
using UnityEngine;

public class NewItemStage : Stages, MenuButton.ButtonEvent
{
    public Part newItem;
    public ButtonBanner description;

    public int forceItem = 0;
    private Vector3 itemPos;

    public override void Awake()
    {
        // The start position is saved once so each showing puts the item back there.
        itemPos = newItem.transform.localPosition;
    }

    public override void Start()
    {
        base.refreshForAds();
        base.Start();

        title.setLabel(TextManager.GetText("res_newitem"));
        updateButtonsStrings("res_continue");
        foreach (MenuButton button in buttons)
            if (button != null)
                button.handler = this;
    }

    public override void Update()
    {
        base.Update();
        if (fader.isFinished())
            if (fader.alpha <= 0)
                activate();
            else
                StageManager.Instance.setStage(StageManager.STAGE_GAME);
    }

    public override void OnEnable()
    {
        if (PluginScript.Instance != null) PluginScript.Instance.track("newitem/start");

        _previousStage = StageManager.STAGE_GAME;
        StageManager.Instance.background.type = Background.TYPE_SHINNY;
        StageManager.Instance.background.setColor(Background.BG_COLOR_YELLOW);
        initItem();
        fader.color = Color.white;
        fader.hide(2f, 0.5f);
        SoundManager.Instance.PlaySoundFadeIn("loop_ingame_newingredient", 1f);
        base.OnEnable();
    }

    public void OnClick(MenuButton button)
    {
        switch (button.type)
        {
            case MenuButton.buttonType.NEWITEM_CONTINUE:
                nextStage();
                break;
        }
    }

    public override void hide()
    {
        nextStage();
    }

    private void nextStage()
    {
        fader.color = Color.black;
        fader.show();
        SoundManager.Instance.StopSoundFadeOut("loop_ingame_newingredient", 0.75f);
    }

    private void initItem()
    {
        newItem.transform.localPosition = itemPos;
        // A non-zero forceItem overrides the day's item.
        int resId = forceItem != 0 ? forceItem : GameManager.dailyItem;
        description.setLabel(Item.getItemName(resId));
        newItem.set(-1, resId);
        AchievementsManager.unlockItem(resId);

        if (PluginScript.Instance != null) PluginScript.Instance.track("newitem/item_" + resId);
    }
}
