/*
 * Checks the splash, the intro and the main menu by running the player and reading the controls,
 * scene loads and opened pages it prints; FromMenu starts a run on MainMenu. One test builds a
 * returning player's save in this process through GameManager, pointed at the run's data folder.
 * It then restores the manager's actor and player count before the player process reads that save.
 */
using System.IO;
using System.Linq;

namespace Tests
{
	using Xunit;

	/// <summary>The first scene (splash and intro) and the MainMenu scene: the main menu's buttons, the update check and the AD page.</summary>
	[Collection("engine")]
	public class MainMenuTests
	{
		/// <summary>Starts on MainMenu, then runs the commands.</summary>
		static string FromMenu(PlayerRun p, string options, params string[] commands)
		{
			// One frame runs before the given commands, so the menu has had an update before the
			// first click.
			return p.Run("--scene MainMenu " + options, new[] { "frames 1" }.Concat(commands).ToArray());
		}

		[Fact]
		public void SplashFadesInThenAKeyATouchOrItsMaximumTimeLeadsThroughTheIntroToTheMenu()
		{
			Assert.Contains("Texture \"company logo\" (0, 0, 1024, 768) alpha 0.10", new PlayerRun().Run("", "frames 5", "screen"));

			foreach (string input in new[] { "key Space", "touch 500 400 Began" })
			{
				string output = new PlayerRun().Run("", "frames 20", input, "frames 1", "click Continue", "frames 2", "screen");
				// "no control" is printed when a click finds no such control, so its absence shows
				// that Continue existed.
				Assert.DoesNotContain("no control", output);
				Assert.Contains("Button \"Play\"", output);
			}

			string timed = new PlayerRun().Run("", "frames 149", "click Continue", "frames 2", "click Continue", "frames 2", "screen");
			// Splitting on the message and subtracting one counts how often it appears: exactly
			// one of the two Continue clicks after 149 idle frames finds no button.
			Assert.Equal(1, timed.Split("no control \"Continue\"").Length - 1);
			Assert.Contains("Button \"Play\"", timed);
		}

		[Fact]
		public void PlayGoesToCharacterSelectOnAFirstRunAndToUpgradeWithTheLastHerosSaveAfterwards()
		{
			string first = FromMenu(new PlayerRun(), "", "click Play", "world", "frames 2", "world");
			int loaded = first.IndexOf("Level loaded: CharacterSelect");
			Assert.True(loaded > 0, first);
			// The loading page must show up before CharacterSelect's load line and never after it.
			Assert.Contains("LoadingPage", first.Substring(0, loaded));
			Assert.DoesNotContain("LoadingPage", first.Substring(loaded));

			// A returning player: the game's own save, made in this process, for hero Yumi at Level_1_2.
			PlayerRun p = new PlayerRun();
			// GameManager here writes its save into the same folder the player process is given
			// with --data.
			UnityEngine.Application.persistentDataPath = p.DataFolder;
			GameManager game = GameManager.Singleton();
			GameData hero = game.GetGameData(game.GetMainActorId());
			game.CheckFirstRunGame();
			game.SetPlayerCount(1);
			hero.SetActor("Yumi");
			hero.m_level = "Level_1_2";
			game.Save();
			// Player count 0 and hero Kato are put back, so later tests in this process do not
			// start from this hero.
			game.SetPlayerCount(0);
			hero.SetActor("Kato");

			string returning = FromMenu(p, "", "click Play", "frames 2", "click Start", "frames 2");
			Assert.DoesNotContain("CharacterSelect", returning);
			loaded = returning.IndexOf("Level loaded: Upgrade");
			Assert.True(loaded > 0, returning);
			Assert.Contains("Level_1_2", returning.Substring(loaded));
		}

		[Theory]
		[InlineData("Tutorial", "Level loaded: Tutorial")]
		[InlineData("Options", "Level loaded: Options")]
		[InlineData("Credits", "Level loaded: Credits")]
		[InlineData("Level select", "Level loaded: LevelList")]
		[InlineData("Company", "OpenURL https://example.com/company")]
		[InlineData("Quit", "Quit")]
		public void MenuButtonsSwitchScenesOpenTheCompanyPageOrQuit(string button, string expected)
		{
			string output = FromMenu(new PlayerRun(), "", "click \"" + button + "\"", "frames 2");
			Assert.Contains(expected, output);
		}

		[Theory]
		[InlineData("1.1", true)]
		[InlineData("1.0", false)]
		public void UpdatePromptShowsOnlyForAnotherVersionAndOpensTheUpdatePage(string version, bool prompt)
		{
			PlayerRun p = new PlayerRun();
			string json = Path.Combine(p.DataFolder, "version.json");
			File.WriteAllText(json, "{\"version\":\"" + version + "\"}");
			// The version file is passed as a file URI, so the check reads it from the local disk.
			string output = p.Run("--scene MainMenu --update-url " + new System.Uri(json).AbsoluteUri, "frames 1", "screen", "click Update");
			Assert.Equal(prompt, output.Contains("Label \"A new version is available\""));
			Assert.Equal(prompt, output.Contains("OpenURL https://example.com/update"));
		}

		[Fact]
		public void AdPageRotatesItsLogosAndOpensTheCurrentAdWhileTheNativeAdIsCalled()
		{
			string output = new PlayerRun().Run("--scene MainMenu --platform Android", "frames 1", "click \"ad button\"", "frames 300", "screen", "click \"ad button\"");
			Assert.Contains("AndroidJava com.unity3d.player.UnityPlayer.currentActivity.ShowAdv(", output);
			Assert.Contains("Label \"ad logo 2\"", output);
			int first = output.IndexOf("OpenURL https://example.com/ad1");
			// The first ad page must open before the second, the logos having rotated during the
			// 300 frames between the clicks.
			Assert.True(first > 0 && output.IndexOf("OpenURL https://example.com/ad2") > first, output);
		}
	}
}
