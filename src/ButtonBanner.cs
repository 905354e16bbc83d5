/*
 * Banner sprite behind a label inside a clipping panel. setLabel resizes the banner to the text,
 * either growing with the text up to MAX_WIDTH or staying at the screen width and shrinking the
 * font. show takes the current size as its target, so setLabel must come first. The animation then
 * fades the sprite in during the first 20% and widens the sprite and clip region over the rest.
 * hide plays the same steps in reverse.
 */
using UnityEngine;

public class ButtonBanner : MonoBehaviour {
	
	private const int MIN_WIDTH = 192;
	private const int MAX_WIDTH = 600;
	private const int MIN_HEIGHT = 80;
	private const int MARGIN_W = 64;
	private const int MARGIN_TOP = 10;
	private const int MARGIN_BOTTOM = 48;
	
	private const int STATE_NONE = 0;
	private const int STATE_SHOW = 1;
	private const int STATE_HIDE = 2;

	private const float SPEED = 2;
	
	public UISprite sprite;
	public UIPanel panel;
	public UILabel label;

	public bool fixedWidth;

	private bool _inited;
	
	private int _innerWidth;
	
	private Vector2 _size = Vector2.zero;
	private Vector2 _region = Vector2.zero;
	
	private int _fontSize;
	
	private int _state;
	private float _f;
	
	private float _delay;
	
	// Use this for initialization
	void Start () { }
	
	// Update is called once per frame
	void Update () {

		if(_state == STATE_NONE) return;
	
		// The frame on which the delay runs out still doesn't animate; progress starts on the next
		// one.
		if(_delay > 0) {
			_delay -= Time.deltaTime;
			if(_delay <= 0) _delay = 0;
		}
		else {
			
			if(_state == STATE_SHOW) { // apparition
				_f += SPEED * Time.deltaTime;
				if(_f >= 1) {
					_f = 1;
					_state = STATE_NONE;
				}
			}
			else if(_state == STATE_HIDE) { // disparition
				_f -= SPEED * Time.deltaTime;
				if(_f <= 0) {
					_f = 0;
					_state = STATE_NONE;
				}
			}
			
			// The remaining 80% of progress is remapped to 0–1. For example, _f 0.6 gives 0.4 *
			// 1.25 = 0.5, so after easing the width is halfway from 192 to the target.
			if(_f < 0.2f) sprite.alpha = _f*5;
			else {
				float f = Easing.easeInOutSine((_f-0.2f) * 1.25f);
				sprite.alpha = 1;
				setSize(f);
			}
		}
	}
	
	public void init() {
		if(_inited) return;
		// on fixe des valeurs par défaut
		sprite.width = (int)(ScreenManager.screenWidth - 48);
		_innerWidth = sprite.width - 2*(MARGIN_W);
		
		_inited = true;
	}
	
	public void setLabel(string text) {
		
		if(_fontSize == 0) _fontSize = label.fontSize;
		else label.fontSize = _fontSize;
		
		// ResizeFreely lets label.width report the text's natural width before resizeBanner
		// measures it.
		label.overflowMethod = UILabel.Overflow.ResizeFreely;
		label.text = text;
		Vector2 ls = label.printedSize;
		
		resizeBanner();
	}
	
	private void resizeBanner() {
		
		if(sprite == null) return;

		int w = MARGIN_W*2;
		int t = label.width + w;
		
		if(!fixedWidth) {
			// The total width is capped at 600. Over that, the label is boxed to 472 (600 - 128)
			// and shrinks its content to fit.
			if(t > MAX_WIDTH) {
				label.overflowMethod = UILabel.Overflow.ShrinkContent;
				label.width = MAX_WIDTH - w;
				Vector2 ls = label.printedSize;
			}
			sprite.width = label.width + w;
		}
		else {
			// With a fixed width, clip softness is added to the needed width. For example, a
			// 400-wide label with softness 4 needs 560; if that exceeds _innerWidth, the font is
			// scaled by 400/560.
			t += (int)panel.clipSoftness.x*8;
			if(t > _innerWidth) {
				float v = (float)label.width / (float)t;
				label.fontSize = (int)(_fontSize * v);
			}
			sprite.width = _innerWidth + 2*MARGIN_W;
		}
		// The banner is 58 units taller than the label: 10 units above and 48 below.
		sprite.height = label.height + MARGIN_TOP + MARGIN_BOTTOM;
		
		if(panel != null) setPanelSize(sprite.width, sprite.height);
	}
	
	public void show() {
		show(0);
	}
	
	public void show(float delay) {
		_delay = delay;
		_size.Set(sprite.width, sprite.height);
		// The clip region spans the sprite minus its side margins, widened by twice the vertical
		// softness, over the full height.
		_region.Set(sprite.width - 2*(MARGIN_W-panel.clipSoftness.y), sprite.height);
		setSize(0);
		_f = 0;
		sprite.alpha = 0;
		_state = STATE_SHOW;
	}
	
	public void hide() {
		hide(0);
	}
	
	public void hide(float delay) {
		_delay = delay;
		_f = 1;
		_state = STATE_HIDE;
	}
	
	private void setSize(float f) {
		sprite.width = (int)Mathf.Lerp(MIN_WIDTH, _size.x, f);
		// The clip width starts at 1 rather than 0.
		setPanelSize(Mathf.Lerp(1, _region.x, f), _region.y);
	}
	
	private void setPanelSize(float width, float height) {
		Vector4 v = panel.baseClipRegion;
		v.z = width;
		v.w = height;
		panel.baseClipRegion = v;
	}

}
