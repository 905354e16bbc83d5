/*
 * Title bar stretched to the screen width, with its label's font reduced so the text fits inside
 * 80-unit margins. init must run before setLabel.
 */
using UnityEngine;

public class TitleLabel : MonoBehaviour {

	private const int MARGIN_W = 80;

	public UISprite sprite;
	public UILabel label;

	private int _innerWidth;
	private int _fontSize = -1;
	
	// Use this for initialization
	void Start () { }
	
	// Update is called once per frame
	void Update () { }
	
	public void init() {
		sprite.width = (int)(ScreenManager.screenWidth - 24);
		_innerWidth = sprite.width - 2 * MARGIN_W;
	}
	
	public void setLabel(string str) {
		if(label == null) return;
		
		// -1 marks the size as not yet captured. Later calls restore the designed size before
		// measuring.
		if(_fontSize == -1) _fontSize = label.fontSize;
		else label.fontSize = _fontSize;
		
		label.text = str;
		
		if(label.width > _innerWidth) {
			// For example, an inner width of 560 and a 700-wide label at size 40 give 40 * 0.8 =
			// 32.
			float w = (float)_innerWidth / (float)label.width;
			label.fontSize = (int)(_fontSize * w);
		}
	}
	
}
