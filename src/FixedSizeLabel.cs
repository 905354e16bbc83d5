/*
 * Sets a label's text and shrinks its font in proportion when the text is wider than maxWidth. The
 * first call records the original font size and width, with 0 meaning not yet set. For example,
 * maxWidth 300 and width 400 turn font 40 into 30.
 */
using UnityEngine;

public class FixedSizeLabel : MonoBehaviour
{
	private	int	_fontSize;

	public UILabel label;
	public int maxWidth;

	void Start()
	{
	}
	
	void Update()
	{
	}

	public int height
	{
		get {
			return label.height;
		}
	}

	public void setLabel(string str)
	{
		if (_fontSize == 0)
			_fontSize = label.fontSize;

		if (maxWidth == 0)
			maxWidth = label.width;

		// The original size is restored first, so each new text is measured from the full font
		// size.
		label.fontSize = _fontSize;
		label.text = str;

		Vector2 h = label.printedSize;
		if (label.width > maxWidth)
		{
			float ratio = (float) maxWidth / (float) label.width;
			label.fontSize = (int)(_fontSize * ratio);
		}
	}
}
