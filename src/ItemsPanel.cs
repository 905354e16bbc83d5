/*
 * Routes presses from the three ingredient button groups into the part stack. Every frame it polls
 * each Item button in supports, glaces and agrements, and if one was pressed it adds that slot's
 * item to the parts panel. init loads the button sprites, and activate and deactivate switch all
 * buttons between accepting and ignoring presses.
 */
using UnityEngine;

public class ItemsPanel : MonoBehaviour
{
	  //--------------------------------------------------------------------------
    // VARIABLES
    //--------------------------------------------------------------------------

    public ItemPanel supports;
    public ItemPanel glaces;
    public ItemPanel agrements;

    public PartsPanel parts;
    public CommandPanel command;
    
    //--------------------------------------------------------------------------
    // START
    //--------------------------------------------------------------------------

    void Start()
    {
    
    }

    //--------------------------------------------------------------------------
    // UPDATE
    //--------------------------------------------------------------------------

    void Update()
    {
        Item item;
        // -1 means no button was pressed this frame.
        int pressed = -1;

        // traitement des supports
        foreach(GameObject sprite in supports.items)
        {
            item = sprite.GetComponent<Item>();
            if(item.isPressed()) 
            {
                // isPressed clears each button's flag, so every button is still polled after a
                // hit. If several were pressed in the same frame, the last one scanned wins and
                // the others are lost.
                pressed = item.id;
            }
        }

        // puis des glaces
        foreach(GameObject sprite in glaces.items)
        {
            item = sprite.GetComponent<Item>();
            if(item.isPressed()) 
            {
                pressed = item.id;
            }
        }

        // puis des agrements
        foreach(GameObject sprite in agrements.items)
        {
            item = sprite.GetComponent<Item>();
            if(item.isPressed()) 
            {
                pressed = item.id;
            }
        }

        // A slot whose entry in ItemsManager.items is 0 adds nothing, even when its button was
        // pressed.
        if(pressed != -1 && ItemsManager.items[pressed] != 0)
        {
            parts.addPart(ItemsManager.getItemAt(pressed));
        }
    }

    //--------------------------------------------------------------------------
    // INIT état actif/non actif
    //--------------------------------------------------------------------------

    public void init()
    {
        initSlots();
    }

    public void activate()
    {
        setActive(true);
    }

    public void deactivate()
    {
        setActive(false);
    }

    void setActive(bool status)
    {
        // This assumes 4 support buttons, 8 glace buttons (indices 2i and 2i+1 on each pass) and 4
        // agrement buttons. Any extra entries in the lists are left unchanged.
        for(int i = 0; i < 4; i++)
        {
            supports.items[i].GetComponent<Item>().setActive(status);

            glaces.items[i * 2 + 1].GetComponent<Item>().setActive(status);
            glaces.items[i * 2 + 0].GetComponent<Item>().setActive(status);

            agrements.items[i].GetComponent<Item>().setActive(status);
        }
    }

    //--------------------------------------------------------------------------
    // ITEMS SPRITES
    //--------------------------------------------------------------------------

    void initSlots()
    {
        refreshSlots();
    }

    void refreshSlots()
    {
        // Uses the same 4 / 8 / 4 slot layout as setActive, with sprite names looked up by each
        // button's id.
        for(int i = 0; i < 4; i++)
        {
            supports.items[i].GetComponent<Item>().refreshSprite();

            glaces.items[i * 2 + 1].GetComponent<Item>().refreshSprite();
            glaces.items[i * 2 + 0].GetComponent<Item>().refreshSprite();

            agrements.items[i].GetComponent<Item>().refreshSprite();
        }
    }
}
