/*
 * Spawns decorative dessert parts on a timer and flings each one across the menu screen until it
 * leaves the view. JumpPanel counts down a random delay and instantiates the item prefab as its
 * own child, then calls JumpItem.init, because JumpItem's Start does nothing. init builds a random
 * part, sizes its halo shadow and calls jump. jump picks an entry edge and a starting velocity.
 * Update then moves the item under constant downward acceleration until it is off-screen and
 * destroys it. The static lastItem and lastJump are shared by all items, so two spawns in a row
 * never repeat the same part type or entry direction.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class JumpItem : MonoBehaviour {

	private const int JUMP = 0;
	private const int FALL = 1;
	private const int LEFT = 2;
	private const int RIGHT = 3;
	private const float MIN_ROT = -720;
	private const float MAX_ROT = 720;

	private const float FRICTION = 0.998f;
	private const float ACCEL = 1750;
	
	public GameObject part;
	public GameObject contener;
	public UISprite shadow;
	
	private bool _moving;
	
	private bool _rotate = true;
	
	private int _width;
	private int _height;
	private int _direction;
	
	private float _rotation;
	private float _friction;
	private float _speedX;
	private float _speedY;
	
	private Vector3 _pos;
	private Vector3 _oldPos;
	
	private GameObject _item;
	
	// Use this for initialization
	void Start () { }
	
	// Update is called once per frame
	void Update () {
		if(!_moving) return;
		
		_oldPos = transform.localPosition;
		
		_pos = transform.localPosition;
		_pos.x += _speedX * Time.deltaTime;
		// This adds v*dt - ACCEL*dt²/2, which is the exact step for constant acceleration over the
		// frame. For example, with _speedY 1500 and dt 0.02 the item rises 30 - 0.35 = 29.65
		// units.
		_pos.y += (_speedY - Time.deltaTime * ACCEL/2) * Time.deltaTime;
		transform.localPosition = _pos;
		
		// Horizontal speed loses 0.2% each frame, while vertical speed loses ACCEL units per
		// second.
		_speedX *= FRICTION;
		_speedY -= Time.deltaTime * ACCEL;
		
		if(_rotate) {
			contener.transform.Rotate(Vector3.forward, _rotation * Time.deltaTime);
			shadow.transform.Rotate(Vector3.forward, _rotation * Time.deltaTime);
		}
		else {
			// Parts that don't spin point along their path instead. The angle comes from this
			// frame's displacement, so an item moving straight up (diff 0,1) gets 90 + 90 = 180
			// degrees.
			Vector3 diff = _pos - _oldPos;
			float angle = Mathf.Atan2(diff.y,diff.x) * Mathf.Rad2Deg;
			contener.transform.rotation = Quaternion.AngleAxis(angle + 90, Vector3.forward);
			shadow.transform.rotation = Quaternion.AngleAxis(angle + 90, Vector3.forward);
		}
		// Spin decays by the per-item factor that jump draws between FRICTION and 1.
		_rotation *= _friction;
		
		// There is no check against the top edge, so items thrown upward can leave the view and
		// fall back in. Removal happens only past either side or below the bottom, with a margin
		// of the item's size.
		if(_pos.x <= -(ScreenManager.mScreenWidth + _width) || _pos.x >= ScreenManager.mScreenWidth + _width || _pos.y <= -(ScreenManager.mScreenHeight + _height)) {
			Destroy(gameObject);
		}
	}

	public void init() {
		_item = GameObject.Instantiate(part) as GameObject;
		_item.transform.parent = contener.transform;
		_item.transform.localScale = Vector3.one;
		_item.transform.localPosition = Vector3.zero;
		
		Part p = _item.GetComponent<Part>();
		
		_item.gameObject.layer = gameObject.layer;
		p.child.gameObject.layer = gameObject.layer;

		int type;
		do {
			// The integer Range excludes its upper bound, so types run from 1 to 16. The loop
			// rerolls while the type matches the previous spawn.
			type = Random.Range(1, 17);
		} while (type == JumpPanel.lastItem);

		JumpPanel.lastItem = type;
		
		p.set(-1, type);
		
		// The chocolate coulis gets its own halo sprite. It also keeps a fixed orientation that
		// follows its motion instead of spinning.
		if(p.item != Item.COULIS_CHOCOLAT) {
			shadow.spriteName = ItemsManager.isGlace(type) ? "part_icecream_halo" : PartsPanel.getSpriteName(type) + "_halo";
		}
		else {
			shadow.spriteName = "part_agrement_coulis_halo2";
		}
		// The shadow takes the native size of its atlas sprite, so each halo keeps its original
		// proportions.
		UISpriteData s = shadow.GetAtlasSprite();
		shadow.width = s.width;
		shadow.height = s.height;
		
		_width = Mathf.Max(p.sprite.width, p.child.width);
		_height = Mathf.Max(p.sprite.height, p.child.height);
		// The part sits half its height below the contener origin, so rotations of contener pivot
		// around that point.
		_item.transform.localPosition = new Vector3(0, -_height/2f, 0);
		
		_rotate = ! (p.item == Item.COULIS_CHOCOLAT);
		
		jump();
	}
	
	public void jump() {
		
		// w is the larger side and h the smaller. They are used as margins so every start point is
		// fully off-screen whatever the item's rotation.
		float w = Mathf.Max(_width, _height);
		float h = Mathf.Min(_width, _height);
		
		do {
			_direction = Random.Range(0, 4);
		} while(_direction == JumpPanel.lastJump);
		
		JumpPanel.lastJump = _direction;
		
		_rotation = Random.Range(MIN_ROT, MAX_ROT);
		_friction = Random.Range(FRICTION, 1);
		if(_rotate) {
			float o = Random.Range(-180f, 180f);
			contener.transform.Rotate(Vector3.forward, o);
			shadow.transform.Rotate(Vector3.forward, o);
		}
		
		_oldPos = transform.localPosition;
		
		switch(_direction) {
			
			// Items launched from below get a horizontal speed whose sign is opposite to their x,
			// so they drift toward the centre. At x = 300, Sign gives 1 and the speed falls in 0
			// to -250.
			case JUMP :
				_oldPos.x = Random.Range(-ScreenManager.mScreenWidth + h/2, ScreenManager.mScreenWidth - h/2);
				_oldPos.y = -ScreenManager.mScreenHeight - w/2;
				_speedX = Random.Range(0f, -250f) * Mathf.Sign(_oldPos.x);
				_speedY = Random.Range(1250f, 2000f);
				break;
				
			case FALL :
				_rotation /= 3;
				_oldPos.x = Random.Range(-ScreenManager.mScreenWidth + h/2, ScreenManager.mScreenWidth - h/2);
				_oldPos.y = ScreenManager.mHeight + w/2;
				_speedX = Random.Range(0f, -250f) * Mathf.Sign(_oldPos.x);
				_speedY = Random.Range(0f, -500f);
				break;

			case LEFT :
				_oldPos.x = -(ScreenManager.mScreenWidth + w/2);
				_oldPos.y = Random.Range(-(ScreenManager.mScreenHeight - _height), (float)_height);
				_speedX = Random.Range(500f, 1000f);
				// Side throws keep |speedX| + speedY equal to 2000. For example, speedX 700 gives
				// speedY 1300, so slower horizontal throws arc higher.
				_speedY = 2000 - _speedX;
				break;
				
			case RIGHT :
				_oldPos.x = ScreenManager.mScreenWidth + w/2;
				_oldPos.y = Random.Range(-(ScreenManager.mScreenHeight - _height), (float)_height);
				_speedX = Random.Range(-500f, -1000f);
				_speedY = 2000 + _speedX;
				break;
		}
		
		transform.localPosition = _oldPos;
		_moving = true;
	}

}

//------------------------------------------------------------------------------

public class JumpPanel : MonoBehaviour {
	
	public static int lastItem = -1;
	public static int lastJump = -1;

	public GameObject itemPrefab;
	
	private bool _limited;
	
	private bool _running = true;
	private float _delay = 3;
	
	// Use this for initialization
	void Start () { }
	
	// Update is called once per frame
	void Update () {
		if(!_running) return;
		
		// Nothing spawns during the first 3 seconds, which is the initial _delay.
		if(_delay > 0) _delay -= Time.deltaTime;
		else {
			addItem();
			_delay = getDelay();
		}
	}
	
	public bool limited {
		// Setting this also redraws the delay. An unlimited panel spawns every 0.5 to 1.5 s, a
		// limited one every 2 to 4 s.
		set {
			_limited = value;
			_delay = getDelay();
		}
		get { return _limited; }
	}
	
	public float delay {
		set { _delay = value; }
		get { return _delay; }
	}
	
	public void hide() {
		_running = false;
		clear();
		gameObject.SetActive(false);
	}
	
	public void play() {
		play(_limited);
	}
	
	public void play(bool limit) {
		gameObject.SetActive(true);
		limited = limit;
		// Resuming after stop or hide spawns an item on the next frame instead of waiting out the
		// new delay.
		if(!_running) _delay = 0;
		_running = true;
	}
	
	public void stop() {
		_running = false;
	}
	
	public void clear() {
		int c = transform.childCount;
		// Destroy takes effect at the end of the frame, so childCount and the indices stay valid
		// for the whole loop.
		for(int i = 0; i < c; i++) Destroy(transform.GetChild(i).gameObject);
		_delay = 3;
	}
	
	private void addItem() {
		GameObject go = GameObject.Instantiate(itemPrefab) as GameObject;
		// The item is parented before init runs, so the positions jump sets are in this panel's
		// local space.
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		go.GetComponent<JumpItem>().init();
	}

	private float getDelay() {
		if(!_limited) return Random.Range(0.5f, 1.5f);
		return Random.Range(2f, 4f);
	}
	
}
