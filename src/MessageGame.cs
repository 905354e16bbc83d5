/*
 * The day's banner over the game. init* set its text and look, show makes it appear after a delay;
 * it stays about two seconds, hides, and its object goes off once the banner's hide has run.
 */
using UnityEngine;

public class MessageGame : MonoBehaviour
{
    //--------------------------------------------------------------------------
    // CONSTANTS
    //--------------------------------------------------------------------------

    const float STAY          = 2.0f;   // durée d'affichage
    const float ANIM          = 0.5f;   // durée de l'animation de la bannière

    const int   STATE_NONE    = 0;
    const int   STATE_SHOWN   = 1;
    const int   STATE_HIDING  = 2;

    const string SPRITE       = "banner_message";
    const string SPRITE_ERROR = "banner_message_error";

    //--------------------------------------------------------------------------
    // VARIABLES
    //--------------------------------------------------------------------------

    public ButtonBanner banner;

    int             _state;
    float           _delay;

    //--------------------------------------------------------------------------
    // UPDATE
    //--------------------------------------------------------------------------

    void Update()
    {
        if(_state == STATE_NONE) return;

        _delay -= Time.deltaTime;
        if(_delay > 0) return;

        if(_state == STATE_SHOWN)
        {
            banner.hide();
            _state = STATE_HIDING;
            _delay = ANIM;
        }
        else
        {
            _state = STATE_NONE;
            banner.gameObject.SetActive(false);
        }
    }

    //--------------------------------------------------------------------------
    // MESSAGES
    //--------------------------------------------------------------------------

    public void initMessage(string text)
    {
        setMessage(text, SPRITE);
    }

    public void initDay()
    {
        initMessage(TextManager.GetText("res_message_day") + " " + GameManager.currentDay);
    }

    public void initError(string text)
    {
        setMessage(text, SPRITE_ERROR);
    }

    void setMessage(string text, string sprite)
    {
        banner.init();
        banner.sprite.spriteName = sprite;
        banner.setLabel(text);
    }

    public void show(float delay)
    {
        banner.gameObject.SetActive(true);
        banner.show(delay);
        _state = STATE_SHOWN;
        _delay = delay + ANIM + STAY;
    }
}
