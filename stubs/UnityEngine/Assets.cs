// Stand-in for the Unity engine API, written for this project: assets as plain holders (Sprite,
// Texture2D, Material, AudioClip, PhysicsMaterial2D, TextAsset) and Resources.Load, which
// reads text assets from a Resources folder next to the program.
using System;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public sealed class Texture2D : Texture
	{
		Texture2D()
		{
		}
	}

	public sealed class Sprite : Object
	{
		Rect area;
		float ppu = 100f;

		public Sprite(string name)
			: this(name, 100f, 100f)
		{
		}

		public Sprite(string name, float widthPixels, float heightPixels)
		{
			this.name = name;
			area = new Rect(0f, 0f, widthPixels, heightPixels);
		}

		public static Sprite Placeholder(string name)
		{
			return new Sprite(name);
		}

		public Bounds bounds
		{
			get
			{
				Vector2 size = new Vector2(area.width / ppu, area.height / ppu);
				return new Bounds(Vector3.zero, size);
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
	}

	public class Material : Object
	{
		public Material(Shader shader)
		{
			name = shader != null ? shader.name : "Material";
		}

		Material()
		{
		}

		/// <summary>
		/// This stub ignores the color, while Unity's Material keeps it for rendering and GetColor.
		/// </summary>
		public void SetColor(string name, Color value) { }
	}

	public sealed class AudioClip : Object
	{
		// A silent placeholder clip (the stand-in's own constructor).
		public AudioClip(string name, float length)
		{
			this.name = name;
		}

		AudioClip()
		{
		}
	}

	public sealed class PhysicsMaterial2D : Object
	{
		public PhysicsMaterial2D(string name)
		{
			this.name = name;
			friction = 0.4f;
		}

		public float bounciness { get; set; }
		public float friction { get; set; }
	}

	public class TextAsset : Object
	{
		string content;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			content = System.Text.Encoding.UTF8.GetString(bytes);
			if (content.Length > 0 && content[0] == '\uFEFF')
			{
				content = content.Substring(1);
			}
		}

		public string text { get { return content; } }
	}

	// Text assets from a "Resources" folder next to the program.
	public static class Resources
	{
		static readonly string[] extensions = { "", ".txt", ".json", ".csv", ".bytes", ".xml", ".html", ".htm", ".yaml", ".md" };

		static string Root
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			// Unlike Unity, which loads any asset type from the project's Resources folders, this
			// stub returns null unless a TextAsset fits the requested type, then tries each listed
			// extension on disk.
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
	}
}
