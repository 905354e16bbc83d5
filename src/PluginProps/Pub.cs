/*
 * Serializable ad slot settings: one class for iOS entries, and one for Android entries that also
 * carry a device and a provider.
 */
using UnityEngine;
using System;
namespace PluginProps
{	
	[Serializable]
	public class Pub
	{		
		public string identifier;
		public bool isiPad;
		public AdType type;
		public AdPos posX;
		public AdPos posY;
	}

	[Serializable]
	public class PubAndroid
	{
		public PubChooser.DeviceType device;
		public string identifier;
		public AdProvider provider;
		public AdType type;
		/// <summary>
		/// PluginScript.Awake ORs posX with posY to build the single AdPos it passes to initPub.
		/// </summary>
		public AdPos posX;
		public AdPos posY;
	}
}
