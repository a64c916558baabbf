// The start: does the engine host's part and no more. It sets the platform settings from the options,
// registers a builder per scene name, loads the first scene, then runs frames and typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Hosts the player: Main sets the platform state from the arguments, then hands each input
	/// line to Commands until input ends or a quit is requested.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Arguments are read left to right. Each known option takes the next argument as its value
		/// and skips over it. Main always returns 0.
		/// </summary>
		public static int Main(string[] args)
		{
			string commandFile = null;
			string scene = "Intro";
			// Set before the loop so that a later --data replaces this default "data" folder under
			// the working directory.
			Application.persistentDataPath = Path.GetFullPath("data");
			for (int i = 0; i < args.Length; i++)
			{
				// An option given as the last argument gets an empty value.
				string value = i + 1 < args.Length ? args[i + 1] : "";
				switch (args[i])
				{
					case "--platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value, true); i++; break;
					case "--screen":
						// For example, "--screen 1024x768" gives width 1024 and height 768.
						string[] wh = value.Split('x');
						Screen.width = int.Parse(wh[0]);
						Screen.height = int.Parse(wh[1]);
						i++;
						break;
					case "--data": Application.persistentDataPath = Path.GetFullPath(value); i++; break;
					case "--language": Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), value, true); i++; break;
					case "--update-url": Scenes.UpdateUrl = value; i++; break;
					case "--scene": scene = value; i++; break;
					// Any other argument, an unknown option included, is taken as the command
					// file. A later one replaces an earlier one.
					default: commandFile = args[i]; break;
				}
			}
			// Builders are registered before the first load, which builds the --scene name
			// ("Intro" unless one is given).
			Scenes.RegisterAll();
			Engine.LoadLevelNow(scene);
			// Without a command file, commands are typed on standard input.
			TextReader input = commandFile != null ? new StreamReader(commandFile) : Console.In;
			string line;
			// The run stops at the end of input, when a frame requests a quit, or when Run returns
			// false.
			while (!Engine.quitRequested && (line = input.ReadLine()) != null)
				if (!Commands.Run(line)) break;
			return 0;
		}
	}

	/// <summary>The typed commands, one per line.</summary>
	public static class Commands
	{
		/// <summary>
		/// All command output goes through the engine's writer.
		/// </summary>
		static TextWriter Out { get { return Engine.Out; } }

		/// <summary>
		/// Steps up to n frames and stops early once a quit is requested. If n is zero or less, no
		/// frame runs.
		/// </summary>
		public static void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.Step();
		}

		/// <summary>Runs one command; false ends the run.</summary>
		public static bool Run(string line)
		{
			List<string> words = Split(line);
			// Blank lines and lines starting with "#" are skipped, and the run goes on.
			if (words.Count == 0 || words[0].StartsWith("#")) return true;
			try
			{
				switch (words[0])
				{
					case "frames": Frames(Int(words, 1)); break;
					case "screen": foreach (DrawItem item in GUI.lastFrame) Out.WriteLine(item); break;
					case "click": Click(words); break;
					case "key": Input.PressKey(Key(words[1])); break;
					case "release": Input.ReleaseKey(Key(words[1])); break;
					// Runs one frame so the press is seen before the next command.
					case "press": Input.PressButton(words[1]); Frames(1); break;
					case "axis": Input.SetAxis(words[1], Float(words, 2)); break;
					case "accel": Input.acceleration = new Vector3(Float(words, 1), Float(words, 2), Float(words, 3)); break;
					case "mouse":
						Input.mousePosition = new Vector3(Float(words, 1), Float(words, 2), 0);
						// A fourth word of "down" holds button 0. Any other fourth word releases
						// it.
						if (words.Count > 3) Input.SetMouseButton(0, words[3] == "down");
						break;
					case "touch":
						// touch X Y Phase [finger]: the finger defaults to 0, and the tap count is
						// always 1.
						Input.FeedTouch(words.Count > 4 ? Int(words, 4) : 0, new Vector2(Float(words, 1), Float(words, 2)),
							(TouchPhase)Enum.Parse(typeof(TouchPhase), words[3], true), 1);
						Frames(1);
						break;
					case "tap": Tap(Float(words, 1), Float(words, 2), words.Count > 3 ? Int(words, 3) : 1); break;
					case "swipe": Swipe(Float(words, 1), Float(words, 2), Float(words, 3), Float(words, 4)); break;
					case "world": World(); break;
					case "load": Application.LoadLevel(words[1]); Frames(1); break;
					case "quit": return false;
					default: Out.WriteLine("unknown command: " + words[0]); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Out.WriteLine("bad command: " + line);
			}
			// Returns false when the command's frames requested a quit, which ends the loop in
			// Main.
			return !Engine.quitRequested;
		}

		/// <summary>
		/// Splits on whitespace, but a double-quoted span becomes one word without its quotes. For
		/// example, click "New Game" gives ["click", "New Game"]. A quote that is never closed runs
		/// to the end of the line.
		/// </summary>
		static List<string> Split(string line)
		{
			List<string> words = new List<string>();
			int i = 0;
			while (i < line.Length)
			{
				if (char.IsWhiteSpace(line[i])) { i++; continue; }
				if (line[i] == '"')
				{
					int end = line.IndexOf('"', i + 1);
					if (end < 0) end = line.Length;
					words.Add(line.Substring(i + 1, end - i - 1));
					// Steps past the closing quote. With no closing quote, end is the line length,
					// so the loop ends.
					i = end + 1;
					continue;
				}
				int start = i;
				while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
				words.Add(line.Substring(start, i - start));
			}
			return words;
		}
		/// <summary>
		/// A missing word throws FormatException, so the line is reported as a bad command.
		/// </summary>
		static int Int(List<string> w, int i) { return i < w.Count ? int.Parse(w[i], CultureInfo.InvariantCulture) : throw new FormatException(); }
		static float Float(List<string> w, int i) { return i < w.Count ? float.Parse(w[i], CultureInfo.InvariantCulture) : throw new FormatException(); }
		static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

		/// <summary>click "Caption" clicks the middle of the first enabled control with that caption seen
		/// in the last frame (not clipped away); click X Y clicks a GUI point (origin top-left). Either runs one frame.</summary>
		static void Click(List<string> words)
		{
			Vector2 point;
			// Coordinates are used only when there is a third word and the second parses as a
			// float. Otherwise the second word is read as a caption.
			if (words.Count >= 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out point.x))
				point.y = Float(words, 2);
			else
			{
				// Zero-sized rects count as clipped away. Only buttons, toggles and grids match,
				// and the first match in draw order wins.
				DrawItem item = GUI.lastFrame.FirstOrDefault(d => d.caption == words[1] && d.enabled && d.rect.width > 0 && d.rect.height > 0
					&& (d.kind == "Button" || d.kind.StartsWith("Toggle") || d.kind.StartsWith("Grid")));
				if (item == null) { Out.WriteLine("no control \"" + words[1] + "\""); return; }
				point = item.rect.center;
			}
			GUI.Click(point);
			Frames(1);
		}

		static void Tap(float x, float y, int count)
		{
			// Began and Ended are both fed before any frame runs. Count is passed as the tap
			// count.
			Input.FeedTouch(0, new Vector2(x, y), TouchPhase.Began, count);
			Input.FeedTouch(0, new Vector2(x, y), TouchPhase.Ended, count);
			Frames(2);
		}

		/// <summary>A one-finger swipe over ten frames, in screen coordinates (origin bottom-left).</summary>
		static void Swipe(float x1, float y1, float x2, float y2)
		{
			const int steps = 10;
			// For example, from (0,0) to (100,50) the step is (10,5), so the Moved points go
			// (10,5), (20,10) … (100,50).
			Vector2 from = new Vector2(x1, y1), step = (new Vector2(x2, y2) - from) / steps;
			Input.FeedTouch(0, from, TouchPhase.Began, 1);
			for (int i = 1; i <= steps; i++) Input.FeedTouch(0, from + step * i, TouchPhase.Moved, 1);
			Input.FeedTouch(0, new Vector2(x2, y2), TouchPhase.Ended, 1);
			// Twelve frames for the twelve touches fed: one Began, ten Moved and one Ended.
			Frames(steps + 2);
		}

		/// <summary>Every active object that carries a script, with its position; actors with hp, state and money; the sound it plays.</summary>
		static void World()
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				// Inactive objects and objects with no script are left out.
				if (!go.active || go.GetComponent<MonoBehaviour>() == null) continue;
				string line = go.name + " " + go.transform.position;
				Actor actor = go.GetComponent<Actor>();
				// Scene actors that have no info of their own (FindTheFinalWar, TheFinalWar_2, loot) print only their position.
				if (actor != null && actor.GetType().GetMethod("GetActorInfo").DeclaringType != typeof(Actor) && actor.GetActorInfo() != null)
				{
					line += string.Format(" hp {0}/{1}", actor.GetHp(), actor.GetMaxHp());
					AiActor ai = actor as AiActor;
					if (ai != null && ai.GetCurrentState() != null) line += " state " + ai.GetCurrentState().m_name;
					ControllableActor hero = actor as ControllableActor;
					if (hero != null) line += " money " + hero.GetMoney() + " stamina " + hero.GetStamina();
				}
				Material m = go.renderer != null ? go.renderer.sharedMaterial : null;
				// The invariant culture keeps "." as the decimal point. F3 gives three decimals.
				if (m != null) line += string.Format(CultureInfo.InvariantCulture, " offset ({0:F3}, {1:F3})", m.mainTextureOffset.x, m.mainTextureOffset.y);
				if (go.light != null) line += go.light.enabled ? " light on" : " light off";
				if (go.renderer != null && !go.renderer.enabled) line += " hidden";
				AudioSource sound = go.GetComponent<AudioSource>();
				if (sound != null && sound.isPlaying) line += string.Format(CultureInfo.InvariantCulture, " playing {0} at {1:F2}", sound.clip.name, sound.time);
				Out.WriteLine(line);
			}
		}
	}
}
