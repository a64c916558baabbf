/*
 * Checks the level list and the character select, mostly by running the player in a fresh process
 * and matching what it prints. The Fire1 test instead loads the scene in this process, edits the
 * page's buttons and steps the engine by hand. Scene checks accept either a load line or a
 * missing-scene message, so only the requested scene name is pinned.
 */
using UnityEngine;

namespace Tests
{
	using Xunit;

	/// <summary>Job 6: the level list and the character select.</summary>
	[Collection("engine")]
	public class LevelSelectTests
	{
		[Fact]
		public void LevelListPlaysTheChosenLevelAndScalesItsBackButton()
		{
			PlayerRun p = new PlayerRun();
			string output = p.Run("--scene LevelList --screen 2048x1536", "frames 2", "screen", "click \"Level 1-2\"", "frames 2");
			// Only the Back button's position is pinned at this screen size; its width and height
			// are left open by the prefix match.
			Assert.Contains("Button \"Back\" (80, 1360, ", output);
			Assert.Matches("(Level loaded: |No scene named )Level_1_2", output);
		}

		[Fact]
		public void CharacterSelectGoesToTheFirstLevelAndBackGoesToTheMainMenu()
		{
			PlayerRun p = new PlayerRun();
			Assert.Matches("(Level loaded: |No scene named )Level_1_1", p.Run("--scene CharacterSelect", "frames 2", "click \"Kato\"", "frames 2"));
			Assert.Matches("(Level loaded: |No scene named )MainMenu", p.Run("--scene CharacterSelect", "frames 2", "click \"Back\"", "frames 2"));

			// A returning save at Hard: the chosen hero's game starts at Normal.
			p.WriteSave("Level_2_1", 777, 0, 0, 0, 1, "Katom_difficulty\tint\t1\n");
			string level = p.Run("--scene CharacterSelect", "frames 2", "click \"Kato\"", "frames 5", "screen");
			Assert.Contains("Label \"Normal\" (412, 190", level);
		}

		[Fact]
		public void Fire1SelectsTheFirstEnabledHero()
		{
			Engine.Reset();
			Player.Scenes.RegisterAll();
			Engine.LoadLevelNow("CharacterSelect");
			CharacterSelectPage page = GameObject.Find("CharacterSelect").GetComponent<CharacterSelectPage>();
			CharacterButtonInfo other = new CharacterButtonInfo { text = new[] { "Other" }, customStyleIndex = 0, fonts = new Font[0], enable = true, actorName = "Other" };
			// The first original button is kept and an enabled one is added after it, so the
			// result shows that Fire1 takes the first enabled hero, not the last.
			page.m_characterButtons = new[] { page.m_characterButtons[0], other };
			Engine.Step();
			Input.PressButton("Fire1");
			Engine.Step();
			Assert.Equal("Kato", GameManager.Singleton().GetActorNameByPlayerId(0));
			Assert.Equal(EGameDifficulty.Normal, GameManager.Singleton().GetDifficulty());
		}
	}
}
