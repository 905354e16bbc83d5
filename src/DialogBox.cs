/*
 * An animated dialog panel that first fades in its background or its control icons, then grows
 * from MIN_HEIGHT to a height computed from the title and content. The hide animation runs the
 * same steps in reverse. Set type, titleText and contentText first, then call show, which measures
 * the labels to compute finalHeight. While the height changes, setChildPos re-clips the scrolling
 * content and moves each control so that it keeps its distance from the top or bottom edge.
 * isFinished reports the end of each animation only once.
 */
using UnityEngine;

public class DialogBox : MonoBehaviour
{
	public const int TYPE_NONE = 0;
	public const int TYPE_CLOSE = 1;
	public const int TYPE_PROMPT = 2;
	public const int TYPE_VALID = 3;
	public const int TYPE_ASK4RATE = 4;
	public const int TYPE_ABOUT = 5;
	private const int STATE_NONE = 0;
	private const int STATE_SHOW = 1;
	private const int STATE_HIDE = 2;
	private const int MIN_HEIGHT = 126;
	private const int MAX_HEIGHT = 800;
	private const int LABEL_DECAL = 32;
	private const int MARGIN_BOTTOM = 24;
	private const float ALPHA_OPEN = 0.2f;
	private const float SPEED_SHOW = 2f;
	private const float SPEED_HIDE = 2.5f;
	private int _type;
	private int _state;
	private float _f;
	private float _delay;
	private float _closeDecal;
	private float _promptDecal;
	private float _validDecal;
	private float _labelDecal;
	private float _askDecal;
	private float _starsDecal;
	private float _squareDecal;
	private Vector3 _closePos;
	private Vector3 _promptPos;
	private Vector3 _validPos;
	private Vector3 _askPos;
	private Vector3 _starsPos;
	private Vector3 _squarePos;
	private bool _finished;
	private bool _showSound;
	private bool _hideSound;

	public UIPanel panel;
	public UIScrollView view;
	public FixedSizeLabel title;
	public UISprite separator;
	public UILabel label;
	public BoxCollider collider;
	public UISprite sprite;
	public UISprite close;
	public UISprite prompt;
	public UISprite valid;
	public UISprite ask;
	public UISprite stars;
	public UISprite square;
	public MenuButton[] buttons;

	[HideInInspector]
	public int finalHeight = MAX_HEIGHT;
	[HideInInspector]
	public bool hasValid;

	void Start()
	{
		_closePos = close.transform.localPosition;
		if (ScreenManager.mScreenWidth < _closePos.x)
		{
			_closePos.x = ScreenManager.mScreenWidth - 2f;
			close.transform.localPosition = _closePos;
		}
		_closePos = close.transform.localPosition;
		// The close and stars offsets are measured from the top edge (half minus y), while prompt,
		// valid, ask and square are measured from the bottom edge (half plus y), all at
		// MIN_HEIGHT. The close icon is first pulled inside ScreenManager.mScreenWidth.
		_closeDecal = (MIN_HEIGHT / 2f) - _closePos.y;

		_promptPos = prompt.transform.localPosition;
		_promptDecal = (MIN_HEIGHT / 2f) + _promptPos.y;

		_validPos = valid.transform.localPosition;
		_validDecal = (MIN_HEIGHT / 2f) + _validPos.y;

		_askPos = ask.transform.localPosition;
		_askDecal = (MIN_HEIGHT / 2f) + _askPos.y;

		_starsPos = stars.transform.localPosition;
		_starsDecal = (MIN_HEIGHT / 2f) - _starsPos.y;

		_squarePos = square.transform.localPosition;
		_squareDecal = (MIN_HEIGHT / 2f) + _squarePos.y;

		// Init Buttons texts
		buttons[1].setLabel(TextManager.GetText("res_yes"));
		buttons[2].setLabel(TextManager.GetText("res_no"));
		buttons[3].setLabel(TextManager.GetText((_type == TYPE_ABOUT) ? "res_policy" : "res_ok"));
		buttons[4].setLabel(TextManager.GetText("res_noask"));
		// Buttons 1 and 2 are unified together after their labels are set.
		UIunify.unifyLabel(new MenuButton[] { buttons[1], buttons[2] });
	}
	
	void Update()
	{
		if (_state == STATE_NONE)
			return;

		if (_delay > 0f)
		{
			_delay -= Time.deltaTime;
		}
		else
		{
			// etat SHOW / _f de 0 à 1
			if (_state == STATE_SHOW)
			{
				// At 2 per second, showing takes 0.5 seconds after any delay. On completion it
				// clears hasValid, flags _finished and activates the buttons.
				_f += SPEED_SHOW * Time.deltaTime;
				if (_f >= 1f)
				{
					_f = 1f;
					_state = STATE_NONE;
					hasValid = false;
					_finished = true;
					activate();
				}
				if (!_showSound)
				{
					_showSound = true;
					// The _showSound flag limits the sound to one play per show call.
					SoundManager.Instance.PlaySound("sfx_ingame_newdayarrive");
				}
			}
			// Etat HIDE / _f de 1 à 0
			else
			{
				// Hiding takes 0.4 seconds and turns the object off at the end unless hasValid is
				// set.
				_f -= SPEED_HIDE * Time.deltaTime;
				if (_f <= 0f)
				{
					_f = 0f;
					_state = STATE_NONE;
					_finished = true;
					if (!hasValid)
						gameObject.SetActive(false);
				}
				if (!_hideSound)
				{
					_hideSound = true;
					SoundManager.Instance.PlaySound("sfx_ingame_newdayleave");
				}
			}

			// L'alpha du background scale de 0 à ALPHA_OPEN
			if (_f < ALPHA_OPEN)
			{
				// During the first 20% of _f, the background fades; when hasValid is set, the
				// buttons fade instead. For example, _f 0.1 gives alpha 0.5.
				float alpha = _f * (1f / ALPHA_OPEN);
				if (hasValid)
					setButtonsAlpha(alpha);
				else
					sprite.alpha = alpha;
			}
			else
			{
				float speed = 1.25f;
				sprite.alpha = 1f;
				setButtonsAlpha(1f);
				// (_f - 0.2) * 1.25 maps 0.2..1 onto 0..1; for example, _f 0.6 gives 0.5, which
				// eases to a height halfway between 126 and finalHeight.
				sprite.height = (int) Mathf.Lerp(MIN_HEIGHT, finalHeight, Easing.easeInOutQuad((_f - ALPHA_OPEN) * speed));

				setChildPos(sprite.height);
			}
		}
	}

	public bool isVisible()
	{
		// A dialog that is still playing its hide animation already counts as not visible.
		return (gameObject.activeSelf && _state != STATE_HIDE);
	}

	public bool isFinished()
	{
		// Reading the flag clears it, so only the first caller after an animation gets true.
		if (_finished)
		{
			_finished = false;
			return true;
		}
		else
			return false;
	}

	public int type
	{
		get
		{
			return _type;
		}
		set
		{
			// Controls are switched only when the type actually changes; any unknown value falls
			// through to TYPE_NONE and hides them all.
			if (_type != value)
			{
				_type = value;
				switch (_type)
				{
					default:
					case TYPE_NONE:
						close.gameObject.SetActive(false);
						prompt.gameObject.SetActive(false);
						valid.gameObject.SetActive(false);
						square.gameObject.SetActive(false);
						ask.gameObject.SetActive(false);
						stars.gameObject.SetActive(false);
						break;
					
					case TYPE_CLOSE:
						close.gameObject.SetActive(true);
						prompt.gameObject.SetActive(false);
						valid.gameObject.SetActive(false);
						square.gameObject.SetActive(false);
						ask.gameObject.SetActive(false);
						stars.gameObject.SetActive(false);
						break;
					
					case TYPE_PROMPT:
						close.gameObject.SetActive(false);
						prompt.gameObject.SetActive(true);
						valid.gameObject.SetActive(false);
						square.gameObject.SetActive(false);
						ask.gameObject.SetActive(false);
						stars.gameObject.SetActive(false);
						break;
					
					case TYPE_VALID:
						close.gameObject.SetActive(false);
						prompt.gameObject.SetActive(false);
						valid.gameObject.SetActive(true);
						square.gameObject.SetActive(false);
						ask.gameObject.SetActive(false);
						stars.gameObject.SetActive(false);
						buttons[3].setLabel(TextManager.GetText("res_ok"));
						buttons[3].sprite.spriteName = "Bouton_BG_02_Red";
						decalValid(false);
						break;
					
					case TYPE_ASK4RATE:
						close.gameObject.SetActive(false);
						prompt.gameObject.SetActive(true);
						valid.gameObject.SetActive(false);
						square.gameObject.SetActive(false);
						// The ask control appears only when PrefManager.isFirstAsk4Rate returns
						// false.
						ask.gameObject.SetActive(!PrefManager.isFirstAsk4Rate());
						stars.gameObject.SetActive(true);
						break;
					
					case TYPE_ABOUT:
						close.gameObject.SetActive(true);
						prompt.gameObject.SetActive(false);
						valid.gameObject.SetActive(true);
						square.gameObject.SetActive(true);
						ask.gameObject.SetActive(false);
						stars.gameObject.SetActive(false);
						buttons[3].setLabel(TextManager.GetText("res_policy"));
						buttons[3].sprite.spriteName = "Bouton_BG_02";
						decalValid(true);
						break;
				}
			}
		}
	}

	private void decalValid(bool decal)
	{
		Vector3 v = valid.transform.localPosition;
		v.x = (decal) ? 56 : 0;
		// _validPos is updated too, because setChildPos rebuilds the position from it.
		_validPos.x = v.x;
		valid.transform.localPosition = v;
	}

	public string titleText
	{
		get
		{
			return title.label.text;
		}
		set
		{
			if (!string.IsNullOrEmpty(value))
			{
				title.gameObject.SetActive(true);
				title.setLabel(value);
				// _labelDecal is set to the same 32 on both branches.
				_labelDecal = LABEL_DECAL;

				// Decal pour le content
				Vector2 h = title.label.printedSize;
				Vector3 v = Vector3.zero;
				// The separator sits just under the title.
				v.y = -title.height;
				separator.transform.localPosition = v;
			}
			else
			{
				title.gameObject.SetActive(false);
				_labelDecal = LABEL_DECAL;
			}
		}
	}

	public string contentText
	{
		get
		{
			return label.text;
		}
		set
		{
			if (!string.IsNullOrEmpty(value))
			{
				label.gameObject.SetActive(true);
				label.text = value;
				Vector2 h = label.printedSize;
				// The height is compared against whatever finalHeight is at that moment, which is
				// MAX_HEIGHT until a show has computed another value.
				if (label.height + _labelDecal > (finalHeight - MIN_HEIGHT))
				{
					collider.enabled = true;
					resizeCollider();
				}
				else
				{
					collider.enabled = false;
				}
			}
			else
			{
				label.gameObject.SetActive(false);
				collider.enabled = false;
			}
		}
	}

	public void clearTexts()
	{
		title.gameObject.SetActive(false);
		label.gameObject.SetActive(false);
	}

	public void show()
	{
		show(0f);
	}

	public void show(float delay)
	{
		// Impossible de changer en cours...
		if (_state == STATE_SHOW)
			return;

		gameObject.SetActive(true);

		// reset des positions
		sprite.alpha = (hasValid) ? 1f : 0f;
		sprite.height = MIN_HEIGHT;
		_finished = false;
		_showSound = false;

		_f = 0f;
		_delay = delay;
		_state = STATE_SHOW;

		setButtonsAlpha((hasValid) ? 0f : 1f);
		view.ResetPosition();

		if (title.gameObject.activeSelf || label.gameObject.activeSelf)
		{
			// For example, a 200 content label, 40 title and TYPE_CLOSE give 200 + 126 + 32 + 40 +
			// 24 = 422, and any result is capped at 800.
			finalHeight = (int) (label.height + MIN_HEIGHT + _labelDecal);
			
			if (title.gameObject.activeSelf)
				finalHeight += title.label.height;

			finalHeight += (type != TYPE_NONE) ? MARGIN_BOTTOM : (int) panel.clipSoftness.y;

			if (finalHeight > MAX_HEIGHT)
				finalHeight = MAX_HEIGHT;
		}
	}

	public void hide()
	{
		hide(0f);
	}

	public void hide(float delay)
	{
		// Impossible de changer en cours...
		if (_state == STATE_HIDE)
			return;

		// Buttons are deactivated as soon as hiding starts, before the animation runs.
		deactivate();

		_finished = false;
		_hideSound = false;
		_f = 1f;
		_delay = delay;
		_state = STATE_HIDE;
	}


	public void setChildPos(int height)
	{
		Vector3 v;
		Vector4 region;
		float half = height / 2f;

		region = panel.baseClipRegion;
		// The clip height is the panel height minus 126, clamped between 1 and 674 (800 minus
		// 126).
		region.w = Mathf.Clamp(height - (MIN_HEIGHT), 1, 674);
		panel.baseClipRegion = region;
		view.movement = UIScrollView.Movement.Vertical;

		v = title.transform.localPosition;
		// The title is placed at the top of the clip region, less its soft edge. The label then
		// goes below the title, offset by the title height and _labelDecal.
		v.y = (region.w - panel.clipSoftness.y) / 2f;
		title.transform.localPosition = v;

		v = label.transform.localPosition;
		v.y = title.transform.localPosition.y - title.label.height - _labelDecal;
		label.transform.localPosition = v;

		v = _closePos;
		// Top-anchored controls use half minus their offset; for example, at height 422, half is
		// 211.
		v.y = half - _closeDecal;
		close.transform.localPosition = v;
		v = _promptPos;
		v.y = _promptDecal - half;
		prompt.transform.localPosition = v;
		v = _validPos;
		v.y = _validDecal - half;
		valid.transform.localPosition = v;
		v = _askPos;
		v.y = _askDecal - half;
		ask.transform.localPosition = v;
		v = _starsPos;
		v.y = half - _starsDecal;
		stars.transform.localPosition = v;
		v = _squarePos;
		v.y = _squareDecal - half;
		square.transform.localPosition = v;
	}

	private void setButtonsAlpha(float alpha)
	{
		close.alpha = alpha;
		prompt.alpha = alpha;
		valid.alpha = alpha;
		ask.alpha = alpha;
	}

	private void resizeCollider()
	{
		// The collider is 500 wide and covers the title, the gap and the label, with its center
		// shifted to match.
		collider.size = new Vector3(500f, label.height + _labelDecal + title.height, 1f);
		Vector3 v = collider.center;
		v.y = (_labelDecal + title.height - label.height) / 2f;
		collider.center = v;
	}

	public void activate()
	{
		setActivated(true);
	}

	public void deactivate()
	{
		setActivated(false);
	}

	public void setActivated(bool active)
	{
		foreach(MenuButton b in buttons)
		{
			// Null entries in the array are skipped.
			if (b == null)
				continue;
			
			b.setActivated(active);
		}
	}

}
