/*
 * Animates the tutorial pointer: a hand that taps over an item slot while a halo pulses under it.
 * showAt turns an item into a slot position. The pointer either fades in there or glides there
 * from its current target. Each Update advances a one-second tap cycle, the fade and the glide,
 * and freezes while GameStage.paused is set. _counter counts down the cycles and calls hide when
 * it reaches zero.
 */
using UnityEngine;

public class TutoHand : MonoBehaviour {
	
	//--------------------------------------------------------------------------
	// CONSTANTES
	//--------------------------------------------------------------------------
	
	private const int DECAL_X = 24;
	private const int DECAL_Y = -24;
	private const float BUMP_SPEED = 1.0f;
	private const float ALPHA_SPEED = 6.0f;
	private const float MOVE_SPEED = 4.0f;
	
	private const int ANIM_NONE = 0;
	private const int ANIM_SHOW = 1;
	private const int ANIM_HIDE = 2;
	
	private Vector3 _pointDecal		= new Vector3(DECAL_X, DECAL_Y, 0.0f);
	/// <summary>
	/// The hand rests a third of the tap offset away on the opposite side, so a tap travels from
	/// there past the target.
	/// </summary>
	private Vector3 _handDecal		= new Vector3(-DECAL_X/3, -DECAL_Y/3, 0.0f);
	private Vector3 _haloScale		= new Vector3(1.2f, 1.2f, 1.2f);
	
	
	//--------------------------------------------------------------------------
	// ATTRIBUTS
	//--------------------------------------------------------------------------
	
	public UIPanel itemPanel;
	
	public UISprite hand, halo;
	
	private bool _moving;
	private int _state, _currentItem, _counter;
	private float _fBump, _fAlpha, _fMove;
	private Vector3 _posFrom, _posTo;
	
	
	//--------------------------------------------------------------------------
	// CONSTRUCTEUR
	//--------------------------------------------------------------------------
	
	void Start () { 
	}
	
	void Update () {
		
		if(GameStage.paused) return;
		
		float f1, f2;
		Vector3 pos = _posTo;
		
		// During the first half-second, f1 rises from 0 to 1 and the halo is fully opaque. In the
		// second half, both fall back to 0; at _fBump 0.75, f1 and the halo alpha are 0.5.
		_fBump += BUMP_SPEED * Time.deltaTime;
		
		if(_fBump < 0.5f) {
			f1 = _fBump*2;
			f2 = 1;
		}
		else {
			f1 = 1 - (_fBump - 0.5f)*2;
			f2 = f1;
			if(_fBump >= 1) {
				_fBump--;
				// A count of -1 from showAt(item) only goes further negative, so those pulses run
				// until hide is called.
				_counter --;
				// The halo snaps to the target only when a cycle ends, so during a glide it stays
				// behind until then.
				halo.transform.localPosition = _posTo;
				if(_counter == 0) hide();
			}
		}
		
		if(_state == ANIM_SHOW) { // apparition
			_fAlpha += ALPHA_SPEED * Time.deltaTime;
			if(_fAlpha >= 1) {
				_fAlpha = 1;
				_state = ANIM_NONE;
			}
		}
		else if(_state == ANIM_HIDE) { // disparition
			_fAlpha -= ALPHA_SPEED * Time.deltaTime;
			if(_fAlpha <= 0) {
				_fAlpha = 0;
				_state = ANIM_NONE;
				gameObject.SetActive(false);
			}
		}
		else _fAlpha = 1;
		
		if(_moving) {
			// At MOVE_SPEED 4, a glide between slots lasts a quarter of a second.
			_fMove += MOVE_SPEED * Time.deltaTime;
			if(_fMove >= 1) {
				_fMove = 1;
				_moving = false;
			}
			pos = Vector3.Lerp(_posFrom, _posTo, Easing.easeInOutSine(_fMove));
		}
		
		hand.transform.localPosition = _handDecal + pos + Vector3.Lerp(Vector3.zero, _pointDecal, Easing.easeOutSine(f1));
		hand.alpha = _fAlpha;
		halo.transform.localScale = Lerp.transition(Vector3.zero, _haloScale, Easing.easeOutSine(_fBump));
		halo.color = Color.Lerp(Color.cyan, Color.white, _fBump);
		halo.alpha = f2 * _fAlpha;
	}
	
	public void showAt(int item) {
		showAt(item, -1);
	}
	
	public void showAt(int item, int count) {
		_counter = count;
		// Asking again for the current item only updates the pulse count.
		if(_currentItem == item) return;
		
		// on mémorise l'item
		_currentItem = item;
		
		// On calcul la position à viser
		item = ItemsManager.getItemId(item);
		// Slots form a grid of 4 rows per column, and the x offset is counted back from column 3.
		// For example, id 6 gives row 2 and column 1, so x -= 212 + 53 and y += 228 + 53. The
		// final ±53 moves to the slot centre.
		int p = item % 4;
		int c = item / 4;
		Vector3 v = itemPanel.transform.localPosition;
		v.x -= (3-c) * 106;
		if(p > 0 && p < 3) v.y += 122 + (p-1)*106;
		else if(p == 3) v.y += 350;
		v.x -= 53;
		v.y += 53;
		
		// soit ça vient de se montrer et donc on se positionne direct à l'endroit cible
		if(!gameObject.activeSelf) {
			// If the pointer was hidden, it appears directly at the target and fades in. A visible
			// pointer glides instead.
			gameObject.SetActive(true);
			_state = ANIM_SHOW;
			_fBump = 0;
			_fAlpha = 0;
			hand.alpha = 0;
			halo.alpha = 0;
			_posFrom = v;
			_posTo = v;
			hand.transform.localPosition = v;
			halo.transform.localPosition = v;
			halo.transform.localScale = Vector3.zero;
		}
		// soit on déplace la tutomain à l'endroit indiqué
		else {
			_posFrom = _posTo;
			_posTo = v;
			_fMove = 0;
			_moving = true;
			if(_state == ANIM_HIDE) _state = ANIM_SHOW;
		}
	}
	
	public void hide() {
		// Resetting _currentItem makes the next showAt of the same item run in full.
		_currentItem = 0;
		_state = ANIM_HIDE;
	}

}
