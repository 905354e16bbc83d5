/*
 * Drives one buddy through a slide in and out. Show picks random colours, sex, facing and
 * mirroring, places the container past the screen width on the positive-x side, and eases it to
 * its local origin. Hide eases it from the origin to the mirrored negative-x position and then
 * deactivates the buddy. Update runs the current slide after an optional delay and returns to the
 * idle state once progress reaches 1.
 */
using UnityEngine;

public class BuddyContener : MonoBehaviour {
	private const int STATE_NONE = 0;
	private const int STATE_SHOW = 1;
	private const int STATE_HIDE = 2;

	private const float SPEED_SHOW = 2;
	private const float SPEED_HIDE = 3;

	public Buddy buddy;

	readonly Vector3 INVERT = new Vector3 (-1, 1, 1);
	readonly Color32[] SKIN_COLORS = new Color32[] {
		new Color32(248, 216, 169, 255),
		new Color32(251, 233, 205, 255),
		new Color32(231, 183, 152, 255),
		new Color32(207, 146, 84, 255),
		new Color32(114, 72, 36, 255),
		new Color32(249, 205, 169, 255),
		new Color32(184, 127, 72, 255),
		new Color32(161, 109, 60, 255),
		new Color32(137, 91, 48, 255)
	};

	readonly Color32[] PUPIL_COLORS = new Color32[] {
		new Color32(143, 184, 255, 255),
		new Color32(210, 227, 255, 255),
		new Color32(255, 100, 145, 255),
		new Color32(72, 255, 58, 255),
		new Color32(255, 59, 209, 255),
		new Color32(255, 212, 50, 255),
		new Color32(54, 127, 255, 255),
		new Color32(193, 255, 60, 255),
		new Color32(255, 144, 33, 255)
	};

	readonly Color32[] MISC_COLORS = new Color32[] {
		new Color32(163, 145, 0, 255),
		new Color32(162, 46, 7, 255),
		new Color32(164, 1, 28, 255),
		new Color32(255, 238, 0, 255),
		new Color32(163, 145, 1, 255),
		new Color32(255, 39, 2, 255),
		new Color32(165, 0, 254, 255),
		new Color32(92, 255, 0, 255),
		new Color32(0, 135, 255, 255),
		new Color32(255, 251, 187, 255),
		new Color32(181, 141, 255, 255),
		new Color32(143, 255, 238, 255),
		new Color32(0, 255, 242, 255),
		new Color32(255, 255, 255, 255),
		new Color32(168, 168, 168, 255),
		new Color32(82, 82, 82, 255),
		new Color32(47, 46, 0, 255),
		new Color32(46, 14, 0, 255),
		new Color32(46, 0, 3, 255),
		new Color32(45, 0, 31, 255),
		new Color32(29, 0, 46, 255),
		new Color32(0, 0, 47, 255),
		new Color32(8, 47, 0, 255)
	};


	int _state;
	float _f;
	float _delay;

	Vector3 _pos;
	Vector3 _startPos;
	Vector3 _finishPos;

	// init
	void Start ()
	{
		
	}

	// update
	void Update ()
	{
		if (_state == STATE_NONE)
		{
            return;
        }
		// The delay is used up before any movement starts, and the frame that finishes it does not
		// advance the slide.
		if (_delay > 0)
		{
            _delay -= Time.deltaTime;
        }
		else if (_state == STATE_SHOW)
		{
            // A speed of 2 makes the slide-in take about half a second; hide's speed of 3 makes
            // the slide-out take about a third.
            _f += SPEED_SHOW * Time.deltaTime;
			// Clamping progress to 1 lands the container exactly on its target before the state
			// goes idle.
			if (_f >= 1)
			{
                _f = 1;
                _state = STATE_NONE;
            }
            transform.localPosition = Lerp.transition(_startPos, Vector3.zero, Easing.easeOutBack(_f));
        }
		else if (_state == STATE_HIDE)
		{
            _f += SPEED_HIDE * Time.deltaTime;
			if (_f >= 1)
			{
                _f = 1;
                _state = STATE_NONE;
                buddy.gameObject.SetActive (false);
            }
            // Hide always starts from the local origin, not from wherever the container currently
            // is.
            transform.localPosition = Lerp.transition(Vector3.zero, _finishPos, Easing.easeInSine(_f));
        }
	}

	public void init ()
	{
		_state = STATE_NONE;
		_f = 0;
		buddy.cleanMe ();
		buddy.gameObject.SetActive (false);
	}

	public void setRandomBuddy ()
	{
		// Random.Range with ints excludes its maximum, so every index of each array can be picked.
		// Hair and body draw independently from the same list and may match.
		BuddyStandAloneManager.Instance.skinColor = SKIN_COLORS [Random.Range (0, SKIN_COLORS.Length)];
		BuddyStandAloneManager.Instance.pupilColor = PUPIL_COLORS [Random.Range (0, PUPIL_COLORS.Length)];
		BuddyStandAloneManager.Instance.hairColor = MISC_COLORS [Random.Range (0, MISC_COLORS.Length)];
		BuddyStandAloneManager.Instance.bodyColor = MISC_COLORS [Random.Range (0, MISC_COLORS.Length)];
		BuddyStandAloneManager.Instance.buddySex = Random.value < 0.5f ?
			GlobalEnums.enumBuddySexType.Male : GlobalEnums.enumBuddySexType.Female;
		// The colours and sex are assigned to the manager before this call, which receives only
		// the random front or back angle.
		BuddyStandAloneManager.Instance.createRandomBuddy (Random.value < 0.5f ?
			GlobalEnums.enumBuddyAngle.Front : GlobalEnums.enumBuddyAngle.Inclined);
		// INVERT mirrors the container horizontally half the time.
		transform.localScale = Random.value < 0.5f ? Vector3.one : INVERT;
	}

	public void setToStart ()
	{
		// A zero start position means the positions have not been computed yet. They are worked
		// out once from the first child's texture and then kept.
		if (_startPos == Vector3.zero)
		{
			float width = buddy.transform.GetChild (0).GetComponent<UITexture> ().width / 2;
			_pos = transform.localPosition;
			// For example, a screen width of 800 and a texture 200 wide give a start x of 900 and,
			// once negated, a finish x of -900. Y and z stay as they were.
			_pos.x = ScreenManager.mScreenWidth + width;
			_startPos = _pos;
			_pos.x *= -1;
			_finishPos = _pos;
		}
		transform.localPosition = _startPos;
	}

	public void show ()
	{
		show (0);
    }

	public void show (float delay)
	{
		buddy.gameObject.SetActive (true);
		setRandomBuddy ();
		setToStart ();
		_f = 0;
		_delay = delay;
		_state = STATE_SHOW;
	}

	public void hide ()
	{
		hide (0);
	}

	public void hide (float delay)
	{
		_f = 0;
		_delay = delay;
		_state = STATE_HIDE;
	}
}
