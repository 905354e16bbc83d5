/*
 * Drives the shared menu backdrop: it sets or cross-fades the camera clear color and the strip
 * tint between paired colors, switches between a strips layout and a rotating-sun layout, and
 * shows or hides the UI root. Stages call setColor for an instant change or fadeToStage for an
 * animated one, and Update advances any running fade each frame.
 */
using UnityEngine;

public class Background : MonoBehaviour {

	#region Fields

	public const int TYPE_STRIPS = 0;
	public const int TYPE_SHINNY = 1;

	public const int BG_COLOR_YELLOW = 1;
	public const int BG_COLOR_BLUE = 2;
	public const int BG_COLOR_PINK = 3;
	
	private const float SPEED_FADE = 1;
	private const float SPEED_ROT = 16;

	public UIRoot root;
	public Camera cam;
	public BubblesPanel bubbles;
	public UITexture[] cols;
	public GameObject sunny;
	public GameObject sun;
	public UITexture gradient;
	public JumpPanel jumpItems;

	/// <summary>
	/// Colors come in pairs: for index k, entry 2k is the camera background and 2k+1 tints every
	/// strip, so valid indices run from 0 to 5.
	/// </summary>
	private readonly Color32[] COLORS = new Color32[]{
		Color.black, Color.black, 
		new Color32(230, 239, 245, 255), new Color32(189, 208, 238, 255), 
		new Color32(246, 228, 221, 255), new Color32(238, 188, 186, 255), 
		new Color32(221, 245, 233, 255), new Color32(167, 226, 197, 255),
		Color.black, Color.black,
		Color.black, Color.black
	};

	private bool _fading;
	private int _type;
	private int _current = 1;
	private int _fadeTo;
	private float _f;

	#endregion

	#region Callbacks

	void Start() {

	}

	void Update() {
		if (_fading) {
			// With SPEED_FADE at 1 a fade takes about one second; Color32.Lerp clamps its factor,
			// so a frame that pushes _f past 1 lands exactly on the target pair.
			_f += SPEED_FADE * Time.deltaTime;
			Color32 color1 = Color32.Lerp(COLORS[_current * 2], COLORS[_fadeTo * 2], _f);
			Color32 color2 = Color32.Lerp(COLORS[_current * 2 + 1], COLORS[_fadeTo * 2 + 1], _f);
			setColors(color1, color2);
			if (_f >= 1){
				_fading = false;
				_current = _fadeTo;
			}
		}
		
		// The sun turns 16 degrees per second, only in the shiny layout.
		if (_type == TYPE_SHINNY)
			sun.transform.Rotate(new Vector3(0, 0, 1), SPEED_ROT*Time.deltaTime);
	}
	#endregion

	#region Properties

	public int type {
		get {
			return _type;
		}
		set {
			// Because the field starts at 0 (TYPE_STRIPS), setting strips before any other type
			// returns here and leaves the objects' active states untouched.
			if (_type == value) return;
			
			_type = value;
			foreach (UITexture col in cols) {
				col.gameObject.SetActive(_type == TYPE_STRIPS);
			}
			
			sunny.SetActive(_type == TYPE_SHINNY);
			
			jumpItems.gameObject.SetActive(_type == TYPE_STRIPS);
			bubbles.gameObject.SetActive(_type == TYPE_STRIPS);
		}
	}

	#endregion

	#region Public methods

	public void fadeToStage(int stage) {
		if (_current == stage) return;
		
		// Retargeting mid-fade treats the old target as the new start and mirrors progress: fading
		// 1 to 2 at _f 0.3, a call for 3 fades 2 to 3 from 0.7.
		if (_fading) {
			_current = _fadeTo;
			_f = 1 - _f;
		}
		else {
			_f = 0;
		}
		_fadeTo = stage;
		_fading = true;
	}

	public void setColor(int index) {
		// Recording the index makes a later fadeToStage start from it; a fade already running
		// keeps writing its colors until _f reaches 1.
		_current = index;
		index *= 2;
		setColors(COLORS[index], COLORS[index + 1]);
	}

	#endregion

	#region Private methods

	private void setColors(Color32 color1, Color32 color2) {
		cam.backgroundColor = color1;
		foreach (UITexture col in cols) {
			col.color = color2;
		}
	}

	#endregion

	public void hide() {
		root.gameObject.SetActive(false);
	}

	public void show() {
		root.gameObject.SetActive(true);
	}
}
