// Stand-in for the Unity engine API, written for this project: PlayerPrefs kept in one file,
// playerprefs.txt, one "key<TAB>type<TAB>value" line per entry (type i, f or s; tab, newline and
// backslash escaped). The folder is PlayerPrefs.Folder, else $PLAYERPREFS_DIR, else the current
// directory. The file is read on first use and written on every change, so a restarted host sees it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		public const string FileName = "playerprefs.txt";

		static string folder;
		static string loadedFrom;
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		// Setting it (or null to go back to the default) makes the next use read that folder's file.
		public static string Folder
		{
			get
			{
				if (!string.IsNullOrEmpty(folder))
				{
					return folder;
				}
				string env = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
				return string.IsNullOrEmpty(env) ? Directory.GetCurrentDirectory() : env;
			}
			set
			{
				folder = value;
				loadedFrom = null;
			}
		}

		public static string FilePath
		{
			get { return Path.Combine(Folder, FileName); }
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static string GetString(string key) { return GetString(key, ""); }

		public static int GetInt(string key, int defaultValue)
		{
			object v = Get(key);
			return v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v = Get(key);
			return v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			Load();
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Load();
			if (values.Remove(key))
			{
				Write();
			}
		}

		public static void Save()
		{
			Load();
			Write();
		}

		// Forgets what was read; the next use reads the file again.
		internal static void Unload()
		{
			loadedFrom = null;
			values.Clear();
		}

		static object Get(string key)
		{
			Load();
			object v;
			return values.TryGetValue(key, out v) ? v : null;
		}

		static void Set(string key, object value)
		{
			Load();
			values[key] = value;
			Write();
		}

		static void Load()
		{
			string path = FilePath;
			if (loadedFrom == path)
			{
				return;
			}
			loadedFrom = path;
			values.Clear();
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
				{
					continue;
				}
				string key = Unescape(parts[0]);
				string text = Unescape(parts[2]);
				switch (parts[1])
				{
					case "i":
						int i;
						if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
						{
							values[key] = i;
						}
						break;
					case "f":
						float f;
						if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
						{
							values[key] = f;
						}
						break;
					default:
						values[key] = text;
						break;
				}
			}
		}

		static void Write()
		{
			string path = FilePath;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> e in values)
			{
				string type;
				string text;
				if (e.Value is int)
				{
					type = "i";
					text = ((int)e.Value).ToString(CultureInfo.InvariantCulture);
				}
				else if (e.Value is float)
				{
					type = "f";
					text = ((float)e.Value).ToString("R", CultureInfo.InvariantCulture);
				}
				else
				{
					type = "s";
					text = (string)e.Value;
				}
				sb.Append(Escape(e.Key)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
			}
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir))
			{
				Directory.CreateDirectory(dir);
			}
			string temp = path + ".tmp";
			File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
			File.Move(temp, path, true);
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			if (s.IndexOf('\\') < 0)
			{
				return s;
			}
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
