/*
 * Drives the Level_1_1 scene in a fresh player process for each run by feeding it key, touch,
 * click and frame commands. Each `world` dump is parsed into a Hero record and each camera line
 * into an x value, and the tests assert on them by index. A list index therefore stands for the
 * n-th `world` command of that run, so the frame counts between commands decide what each sample
 * shows. Saved-game runs first write a PlayerPrefs file through WriteSave; settings runs write one
 * line of it directly, before the player reads it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Tests
{
	using Xunit;
	using static PlayerRun;

	/// <summary>The gameplay scene (every Level_* name), driven through the player: the hero, input, HUD, camera, exit.</summary>
	[Collection("engine")]
	public class LevelTests
	{
		/// <summary>The hero's line of each `world`: position, hp, state, money, stamina.</summary>
		sealed class Hero
		{
			public float x, y;
			public int hp, maxHp, money, stamina;
			public string state;
		}
		/// <summary>
		/// Multiline makes ^ match at each line start, so the hero line of every dump matches. For
		/// example, "Kato(Clone) (1.5, 0.0, 0.0) hp 100/100 state Run money 0 stamina 100" gives x
		/// 1.5, y 0, hp 100, maxHp 100 and state Run.
		/// </summary>
		static readonly Regex HeroLine = new Regex(@"^Kato\(Clone\) \((\S+), (\S+), \S+\) hp (\d+)/(\d+) state (\w+) money (\d+) stamina (\d+)", RegexOptions.Multiline);
		static List<Hero> Heroes(string output)
		{
			return HeroLine.Matches(output).Cast<Match>().Select(m => new Hero
			{
				x = F(m.Groups[1].Value), y = F(m.Groups[2].Value), hp = int.Parse(m.Groups[3].Value), maxHp = int.Parse(m.Groups[4].Value),
				state = m.Groups[5].Value, money = int.Parse(m.Groups[6].Value), stamina = int.Parse(m.Groups[7].Value),
			}).ToList();
		}
		static List<float> CameraX(string output)
		{
			// Keeps only the camera's x, in the order printed, so the tests below read cam[n]
			// beside hero[n].
			return Regex.Matches(output, @"^Main Camera \((\S+), \S+, \S+\)", RegexOptions.Multiline).Cast<Match>().Select(m => F(m.Groups[1].Value)).ToList();
		}

		/// <summary>A saved game: money, pots, every property at level 1 (skills unlocked), Battle Cry and Earthquake active.</summary>
		static void WriteSave(PlayerRun p, string extra = "")
		{
			p.WriteSave("Level_1_1", 1234567, 3, 1, 5, 9, extra);
		}
		/// <summary>
		/// The key is held for exactly one frame, which makes one press, unlike the held `key`
		/// commands used for running.
		/// </summary>
		static string[] Press(string key) { return new[] { "key " + key, "frames 1", "release " + key }; }

		[Fact]
		public void HeroSpawnsFreshOrFromTheSaveAndTheCameraFollowsInsideTheZoneAndShakes()
		{
			PlayerRun fresh = new PlayerRun();
			// Samples are taken at the start, after 45 frames of D, after 40 more frames plus 100
			// frames with D released, and 15 frames into the earthquake skill.
			string output = fresh.Run("--scene Level_1_1", "frames 2", "world", "key D", "frames 45", "world", "frames 40", "release D",
				"frames 100", "world", "click \"earthquake skill\"", "frames 15", "world");
			List<Hero> hero = Heroes(output);
			List<float> cam = CameraX(output);
			Assert.Equal("Level loaded: Level_1_1", output.Split('\n')[0].Trim());
			Assert.True(hero[0].x == 0 && hero[0].y == 0 && hero[0].hp == 100 && hero[0].money == 0);
			Assert.Equal(0, cam[0]);
			// In the zone the camera stays inside its bounds (x up to 5) while the hero runs on; out of it, it follows.
			Assert.True(hero[1].x > 8 && cam[1] <= 5 && cam[1] > 3, "camera " + cam[1]);
			// The third argument is a precision, so the camera x must equal the hero x to one
			// decimal place.
			Assert.Equal(hero[2].x, cam[2], 1);
			// The Earthquake clip's ShakeCamera event shakes the camera off the hero.
			Assert.NotEqual(hero[3].x, cam[3], 1);

			PlayerRun saved = new PlayerRun();
			WriteSave(saved);
			hero = Heroes(saved.Run("--scene Level_1_1", "frames 2", "world"));
			// A fresh hero starts at 100 hp and 0 money; with the saved properties at level 1, hp
			// reads 130/130 and stamina 120.
			Assert.True(hero[0].hp == 130 && hero[0].maxHp == 130 && hero[0].money == 1234567 && hero[0].stamina == 120);
		}

		[Fact]
		public void KeysGesturesAndTheJoystickMoveTheHeroWhoJumpsAndFallsOffALedge()
		{
			// Samples 0 to 4 come after A, E and Q held ten frames each, mid-jump after K, and 40
			// frames later once landed. D is then held 60 frames, and sixteen samples 5 frames
			// apart fill indices 5 to 20.
			List<Hero> desk = Heroes(new PlayerRun().Run("--scene Level_1_1", Seq("frames 2",
				"key A", "frames 10", "release A", "world", "key E", "frames 10", "release E", "world", "key Q", "frames 10", "world", "release Q",
				"frames 2", "key K", "frames 2", "release K", "frames 8", "world", "frames 40", "world",
				"key D", "frames 60", Repeat(16, "frames 5", "world"))));
			Assert.True(desk[0].state == "Run" && desk[0].x < -1.5f);
			Assert.True(desk[1].state == "Walk" && desk[1].x > desk[0].x && desk[1].x - desk[0].x < 1, "walks slower than it runs");
			Assert.True(desk[2].state == "Walk" && desk[2].x < desk[1].x && desk[1].x - desk[2].x < 1);
			Assert.True(desk[3].state == "Jump" && desk[3].y > 1);
			Assert.True(desk[4].state == "Idle" && desk[4].y == 0);
			// Any one of the sixteen samples may show the fall past x 15 below ground; the last
			// must show the hero running on the lower floor at y -3.
			Assert.Contains(desk, h => h.state == "Fall" && h.x > 15 && h.y < 0);
			Assert.True(desk.Last().state == "Run" && desk.Last().y == -3);

			// Android with the slice-blade (gamepad) option off: a drag right of the hero runs, a double tap jumps.
			PlayerRun touch = new PlayerRun();
			File.WriteAllText(Path.Combine(touch.DataFolder, "PlayerPrefs.txt"), "m_enableSliceBlade\tbool\tFalse\n");
			// The drag runs from x 700 to 796 in twelve 8-pixel steps before it ends; `tap 700 300
			// 2` is the double tap.
			List<Hero> gestures = Heroes(touch.Run("--platform Android --scene Level_1_1", Seq("frames 2", "touch 700 300 began",
				Enumerable.Range(1, 12).Select(i => "touch " + (700 + i * 8) + " 300 moved").ToArray(), "touch 796 300 ended", "world",
				"frames 20", "tap 700 300 2", "frames 5", "world")));
			Assert.True(gestures[0].state == "Run" && gestures[0].x > 1);
			Assert.True(gestures[1].state == "Jump" && gestures[1].y > 1);

			// Android in gamepad mode: the on-screen stick runs, the jump button jumps.
			List<Hero> pad = Heroes(new PlayerRun().Run("--platform Android --scene Level_1_1", Seq("frames 2",
				Repeat(20, "touch 220 120 moved"), "world", "frames 20", "touch 960 60 began", "frames 8", "world")));
			Assert.True(pad[0].state == "Run" && pad[0].x > 3);
			Assert.True(pad[1].state == "Jump" && pad[1].y > 1);
		}

		[Fact]
		public void AttacksComboSpendStaminaSkillsNeedTheirPropertyAndHudSkillsCoolDown()
		{
			string output = new PlayerRun().Run("--scene Level_1_1", Seq("frames 2",
				Press("J"), "frames 5", "world", "frames 4", Press("J"), "frames 9", "world", Press("J"), "frames 9", "world",
				"frames 20", "world", "frames 200", "world", Press("I"), "frames 5", "world"));
			List<Hero> hero = Heroes(output);
			Assert.All(hero.Take(4), h => Assert.Equal("Attack", h.state));
			Assert.True(hero[3].stamina < 90, "stamina " + hero[3].stamina);
			Assert.Contains("Attack1 Hitbox", output);
			Assert.True(hero[4].state == "Idle" && hero[4].stamina == 100);
			Assert.True(hero[5].state == "Idle", "heavy attack is locked on a fresh game");

			// With the gamepad option off, one J press is one attack, not a combo of two.
			PlayerRun off = new PlayerRun();
			File.WriteAllText(Path.Combine(off.DataFolder, "PlayerPrefs.txt"), "m_enableSliceBlade\tbool\tFalse\n");
			output = off.Run("--scene Level_1_1", Seq("frames 2", Press("J"), Repeat(6, "frames 5", "world")));
			Assert.Contains("Attack1 Hitbox", output);
			Assert.DoesNotContain("Attack2 Hitbox", output);

			PlayerRun saved = new PlayerRun();
			WriteSave(saved);
			// Samples 0 to 2 follow single I, U and O presses, with 40 frames between them. Sample
			// 3 is taken right after the first Battle Cry click, and sample 4 after a second click
			// 60 frames later.
			output = saved.Run("--scene Level_1_1", Seq("frames 2", Press("I"), "frames 8", "world", "frames 40", Press("U"), "frames 8", "world",
				"frames 40", Press("O"), "frames 8", "world", "frames 40",
				"click \"battle cry skill\"", "frames 2", "world", "screen", "frames 60", "click \"battle cry skill\"", "frames 2", "world"));
			hero = Heroes(output);
			Assert.Contains("HeavyAttack Hitbox", output);
			Assert.Contains("JumpAttack Hitbox", output);
			Assert.Contains("ShoulderAttack Hitbox", output);
			Assert.True(hero[0].state == "Attack" && hero[1].state == "Attack" && hero[2].state == "Attack");
			Assert.Equal("Attack", hero[3].state);
			Assert.Matches("Texture \"cooldown mask\" \\(820, 600, 80, \\d+\\)", output);
			Assert.Equal("Idle", hero[4].state);
		}

		[Fact]
		public void HeroClimbsTheLadderPushesTheBoxIsNotFallingOnTheMovingPlatformAndIsHurtInThePit()
		{
			// W and A held together climb the ladder at x -6. After A is released and 40 more
			// frames pass, W is released at the top at y 4, and then A alone pushes toward the
			// box.
			List<Hero> hero = Heroes(new PlayerRun().Run("--scene Level_1_1", "frames 2", "key W", "key A", "frames 35", "world",
				"release A", "frames 40", "release W", "world", "key A", "frames 40", "world"));
			Assert.True(hero[0].state == "Climb" && hero[0].x == -6 && hero[0].y > 0);
			Assert.True(hero[1].state == "Idle" && hero[1].x == -6 && hero[1].y == 4);
			Assert.True(hero[2].x < -9.5f && hero[2].y == 4, "the box (x -9.5 to -8.5) moved: " + hero[2].x);

			hero = Heroes(new PlayerRun().Run("--scene Level_1_1", Seq("frames 2", "key D", "frames 160", Repeat(14, "frames 5", "world"))));
			// Somewhere past x 30 the hero must be running at a height between -3.5 and -6, below
			// ground but not falling; further on, past x 40, hp must have dropped.
			Assert.Contains(hero, h => h.x > 30 && h.y < -3.5f && h.y > -6 && h.state == "Run");
			Assert.Contains(hero, h => h.x > 40 && h.hp < 100);
		}

		[Fact]
		public void HeroIsKnockedDownAndGetsUpAndOnDeathRetryOrQuitSaveTheLevel()
		{
			List<Hero> hero = Heroes(new PlayerRun().Run("--scene Level_1_1", Seq("frames 2", "key A", "frames 120", Repeat(30, "frames 5", "world"))));
			// FindIndex gives -1 when no sample matches, so down >= 0 proves the knockdown was
			// seen, and up > down then proves the get-up came after it.
			int down = hero.FindIndex(h => h.state == "FallDown");
			Assert.True(down >= 0 && hero[down].hp < 100);
			int up = hero.FindIndex(h => h.state == "GetUp");
			Assert.True(up > down && hero.Skip(up).Any(h => h.state == "Run"));

			// Each button gets a fresh player and data folder, so the two runs share no save.
			foreach (string button in new[] { "Retry", "Quit" })
			{
				PlayerRun p = new PlayerRun();
				string output = p.Run("--scene Level_1_1", Seq("frames 2", "key D", "frames 210", Repeat(6, "frames 5", "world"), "frames 20", "screen", "click \"" + button + "\"", "frames 2"));
				hero = Heroes(output);
				Assert.Contains(hero, h => h.state == "Hurt");
				Assert.True(hero.Last().state == "Death" && hero.Last().hp == 0);
				Assert.Contains("Label \"death title\"", output);
				Assert.Matches(button == "Retry" ? "(Level loaded: |No scene named )Upgrade" : "Level loaded: MainMenu", output);
				Assert.Contains("Katom_level\tstring\tLevel_1_1", p.Prefs);
			}
		}

		[Fact]
		public void HudShowsBarsMoneyPotsComboLevelNameAndGoAndAPotRefills()
		{
			PlayerRun p = new PlayerRun();
			WriteSave(p);
			string output = p.Run("--scene Level_1_1", Seq("frames 2", "screen", "frames 8", "screen",
				"key A", "frames 105", "release A", "frames 80", Repeat(6, "key J", "frames 1", "release J", "frames 9"), "world", "screen",
				"frames 60", "world", "click \"x 3\"", "world", "frames 1", "screen"));
			List<Hero> hero = Heroes(output);
			foreach (string item in new[] { "Texture \"hp bar\"", "Texture \"stamina bar\"", "Label \"001 234 567 \"", "Button \"x 3\"",
				"Label \"Level 1-1\"", "Label \"Normal\"", "Texture \"combo point\"", "Button \"x 2\"" })
				Assert.Contains(item, output);
			// GO flickers: shown in the first frames, hidden in the next ones.
			string[] screens = output.Split(new[] { "Texture \"hp bar\"" }, System.StringSplitOptions.None);
			// Splitting on the hp bar texture makes screens[n] the n-th screen dump; screens[0] is
			// whatever was printed before the first one.
			Assert.Contains("Label \"GO!\"", screens[1]);
			Assert.DoesNotContain("Label \"GO!\"", screens[2]);
			// Two hits on the arrow show the combo text at full alpha.
			Assert.Matches("Text \"Hits\" \\(\\d+, \\d+, 0, 0\\)\r?\n", screens[3]);
			// The combo point carries the hit count; the stamina bar shows only its filled part.
			Match point = Regex.Match(screens[3], "Texture \"combo point\" (\\(.*\\))\r?\nLabel \"(\\d+)\" \\1");
			Assert.True(point.Success && int.Parse(point.Groups[2].Value) > 1, screens[3]);
			// The filled width is 200 scaled by stamina out of the maximum 120, using integer
			// division; for example, stamina 90 gives 200*90/120 = 150.
			Assert.Contains("Texture \"stamina bar\" (80, 44, " + 200 * hero[0].stamina / 120 + ", 10)", screens[3]);
			Assert.True(hero[1].stamina < 120 && hero[2].stamina == 120 && hero[2].hp == 130);
		}

		[Fact]
		public void AJapaneseSystemTakesTheThirdLanguageSlotOfEveryText()
		{
			string output = new PlayerRun().Run("--language Japanese --scene Level_1_1", "frames 2", "screen");
			Assert.Contains("Label \"Normal\"", output);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void PauseStopsEverythingAndShowsTheAdBackResumesMainMenuSavesAndLeaves()
		{
			PlayerRun p = new PlayerRun();
			// Sample 0 is taken 20 frames into holding D while paused. Back resumes with D still
			// held, for sample 1. Escape is then held for five frames before the Main Menu click.
			string output = p.Run("--scene Level_1_1", "frames 2", "click \"pause button\"", "key D", "frames 20", "world", "screen",
				"click \"Back\"", "frames 10", "world", "release D", "key Escape", "frames 5", "world", "release Escape", "frames 3", "screen", "click \"Main Menu\"", "frames 2");
			List<Hero> hero = Heroes(output);
			Assert.True(hero[0].x == 0 && hero[0].state == "Idle");
			Assert.Contains("Button \"pause button\" (950, 80, 64, 64) disabled", output);
			Assert.Contains("Label \"ad logo 1\"", output);
			Assert.True(hero[1].x > 1 && hero[1].state == "Run");
			// Escape held for five frames pauses once: its click is not started again every frame.
			Assert.DoesNotContain("click at 0.00", output.Substring(output.LastIndexOf("AudioManager")));
			Assert.Contains("Level loaded: MainMenu", output);
			Assert.Contains("Katom_level\tstring\tLevel_1_1", p.Prefs);
		}

		[Fact]
		public void ReachingTheExitSavesTheNextLevelWithTheHerosProgressAndLoadsUpgrade()
		{
			PlayerRun p = new PlayerRun();
			WriteSave(p);
			string output = p.Run("--scene Level_1_1", Seq("frames 2", "key W", "key A", "frames 40", "release A", "frames 40", "release W",
				"key A", "frames 70", Repeat(30, "frames 1", "screen")));
			string prefs = p.Prefs;
			// The next level replaces Level_1_1, while money, pots, the last property's level and
			// the second skill carry over unchanged from the save.
			Assert.Contains("Katom_level\tstring\tLevel_1_2", prefs);
			Assert.Contains("Katom_actorMoney\tint\t1234567", prefs);
			Assert.Contains("Katom_actorHealthPot\tint\t3", prefs);
			Assert.Contains("Katom_property12_Level\tint\t1", prefs);
			Assert.Contains("Katom_activeSkill1\tint\t9", prefs);
			int loading = output.IndexOf("Label \"Loading\"");
			// A failed Match has Index 0, so this check also fails when no Upgrade line appears;
			// otherwise the Loading label must be printed before it.
			Assert.True(loading > 0 && Regex.Match(output, "(Level loaded: |No scene named )Upgrade").Index > loading);
		}
	}
}
