/*
 * Animates one ingredient of the stack as a state machine driven by Update. fallTo drops the part
 * from the top of the screen toward a target height, and placePart lands it and starts a squash
 * bounce. trash slides it off-screen after a delay, show and hide zoom it in or out, and highlight
 * pulses a tinted halo. The fall, trash, zoom and bounce animations all share one progress value
 * _f, so starting one resets it. The owner polls isPlaced, isFinished and isTrashed, which each
 * report an event once and then clear it.
 */
using UnityEngine;

public class Part : MonoBehaviour
{
  	//--------------------------------------------------------------------------
		// CONSTANTS
		//--------------------------------------------------------------------------

    const float SPEED                = 2;    // vitesse des éléments qui tombent
    /// <summary>
    /// Progress rates per second: a fall or trash slide lasts at most 0.5 s, a zoom 0.2 s, a bounce
    /// 1 s, and each halo pulse 1 s.
    /// </summary>
    const float SHOW_HIDE            = 5;    // vitesse de l'apparition / disparition
    const float BOUNCE               = 1;    // vitesse d'"écrasement" d'un élément déposé
    const float HIGHLIGHT            = 1;    // vitesse de highlight de l'ingrédient

    /// <summary>
    /// Indexed by item code - 1, with 16 entries for codes 1 to 16. For glace parts, a variant
    /// digit from 1 to 3 is appended at landing.
    /// </summary>
    static readonly string[] SOUND_NAMES = { "sfx_ingame_pot", "sfx_ingame_potcarton", "sfx_ingame_pot", "sfx_ingame_potmetal", "sfx_ingame_icecream", "sfx_ingame_icecream", "sfx_ingame_icecream", "sfx_ingame_icecream", "sfx_ingame_icecream", "sfx_ingame_icecream", "sfx_ingame_icecream", "sfx_ingame_icecream", "sfx_ingame_chantilly", "sfx_ingame_chocolate", "sfx_ingame_russian", "sfx_ingame_cookies" };

    /// <summary>
    /// One halo tint per ingredient, indexed by item code - 1 in the highlight setter.
    /// </summary>
    static readonly Color[] HALO_COLORS = {
        new Color32 (179, 121, 045, 255),
        new Color32 (103, 145, 143, 255),
        new Color32 (120, 059, 019, 255),
        new Color32 (133, 133, 130, 255),
        new Color32 (070, 028, 017, 255),
        new Color32 (212, 186, 089, 255),
        new Color32 (212, 164, 042, 255),
        new Color32 (072, 179, 049, 255),
        new Color32 (029, 166, 150, 255),
        new Color32 (057, 025, 186, 255),
        new Color32 (171, 143, 041, 255),
        new Color32 (222, 089, 154, 255),
        new Color32 (226, 221, 174, 255),
        new Color32 (053, 023, 007, 255),
        new Color32 (147, 111, 030, 255),
        new Color32 (116, 078, 043, 255) };

    //--------------------------------------------------------------------------
		// VARIABLES
		//--------------------------------------------------------------------------

    // trajets
    Vector3         START;
    /// <summary>
    /// START and GOAL are rebuilt by init before every fall: START is at decalX at screen height,
    /// GOAL at decalX at y -256.
    /// </summary>
    Vector3         GOAL;
    
    // infos générales
    [HideInInspector]
    public int      id; 
    [HideInInspector]
    public int      item;
    public int      type; 

    // sprites
    public UISprite sprite;
    public UISprite child;
    public UISprite halo;

    // son
    public SoundManager sound;
    /// <summary>
    /// Shared by all parts, so two glace landings in a row never play the same sound variant.
    /// </summary>
    public static int   lastBallSound = 0;

    // mouvement
    bool            _moving;
    bool            _trashing;
    bool            _bouncing;
    bool            _finished;
    bool            _placed;
    bool            _trashed;
    bool            _smashed;
    bool            _showing;
    bool            _hiding;
    bool            _sound;
    bool            _highlight;
    /// <summary>
    /// Landing height for the fall. The value -256 also marks that the trash path has already been
    /// set up.
    /// </summary>
    int             _dest;
    /// <summary>
    /// Countdown used both by trash and by show.
    /// </summary>
    float           _delay;

    // calcul
    Vector3         _pos = Vector3.zero;
    Vector3         _trash   = new Vector3();
    /// <summary>
    /// Squash target: 3% wider and 3% shorter.
    /// </summary>
    Vector3         _bounce = new Vector3(1.03f, 0.97f, 1f); 
    float           _f;

    // effets
    float           _fHalo;

    //--------------------------------------------------------------------------
    // START
    //--------------------------------------------------------------------------

    void Start()
    {
        sound = SoundManager.Instance;
    }

    //--------------------------------------------------------------------------
    // UPDATE
    //--------------------------------------------------------------------------

    void Update()
    {
        // While paused nothing advances, and no time is accumulated.
        if(GameStage.paused) return;

        // si l'objet se déplace on déplace
        if(_moving)
        {
            // An active fall overrides a pending trash request, so trash called mid-fall is
            // dropped on the next frame.
            _trashing = false;

            _f += SPEED * Time.deltaTime;
            transform.localPosition = Vector3.Lerp(START, GOAL, Easing.easeInQuad(_f));
            
            // Stops once the part reaches or passes _dest, or when the curve ends. Because GOAL is
            // -256, any _dest above -256 is reached first, and placePart then snaps the part
            // exactly to _dest.
            if(transform.localPosition.y <= _dest || _f >= 1)
            {            
                _moving   = false;
                _placed   = true;

                placePart(false);

                // chantilly plays its sound at the start of the fall
                if(item != Item.CHANTILLY) 
                {
                    string name = SOUND_NAMES[item - 1];

                    if(type == ItemsManager.TYPE_GLACE)
                    {
                        int rand;
                        // Random.Range excludes its upper bound, so rand is 1, 2 or 3, and it is
                        // redrawn until it differs from the previous landing. For example, a last
                        // value of 2 gives 1 or 3.
                        do rand = Random.Range(1, 4); while(lastBallSound == rand);
                        lastBallSound = rand;

                        name += rand.ToString();
                    }

                    sound.PlaySound(name);
                }     
            }

            // fallTo sets _sound, and it is cleared here, so chantilly plays its sound once on a
            // moving frame, unless placePart has already cleared the flag.
            if(_sound && item == Item.CHANTILLY)
            {
                _sound = false;
                sound.PlaySound(SOUND_NAMES[item - 1]);
            }
        }

        // ou la dégager au bout d'un certain délai
        if(_trashing)
        {
            _moving = false;

            // Nothing moves until the delay has run out.
            _delay -= Time.deltaTime;
            if(_delay <= 0f)
            {
                if(_moving)
                {
                    _trashing = false;
                }
                else
                {
                    // On the first frame after the delay, gotoTrash records the current position
                    // and sets _dest to -256, so it runs once per trash.
                    if(_dest != -256) 
                    {
                        gotoTrash();
                    }

                    _f += SPEED * Time.deltaTime;
                    transform.localPosition = Vector3.Lerp(_pos, _trash, Easing.easeInQuad(_f));

                    // For example, from y 100 the target is 100 - Screen.height, but the slide
                    // ends early as soon as y reaches -256.
                    if(transform.localPosition.y <= _dest || _f >= 1)
                    {            
                        _trashing = false;
                        _trashed  = true;
                    }
                }
            }
        }
        
        // affiche ou cache l'objet avec un effet de zoom
        if(_showing || _hiding)
        {
            if(_showing)
            {
                _delay -= Time.deltaTime;
                if(_delay <= 0f)
                {
                    _f += SHOW_HIDE * Time.deltaTime;

                    if(_f >= 1) 
                    {
                        _showing = false;
                        _f       = 1;
                    }

                    // Plays only while _sound is false and then sets it, so the pop sound fires
                    // once per show unless placePart clears _sound again.
                    if(!_sound)
                    {
                        _sound = true;
                        sound.PlaySound("sfx_ingame_pouit");
                    }
                }
            }
            else
            {
                // Hiding ignores _delay and starts shrinking at once.
                _f -= SHOW_HIDE * Time.deltaTime;

                if(_f <= 0)
                {                        
                    _hiding = false;
                    _f      = 0;
                }
            }

            // Eases the sprite's scale between zero and full size for both zoom directions.
            sprite.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, Easing.easeOutSine(_f));  
        }

        // et une autre animation au moment de sa réception
        if(_bouncing)
        {            
            _f += BOUNCE * Time.deltaTime;

            if(item != Item.CIGARETTE)
            {
                // aplatissement de l'objet              
                if(_f < 0.2f)
                {
                    // During the first 0.2 s, _f * 5 maps 0..0.2 onto 0..1 for a linear squash.
                    sprite.transform.localScale = Vector3.Lerp(Vector3.one, _bounce, _f * 5);
                }
                
                else if(_f < 1)
                {
                    // The remaining 0.8 s are mapped to 0..1 by (_f - 0.2) * 1.25 for an elastic
                    // return. For example, _f 0.6 gives 0.5.
                    sprite.transform.localScale = Lerp.transition(_bounce, Vector3.one, Easing.easeOutElastic((_f - 0.2f) * 1.25f));
                }
                else
                {
                    _f         = 1f;
                    _bouncing  = false;

                    sprite.transform.localScale = Vector3.one;
                }
            }
            else
            {
                // The roll skips the squash and instead pops in elastically from zero scale over
                // the whole second.
                if(_f > 1)
                {
                    _f = 1;
                    _bouncing    = false;

                    sprite.transform.localScale = Vector3.one; 
                }
                else 
                {
                    sprite.transform.localScale = Lerp.transition(Vector3.zero, Vector3.one, Easing.easeOutElastic(_f));
                }
            }
        }

        // animation du halo
        if(_highlight)
        {
            _fHalo += HIGHLIGHT * Time.deltaTime;

            // Wraps every second, and the absolute sine turns each cycle into a 0 → 1 → 0 alpha
            // pulse.
            if(_fHalo >= 1) _fHalo = 0;
            halo.alpha = Mathf.Lerp(0f, 1f, Mathf.Abs(Mathf.Sin(_fHalo * Mathf.PI)));
        }
    }

    //--------------------------------------------------------------------------
    // HEIGHT
    //--------------------------------------------------------------------------

    public int height
    {
        get { return this.sprite.height; }
    }

    //--------------------------------------------------------------------------
    // SET
    //--------------------------------------------------------------------------

    public void init()
    {
        _moving     = false;
        _trashing   = false;
        _bouncing   = false;
        _finished   = false;
        _smashed    = false;

        // Screen height is the starting y, so the fall begins from the top of the screen.
        START       = new Vector3(PartsPanel.decalX, ScreenManager.height, 0);
        GOAL        = new Vector3(PartsPanel.decalX, -256, 0);
        _trash.x    = PartsPanel.decalX;
    }

    public void set(int id, int item)
    {
        string spriteName = string.Empty;

        this.id   = id;
        this.item = item;

        // Only when id is -1 are type and the child and halo depths recomputed. For other ids,
        // type keeps its existing value and must already be set.
        if(id == -1)
        {
            this.type      = ItemsManager.getType(item);
            this.child.depth = this.sprite.depth + 1;
            if(this.halo != null) this.halo.depth = this.sprite.depth;
        }

        switch(type)
        {
            case ItemsManager.TYPE_SUPPORT : setSupport(item);    break;
            case ItemsManager.TYPE_GLACE   :
                spriteName = PartsPanel.getSpriteName(item);

                // Glace uses the _up sprite as its main sprite and the _down sprite as its child.
                // Here the child shows only for id -1, and other ids get it in placePart when
                // hasBord allows.
                setSprite(this.sprite, spriteName + "_up");
                setSprite(this.child, spriteName + "_down");

                this.child.gameObject.SetActive(id == -1);
                this.sprite.gameObject.SetActive(true);

                if(id == -1)
                {
                    this.child.transform.localPosition = Vector3.zero;
                }
            break;
            case ItemsManager.TYPE_AGREMENT   : setAgrement(item); break;
        }
    }

    void setSupport(int item)
    {
        string spriteName = PartsPanel.getSpriteName(item);

    	switch(item)
        {
            case Item.CORNET_CLASSIC :

                // The classic cone changes its sprite only for id -1. Other ids keep their current
                // sprite.
                if(id == -1)
                {
                    setSprite(this.sprite, spriteName); 

                    this.child.gameObject.SetActive(false);
                }
            break;

            default :
                
                Vector3 pos = this.child.transform.localPosition;
                setSprite(this.sprite, spriteName + "_down");
                this.child.gameObject.SetActive(true);
                setSprite(this.child, spriteName + "_up");

                // Aligns the tops of the two pieces. For example, a 120-high sprite with a 40-high
                // child puts the child at y 80.
                pos.y = sprite.height - child.height;
                this.child.transform.localPosition = pos;

                // pour pas qu'ils soient au dessus du glaçon 
                // on remet leur depth sous celle du sprite courant
                if(id == -1)
                {
                    if(item == Item.CORNET_GAUFFRE || item == Item.CUP)
                    {
                        this.child.depth = this.sprite.depth - 1;
                    }
                }
            break;
        }
    }

    void setAgrement(int item)
    {
        string spriteName = PartsPanel.getSpriteName(item);

        switch(item)
        {
            // Chantilly gets no sprite and no child change here.
            case Item.CHANTILLY :
            break;

            case Item.CIGARETTE :
                if(id == -1)
                {
                    setSprite(this.sprite, spriteName);
                } 
            break;

            default :
                setSprite(this.sprite, spriteName);
                this.child.gameObject.SetActive(false);
            break;
        }
    }

    public int depth
    {
        get { return this.sprite.depth; }
        set
        {
            switch(type)
            {
                case ItemsManager.TYPE_SUPPORT : 
                
                // For non-classic supports, the main piece sits 3 above its child, and the halo is
                // always one under the child.
                this.sprite.depth = value + (item == Item.CORNET_CLASSIC ? 0 : 3);
                this.child.depth = value;
                this.halo.depth  = value - 1;
                break;
                case ItemsManager.TYPE_GLACE   :
                
                this.sprite.depth = value;
                this.child.depth  = value + 1;
                this.halo.depth   = value - 1;
                break;
                case ItemsManager.TYPE_AGREMENT   : 
                default :
                
                // The roll is raised by 200 so it draws above the rest of the stack. The halo
                // always sits just under the main sprite.
                this.sprite.depth = value + (item == Item.CIGARETTE ? 200 : 0);
                
                // we can't have child if chantilly
                if(this.child != null) this.child.depth = value + 1;
                this.halo.depth = this.sprite.depth - 1;
                break;
            }
        }
    }

    //--------------------------------------------------------------------------
    // FONCTIONS
    //--------------------------------------------------------------------------

    public void fallTo(int dest)
    {
        // init clears the animation flags and rebuilds the path before each fall.
        init();

        _dest = dest;

        transform.localPosition = START;
        _f = 0;
        _moving = true;
        _bouncing = false;
        _sound = true;

        // the roll does not fall, it is placed right away
        if(item == Item.CIGARETTE) _f = 1;
    }

    public void placeCommandPart(int dest)
    {
        _dest = dest;
        // Command parts are placed centered at x 0 with no bounce.
        placePart(true);
    }

    public void placePart(bool centered)
    {
        _sound = false;
        // z -20 is used for every landed part, whether centered or not.
        _pos.Set(centered ? 0 : PartsPanel.decalX, _dest, -20f);
        transform.localPosition = _pos;

        switch(type)
        {
            case ItemsManager.TYPE_GLACE :

                // The glace lower sprite shows when hasBord allows it for this id, or for id -1.
                if(PartsPanel.hasBord(id) || id == -1)
                {
                    child.gameObject.SetActive(true);
                }

            break;

            // changement de sprite du coulis une fois posé
            case ItemsManager.TYPE_AGREMENT :

                if(item == Item.COULIS_CHOCOLAT)
                {
                    setSprite(this.sprite, PartsPanel.getSpriteName(item) + "_placed");
                }

            break;
        }

        // the part is placed at current position, add an amination to make it look better
        _finished = true;
        if(!centered) bounce();
    }

    public void bounce()
    {
        _moving   = false;
        _bouncing = true;
        _f = 0;
    }

    /// <summary>
    /// Leaves _moving unchanged: if the part is still falling, the fall block clears _trashing on
    /// the next frame.
    /// </summary>
    public void trash(float delay)
    {
        _delay        = delay;
        _trashing     = true;
        _finished     = false;
        _placed       = false;
        _bouncing     = false;
    }

    public void gotoTrash()
    {
        _pos = this.transform.localPosition;
        // The target is one full screen height below the current position.
        _trash.y = _pos.y - Screen.height;
        _dest = -256;
        _f = 0;
    }

    public void show()
    {
        show(0);
    }

    public void show(float delay)
    {
        _delay = delay;
        // Starts from zero scale so nothing is visible during the delay.
        this.sprite.transform.localScale = Vector3.zero;
        _f        = 0;
        _showing  = true;
        _hiding   = false;
        _bouncing = false;
    }

    public void hide()
    {
        this.sprite.transform.localScale = Vector3.one;
        _f        = 1f;
        _showing  = false;
        _hiding   = true;
        _bouncing = false;
    }

    public void smash(bool bouncing, int part)
    {
        _smashed = true;

        string spriteName = PartsPanel.getSpriteName(item) + "_smash";
        setSprite(this.sprite, spriteName + "_up");
        this.child.gameObject.SetActive(true);

        // The child is raised by 3 unless the part argument is COOKIE. Each call adds 3 again.
        if(part != Item.COOKIE) child.depth += 3;

        setSprite(this.child, spriteName + "_down");

        if(bouncing) this.bounce();
    }

    public bool highlight
    {
        get { return _highlight; }
        set
        {
            _highlight   = value;
            _fHalo       = 0;

            if(this.halo != null) 
            {
                this.halo.gameObject.SetActive(_highlight);
                // Tints the halo by item code - 1.
                this.halo.color = HALO_COLORS[item - 1];
            }

            if(_highlight)
            {
                switch(type)
                {
                    case ItemsManager.TYPE_SUPPORT :
                        setSprite(this.halo, PartsPanel.getSpriteName(item) + "_halo");
                    break;
                    case ItemsManager.TYPE_GLACE   :
                        // Glace uses the taller halo variant "2" when its lower sprite is visible.
                        setSprite(this.halo, "part_icecream_halo" + (this.child.gameObject.activeSelf ? "2" : string.Empty));
                    break;
                    case ItemsManager.TYPE_AGREMENT   : 
                        
                        string haloSprite = PartsPanel.getSpriteName(item) + "_halo";

                        // Smashed chantilly uses its own _smash halo.
                        haloSprite+= item == Item.CHANTILLY && _smashed ? "_smash" : string.Empty;
                        
                        setSprite(this.halo, haloSprite);
                    break;
                }
            }
        }
    }

    public bool isMoving()
    {
        return _moving;
    }

    /// <summary>
    /// Read-and-clear, like isFinished: each landing is reported once.
    /// </summary>
    public bool isPlaced()
    {
        if(_placed)
        {
            _placed = false;
            return true;
        }
        return false;
    }
    public bool isFinished()
    {
        if(_finished)
        {
            _finished = false;
            return true;
        }
        return false;
    }

    public bool isTrashed()
    {
        if(_trashed)
        {
            // Also clears _finished, so a finish flag left from before the trash is not reported
            // later.
            _finished = false;
            _trashed  = false;
            return true;
        }
        return false;
    }

    void setSprite(UISprite sprite, string name)
    {
        sprite.spriteName = name;
        UISpriteData spriteData = sprite.GetAtlasSprite();

        // mandatory
        sprite.width  = spriteData.width;
        sprite.height = spriteData.height;
    }
}
