/*
 * Runs one day of the ice-cream game. init resets counters and panels and shows the day message,
 * and after a 3.5 s delay Update starts play. Each frame, Update checks the parts, command and
 * timer panels and counts each served or missed order until GameManager reports none left;
 * finishGame then shows the result and fades to black. The same _delayS countdown then sends the
 * player to the good or bad job stage, or, on a loss with an ad ready and none watched yet, to the
 * ad stage. The static paused and unityAds flags outlive the stage switch, so OnEnable knows to
 * fade back in and resume rather than start over.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class GameStage : Stages, MenuButton.ButtonEvent
{
    public static bool activated;
    public static bool paused;
    public static bool unityAds;
    public static bool watchedAds;

    public ItemsPanel items;
    public PartsPanel parts;
    public CommandPanel command;
    public CounterPanel counter;
    public MessageGame message;
    public BuddyContener buddy;

    private bool _running;
    private bool _ending;
    private bool _winGame;
    private bool _takeScreen;
    /// <summary>
    /// Countdown in seconds. When it reaches zero, the fader's state picks the next step: a clear
    /// fader means the opening delay ended, and an opaque one means the end-of-day delay ended.
    /// </summary>
    private float _delayS;

    private float _startTime;
    private float _pauseTime;
    private float _totalPause;

    private bool _runOnce = true;

    public override void Start()
    {
        refreshForAds();
        base.Start();

        foreach (MenuButton button in buttons)
            if (button != null)
                button.handler = this;

        init();
        InitUnityAds(false);
    }

    public override void OnEnable()
    {
        if (PluginScript.Instance != null) PluginScript.Instance.track("game/start");

        StageManager.Instance.background.hide();

        // OnEnable runs before Start on the first enable, so this first pass skips the init that
        // Start already performs.
        if (_runOnce)
            _runOnce = false;
        else if (paused)
        {
            fader.color = Color.black;
            fader.hide(4f);
        }
        else if (unityAds)
        {
            fader.color = Color.black;
            fader.hide(4f);
        }
        else
            init();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Sending the app to the background uses the forced pause, which skips the fade and goes
        // straight to the pause stage.
        if (pauseStatus)
            pauseGame(true);
    }

    public override void Update()
    {
        base.Update();

        if (_delayS > 0)
        {
            _delayS -= Time.deltaTime;
            if (_delayS <= 0)
            {
                _delayS = 0;
                if (fader.alpha < 1)
                    startGame();
                else if (!_winGame && !watchedAds && Advertisement.IsReady())
                    unityAds = true;
                else
                    endGame();
            }
        }

        if (unityAds && fader.isFinished())
        {
            // The ad and pause flows both fade to black before switching stage; when this stage is
            // re-enabled the fader fades out, and reaching clear resumes play.
            if (fader.alpha >= 1)
                StageManager.Instance.setStage(StageManager.STAGE_UNITYADS);
            else
                resumeUnityAds();
        }

        if (paused && fader.isFinished())
            {
                if (fader.alpha >= 1)
                    StageManager.Instance.setStage(StageManager.STAGE_PAUSE);
                else
                    resumeGame();
            }

        // A completed order stops item input, validates the command and counts it as sent.
        if (parts.isCompleted())
        {
            activated = false;
            items.deactivate();
            command.validate();
            buddy.hide(0.5f);
            commandValidated();
            SoundManager.Instance.StopSound("sfx_ingame_timer");
        }

        if (command.isFinished())
        {
            if (command.isVisible())
            {
                activated = true;
                items.activate();
                if (TutoManager.showTuto())
                    parts.tutoHand.showAt(IceCreamManager.currentItem);
            }
            else if (command.isCanceled() && parts.parts.Count == 0)
                showNewCommand();
        }

        // When the timer runs out, the order counts as a miss and the parts in progress are thrown
        // away.
        if (command.isTimerEnded())
        {
            activated = false;
            items.deactivate();
            command.invalidate();
            parts.trashByCancel();
            buddy.hide();
            SoundManager.Instance.PlaySound("sfx_ingame_bell");
            SoundManager.Instance.PlaySound("sfx_ingame_wrong", 0.25f);
            commandMissed();
        }


        if (parts.isValidated())
            showNewCommand();


    }

    void LateUpdate()
    {
        // Commits the cloud snapshot every frame, after all Update work has run.
        CloudManager.Instance.commitSnapshot();
    }

    public void init()
    {
        _running = false;
        _ending = false;
        paused = false;
        _winGame = false;
        unityAds = false;
        watchedAds = false;

        _startTime = 0;
        _pauseTime = 0;
        _totalPause = 0;

        // Going back from this stage leads to the pause stage.
        _previousStage = StageManager.STAGE_PAUSE;
        fader.color = Color.black;
        fader.fade(2f, 1f, 0f, 2f);
        GameManager.init();
        ItemsManager.init();
        GameManager.initDifficulty();
        items.init();
        parts.init();
        command.init();
        counter.refresh();
        buddy.init();
        if (GameManager.currentDay == 0)
            message.initMessage(TextManager.GetText("res_message_training"));
        else
            message.initDay();
        message.show(1f);
        // Update counts down these 3.5 s and then checks the opening fade to start play.
        _delayS = 3.5f;

        SoundManager.Instance.PlayMusic("music_icecream_ingame", 1.2f);

        if (PluginScript.Instance != null)
        {
            PluginScript.Instance.changeDefaultPub(0);
            PluginScript.Instance.showPub();
            PluginScript.Instance.track("game/" + GameManager.currentDay);
        }
    }

    protected override void backButton()
    {
        pauseGame();
    }

    private void startGame()
    {
        _running = true;
        activate();
        showNewCommand();
        _startTime = Time.time;
    }

    private void pauseGame()
    {
        pauseGame(false);
    }

    /// <summary>
    /// forceNext is true when the app loses focus: it skips the fade and the sounds and switches to
    /// the pause stage at once.
    /// </summary>
    private void pauseGame(bool forceNext)
    {
        deactivate();
        items.deactivate();
        command.pauseTimer();
        paused = true;
        PauseStage.forcePause = forceNext;
        if (!forceNext)
        {
            fader.color = Color.black;
            fader.show(4f);

            SoundManager.Instance.Pause();
            SoundManager.Instance.PlaySound("sfx_menu_pause");
        }
        else
            StageManager.Instance.setStage(StageManager.STAGE_PAUSE);
        // Pause start time; resumeGame adds the elapsed span to _totalPause.
        _pauseTime = Time.time;
    }

    private void resumeGame()
    {
        // Example: paused at 50 s and resumed at 62 s adds 12 s.
        _totalPause += Time.time - _pauseTime;
        activate();
        items.activate();
        command.resumeTimer();
        paused = false;
        SoundManager.Instance.Resume();
    }

    /// <summary>
    /// Moves the counter down by the banner height and shifts the command panel's anchor by half of
    /// it.
    /// </summary>
    protected override void refreshForAds(params GameObject[] objects)
    {
        ScreenManager.init();
        Vector3 newPos = counter.transform.localPosition;
        newPos.y -= ScreenManager.adsBannerHeight;
        counter.transform.localPosition = newPos;
        command.GetComponent<UIAnchor>().pixelOffset.y -= (ScreenManager.adsBannerHeight / 2f);
    }

    public void commandValidated()
    {
        GameManager.orderSended = GameManager.orderSended + 1;
        counter.refresh();
        // When no sends are left, the run stops as a win, and the next showNewCommand calls
        // finishGame.
        if (!GameManager.sendLeft())
        {
            _running = false;
            _winGame = true;
        }
    }

    public void commandMissed()
    {
        GameManager.orderMissed = GameManager.orderMissed + 1;
        counter.refresh();
        // When no misses are left, the run stops as a loss, and the next showNewCommand calls
        // finishGame.
        if (!GameManager.missLeft())
        {
            _running = false;
            _winGame = false;
        }
    }

    private void showNewCommand()
    {
        parts.clear();
        parts.init();
        // Once _running is false, the next request for a command ends the day instead.
        if (_running)
        {
            buddy.show();
            command.newCommand();
        }
        else
            finishGame();
    }

    private void finishGame()
    {
        // Guard so the ending runs once; resumeUnityAds clears it.
        if (_ending) return;
        _ending = true;

        // Play time excludes pauses: a start at 10 s, now at 100 s and 15 s paused give 75 s.
        float gameTime = Time.time - (_startTime + _totalPause);
        PrefManager.addGameTime(gameTime);
        deactivate();
        PrefManager.addGameCount();
        if (_winGame)
        {
            _takeScreen = true;

            if (GameManager.currentDay > 0)
            {
                AchievementsManager.endOftheDay(GameManager.currentDay);
                if (GameManager.orderMissed == 0)
                    AchievementsManager.anotherPerfectDay();
            }

            if (PluginScript.Instance != null)
            {
                // The submitted score is the day number plus one, so training day 0 counts as 1.
                PluginScript.Instance.submitScore(0, GameManager.currentDay + 1);
            }

            string text;
            if (GameManager.currentDay == 0)
                text = TextManager.GetText("res_message_trainingfinish");
            else
                text = TextManager.GetText("res_message_dayend");

            message.initMessage(text);
            GameManager.nextDay();
            StartCoroutine(playSound("sfx_ingame_jinglevictory", 0.75f));
        }
        else
        {
            message.initError(TextManager.GetText("res_message_badday"));
            StartCoroutine(playSound("sfx_jingle_defeat", 0.75f));
        }
        message.show(0.5f);

        // Fades to black; with _delayS set to 3 s, Update later sees an opaque fader and chooses
        // between the ad offer and endGame.
        fader.fade(2f, 0f, 1f, 1.5f);
        SoundManager.Instance.StopSoundFadeOut("music_icecream_ingame", 1f);

        _delayS = 3.0f;
    }


    private void endGame()
    {
        if (_winGame)
            StageManager.Instance.setStage(StageManager.STAGE_GOODJOB);
        else
            StageManager.Instance.setStage(StageManager.STAGE_BADJOB);
    }

    private IEnumerator playSound(string name, float delay)
    {
        yield return new WaitForSeconds(delay);
        SoundManager.Instance.PlayMusic(name);
    }

    private void resumeUnityAds()
    {
        activate();
        items.activate();
        _running = true;
        _ending = false;
        watchedAds = true;
        // Takes back one miss and sets _running, so showNewCommand deals a new order instead of
        // finishing; _ending is cleared so the day can end again later.
        GameManager.orderMissed--;
        counter.refresh();
        showNewCommand();
        unityAds = false;
        SoundManager.Instance.PlayMusic("music_icecream_ingame", 1.2f);
    }

    /// <summary>
    /// Unity Ads is initialized only where the platform supports it; test selects test mode.
    /// </summary>
    private void InitUnityAds(bool test)
    {
        if (!Advertisement.isSupported)
            return;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", test);
    }

    void MenuButton.ButtonEvent.OnClick(MenuButton button)
    {
            // Only the pause button is handled here.
            switch (button.type)
            {
                case MenuButton.buttonType.GAME_PAUSE:
                    pauseGame();
                    break;
            }
    }
}
