// Stand-in for NGUI (its classes live in the global namespace, as NGUI's own do): the widgets'
// state with no drawing. A label measures its text from its font size, a sprite's atlas entry is a
// blank placeholder.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public virtual int width { get { return mWidth; } set { mWidth = value; } }
	public virtual int height { get { return mHeight; } set { mHeight = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>
	/// Does nothing here; in NGUI it flags the widget so its geometry is rebuilt.
	/// </summary>
	public void MarkAsChanged() { }
}

public class UISpriteData
{
	public int width = 128;
	public int height = 128;
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = string.Empty;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	/// <summary>The atlas holds blank placeholders, all of one size.</summary>
	public UISpriteData GetAtlasSprite() { return new UISpriteData(); }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = string.Empty;
	[SerializeField] int mFontSize = 32;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

	public Font trueTypeFont;
	public Material material;

	public string text { get { return mText; } set { mText = value ?? string.Empty; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }

	string[] lines { get { return mText.Split('\n'); } }

	// A character is half the font size wide, a line the font size high.
	float measuredWidth {
		get {
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.Length);
			return longest * mFontSize * 0.5f;
		}
	}

	int wrappedLines {
		get {
			int count = 0;
			foreach (string line in lines) count += Math.Max(1, (int) Math.Ceiling(line.Length * mFontSize * 0.5f / Math.Max(1, mWidth)));
			return count;
		}
	}

	public override int width {
		get { return mOverflow == Overflow.ResizeFreely ? (int) Math.Ceiling(measuredWidth) : mWidth; }
		set { mWidth = value; }
	}

	public override int height {
		get {
			if (mOverflow == Overflow.ResizeFreely) return lines.Length * mFontSize;
			if (mOverflow == Overflow.ResizeHeight) return wrappedLines * mFontSize;
			return mHeight;
		}
		set { mHeight = value; }
	}

	public Vector2 printedSize {
		get {
			if (mOverflow == Overflow.ResizeFreely) return new Vector2(measuredWidth, lines.Length * mFontSize);
			float w = Math.Min(measuredWidth, mWidth);
			float h = wrappedLines * mFontSize;
			if (mOverflow == Overflow.ResizeHeight) return new Vector2(w, h);
			return new Vector2(w, Math.Min(h, mHeight));
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector4 baseClipRegion;
	public Vector2 clipSoftness;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 1066;

	/// <summary>
	/// Always the manual height here; in NGUI it follows the root's scaling style and can come from
	/// the screen height.
	/// </summary>
	public int activeHeight { get { return manualHeight; } }
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement;

	/// <summary>
	/// Empty here; in NGUI it moves the content back to its start position.
	/// </summary>
	public void ResetPosition() { }
}
