// Stand-in for the engine's platform services: saved preferences, application, resources, textures, web requests, input, camera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public enum TextureFormat { RGB24 }

	public enum SystemLanguage { Arabic, Chinese, Dutch, English, French, German, Greek, Hebrew, Indonesian, Italian, Japanese, Korean, Polish, Portuguese, Romanian, Russian, Spanish, Swedish, Turkish, Vietnamese, Unknown }

	public static class PlayerPrefs
	{
		static string File => Path.Combine (Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= System.IO.File.Exists (File)
			? JsonSerializer.Deserialize<Dictionary<string, string>> (System.IO.File.ReadAllText (File)) : new Dictionary<string, string> ();

		static string Get (string key, string type) => Values.TryGetValue (key, out string v) && v.StartsWith (type) ? v.Substring (2) : null;

		static void Set (string key, string value)
		{
			Values [key] = value;
			Save ();
		}

		static void Save ()
		{
			Directory.CreateDirectory (Application.persistentDataPath);
			System.IO.File.WriteAllText (File, JsonSerializer.Serialize (values));
		}

		public static int GetInt (string key) => int.Parse (Get (key, "i:") ?? "0");
		public static float GetFloat (string key) => float.Parse (Get (key, "f:") ?? "0", CultureInfo.InvariantCulture);
		public static string GetString (string key) => Get (key, "s:") ?? "";
		public static void SetInt (string key, int value) => Set (key, "i:" + value);
		public static void SetFloat (string key, float value) => Set (key, "f:" + value.ToString (CultureInfo.InvariantCulture));
		public static void SetString (string key, string value) => Set (key, "s:" + value);
		public static bool HasKey (string key) => Values.ContainsKey (key);

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}
	}

	public static class Application
	{
		public static string persistentDataPath { get; } = Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH")
			?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".gamedata");
		public static int loadedLevel { get; internal set; }
		public static SystemLanguage systemLanguage =>
			Enum.TryParse (CultureInfo.CurrentCulture.EnglishName.Split (' ') [0], out SystemLanguage l) ? l : SystemLanguage.Unknown;

		public static void LoadLevelAsync (int index) => Engine.RequestLoad (index);
		public static void LoadLevelAsync (string name) => Engine.RequestLoad (name);
		public static void OpenURL (string url) => Console.WriteLine ("open " + url);
		public static void Quit () => Engine.Quitting = true;
	}

	public class TextAsset : Object
	{
		public string text;
		public override string ToString () => text;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Sprite : Object
	{
	}

	public class Texture2D : Texture
	{
		byte[] png;

		public Texture2D (int width, int height) { this.width = width; this.height = height; }
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) : this (width, height) { }

		public bool LoadImage (byte[] data)
		{
			if (data.Length < 24)
				return false;
			png = data;
			width = ReadInt (data, 16);
			height = ReadInt (data, 20);
			return true;
		}

		static int ReadInt (byte[] d, int i) => d [i] << 24 | d [i + 1] << 16 | d [i + 2] << 8 | d [i + 3];

		public void ReadPixels (Rect source, int destX, int destY) { }
		public void Apply () { }

		public byte[] EncodeToPNG ()
		{
			if (png != null)
				return png;
			MemoryStream raw = new MemoryStream ();
			using (ZLibStream z = new ZLibStream (raw, CompressionLevel.Fastest, true))
				z.Write (new byte[(width * 3 + 1) * height]);
			MemoryStream file = new MemoryStream ();
			file.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk (file, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width,
				(byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 2, 0, 0, 0 });
			Chunk (file, "IDAT", raw.ToArray ());
			Chunk (file, "IEND", new byte[0]);
			return file.ToArray ();
		}

		static void Chunk (Stream s, string type, byte[] data)
		{
			byte[] body = Encoding.ASCII.GetBytes (type).Concat (data).ToArray ();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			crc = ~crc;
			s.Write (new byte[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length });
			s.Write (body);
			s.Write (new byte[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc });
		}
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			string full = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			string file = Directory.Exists (Path.GetDirectoryName (full))
				? Directory.GetFiles (Path.GetDirectoryName (full), Path.GetFileName (full) + ".*").FirstOrDefault () : null;
			if (file == null)
				return null;
			if (file.EndsWith (".png")) {
				Texture2D t = new Texture2D (1, 1) { name = Path.GetFileName (path) };
				t.LoadImage (File.ReadAllBytes (file));
				return t;
			}
			return new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (file) };
		}

		public static T Load<T> (string path) where T : Object
		{
			Object o = Load (path);
			return typeof (T) == typeof (Sprite) && o is Texture2D ? new Sprite { name = o.name } as T : o as T;
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		public byte[] bytes = new byte[0];
		public string error;

		public WWW (string url)
		{
			string[] redirect = Environment.GetEnvironmentVariable ("WWW_REDIRECT")?.Split ('=', 2);
			if (redirect?.Length == 2 && url.StartsWith (redirect [0]))
				url = redirect [1] + url.Substring (redirect [0].Length);
			try {
				bytes = url.StartsWith ("file://") ? File.ReadAllBytes (new Uri (url).LocalPath) : client.GetByteArrayAsync (url).GetAwaiter ().GetResult ();
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public string text => Encoding.UTF8.GetString (bytes);

		public Texture2D texture {
			get {
				Texture2D t = new Texture2D (1, 1);
				t.LoadImage (bytes);
				return t;
			}
		}
	}

	public static class Input
	{
		internal static bool held, released;
		internal static KeyCode keyReleased;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton (int button) => held;
		public static bool GetMouseButtonUp (int button) => released;
		public static bool GetKeyUp (KeyCode key) => key == keyReleased;
	}

	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 72;
		public Color backgroundColor;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => Engine.Objects.Select (g => g.GetComponent<Camera> ()).LastOrDefault (c => c != null);

		public Vector3 ScreenToWorldPoint (Vector3 p) => transform.position
			+ new Vector3 ((p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (p.y / Screen.height - 0.5f) * 2 * orthographicSize);
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color (1, 1, 1);
	}

	public class TrailRenderer : Behaviour
	{
		public void Clear () { }
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
		public void Play () { }
		public void Stop () { }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip) => Console.WriteLine ("sound " + clip.name);
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collider2D : Behaviour
	{
		internal virtual bool Overlaps (Collider2D other) => false;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;

		internal override bool Overlaps (Collider2D other) => other is BoxCollider2D b
			&& Math.Abs (transform.position.x - b.transform.position.x) < (size.x + b.size.x) / 2
			&& Math.Abs (transform.position.y - b.transform.position.y) < (size.y + b.size.y) / 2;
	}
}
