/*
 * A menu button whose background widens to fit its label, with 36 units on each side. When resize
 * is false, it instead shrinks the label to fit the current background width.
 */
using UnityEngine;

public class ButtonLabel : MenuButton
{
	private int _marginW = 36;

	public bool resize = true;

	protected override void Start()
	{
	}

	protected override void Update()
	{
	}

	public override void setLabel(string str)
	{
		text = str;
		refresh();
	}

	public int width
	{
		get {
			return sprite.width;
		}
		set {
			sprite.width = value;
		}
	}

	protected override void refresh()
	{
		float pw;
		int realMargin = _marginW * 2;
		
		// The base font size is restored before measuring, so earlier shrinking does not carry
		// over.
		label.fontSize = _fontSize;

		// test multiline
		Vector2 h = label.printedSize;

		// The label width is multiplied by its X scale to get the drawn width.
		float printW = label.width * label.transform.localScale.x;

		if (resize)
		{
			pw = printW + realMargin;
			if (pw > MAX_WIDTH)
			{
				pw = MAX_WIDTH;
				resizeLabel(MAX_WIDTH - realMargin);
			}
			
			sprite.width = (int) pw;
			resizeCollider(pw);
		}
		else
		{
			// With a fixed background, the label gets the background width minus both margins.
			pw = sprite.width - realMargin;
			if (printW > pw)
				resizeLabel((int) pw);
		}
	}
}
