// The options, credits and tutorial scenes.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Registers the Options, Credits and Tutorial builders. Each builder runs only when its
		/// scene is built, and each first calls Persistent with the menu music.
		/// </summary>
		static partial void RegisterMenuPages()
		{
			Engine.RegisterScene("Options", () =>
			{
				Persistent("menu music");
				OptionsPage page = Page<OptionsPage>("Options");
				// Style 0 for the buttons; 1-3 for the three toggles, which draw no text: their background names them;
				// 10 sizes the gamepad highlight (the finger icon), drawn on Android.
				page.m_customSkin = Skin(11);
				page.m_fingerIcon = Tex("finger icon");
				// These three lines rename the existing backgrounds of styles 1 to 3 rather than
				// replacing them. Skin(11) must therefore return at least four custom styles, or
				// the indexing throws.
				page.m_customSkin.customStyles[1].normal.background.name = "music toggle";
				page.m_customSkin.customStyles[2].normal.background.name = "sound toggle";
				page.m_customSkin.customStyles[3].normal.background.name = "blade trail toggle";
				page.m_background = Tex("options background", 1024, 768);
				page.m_optionsTitle = Tex("options title", 400, 80);
				page.m_optionsTitlePosition = new Vector2(312, 40);
				// The fourth Hud argument picks custom style 1, 2 or 3, matching the backgrounds
				// named above. Each toggle sits 180 px left of its labelled button on the same
				// row.
				page.m_bgmToggleInfo = Hud("", 300, 200, 1);
				page.m_bgmButtonInfo = Hud("Music", 480, 200);
				page.m_soundToggleInfo = Hud("", 300, 300, 2);
				page.m_soundButtonInfo = Hud("Sound", 480, 300);
				page.m_sliceBladeToggleInfo = Hud("", 300, 400, 3);
				page.m_sliceBladeButtonInfo = Hud("Blade trail", 480, 400);
				page.m_resetButtonInfo = Hud("Reset", 432, 520);
				page.m_backButtonInfo = Hud("Back", 40, 680);
				page.m_backLevel = "MainMenu";
				// One font slot per ELanguage value, all null until set.
				page.m_SelectionFont = new Font[(int)ELanguage.Count];
				page.m_SelectionString = Languages(new LabelString { m_dialogue = new[] { "English" } });
			});

			Engine.RegisterScene("Credits", () =>
			{
				Persistent("menu music");
				CreditsPage page = Page<CreditsPage>("Credits", true);
				page.m_customSkin = Skin(1);
				page.m_background = Tex("credits background", 1024, 768);
				page.m_title = Tex("credits title", 400, 80);
				page.m_titlePosition = new Vector2(312, 40);
				page.m_backButtonInfo = Hud("Back", 40, 680);
				page.m_backLevel = "MainMenu";
			});

			Engine.RegisterScene("Tutorial", () =>
			{
				Persistent("menu music");
				Toturial page = Page<Toturial>("Tutorial", true);
				page.m_customSkin = Skin(2);
				// Style 1's background becomes a 64x64 arrow. The left and right buttons below are
				// drawn with style 1.
				page.m_customSkin.customStyles[1].normal.background = Tex("arrow", 64, 64);
				page.m_background = Tex("tutorial background", 1024, 768);
				page.m_title = Tex("tutorial title", 400, 80);
				page.m_titlePosition = new Vector2(312, 10);
				page.m_useBackButton = true;
				page.m_backButtonInfo = Hud("Back", 40, 680);
				page.m_backLevel = "MainMenu";
				page.m_useContinueButton = true;
				page.m_continueButtonInfo = Hud("Continue", 824, 680);
				page.m_continueLevel = "CharacterSelect";
				page.m_leftButtonInfo = Hud("Left", 24, 318, 1);
				page.m_rightButtonInfo = Hud("Right", 936, 318, 1);
				// The slides' window: 800x500 at (112, 100); the strip moves one 800-wide slide in 0.4 s.
				page.toturialGroupPosition = new Vector2(112, 100);
				page.toturialGroupScale = new Vector2(800, 500);
				page.m_toturials = new[] { Slide("slide 1"), Slide("slide 2"), Slide("slide 3") };
				// Each slide sits one window width (800) to the right of the one before it. At
				// 2000 per second, 800 / 2000 gives the 0.4 s.
				page.m_toturialsOffset = new Vector2(800, 0);
				page.m_toturialMoveSpeed = 2000;
			});
		}

		/// <summary>
		/// Builds an 800x500 slide from one texture name. Its single text sits at (20, 20),
		/// captioned with the name plus " tip".
		/// </summary>
		static ToturialInfo Slide(string name)
		{
			return new ToturialInfo { m_texture = Tex(name, 800, 500), m_texts = new[] { Hud(name + " tip", 20, 20) } };
		}
	}
}
