/*
 * Checks saving and loading of GameData, GameManager and GameOptionsManager in this process. Each
 * test points Application.persistentDataPath at a fresh temp folder, then reads the written
 * PlayerPrefs file or loads it back into objects. One scenario runs the player through PlayerRun
 * instead.
 */
using System.Collections.Generic;
using System.IO;

namespace Tests
{
	using Xunit;

	/// <summary>The save data: GameData, GameManager and GameOptionsManager through PreviewLabs.PlayerPrefs.</summary>
	[Collection("engine")]
	public class SaveDataTests
	{
		/// <summary>
		/// Each call gives a new empty folder, so no save from an earlier test is read.
		/// </summary>
		static string NewDataFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			UnityEngine.Application.persistentDataPath = dir;
			return dir;
		}

		[Fact]
		public void GameDataRoundTripsThroughThePrefsFileUnderTheActorName()
		{
			string dir = NewDataFolder();
			GameData saved = new GameData("Kato");
			saved.m_level = "Level_1_2";
			saved.m_actorMoney = 1234;
			saved.m_actorHealthPot = 3;
			saved.m_propertyCount = 2;
			saved.m_propertyLevel.AddRange(new[] { 4, 1 });
			saved.m_activeSkillCount = 1;
			saved.m_activeSkill.Add(7);
			saved.Save();

			string file = File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt"));
			// Keys are written with the Katom_ prefix, which is why the GameData for Yumi below
			// finds none of them.
			Assert.Contains("Katom_actorMoney", file);
			Assert.Contains("Katom_property1_Level", file);

			NewDataFolder();
			UnityEngine.Application.persistentDataPath = dir;
			GameData loaded = new GameData("Kato");
			loaded.Load();
			Assert.Equal("Level_1_2", loaded.m_level);
			Assert.Equal(1234, loaded.m_actorMoney);
			Assert.Equal(3, loaded.m_actorHealthPot);
			Assert.Equal(new List<int> { 4, 1 }, loaded.m_propertyLevel);
			Assert.Equal(new List<int> { 7 }, loaded.m_activeSkill);

			GameData other = new GameData("Yumi");
			other.Load();
			// Nothing is saved under Yumi, so her money loads as 0.
			Assert.Equal(0, other.m_actorMoney);
		}

		[Fact]
		public void SaveClearsTheFirstRunFlagAndResetSetsItAgain()
		{
			NewDataFolder();
			GameManager manager = GameManager.Singleton();
			manager.CheckFirstRunGame();
			Assert.True(manager.IsFirstTimeRunGame());

			// Save stores the cleared first-run flag, which CheckFirstRunGame then reads back as
			// false; Reset brings it back to true.
			manager.Save();
			manager.CheckFirstRunGame();
			Assert.False(manager.IsFirstTimeRunGame());

			manager.Reset();
			manager.CheckFirstRunGame();
			Assert.True(manager.IsFirstTimeRunGame());

			// A difficulty GetDifficulty read before Load gives way to the one Load reads: the ending's
			// text reads Normal before any load, then the level loads the save at Hard. In its own
			// process, as no earlier SetDifficulty there makes the difficulty one that stands.
			PlayerRun p = new PlayerRun();
			p.WriteSave("Level_2_1", 777, 0, 0, 0, 1, "Katom_difficulty\tint\t1\n");
			// The 225 frames let the ending draw its text before the screen dump; `load Level_1_1`
			// then starts the level, where the save is read.
			string output = p.Run("--scene Ending", "frames 225", "screen", "load Level_1_1", "frames 5", "screen");
			Assert.Contains("Label \"Peace returns. Now try Hard.\"", output);
			Assert.Contains("Label \"Hard\" (412, 190", output);
		}

		[Fact]
		public void OptionsSaveAndLoadMusicSoundAndSliceBlade()
		{
			NewDataFolder();
			GameOptionsManager options = GameOptionsManager.Singleton();
			options.EnableBgm(false);
			options.EnableSound(true);
			options.EnableSliceBlade(true);
			options.Save();

			// The values are flipped after saving, so only a real Load can bring back the saved
			// ones.
			options.EnableBgm(true);
			options.EnableSound(false);
			options.EnableSliceBlade(false);
			options.Load();
			Assert.False(options.IsBgmEnabled());
			Assert.True(options.IsSoundEnabled());
			Assert.True(options.IsSliceBladeEnabled());
		}
	}
}
