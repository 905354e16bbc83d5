using UnityEngine;
using System;

namespace PluginProps 
{	
	[System.Serializable]
	public class InApp
	{		
		public string identifier;
		public string price;

		public event Action<bool> onchange = delegate {};
		
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="InApp"/> is buyed.
		/// </summary>
		/// <value><c>true</c> if buyed; otherwise, <c>false</c>.</value>
		public bool paid
		{
			get
			{
				return SecurePrefs.GetInt(identifier, 0) == 1;
			}
			set
			{
				SecurePrefs.SetInt(identifier, value ? 1 : 0);
				onchange(value);
			}
		}


		public void changed(bool b)
		{
Debug.Log("inapp changed : " + identifier + " " + b);			
			onchange(b);
		}
	}
}
