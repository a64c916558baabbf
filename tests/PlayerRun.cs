using System;
using System.Diagnostics;
using System.IO;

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
