// Stand-in for the Unity engine API, written for this project: assets as plain holders (Sprite,
// Texture2D, Material, AudioClip, PhysicsMaterial2D, Font, TextAsset) and Resources.Load, which
// reads text assets from a Resources folder next to the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public sealed class Texture2D : Texture
	{
		Color[] pixels = new Color[0];

		Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[Math.Max(0, width * height)];
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
			: this(width, height)
		{
		}

		public static Texture2D whiteTexture
		{
			get
			{
				Texture2D t = new Texture2D(4, 4);
				t.name = "white";
				for (int i = 0; i < t.pixels.Length; i++)
				{
					t.pixels[i] = Color.white;
				}
				return t;
			}
		}

		public Color GetPixel(int x, int y)
		{
			int i = Index(x, y);
			return i >= 0 ? pixels[i] : Color.clear;
		}

		public void SetPixel(int x, int y, Color color)
		{
			int i = Index(x, y);
			if (i >= 0)
			{
				pixels[i] = color;
			}
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
		}

		public void Apply()
		{
		}

		public bool LoadImage(byte[] data)
		{
			return data != null && data.Length > 0;
		}

		int Index(int x, int y)
		{
			if (x < 0 || y < 0 || x >= width || y >= height)
			{
				return -1;
			}
			return y * width + x;
		}
	}

	public sealed class Sprite : Object
	{
		Texture2D tex;
		Rect area;
		Vector2 pivotPx;
		float ppu = 100f;

		// A blank placeholder sprite (the stand-in's own constructor): size in pixels, 100 pixels
		// per unit.
		public Sprite()
			: this("Sprite", 100f, 100f)
		{
		}

		public Sprite(string name)
			: this(name, 100f, 100f)
		{
		}

		public Sprite(string name, float widthPixels, float heightPixels)
		{
			this.name = name;
			area = new Rect(0f, 0f, widthPixels, heightPixels);
			pivotPx = new Vector2(widthPixels / 2f, heightPixels / 2f);
		}

		public static Sprite Placeholder(string name)
		{
			return new Sprite(name);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite(texture != null ? texture.name : "Sprite", rect.width, rect.height);
			s.tex = texture;
			s.area = rect;
			s.pivotPx = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.ppu = pixelsPerUnit > 0f ? pixelsPerUnit : 100f;
			return s;
		}

		public Texture2D texture { get { return tex; } }
		public Rect rect { get { return area; } }
		public Rect textureRect { get { return area; } }
		public Vector2 pivot { get { return pivotPx; } }
		public float pixelsPerUnit { get { return ppu; } }

		public Bounds bounds
		{
			get
			{
				Vector2 size = new Vector2(area.width / ppu, area.height / ppu);
				Vector2 center = new Vector2((area.width / 2f - pivotPx.x) / ppu, (area.height / 2f - pivotPx.y) / ppu);
				return new Bounds(center, size);
			}
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}

		public static int PropertyToID(string name)
		{
			return name == null ? 0 : name.GetHashCode();
		}
	}

	// "_Color" is the same value as color, "_MainTex" as mainTexture.
	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "Material";
			props["_Color"] = Color.white;
		}

		public Material(Material source)
		{
			if (source != null)
			{
				shader = source.shader;
				name = source.name;
				props = new Dictionary<string, object>(source.props);
				renderQueue = source.renderQueue;
			}
			else
			{
				props["_Color"] = Color.white;
			}
		}

		Material()
		{
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public bool HasProperty(string name) { return props.ContainsKey(name); }
		public void SetColor(string name, Color value) { props[name] = value; }
		public void SetFloat(string name, float value) { props[name] = value; }
		public void SetInt(string name, int value) { props[name] = (float)value; }
		public void SetVector(string name, Vector4 value) { props[name] = value; }
		public void SetTexture(string name, Texture value) { props[name] = value; }

		public Color GetColor(string name)
		{
			object v;
			return props.TryGetValue(name, out v) && v is Color ? (Color)v : (name == "_Color" ? Color.white : Color.clear);
		}

		public float GetFloat(string name)
		{
			object v;
			return props.TryGetValue(name, out v) && v is float ? (float)v : 0f;
		}

		public int GetInt(string name)
		{
			return (int)GetFloat(name);
		}

		public Vector4 GetVector(string name)
		{
			object v;
			return props.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : Vector4.zero;
		}

		public Texture GetTexture(string name)
		{
			object v;
			return props.TryGetValue(name, out v) ? v as Texture : null;
		}

		public void EnableKeyword(string keyword) { }
		public void DisableKeyword(string keyword) { }
	}

	public sealed class AudioClip : Object
	{
		float seconds;

		// A silent placeholder clip (the stand-in's own constructor).
		public AudioClip(string name, float length)
		{
			this.name = name;
			seconds = length;
		}

		AudioClip()
		{
		}

		public float length { get { return seconds; } }
		public int frequency { get { return 44100; } }
		public int channels { get { return 1; } }
		public int samples { get { return (int)(seconds * 44100); } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip(name, frequency > 0 ? lengthSamples / (float)frequency : 0f);
		}
	}

	public sealed class PhysicsMaterial2D : Object
	{
		public PhysicsMaterial2D()
			: this("PhysicsMaterial2D")
		{
		}

		public PhysicsMaterial2D(string name)
		{
			this.name = name;
			friction = 0.4f;
		}

		public float bounciness { get; set; }
		public float friction { get; set; }
	}

	public sealed class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}
	}

	public class TextAsset : Object
	{
		string content;
		byte[] data;

		public TextAsset()
			: this("")
		{
		}

		public TextAsset(string text)
		{
			content = text ?? "";
		}

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			data = bytes;
			content = System.Text.Encoding.UTF8.GetString(bytes);
			if (content.Length > 0 && content[0] == '\uFEFF')
			{
				content = content.Substring(1);
			}
		}

		public string text { get { return content; } }
		public byte[] bytes { get { return data ?? System.Text.Encoding.UTF8.GetBytes(content); } }
		public override string ToString() { return content; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}
	}

	// Text assets from a "Resources" folder next to the program (or Resources.Folder).
	public static class Resources
	{
		static readonly string[] extensions = { "", ".txt", ".json", ".csv", ".bytes", ".xml", ".html", ".htm", ".yaml", ".md" };

		public static string Folder { get; set; }

		static string Root
		{
			get { return string.IsNullOrEmpty(Folder) ? Path.Combine(AppContext.BaseDirectory, "Resources") : Folder; }
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(TextAsset));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || string.IsNullOrEmpty(path))
			{
				return null;
			}
			foreach (string ext in extensions)
			{
				string file = Path.Combine(Root, path + ext);
				if (File.Exists(file))
				{
					return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
				}
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset)))
			{
				return found.ToArray();
			}
			string dir = Path.Combine(Root, path ?? "");
			if (Directory.Exists(dir))
			{
				foreach (string file in Directory.GetFiles(dir))
				{
					found.Add(new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file)) as T);
				}
			}
			return found.ToArray();
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}
	}
}
