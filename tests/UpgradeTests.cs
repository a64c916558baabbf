using System.Linq;
using UnityEngine;

namespace Tests
{
	using Xunit;

	/// <summary>The upgrade loop between levels: the hub, the shop, the gold packs, the skill choice and the round trip.</summary>
	[Collection("engine")]
	public class UpgradeTests
	{
		/// <summary>A saved game at Level_1_2: the money, 3 pots, every property at level 1 (changes may
		/// override lines), Battle Cry and Earthquake active.</summary>
		internal static void WriteSave(PlayerRun p, int money, string changes = "")
		{
			p.WriteSave("Level_1_2", money, 3, 1, 5, 9, changes);
		}
		static string[] Screens(string output) { return output.Split("Texture \"shop background\""); }
		static string Level(int property, int level) { return "Katom_property" + property + "_Level\tint\t" + level + "\n"; }

		[Fact]
		public void HubStartContinuesAtTheSavedLevelAndUpgradeOpensTheShop()
		{
			PlayerRun p = new PlayerRun();
			WriteSave(p, 1234);
			string[] toHub = { "frames 151", "click Continue", "click Play", "frames 2" };
			string start = p.Run("--scene MainMenu", toHub.Concat(new[] { "click Start", "frames 3", "world" }).ToArray());
			Assert.Contains("Level loaded: Level_1_2", start);
			Assert.Contains("money 1234", start);
			Assert.Contains("Level loaded: UpgradeShop", p.Run("--scene MainMenu", toHub.Concat(new[] { "click Upgrade", "frames 2" }).ToArray()));
		}

		[Fact]
		public void ShopSwitchesListsScrollsShowsThePopupBuysOrSaysNotEnoughAndShowsTheMoney()
		{
			PlayerRun p = new PlayerRun();
			WriteSave(p, 15000, Level(0, 8) + Level(1, 8));
			string[] s = Screens(p.Run("--scene UpgradeShop", "frames 2", "screen", "click Upgrade", "screen", "click Buy", "frames 1", "screen",
				"click Upgrade", "frames 1", "screen", "click Back", "frames 1", "screen", "click Feats", "screen", "click Skills", "screen", "click Items", "screen"));
			Assert.Contains("Label \"000 015 000 \" (780, 20, 200, 32)", s[1]);
			Assert.Contains("Label \"9\" (510, 240, 0, 0)", s[1]);
			// The Health row's popup, drawn once: level 9 with its hp, level 10 with its hp, the cost.
			Assert.Single(s[2].Split('\n'), l => l.StartsWith("Texture \"buy popup background\""));
			foreach (string item in new[] { "Label \"Health\" (332, 164, 0, 0)", "Label \"9\" (312, 264, 0, 0)", "Label \"10\" (592, 264, 0, 0)",
				"Label \"340\" (292, 314, 0, 0)", "Label \"370\" (572, 314, 0, 0)", "Label \"10000\" (632, 514, 0, 0)", "Button \"Buy\"" })
				Assert.Contains(item, s[2]);
			// Bought: the top level has no upgrade button, the money is down, nothing read past the levels.
			Assert.Contains("Label \"000 005 000 \"", s[3]);
			Assert.Contains("Label \"Max\" (510, 240, 0, 0)", s[3]);
			Assert.DoesNotContain("buy popup", s[3]);
			Assert.DoesNotContain("Exception", string.Join("", s));
			Assert.Contains("Label \"Attack\" (332, 164, 0, 0)", s[4]);
			Assert.Contains("Label \"Not enough money\"", s[4]);
			Assert.DoesNotContain("Button \"Buy\"", s[4]);
			Assert.DoesNotContain("buy popup", s[5]);
			Assert.Contains("Label \"Heavy Attack\"", s[6]);
			Assert.Contains("Label \"Battle Cry\"", s[7]);
			Assert.DoesNotContain("Label \"Heavy Attack\"", s[7]);
			Assert.Contains("Label \"gold pack icon\"", s[8]);

			// A one-finger drag up over the five skills (screen y 100 to 180 is GUI y 668 to 588, inside the list) scrolls
			// them by 80, the view (GUI y 200 to 680) clipping the first row; a longer swipe stops at the last row.
			string drag = new PlayerRun().Run("--platform IPhonePlayer --scene UpgradeShop", "frames 2", "click Skills",
				"touch 600 100 Began", "touch 600 150 Moved", "touch 600 180 Moved", "touch 600 180 Ended", "screen",
				"swipe 600 100 600 350", "screen");
			Assert.Contains("Label \"item background\" (340, 200, 560, 30)", drag);
			Assert.Contains("Label \"item background\" (340, 570, 560, 110)", drag.Substring(drag.LastIndexOf("shop background")));
		}

		[Fact]
		public void ShopContinueAndBackSaveAndGoToTheSkillPageAndTheHub()
		{
			PlayerRun p = new PlayerRun();
			WriteSave(p, 6000);
			Assert.Contains("Level loaded: UpgradeChooseSkill", p.Run("--scene UpgradeShop", "frames 2", "click Upgrade", "click Buy", "frames 1", "click Continue", "frames 2"));
			Assert.Contains("Katom_actorMoney\tint\t3000", p.Prefs);
			Assert.Contains(Level(0, 2), p.Prefs);
			// The Attack row's upgrade button, then Back.
			Assert.Contains("Level loaded: Upgrade", p.Run("--scene UpgradeShop", "frames 2", "click 800 364", "click Buy", "frames 1", "click Back", "frames 2"));
			Assert.Contains("Katom_actorMoney\tint\t0", p.Prefs);
			Assert.Contains(Level(1, 2), p.Prefs);
			Assert.Contains("Katom_level\tstring\tLevel_1_2", p.Prefs);
		}

		[Fact]
		public void GoldPacksGoToThePaymentSdkThatAddsNothingAndOnlyASentAddMoneyAddsTenThousand()
		{
			// On the TV device: the stick down to Items, right into the list, Fire1 buys the pack.
			string output = new PlayerRun().Run("--platform Android --scene UpgradeShop", "frames 2", "axis JoystickY 1", "frames 23", "axis JoystickY 0",
				"axis JoystickX 1", "frames 11", "axis JoystickX 0", "press Fire1", "frames 2", "screen", "world");
			Assert.Contains("Payment SDK: purchase not paid", output);
			Assert.Contains("Label \"000 000 000 \"", output);
			Assert.Contains("money 0 ", output);

			Engine.Reset();
			PlayerRun p = new PlayerRun();
			WriteSave(p, 1234);
			Application.persistentDataPath = p.DataFolder;
			Player.Scenes.RegisterAll();
			Engine.LoadLevelNow("UpgradeShop");
			Engine.Step();
			GameObject.Find("IAPResult").SendMessage("AddMoney");
			Engine.Step();
			Assert.Contains(GUI.lastFrame, d => d.caption == "000 011 234 ");
		}

		[Fact]
		public void SkillPageClickFillsTheFirstFreeSlotOrEmptiesOneBackGoesToTheShopContinueToTheHub()
		{
			PlayerRun p = new PlayerRun();
			WriteSave(p, 0);
			string output = p.Run("--scene UpgradeChooseSkill", "frames 2", "screen", "click ActiveBattleCry", "frames 1", "screen",
				"click PickableBattleFury", "frames 1", "screen", "click Back", "frames 2");
			string[] s = output.Split("Texture \"skill background\"");
			Assert.Contains("Button \"PickableBattleCry\" (162, 400, 100, 100) disabled", s[1]);
			Assert.Contains("Label \"empty slot\" (362, 180, 100, 100)", s[2]);
			Assert.Contains("Button \"ActiveEarthQuake\" (562, 180, 100, 100)", s[2]);
			Assert.Contains("Button \"ActiveBattleFury\" (362, 180, 100, 100)", s[3]);
			Assert.Contains("Level loaded: UpgradeShop", output);
			Assert.Contains("Katom_activeSkill0\tint\t6", p.Prefs);
			Assert.Contains("Level loaded: Upgrade", p.Run("--scene UpgradeChooseSkill", "frames 2", "click Continue", "frames 2"));

			// Battle Cry (active, pickable and under the gamepad cursor) without textures: the page still draws.
			Engine.Reset();
			WriteSave(p, 0);
			Application.persistentDataPath = p.DataFolder;
			Player.Scenes.RegisterAll();
			Engine.LoadLevelNow("UpgradeChooseSkill");
			SkillSelectPage page = GameObject.Find("SkillSelectPage").GetComponent<SkillSelectPage>();
			page.m_skillTypeTextures = page.m_skillTypeTextures.Skip(1).ToArray();
			Engine.Step();
			Assert.Contains(GUI.lastFrame, d => d.caption == "Continue");
		}

		[Fact]
		public void BoughtHpAndChosenSkillsReachTheNextLevelAndARestartedPlayerRestoresTheSave()
		{
			PlayerRun p = new PlayerRun();
			WriteSave(p, 6000);
			string first = p.Run("--scene UpgradeShop", "frames 2", "click Upgrade", "click Buy", "frames 1", "click Continue", "frames 2",
				"click ActiveBattleCry", "click ActiveEarthQuake", "click PickableEarthQuake", "click PickableBattleCry", "click Continue", "frames 2",
				"click Start", "frames 3", "world", "screen");
			string again = p.Run("--scene MainMenu", "frames 151", "click Continue", "click Play", "frames 2", "click Start", "frames 3", "world", "screen");
			foreach (string output in new[] { first, again })
			{
				Assert.Contains("Level loaded: Level_1_2", output);
				Assert.Contains("Kato(Clone) (0.0, 0.0, 0.0) hp 160/160 state Idle money 3000", output);
				Assert.Contains("Button \"earthquake skill\" (820, 600, 80, 80)", output);
				Assert.Contains("Button \"battle cry skill\" (920, 600, 80, 80)", output);
				Assert.Contains("Button \"x 3\"", output);
			}
		}
	}
}
