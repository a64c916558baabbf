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
			// After the splash (3 s) and the intro; a stick push steps at once, then not again for 0.4 s.
			string output = new PlayerRun().Run(Android + "--scene MainMenu", "frames 151", "click Continue", "frames 1", "screen",
				"axis JoystickY 1", "frames 1", "frames 19", "screen", "frames 4", "screen",
				"axis JoystickY -1", "frames 23", "axis JoystickY 0", "frames 1", "screen", "press Fire1", "frames 1");
			string[] screens = output.Split("Texture \"main menu background\"");
			Assert.Contains("Label \"finger icon\" (432, 260, 160, 48)", screens[1]);
			Assert.Contains("Label \"finger icon\" (432, 320, 160, 48)", screens[2]);
			Assert.DoesNotContain("Label \"finger icon\" (432, 380, 160, 48)", screens[2]);
			Assert.Contains("Label \"finger icon\" (432, 380, 160, 48)", screens[3]);
			Assert.Contains("Label \"finger icon\" (432, 320, 160, 48)", screens[4]);
			Assert.Contains("Level loaded: Tutorial", screens[4]);

			// Off the TV device the stick and Fire1 do nothing and no finger is drawn.
			string desktop = new PlayerRun().Run("--scene MainMenu", "frames 151", "click Continue", "axis JoystickY 1", "frames 2", "press Fire1", "frames 1", "screen");
			Assert.DoesNotContain("finger icon", desktop);
			Assert.DoesNotContain("Level loaded: Tutorial", desktop);
		}

		[Fact]
		public void OptionsStickWalksMusicSoundBladeTrailAndResetAndFire1FlipsEach()
		{
			PlayerRun p = new PlayerRun();
			string output = p.Run(Android + "--scene Options", "frames 2", "screen", "press Fire1",
				"axis JoystickY 1", "frames 1", "axis JoystickY 0", "press Fire1",
				"axis JoystickY 1", "frames 23", "axis JoystickY 0", "press Fire1",
				"axis JoystickY 1", "frames 23", "axis JoystickY 0", "frames 1", "screen", "press Back", "frames 1");
			string[] screens = output.Split("Texture \"options background\"");
			Assert.Contains("Label \"finger icon\" (480, 200, 160, 48)", screens[1]);
			Assert.Contains("Toggle(off) \"music toggle\"", screens[2]);
			Assert.Contains("Toggle(off) \"sound toggle\"", screens[2]);
			Assert.Contains("Toggle(off) \"blade trail toggle\"", screens[2]);
			Assert.Contains("Label \"finger icon\" (432, 520, 160, 48)", screens[2]);
			Assert.Contains("Level loaded: MainMenu", output);
			Assert.Contains("m_enableBgm\tbool\tFalse", p.Prefs);
			Assert.Contains("m_enableSound\tbool\tFalse", p.Prefs);
			Assert.Contains("m_enableSliceBlade\tbool\tFalse", p.Prefs);
		}

		[Fact]
		public void IntroCharacterSelectCreditsAndTutorialKeepReadingTheGamepad()
		{
			Assert.Contains("Button \"Play\"", new PlayerRun().Run(Android + "--scene MainMenu", "frames 151", "press Next", "frames 1", "screen"));
			Assert.Matches("(Level loaded: |No scene named )Level_1_1", new PlayerRun().Run(Android + "--scene CharacterSelect", "frames 2", "press Fire1", "frames 2"));
			Assert.Contains("Level loaded: MainMenu", new PlayerRun().Run(Android + "--scene Credits", "frames 2", "press Back", "frames 1"));

			// The stick turns one slide per 0.4 s; Next continues from the last slide.
			string tutorial = new PlayerRun().Run(Android + "--scene Tutorial", "frames 2",
				"axis JoystickX 1", "frames 24", "axis JoystickX 0", "frames 21", "screen", "press Next", "frames 1");
			Assert.Contains("Texture \"slide 3\" (112, 100, 800, 500)", tutorial);
			Assert.Contains("Level loaded: CharacterSelect", tutorial);
		}
	}
}
