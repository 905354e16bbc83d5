/*
 * Shared options for avatar items: sex, view angle, item slot and button action.
 */
using UnityEngine;


namespace GlobalEnums
{
	/// <summary>
	/// Each value is a single bit, so sexes can be combined with bitwise OR.
	/// </summary>
	public enum enumBuddySexType
	{
		None		= 0,
		UniSex 		= 1 << 0,
		Male		= 1 << 1,
		Female		= 1 << 2,
	}
	public enum enumBuddyAngle
	{
		Front		= 0,
		Inclined	= 1,
	}
	public enum enumBuddyItemType
	{
		None		= 0,
		Body		= 1,
		Head		= 2,

		Mouth		= 3,
		Nose		= 4,
		Eyes		= 5,
		Eyebrows	= 6,

		Glasses		= 7,
		Hair		= 8,
		Piercings	= 9,
		Skin		= 10,
		Beard		= 11,
		Accessories	= 12,
	}
	public enum enumGUIButtonType
	{
		None = 0,
		SwitchBuddyAngle,
		ChangeBuddy,
	}
}
