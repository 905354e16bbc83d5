/*
 * The counter where the player builds the ice cream. addPart takes a pressed shelf item through
 * IceCreamManager: a refused item changes nothing; an accepted one falls onto the stack (a roll
 * goes in where the order has it). A wrong ingredient trashes the ice cream and the order starts
 * again. A complete ice cream reports isCompleted once its last part has landed, is then served
 * away, and reports isValidated once its parts are gone. Trashed parts are destroyed when they
 * have left the counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartsPanel : MonoBehaviour
{
    //--------------------------------------------------------------------------
    // CONSTANTS
    //--------------------------------------------------------------------------

    public const int    decalX      = 96;     // x de la pile sur le comptoir

    const int           BASE_Y      = -200;   // y du support
    const int           DEPTH       = 10;
    const float         TRASH_DELAY = 0.2f;   // attente avant de jeter une glace ratée
    const float         SERVE_DELAY = 1.0f;   // la glace reste sur le comptoir avant d'être servie
    const float         HIDE_TIME   = 0.3f;   // durée de disparition des éléments servis

    static readonly string[] TYPE_NAMES = { "support", "icecream", "agrement" };

    //--------------------------------------------------------------------------
    // VARIABLES
    //--------------------------------------------------------------------------

    public GameObject   partPrefab;
    public TutoHand     tutoHand;
    public List<Part>   parts = new List<Part>();

    List<Part>      _toTrash  = new List<Part>();   // jetés, en attente de la fin de leur chute
    List<Part>      _trashing = new List<Part>();   // en route vers la poubelle

    bool            _completing;
    bool            _completed;
    bool            _serving;
    bool            _served;
    bool            _validated;
    float           _delay;

    //--------------------------------------------------------------------------
    // UPDATE
    //--------------------------------------------------------------------------

    void Update()
    {
        if(GameStage.paused) return;

        // les éléments jetés partent une fois posés, et disparaissent à l'arrivée
        foreach(Part part in _toTrash.ToArray())
        {
            if(part.isMoving()) continue;
            part.trash(TRASH_DELAY);
            _toTrash.Remove(part);
            _trashing.Add(part);
        }
        foreach(Part part in _trashing.ToArray())
        {
            if(!part.isTrashed()) continue;
            _trashing.Remove(part);
            Destroy(part.gameObject);
        }

        // la glace est terminée quand son dernier élément est posé
        if(_completing && !isMoving())
        {
            _completing = false;
            _completed  = true;
            _serving    = true;
            _served     = false;
            _delay      = SERVE_DELAY;
        }

        if(_serving)
        {
            _delay -= Time.deltaTime;
            if(_delay <= 0)
            {
                if(!_served)
                {
                    _served = true;
                    _delay  = HIDE_TIME;
                    foreach(Part part in parts) part.hide();
                }
                else
                {
                    _serving   = false;
                    _validated = true;
                    clear();
                }
            }
        }
    }

    bool isMoving()
    {
        foreach(Part part in parts)
        {
            if(part.isMoving()) return true;
        }
        return false;
    }

    //--------------------------------------------------------------------------
    // INIT
    //--------------------------------------------------------------------------

    public void init()
    {
        IceCreamManager.clear();

        _completing = false;
        _completed  = false;
        _serving    = false;
        _served     = false;
        _validated  = false;

        tutoHand.hide();
    }

    public void clear()
    {
        foreach(Part part in parts) Destroy(part.gameObject);
        parts.Clear();
    }

    //--------------------------------------------------------------------------
    // AJOUT D'UN ELEMENT
    //--------------------------------------------------------------------------

    public void addPart(int item)
    {
        if(!IceCreamManager.addItem(item)) return;

        // le rouleau se place là où la commande l'attend, le reste au sommet
        int index = IceCreamManager.length - 1;
        if(item == Item.CIGARETTE)
        {
            index = IceCreamManager.cigsIndexes[IceCreamManager.cigPlaced - 1];
        }

        GameObject go = GameObject.Instantiate(partPrefab) as GameObject;
        go.transform.parent = transform;
        go.transform.localScale = Vector3.one;

        Part part = go.GetComponent<Part>();
        part.type = ItemsManager.getType(item);
        part.set(index, item);
        part.depth = DEPTH + index * 4;
        parts.Insert(index, part);
        part.fallTo(getY(index));
        if(index < parts.Count - 1) replace(index + 1);

        if(!IceCreamManager.compare())
        {
            SoundManager.Instance.PlaySound("sfx_ingame_wrong");
            trash();
            IceCreamManager.clear();
            if(TutoManager.showTuto()) tutoHand.showAt(IceCreamManager.currentItem);
            return;
        }

        if(IceCreamManager.validated)
        {
            IceCreamManager.valid = false;
            _completing = true;
            AchievementsManager.iceBalls(countGlaces());
            tutoHand.hide();
        }
        else if(TutoManager.showTuto())
        {
            tutoHand.showAt(IceCreamManager.currentItem);
        }
    }

    // temps écoulé : toute la glace part à la poubelle
    public void trashByCancel()
    {
        IceCreamManager.valid = false;
        _completing = false;
        trash();
    }

    void trash()
    {
        _toTrash.AddRange(parts);
        parts.Clear();
    }

    int getY(int index)
    {
        int y = BASE_Y;
        for(int i = 0; i < index; i++) y += parts[i].height / 3;
        return y;
    }

    // remonte les éléments posés au-dessus d'un rouleau inséré
    void replace(int from)
    {
        for(int i = from; i < parts.Count; i++)
        {
            if(parts[i].isMoving()) continue;
            parts[i].transform.localPosition = new Vector3(decalX, getY(i), -20f);
        }
    }

    int countGlaces()
    {
        int count = 0;
        foreach(int item in IceCreamManager.iceCream)
        {
            if(ItemsManager.isGlace(item)) count++;
        }
        return count;
    }

    //--------------------------------------------------------------------------
    // ETATS
    //--------------------------------------------------------------------------

    public bool isCompleted()
    {
        if(!_completed) return false;
        _completed = false;
        return true;
    }

    public bool isValidated()
    {
        if(!_validated) return false;
        _validated = false;
        return true;
    }

    //--------------------------------------------------------------------------
    // SPRITES
    //--------------------------------------------------------------------------

    public static string getSpriteName(int item)
    {
        return "part_" + TYPE_NAMES[ItemsManager.getType(item) - 1] + "_" + ItemsManager.SPRITES[item - 1];
    }

    // une boule montre son bord inférieur quand l'élément en dessous n'est pas une boule
    public static bool hasBord(int id)
    {
        if(id <= 0 || id >= IceCreamManager.command.Count) return false;
        return !ItemsManager.isGlace(IceCreamManager.command[id - 1]);
    }
}
