/*
 * Picks a language code from the system language and the country, then loads a msgid/msgstr text
 * file from Resources/Languages into a static table that GetText reads. Awake only records the
 * file name. The table is filled when the Instance property first builds its own singleton on a
 * new GameObject, which happens on the first call to GetText, GetLang or GetInstance.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using AndroidPlugin;

public class TextManager : MonoBehaviour
{
	public string lang = "en";

	void Awake()
	{
		// country picks the regional variant for Spanish, Portuguese and Chinese.
		string country = Core.getCountry();
		string locale = Core.getLocale();
				
		switch (Application.systemLanguage)
		{
		case SystemLanguage.English:
			lang = "en";
			break;
		case SystemLanguage.French:
			lang = "fr";
			break;
		case SystemLanguage.German:
			lang = "de";
			break;
		case SystemLanguage.Indonesian:
			lang = "id";
			break;
		case SystemLanguage.Italian:
			lang = "it";
			break;
		case SystemLanguage.Japanese:
			lang = "ja";
			break;
		case SystemLanguage.Dutch:
			lang = "nl";
			break;
		case SystemLanguage.Korean:
			lang = "ko";
			break;
		case SystemLanguage.Norwegian:
			lang = "no";
			break;
		case SystemLanguage.Polish:
			lang = "pl";
			break;
		case SystemLanguage.Russian:
			lang = "ru";
			break;
		case SystemLanguage.Swedish:
			lang = "sv";
			break;
		case SystemLanguage.Thai:
			lang = "th";
			break;
		case SystemLanguage.Turkish:
			lang = "tr";
			break;
		case SystemLanguage.Vietnamese:
			lang = "vi";
			break;
		case SystemLanguage.Spanish:
			// Only Spain gets "es". Every other country, including an empty one, gets the Latin
			// American file.
			if (country.Equals("ES"))
			{
				lang = "es";
			}
			else
			{
				lang = "es-r419"; // Latin America
			}
			break;
		case SystemLanguage.Portuguese:
			if (country.Equals("PT"))
			{
				lang = "pt-rPT";
			}
			else
			{
				lang = "pt-rBR"; // Brazil
			}
			break;
		case SystemLanguage.Chinese:
			if (country.Equals("TW"))
			{
				lang = "zh-rTW"; // Taiwan
			}
			else
			{
				lang = "zh-rCN"; // China
			}
			break;
		default:
			lang = "en";
			break;
		}
		
		// French, for example, gives "string-fr", which is loaded later from Languages/string-fr.
		_filename = "string-" + lang;
	}
	
	private static string _filename = string.Empty;

	public static string GetLang()
	{
		return Instance.lang;
	}
	
	private static TextManager instance;
	private static Hashtable textTable;

	// singleton
	private static TextManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("Default TextManager");
				instance = (TextManager)go.AddComponent(typeof(TextManager));
				// AddComponent runs the new component's Awake first, which sets _filename, so a
				// new instance loads the detected language.
				if (_filename != string.Empty)
				{
					LoadLanguage(_filename);
				}
			}
			return instance;
		}
	}
	
	public static TextManager GetInstance()
	{
		return Instance;
	}

	public static bool LoadLanguage(string filename)
	{
		_filename = filename;
		GetInstance();		
		// A null name clears the table, so GetText then returns every key unchanged.
		if (filename == null)
		{
			textTable = null;
			return false;
		}

		string filepath = "Languages/" + filename;
		TextAsset textFile = (TextAsset)Resources.Load(filepath, typeof(TextAsset));
		if (textFile == null)
		{
			// A missing asset leaves the previous table in place.
			return false;
		}

		if (textTable == null)
		{
			textTable = new Hashtable();
		}
		else
		{
			textTable.Clear();
		}

		StringReader reader = new StringReader(textFile.text);
		string key = null;
		string val = null;
		while (true)
		{
			string line = reader.ReadLine();
			if (line == null)
			{
				// At end of input the last pending pair is stored, because no later line will
				// flush it.
				if (key != null && val != null) textTable.Add(key, val);
				break;
			}
			else if (line.StartsWith("msgid \""))
			{
				// Strips the prefix and the closing quote: msgid "Play" gives Play.
				key = line.Substring(7, line.Length - 8);
			}
			else if (line.StartsWith("msgstr \""))
			{
				val = line.Substring(8, line.Length - 9);
			}
			else if (key != null && val != null)
			{
				// Any other line, such as a blank one, closes a complete pair. Hashtable.Add
				// throws if the same msgid appears twice.
				textTable.Add(key, val);
				val = key = null;
			}
		}
		reader.Close();
		return true;
	}

	public static string GetText(string key0)
	{
		// Keys are stored with a literal backslash-n, so real newlines are escaped before the
		// lookup and restored in the result.
		string key = key0.Replace("\n", "\\n");
		GetInstance();
		if (key != null && textTable != null && textTable.ContainsKey(key))
		{
			string val = (string)textTable[key];
			// An empty translation falls back to the original key.
			if (val.Length > 0)
			{
				return val.Replace("\\n", "\n");
			}
		}
		return key0;
	}
}
