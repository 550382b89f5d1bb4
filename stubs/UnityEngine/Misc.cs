// Stand-in of the Unity engine: Time, Input, Screen, Application, Debug, Resources, plug-ins, keyboard, attributes and enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Unlike Unity, these clocks never advance by themselves. Only Host.Step moves them, by
		/// 1/30 s per frame scaled by timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; } = 1f / 30;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool held, down, up;
		internal static readonly HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// No touches ever arrive in this stub: touchCount is always 0, and GetTouch gives a
		/// default Touch for any index.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { return new Touch(); }
		/// <summary>
		/// Only button 0 is tracked here. Buttons 1 and 2, which Unity reports, are always false.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 640 by 1136 in this stub, unlike Unity, which reports the real
		/// display size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Both paths point to folders under the system temp directory, created on every read,
		/// unlike Unity's application data and per-app storage folders.
		/// </summary>
		public static string dataPath { get { return Folder("data"); } }
		public static string persistentDataPath { get { return Folder("persistent"); } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), true, out language) ? language : SystemLanguage.English;
			}
		}

		static string Folder(string name)
		{
			var path = Path.Combine(Path.GetTempPath(), "unity-standin", name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static void OpenURL(string url)
		{
			Host.Record(Host.OpenedUrls, url, "OpenURL: " + url);
		}

		public static void Quit()
		{
			// Unity would end the player here. This stub only sets a flag, saves PlayerPrefs and
			// logs the call.
			Host.QuitCalled = true;
			PlayerPrefs.Save();
			Host.Record(null, null, "Quit");
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
		public static string deviceModel { get { return "Stand-in"; } }
		public static bool supportsImageEffects { get { return true; } }
	}

	public static class Debug
	{
		static void Write(string level, object message)
		{
			var line = level + ": " + (message == null ? "Null" : message.ToString());
			Host.Record(Host.Logs, line, line);
		}

		public static void Log(object message) { Write("Log", message); }
		public static void Log(object message, Object context) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogWarning(object message, Object context) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogError(object message, Object context) { Write("Error", message); }

		public static void LogException(Exception exception)
		{
			var line = "Exception: " + exception.GetType().Name + ": " + exception.Message;
			Host.Record(Host.Logs, line, line + Environment.NewLine + exception.StackTrace);
		}

		/// <summary>
		/// Break and DrawLine are empty in this stub. In Unity, Break pauses the editor and
		/// DrawLine draws a line in the Scene view.
		/// </summary>
		public static void Break()
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			bytes = Encoding.UTF8.GetBytes(text);
			this.text = text;
		}

		public string text { get; private set; }
		public byte[] bytes { get; private set; }
	}

	// Assets the host registers, else files under Resources/ beside the build (path without extension).
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true, PropertyNameCaseInsensitive = true, AllowTrailingCommas = true,
			ReadCommentHandling = JsonCommentHandling.Skip, Converters = { new JsonStringEnumConverter() }
		};

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type type)
		{
			Object o;
			if (Host.resources.TryGetValue(path, out o) && type.IsInstanceOfType(o))
				return o;
			var key = path + "|" + type.FullName;
			if (cache.TryGetValue(key, out o))
				return o;
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (var ext in new[] { ".json", ".txt", ".bytes", ".png", ".wav" })
			{
				if (!File.Exists(file + ext))
					continue;
				o = Read(file + ext, ext, type);
				if (o != null && type.IsInstanceOfType(o))
				{
					o.name = Path.GetFileName(path);
					return cache[key] = o;
				}
			}
			return null;
		}

		static Object Read(string file, string ext, Type type)
		{
			var name = Path.GetFileNameWithoutExtension(file);
			if (ext == ".wav")
				return AudioClip.FromWav(name, File.ReadAllBytes(file));
			if (ext == ".png")
			{
				var t = new Texture2D(2, 2);
				t.LoadImage(File.ReadAllBytes(file));
				return t;
			}
			if (ext == ".json" && typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
			{
				var asset = (ScriptableObject)JsonSerializer.Deserialize(File.ReadAllText(file), type, options);
				Engine.InitFields(asset, 0);
				return asset;
			}
			return new TextAsset(File.ReadAllText(file));
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}
	}

	// The phone's Java plug-ins: each call is recorded as "Class.method(args)"; nothing answers but
	// checkInstallPackage, true for the packages named in INSTALLED_PACKAGES (comma-separated).
	public class AndroidJavaClass : IDisposable
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			var parts = new List<string>();
			foreach (var a in args ?? new object[0])
				parts.Add(a == null ? "null" : a.ToString());
			var call = className + "." + methodName + "(" + string.Join(", ", parts) + ")";
			Host.Record(Host.PluginCalls, call, "Plugin: " + call);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			if (methodName == "checkInstallPackage" && typeof(ReturnType) == typeof(bool))
			{
				var installed = (Environment.GetEnvironmentVariable("INSTALLED_PACKAGES") ?? "").Split(',', StringSplitOptions.TrimEntries);
				return (ReturnType)(object)(Array.IndexOf(installed, args[0]) >= 0);
			}
			return default(ReturnType);
		}

		public void Dispose()
		{
		}
	}

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;

		public string text { get; set; }
		public bool done { get; internal set; }
		public bool active { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false)
		{
			// Unlike Unity, no keyboard appears, and the type and option arguments are ignored.
			// The text changes only when Host.Type fills it in and closes the keyboard.
			current = new TouchScreenKeyboard { text = text ?? "", active = true };
			return current;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;

		public RangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
		Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		ChineseSimplified, ChineseTraditional, Unknown, Hungarian = Hugarian
	}
}
