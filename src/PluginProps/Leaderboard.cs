using UnityEngine;

namespace PluginProps
{
	/// <summary>
	/// Store Leaderboard.
	/// </summary>
	[System.Serializable]
	public class Leaderboard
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
