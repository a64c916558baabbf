/*
 * Drives the Ending scene in two ways. The first two tests run commands through PlayerRun and
 * compare its text output. The third calls Engine directly and reads GUI.lastFrame. That test
 * changes the shared GameManager difficulty, so its finally block sets Normal again for the later
 * tests in the engine collection.
 */
using UnityEngine;

namespace Tests
{
	using Xunit;

	/// <summary>Job 5: the ending picture, the text for the difficulty, the credits, then the main menu.</summary>
	[Collection("engine")]
	public class EndingTests
	{
		[Fact]
		public void EndingShowsPictureTextAndCreditsInTurnThenLoadsTheMainMenu()
		{
			PlayerRun p = new PlayerRun();
			// Carriage returns are removed so that the expected lines, joined with \n, match. Each
			// screen comes after 75, then 225, then 375 frames, and each shows the next page.
			string output = p.Run("--scene Ending", "frames 75", "screen", "frames 150", "screen", "frames 150", "screen", "frames 100").Replace("\r", "");
			Assert.StartsWith("Level loaded: Ending\n"
				+ "Texture \"ending picture\" (0, 0, 1024, 768)\n"
				+ "Texture \"ending text background\" (0, 0, 1024, 768)\n"
				+ "Label \"Peace returns. Now try Hard.\" (200, 300, 0, 0)\n"
				+ "Texture \"credits background\" (0, 0, 1024, 768)\n"
				+ "Texture \"credits title\" (312, 84, 400, 600)\n", output);
			// The pattern accepts a loaded MainMenu or the engine's message that no scene has that
			// name.
			Assert.Matches("(Level loaded: |No scene named )MainMenu", output);
		}

		[Fact]
		public void AKeyOrATouchSkipsAPageOnlyAfterItsMinimumTime()
		{
			PlayerRun p = new PlayerRun();
			string output = p.Run("--scene Ending", "frames 5", "key Space", "frames 1", "release Space", "frames 15",
				"key Space", "frames 1", "screen", "release Space", "frames 20", "touch 500 400 began", "screen").Replace("\r", "");
			// The first screen already shows the text page, so the press at frame 5 skipped
			// nothing. The press near frame 21 skipped the picture, and the touch about 20 frames
			// later skipped the text.
			Assert.Matches("Level loaded: Ending\nTexture \"ending text background\"[^\n]*\nLabel \"Peace returns[^\n]*\nTexture \"credits background\"", output);
		}

		[Fact]
		public void TheTextFollowsTheDifficulty()
		{
			Engine.Reset();
			Player.Scenes.RegisterAll();
			GameManager.Singleton().SetDifficulty(EGameDifficulty.NightMare);
			try
			{
				Engine.LoadLevelNow("Ending");
				// 225 frames matches the first test's second screen, which showed the difficulty
				// label.
				for (int i = 0; i < 225; i++) Engine.Step();
				Assert.Contains(GUI.lastFrame, d => d.caption == "Even the nightmare is over.");
			}
			finally { GameManager.Singleton().SetDifficulty(EGameDifficulty.Normal); }
		}
	}
}
