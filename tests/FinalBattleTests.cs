using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Tests
{
	using Xunit;
	using static PlayerRun;

	/// <summary>The final battle (Level_6_3), driven through the player: the intro, the boss's rebirth, the
	/// defeat and awakening, and the game end.</summary>
	[Collection("engine")]
	public class FinalBattleTests
	{
		/// <summary>What follows each `world` up to the next one (its objects, then any screens).</summary>
		static string[] Worlds(string output)
		{
			return output.Split(new[] { "\nMain Camera " }, System.StringSplitOptions.None).Skip(1).ToArray();
		}
		/// <summary>An object's line in a world: x, y, z and, for actors, hp, max hp and state.</summary>
		static Match Line(string world, string name)
		{
			return Regex.Match(world, "^" + Regex.Escape(name) + @" \((\S+), (\S+), (\S+)\)(?: hp (\d+)/(\d+) state (\w+))?", RegexOptions.Multiline);
		}
		/// <summary>Into the intro's zone, through the intro, then up to the boss.</summary>
		static readonly string[] ToBoss = { "frames 2", "key D", "frames 40", "release D", "frames 500", "key D", "frames 50", "release D" };

		[Fact]
		public void TheIntroFreezesHeroAndInputShowsHeroThenBossLineKeepsSkillsBlockedThenClosesTheGate()
		{
			string output = new PlayerRun().Run("--scene Level_6_3", "frames 2", "key D", "frames 40", "release D", "world",
				"frames 150", "click \"battle cry skill\"", "screen", "frames 100", "screen", "frames 300", "world", "screen",
				"key A", "frames 40", "release A", "world", "click \"battle cry skill\"", "frames 1", "screen");
			string[] w = Worlds(output);
			// Frozen: the hero and the input manager are off (the hero's children stay on, as in Unity 3).
			Assert.False(Line(w[0], "Kato(Clone)").Success || Line(w[0], "InputManager").Success);
			Assert.True(Line(w[0], "Proxy").Success);
			string hero = " Your reign ends here, demon. ", boss = " Then come, little swordsman. ";
			string[] screens = w[0].Split(new[] { "Texture \"hp bar\"" }, System.StringSplitOptions.None);
			Assert.Contains("Label \"" + hero + "\" (133, 485", screens[1]);
			Assert.DoesNotContain(boss, screens[1]);
			Assert.Contains("Label \"" + boss + "\" (517, 159", screens[2]);
			Assert.DoesNotContain(hero, screens[2]);
			// Over: both are back, the zone is switched off and pushed away, the skill clicked meanwhile never ran.
			Assert.Equal("Idle", Line(w[1], "Kato(Clone)").Groups[6].Value);
			Assert.True(Line(w[1], "InputManager").Success);
			Assert.Equal("5000.0", Line(w[1], "TheFinalWar").Groups[3].Value);
			Assert.DoesNotContain("cooldown mask", w[1]);
			Assert.DoesNotContain(boss, w[1]);
			// The gate (x 2.5 to 3.5) the hero came through now stops him; the skill works again.
			Assert.Equal("4.0", Line(w[2], "Kato(Clone)").Groups[1].Value);
			Assert.Contains("Texture \"cooldown mask\"", w[2]);
		}

		[Fact]
		public void TheBossFallsAtZeroGetsUpRebornWithTheFireShowsItsTitleAndCannotBeKilled()
		{
			string output = new PlayerRun().Run("--scene Level_6_3", Seq(ToBoss, Repeat(70, "key J", "frames 1", "release J", "frames 9", "world", "screen")));
			string[] w = Worlds(output);
			List<Match> boss = w.Select(x => Line(x, "Boss_Level_6")).ToList();
			int down = boss.FindIndex(b => b.Groups[4].Value == "0");
			Assert.True(down > 0 && boss[down].Groups[6].Value == "FallDown" && boss[down].Groups[5].Value == "100");
			int fire = w.ToList().FindIndex(x => Line(x, "Object003").Success);
			Assert.True(fire > down && boss[fire - 1].Groups[6].Value == "FallDown" && boss[fire].Groups[6].Value != "FallDown");
			Assert.True(w.Skip(fire).All(x => Line(x, "Object003").Success));
			// Its title shows once it is down; struck on and on at zero hp it never dies.
			Assert.True(w.ToList().FindIndex(x => x.Contains("Label \"The Demon King, Reborn\"")) > down);
			Assert.DoesNotContain(boss, b => b.Groups[6].Value == "Death");
			Assert.True(boss.Last().Groups[4].Value == "0" && boss.Last().Groups[5].Value == "20000");
		}

		[Fact]
		public void DefeatDialogueEyelidsGroundsAndAwakeningResetTheHeroWhoseGameEndSavesLevel1AndLoadsTheEnding()
		{
			PlayerRun p = new PlayerRun();
			p.WriteSave("Level_6_3", 500, 0, 1, 6, 7, "Katom_difficulty\tint\t1\n");
			string output = p.Run("--scene Level_6_3", Seq(ToBoss, Repeat(60, "frames 50", "world", "screen"), "key D", "frames 60"));
			string[] w = Worlds(output);
			int dead = w.ToList().FindIndex(x => Line(x, "Kato(Clone)").Groups[6].Value == "Death");
			Assert.True(dead > 0 && Line(w[dead], "Boss_Level_6").Groups[5].Value == "150", "killed by the boss on Hard");
			// The defeat lines in turn, the eyelids shut ("false" while closed) and open, the awakening's lines.
			string[] order = { "death title", " I... cannot stand. ", " Is this all you are? ", " Master... forgive me. ", " Sleep, and never wake. ",
				"\nfalse", " Wake up, Kato. ", " My strength is gone. ", " Go, and begin from the first road. " };
			int at = output.IndexOf("state Death");
			foreach (string s in order)
				Assert.True((at = output.IndexOf(s, at + 1)) > 0, s);
			Assert.True(output.LastIndexOf("\nfalse") < output.IndexOf(" Go, and begin from the first road. "), "open again");
			// On a screen under 400 px tall they shut too.
			Assert.Contains("\nfalse", new PlayerRun().Run("--screen 640x360 --scene Level_6_3", Seq(ToBoss, Repeat(25, "frames 50"))));
			// The old level, the boss and the HUD are gone; the hero lies on the grounds, then is sent back to Idle.
			string last = w.Last();
			Assert.False(Line(last, "Boss_Level_6").Success);
			Assert.DoesNotContain("hp bar", last);
			Assert.Equal("-6.0", Line(last, "Kato(Clone)").Groups[2].Value);
			Assert.Equal("Idle", Line(last, "Kato(Clone)").Groups[6].Value);
			// He walks to the game end: progress restarts at Level_1_1 on the same difficulty, every property at 0.
			Assert.Contains("Level loaded: Ending", output);
			Assert.Contains("Katom_level\tstring\tLevel_1_1", p.Prefs);
			Assert.Contains("Katom_difficulty\tint\t1", p.Prefs);
			for (int i = 0; i < 13; i++) Assert.Contains("Katom_property" + i + "_Level\tint\t0", p.Prefs);
			Assert.Contains("Katom_activeSkill0\tint\t5\nKatom_activeSkill1\tint\t9", p.Prefs);
		}
	}
}
