using UnityEngine;
using System.Collections.Generic;

public static class IceCreamGenerator
{
		//--------------------------------------------------------------------------
		// CONSTANTS
		//--------------------------------------------------------------------------

  	public const int    MIN_PARTS = 3;
  	public const int    MAX_PARTS = 26;
  	public const int    MAX_TRY   = 60;

  	//--------------------------------------------------------------------------
		// VARIABLES
		//--------------------------------------------------------------------------

    static int          _glacesNb;
    static int          _agrementsNb;
    static int          _flavorsNb;
    static int          _maxGlaceNb;
    static int          _maxAgrementNb;
    static int          _minFlavorNb;
    static int          _maxFlavorNb;

    static List<int>    _compo       = new List<int>();
    static List<int>    _lastCompo   = new List<int>();
    static List<int>    _flavors     = new List<int>();
    static List<float>  _weight      = new List<float>();

		//--------------------------------------------------------------------------
		// GENERATE
		//--------------------------------------------------------------------------

    public static List<int> generate()
    {
        bool last;
        int  flavor;
        int  type;
        int  lastFlavor;

        // we will restart generation from scratch if it fails
        while(true)
        {
            _glacesNb   = 0;
            _agrementsNb = 0;
            _flavorsNb  = 0;
            lastFlavor  = -1;

            _compo.Clear();
            _flavors.Clear();
            
            // initialize some variables from parameters
            _maxGlaceNb = getMaxGlace();
            _maxAgrementNb = getMaxAgrement();
            Vector2 v = getFlavorsRange();
            _minFlavorNb = (int)v[0];
            _maxFlavorNb = (int)v[1];
            int left = getSize();

            // first item must be a support
            _compo.Add(getSupport());

            int tryNb = MAX_TRY;
            bool failed = false;

            // now add items...
            do
            {
                // check what type of item to add according to current state
                if(_glacesNb >= _maxGlaceNb)
                {
                    type = ItemsManager.TYPE_AGREMENT;    
                }
                else if(_agrementsNb >= _maxAgrementNb)
                {
                    type = ItemsManager.TYPE_GLACE;    
                }
                else
                {
                    type = getTypeToAdd();
                }
                
                // alwways add a agrement in last position + in every cases if only free spot left
                if(type == ItemsManager.TYPE_AGREMENT || left == 1)
                {
                    flavor       = ItemsManager.agrements[randomInt(ItemsManager.agrements.Length - 1)];
                    type         = ItemsManager.TYPE_AGREMENT;
                    last         = left == 1;
                    lastFlavor   = -1;
                }
                else
                {
                    // else get a flavor (if allowed)
                    flavor        = getFlavor(lastFlavor);
                    type          = ItemsManager.TYPE_GLACE;
                    last          = left == 2;
                    lastFlavor    = flavor;
                }
                
                // then check if we can add it or not and restart if we can't find any
                if(checkItem(flavor, _compo.Count, last))
                {
                    left -= (type == ItemsManager.TYPE_GLACE) ? 2 : 1;
                    _compo.Add(flavor);
                    tryNb = MAX_TRY;
                }
                else
                {
                    tryNb--;
                    if(tryNb <= 0)
                    {
                        failed = true;
                        break;
                    }
                }
            }
            while(left > 0);

            if(failed) continue;

            // check if last compo is not the same as actual
            if(_lastCompo.Count == _compo.Count)
            {
                bool same = true;
                for(int i = 0; i < _lastCompo.Count; i++)
                {
                    if(_lastCompo[i] != _compo[i])
                    {
                        same = false;
                        break;
                    }
                }
                if(same) continue;
            }

            _lastCompo.Clear();
            _lastCompo.AddRange(_compo);

            return _compo;
        }
    }

    static int getMaxGlace()
    {
        return Mathf.RoundToInt(Mathf.Lerp(8, 3, GameManager.coeff));
    }

    static int getMaxAgrement()
    {
        return Mathf.RoundToInt(Mathf.Lerp(1, 5, GameManager.coeff));
    }

    static Vector2 getFlavorsRange()
    {
        int min = Mathf.RoundToInt(Mathf.Lerp(4, 1, GameManager.coeff));
        int max = Mathf.RoundToInt(Mathf.Lerp(2, 8, GameManager.coeff));
        return new Vector2(min, max);
    }

    static int getSize()
    {
        int min = Mathf.RoundToInt(Mathf.Lerp(3, 20, GameManager.coeff));
        int max = min + 4;
        return randomInt(min, max);
    }

    static int getSupport()
    {
        int supports = ItemsManager.supports.Length;
        
        // optimize get
        if(supports == 1) return ItemsManager.supports[0];
    
        // get total weight
        float totalWeight = 0;
        _weight.Clear();
        for(int i = 0; i < supports; i++)
        {
            totalWeight += getItemWeight(ItemsManager.supports[i]);
            _weight.Add(totalWeight);
        }

        // get a random value between 0 and total supports weight
        float randWeight = randomFloat(totalWeight);

        // get support with this weight
        int j = 0;
        for(; j < _weight.Count - 1; j++)
        {
            if(_weight[j] > randWeight)
            {
                break;
            }
        }

        return ItemsManager.supports[j];
    }

    static int getTypeToAdd()
    {
        // 90 (easy) -> 60 (hard) percent chance to draw a flavor
        int chance = Mathf.RoundToInt(Mathf.Lerp(90, 60, GameManager.coeff));
        return randomPercent(chance) ? ItemsManager.TYPE_GLACE : ItemsManager.TYPE_AGREMENT;
    }

    static int getFlavor(int lastFlavor)
    {
        int flavor;

        // chance to change flavor, lower as difficulty rises
        bool remove = UnityEngine.Random.value > GameManager.coeff && randomBool();

        // keep the previous flavor if we don't change it
        if(!remove && _flavorsNb < _minFlavorNb && lastFlavor != -1)
        {
            return lastFlavor;
        }

        // if can add a flavor, let's add it
        if(_flavors.Count < _maxFlavorNb)
        {
            flavor = ItemsManager.glaces[randomInt(ItemsManager.glaces.Length - 1)];
            if(!_flavors.Contains(flavor)) _flavors.Add(flavor);
        }
        // or choose a random flavor from our list
        else flavor = _flavors[randomInt(_flavors.Count - 1)];

        return flavor;
    }

    static bool checkItem(int item, int index, bool last)
    {
        int type    = ItemsManager.getType(item);
        int prev    = _compo[index - 1];

        switch(type)
        {
            case ItemsManager.TYPE_AGREMENT :
            {
                // do not add agrement after support
                if(ItemsManager.isSupport(prev))
                {
                    return false;
                }
                // do not add the same agrement twice in a row
                if(item == prev)
                {
                    return false;
                }
                // do not add if agrements is full (5 maximum)
                if(_agrementsNb == 5)
                {
                    return false;
                }
                // add coulis or roll only after a glace
                if(item == Item.COULIS_CHOCOLAT || item == Item.CIGARETTE)
                {
                    if(!ItemsManager.isGlace(prev))
                    {
                        return false;
                    }
                }
                // no chocolate coulis on a chocolate glace
                if(item == Item.COULIS_CHOCOLAT && prev == Item.CHOCOLAT)
                {
                    return false;
                }
                // cookie can't be in last position
                if(item == Item.COOKIE && last)
                {
                    return false;
                }
                _agrementsNb++;
                _glacesNb = 0;
                break;
            }
            case ItemsManager.TYPE_GLACE :
            {
                // do not add if glace is full (5 maximum)
                if(_glacesNb == 5)
                {
                    return false;
                }

                _glacesNb++;
                _agrementsNb = 0;
                break;
            }
            default : return false;
        }

        return true;
    }

    static float getItemWeight(int item)
    {
        float value;

        switch(ItemsManager.getType(item))
        {
            case ItemsManager.TYPE_SUPPORT :

            // first support weighs 4, the next ones less,
            // all weights get even as difficulty rises
            value = 4 - (item - Item.CORNET_CLASSIC);
            return Mathf.Lerp(value, 1, GameManager.coeff);
        }

        return 1;
    }

    static bool randomBool()
    {
        return Mathf.Round(UnityEngine.Random.value) == 1;
    }
    static int randomInt(int max)
    {
        return (int) Mathf.Round(UnityEngine.Random.value * max);
    }
    static int randomInt(int min, int max)
    {
        return (int) Mathf.Round(min + UnityEngine.Random.value * (max - min));
    }
    static float randomFloat(float max)
    {
        return UnityEngine.Random.value * max;
    }
    static float randomFloat(float min, float max)
    {
        return min + UnityEngine.Random.value * (max - min);
    }
    static bool randomPercent(int percent)
    {
        return randomInt(100) <= percent;
    }
}
