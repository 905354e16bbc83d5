/*
 * Tracks the ice cream being built and the ordered command as lists of item ids. addItem applies
 * the build rules, refreshCommand records where the command holds cigarettes so addItem can place
 * them there, and compare checks the build against the command, setting validated on a full match.
 * refreshCommand must follow any change to command, and clear resets the build and cigarette count
 * for a new attempt.
 */
using System.Collections.Generic;

public static class IceCreamManager
{
    public static bool valid = false; 
    public static bool validated = false;
    
    public static List<int> iceCream = new List<int>();
    public static List<int> command = new List<int>();
    public static List<int> cigsIndexes = new List<int>();
    
    private static int _cigPlaced = 0;
    
    public static bool  addItem (int item){
        if(!valid) return false;
        
        int type = ItemsManager.getType(item);
        
        int lastItem = 0; 
        if(iceCream.Count > 0) lastItem = iceCream[iceCream.Count-1];
        int lastType = ItemsManager.getType (lastItem);
        
        // A support must come first and only first; coulis needs an ice cream scoop or a cigarette
        // directly below it.
        if(type == ItemsManager.TYPE_SUPPORT && iceCream.Count != 0) return false;
        if(type != ItemsManager.TYPE_SUPPORT && iceCream.Count == 0) return false;
        if(item == Item.COULIS_CHOCOLAT && lastType != ItemsManager.TYPE_GLACE && lastItem != Item.CIGARETTE) return false;
        
        if (item != Item.CIGARETTE){
            iceCream.Add(item);
            return true;
        }
        
        // Cigarettes go in command order: with cigsIndexes [2] and a build of three items the
        // cigarette is inserted at index 2, while with one item it is refused until the build
        // reaches index 2.
        if(_cigPlaced == cigsIndexes.Count) return false;
        int nextCigIndex = cigsIndexes[_cigPlaced];
        if( iceCream.Count < nextCigIndex) return false; 
        
        if(iceCream.Count == nextCigIndex){
            iceCream.Add(item);
        }else{ 
            iceCream.Insert (nextCigIndex, item);
        }
        _cigPlaced++;
        return true;
    }
    
    public static int length {
        get { return iceCream.Count; }
    } 
    
    public static int CommandLength {
        get { return command.Count; }
    }
    
    public static int nbCigs {
        get { return cigsIndexes.Count; }
    }
    
    public static int cigPlaced {
        get { return _cigPlaced; } 
    }
    
    public static int lastCommandItem {
        get { return command[command.Count-1]; }
    }
    
    public static int currentItem {
        get { return command[iceCream.Count]; }
    }
    
    public static void  clear (){
        iceCream.Clear();
        _cigPlaced = 0;
    }
    
    public static void  refreshCommand (){
        cigsIndexes.Clear();
        for (int i = 0; i < command.Count; i++){
            if (command[i] == Item.CIGARETTE)
                cigsIndexes.Add(i);
        }
    }
    
    public static bool  compare (){
        // diff counts command cigarettes the build has skipped, so a build of cornet, vanille
        // passes against cornet, cigarette, vanille, but only a build of equal length sets
        // validated.
        int diff = 0;
        for (int i=0; i<iceCream.Count; i++){
            if (iceCream.Count+diff > command.Count) 
                return false;
            if (iceCream[i] != command[i+diff]){
                if (command[i + diff] == Item.CIGARETTE)
                    diff++;
                else
                    return false;
                if (i + diff >= command.Count || iceCream[i] != command[i + diff])
                    return false;
            }
        }
        
        if (iceCream.Count == command.Count)
            validated = true;
        
        return true;
    }
}
