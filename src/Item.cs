/*
 * Represents one clickable ingredient button. It holds a slot id and accepts press events only
 * while activated. Each press is handed out once, through a read-and-clear query that a panel
 * polls every frame. It also sets its sprite from the slot id and turns ingredient codes into
 * localized names.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
  	//--------------------------------------------------------------------------
    // CONSTANTS
    //--------------------------------------------------------------------------

    public const int NONE           =  0;
    /// <summary>
    /// Ingredient codes run from 1 to 16 without gaps. Part indexes its sound and halo tables by
    /// code - 1, so adding or reordering codes means updating those tables too.
    /// </summary>
    public const int CORNET_CLASSIC =  1;
    public const int POT            =  2;
    public const int CORNET_GAUFFRE =  3;
    public const int CUP            =  4;
    public const int CHOCOLAT       =  5;
    public const int VANILLE        =  6;
    public const int BANANE         =  7;
    public const int MENTHE         =  8;
    public const int BLUE_MOON      =  9;
    public const int MYRTILLE       =  10;
    public const int CAFE           =  11;
    public const int FRAMBOISE      =  12;
    public const int CHANTILLY      =  13;
    public const int COULIS_CHOCOLAT=  14;
    public const int CIGARETTE      =  15;
    public const int COOKIE         =  16;

    /// <summary>
    /// Indexed directly by ingredient code, so the entry order must match the constants above.
    /// There are 17 entries for codes 0 to 16, and any other code throws IndexOutOfRangeException
    /// in getItemName.
    /// </summary>
    public static readonly string[]  ITEMS_NAME = {
    "none",
    "classiccone",
    "pot",
    "wafflecone",
    "cup",
    "chocolat",
    "vanilla",
    "banana",
    "mint",
    "bluemoon",
    "blueberry",
    "coffee",
    "raspberry",
    "chantilly",
    "coulis",
    "roll",
    "cookie"
    };

    //--------------------------------------------------------------------------
    // VARIABLES
    //--------------------------------------------------------------------------

    public int      id;
    [HideInInspector]
    public int      type;

    /// <summary>
    /// Both flags start false, so a button ignores presses until setActive(true) is called.
    /// </summary>
    bool            _activated;
    bool            _pressed;        

    //--------------------------------------------------------------------------
    // START
    //--------------------------------------------------------------------------

    void Start()
    {
        _activated    = false;
        _pressed      = false;   
    }

    //--------------------------------------------------------------------------
    // PRESS
    //--------------------------------------------------------------------------

    public void setActive(bool status)
    {
        _activated = status;
    }

    public bool getActive()
    {
        return _activated;
    }

    /// <summary>
    /// A press arriving while inactive is dropped, not queued. A release (pressed false) also wipes
    /// a press that has not been read yet.
    /// </summary>
    public void OnPress(bool pressed)
    {
        if(!_activated)
        {
            return;
        }
        _pressed = pressed;
    }

    /// <summary>
    /// Read-and-clear: this returns true only once per press, so a caller polling every frame sees
    /// each press exactly once.
    /// </summary>
    public bool isPressed()
    {
        if(!_pressed) return false;
        _pressed = false;
        return true;
    }

    //--------------------------------------------------------------------------
    // SPRITE
    //--------------------------------------------------------------------------

    public void refreshSprite()
    {
        setSprite(ItemsManager.getSpriteNameAt(id));
    }

    public void setSprite(string sprite)
    {
        // An empty name leaves the current sprite unchanged instead of blanking it.
        if(sprite == string.Empty) return;
        gameObject.GetComponent<UISprite>().spriteName = sprite;
    }

    //--------------------------------------------------------------------------
    // OTHERS
    //--------------------------------------------------------------------------

    public static string getItemName(int item)
    {
        // For example, VANILLE (6) becomes the text key "res_item_vanilla".
        return TextManager.GetText("res_item_" + ITEMS_NAME[item]);
    }

    //--------------------------------------------------------------------------
    // UPDATE
    //--------------------------------------------------------------------------

    void Update()
    {
        
    }
}
