/*
 * Shows remote images in UITextures and caches each one as a PNG under the persistent data path.
 * The file name is the URL reduced to lowercase letters and digits. getImage reads a cached file
 * synchronously, or else starts loadIcon to download, display and save the image. For app-of-day
 * images it then sends callback to target. Later duplicates of this component destroy themselves.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.IO;

public class ZALRIVIAImgCacheManager : MonoBehaviour {

	public GameObject target;
	public string callback;

	private static ZALRIVIAImgCacheManager instance = null;
	public static ZALRIVIAImgCacheManager Instance {
		get { return instance; }
	}

	void Awake() {
		if (instance != null && instance != this)
		{
			Destroy(this);
			Destroy(gameObject);
			return;
		}
		
		instance = this;
	}

	public string getFilename(string url) {
		return Txt2Alphanumeric(url);
	}

	/// <summary>
	/// A URL with no letters or digits yields an empty name, so it is always treated as uncached.
	/// </summary>
	public bool isUrlInCache(string url) {
		string filename = getFilename(url);
		if(filename == string.Empty)
			return false;

		return File.Exists(Application.persistentDataPath + "/" + filename);
	}

	public void getImage(string url, UITexture s) {
		getImage(url, s, false);
	}
			
	public void getImage(string url, UITexture s, bool appOfDay) {

		if(string.IsNullOrEmpty(url))
			return;

		// 72x72 is only a starting size. LoadImage resizes the texture to the decoded image.
		Texture2D texture = new Texture2D(72, 72, TextureFormat.ARGB32, false);
		if(isUrlInCache(url)) {
			string filename = getFilename(url);

			if(filename == string.Empty)
				return;

			FileStream fs = File.OpenRead(Application.persistentDataPath + "/" + filename);
			byte[] imageData = ReadFully(fs);
			fs.Close();
			texture.LoadImage(imageData);
			s.mainTexture = texture;
			s.alpha = 1f;
			// The cached path sends the callback only if target is active. The download path
			// checks only that target is non-null.
			if(appOfDay && target != null && target.activeSelf)
				target.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
		}
		else {
			StartCoroutine(loadIcon(url, s, appOfDay));
		}
	}
	
	/// <summary>
	/// Copies the stream in 16 KB chunks until Read returns 0, so the stream's length need not be
	/// known.
	/// </summary>
	public static byte[] ReadFully(Stream input)
	{
		byte[] buffer = new byte[16*1024];
		using (MemoryStream ms = new MemoryStream())
		{
			int read;
			while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
			{
				ms.Write(buffer, 0, read);
			}
			return ms.ToArray();
		}
	}

	public static void WriteFully(string path, byte[] bytes) {
		// FileMode.Create overwrites any existing cache file of the same name.
		using(FileStream sourceStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read)) {
			sourceStream.Write(bytes, 0, bytes.Length);
		};
	}

	public IEnumerator loadIcon (string url, UITexture s, bool appOfDay) {
		if(string.IsNullOrEmpty(url))
			yield break;

		WWW www = new WWW (url);
		yield return www; // pause the method until www is donde
		
		// On a download error the texture's object is hidden, and nothing is cached.
		if (www.error == null)
		{			
			if(s != null) {
				s.mainTexture = www.texture;			
				// The saved file is a PNG re-encoded from the texture, whatever format was
				// downloaded.
				WriteFully(Application.persistentDataPath + "/" + getFilename(url), www.texture.EncodeToPNG());
				if(appOfDay && target != null)
					target.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (s != null) {
			s.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Example: " A-b_C 9 " trims, lowercases and drops the other characters to give "abc9". Null
	/// gives an empty string.
	/// </summary>
	public static string Txt2Alphanumeric(string Text) {

		if (Text == null) {
			return string.Empty;
		}
		
		// Start with an empty string!
		StringBuilder Str = new StringBuilder();
		// Convert the entire string to lowercase first.
		
		string TempStr = Text.Trim().ToLower();
		// Now loop through each character in TempStr...
		for (int i = 0; i <= (TempStr.Length - 1); i++) {
			char C = TempStr[i];
			// If the lowercase version of C is an allowed character...
			
			const string ALLOWED_CHARACTERS = "abcdefghijklmnopqrstuvwxyz1234567890";
			// Accented and other non-ASCII letters are dropped, because only a to z and 0 to 9
			// pass.
			if (ALLOWED_CHARACTERS.Contains(C.ToString())) {
				Str.Append(C);
				// ... otherwise drop the character completely.
			}
			
		}
		
		TempStr = Str.ToString();
		// return string
		return TempStr;
	}
}
