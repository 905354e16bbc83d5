/*
 * Drives one show or hide animation at a time on the object it sits on, blending its local
 * position, local scale and colour between a start value and a final value. Callers run init
 * first, which takes the current transform as the final pose, then call show or hide. Update moves
 * a shared progress value _f from 0 to 1 on show and from 1 back to 0 on hide. isFinished reports
 * each completed run once, and optional sounds play once per run after their own delay.
 */
using UnityEngine;

public class Transitions : MonoBehaviour {
	
	public  enum Method { Sine, Back, Elastic, Bounce }
	public  Method   showMethod;
	public  float    showDelay;
	public float    showSpeed    = 1.0f;
	public  Method   hideMethod;
	public  float    hideDelay;
	public float    hideSpeed    = 1.0f;

	public  bool     position;
	/// <summary>
	/// Offset added to the final position to get the start position; for example, a final position
	/// of (0,0,0) with a translation of (0,-100,0) makes show slide the element up from y = -100.
	/// </summary>
	public  Vector3  translation;

	public  bool     scale;
	/// <summary>
	/// Scale at progress 0; the scale at progress 1 is the transform scale captured by init.
	/// </summary>
	public  Vector3  startScale;

	public  bool     color;
	/// <summary>
	/// Defaults to transparent white, so an enabled colour channel fades in on show and out on
	/// hide.
	/// </summary>
	public  Color    fromColor    = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	public  Color    toColor      = Color.white;

	public bool scaleFit = false;

	public string soundShow = "";
	public string soundHide = "";
	public float soundShowDelay = 0f;
	public float soundHideDelay = 0f;


	// Private variables	
	bool     _finished    = false;
	bool _soundShow = false;
	bool _soundHide = false;
	
	const int STATE_NONE = 0;
	const int STATE_SHOW = 1;
	const int STATE_HIDE = 2;
	/// <summary>
	/// Only one of show or hide runs at a time; STATE_NONE means idle.
	/// </summary>
	int     _state       = STATE_NONE;
	/// <summary>
	/// Progress from 0 (start pose) to 1 (final pose); hide walks it back down, so hide replays the
	/// show path in reverse.
	/// </summary>
	float   _f           = 0;
	float _delay       = 0;
	/// <summary>
	/// Counts down only after the start delay has run out, so a sound delay is measured from when
	/// the motion begins.
	/// </summary>
	float _soundDelay = 0;

	Vector3 _startPos;
	Vector3 _finalPos;
	Vector3      _finalScale;


	UISprite _nguiSprite = null;



	void Start() {
	}

	/*
		Update function, performs the requested animation(s)
	 */
	void Update() {
		// With every channel off nothing advances, so states, delays and sounds all stay frozen.
		if (!position && !scale && !color) return;
		
		
		if (_state == STATE_SHOW) {
			if (_delay > 0) 
				_delay -= Time.deltaTime;
			if (_delay <= 0) {
				// With showSpeed 2, progress gains 2 per second and the run lasts 0.5 s after the
				// delay; the clamp below stops the last frame from overshooting 1.
				_f += showSpeed * Time.deltaTime;
				if (_f >= 1) {
					_f          = 1.0f;
					_state      = STATE_NONE;
					_finished   = true;
				}
				
				// Position and scale follow the eased curve, while colour uses the raw linear
				// progress.
				if (position)
					transform.localPosition = Lerp.transition(_startPos,  _finalPos,   easing(showMethod, _f));                                           
				if (scale)
					transform.localScale    = Lerp.transition(startScale, _finalScale, easing(showMethod, _f));
				if (color)
					setColor(Color.Lerp(fromColor, toColor, _f));

				if (_soundDelay > 0) 
					_soundDelay -= Time.deltaTime;
				if(_soundDelay <= 0)
				{
					// Latch so the show sound plays once per run; show clears it again.
					if(!_soundShow)
					{
						_soundShow = true;
						if(!string.IsNullOrEmpty(soundShow))
						{
							SoundManager.Instance.PlaySound(soundShow);
						}
					}
				}
			}
		}	
		
		if (_state == STATE_HIDE) {
			if (_delay > 0) 
				_delay -= Time.deltaTime;
			if (_delay <= 0) {
				// Same stepping as show but downwards; with hideSpeed 1, a run starting at 1
				// reaches 0 after one second.
				_f -= hideSpeed * Time.deltaTime;
				if (_f <= 0) {
					_f      = 0.0f;
					_state  = STATE_NONE;
					_finished = true;
				}
				
				if (position)
					transform.localPosition = Lerp.transition(_startPos,  _finalPos,   easing(hideMethod, _f));
				if (scale)
					transform.localScale    = Lerp.transition(startScale, _finalScale, easing(hideMethod, _f));
				if (color)
					setColor(Color.Lerp(fromColor, toColor, _f));

				if (_soundDelay > 0) 
					_soundDelay -= Time.deltaTime;
				if(_soundDelay <= 0)
				{
					if(!_soundHide)
					{
						_soundHide = true;
						if(!string.IsNullOrEmpty(soundHide))
						{
							SoundManager.Instance.PlaySound(soundHide);
						}
					}
				}
			}
		}
	}

	/*
		Initialise the internal variables of this Transitions script to prepare for the next Show or Hide call
	 */
	public void init() {
		_finished = false;
		
		_state      = STATE_NONE;
		// Whatever the transform holds now becomes the final pose, so call this while the element
		// sits where it should end up, and before show or hide; otherwise the final position and
		// scale stay at zero.
		_finalPos   = transform.localPosition;
		_startPos   = _finalPos + translation;
		_finalScale = transform.localScale;
		_delay = 0;
		_soundDelay = 0;
		_soundShow = false;
		_soundHide = false;
		if (translation == Vector3.zero)
			_startPos   = _finalPos;
		
		// Cached for setColor, which uses it only when no Renderer is present.
		_nguiSprite = this.GetComponent<UISprite>();
	}

	/*
		Final position used by position and scaling transitions
	 */
	public Vector3 finalPos {
		get { return _finalPos; }
		set { _finalPos = value; }
	}

	/*
		Final scale used by scaling transitions
	 */
	public Vector3 finalScale {
		get { return _finalScale; }
		set { _finalScale = value; }
	}


	/*
		Perform the Show transition, given a start delay
	 */
	public void show() {
		show(showDelay);
	}
	
	/*
		Perform the Show transition, UI element will appear on display, given delay
	 */
	public void show(float delay) {
		// A repeated show does not restart a running show, but a show during a hide resets
		// progress to 0, so the element jumps to its start pose.
		if (_state == STATE_SHOW) return;
		_state      = STATE_SHOW;
		_f          = 0.0f;
		_delay      = delay;
		_finished   = false;
		_soundDelay = soundShowDelay;
		_soundShow = false;
	}
	
	/*
		Perform the Hide transition, given hideDelay
	 */	
	public void hide() {
		hide(hideDelay);
	}

	/*
		Perform the Hide transition, given delay
	 */
	public void hide(float delay) {
		if (_state == STATE_HIDE) return;
		_state      = STATE_HIDE;
		// Hide always starts from full progress, so a hide during a show jumps the element to its
		// final pose first.
		_f          = 1.0f;
		_delay      = delay;
		_finished   = false;
		_soundDelay = soundHideDelay;
		_soundHide = false;
	}

	/*
		Initialise the start position, scale or colour
	 */
	public void setToStart() {
		// Applies the start values at once and cancels any running transition.
		if (position) 
			transform.localPosition = _startPos;
		if (scale) 
			transform.localScale    = startScale;
		if (color)
			setColor(fromColor);
		
		_finished = false;
		_state  = STATE_NONE;
	}
	
	/*
		Set the end position, scale or colour
	 */
	public void setToFinal() {
		if (position) 
			transform.localPosition = _finalPos;
		if (scale) 
			transform.localScale    = _finalScale;
		if (color)
			setColor(toColor);
		
		// Unlike a completed run, jumping straight to the end leaves isFinished false.
		_finished = false;
		_state  = STATE_NONE;
	}
	
	/*
		Returns a boolean of whether this transition has completed
	 */
	public bool isFinished() {
		// Reading clears the flag, so only the first caller after a completed run sees true.
		if (_finished) {
			_finished = false;
			return true;
		}
		
		return false;
	}

	/* 
	 	Easing curve function
	 */
	float easing(Method method, float f) {
		switch (method) {
			case Method.Sine:
			// Any value not listed below falls back to the sine curve.
			default:
				return Easing.easeOutSine(f);
			case Method.Back:
				return Easing.easeOutBack(f);
			case Method.Elastic:
				return Easing.easeOutElastic(f);
			case Method.Bounce:
				return Easing.easeOutBounce(f);
		}
	}

	void setColor(Color __color) {
		// A Renderer takes precedence over the cached NGUI sprite; with neither present, the
		// colour is dropped.
		if (gameObject.GetComponent<Renderer>() != null) {
			gameObject.GetComponent<Renderer>().material.color = __color;
		}
		else if (_nguiSprite != null) {
			_nguiSprite.color = __color;
		}
	}
}
