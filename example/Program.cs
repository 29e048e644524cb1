// The example's host: Unity's part for this game (scenes, frame loop, input) driven by text commands.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// Each input command except labels and wait advances the game by exactly one step of this
	/// length, so a script's timings can be counted in whole 1/30 s frames.
	/// </summary>
	public const float Frame = 1f / 30f;

	/// <summary>
	/// Reset comes first so that a second Boot starts from cleared objects, statics and prefs; the
	/// prefs folder must exist before the host writes to it; the final step lets the Main scene's
	/// behaviours run their Start.
	/// </summary>
	public static void Boot(string prefsFolder)
	{
		Host.Reset();
		Directory.CreateDirectory(prefsFolder);
		Host.PrefsFolder = prefsFolder;
		Levels.Register();
		Host.Scene("Main", MainScene.Build);
		Host.Load("Main");
		Host.Step(Frame);
	}

	public static void Wait(float seconds)
	{
		// The step count is rounded: wait 1 gives 30 steps, wait 0.01 rounds to 0 and steps
		// nothing; the loop stops early once the game has called Host.End.
		for (int i = Mathf.RoundToInt(seconds / Frame); i > 0 && !Host.Ended; i--)
			Host.Step(Frame);
	}

	public static GameObject Active(string name)
	{
		return GameObject.Find(name);
	}

	public static string Do(string line)
	{
		// A null separator array splits on any whitespace, so blank lines and lines starting with
		// # give null and Main prints nothing for them.
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#"))
			return null;
		string extra = "";
		try
		{
			switch (a[0])
			{
				case "click":
				case "drag":
					GameObject go = Active(a[1]);
					if (go == null)
						return "no active object " + a[1] + "\n" + Status();
					BoxCollider box = go.GetComponent<BoxCollider>();
					if (box == null || !box.enabled)
						return "no enabled collider on " + a[1] + "\n" + Status();
					// A click sends OnPress(true), OnPress(false), then OnClick; a drag sends
					// OnPress(true) and an OnDrag with only an x offset, leaving the press held.
					go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					if (a[0] == "drag")
						go.SendMessage("OnDrag", new Vector2(F(a[2]), 0), SendMessageOptions.DontRequireReceiver);
					else
					{
						go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
						go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
					}
					Host.Step(Frame);
					break;
				case "key":
					// The key name is matched ignoring case; an unknown name throws
					// ArgumentException, which ends up as "bad command" below.
					Host.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
					Host.Step(Frame);
					break;
				case "touch":
					Host.Finger(new Vector3(F(a[1]), F(a[2]), 0));
					Host.Step(Frame);
					break;
				case "release":
					Host.Release();
					Host.Step(Frame);
					break;
				case "wait":
					Wait(F(a[1]));
					break;
				case "labels":
					extra = Labels();
					break;
				default:
					return "unknown command: " + line.Trim() + "\n" + Status();
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// Only missing arguments, unparsable numbers and bad key names are turned into a reply
			// here; any other exception reaches the catch in Main.
			return "bad command: " + line.Trim() + "\n" + Status();
		}
		return extra + Status();
	}

	/// <summary>
	/// Parsed with the invariant culture, so "0.5" reads the same on any machine locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Each active UILabel under the main scene: "name: text".
	static string Labels()
	{
		StringBuilder sb = new StringBuilder();
		// Only labels under an object named UIManager are listed; without one the reply is just
		// the status line.
		GameObject root = GameObject.Find("UIManager");
		if (root != null)
			foreach (UILabel l in root.GetComponentsInChildren<UILabel>())
				if (l.gameObject.activeInHierarchy)
					sb.Append("  ").Append(l.name).Append(": ").Append((l.text ?? "").Replace("\n", " ").TrimEnd()).Append('\n');
		return sb.ToString();
	}

	// One line: time, state, menus, gold, score, life, blood, skills, combo, message.
	public static string Status()
	{
		UIManager ui = UIManager.UIManagerScript;
		if (ui == null)
			return "t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " (no UIManager)";
		StringBuilder menus = new StringBuilder();
		foreach (Transform t in ui.uiParent)
			if (t.gameObject.activeSelf)
				menus.Append(menus.Length > 0 ? "," : "").Append(t.name.Replace("(Clone)", ""));
		string s = string.Format(CultureInfo.InvariantCulture, "t={0:0.00} {1} [{2}] golds={3} goldsTemp={4} scoreTemp={5} life={6} blood={7} skill={8}/{9} combo={10}",
			Time.time, ui.uiState, menus, (int)UIManager.golds, (int)UIManager.goldsTemp, UIManager.scoreTemp,
			(int)PCManager.life, (int)PCManager.blood, (int)UIManager.skillNum[0], (int)UIManager.skillNum[1], UIManager.comboPoint);
		if (UIManager.MessagePanelObjStatic != null && UIManager.MessagePanelObjStatic.activeInHierarchy)
			s += " msg=\"" + UIManager.MessageString.Replace("\n", " ") + "\"";
		if (Host.Ended)
			s += " (ended)";
		return s;
	}

	static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		// Prefs go under AIRPLANE_SAVES when it is set, otherwise under "saves" relative to the
		// current directory.
		string saves = Environment.GetEnvironmentVariable("AIRPLANE_SAVES");
		Boot(string.IsNullOrEmpty(saves) ? "saves" : saves);
		Console.WriteLine(Status());
		string line;
		// Reading stops at end of input or as soon as the game has ended.
		while (!Host.Ended && (line = Console.ReadLine()) != null)
		{
			try
			{
				string output = Do(line);
				if (output != null)
					Console.WriteLine(output);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message + "\n" + Status());
			}
		}
	}
}
