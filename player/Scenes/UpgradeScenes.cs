// The scenes between levels: the Upgrade hub, the shop (UpgradeShop) and the skill choice
// (UpgradeChooseSkill). Shop and skill choice spawn the hero from the save through a scene manager.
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
				UpgradePage hub = Page<UpgradePage>("UpgradePage", true);
				hub.m_customSkin = Skin(1);
				hub.m_background = Tex("upgrade background", 1024, 768);
				hub.m_startButtonInfo = Hud("Start", 600, 500);
				hub.m_upgradeButtonInfo = Hud("Upgrade", 300, 500);
				hub.m_upgradeLevel = "UpgradeShop";
			});

			Engine.RegisterScene("UpgradeShop", () =>
			{
				Persistent("menu music");
				HeroFromTheSave(true);
				// The store's receiver of a paid purchase (the payment SDK would send it AddMoney).
				Obj("IAPResult").AddComponent<IAPResult>();

				GameObject shopObj = Obj("ShoppingPage");
				ShoppingPage shop = shopObj.AddComponent<ShoppingPage>();
				shopObj.AddComponent<PaymentSDK>();
				// Style 0 sizes the category toggles, style 1 the buttons, 2 the money bar; 10 the gamepad finger.
				shop.m_customSkin = Skin(11);
				shop.m_customSkin.customStyles[2].normal.background = Tex("money bar", 200, 32);
				shop.m_background = Tex("shop background", 1024, 768);
				shop.m_fingerIcon = Tex("finger icon");
				shop.m_shopTitle = Tex("shop title", 300, 80);
				shop.m_shopTitlePosition = new Vector2(362, 20);
				shop.m_shopListBackground = Tex("shop list background", 640, 510);
				shop.m_shopListBackgourndPosition = new Vector2(300, 180);
				shop.m_scrollRect = new Rect(320, 200, 600, 480);
				shop.m_scrollGap = 10;
				shop.m_katoUpgradeButtonInfo = Hud("Hero", 40, 150);
				shop.m_featsButtonInfo = Hud("Feats", 40, 210);
				shop.m_skillButtonInfo = Hud("Skills", 40, 270);
				shop.m_itemButtonInfo = Hud("Items", 40, 330);
				shop.m_katoUpgradeListInfo = new[] { Item(EPropertyType.Hp, "health icon"), Item(EPropertyType.Attack, "attack icon"), Item(EPropertyType.Defence, "defence icon"), Item(EPropertyType.Stamina, "stamina icon") };
				shop.m_featsUpgradeListInfo = new[] { Item(ESkillType.HeavyAttack), Item(ESkillType.JumpAttack), Item(ESkillType.ShoulderAttack) };
				shop.m_skillUpgradeListInfo = new[] { Item(ESkillType.BattleCry), Item(ESkillType.EarthQuake), Item(ESkillType.BattleFury), Item(ESkillType.BladeRush), Item(ESkillType.WhrilWind) };
				// The gold pack's row forces its property to level 0: Jump's, which the shop sells nothing of.
				shop.m_huanPaySDK = new[] { new ShopItemInfo { itemType = EPropertyType.Skill, skillType = ESkillType.Jump, ico = Tex("gold pack icon", 80, 80) } };

				// A row (560x110): icon, name, level, the level's extra stats, upgrade button and cost.
				shop.m_normalItemInfo = new NormalItemInfo
				{
					background = Tex("item background", 560, 110), icoPos = new Vector2(10, 15), namePos = new Vector2(110, 10),
					levelTitleInfo = Hud("Level", 110, 40), levelTextInfo = Hud("Max", 170, 40),
					smallIcoInfo = new ShopItemSmallIcoInfo { textInfo = Hud("", 0, 0), icoStartPosition = new Vector2(110, 72), icoGap = new Vector2(100, 0), texStartPos = new Vector2(140, 72), texGap = new Vector2(100, 0) },
					upgradeButton = Hud("Upgrade", 380, 20, 1), moneyCastTextInfo = Hud("", 400, 75), currentPotInfo = Hud("", 110, 40),
				};
				shop.m_lockedItem = new LockedItemInfo { ico = Tex("locked icon", 80, 80), levelTextInfo = Hud("Locked", 110, 40), upgradeButton = Hud("Unlock", 380, 20, 1) };
				// The buy popup (a window at its position): current level and stats left, next level and stats right.
				shop.m_buyItemHud = new BuyHudInfo
				{
					position = new Vector2(212, 134), background = Tex("buy popup background", 600, 500), icoPos = new Vector2(20, 20), namePos = new Vector2(120, 30),
					level1TitlePos = new Vector2(40, 130), level1TextPos = new Vector2(100, 130), level2TitlePos = new Vector2(320, 130), level2TextPos = new Vector2(380, 130),
					introductionPos = new Vector2(40, 300),
					smallIcoInfo1 = new ShopItemSmallIcoInfo { textInfo = Hud("", 0, 0), texStartPos = new Vector2(80, 180), texGap = new Vector2(0, 40) },
					smallIcoInfo2 = new ShopItemSmallIcoInfo { textInfo = Hud("", 0, 0), icoStartPosition = new Vector2(320, 180), icoGap = new Vector2(0, 40), texStartPos = new Vector2(360, 180), texGap = new Vector2(0, 40) },
					backButtonPos = new Vector2(40, 420), upgradeButton = Hud("Buy", 400, 420, 1), upgradeButtonMoneyNotEnough = Hud("Not enough money", 400, 420, 1),
					moneyCastTextInfo = Hud("", 420, 380),
				};
				shop.m_smallIcoList = new ShopItemSmallIcoTexture[(int)EPropertyAdditionalType.Count];
				for (int i = 0; i < shop.m_smallIcoList.Length; i++)
					shop.m_smallIcoList[i] = new ShopItemSmallIcoTexture { smallIcoType = (EPropertyAdditionalType)i, texture = Tex(((EPropertyAdditionalType)i).ToString().ToLower() + " small icon", 24, 24) };
				shop.m_scoreBarInfo = Hud("", 780, 20, 2);
				shop.m_backButtonInfo = Hud("Back", 40, 690, 1);
				shop.m_continueButtonInfo = Hud("Continue", 824, 690, 1);
			});

			Engine.RegisterScene("UpgradeChooseSkill", () =>
			{
				Persistent("menu music");
				HeroFromTheSave(false);
				SkillSelectPage page = Obj("SkillSelectPage").AddComponent<SkillSelectPage>();
				page.m_customSkin = Skin(1);
				page.m_background = Tex("skill background", 1024, 768);
				page.m_fingerIcon = Tex("finger icon", 100, 100);
				page.m_skillTitle = Tex("skill title", 300, 80);
				page.m_skillTitlePosition = new Vector2(362, 20);
				page.m_skillSelectBackground = Tex("skill group background", 800, 500);
				page.m_skillSelectGroupPos = new Vector2(112, 140);
				// Two active slots (the hero's), five skill cells: the gamepad cursor's five.
				page.m_activeSkillPosList = new[] { new Vector2(250, 40), new Vector2(450, 40) };
				page.m_skillPosList = new[] { new Vector2(50, 260), new Vector2(200, 260), new Vector2(350, 260), new Vector2(500, 260), new Vector2(650, 260) };
				page.m_emptySkillGrid = Tex("empty slot", 100, 100);
				page.m_lockedSkill = Tex("locked skill", 100, 100);
				// The page tells skills apart by its textures' names: "Pickable" + skill and "Active" + skill.
				ESkillType[] skills = { ESkillType.BattleCry, ESkillType.EarthQuake, ESkillType.BattleFury, ESkillType.BladeRush, ESkillType.WhrilWind };
				page.m_skillTypeTextures = new SkillTypeTexture[skills.Length];
				for (int i = 0; i < skills.Length; i++)
					page.m_skillTypeTextures[i] = new SkillTypeTexture { skillType = skills[i], textureNormal = Tex("Pickable" + skills[i], 100, 100), textureBeSelected = Tex("Active" + skills[i], 100, 100) };
				page.m_backButtonInfo = Hud("Back", 40, 690);
				page.m_continueButtonInfo = Hud("Continue", 824, 690);
			});
		}

		static ShopItemInfo Item(EPropertyType type, string icon)
		{
			return new ShopItemInfo { itemType = type, ico = Tex(icon, 80, 80) };
		}
		static ShopItemInfo Item(ESkillType skill)
		{
			return new ShopItemInfo { itemType = EPropertyType.Skill, skillType = skill, ico = Tex(skill.ToString().ToLower() + " icon", 80, 80) };
		}

		/// <summary>The scene manager spawning the hero from the save, with what the hero needs (camera,
		/// input manager, hit-text pools, the final battle's switches it checks). The shop's hero also carries each property's level list: the
		/// price of every level and the stats it gives.</summary>
		static void HeroFromTheSave(bool withPrices)
		{
			GameObject camObj = Obj("Main Camera", new Vector3(0, 2, -20));
			camObj.tag = "MainCamera";
			Camera camera = camObj.AddComponent<Camera>();
			camObj.AddComponent<CameraScrolling>();
			GameObject hero = HeroPrefab();
			if (withPrices) Prices(hero.GetComponent<ControllableActor>());
			SceneManager scene = Obj("SceneManager").AddComponent<SceneManager>();
			scene.m_mainCamera = camera;
			scene.m_actorPrefabs = new[] { new ActorPrefab { name = "Kato", prefab = hero, spawnPoint = Obj("SpawnPoint", Vector3.zero) } };
			GamePoolManager pools = Obj("GamePoolManager").AddComponent<GamePoolManager>();
			pools.m_pools = new[]
			{
				new GamePoolElement { type = EGamePool.hud, gamePool = new GamePool { torpedoPrefab = Engine.MakeAsset(new GameObject("hit hud")) } },
				new GamePoolElement { type = EGamePool.BigHud, gamePool = new GamePool { torpedoPrefab = Engine.MakeAsset(new GameObject("big hit hud")) } },
			};
			Obj("FindTheFinalWar").AddComponent<FindTheFinalWar>();
			TheFinalWar_2 finalWar = Obj("TheFinalWar_2").AddComponent<TheFinalWar_2>();
			finalWar.m_font = Languages(new Font { name = "dialogue font" });
			finalWar.m_DirectionShow = false;
			LevelInput();
		}

		/// <summary>Ten levels per property; level k costs 1000 * (k + 1) and gives the hero's table values.</summary>
		static void Prices(ControllableActor hero)
		{
			ControllableActorInfo info = hero.m_actorInfo;
			foreach (ControllableActorPropertyData data in hero.m_propertyData)
			{
				data.levelList = new ControllableActorPropertyLevel[10];
				for (int k = 0; k < 10; k++)
				{
					ControllableActorPropertyAdditional[] stats;
					switch (data.propertyType)
					{
						case EPropertyType.Hp: stats = new[] { Stat(EPropertyAdditionalType.Hp, info.hpList[k]) }; break;
						case EPropertyType.Attack: stats = new[] { Stat(EPropertyAdditionalType.Attack, info.attackList[k]) }; break;
						case EPropertyType.Defence: stats = new[] { Stat(EPropertyAdditionalType.Defence, info.defenceList[k]), Stat(EPropertyAdditionalType.Stun, info.stunList[k]) }; break;
						case EPropertyType.Stamina: stats = new[] { Stat(EPropertyAdditionalType.Stamina, info.staminaList[k]) }; break;
						default: stats = new[] { Stat(EPropertyAdditionalType.Attack, "+" + 10 * k + "%"), Stat(EPropertyAdditionalType.CoolDownTime, "-" + 5 * k + "%") }; break;
					}
					data.levelList[k] = new ControllableActorPropertyLevel { moneyNeed = 1000 * (k + 1), additionals = stats };
				}
			}
		}
		static ControllableActorPropertyAdditional Stat(EPropertyAdditionalType type, object value)
		{
			return new ControllableActorPropertyAdditional { additionalType = type, value = value.ToString() };
		}
	}
}
