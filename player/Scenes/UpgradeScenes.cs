// The scenes between levels: the Upgrade hub.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void RegisterUpgrade()
		{
			Engine.RegisterScene("Upgrade", () =>
			{
				Persistent("menu music");
				UpgradePage hub = Obj("UpgradePage").AddComponent<UpgradePage>();
				hub.m_pageName = "UpgradePage";
				hub.m_enabledAtFirst = true;
				hub.m_customSkin = Skin(1);
				hub.m_background = Tex("upgrade background", 1024, 768);
				hub.m_startButtonInfo = Hud("Start", 600, 500);
				hub.m_upgradeButtonInfo = Hud("Upgrade", 300, 500);
				hub.m_upgradeLevel = "UpgradeShop";
			});
		}
	}
}
