/*
 * Advertising options: which provider serves ads, which ad size is shown, and where the ad sits on
 * screen.
 */
using UnityEngine;
using System;

namespace PluginProps
{
	[Serializable]
	public enum AdProvider
	{
		NONE,
		DEBUG,
		ADMOBMEDIATION,
		MOPUB,
	}
	
	public enum AdType
	{
		BANNER = 1,
			SQUARE,
			LEADERBOARD,
			LARGEBANNER,
			SMARTBANNER,
	}

	public enum AdPos
	{
		/// <summary>
		/// Each position is its own bit.
		/// </summary>
		LEFT = 0x00000001,
		TOP = 0x00000002,
		RIGHT = 0x00000004,
		BOTTOM = 0x00000008,
		CENTER_VERTICAL = 0x00000010,
		CENTER_HORIZONTAL = 0x00000020,
		CENTER = 0x00000040,
	}
}
