/*
 * Text-only button whose label is shrunk when it grows wider than fixedWidth.
 */
using UnityEngine;

/**
 * Bouton composé d'un texte
 */
public class TextButton : MenuButton {
	
	//--------------------------------------------------------------------------
	// ATTRIBUTS
	//--------------------------------------------------------------------------
	
	/** taille max en ligne */
	public int fixedWidth;
	
	
	//--------------------------------------------------------------------------
	// CONSTRUCTEUR
	//--------------------------------------------------------------------------
	
	// Use this for initialization
	protected override void Start () { }
	
	// Update is called once per frame
	protected override void Update () { }


	//--------------------------------------------------------------------------
	// METHODES PUBLIQUES
	//--------------------------------------------------------------------------
	 
	public override void setLabel(string str) {
		// The designed size is cached on the first call only. The label's current font size,
		// possibly reduced by an earlier call, is kept for the new text.
		if(_fontSize == 0) _fontSize = label.fontSize;
		label.text = str;
		
		// A fixedWidth of zero or less turns shrinking off.
		if(fixedWidth > 0 && label.width > fixedWidth)
			resizeLabel(fixedWidth);
	}
	
}
