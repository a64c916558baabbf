// The gameplay scene's interface objects: the in-game HUD page (bars, money, skill buttons, pause
// and death menus, combo, level name, GO), the input manager with its on-screen joystick and buttons,
// the combo point, the fader and the AD page that pause shows.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>A skin whose custom styles have blank backgrounds named after what they show.</summary>
		static GUISkin NamedSkin(params object[] styles)
		{
			GUISkin skin = new GUISkin { name = "hud skin" };
			skin.customStyles = new GUIStyle[styles.Length / 3];
			for (int i = 0; i < skin.customStyles.Length; i++)
				skin.customStyles[i] = new GUIStyle { name = (string)styles[i * 3], normal = new GUIStyleState { background = Tex((string)styles[i * 3], (int)styles[i * 3 + 1], (int)styles[i * 3 + 2]) } };
			return skin;
		}

		static void LevelHud(string levelName)
		{
			GameObject hudObj = Obj("InGameHud");
			hudObj.AddComponent<GUIText>();
			InGameHud hud = hudObj.AddComponent<InGameHud>();
			hud.m_pageName = "InGameHud";
			hud.m_enabledAtFirst = true;
			hud.m_customSkin = NamedSkin("hero head", 64, 64, "money panel", 200, 32, "pause button", 64, 64, "health pot button", 96, 64,
				"pause title", 300, 80, "back button", 200, 60, "main menu button", 200, 60, "death title", 300, 80,
				"retry button", 200, 60, "quit button", 200, 60, "hud text", 0, 0);
			hud.m_fingerIcon = Tex("finger", 80, 50);
			hud.m_headIcoInfo = Hud("", 10, 10, 0);
			hud.m_hpBarTexture = Tex("hp bar", 200, 16);
			hud.m_hpBarInfo = Hud("", 80, 20);
			hud.m_hpBarColorList = new[] { Color.green, Color.yellow, Color.red };
			hud.m_staminaBarTexture = Tex("stamina bar", 200, 10);
			hud.m_staminaBarInfo = Hud("", 80, 44);
			hud.m_staminaColor = new Color(0.2f, 0.4f, 1f, 1f);
			hud.m_scoreBarInfo = Hud("", 800, 10, 1);
			hud.m_twoSkillBarInfo = new[] { Hud("", 820, 600), Hud("", 920, 600) };
			hud.m_threeSkillBarInfo = new HudInfo[0];
			hud.m_coolDownMaskTexture = Tex("cooldown mask", 80, 80);
			hud.m_skillTypeTextures = new[]
			{
				new SkillTypeTexture { skillType = ESkillType.BattleCry, textureNormal = Tex("battle cry skill", 80, 80) },
				new SkillTypeTexture { skillType = ESkillType.EarthQuake, textureNormal = Tex("earthquake skill", 80, 80) },
				new SkillTypeTexture { skillType = ESkillType.BattleFury, textureNormal = Tex("battle fury skill", 80, 80) },
				new SkillTypeTexture { skillType = ESkillType.BladeRush, textureNormal = Tex("blade rush skill", 80, 80) },
				new SkillTypeTexture { skillType = ESkillType.WhrilWind, textureNormal = Tex("whirlwind skill", 80, 80) },
			};
			hud.m_pauseButtonInfo = Hud("", 950, 80, 2);
			hud.m_itemButtonInfo = Hud("", 20, 650, 3);
			hud.m_textInfo = Hud("", 362, 200, 4);
			// The pause and death menus' two buttons side by side; on the gamepad the finger sits under the
			// chosen one (its x is scaled from a 763-wide screen, plus 60).
			hud.m_backButtonInfo = Hud("Back", 302, 360, 5);
			hud.m_mainMenuButtonInfo = Hud("Main Menu", 522, 360, 6);
			hud.m_deathInfo = Hud("", 362, 200, 7);
			hud.m_retryButtonInfo = Hud("Retry", 302, 360, 8);
			hud.m_deathQuitButtonInfo = Hud("Quit", 522, 360, 9);
			hud.m_pFingerLeftPos = new Vector3((362 - 60) * 763f / Screen.width, 0, 0);
			hud.m_pFingerRightPos = new Vector3((582 - 60) * 763f / Screen.width, 0, 0);
			hud.m_hitsComboInfo = Hud("Hits", 0, 0, 10);
			hud.m_hitsComboInfo.fonts = Languages(new Font { name = "combo font", material = new Material((Shader)null) });
			hud.m_levelNameInfo = Hud(levelName.Replace("Level_", "Level ").Replace('_', '-'), 412, 150, 10);
			hud.m_levelDifficultyInfo = Hud("", 412, 190, 10);
			hud.m_levelDifficutyTexts = Languages(new InGameHud.LevelDifficutyText { text = new[] { "Normal", "Hard", "Nightmare" } });
			hud.m_goHudInfo = Hud("GO!", 880, 360, 10);

			help point = Obj("help").AddComponent<help>();
			point.m_pointTexture = Tex("combo point", 40, 40);
			point.m_pointRect = new Rect(880, 300, 40, 40);
			Obj("Fade").AddComponent<Fade>();

			// The AD page: its windows show while the game is paused.
			GameObject adObj = Obj("AD");
			AD ad = adObj.AddComponent<AD>();
			ad.m_pageName = "AD";
			ad.m_enabledAtFirst = true;
			ad.windowShow = false;
			ad.windowPosition = new Vector2(312, 500);
			ad.elratro_log = new[] { Tex("ad logo 1"), Tex("ad logo 2") };
			ad.Ad_address = new[] { "https://example.com/ad1", "https://example.com/ad2" };
			ad.ADlabel = new[] { new label { m_label_PositionX = 100, m_label_PositionY = 100, m_label_BoundsX = 1.2f, m_label_BoundsY = 1.2f } };
			ad.buttonStyle = new GUIStyle { normal = new GUIStyleState { background = Tex("ad button") } };
			ad.yanshiWindow = new windowRect { m_window_PositionX = 4, m_window_PositionY = 4, m_window_BoundsX = 2, m_window_BoundsY = 2 };
			adObj.AddComponent<adverstment>();
		}

		/// <summary>The input manager and the gamepad mode's on-screen stick and buttons (screen pixels, origin bottom-left).</summary>
		static void LevelInput()
		{
			Joystick stick = Obj("Joystick").AddComponent<Joystick>();
			stick.m_area = new Rect(0, 0, 240, 240);
			Joystick attack = Obj("AttackButton").AddComponent<Joystick>();
			attack.m_area = new Rect(Screen.width - 240, 0, 120, 120);
			Joystick jump = Obj("JumpButton").AddComponent<Joystick>();
			jump.m_area = new Rect(Screen.width - 120, 0, 120, 120);
			InputManager input = Obj("InputManager").AddComponent<InputManager>();
			input.m_joyStickObj = stick.gameObject;
			input.m_attackButtonObj = attack.gameObject;
			input.m_jumpButtonObj = jump.gameObject;
		}
	}
}
