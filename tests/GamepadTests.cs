using System.Linq;

namespace Tests
{
	using Xunit;

	/// <summary>The menus driven by a gamepad on the Android TV device: axis and button commands, no clicks.</summary>
	[Collection("engine")]
	public class GamepadTests
	{
		const string Android = "--platform Android ";

		[Fact]
		public void MainMenuStickMovesTheFingerOneEntryPerDelayAndFire1RunsIt()
		{
			// A stick push steps at once, then not again for 0.4 s.
			string output = new PlayerRun().Run(Android + "--scene MainMenu", "frames 2", "screen",
				"axis JoystickY 1", "frames 1", "frames 19", "screen", "frames 4", "screen",
				"axis JoystickY -1", "frames 23", "axis JoystickY 0", "frames 1", "screen", "press Fire1", "frames 2");
			string[] screens = output.Split("Texture \"main menu background\"");
			Assert.Contains("Label \"finger icon\" (432, 260, 160, 48)", screens[1]);
			Assert.Contains("Label \"finger icon\" (432, 320, 160, 48)", screens[2]);
			Assert.DoesNotContain("Label \"finger icon\" (432, 380, 160, 48)", screens[2]);
			Assert.Contains("Label \"finger icon\" (432, 380, 160, 48)", screens[3]);
			Assert.Contains("Label \"finger icon\" (432, 320, 160, 48)", screens[4]);
			Assert.Contains("Level loaded: Tutorial", screens[4]);

			// Off the TV device the stick and Fire1 do nothing and no finger is drawn.
			string desktop = new PlayerRun().Run("--scene MainMenu", "frames 2", "axis JoystickY 1", "frames 2", "press Fire1", "frames 2", "screen");
			Assert.DoesNotContain("finger icon", desktop);
			Assert.DoesNotContain("Level loaded: Tutorial", desktop);
		}

		[Fact]
		public void OptionsStickWalksMusicSoundBladeTrailAndResetAndFire1FlipsOrResets()
		{
			PlayerRun p = new PlayerRun();
			string output = p.Run(Android + "--scene Options", "frames 2", "screen", "press Fire1",
				"axis JoystickY 1", "frames 1", "axis JoystickY 0", "press Fire1",
				"axis JoystickY 1", "frames 23", "axis JoystickY 0", "press Fire1",
				"axis JoystickY 1", "frames 23", "axis JoystickY 0", "frames 1", "screen", "press Fire1", "frames 1", "screen", "press Back", "frames 2");
			string[] screens = output.Split("Texture \"options background\"");
			Assert.Contains("Label \"finger icon\" (480, 200, 160, 48)", screens[1]);
			Assert.Contains("Toggle(off) \"music toggle\"", screens[2]);
			Assert.Contains("Toggle(off) \"sound toggle\"", screens[2]);
			Assert.Contains("Toggle(off) \"blade trail toggle\"", screens[2]);
			Assert.Contains("Label \"finger icon\" (432, 520, 160, 48)", screens[2]);
			// Fire1 on Reset puts the options back to their defaults, which Back saves.
			Assert.Contains("Toggle(on) \"music toggle\"", screens[3]);
			Assert.Contains("Toggle(on) \"blade trail toggle\"", screens[3]);
			Assert.Contains("Level loaded: MainMenu", output);
			Assert.Contains("m_enableBgm\tbool\tTrue", p.Prefs);
			Assert.Contains("m_enableSound\tbool\tTrue", p.Prefs);
			Assert.Contains("m_enableSliceBlade\tbool\tTrue", p.Prefs);
		}

		[Fact]
		public void IntroCharacterSelectCreditsAndTutorialKeepReadingTheGamepad()
		{
			Assert.Contains("Button \"Play\"", new PlayerRun().Run(Android, "frames 151", "press Next", "frames 2", "screen"));
			Assert.Matches("(Level loaded: |No scene named )Level_1_1", new PlayerRun().Run(Android + "--scene CharacterSelect", "frames 2", "press Fire1", "frames 2"));
			Assert.Contains("Level loaded: MainMenu", new PlayerRun().Run(Android + "--scene Credits", "frames 2", "press Back", "frames 2"));

			// The stick turns one slide per 0.4 s; Next continues from the last slide.
			string tutorial = new PlayerRun().Run(Android + "--scene Tutorial", "frames 2",
				"axis JoystickX 1", "frames 24", "axis JoystickX 0", "frames 21", "screen", "press Next", "frames 2");
			Assert.Contains("Texture \"slide 3\" (112, 100, 800, 500)", tutorial);
			Assert.Contains("Level loaded: CharacterSelect", tutorial);
		}

		[Fact]
		public void ShopStickWalksCategoriesAndListFire1OpensAndConfirmsTheBuyPopupBackAndNextLeave()
		{
			// Heavy Attack (level 9, 10000) is beyond the money; Jump Attack (level 2, 3000) is not.
			PlayerRun p = new PlayerRun();
			UpgradeTests.WriteSave(p, 3500, "Katom_property4_Level\tint\t8\n");
			string output = p.Run(Android + "--scene UpgradeShop", "frames 2", "screen",
				"axis JoystickY 1", "frames 1", "axis JoystickY 0", "frames 1", "screen",
				"axis JoystickX 1", "frames 12", "axis JoystickX 0", "frames 1", "screen",
				"press Fire1", "press Fire1", "press Back", "axis JoystickY 1", "frames 4", "axis JoystickY 0",
				"press Fire1", "frames 1", "screen", "press Fire1", "frames 1", "screen", "press Back", "frames 2");
			string[] s = output.Split("Texture \"shop background\"");
			Assert.Contains("Label \"finger icon\" (40, 150, 160, 48)", s[1]);
			Assert.Contains("Label \"finger icon\" (40, 210, 160, 48)", s[2]);
			Assert.Contains("Label \"Heavy Attack\"", s[2]);
			Assert.Contains("Label \"finger icon\" (340, 200, 560, 110)", s[3]);
			// Fire1 pressed on the first popup (not enough money) does not buy from the next one at once.
			Assert.Contains("Label \"Jump Attack\" (332, 164, 0, 0)", s[4]);
			Assert.Contains("Button \"Buy\"", s[4]);
			Assert.Contains("Label \"000 003 500 \"", s[4]);
			Assert.Contains("Label \"000 000 500 \"", s[5]);
			Assert.DoesNotContain("buy popup", s[5]);
			Assert.Contains("Level loaded: Upgrade", output);
			Assert.Contains("Katom_property7_Level\tint\t2", p.Prefs);
			Assert.Contains("Level loaded: UpgradeChooseSkill", new PlayerRun().Run(Android + "--scene UpgradeShop", "frames 2", "press Next", "frames 2"));
		}

		[Fact]
		public void SkillSelectAndTheInGameHudKeepReadingTheGamepad()
		{
			// Skill page: Jump empties the cursor's active skill, the stick moves the cursor, Fire1 adds its skill.
			PlayerRun p = new PlayerRun();
			UpgradeTests.WriteSave(p, 0);
			string[] s = p.Run(Android + "--scene UpgradeChooseSkill", "frames 2", "press Jump", "frames 1", "screen",
				"axis JoystickX 1", "frames 13", "axis JoystickX 0", "frames 1", "screen", "press Fire1", "frames 1", "screen").Split("Texture \"skill background\"");
			Assert.Contains("Label \"empty slot\" (362, 180, 100, 100)", s[1]);
			Assert.Contains("Label \"finger icon\" (462, 400, 100, 100)", s[2]);
			Assert.Contains("Button \"ActiveBattleFury\" (362, 180, 100, 100)", s[3]);
			// A locked skill under the cursor is not added.
			p = new PlayerRun();
			UpgradeTests.WriteSave(p, 0, "Katom_property10_Level\tint\t-1\n");
			Assert.DoesNotContain("ActiveBattleFury", p.Run(Android + "--scene UpgradeChooseSkill", "frames 2", "press Jump",
				"axis JoystickX 1", "frames 13", "axis JoystickX 0", "press Fire1", "frames 1", "screen"));

			// Level HUD: Fire1 attacks and HealthPot refills, Next and Back cast the two skills, Pause with
			// the stick left and Fire1 resumes, right and Fire1 goes to the main menu.
			p = new PlayerRun();
			UpgradeTests.WriteSave(p, 0);
			string output = p.Run(Android + "--scene Level_1_1", "frames 2", "press Fire1", "frames 5", "world", "press HealthPot", "frames 1", "world", "screen",
				"frames 30", "press Next", "frames 45", "press Back", "frames 2", "screen", "frames 40", "press Fire1", "press Pause", "press HealthPot", "frames 4", "screen", "world",
				"axis JoystickX -1", "frames 1", "axis JoystickX 0", "press Fire1", "frames 2", "screen",
				"press Pause", "axis JoystickX 1", "frames 1", "axis JoystickX 0", "press Fire1", "frames 2");
			s = output.Split("Texture \"hp bar\"");
			Assert.Matches("stamina 1[01]\\d\\b(.|\n)*stamina 120\\b", output);
			Assert.Contains("Button \"x 2\"", s[1]);
			Assert.Contains("Texture \"cooldown mask\" (820, 600", s[2]);
			Assert.Contains("Texture \"cooldown mask\" (920, 600", s[2]);
			Assert.Contains("Label \"pause title\"", s[3]);
			Assert.Contains("Texture \"finger\" (362, 437, 80, 50)", s[3]);
			// Paused by Pause, the click is not started again every frame and HealthPot uses no pot.
			Assert.DoesNotContain("click at 0.00", s[3]);
			Assert.Contains("Button \"x 2\" (20, 650, 96, 64) disabled", s[3]);
			Assert.DoesNotContain("Label \"pause title\"", s[4]);
			Assert.Contains("Level loaded: MainMenu", s[4]);

			// Death menu: the stick left and Fire1 retry.
			string[] run = Enumerable.Repeat("touch 220 120 moved", 230).ToArray();
			output = new PlayerRun().Run(Android + "--scene Level_1_1", run.Concat(new[] { "touch 220 120 ended", "frames 40", "screen",
				"axis JoystickX -1", "frames 1", "axis JoystickX 0", "press Fire1", "frames 2" }).ToArray());
			Assert.Contains("Button \"Retry\"", output);
			Assert.Contains("Level loaded: Upgrade", output);
		}
	}
}
