/*
 * Screen overlay colour of a stage's camera. SetScreenOverlayColor sets it at once; StartFade moves
 * it from the current colour to the given one over the duration, in Update.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour {

	private Color _color = new Color(0, 0, 0, 0);
	private Color _from;
	private Color _to;
	private float _duration;
	private float _f = 1;

	void Update() {
		if (_f >= 1) return;
		_f += Time.deltaTime / _duration;
		_color = Color.Lerp(_from, _to, _f);
	}

	public void SetScreenOverlayColor(Color color) {
		_color = color;
		_f = 1;
	}

	public void StartFade(Color color, float duration) {
		_from = _color;
		_to = color;
		_duration = duration;
		_f = 0;
		if (duration <= 0) SetScreenOverlayColor(color);
	}
}
