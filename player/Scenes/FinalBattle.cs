// The final battle level (the last level name, which the level before it saves at its exit): the
// gameplay base with the hero tagged MainCharacter, and an arena (_Platform_Level_6_3, top y 0, x -5 to
// 25) the hero spawns in at x 0. The arena's gate ("wall", x 3) is open until the intro in the camera
// zone from x 7 has run; the boss waits at x 18 before the right wall ("wall2"). Hidden below (top y -6) lie
// the grounds of the awakening, with the game end at their right end (x 27).
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void RegisterFinal()
		{
			string levelName = LevelNames[LevelNames.Length - 1];
			Engine.RegisterScene(levelName, () => BuildFinal(levelName));
		}

		static LabelString Lines(params string[] lines) { return new LabelString { m_dialogue = lines }; }

		static void BuildFinal(string levelName)
		{
			LevelBase(levelName);
			// The boss's hitbox hits neither bodies nor walls; bodies lying down are passed through.
			foreach (int layer in new[] { EnemyLayer, HitboxLayer, EnemyHitboxLayer, GroundLayer, NoHitLayer })
				Physics.IgnoreLayerCollision(EnemyHitboxLayer, layer);
			Physics.IgnoreLayerCollision(NoHitLayer, HeroLayer);
			Physics.IgnoreLayerCollision(NoHitLayer, EnemyLayer);
			// The intro finds the hero by this tag and freezes his AnimationController with him.
			GameObject hero = GameObject.Find("SceneManager").GetComponent<SceneManager>().m_actorPrefabs[0].prefab;
			hero.tag = "MainCharacter";
			hero.AddComponent<AnimationController>();

			// The arena: its floor (whose presence makes the HUD's skills wait for the intro), the gate and the walls.
			Transform arena = Obj("_Platform_Level_6_3").transform;
			Box("_Platform_Level_6_2_1", new Vector3(10, -0.5f, 0), new Vector3(30, 1, 10), layer: GroundLayer, parent: arena);
			Box("WallLeft", new Vector3(-5.5f, 2.5f, 0), new Vector3(1, 5, 10), layer: GroundLayer, parent: arena);
			Box("wall", new Vector3(3, 2.5f, 0), new Vector3(1, 5, 10), layer: GroundLayer, parent: arena);
			Box("wall2", new Vector3(25.5f, 2.5f, 0), new Vector3(1, 5, 10), layer: GroundLayer, parent: arena);
			Obj("_All Nies", new Vector3(10, 5, 5));

			// The intro, run by the camera zone past the gate (the hero's and the boss's lines in turn); once over,
			// the zone is switched off so it cannot start again.
			GameObject zone = Box("TheFinalWar", new Vector3(9.5f, 3, 0), new Vector3(5, 8, 10), true, "CameraTargetAttributesModifier");
			zone.AddComponent<CameraTargetAttributesModifier>().m_bounds = new Rect(7, 0, 8, 2);
			TheFinalWar intro = zone.AddComponent<TheFinalWar>();
			intro.m_font = Languages(new Font { name = "dialogue font" });
			intro.windowRectPosition = new Rect(8, 1.6f, 2.5f, 5);
			intro.windowRect_Boss_Position = new Rect(2, 5, 2.5f, 5);
			// A line each 101 steps for (languages + 1) * 100 steps: four lines.
			intro.dialogueInfo = Languages(Lines("Your reign ends here, demon.", "Then come, little swordsman.",
				"You will not walk this land again.", "Then show me, if you can."));

			// The boss: its fire (Object003) hidden until the rebirth; knocked down only at zero hp.
			Enemy boss = EnemyPrefab<Enemy>("Boss_Level_6", 100, 35, 1000, new Vector3(14, 3, 4));
			boss.m_skillList = new[] { Melee(boss) };
			boss.m_moveAwayProbability = 0;
			boss.m_fallDownAble = false;
			GameObject fire = Obj("Object003", new Vector3(0, 1, 0), boss.transform);
			fire.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "fire", mainTexture = Tex("fire", 256, 256) };
			fire.AddComponent<AnimatedTextureExtendedUV>();
			Place(boss.gameObject, "Boss_Level_6", new Vector3(18, 0, 0));
			Obj("BossRebirth").AddComponent<BossRebirth>();

			// The awakening: the eyelids before the camera, the grounds and the game end on them.
			Transform cam = GameObject.Find("Main Camera").transform;
			GameObject[] lids = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				lids[i] = Box(i == 0 ? "eye_Up" : "eye_Down", cam.position + new Vector3(0, i == 0 ? 9 : -9, 1), new Vector3(40, 6, 1), true, parent: cam);
				lids[i].AddComponent<MeshRenderer>();
			}
			GameObject[] grounds = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				grounds[i] = Box("ground" + (i + 1), new Vector3(-5 + i * 10, -6.5f, 0), new Vector3(10, 1, 10), layer: GroundLayer);
				grounds[i].AddComponent<MeshRenderer>();
			}
			SwitchLevelTrigger end = Box("GameEnd", new Vector3(27, -5, 0), new Vector3(1, 2, 6), true).AddComponent<SwitchLevelTrigger>();
			end.m_effectiveTag = "MainCharacter";
			end.m_gameEnd = true;
			end.m_nextLevelName = "Ending";

			// The defeat (hero and boss in turn), the boss's title and the awakening (the master: lines 1, 2 and 7).
			TheFinalWar_2 war = GameObject.Find("TheFinalWar_2").GetComponent<TheFinalWar_2>();
			war.myskin = Skin(1);
			war.windowRect_AfterPosition = new Rect(8, 1.6f, 2.5f, 5);
			war.windowRect_Boss_AfterPosition = new Rect(2, 5, 2.5f, 5);
			war.windowRect_Boss_Position = new Rect(2, 8, 2.5f, 6);
			war.m_dialogueInfo_2 = Languages(Lines("I... cannot stand.", "Is this all you are?", "Master... forgive me.", "Sleep, and never wake."));
			war.m_BossTopic = Languages(Lines("The Demon King, Reborn"));
			war.m_dialogueInfo_Shifu = Languages(Lines("Wake up, Kato.", "It was a dream, and a warning.", "Master? I fell to the demon.",
				"My strength is gone.", "I remember nothing I learned.", "Then I will learn it all again.", "Go, and begin from the first road."));
			war.grand = grounds;
			war.m_LabelDirection = new label { m_label_PositionX = 1.2f, m_label_PositionY = 2, m_label_BoundsX = 16, m_label_BoundsY = 12, m_label_Texture = Tex("direction arrow") };
		}
	}
}
