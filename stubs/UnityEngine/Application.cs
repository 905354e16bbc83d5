// Stand-in for the Unity engine (UnityEngine): the application, time, screen, input, saved
// preferences and resources, headless. Addresses opened and the app quitting are recorded for the
// start to print.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// Always English here, where Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>The folder ICECREAM_DATA names, else one under the user's home.</summary>
		public static string persistentDataPath {
			// Unity picks this folder from the company and product names, which play no part here.
			get {
				string path = Environment.GetEnvironmentVariable("ICECREAM_DATA");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "IceCream");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void Quit()
		{
			Engine.Record("quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) { Engine.Record("open " + url); }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.step; } }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 720 by 1280 screen at 320 dpi, whatever display the host has; Unity reports the
		/// real screen.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static float dpi { get { return 320; } }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	/// <summary>Kept in a file under persistentDataPath, so saved data survives a restart.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values;
		static string _file;

		static Dictionary<string, string> values {
			get {
				string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				if (_values == null || file != _file) {
					_file = file;
					_values = File.Exists(file)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
						: new Dictionary<string, string>();
				}
				return _values;
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			return values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			string json = JsonSerializer.Serialize(values);
			File.WriteAllText(_file, json);
		}
	}

	/// <summary>Unity's Resources folder: the files copied beside the build under Resources/.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }

		/// <summary>
		/// The requested type is ignored: the first file matching the name, whatever its extension,
		/// comes back as a TextAsset of its text, where Unity returns an asset of the requested
		/// type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*")) {
				TextAsset asset = new TextAsset(File.ReadAllText(file));
				asset.name = Path.GetFileName(path);
				return asset;
			}
			return null;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }

		public override string ToString() { return text; }
	}

	public static class QualitySettings
	{
		/// <summary>
		/// Always 0, where Unity returns the level chosen in the quality settings.
		/// </summary>
		public static int GetQualityLevel() { return 0; }
	}

	public class Shader : Object
	{
		public static int globalMaximumLOD { get; set; }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11, IPhonePlayer = 8 }

	public enum SystemLanguage
	{
		Chinese = 6, Dutch = 9, English = 10, French = 14, German = 15, Indonesian = 20, Italian = 21,
		Japanese = 22, Korean = 23, Norwegian = 27, Polish = 28, Portuguese = 29, Russian = 30,
		Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Vietnamese = 39, Unknown = 42
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
