// Stand-in for the Unity engine (UnityEngine): sound, cameras, colliders, meshes, textures, fonts,
// the web request and the Java bridge, with no device behind them. A started clip and every fetch
// are recorded for the start to print.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>A clip with no samples lasts one second.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = lengthSamples > 0 ? lengthSamples / (float) frequency : 1f;
			return clip;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public float panStereo;

		bool _playing;
		float _end;

		public bool isPlaying { get { return _playing && (loop || Time.time < _end); } }

		public void Play()
		{
			if (clip == null) return;
			_playing = true;
			_end = Time.time + clip.length;
			Engine.Record((clip.name.StartsWith("music_") ? "music " : "sound ") + clip.name);
		}

		public void Stop() { _playing = false; }

		public void Pause() { _playing = false; }
	}

	public sealed class Camera : Behaviour
	{
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1;

		/// <summary>
		/// Returns the first Camera found, with no check of tag or enabled state; Unity returns the
		/// first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			// Treats the camera as orthographic and centred on the origin, ignoring its transform
			// and rect; Unity uses the camera's position, rotation, projection and viewport.
			return new Vector3((position.x / orthographicSize + 1) * Screen.width / 2, (position.y / orthographicSize + 1) * Screen.height / 2, position.z);
		}
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public sealed class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];

		public Vector3[] vertices { get { return (Vector3[]) _vertices.Clone(); } set { _vertices = (Vector3[]) value.Clone(); } }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool _own;

		/// <summary>The object's own copy of the shared mesh, made on the first read.</summary>
		public Mesh mesh {
			get {
				if (!_own && sharedMesh != null) {
					Mesh copy = new Mesh();
					copy.name = sharedMesh.name + " Instance";
					copy.vertices = sharedMesh.vertices;
					sharedMesh = copy;
					_own = true;
				}
				return sharedMesh;
			}
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material(Shader shader) { }
		public Material(Material source) { color = source.color; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { ARGB32 = 5, RGBA32 = 4, RGB24 = 3 }

	public sealed class Texture2D : Texture
	{
		byte[] _data = new byte[0];

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>
		/// Keeps the bytes undecoded, so width and height stay as constructed and the Encode
		/// methods hand the same bytes back; Unity decodes the image and resizes the texture to it.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			_data = (byte[]) data.Clone();
			return true;
		}

		public byte[] EncodeToPNG() { return (byte[]) _data.Clone(); }
		public byte[] EncodeToJPG() { return (byte[]) _data.Clone(); }
	}

	public sealed class Font : Object
	{
		public Material material;

		public Font() { material = new Material((Shader) null); }
		public Font(string name) : this() { this.name = name; }
	}

	/// <summary>A file:// address reads the file; any other ends with an error: there is no network here.</summary>
	public sealed class WWW : IDisposable
	{
		byte[] _bytes;

		public WWW(string url)
		{
			this.url = url;
			try {
				if (!url.StartsWith("file://")) throw new IOException("no network");
				_bytes = File.ReadAllBytes(url.Substring("file://".Length));
			}
			catch (Exception e) { error = e.Message; }
			Engine.Record("fetch " + url + (error == null ? "" : ": " + error));
		}

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public string text { get { return _bytes == null ? string.Empty : Encoding.UTF8.GetString(_bytes); } }

		public Texture2D texture {
			get {
				Texture2D t = new Texture2D(2, 2);
				t.name = Path.GetFileName(url);
				t.LoadImage(_bytes ?? new byte[0]);
				return t;
			}
		}

		public void Dispose() { }
	}

	/// <summary>Only reached on a device: here it does nothing.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public T GetStatic<T>(string fieldName) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void Call(string methodName, params object[] args) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
