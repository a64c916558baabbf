// The level list and the character select scenes.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Registers two scene builders by name, LevelList and CharacterSelect. Each lambda is
		/// handed to Engine.RegisterScene, so its body runs when that scene is built rather than
		/// here.
		/// </summary>
		static partial void RegisterLevelSelect()
		{
			Engine.RegisterScene("LevelList", () =>
			{
				Persistent("menu music");
				LevelList list = Page<LevelList>("LevelList", true);
				list.m_customSkin = Skin(1);
				// Two level buttons on one row at y 200, 200 px apart. Each carries the scene name
				// its button stands for, Level_1_1 and Level_1_2.
				list.m_levelButtonInfos = new[] { LevelButton("Level 1-1", "Level_1_1", 200, 200), LevelButton("Level 1-2", "Level_1_2", 400, 200) };
				list.m_backButtonInfo = Hud("Back", 40, 680);
				list.m_backLevel = "MainMenu";
			});

			Engine.RegisterScene("CharacterSelect", () =>
			{
				Persistent("menu music");
				CharacterSelectPage page = Page<CharacterSelectPage>("CharacterSelect", true);
				page.m_customSkin = Skin(1);
				page.m_background = Tex("character select background", 1024, 768);
				page.m_title = Tex("character select title", 400, 80);
				page.m_titlePosition = new Vector2(312, 40);
				page.m_backButtonInfo = Hud("Back", 40, 680);
				page.m_backLevel = "MainMenu";
				// A single enabled character button for the actor Kato, centred horizontally, with
				// style 0 and an empty font array.
				page.m_characterButtons = new[] { new CharacterButtonInfo { text = Languages("Kato"), position = new Vector2(432, 360), customStyleIndex = 0, fonts = new Font[0], enable = true, actorName = "Kato" } };
				page.m_nextLevel = "Level_1_1";
			});
		}

		/// <summary>
		/// Builds a level button from its caption, which goes through Languages, and its scene
		/// name. The button uses custom style 0 and no fonts.
		/// </summary>
		static LevelButtonInfo LevelButton(string caption, string level, float x, float y)
		{
			return new LevelButtonInfo { text = Languages(caption), position = new Vector2(x, y), customStyleIndex = 0, fonts = new Font[0], m_levelName = level };
		}
	}
}
