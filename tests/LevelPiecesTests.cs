using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Tests
{
	using Xunit;
	using static PlayerRun;

	/// <summary>The level's moving and look-only pieces (player/Scenes/LevelPieces.cs), driven through the player.</summary>
	[Collection("engine")]
	public class LevelPiecesTests
	{
		/// <summary>Each `world` of the output, from its Main Camera line on.</summary>
		static string[] Worlds(string output)
		{
			return Regex.Split(output, @"(?=^Main Camera \()", RegexOptions.Multiline).Skip(1).ToArray();
		}
		/// <summary>The x, y of the first object of that name in one world, or null.</summary>
		static float[] At(string world, string name)
		{
			Match m = Regex.Match(world, "^" + Regex.Escape(name) + @" \((\S+), (\S+), \S+\)", RegexOptions.Multiline);
			return m.Success ? new[] { F(m.Groups[1].Value), F(m.Groups[2].Value) } : null;
		}

		[Fact]
		public void TheLiftCarriesTheHeroAndTheCrateAndOffItTheHeroComesDownWithoutGatheredFallingSpeed()
		{
			// Up the ladder, wait for the lift at the platform's height (a round is 8 s, down at 4 s), walk onto it,
			// ride it up to the right, then run off its left edge while it still rises.
			string[] w = Worlds(new PlayerRun().Run("--scene Level_1_1", new[] { "frames 2", "key W", "key A", "frames 35", "release A",
				"frames 40", "release W", "frames 110", "key E", "frames 15", "release E", "world", "frames 40", "world", "frames 40", "world",
				"key A" }.Concat(Repeat(8, "frames 2", "world")).ToArray()));
			float[] lift0 = At(w[0], "Lift"), hero0 = At(w[0], "Kato(Clone)");
			Assert.True(lift0[1] == 3.7f && hero0[1] == 4 && hero0[0] > -5.5f, "hero " + hero0[0] + " " + hero0[1]);
			for (int i = 1; i <= 2; i++)
			{
				float[] lift = At(w[i], "Lift"), hero = At(w[i], "Kato(Clone)"), crate = At(w[i], "LiftCrate");
				Assert.InRange(hero[0] - lift[0], hero0[0] - lift0[0] - 0.15f, hero0[0] - lift0[0] + 0.15f);
				Assert.InRange(hero[1] - lift[1], 0.1f, 0.4f);
				Assert.InRange(crate[0] - lift[0], 0.35f, 0.65f);
				Assert.InRange(crate[1] - lift[1], 0.1f, 0.4f);
				Assert.Contains("state Idle", w[i]);
			}
			Assert.True(At(w[2], "Lift")[0] > lift0[0] + 0.5f && At(w[2], "Lift")[1] > lift0[1] + 1);
			// Gravity was off on the lift: off it he comes down over frames onto the upper platform, not at once.
			List<float[]> off = w.Skip(3).Select(x => At(x, "Kato(Clone)")).Where(h => h[0] < -5.5f).ToList();
			Assert.True(off[0][1] > 4.5f && off[1][1] > 4.5f && off.Last()[1] == 4, string.Join(" ", off.Select(h => h[1])));

			// The crate is a platformer character: the Horizontal axis walks it along the lift, Jump throws it up.
			w = Worlds(new PlayerRun().Run("--scene Level_1_1", "frames 60", "world", "axis Horizontal 1", "frames 10", "world",
				"axis Horizontal 0", "press Jump", "frames 5", "world"));
			float[] ride = At(w[0], "LiftCrate"), walked = At(w[1], "LiftCrate"), jumped = At(w[2], "LiftCrate");
			Assert.True(walked[0] - At(w[1], "Lift")[0] > ride[0] - At(w[0], "Lift")[0] + 0.15f, "walked " + walked[0]);
			Assert.True(jumped[1] - At(w[2], "Lift")[1] > 0.8f, "jumped " + jumped[1]);
		}

		[Fact]
		public void ShadowsStayOnTheGroundTheBallRollsByTiltTheBladeTrailFollowsTheMouseOrATouchAndTestPiecesReport()
		{
			string output = new PlayerRun().Run("--scene Level_1_1", "frames 2", "world", "key K", "frames 2", "release K", "frames 8", "world",
				"accel 0 -0.5 0", "frames 40", "world", "frames 80", "world", "screen",
				"mouse 512 384 down", "frames 1", "world", "mouse 768 384", "frames 5", "world", "mouse 768 384 up", "frames 20", "world");
			string[] w = Worlds(output);
			Assert.DoesNotContain("Exception", output);
			// The stone falls 9.8 a second; its shadow stays on the floor (top 0) 0.09 above it.
			Assert.Equal(new[] { 76, 9.6f }, At(w[0], "FallingStone"));
			Assert.Equal(new[] { 76, 7.6f }, At(w[1], "FallingStone"));
			Assert.Equal(new[] { 76, 0.1f }, At(w[1], "StoneShadow"));
			// Landed, it rests on the floor.
			Assert.Equal(new[] { 76, 0f }, At(w[3], "FallingStone"));
			// The hero's shadow stays under him on the floor while he jumps.
			float[] hero = At(w[1], "Kato(Clone)");
			Assert.True(hero[1] > 1);
			Assert.Equal(new[] { hero[0], 0.1f }, At(w[1], "HeroShadow"));
			// Tilted (device y -0.5 pushes along +x) the ball rolls through the light trigger into the wall; its follower lags.
			float[] ball = At(w[2], "Ball"), follower = At(w[2], "BallFollower");
			Assert.True(ball[0] > 62 && follower[0] < ball[0] && follower[1] < 3, "ball " + ball[0] + " follower " + follower[0]);
			Assert.Equal(new[] { 71, 0.5f }, At(w[3], "Ball"));
			int trigger = output.IndexOf("###Enemy have been hitted(Trigger)"), collider = output.IndexOf("###Enemy have been hitted(Collider)");
			Assert.True(trigger > 0 && collider > trigger);
			Assert.Single(Regex.Matches(output, "PrintFloat is called with a value of 2.5"));
			Assert.Matches("Label \" copyright@\\S+ 2011 \" \\(824, 748, 200, 20\\)", output);
			// The blade option is on: while the button is held, the first sword is at the mouse on the z = 0 plane (the
			// screen's middle is the camera's x, y; three quarters across is 7.7 right) with a finger particle that
			// prints its held rotation each frame and is gone 0.3 s later.
			float[] cam = At(w[4], "Main Camera"), sword = At(w[4], "ShadowSword(Clone)");
			Assert.True(System.Math.Abs(sword[0] - cam[0]) < 0.2f && System.Math.Abs(sword[1] - cam[1]) < 0.2f);
			Assert.Equal(sword, At(w[4], "FingerParticle(Clone)"));
			Assert.Contains("(0.0, 0.0, 0.0, 1.0)", w[4]);
			Assert.InRange(At(w[5], "ShadowSword(Clone)")[0] - At(w[5], "Main Camera")[0], 7.4f, 8f);
			Assert.Null(At(w[6], "FingerParticle(Clone)"));

			// On a phone a touch moves it (a quarter across and up: 7.7 left, 5.8 down); with the option off nothing moves.
			w = Worlds(new PlayerRun().Run("--platform Android --scene Level_1_1", "frames 2", "touch 256 192 began", "world"));
			cam = At(w[0], "Main Camera");
			sword = At(w[0], "ShadowSword(Clone)");
			Assert.True(System.Math.Abs(sword[0] - cam[0] + 7.7f) < 0.3f && System.Math.Abs(sword[1] - cam[1] + 5.8f) < 0.3f, "sword " + sword[0] + " " + sword[1]);
			PlayerRun off = new PlayerRun();
			File.WriteAllText(Path.Combine(off.DataFolder, "PlayerPrefs.txt"), "m_enableSliceBlade\tbool\tFalse\n");
			string offOutput = off.Run("--platform Android --scene Level_1_1", "frames 2", "touch 256 192 began", "world");
			Assert.Equal(2, Regex.Matches(offOutput, @"^ShadowSword\(Clone\) \(0\.0, 0\.0, 0\.0\)", RegexOptions.Multiline).Count);
			Assert.DoesNotContain("FingerParticle(Clone)", offOutput);
		}
	}
}
