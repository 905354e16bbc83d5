/*
 * Makes a group of menu buttons look alike by giving all of them the widest sprite width and the
 * smallest label font size found among them. unify also passes the new width to each button's
 * resizeCollider and refreshes check buttons, while unifyLabel changes only the font size.
 */
using UnityEngine;

/// <summary>
/// Our UI unifyer for menu buttons.
/// </summary>
public static class UIunify {

	/// <summary>
	/// Alters the widths and font sizes of many buttons to provide consistency throughout the project.
	/// </summary>
	/// <param name="buttons">Buttons.</param>
	public static void unify(params MenuButton[] buttons) {
		// Empty input returns early, which also keeps buttons[0] below in range.
		if	(buttons.Length == 0) return;
		// Collects the largest width; for widths 120, 160 and 140, every button ends at 160.
		int 	maxW	= 0;

		int 	minLabel	= buttons[0].label.fontSize;

		// Find largest width and smallest font size
		foreach (MenuButton button in buttons) {
			if (button.sprite.width > maxW)
				maxW     = button.sprite.width;
			if (button.label.fontSize < minLabel)
				minLabel = button.label.fontSize;
		}

		// Set everything to the found values
		foreach (MenuButton button in buttons) {
			button.sprite.width       = maxW;
			button.resizeCollider(maxW);
			button.label.fontSize     = minLabel;
			// Check buttons are refreshed after their width and font change.
			if (button is ButtonCheck)
				(button as ButtonCheck).refreshCheck();
		}
	}


	/// <summary>
	/// Unifies the font size of the labels of more than one button.
	/// </summary>
	/// <param name="buttons">Buttons.</param>
	public static void unifyLabel(params MenuButton[] buttons) {
		if	(buttons.Length == 0) return;

		int 	minLabel	= buttons[0].label.fontSize;
		
		// Find smallest values
		foreach (MenuButton button in buttons) {
			if (button.label.fontSize < minLabel)
				minLabel = button.label.fontSize;
		}
		
		// Set everything to the smallest values
		foreach (MenuButton button in buttons) {
			button.label.fontSize     = minLabel;
		}
	}
}
