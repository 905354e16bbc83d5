/*
 * A menu button with a check mark that animates in or out over about 0.2 seconds, scaling and
 * fading together. toggle flips the state and starts the animation, while initCheck sets the state
 * at once without animating. refresh sizes the background to the label, and refreshCheck then
 * keeps the check mark 57 units in from the right edge.
 */
using UnityEngine;

public class ButtonCheck : MenuButton
{
	private const int MARGIN_LEFT = 32;
	private const int MARGIN_RIGHT = 128;
	private const int STATE_NONE = 0;
	private const int STATE_IN = 1;
	private const int STATE_OUT = 2;
	/// <summary>
	/// _f moves by 5 per second, so a full transition takes 0.2 seconds.
	/// </summary>
	private const float SPEED = 5f;
	private bool _checked;
	private int _state;
	private float _f;
	private Vector3 _scale;

	public 			UISprite check;
	public			bool resize = true;

	protected override void Start()
	{
	}

	protected override void Update()
	{
		if (_state == STATE_NONE)
			return;

		if (_state == STATE_IN)
		{
			_f += SPEED * Time.deltaTime;
			if (_f >= 1f)
			{
				_state = STATE_NONE;
				_f = 1f;
			}
		}
		else
		{
			_f -= SPEED * Time.deltaTime;
			if (_f <= 0f)
			{
				_state = STATE_NONE;
				_f = 0f;
			}
		}

		// Scale follows an ease-out curve, while alpha follows _f linearly.
		_scale = Vector3.one * Easing.easeOutSine(_f);
		check.transform.localScale = _scale;
		check.alpha = _f;
	}

	public void initCheck(bool c)
	{
		_checked = c;
		_state = STATE_NONE;
		// initCheck sets the final look immediately and cancels any running animation.
		check.transform.localScale = (c) ? Vector3.one : Vector3.zero;
		check.alpha = (c) ? 1f : 0f;
	}

	public override void setLabel(string str)
	{
		label.text = str;
		refresh();
	}

	protected override void refresh ()
	{
		if (!resize)
			return;

		// The width is the label plus 32 on the left and 128 on the right; when that exceeds
		// MAX_WIDTH, the label shrinks to fit.
		int realMargin = MARGIN_LEFT + MARGIN_RIGHT;
		float pw = label.width + realMargin;
		if (pw > MAX_WIDTH)
		{
			pw = MAX_WIDTH;
			resizeLabel(MAX_WIDTH - realMargin);
		}

		sprite.width = (int) pw;
		resizeCollider(pw);

		refreshCheck();
	}

	public void refreshCheck()
	{
		Vector3 v = check.transform.localPosition;
		v.x = (sprite.width / 2f) - 57f;
		check.transform.localPosition = v;
	}

	public bool toggle()
	{
		// Calcul de la prochaine anim
		if (_state == STATE_NONE)
			_f = (_checked) ? 1f : 0f;

		// on part de la ou on en etait
		else
			_f = 1f - _f;

		_state = (_checked) ? STATE_OUT : STATE_IN;

		// on inverse le bool
		_checked = !_checked;

		// The value returned is the new checked state.
		return _checked;
	}
}
