// Stand-in for Unity's static services: Time, Input, PlayerPrefs (file-backed), Application, Debug, Resources, Screen, SystemInfo, JsonUtility, SceneManager (values set by Host; no device behind them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public sealed class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Follows the scaled frame step and cannot be set, unlike Unity, where fixedDeltaTime is a
		/// separate settable interval for physics steps.
		/// </summary>
		public static float fixedDeltaTime => deltaTime;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static int renderedFrameCount => frameCount;

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			// realtimeSinceStartup only grows by the dt handed to Advance, whereas Unity reads it
			// from the wall clock.
			time += deltaTime; unscaledTime += dt; realtimeSinceStartup += dt; timeSinceLevelLoad += deltaTime;
			frameCount++;
		}
		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			timeScale = 1f; frameCount = 0;
		}
	}

	public sealed class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0];

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static int touchCount => touchList.Length;
		public static Touch[] touches => (Touch[])touchList.Clone();
		public static Touch GetTouch(int index) => touchList[index];
		public static Vector3 acceleration { get; private set; }

		// Host side.
		public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); }
		public static void ReleaseKey(KeyCode key) { up.Add(key); held.Remove(key); }
		public static void SetTouches(params Touch[] touches) => touchList = (Touch[])touches.Clone();
		public static void SetAcceleration(Vector3 value) => acceleration = value;

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { held.Clear(); EndFrame(); touchList = new Touch[0]; acceleration = Vector3.zero; }
	}

	// In memory; persisted to $UNITY_PREFS_PATH (default "playerprefs.prefs") as "type<TAB>key<TAB>value" lines; no file after Host.Reset.
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path;
		static bool noFile;

		static Dictionary<string, object> V
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (noFile) return values;
				path = Environment.GetEnvironmentVariable("UNITY_PREFS_PATH");
				if (string.IsNullOrEmpty(path)) path = "playerprefs.prefs";
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path))
					{
						var p = line.Split('\t');
						if (p.Length != 3) continue;
						var v = Unescape(p[2]);
						values[Unescape(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => V.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => V.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => V.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => V[key] = value;
		public static void SetFloat(string key, float value) => V[key] = value;
		public static void SetString(string key, string value) => V[key] = value ?? "";
		public static bool HasKey(string key) => V.ContainsKey(key);

		/// <summary>
		/// Unity also writes preferences to disk when the application quits; this stub writes only
		/// when Save is called, and not at all after Reset, since Reset clears the path.
		/// </summary>
		public static void Save()
		{
			var v = V;
			if (path == null) return;
			File.WriteAllLines(path, v.Select(p =>
				(p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t" +
				Escape(p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				var c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		internal static void Reset(bool keep)
		{
			noFile = true; path = null;
			if (!keep || values == null) values = new Dictionary<string, object>();
		}
	}

	public sealed class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Settable here and Android by default; in Unity it is read-only and reports the platform
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		// Host side: the last URL passed to OpenURL, and whether Quit was called.
		public static string lastOpenedURL { get; private set; }
		public static bool isQuitting { get; private set; }

		public static void LoadLevel(string name) => Host.RequestLoad(name);
		/// <summary>
		/// Only remembers the URL; Unity would hand it to the system to open.
		/// </summary>
		public static void OpenURL(string url) => lastOpenedURL = url;
		public static void Quit()
		{
			if (isQuitting) return;
			isQuitting = true;
			Host.Quit();
		}

		internal static void Reset()
		{
			loadedLevelName = ""; platform = RuntimePlatform.Android; lastOpenedURL = null; isQuitting = false;
		}
	}

	// Writes to the console only when $UNITY_LOG is set; always appends to Logs ("Log: ", "Warning: ", "Error: ", "Exception: " + message).
	public sealed class Debug
	{
		public static readonly List<string> Logs = new List<string>();
		static readonly bool toConsole = Environment.GetEnvironmentVariable("UNITY_LOG") != null;

		static void Write(string kind, object message)
		{
			var s = kind + message;
			Logs.Add(s);
			if (toConsole) Console.WriteLine(s);
		}
		public static void Log(object message) => Write("Log: ", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);
		public static void LogException(Exception exception) => Write("Exception: ", exception);
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text => content;
		public override string ToString() => content;
	}

	// Registered prefabs, else data files shipped under the output's Resources/ (as TextAsset), else a blank placeholder (art is not shipped).
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (Host.prefabs.TryGetValue(path, out var p)) return p;
			if (cache.TryGetValue(path, out var c) && c) return c;
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			var file = Directory.Exists(dir)
				? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault()
				: null;
			// A path with no data file gives a blank 2x2 texture here, unlike Unity, which returns
			// null when no asset matches.
			Object r = file != null ? new TextAsset(File.ReadAllText(file)) : (Object)new Texture2D(2, 2);
			r.name = Path.GetFileName(path);
			return cache[path] = r;
		}

		internal static void Reset() => cache.Clear();
	}

	public sealed class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 apart from Reset; Unity reports the size of the real screen or
		/// window.
		/// </summary>
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static float dpi { get; set; } = 160f;
		internal static void Reset() { width = 1280; height = 720; dpi = 160f; }
	}

	public sealed class SystemInfo
	{
		/// <summary>
		/// A fresh random id for each run of the program, whereas Unity keeps a stable id for the
		/// device.
		/// </summary>
		public static string deviceUniqueIdentifier { get; } = Guid.NewGuid().ToString("N");
		public static bool supportsImageEffects => true;
	}

	// Unity's rules: public or [SerializeField] instance fields (not [NonSerialized], static or readonly) of primitive, string, enum,
	// [Serializable] class/struct, engine struct, array or List<T> types; engine Object references are not written.
	public static class JsonUtility
	{
		public static string ToJson(object obj)
		{
			if (obj == null) return "";
			var sb = new StringBuilder();
			WriteObject(sb, obj, 0);
			return sb.ToString();
		}
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
			return Convert(new Parser(json).Value(), type, null);
		}
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (!string.IsNullOrEmpty(json) && new Parser(json).Value() is Dictionary<string, object> d) Fill(objectToOverwrite, d);
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var r)) return r;
			var chain = new List<Type>();
			for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
			return fieldCache[type] = chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Supported(f.FieldType))
				.ToArray();
		}

		static bool Supported(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
			var e = Element(t);
			if (e != null) return Element(e) == null && Supported(e);
			return t.IsDefined(typeof(SerializableAttribute), false) || t.IsValueType && t.Namespace == "UnityEngine";
		}
		static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		static void WriteObject(StringBuilder sb, object obj, int depth)
		{
			sb.Append('{');
			bool first = true;
			foreach (var f in Fields(obj.GetType()))
			{
				if (!first) sb.Append(',');
				first = false;
				Quote(sb, f.Name);
				sb.Append(':');
				WriteValue(sb, f.GetValue(obj), f.FieldType, depth);
			}
			sb.Append('}');
		}

		static void WriteValue(StringBuilder sb, object v, Type t, int depth)
		{
			var inv = CultureInfo.InvariantCulture;
			if (t == typeof(string)) Quote(sb, (string)v ?? "");
			else if (t == typeof(bool)) sb.Append((bool)v ? "true" : "false");
			else if (t == typeof(float)) sb.Append(((float)v).ToString("R", inv));
			else if (t == typeof(double)) sb.Append(((double)v).ToString("R", inv));
			else if (t.IsEnum) sb.Append(System.Convert.ToInt64(v, inv).ToString(inv));
			else if (t == typeof(char)) sb.Append((int)(char)v);
			else if (t.IsPrimitive) sb.Append(System.Convert.ToString(v, inv));
			else if (Element(t) is Type e)
			{
				sb.Append('[');
				int i = 0;
				if (v != null)
					foreach (var x in (IEnumerable)v)
					{
						if (i++ > 0) sb.Append(',');
						WriteValue(sb, x, e, depth);
					}
				sb.Append(']');
			}
			else if (depth > 10) sb.Append("{}");
			else WriteObject(sb, v ?? Object.New(t), depth + 1);
		}

		static void Quote(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (var c in s)
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
						break;
				}
			sb.Append('"');
		}

		static void Fill(object obj, Dictionary<string, object> d)
		{
			foreach (var f in Fields(obj.GetType()))
				if (d.TryGetValue(f.Name, out var v)) f.SetValue(obj, Convert(v, f.FieldType, f.GetValue(obj)));
		}

		static object Convert(object v, Type t, object existing)
		{
			var inv = CultureInfo.InvariantCulture;
			switch (v)
			{
				case Number n:
					if (t == typeof(float)) return float.Parse(n.s, inv);
					if (t == typeof(double)) return double.Parse(n.s, inv);
					var l = long.TryParse(n.s, NumberStyles.Integer, inv, out var x) ? x : (long)double.Parse(n.s, inv);
					if (t.IsEnum) return Enum.ToObject(t, l);
					if (t == typeof(bool)) return l != 0;
					return t.IsPrimitive ? System.Convert.ChangeType(l, t, inv) : existing;
				case string s:
					if (t == typeof(string)) return s;
					return t.IsEnum ? Enum.Parse(t, s) : existing;
				case bool b: return t == typeof(bool) ? b : existing;
				case List<object> list:
					var e = Element(t);
					if (e == null) return existing;
					var items = list.Select(i => Convert(i, e, e.IsValueType ? Activator.CreateInstance(e) : null)).ToList();
					if (t.IsArray)
					{
						var a = Array.CreateInstance(e, items.Count);
						for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
						return a;
					}
					var nl = (IList)Activator.CreateInstance(t);
					foreach (var i in items) nl.Add(i);
					return nl;
				case Dictionary<string, object> d:
					if (t.IsPrimitive || t == typeof(string) || Element(t) != null) return existing;
					var o = existing ?? Object.New(t);
					Fill(o, d);
					return o;
			}
			return existing;
		}

		sealed class Number { public string s; }

		sealed class Parser
		{
			readonly string j;
			int p;
			public Parser(string json) { j = json; }

			void Ws() { while (p < j.Length && char.IsWhiteSpace(j[p])) p++; }

			public object Value()
			{
				Ws();
				char c = j[p];
				if (c == '{')
				{
					var d = new Dictionary<string, object>();
					p++; Ws();
					if (j[p] == '}') { p++; return d; }
					while (true)
					{
						Ws();
						var k = Str();
						// The colon is skipped without being checked; this parser reads on through
						// malformed JSON where Unity throws an ArgumentException.
						Ws(); p++; // ':'
						d[k] = Value();
						Ws();
						if (j[p++] == '}') return d;
					}
				}
				if (c == '[')
				{
					var l = new List<object>();
					p++; Ws();
					if (j[p] == ']') { p++; return l; }
					while (true)
					{
						l.Add(Value());
						Ws();
						if (j[p++] == ']') return l;
					}
				}
				if (c == '"') return Str();
				if (string.CompareOrdinal(j, p, "true", 0, 4) == 0) { p += 4; return true; }
				if (string.CompareOrdinal(j, p, "false", 0, 5) == 0) { p += 5; return false; }
				if (string.CompareOrdinal(j, p, "null", 0, 4) == 0) { p += 4; return null; }
				int st = p;
				while (p < j.Length && "+-.eE0123456789".IndexOf(j[p]) >= 0) p++;
				return new Number { s = j.Substring(st, p - st) };
			}

			string Str()
			{
				var sb = new StringBuilder();
				p++;
				while (j[p] != '"')
				{
					char c = j[p++];
					if (c != '\\') { sb.Append(c); continue; }
					c = j[p++];
					switch (c)
					{
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						case 't': sb.Append('\t'); break;
						case 'b': sb.Append('\b'); break;
						case 'f': sb.Append('\f'); break;
						case 'u': sb.Append((char)int.Parse(j.Substring(p, 4), NumberStyles.HexNumber)); p += 4; break;
						default: sb.Append(c); break;
					}
				}
				p++;
				return sb.ToString();
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// No members are used; the class keeps the namespace for the scripts' using directive.
	public sealed class SceneManager
	{
	}
}
