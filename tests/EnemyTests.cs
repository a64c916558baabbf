using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Tests
{
	using Xunit;
	using static PlayerRun;

	/// <summary>The level's enemies, loot, projectiles, buffs, pools and spawners, in the three rooms above the
	/// course, driven through the player.</summary>
	[Collection("engine")]
	public class EnemyTests
	{
		/// <summary>One object's line of a `world`.</summary>
		sealed class Thing
		{
			public string name, state;
			public float x, y;
			public int hp = -1, maxHp, money;
			public bool hidden;
		}
		static readonly Regex Line = new Regex(@"^(.+?) \((\S+), (\S+), \S+\)(?: hp (\d+)/(\d+))?(?: state (\w+))?(?: money (\d+))?(.*)$", RegexOptions.Multiline);
		/// <summary>Every `world` of a run, in order.</summary>
		static List<List<Thing>> Worlds(string output)
		{
			List<List<Thing>> worlds = new List<List<Thing>>();
			foreach (Match m in Line.Matches(output))
			{
				Thing t = new Thing
				{
					name = m.Groups[1].Value, x = F(m.Groups[2].Value), y = F(m.Groups[3].Value), state = m.Groups[6].Value,
					hp = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : -1, maxHp = m.Groups[5].Success ? int.Parse(m.Groups[5].Value) : 0,
					money = m.Groups[7].Success ? int.Parse(m.Groups[7].Value) : 0, hidden = m.Groups[8].Value.Contains(" hidden"),
				};
				if (t.name == "Main Camera") worlds.Add(new List<Thing>());
				if (worlds.Count > 0) worlds[worlds.Count - 1].Add(t);
			}
			return worlds;
		}
		static Thing One(List<Thing> world, string name) { return world.FirstOrDefault(t => t.name == name); }
		static List<Thing> Each(List<List<Thing>> worlds, string name) { return worlds.Select(w => One(w, name)).ToList(); }
		/// <summary>A save: every property at the given level, attack at its own; Battle Fury and Earthquake active.</summary>
		static void WriteSave(PlayerRun p, int level, int attackLevel)
		{
			p.WriteSave("Level_1_1", 100, 0, level, 6, 9, "Katom_property1_Level\tint\t" + attackLevel + "\n");
		}

		// The ladders up to the rooms: A from the main floor at x 8.5, B at x 11, C from the lower floor at x 21.
		static readonly string[] ToRoomA = { "frames 2", "key W", "key D", "frames 80", "release D", "release W" };
		static readonly string[] ToRoomB = { "frames 2", "key D", "frames 55", "release D", "key W", "frames 70", "release W" };
		static readonly string[] ToRoomC = { "frames 2", "key D", "frames 100", "key W", "frames 60", "release D", "release W", "frames 30" };
		static string[] Watch(int n) { return Repeat(n, "frames 5", "world"); }
		static readonly string[] Strike = { "key J", "frames 1", "release J", "frames 4", "world", "frames 5", "world" };

		[Fact]
		public void OrcPatrolsApproachesStrikesBacksOffAndIsHurtKnockedDownKilledAndRemovedLeavingLoot()
		{
			List<List<Thing>> worlds = Worlds(new PlayerRun().Run("--scene Level_1_1", Seq("world", ToRoomA, Watch(12),
				"key A", "frames 16", "release A", Watch(30), "key A", "frames 8", "release A", Repeat(3, Strike), Watch(14), Repeat(8, Strike), Watch(24))));
			List<Thing> orc = Each(worlds, "Orc"), hero = Each(worlds, "Kato(Clone)");
			List<string> states = orc.Where(o => o != null).Select(o => o.state).ToList();
			// Hidden until the hero climbs in; then it patrols, sees him, walks up, prepares, strikes and backs off.
			Assert.Null(orc[0]);
			int at = -1;
			foreach (string state in new[] { "Patrol", "MoveToTarget", "Prepare", "Attack", "MoveAway", "Hurt", "FallDown", "GetUp", "Death" })
				Assert.True((at = states.IndexOf(state, at + 1)) >= 0, state);
			int strike = orc.FindIndex(o => o != null && o.state == "Attack");
			// Blows are attack less 20/600 of it for defence: the orc's 10 cost the hero 10, the hero's 40 cost it 39.
			Assert.True(hero.Skip(strike).First(h => h.hp < 100).hp == 90);
			Assert.Equal(150 - 39, orc.First(o => o != null && o.state == "Hurt").hp);
			// Its hp bar shows only once it is hit.
			Assert.True(orc.First(o => o != null).hidden);
			Assert.False(orc.First(o => o != null && o.state == "Hurt").hidden);
			// Knocked down it gets up; dead it is removed and its loot stays.
			Assert.Equal(0, orc.Last(o => o != null).hp);
			Assert.Null(orc.Last());
			foreach (string loot in new[] { "Money(Clone)", "BigMoney(Clone)", "HealthPot(Clone)" })
				Assert.NotNull(One(worlds.Last(), loot));
		}

		[Fact]
		public void TheHeroPicksUpTheOrcsMoneyBigMoneyAndPotWithASoundAndAPlusLabel()
		{
			PlayerRun p = new PlayerRun();
			WriteSave(p, 1, 9);
			string output = p.Run("--scene Level_1_1", Seq(ToRoomA, "key A", "frames 20", "release A",
				Repeat(4, "key J", "frames 1", "release J", "frames 9"), "frames 10", "key A", Repeat(8, "frames 5", "world", "screen"), "release A"));
			List<List<Thing>> worlds = Worlds(output);
			Assert.Equal(100 + 5 + 5 + 20, One(worlds.Last(), "Kato(Clone)").money);
			Assert.Contains("Button \"x 1\"", output.Substring(output.LastIndexOf("Texture \"hp bar\"")));
			Assert.Contains(worlds, w => One(w, "PickupSound(Clone)") != null);
			foreach (string label in new[] { "+5", "+20", "+1" }) Assert.Contains("Text \"" + label + "\"", output);
			Assert.DoesNotContain(worlds.Last(), t => t.name.Contains("Money(Clone)") || t.name == "HealthPot(Clone)" && t.x < 9.5f);
		}

		[Fact]
		public void SpiderDropsFromTheCeilingAndBoss3SummonsUpToItsCapWhoDieWithIt()
		{
			List<List<Thing>> worlds = Worlds(new PlayerRun().Run("--scene Level_1_1", Seq(ToRoomB, Watch(24), "key D", "frames 8", "release D", Watch(20))));
			List<Thing> spider = Each(worlds, "Spider(Clone)");
			int fall = spider.FindIndex(s => s != null && s.state == "Fall");
			Assert.True(fall > 0 && spider.Take(fall).All(s => s == null || s.state == "Ceiling" && s.y == 7.5f));
			Assert.Equal(4, spider.Skip(fall).First(s => s.state != "Fall").y);
			int bite = spider.FindIndex(s => s != null && s.state == "Attack");
			Assert.True(bite > fall && One(worlds.Last(), "Kato(Clone)").hp < 100);

			// Boss3 comes when the orc is gone, summons guards two at a time up to three; they die with it; then the reward.
			PlayerRun p = new PlayerRun();
			WriteSave(p, 1, 9);
			worlds = Worlds(p.Run("--scene Level_1_1", Seq(ToRoomA, "key A", "frames 20", "release A",
				Repeat(4, "key J", "frames 1", "release J", "frames 9"), Watch(50), Repeat(16, Strike), Watch(30))));
			List<Thing> boss = Each(worlds, "Boss3");
			int first = boss.FindIndex(b => b != null);
			Assert.True(first > 0 && One(worlds[first], "Orc") == null && worlds.Take(first).Any(w => One(w, "Orc") != null));
			Assert.Equal(3, worlds.Max(w => w.Count(t => t.name == "Guard(Clone)")));
			int dead = boss.FindIndex(b => b != null && b.hp == 0);
			Assert.True(worlds[dead - 1].Count(t => t.name == "Guard(Clone)" && t.hp > 0) == 3);
			Assert.All(worlds[dead + 1].Where(t => t.name == "Guard(Clone)"), g => Assert.True(g.hp == 0 && g.state == "Death"));
			Assert.True(One(worlds.Last(), "Reward") != null && boss.Last() == null);
		}

		[Fact]
		public void PiranhaFireballsBurnOutOrHitOnceTurretArrowsHitBreakOnTheWallWhenStruckOrOffCamera()
		{
			List<List<Thing>> worlds = Worlds(new PlayerRun().Run("--scene Level_1_1", Seq(ToRoomC, Watch(30),
				Repeat(14, "key J", "frames 1", "release J", "frames 7", "world"), "key S", Watch(40))));
			List<Thing> hero = Each(worlds, "Kato(Clone)");
			// Where each projectile was last seen before it went, and the hero's hp then.
			List<(string name, float x, int phase, int hpBefore, int hpAfter)> gone = new List<(string, float, int, int, int)>();
			for (int i = 1; i < worlds.Count; i++)
				foreach (string name in new[] { "Fireball(Clone)", "Bolt(Clone)", "BoltRight(Clone)" })
				{
					Thing before = One(worlds[i - 1], name), after = One(worlds[i], name);
					if (before != null && (after == null || System.Math.Abs(after.x - before.x) > 2))
						gone.Add((name, before.x, i <= 30 ? 1 : i <= 44 ? 2 : 3, hero[i - 1].hp, hero[i].hp));
				}
			Assert.Contains(worlds, w => One(w, "Piranha")?.state == "Attack");
			Assert.True(worlds.Where(w => One(w, "Fireball(Clone)") != null).Min(w => One(w, "Fireball(Clone)").x) > 22, "fireballs burn out mid-air");
			Assert.Contains(gone, g => g.name == "Fireball(Clone)" && g.phase == 1 && g.x > 22);
			Assert.Contains(gone, g => g.name == "Bolt(Clone)" && g.phase == 1 && g.hpBefore == 100 && g.hpAfter == 96);
			Assert.Equal(96, hero[30].hp);
			Assert.Contains(gone, g => g.name == "BoltRight(Clone)" && g.x > 34);
			Assert.Contains(gone, g => g.name == "Bolt(Clone)" && g.phase == 2 && g.x > 22.5f);
			Assert.Contains(gone, g => g.name == "Bolt(Clone)" && g.phase == 3 && g.x < 20.5f);
			Assert.Equal(96, hero.Last().hp);
			// The turret shoots again only when both its arrows are gone.
			List<int> volleys = Enumerable.Range(1, worlds.Count - 1).Where(i => One(worlds[i], "Bolt(Clone)") != null && One(worlds[i - 1], "Bolt(Clone)") == null).ToList();
			Assert.True(volleys.Count >= 3 && volleys.All(i => One(worlds[i - 1], "BoltRight(Clone)") == null));
		}

		[Fact]
		public void BattleFuryRaisesTheHerosHealthAndAttackForAWhileAndEarthquakeStunsTheOrc()
		{
			PlayerRun p = new PlayerRun();
			WriteSave(p, 1, 1);
			List<List<Thing>> worlds = Worlds(p.Run("--scene Level_1_1", Seq(ToRoomA, "frames 20", "world", "click \"battle fury skill\"", "frames 2", "world",
				"frames 40", "key A", "frames 16", "release A", "frames 20", "world", "click \"earthquake skill\"", Watch(30))));
			List<Thing> hero = Each(worlds, "Kato(Clone)"), orc = Each(worlds, "Orc");
			Assert.True(hero[0].hp == 130 && hero[0].maxHp == 130);
			Assert.True(hero[1].hp == 195 && hero[1].maxHp == 195);
			// Unbuffed the earthquake (attack 50, +10%) could take at most 55 of the orc's 150.
			Assert.Equal(150, orc[2].hp);
			Assert.True(orc.Last().hp < 150 - 55);
			List<Thing> stunned = orc.Where(o => o.state == "Stun").ToList();
			Assert.True(stunned.Count >= 18 && stunned.Count <= 21, "stunned for 2 s: " + stunned.Count);
			Assert.True(stunned.All(o => o.x == stunned.Last().x) && orc.Last().state != "Stun");
			Assert.True(hero.Last().hp == 130 && hero.Last().maxHp == 130);
			// The hero swells by 0.3 and back (his proxy collider, 1 above his feet, rises with his scale).
			List<float> lift = worlds.Select(w => One(w, "Proxy").y - One(w, "Kato(Clone)").y).ToList();
			Assert.True(lift[0] == 1 && lift.Max() >= 1.25f && lift.Last() == 1, string.Join(" ", lift));
		}

		[Fact]
		public void TimedPotDropsOnceAmbushSpawnsFromPoolsAndSpikesKillGoblinsBackToTheirPool()
		{
			string output = new PlayerRun().Run("--scene Level_1_1", Seq("frames 60", "world", ToRoomB, "world", "screen", Watch(50), "screen"));
			List<List<Thing>> worlds = Worlds(output);
			// The pot waits at the ladder's top; picked up, it is not dropped again.
			Assert.NotNull(One(worlds[0], "HealthPot(Clone)"));
			Assert.Null(One(worlds[0], "Goblin(Clone)"));
			Assert.All(worlds.Skip(1), w => Assert.Null(One(w, "HealthPot(Clone)")));
			Assert.Contains("Button \"x 1\"", output.Substring(output.LastIndexOf("Texture \"hp bar\"")));
			// The ambush brings two goblins and the spider from their pools; the spikes kill the goblins, who go back.
			Assert.Equal(2, worlds[1].Count(t => t.name == "Goblin(Clone)"));
			Assert.NotNull(One(worlds[1], "Spider(Clone)"));
			List<Thing> goblins = worlds.SelectMany(w => w.Where(t => t.name == "Goblin(Clone)")).ToList();
			Assert.Contains(goblins, g => g.hp == 1 && g.x > 15 && g.x < 16.6f);
			System.Func<int, int> dying = i => worlds[i].Count(t => t.name == "Goblin(Clone)" && t.state == "Death");
			Assert.Equal(2, Enumerable.Range(1, worlds.Count - 1).Sum(i => System.Math.Max(0, dying(i) - dying(i - 1))));
			Assert.All(goblins.Where(g => g.state == "Death"), g => Assert.InRange(g.x, 15, 16.6f));
			Assert.Null(One(worlds.Last(), "Goblin(Clone)"));
		}
	}
}
