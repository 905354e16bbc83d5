/*
 * The customer's order at the top of the screen. newCommand takes the next order (the training
 * list on day 0, else a generated one), hands it to IceCreamManager and draws it as a stack of
 * parts that grows in. Once shown, the order opens to the player and, on timed days, its timer
 * runs. validate (served) and invalidate (missed) stop the timer and shrink the order away.
 * isFinished reports the end of each show or hide once.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandPanel : MonoBehaviour
{
    //--------------------------------------------------------------------------
    // CONSTANTS
    //--------------------------------------------------------------------------

    const float SPEED_SHOW   = 3;      // vitesse d'apparition de la commande
    /// <summary>
    /// The hide drains _f from 1 at 4 per second, so the shrink lasts 0.25 s; the grow-in, at 3 per
    /// second, lasts about 0.33 s.
    /// </summary>
    const float SPEED_HIDE   = 4;      // vitesse de disparition
    const float SCALE        = 0.5f;   // taille de la commande par rapport au comptoir
    /// <summary>
    /// validate counts an order as served on the edge only while the timer still runs with under 1
    /// s left, e.g. 0.8 s.
    /// </summary>
    const float ON_EDGE      = 1;      // commande servie de justesse (secondes restantes)
    /// <summary>
    /// The warning plays once per order: _sound blocks a repeat and shown clears it.
    /// </summary>
    const float TIMER_SOUND  = 3;      // le son du timer démarre à 3 secondes de la fin
    /// <summary>
    /// Part i of the order draws at depth 10 + 4i, so three parts sit at 10, 14 and 18.
    /// </summary>
    const int   DEPTH        = 10;

    /// <summary>
    /// STATE_NONE means no show or hide animation is running.
    /// </summary>
    const int   STATE_NONE   = 0;
    const int   STATE_SHOW   = 1;
    const int   STATE_HIDE   = 2;

    //--------------------------------------------------------------------------
    // VARIABLES
    //--------------------------------------------------------------------------

    public GameObject   partPrefab;
    public GameObject   contener;
    public UILabel      timer;

    /// <summary>
    /// The order's drawn parts; clearParts destroys their objects, at the end of a hide or from
    /// init.
    /// </summary>
    List<Part>      _parts = new List<Part>();

    int             _state;
    /// <summary>
    /// Progress shared by both animations: the show raises it from 0 to 1, the hide lowers it from
    /// 1 to 0.
    /// </summary>
    float           _f;
    bool            _visible;
    /// <summary>
    /// One-shot flag, raised at the end of a show and at the end of a hide and consumed by
    /// isFinished; hide clears it, so an unread end-of-show report is dropped.
    /// </summary>
    bool            _finished;
    /// <summary>
    /// Raised only by invalidate and cleared only by init, so it stays readable until the next
    /// order.
    /// </summary>
    bool            _canceled;

    // timer
    bool            _running;
    bool            _paused;
    /// <summary>
    /// One-shot flag consumed by isTimerEnded; stopTimer clears it.
    /// </summary>
    bool            _ended;
    bool            _sound;
    /// <summary>
    /// Seconds left on the order.
    /// </summary>
    float           _time;

    //--------------------------------------------------------------------------
    // UPDATE
    //--------------------------------------------------------------------------

    void Update()
    {
        if(_state == STATE_SHOW)
        {
            _f += SPEED_SHOW * Time.deltaTime;
            if(_f >= 1)
            {
                _f = 1;
                _state = STATE_NONE;
                shown();
            }
            // easeOutBack overshoots 1 near the end, and Lerp.transition doesn't clamp, so the
            // order briefly grows past half size before settling at 0.5.
            contener.transform.localScale = Lerp.transition(Vector3.zero, Vector3.one * SCALE, Easing.easeOutBack(_f));
        }
        else if(_state == STATE_HIDE)
        {
            _f -= SPEED_HIDE * Time.deltaTime;
            if(_f <= 0)
            {
                _f = 0;
                _state = STATE_NONE;
                _finished = true;
                // The parts are destroyed only once the shrink is over.
                clearParts();
            }
            contener.transform.localScale = Lerp.transition(Vector3.zero, Vector3.one * SCALE, Easing.easeInSine(_f));
        }

        // The countdown runs apart from the animations, so it keeps going during a hide until
        // stopTimer.
        if(_running && !_paused)
        {
            _time -= Time.deltaTime;

            if(_time <= TIMER_SOUND && !_sound)
            {
                _sound = true;
                SoundManager.Instance.PlaySound("sfx_ingame_timer");
            }

            if(_time <= 0)
            {
                // Clamping to 0 makes the label read 0, and _ended is raised once.
                _time = 0;
                _running = false;
                _ended = true;
            }
            // Rounding up shows 3 for 2.3 s left, so the label reads 0 only when time is out.
            timer.text = Mathf.CeilToInt(_time).ToString();
        }
    }

    //--------------------------------------------------------------------------
    // INIT
    //--------------------------------------------------------------------------

    public void init()
    {
        clearParts();
        contener.transform.localScale = Vector3.zero;
        stopTimer();

        _state    = STATE_NONE;
        _visible  = false;
        _finished = false;
        _canceled = false;
    }

    public void newCommand()
    {
        // Starting an order resets the panel, destroying the previous parts at once even if their
        // hide is unfinished.
        init();

        List<int> order;
        if(GameManager.gameMode == GameManager.MODE_TRAINING)
        {
            // In training, the count of orders sent picks the next order of the tutorial list.
            order = TutoManager.getOrder(GameManager.orderSended);
        }
        else
        {
            order = IceCreamGenerator.generate();
        }

        // valid stays false through the grow-in; shown sets it true. The command is a copy of the
        // list.
        IceCreamManager.valid     = false;
        IceCreamManager.validated = false;
        IceCreamManager.command   = new List<int>(order);
        IceCreamManager.refreshCommand();
        IceCreamManager.clear();

        // on empile les éléments de la commande
        int y = 0;
        for(int i = 0; i < order.Count; i++)
        {
            GameObject go = GameObject.Instantiate(partPrefab) as GameObject;
            go.transform.parent = contener.transform;
            go.transform.localScale = Vector3.one;

            Part part = go.GetComponent<Part>();
            part.type = ItemsManager.getType(order[i]);
            part.set(i, order[i]);
            part.depth = DEPTH + i * 4;
            part.placeCommandPart(y);
            // Each part rises by a third of the one below it, in integer steps: heights 100 and 60
            // put the parts at y 0, 33 and 53.
            y += part.height / 3;

            _parts.Add(part);
        }

        _f = 0;
        _state = STATE_SHOW;
    }

    void shown()
    {
        _visible  = true;
        _finished = true;
        IceCreamManager.valid = true;

        if(GameManager.orderTimed)
        {
            // The time allowed depends on the length of the command.
            _time    = GameManager.getCommandTime(IceCreamManager.CommandLength);
            _running = true;
            _paused  = false;
            _sound   = false;
            timer.text = Mathf.CeilToInt(_time).ToString();
            timer.gameObject.SetActive(true);
        }
    }

    void clearParts()
    {
        foreach(Part part in _parts) Destroy(part.gameObject);
        _parts.Clear();
    }

    //--------------------------------------------------------------------------
    // FIN DE COMMANDE
    //--------------------------------------------------------------------------

    // commande servie
    public void validate()
    {
        // This must run before stopTimer, which sets _running to false.
        if(_running && _time < ON_EDGE)
        {
            AchievementsManager.addOnEdgeOrder();
        }
        stopTimer();
        hide();
    }

    // commande ratée
    public void invalidate()
    {
        stopTimer();
        hide();
        _canceled = true;
    }

    void hide()
    {
        _visible  = false;
        _finished = false;
        // The hide always starts from full size, so a hide during the grow-in jumps to full scale
        // and then shrinks.
        _f        = 1;
        _state    = STATE_HIDE;
    }

    //--------------------------------------------------------------------------
    // TIMER
    //--------------------------------------------------------------------------

    void stopTimer()
    {
        // _paused is left as is; shown resets it when the next timed order opens.
        _running = false;
        _ended   = false;
        timer.gameObject.SetActive(false);
    }

    public void pauseTimer()
    {
        _paused = true;
    }

    public void resumeTimer()
    {
        _paused = false;
    }

    public bool isTimerEnded()
    {
        if(!_ended) return false;
        _ended = false;
        return true;
    }

    //--------------------------------------------------------------------------
    // ETATS
    //--------------------------------------------------------------------------

    public bool isVisible()
    {
        // False as soon as a hide begins, even while the order is still shrinking.
        return _visible && _state != STATE_HIDE;
    }

    public bool isFinished()
    {
        if(!_finished) return false;
        _finished = false;
        return true;
    }

    public bool isCanceled()
    {
        return _canceled;
    }
}
