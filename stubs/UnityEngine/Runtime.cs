// Stand-in for Unity's runtime services: Time on the host's virtual clock (never the wall clock), Input as the
// host set it for the frame, Application (always Android; scene loading through the host's builders), PlayerPrefs
// written through to one plain text file, Debug printing, and the yield instructions (WaitForSeconds,
// AsyncOperation, WWW reading a local file).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
		public static float realtimeSinceStartup;

		internal static void Advance(float seconds)
		{
			realtimeSinceStartup += seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = time = realtimeSinceStartup = 0;
			timeScale = 1;
		}
	}

	public enum KeyCode
	{
		None,
		Escape,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal class State
		{
			public bool down;
			public Vector3 position;
			public List<KeyCode> keysUp = new List<KeyCode>();
		}

		internal static State next = new State();
		static State now = new State();
		static State before = new State();

		internal static void Advance()
		{
			before = now;
			now = next;
			next = new State { down = now.down, position = now.position };
		}

		internal static void Reset()
		{
			next = new State();
			now = new State();
			before = new State();
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return now.keysUp.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && now.down;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && now.down && !before.down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !now.down && before.down;
		}

		public static Vector3 mousePosition
		{
			get { return now.down || before.down ? now.position : Vector3.zero; }
		}

		public static int touchCount
		{
			get { return now.down || before.down ? 1 : 0; }
		}

		/// <summary>
		/// The index is ignored, so any index returns the one touch, whereas Unity throws for an
		/// index at or past touchCount.
		/// </summary>
		public static Touch GetTouch(int index)
		{
			Touch t = new Touch();
			t.position = now.position;
			if (!now.down)
				t.phase = TouchPhase.Ended;
			else if (!before.down)
				t.phase = TouchPhase.Began;
			else
				t.phase = now.position == before.position ? TouchPhase.Stationary : TouchPhase.Moved;
			return t;
		}
	}

	public enum RuntimePlatform
	{
		Android,
		IPhonePlayer,
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.pendingLoad = op;
			Engine.pendingName = name;
			return op;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string File { get { return Path.Combine(Host.PrefsFolder, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (System.IO.File.Exists(File))
						foreach (string line in System.IO.File.ReadAllLines(File))
						{
							int eq = line.LastIndexOf('=');
							if (eq > 0)
								values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
						}
				}
				return values;
			}
		}

		internal static void Reset()
		{
			values = null;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		/// <summary>
		/// Each call rewrites the file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Host.PrefsFolder);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values)
				lines.Add(kv.Key + "=" + kv.Value);
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class WWW : IDisposable
	{
		public string text;
		public string error;

		/// <summary>
		/// The file is read in full here, before the caller can yield, whereas Unity's WWW loads in
		/// the background and reports progress through isDone.
		/// </summary>
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (System.IO.File.Exists(path))
				text = System.IO.File.ReadAllText(path);
			else
				error = "file not found: " + path;
		}

		public void Dispose()
		{
		}
	}
}
