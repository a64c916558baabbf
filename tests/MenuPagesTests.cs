using System.IO;

namespace Tests
{
	using Xunit;

	/// <summary>The Options, Credits and Tutorial scenes, driven through the player.</summary>
	[Collection("engine")]
	public class MenuPagesTests
	{
		[Fact]
		public void OptionsTogglesAreSavedOnBackAndResetSetsTheFirstRunFlagAgain()
		{
			PlayerRun p = new PlayerRun();
			File.WriteAllText(Path.Combine(p.DataFolder, "PlayerPrefs.txt"), "m_isFirstTimeRunGame\tbool\tFalse\n");
			string first = p.Run("--scene Options", "frames 2",
				"click \"music toggle\"", "click \"sound toggle\"", "click \"blade trail toggle\"", "frames 1", "screen",
				"click Back", "frames 1");
			Assert.Contains("Toggle(off) \"music toggle\"", first);
			Assert.Contains("Toggle(off) \"sound toggle\"", first);
			Assert.Contains("Toggle(off) \"blade trail toggle\"", first);
			Assert.Contains("Level loaded: MainMenu", first);
			Assert.Contains("m_enableBgm\tbool\tFalse", p.Prefs);
			Assert.Contains("m_enableSound\tbool\tFalse", p.Prefs);
			Assert.Contains("m_enableSliceBlade\tbool\tFalse", p.Prefs);

			// The saved settings come back; the Music button flips music on, the Back button saves it.
			string second = p.Run("--scene Options", "frames 2", "screen", "click Music", "press Back", "frames 1");
			Assert.Contains("Toggle(off) \"music toggle\"", second);
			Assert.Contains("Level loaded: MainMenu", second);
			Assert.Contains("m_enableBgm\tbool\tTrue", p.Prefs);

			// Escape leaves too, saving what changed.
			p.Run("--scene Options", "frames 2", "click \"sound toggle\"", "key Escape", "frames 2");
			Assert.Contains("m_enableSound\tbool\tTrue", p.Prefs);

			// Reset sets the first-run flag again and puts the options back to their defaults.
			p.Run("--scene Options", "frames 2", "click Reset", "click Back", "frames 1");
			Assert.Contains("m_isFirstTimeRunGame\tbool\tTrue", p.Prefs);
			Assert.Contains("m_enableSliceBlade\tbool\tTrue", p.Prefs);
		}

		[Fact]
		public void CreditsGoesBackAndTheTutorialBrowsesSlidesThenGoesBackOrContinues()
		{
			PlayerRun p = new PlayerRun();
			Assert.Contains("Level loaded: MainMenu", p.Run("--scene Credits", "frames 2", "click Back", "frames 1"));

			// A swipe to the left inside the slides' window (screen y 618 is GUI y 150) shows the next slide.
			string tutorial = p.Run("--scene Tutorial", "frames 2", "screen",
				"swipe 800 618 300 618", "frames 20", "screen",
				"click Right", "frames 20", "screen",
				"click Left", "frames 20", "screen", "press Back", "frames 1");
			string[] screens = tutorial.Split("Texture \"tutorial background\"");
			Assert.Contains("Texture \"slide 1\" (112, 100, 800, 500)", screens[1]);
			Assert.DoesNotContain("\"Left\"", screens[1]);
			Assert.Contains("Texture \"slide 2\" (112, 100, 800, 500)", screens[2]);
			Assert.Contains("Button \"Left\"", screens[2]);
			Assert.DoesNotContain("\"Continue\"", screens[2]);
			Assert.Contains("Texture \"slide 3\" (112, 100, 800, 500)", screens[3]);
			Assert.DoesNotContain("\"Right\"", screens[3]);
			Assert.Contains("Button \"Continue\"", screens[3]);
			// Back on slide 2, Continue stays once the last slide was seen.
			Assert.Contains("Texture \"slide 2\" (112, 100, 800, 500)", screens[4]);
			Assert.Contains("Button \"Continue\"", screens[4]);
			Assert.Contains("Level loaded: MainMenu", screens[4]);

			string end = p.Run("--scene Tutorial", "frames 2", "click Right", "frames 20", "click Right", "frames 20", "click Continue", "frames 1");
			Assert.Contains("Level loaded: CharacterSelect", end);
		}
	}
}
