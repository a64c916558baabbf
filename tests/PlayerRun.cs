using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Tests
{
	/// <summary>Runs the player (the game's start) in its own process with typed commands, as a person would.</summary>
	public sealed class PlayerRun
	{
		public readonly string DataFolder;
		public string Output { get; private set; }

		public PlayerRun()
		{
			DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
			Directory.CreateDirectory(DataFolder);
		}

		/// <summary>Starts the player on a scene with options, feeds it the commands and returns what it printed.</summary>
		public string Run(string options, params string[] commands)
		{
			string player = Path.Combine(AppContext.BaseDirectory, "Player.dll");
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + player + "\" --data \"" + DataFolder + "\" " + options)
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			using (Process p = Process.Start(info))
			{
				foreach (string c in commands) p.StandardInput.WriteLine(c);
				p.StandardInput.Close();
				string output = p.StandardOutput.ReadToEnd();
				string errors = p.StandardError.ReadToEnd();
				if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("player did not finish"); }
				Output = output + errors;
				return Output;
			}
		}

		/// <summary>Writes a saved game of the hero Kato as the PlayerPrefs file, before a run: the level to
		/// resume, money, pots, all 13 property levels, two active skills; extra lines override or add keys.</summary>
		public void WriteSave(string level, int money, int pots, int propertyLevel, int skill0, int skill1, string extra = "")
		{
			StringBuilder b = new StringBuilder("m_isFirstTimeRunGame\tbool\tFalse\nm_lastPlayedActor\tstring\tKato\nKatom_level\tstring\t" + level + "\n");
			b.Append("Katom_actorMoney\tint\t" + money + "\nKatom_actorHealthPot\tint\t" + pots + "\nKatom_propertyCount\tint\t13\n");
			for (int i = 0; i < 13; i++) b.Append("Katom_property" + i + "_Level\tint\t" + propertyLevel + "\n");
			b.Append("Katom_activeSkillCount\tint\t2\nKatom_activeSkill0\tint\t" + skill0 + "\nKatom_activeSkill1\tint\t" + skill1 + "\n").Append(extra);
			File.WriteAllText(Path.Combine(DataFolder, "PlayerPrefs.txt"), b.ToString());
		}

		public static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
		/// <summary>The commands n times over.</summary>
		public static string[] Repeat(int n, params string[] commands) { return Enumerable.Repeat(commands, n).SelectMany(c => c).ToArray(); }
		/// <summary>Commands and command lists, in order, as one list.</summary>
		public static string[] Seq(params object[] parts)
		{
			return parts.SelectMany(o => o is string[] ? (string[])o : new[] { (string)o }).ToArray();
		}

		/// <summary>The saved PlayerPrefs file.</summary>
		public string Prefs
		{
			get
			{
				string file = Path.Combine(DataFolder, "PlayerPrefs.txt");
				return File.Exists(file) ? File.ReadAllText(file) : "";
			}
		}
	}
}
