// The ending scene: the ending picture, the text for the current difficulty, the credits, then the main menu.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Fills the partial declared in Scenes, and is called from RegisterAll.
		/// </summary>
		static partial void RegisterEnding()
		{
			// The builder runs on every load of "Ending", so each load gets fresh objects.
			Engine.RegisterScene("Ending", () =>
			{
				Persistent("ending music");

				// Only this page is enabled at first. The others are reached by page name.
				GameEnd_EndingPicture picture = Page<GameEnd_EndingPicture>("EndingPicture", true);
				picture.m_background = Tex("ending picture", 1024, 768);
				picture.m_useNextPage = true;
				picture.m_nextPage = "EndingText";

				GameEnd_Text text = Page<GameEnd_Text>("EndingText");
				text.m_customSkin = Skin(1);
				text.m_background = Tex("ending text background", 1024, 768);
				text.m_textInfo = Hud("", 200, 300);
				// Three texts in difficulty order, with the same entry in every language slot.
				text.m_texts = Languages(new GameEnd_Text.LevelDifficutyText { text = new[] {
					"Peace returns. Now try Hard.", "The hard road is walked. Now try Nightmare.", "Even the nightmare is over." } });
				text.m_useNextPage = true;
				text.m_nextPage = "EndingCredits";

				GameEnd_Credits credits = Page<GameEnd_Credits>("EndingCredits");
				credits.m_background = Tex("credits background", 1024, 768);
				credits.m_title = Tex("credits title", 400, 600);
				credits.m_titlePosition = new Vector2(312, 84);
				credits.m_useNextLevel = true;
				// After the credits the game returns to the "MainMenu" scene.
				credits.m_nextLevel = "MainMenu";
			});
		}
	}
}
