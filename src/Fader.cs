/*
 * Fades a UITexture's alpha from one value to another after an optional delay, and turns the
 * object off when the fade ends at 0. OnEnable caches the texture and applies ScreenManager's
 * scale. isFinished reports each completed fade once.
 */
using UnityEngine;

public class Fader : MonoBehaviour
{
	private bool _running;
	private bool _finished;
	private float _duration = 1f;
	private float _f;
	private float _from = 1f;
	private float _to;
	private float _delay;
	private UITexture _texture;

	void Start()
	{
	}

	void LateUpdate()
	{
		if (!_running || _texture == null)
			return;

		if (_delay > 0f)
		{
			_delay -= Time.deltaTime;
		}
		else
		{
			// _duration is added per second, so a value of 2 completes the fade in 0.5 seconds.
			_f += _duration * Time.deltaTime;
			if (_f >= 1f)
			{
				_f = 1f;
				_running = false;
				_finished = true;

				// Only fades that end at exactly 0 deactivate the object.
				if (_to == 0f)
					gameObject.SetActive(false);
			}

			_texture.alpha = Mathf.Lerp(_from, _to, _f);
		}
	}

	void OnEnable()
	{
		if (_texture == null)
			_texture = GetComponent<UITexture>();

		transform.localScale = ScreenManager.forceResize ? ScreenManager.scaleForced : ScreenManager.scale;
	}

	public bool isRunning()
	{
		return _running;
	}

	public bool isFinished()
	{
		if (_finished)
		{
			_finished = false;
			return true;
		}
		else
			return false;
	}

	public Color color
	{
		get {
			if (_texture == null)
				OnEnable();
			return _texture.color;
		}
		set {
			if (_texture == null)
				OnEnable();
			_texture.color = value;
		}
	}

	public float alpha
	{
		get { return _texture.alpha; }
	}

	public void show()
	{
		fade(2f, 0f, 1f, 0f);
	}

	public void show(float duration)
	{
		fade(duration, 0f, 1f, 0f);
	}

	public void show(float duration, float delay)
	{
		fade(duration, 0f, 1f, delay);
	}

	public void hide()
	{
		// Hiding starts from the texture's current alpha, so a partial fade continues without a
		// jump.
		fade(2f, alpha, 0f, 0f);
	}

	public void hide(float duration)
	{
		fade(duration, alpha, 0f, 0f);
	}

	public void hide(float duration, float delay)
	{
		fade(duration, alpha, 0f, delay);
	}

	public void fade(float duration, float from, float to)
	{
		fade(duration, from, to, 0f);
	}

	public void fade(float duration, float from, float to, float delay)
	{
		// The object is activated before any state is set.
		gameObject.SetActive(true);
		_texture.alpha = from;
		_duration = duration;
		_f = 0f;
		_from = from;
		_to = to;
		_delay = delay;
		_finished = false;
		_running = true;
	}
}
