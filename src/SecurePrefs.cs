using UnityEngine;

using System;
using System.Security.Cryptography;
using System.Text;

public class SecurePrefs {

	private static string _key = string.Empty;

	static string getKey()
	{
		if (string.IsNullOrEmpty(_key))
		{
			_key  = PlayerPrefs.GetString("UIH+KHJGu54654kyigkIT+", string.Empty);
			if (string.IsNullOrEmpty(_key))
			{
				_key = Guid.NewGuid().ToString().Replace("-", String.Empty).Substring(0, 32);
				PlayerPrefs.SetString("UIH+KHJGu54654kyigkIT+", _key);
				PlayerPrefs.Save();
			}
		}

		return _key;
	}
	
	
	public static void reloadKey()
	{
		_key = String.Empty;
		
		getKey();
	}
	
	/// <summary>
	/// Gets the string.
	/// </summary>
	/// <param name="param">Param.</param>
	public static string GetString(string param)
	{
		return GetString(param, string.Empty);
	}

	/// <summary>
	/// Gets the string.
	/// </summary>
	/// <param name="param">Param.</param>
	/// <param name="defaultValue">Default value.</param>
	public static string GetString(string param, string defaultValue)
	{
		string val = PlayerPrefs.GetString(Encrypt(param), defaultValue);

		if (val != defaultValue && !string.IsNullOrEmpty(val))
		{
			return Decrypt(val);
		}
		return defaultValue;
	}

	/// <summary>
	/// Gets the string.
	/// </summary>
	/// <param name="param">Param.</param>
	public static string RAWGetString(string param)
	{
		return RAWGetString(param, string.Empty);
	}
	
	/// <summary>
	/// Gets the string.
	/// </summary>
	/// <param name="param">Param.</param>
	/// <param name="defaultValue">Default value.</param>
	public static string RAWGetString(string param, string defaultValue)
	{
		string val = PlayerPrefs.GetString(Encrypt(param), defaultValue);

		if (val != defaultValue)
		{
			return val;
		}
		return defaultValue;
	}
	
	/// <summary>
	/// Sets the string.
	/// </summary>
	/// <param name="param">Param.</param>
	/// <param name="text">Text.</param>
	public static void SetString(string param, string text)
	{
		PlayerPrefs.SetString(Encrypt(param), Encrypt(text));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Gets the int.
	/// </summary>
	/// <param name="param">Param.</param>
	public static int GetInt(string param)
	{
		return GetInt(param, 0);
	}

	/// <summary>
	/// Gets the int.
	/// </summary>
	/// <param name="param">Param.</param>
	/// <param name="defaultValue">Default value.</param>
	public static int GetInt(string param, int defaultValue)
	{
		string val = PlayerPrefs.GetString(Encrypt(param), defaultValue.ToString());

		if (val != defaultValue.ToString() && !string.IsNullOrEmpty(val))
		{
			return Int32.Parse(Decrypt(val));
		}
		
		return defaultValue;
	}



	/// <summary>
	/// Sets the int.
	/// </summary>
	/// <param name="param">Parameter.</param>
	/// <param name="num">Number.</param>
	public static void SetInt(string param, int num)
	{
		PlayerPrefs.SetString(Encrypt(param), Encrypt(num.ToString()));
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Gets the float.
	/// </summary>
	/// <param name="param">Param.</param>
	public static float GetFloat(string param)
	{
		return GetFloat(param, 0.0f);
	}
	
	/// <summary>
	/// Gets the float.
	/// </summary>
	/// <param name="param">Param.</param>
	/// <param name="defaultValue">Default value.</param>
	public static float GetFloat(string param, float defaultValue)
	{
		string val = PlayerPrefs.GetString(Encrypt(param), defaultValue.ToString());
		
		if (val != defaultValue.ToString() && !string.IsNullOrEmpty(val))
		{
			return float.Parse(Decrypt(val));
		}
		
		return defaultValue;
	}
	
	
	
	/// <summary>
	/// Sets the float.
	/// </summary>
	/// <param name="param">Parameter.</param>
	/// <param name="num">Number.</param>
	public static void SetFloat(string param, float num)
	{
		PlayerPrefs.SetString(Encrypt(param), Encrypt(num.ToString()));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Encrypt the specified toEncrypt.
	/// </summary>
	/// <param name="toEncrypt">To encrypt.</param>
	public static string Encrypt(string toEncrypt)
	{
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(getKey());
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	/// <summary>
	/// Decrypt the specified toDecrypt.
	/// </summary>
	/// <param name="toDecrypt">To decrypt.</param>
	public static string Decrypt(string toDecrypt)
	{
		if (string.IsNullOrEmpty(toDecrypt))
			return toDecrypt;
		
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(getKey());
		byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return UTF8Encoding.UTF8.GetString(resultArray);
	}
}
