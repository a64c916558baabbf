// The first scene, Intro: the company splash and the intro (a chain of pages) leading on to MainMenu,
// with the objects it carries for the whole run. The MainMenu scene, where every return lands: the main
// menu, the update check and the AD page.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void RegisterMainMenu()
		{
			Engine.RegisterScene("Intro", () =>
			{
				Persistent("menu music");

				CompanyPage company = Page<CompanyPage>("CompanyPage", true);
				company.m_background = Tex("company logo", 1024, 768);
				company.m_useNextPage = true;
				company.m_nextPage = "IntroPage";

				IntroPage intro = Page<IntroPage>("IntroPage");
				intro.m_customSkin = Skin(1);
				intro.m_background = Tex("intro", 1024, 768);
				intro.m_continueButtonInfo = Hud("Continue", 820, 690);
				intro.m_useNextLevel = true;
				intro.m_nextLevel = "MainMenu";

				Obj("IosScreenSetting").AddComponent<IosScreenSetting>();
				Obj("Check_Quit").AddComponent<Check_Quit>();
				Obj("Check_Motion_Input").AddComponent<Check_Motion_Input>();
			});

			Engine.RegisterScene("MainMenu", () =>
			{
				Persistent("menu music");

				MainMenu menu = Page<MainMenu>("MainMenu", true);
				// Style 10 sizes the gamepad highlight (the finger icon), drawn on Android.
				menu.m_customSkin = Skin(11);
				menu.m_fingerIcon = Tex("finger icon");
				menu.m_background = Tex("main menu background", 1024, 768);
				menu.m_logoTexture = Tex("game logo", 400, 150);
				menu.m_logoPos = new Vector2(312, 60);
				menu.m_playButtonInfo = Hud("Play", 432, 260);
				menu.m_firstTimePlayLevel = "CharacterSelect";
				menu.m_normalPlayLevel = "Upgrade";
				menu.m_tutorialButtonInfo = Hud("Tutorial", 432, 320);
				menu.m_tutorialLevel = "Tutorial";
				menu.m_optionsButtonInfo = Hud("Options", 432, 380);
				menu.m_optionsLevel = "Options";
				menu.m_creditsButtonInfo = Hud("Credits", 432, 440);
				menu.m_creditsLevel = "Credits";
				menu.m_levelChooseButtonInfo = Hud("Level select", 432, 500);
				menu.m_levelChooseLevel = "LevelList";
				menu.m_companyButtonInfo = Hud("Company", 40, 690);
				menu.m_companyUrl = "https://example.com/company";
				menu.m_QuitButtonInfo = Hud("Quit", 40, 20);

				// ServiceUrl left unset (null) without --update-url, so no check is made.
				UpadateGame update = Obj("UpadateGame").AddComponent<UpadateGame>();
				update.ServiceUrl = UpdateUrl == "" ? null : UpdateUrl;
				update.GameVersion = "1.0";
				update.UpadateUrl = "https://example.com/update";
				update.promptLabel = new label { m_label_PositionX = 4, m_label_PositionY = 4, m_label_BoundsX = 2, m_label_BoundsY = 12, m_label_String = "A new version is available" };
				update.promptButton = new button { m_button_PositionX = 2.5f, m_button_PositionY = 1.3f, m_button_BoundsX = 5, m_button_BoundsY = 20, m_button_String = new[] { "Update" }, m_button_Style = new GUIStyle() };

				// The AD page: its camera places the ad window at the IdPosition marker.
				Obj("IdPosition", new Vector3(138, -176, 10));
				GameObject adObj = Obj("AD");
				Camera adCamera = adObj.AddComponent<Camera>();
				adCamera.orthographic = true;
				adCamera.orthographicSize = 384;
				AD ad = adObj.AddComponent<AD>();
				ad.m_pageName = "AD";
				ad.elratro_log = new[] { Tex("ad logo 1"), Tex("ad logo 2"), Tex("ad logo 3") };
				ad.Ad_address = new[] { "https://example.com/ad1", "https://example.com/ad2", "https://example.com/ad3" };
				ad.ADlabel = new[] { new label { m_label_PositionX = 100, m_label_PositionY = 100, m_label_BoundsX = 1.2f, m_label_BoundsY = 1.2f } };
				ad.buttonStyle = new GUIStyle { normal = new GUIStyleState { background = Tex("ad button") } };
				adObj.AddComponent<adverstment>();

				Obj("showAD").AddComponent<showAD>();
				Obj("IAPResult").AddComponent<IAPResult>();
			});
		}
	}
}
