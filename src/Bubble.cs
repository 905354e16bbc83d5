/*
 * Moves one bubble sprite upward with a cosine sway on X, with size, look, opacity, speed and sway
 * picked at random by init. Once it rises past the top limit it re-randomizes and respawns below
 * the bottom. A bounce call plays a short squash toward a target scale and then springs
 * elastically back to one.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
	private const 		int SIZE = 128;
	private const 		float PERCENT = 0.650f;
	private const 		float MIN_SCALE = 0.500f;
	private const 		float MAX_SCALE = 1.250f;
	private const 		float MIN_ALPHA = 0.050f;
	private const 		float MAX_ALPHA = 0.500f;
	private const 		float MIN_SPEED = 50.000f;
	private const 		float MAX_SPEED = 150.000f;
	private const 		float MIN_SINUS = 0.300f;
	private const 		float MAX_SINUS = 2.000f;
	private const 		float MIN_RADIUS = 64.000f;
	private const 		float MAX_RADIUS = 64.000f;
	private const 		float MARGIN_W = 64.000f;
	private 			bool _moving = false;
	private 			bool _bouncing = false;
	private 			int _mHeight;
	private 			int _maxTop;
	private 			float _speed;
	private 			float _sinus;
	private 			float _radius;
	private 			float _fCos;
	private 			float _fBounce;
	private 			float _xBase;
	private 			Vector3 _pos;
	private 			Vector3 _startBounce;
	private 			Vector3 _finalBounce;
	private 			const float SPEED_BOUNCE = 1.000f;
	private 			Vector3 _lightBounce = new Vector3(1.1f, 0.9f, 1f);
	private 			Vector3 _hardBounce = new Vector3(1.250f, 0.700f, 1f);

	public 				UISprite sprite;

	void Start ()
	{
		init();
	}

	void LateUpdate ()
	{		
		if (_moving)
		{
			_pos = transform.localPosition;

			// Y Axis
			_pos.y += _speed * Time.deltaTime;

			// sinusoïdal movement on X axis
			_fCos += _sinus * Time.deltaTime;
			// Wrapping keeps the angle within one turn so it cannot grow without bound, and the
			// cosine is unchanged.
			_fCos %= Mathf.PI * 2f;

			// X swings around _xBase by ±_radius; for example, with scale 1 the radius is 64, so a
			// base of 100 gives x between 36 and 164.
			_pos.x = _xBase + Mathf.Cos(_fCos) * _radius;

			if (_bouncing)
			{
				_fBounce += SPEED_BOUNCE * Time.deltaTime;

				if (_fBounce > 1f)
				{
					_fBounce = 1f;
					_bouncing = false;
				}

				float percent;
				// The first 5% of the bounce squashes from the starting scale to the target, with
				// percent = _fBounce * 20 mapping 0..0.05 onto 0..1.
				if (_fBounce < 0.05f)
				{
					percent = _fBounce * 20f;
					transform.localScale = Lerp.transition(_startBounce, _finalBounce, Easing.easeOutSine(percent));
				}
				else
				{
					// The remaining 95% springs back to one; for example, _fBounce 0.525 gives
					// percent 0.5.
					percent = (_fBounce - 0.05f) / 0.95f;
					transform.localScale = Lerp.transition(_finalBounce, Vector3.one, Easing.easeOutElastic(percent));
				}
			}

			transform.localPosition = _pos;

			// _maxTop is half a sprite above ScreenManager.mHeight, so the bubble respawns only
			// once it has fully passed that line.
			if (_pos.y > _maxTop)
			{
				init();
				placeAtStart();
			}
		}
	}

	private void init()
	{
		// _xBase is taken from the current position, so placeAtStart or placeAtRandom set the real
		// base afterwards.
		_pos = transform.localPosition;
		_xBase = _pos.x;

		// new bubble
		sprite.spriteName = "Bubble" + (Random.value >= PERCENT ? "02" : "01");
		sprite.MarkAsChanged();

		// new size
		float scale = Random.Range(MIN_SCALE, MAX_SCALE);
		// With scale between 0.5 and 1.25, the side is between 64 and 160.
		sprite.width = (int) (SIZE * scale);
		sprite.height = (int) (SIZE * scale);

		_mHeight = (sprite.height / 2);
		_maxTop = ScreenManager.mHeight + _mHeight;

		// new alpha
		sprite.alpha = Random.Range(MIN_ALPHA, MAX_ALPHA);

		// new speed
		_speed = Random.Range(MIN_SPEED, MAX_SPEED) * scale;

		// new sinus
		_sinus = Random.Range(MIN_SINUS, MAX_SINUS) * (_speed / MAX_SPEED);
		_radius = Random.Range(MAX_RADIUS, MAX_RADIUS) * scale;
	}

	public void start()
	{
		_moving = true;
	}

	public void stop()
	{
		_moving = false;
	}

	public void OnPress(bool pressed)
	{
		if (pressed)
			bounce(true);
	}

	public void bounce()
	{
		bounce(false);
	}

	/// <summary>
	/// A new call restarts the bounce from the current scale, even if a bounce is still running.
	/// </summary>
	public void bounce(bool hard)
	{
		_fBounce = 0f;
		_startBounce = transform.localScale;
		_finalBounce = hard ? _hardBounce : _lightBounce;
		_bouncing = true;
	}

	public void placeAtStart()
	{
		// Random angle
		_fCos = Random.Range(0f, Mathf.PI * 2f);

		_pos = transform.localPosition;
		_pos.x = Random.Range(-(ScreenManager.mScreenWidth + MARGIN_W), ScreenManager.mScreenWidth + MARGIN_W);
		// The bubble starts 10 units below the mirror of the exit threshold, so it enters from
		// just off the bottom.
		_pos.y = -(_maxTop + 10);
		_xBase = _pos.x;
		transform.localPosition = _pos;
	}

	public void placeAtRandom()
	{
		// X, the sway angle and _xBase come from placeAtStart; only Y is replaced.
		placeAtStart();

		// Random x and y
		_pos.y = Random.Range(-ScreenManager.mScreenHeight, ScreenManager.mScreenHeight);
		transform.localPosition = _pos;
	}
}
