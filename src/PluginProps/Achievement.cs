using UnityEngine;

namespace PluginProps
{
	/// <summary>
	/// Store Achievement.
	/// </summary>
	[System.Serializable]
	public class Achievement
	{
		/// <summary>
		/// String identifier iOS
		/// </summary>
		public string idIOS;
		/// <summary>
		/// String identifier Android / Windows Phone
		/// </summary>
		public string idAndroid;
	}
}
