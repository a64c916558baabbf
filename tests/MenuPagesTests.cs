using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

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
				"click Back", "frames 2");
			Assert.Contains("Toggle(off) \"music toggle\"", first);
			Assert.Contains("Toggle(off) \"sound toggle\"", first);
			Assert.Contains("Toggle(off) \"blade trail toggle\"", first);
			Assert.Contains("Level loaded: MainMenu", first);
			Assert.Contains("m_enableBgm\tbool\tFalse", p.Prefs);
			Assert.Contains("m_enableSound\tbool\tFalse", p.Prefs);
			Assert.Contains("m_enableSliceBlade\tbool\tFalse", p.Prefs);

			// The saved settings come back; the Music button flips music on, the Back button saves it.
			string second = p.Run("--scene Options", "frames 2", "screen", "click Music", "press Back", "frames 2");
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
			// Back shows the loading page for a frame, lands on the menu itself and the music plays on.
			PlayerRun p = new PlayerRun();
			string credits = p.Run("--scene Credits", "frames 50", "world", "click Back", "frames 1", "screen", "frames 1", "world", "screen");
			int loading = credits.IndexOf("Label \"Loading\""), loaded = credits.IndexOf("Level loaded: MainMenu");
			Assert.True(loading > 0 && loaded > loading, credits);
			Assert.Contains("Button \"Play\"", credits.Substring(loaded));
			Assert.DoesNotContain("company logo", credits);
			float[] music = Regex.Matches(credits, "^BackgroundMusic .* playing menu music at (\\S+)", RegexOptions.Multiline).Select(m => PlayerRun.F(m.Groups[1].Value)).ToArray();
			Assert.True(music.Length == 2 && music[1] > music[0] && music[0] > 0.9f, credits);

			// A swipe to the left inside the slides' window (screen y 618 is GUI y 150) shows the next slide.
			string tutorial = p.Run("--scene Tutorial", "frames 2", "screen",
				"swipe 800 618 300 618", "frames 20", "screen",
				"click Right", "frames 20", "screen",
				"click Left", "frames 20", "screen", "press Back", "frames 2");
			string[] screens = tutorial.Split("Texture \"tutorial background\"");
			Assert.Contains("Texture \"slide 1\" (112, 100, 800, 500)", screens[1]);
			Assert.DoesNotContain("\"Left\"", screens[1]);
			Assert.Contains("Texture \"slide 2\" (112, 100, 800, 500)", screens[2]);
			Assert.Contains("Label \"slide 2 tip\" (132, 120, 0, 0)", screens[2]);
			Assert.Contains("Button \"Left\"", screens[2]);
			Assert.DoesNotContain("\"Continue\"", screens[2]);
			Assert.Contains("Texture \"slide 3\" (112, 100, 800, 500)", screens[3]);
			Assert.DoesNotContain("\"Right\"", screens[3]);
			Assert.Contains("Button \"Continue\"", screens[3]);
			// Back on slide 2, Continue stays once the last slide was seen.
			Assert.Contains("Texture \"slide 2\" (112, 100, 800, 500)", screens[4]);
			Assert.Contains("Button \"Continue\"", screens[4]);
			Assert.Contains("Level loaded: MainMenu", screens[4]);

			string end = p.Run("--scene Tutorial", "frames 2", "click Right", "frames 20", "click Right", "frames 20", "click Continue", "frames 2");
			Assert.Contains("Level loaded: CharacterSelect", end);
		}
	}
}
