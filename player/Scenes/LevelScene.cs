// The gameplay scene that serves every Level_* name: the scene manager with the camera and the hero
// prefab, the managers and interface, and a small course. Spawn at x 0 on the main floor (top y 0)
// inside a camera zone. Left: a ladder up to a platform with a pushable box and the level exit; under
// the platform the floor drops to a lower floor with an arrow trap. Right: a ledge down to a lower
// floor, a moving platform and the pit (a death trigger).
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static readonly string[] LevelNames =
		{
			"Level_1_1", "Level_1_2", "Level_1_3", "Level_2_1", "Level_2_2", "Level_2_3", "Level_3_1", "Level_3_2", "Level_3_3",
			"Level_4_1", "Level_4_2", "Level_4_3", "Level_5_1", "Level_5_2", "Level_5_3", "Level_6_1", "Level_6_2", "Level_6_3",
		};

		static partial void RegisterLevels()
		{
			for (int i = 0; i < LevelNames.Length; i++)
			{
				string name = LevelNames[i], next = i + 1 < LevelNames.Length ? LevelNames[i + 1] : LevelNames[0];
				Engine.RegisterScene(name, () => BuildLevel(name, next));
			}
		}

		/// <summary>What every gameplay scene holds: the persistent objects, the camera, the scene manager
		/// with the hero prefab (spawn at x 0), the pools and managers, the input and the HUD.</summary>
		static void LevelBase(string levelName)
		{
			Persistent("level music");
			Physics.IgnoreLayerCollision(NoHitLayer, HitboxLayer);
			Physics.IgnoreLayerCollision(HitboxLayer, HitboxLayer);

			GameObject camObj = Obj("Main Camera", new Vector3(0, 2, -20));
			camObj.tag = "MainCamera";
			Camera camera = camObj.AddComponent<Camera>();
			camObj.AddComponent<CameraScrolling>();
			camObj.AddComponent<CameraShake>().m_randomRange = new Vector3(0.5f, 0.5f, 0);

			GameObject spawn = Obj("SpawnPoint", Vector3.zero);
			SceneManager scene = Obj("SceneManager").AddComponent<SceneManager>();
			scene.m_mainCamera = camera;
			scene.m_actorPrefabs = new[] { new ActorPrefab { name = "Kato", prefab = HeroPrefab(), spawnPoint = spawn } };

			GamePoolManager pools = Obj("GamePoolManager").AddComponent<GamePoolManager>();
			pools.m_pools = new[]
			{
				new GamePoolElement { type = EGamePool.hud, gamePool = new GamePool { torpedoPrefab = Engine.MakeAsset(new GameObject("hit hud")) } },
				new GamePoolElement { type = EGamePool.BigHud, gamePool = new GamePool { torpedoPrefab = Engine.MakeAsset(new GameObject("big hit hud")) } },
				new GamePoolElement { type = EGamePool.Arrow_1, gamePool = new GamePool { torpedoPrefab = ArrowPrefab() } },
			};
			Obj("BuffManager").AddComponent<BuffManager>();
			Obj("FindTheFinalWar").AddComponent<FindTheFinalWar>();
			TheFinalWar_2 finalWar = Obj("TheFinalWar_2").AddComponent<TheFinalWar_2>();
			finalWar.m_font = Languages(new Font { name = "dialogue font" });
			finalWar.m_DirectionShow = false;
			LevelInput();
			LevelHud(levelName);
		}

		static void BuildLevel(string levelName, string nextLevel)
		{
			LevelBase(levelName);

			// The course.
			Box("Floor", new Vector3(-1.5f, -0.5f, 0), new Vector3(33, 1, 10), layer: GroundLayer);
			GameObject zone = Box("CameraZone", new Vector3(3, 2, 0), new Vector3(14, 8, 10), true, "CameraTargetAttributesModifier");
			zone.AddComponent<CameraTargetAttributesModifier>().m_bounds = new Rect(-2, 0, 7, 2);

			Box("LadderDown", new Vector3(-6, 1, 0), new Vector3(1, 2, 6), true, "LadderDown");
			Box("LadderUp", new Vector3(-6, 4, 0), new Vector3(1, 1, 6), true, "LadderUp");
			Box("UpperPlatform", new Vector3(-10.75f, 3.75f, 0), new Vector3(10.5f, 0.5f, 2), layer: GroundLayer);
			GameObject box = Box("PushableBox", new Vector3(-9, 4.5f, 0), Vector3.one, false, "PushableGpe");
			BoxCollider touch = box.AddComponent<BoxCollider>();
			touch.size = new Vector3(1.6f, 1.2f, 2);
			touch.isTrigger = true;
			box.AddComponent<Rigidbody>().drag = 8;
			SwitchLevelTrigger exit = Box("LevelExit", new Vector3(-15, 5, 0), new Vector3(1, 2, 6), true).AddComponent<SwitchLevelTrigger>();
			exit.m_effectiveTag = "Player";
			exit.m_nextLevelName = nextLevel;
			exit.m_UILevel = "Upgrade";

			Box("LowerFloorLeft", new Vector3(-29, -3.5f, 0), new Vector3(22, 1, 10), layer: GroundLayer);
			Box("WallLeft", new Vector3(-40.5f, 0, 0), new Vector3(1, 10, 10), layer: GroundLayer);
			GameObject arrowSpawn = Obj("ArrowSpawn", new Vector3(-32, -2, 0));
			SpawnActorTrigger trap = Box("ArrowTrap", new Vector3(-22, -2, 0), new Vector3(1, 4, 6), true).AddComponent<SpawnActorTrigger>();
			trap.m_effectiveTag = "Player";
			trap.m_spawnActorList = new[] { new SpawnActorInfo { actorType = EGamePool.Arrow_1, spawnPosition = arrowSpawn.transform } };

			Box("LowerFloorRight", new Vector3(22.5f, -3.5f, 0), new Vector3(15, 1, 10), layer: GroundLayer);
			Box("MovingPlatform", new Vector3(35, -6.5f, 0), new Vector3(10, 1, 10), layer: GroundLayer);
			Box("MovingPlatformTrigger", new Vector3(34, -3.5f, 0), new Vector3(12, 5, 6), true, "MovingPlatform");
			Box("PitFloor", new Vector3(43, -14.5f, 0), new Vector3(6, 1, 10), layer: GroundLayer);
			Box("WallRight", new Vector3(46.5f, -7, 0), new Vector3(1, 14, 10), layer: GroundLayer);
			Box("Pit", new Vector3(43, -10.5f, 0), new Vector3(6, 7, 6), true, "DeathTrigger");
			AddEnemies(levelName);
			AddPieces(levelName);
		}

		/// <summary>The arrow the trap shoots: a projectile flying right whose hit knocks the hero down.</summary>
		static GameObject ArrowPrefab()
		{
			GameObject root = Engine.MakeAsset(new GameObject("Arrow"));
			root.layer = EnemyLayer;
			CharacterController controller = root.AddComponent<CharacterController>();
			controller.height = 0.4f;
			controller.radius = 0.2f;
			ActorPhysics physics = root.AddComponent<ActorPhysics>();
			physics.m_enableGravity = false;
			Projectile arrow = root.AddComponent<Projectile>();
			arrow.m_initDirectionX = 1;
			arrow.m_physicsInfo.m_walkSpeed = 4;
			arrow.m_actorInfo.modeFactor = new[] { 1f, 1f, 1f };
			Skill shot = new Skill { stun = 60, impulse = new Vector3(6, 0, 0), buffs = new BuffInfo[0], durations = new float[0] };
			shot.effectiveObj = Hitbox("Arrow Hitbox", root.transform, new Vector3(0.3f, 0, 0), new Vector3(0.8f, 0.4f, 1));
			arrow.m_skillList = new[] { shot };
			return root;
		}
	}
}
