// Stand-in for PreviewLabs.PlayerPrefs, a third-party replacement for Unity's PlayerPrefs: keys and
// values in memory, written by Flush to one text file under Application.persistentDataPath and read
// back on first use. Own format: one "key<TAB>type<TAB>value" line a key, tabs and newlines escaped.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> s_values;
		static string s_loadedFrom;

		static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, FileName); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values != null && s_loadedFrom == FilePath) return s_values;
				s_loadedFrom = FilePath;
				s_values = new Dictionary<string, object>();
				if (!File.Exists(s_loadedFrom)) return s_values;
				foreach (string line in File.ReadAllLines(s_loadedFrom, Encoding.UTF8))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[0]), value = Unescape(parts[2]);
					switch (parts[1])
					{
						case "int": s_values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
						case "float": s_values[key] = float.Parse(value, CultureInfo.InvariantCulture); break;
						case "bool": s_values[key] = value == "True"; break;
						default: s_values[key] = value; break;
					}
				}
				return s_values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
			}
			return b.ToString();
		}

		public static void Flush()
		{
			Dictionary<string, object> values = Values;
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : kv.Value is bool ? "bool" : "string";
				b.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t')
					.Append(Escape(System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, b.ToString(), Encoding.UTF8);
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetBool(string key, bool value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static bool GetBool(string key) { return GetBool(key, false); }
		public static bool GetBool(string key, bool defaultValue) { object v; return Values.TryGetValue(key, out v) && v is bool ? (bool)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}
}
