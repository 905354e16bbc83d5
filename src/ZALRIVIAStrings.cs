/*
 * Lazily creates one shared table of four interface words, each with English and French text.
 * getWord looks up a key and returns the French text when the system language is French, and
 * English otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZALRIVIAStrings {

	private static ZALRIVIAStrings instance = null;
	public static ZALRIVIAStrings Instance {
		get {
			if (instance == null)
			{
				instance = new ZALRIVIAStrings ();
			}
			return instance;
		}
	}

	private Dictionary<string, ZALRIVIAWord> wordList = new Dictionary<string, ZALRIVIAWord>();

	public ZALRIVIAStrings () {
		// Dictionary.Add throws on a repeated key, so each key can appear only once here.
		wordList.Clear();
		ZALRIVIAWord word = new ZALRIVIAWord("Close", "Fermer");
		wordList.Add("Close", word);
		word = new ZALRIVIAWord("Download", "Télécharger");
		wordList.Add("Download", word);
		word = new ZALRIVIAWord("Play", "Jouer");
		wordList.Add("Play", word);
		word = new ZALRIVIAWord("Loading...", "Chargement...");
		wordList.Add("Loading...", word);
	}
	public string getWord(string word) {
		if(wordList.ContainsKey(word)) {
			ZALRIVIAWord zalriviaWord = wordList[word];

			switch(Application.systemLanguage) {
				case SystemLanguage.French:
					return zalriviaWord.frWord;
				default:
					return zalriviaWord.enWord;
			}
		}
		// An unknown key returns marker text followed by the key, instead of throwing.
		return "NOT SET !!! : " + word;
	}

	public class ZALRIVIAWord {
		public string enWord = string.Empty;
		public string frWord = string.Empty;

		public ZALRIVIAWord(string en, string fr) {
			enWord = en;
			frWord = fr;
		}
	}
}
