/*
 * Picks a font and size for this object's UILabel from the current language code when the object
 * wakes. Awake reads TextManager.GetLang() and looks for an exact match. For some languages it
 * swaps in the system or alternative font from FontManager. It then scales the text by that
 * language's percentage, and for Japanese, Chinese and Vietnamese it moves the label down. Codes
 * that match no branch leave the label unchanged.
 */
using UnityEngine;

public class ResizeFontTranslation : MonoBehaviour {
	public bool resizeOnlyFont;

	private UILabel _label;

	/// <summary>
	/// Values are percentages. Because resize returns early on 100, only the entries below 100 have
	/// any effect.
	/// </summary>
	private float ChineseResize = 80;
	private float CzechResize = 100;
	private float FinnishResize = 100;
	private float FrenchResize = 100;
	private float GermanResize = 100;
	private float GreekResize = 100;
	private float IndonesianResize = 100;
	private float ItalianResize = 100;
	private float JapaneseResize = 80;
	private float KoreanResize = 100;
	private float LithuanianResize = 100;
	private float NorvegianResize = 100;
	private float PolishResize = 90;
	private float PortugueseResize = 100;
	private float RomanianResize = 100;
	private float RussianResize = 80;
	private float SerboCroatianResize = 100;
	private float SpanishResize = 100;
	private float SwedishResize = 100;
	private float TurkishResize = 90;
	private float ThaiResize = 80;
	private float VietnameseResize = 90;

	/// <summary>
	/// The factor last applied by resize, as a fraction. It stays 1 when nothing was scaled.
	/// </summary>
	private float _scale = 1f;

	private void Awake()
	{
		_label = gameObject.GetComponent<UILabel>();
		// The whole chain runs once, in Awake. Both regional Chinese codes share one branch, and
		// so do both Portuguese codes.
		if (TextManager.GetLang() == "ja") { // Japanese
			setSystemFont();
			resize(JapaneseResize);
			// recenter runs after resize. With resizeOnlyFont it therefore reads the already
			// reduced font size.
			recenter(5);
		}
		else if (TextManager.GetLang() == "ko") { // Korean
			setSystemFont();
			resize(KoreanResize);
		}
		else if (TextManager.GetLang().Equals("zh-rCN") || TextManager.GetLang().Equals("zh-rTW") ) { // Chinese
			setSystemFont();
			resize(ChineseResize);
			recenter(5);
		}
		else if (TextManager.GetLang() == "lt") { // Lithuanian
			resize(LithuanianResize);
		}
		else if (TextManager.GetLang().Equals("pt-rPT") || TextManager.GetLang().Equals("pt-rBR") ) { // Português
			resize(PortugueseResize);
		}
		else if (TextManager.GetLang() == "it") { // Italian
			resize(ItalianResize);
		}
		else if (TextManager.GetLang() == "cs") { // Czech
			resize(CzechResize);
		}
		else if (TextManager.GetLang() == "de") { // German
			resize(GermanResize);
		}
		else if (TextManager.GetLang() == "pl") { // Polish
			setAlternativeFont();
			resize(PolishResize);
		}
		else if (TextManager.GetLang() == "ru") { // Russian
			setAlternativeFont();
			resize(RussianResize);
		}
		else if (TextManager.GetLang() == "sr") { // SerboCroatian
			resize(SerboCroatianResize);
		}
		else if (TextManager.GetLang() == "ro") { // Romanian
			resize(RomanianResize);
		}
		else if (TextManager.GetLang() == "tr") { // Turkish
			setAlternativeFont();
			resize(TurkishResize);
		}
		else if (TextManager.GetLang() == "fi") { // Finnish
			resize(FinnishResize);
		}
		else if (TextManager.GetLang() == "id") { // Indonesian
			resize(IndonesianResize);
		}
		else if (TextManager.GetLang() == "el") { // Greek
			resize(GreekResize);
		}
		else if (TextManager.GetLang() == "fr") { // French
			resize(FrenchResize);
		}
		else if (TextManager.GetLang() == "es") { // Spanish
			resize(SpanishResize);
		}
		else if (TextManager.GetLang() == "no") { // Norvegian
			resize(NorvegianResize);
		}
		else if (TextManager.GetLang() == "sv") { // Swedish
			resize(SwedishResize);
		}
		else if (TextManager.GetLang() == "th") { // Thai
			setSystemFont();
			resize(ThaiResize);
		}
		else if (TextManager.GetLang() == "vi") { // Vietnamese
			setAlternativeFont();
			resize(VietnameseResize);
			recenter(5);
		}
	}

	void Update () {
	}

	/// <summary>
	/// Turns the percentage into a fraction and applies it in one of two ways. It either multiplies
	/// the label's fontSize, truncating to int, or scales the transform's x and y while leaving z
	/// unchanged. Example with 80: a font size of 30 becomes 24, and a scale of (1,1,1) becomes
	/// (0.8,0.8,1).
	/// </summary>
	void resize(float scale) {
		if (scale == 100) {
			return;
		}
		_scale = scale / 100f;

		if ( resizeOnlyFont ) {
			_label.fontSize = (int) ( _label.fontSize * _scale );
		}
		else {
			transform.localScale = new Vector3(transform.localScale.x * _scale, transform.localScale.y * _scale, transform.localScale.z);
		}
	}

	/// <summary>
	/// Lowers the label on both y and z by a percentage of its current font size. Example: percent
	/// 5 with font size 24 subtracts 1.2 from each. A percent of 0 changes nothing.
	/// </summary>
	void recenter(float percent) {
		if (percent == 0)
			return;
		percent = percent / 100f;
		float resize = _label.fontSize * percent;
		Vector3 pos = transform.localPosition;
		pos.y = pos.y - resize;
		pos.z = pos.z - resize;
		transform.localPosition = pos;
	}

	/// <summary>
	/// Both the font and its material are replaced so the label renders with the new font.
	/// FontManager.Instance must already exist when Awake runs.
	/// </summary>
	void setAlternativeFont () {
		_label.trueTypeFont = FontManager.Instance.AlternativeFont;
		_label.material = FontManager.Instance.AlternativeFont.material;
	}

	void setSystemFont () {
		_label.trueTypeFont = FontManager.Instance.SystemFont;
		_label.material = FontManager.Instance.SystemFont.material;
	}
}
