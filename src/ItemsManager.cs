/// <summary>
/// Keeps the unlocked items in a 16-slot array laid out in rows of four: slot 0 of each row is a
/// support, slots 1 and 2 are glaces, slot 3 an agrement. An item id's range decides its type (1 to
/// 4 support, 5 to 12 glace, above 12 agrement); addItem fills the first empty slot of the matching
/// kind, and refreshItemsLists rebuilds the supports, glaces and agrements arrays from the grid.
/// Sprite names join the type's prefix and the entry of SPRITES for the id.
/// </summary>
public static class ItemsManager
{
	public const int TYPE_NONE = 0;
	public const int TYPE_SUPPORT = 1;
	public const int TYPE_GLACE = 2;
	public const int TYPE_AGREMENT = 3;
	
	public const int TOTAL_SUPPORTS = 4;
	public const int TOTAL_GLACES = 8;
	public const int TOTAL_AGREMENTS = 4;
	public const int TOTAL_ITEMS = TOTAL_SUPPORTS+TOTAL_GLACES+TOTAL_AGREMENTS;
		
	public static readonly string[] PREFIX = new string[]{ "item_support_", "item_icecream_", "item_agrement_" };
	public static readonly string[] SPRITES = new string[]{ "cornet", "pot", "gauffre", "cup", "chocolat", "vanille", "banane", "menthe", "bluemoon", "myrtille", "cafe", "framboise", "chantilly", "coulis", "cigarette", "cookie" };
	

	public static int[] items;
	public static int[] supports;
	public static int[] glaces;
	public static int[] agrements;
	
	/// <summary>
	/// Counts the base items plus the added items init unlocked for the current day.
	/// </summary>
	public static int length;

	public static void  init (){
		items = new int[ItemsManager.TOTAL_ITEMS];
		addItems(GameManager.ITEMS_BASE);
		length = GameManager.ITEMS_BASE.Length;
		// ITEMS_ADD is taken in order up to the last entry whose DAY_ITEMS day is not after the
		// current day.
		for(int i=0; i<GameManager.ITEMS_ADD.Length; i++){
			if(GameManager.currentDay < GameManager.DAY_ITEMS[i]) break;
			addItem(GameManager.ITEMS_ADD[i]);
			length++;
		}
		refreshItemsLists();
	}
	
	public static void  set (int[] content){
		for (int i = 0; i < content.Length; i++){
			// Zero entries leave the existing slot untouched; content longer than 16 throws.
			if (content[i] == 0) continue;
			items[i] = content[i];
		}
		refreshItemsLists();
	}
	
	public static void addItems(params int[] content){
		for (int i = 0; i < content.Length; i++){
			if (content[i] == 0) continue;
			addItem(content[i], false);
		}
		refreshItemsLists();
	}
	
	public static bool  addItem (int item){
		return addItem(item, false);
	}
	
	public static bool addItem(int item, bool refresh){
		// Duplicates, ids of no type and a full slot kind all return false without changing the
		// grid.
		if (contains(item)) return false;
		
		int index;
		switch (getType(item)){
		    case TYPE_SUPPORT:
		        index = nextSupport();
		        break;
		    case TYPE_GLACE:
		        index = nextGlace();
		        break;
		    case TYPE_AGREMENT:
		        index = nextAgrement();
		        break;
		    default: 
		        return false;
		}
		
		if (index < 0) return false;
		
		items[index] = item;
		if(refresh) refreshItemsLists ();
		return true;
	} 
	
	public static void  refreshItemsLists (){
		refreshSupports();
		refreshGlaces();
		refreshAgrements();
	}
	
	private static void refreshSupports(){
		supports = new int[TOTAL_SUPPORTS];
		for (int i = 0; i < TOTAL_SUPPORTS; i++){
			// Supports sit at 0, 4, 8 and 12; the array is cut at the first empty one, which holds
			// because slots are filled in order.
			int index = i * 4;
			if (items[index] != 0)
				supports[i] = items[index];
			else{
				System.Array.Resize(ref supports, i);
				break;
			}
		}
	}
	
	private static void refreshGlaces(){
		glaces = new int[TOTAL_GLACES];
		int gc = 0;
		for (int i = 1; i < TOTAL_ITEMS ; i++){
			if (items[i] != 0)
				glaces[gc] = items[i];
			else{
                System.Array.Resize(ref glaces, gc);
                break;
            }
			gc++;
			// From slot 2 this jumps to 4, and the loop's own increment lands on 5, so the walk
			// visits 1, 2, 5, 6, 9, 10, 13, 14.
			if (i % 4 == 2) i += 2;
		}
	}
	
	private static void refreshAgrements(){
		agrements = new int[TOTAL_AGREMENTS];
		for (int i = 0; i < TOTAL_AGREMENTS; i++){
			int index = 3 + i * 4;
			if (items[index] != 0)
				agrements[i] = items[index];
			else{
				System.Array.Resize(ref agrements, i);
				break;
			}
		}
	}
	
	public static int getType(int item){
		if (isSupport(item)) return TYPE_SUPPORT;
		if (isGlace(item)) return TYPE_GLACE;
		if (isAgrement(item)) return TYPE_AGREMENT;
		return TYPE_NONE;
	}
	
	public static int getItemAt(int id){
		return items[id];
	}
	
	public static int getItemId(int item){
		for (int i = 0; i < items.Length; i++){
			if (items[i] == item) 
				return i;
		}
		return -1;
	}
	
	public static bool isSupport(int item){
		return (item > 0 && item <= 4);
	}

	public static bool isGlace(int item){
		return (item > 4 && item <= 12);
	}

	public static bool isAgrement(int item){
		return item > 12;
	}
	
	private static int nextSupport(){
		for (int i = 0; i < items.Length; i+=4){
			if (items[i] == 0) return i;
		}
		return -1;
	}
	
	private static int nextGlace(){
		for (int i = 0; i < items.Length; i++){
			int m = i % 4;
			if(m == 0 || m == 3) continue;
			if (items[i] == 0) return i;
		}
		return -1;
	}
	
	private static int nextAgrement(){
		for (int i = 3; i < items.Length; i+=4){
			if (items[i] == 0) return i;
		}
		return -1;
	}
	
	private static bool contains(int item){
		for (int i = 0; i < items.Length; i++){
			if (items[i] == item) 
				return true;
		}
		return false;
	}
	
	public static string getSpriteNameAt(int id){
		return getSpriteName(getItemAt(id));
	}
	
	/// <summary>
	/// Item 5 gives item_icecream_chocolat; item 0 gives an empty string, and a negative id has
	/// type 0 and fails with an index error at PREFIX[-1].
	/// </summary>
	public static string getSpriteName(int item){
		if (item == 0) 
			return string.Empty;
		return PREFIX[getType(item)-1] + SPRITES[item-1];
	}
	
	public static string getDefaultSprite(int id){
		return PREFIX[getType(id)-1] + "empty";
	}
}
