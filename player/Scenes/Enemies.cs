// The level's enemies, loot pools and spawners: three rooms on a floor above the course (top y 4,
// ceiling at y 9.5), each reached by its own ladder that the course's routes pass without climbing,
// and each woken only when the hero climbs in. Room A (ladder at x 8.5 on the main floor): an orc
// whose death brings Boss3, whose death brings a reward (a DeathAction chain). Room B (ladder at x 11):
// a health pot dropped once, and an ambush that spawns a spider on the ceiling and two goblins behind a
// strip of spikes. Room C (ladder at x 21 on the lower floor): a piranha that spits fireballs and an
// arrow turret on a timer.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>Enemies' attack hitboxes (they hit neither enemies nor walls) and loot.</summary>
		public const int EnemyHitboxLayer = 11, LootLayer = 14;

		static partial void AddEnemies(string levelName)
		{
			foreach (int layer in new[] { EnemyLayer, HitboxLayer, EnemyHitboxLayer, GroundLayer, LootLayer, NoHitLayer })
				Physics.IgnoreLayerCollision(EnemyHitboxLayer, layer);
			foreach (int layer in new[] { EnemyLayer, HitboxLayer, LootLayer, NoHitLayer })
				Physics.IgnoreLayerCollision(LootLayer, layer);
			// Bodies lying on the ground (collisions off) neither block nor are blocked by the living.
			Physics.IgnoreLayerCollision(NoHitLayer, HeroLayer);
			Physics.IgnoreLayerCollision(NoHitLayer, EnemyLayer);

			GamePoolManager pools = GameObject.Find("GamePoolManager").GetComponent<GamePoolManager>();
			List<GamePoolElement> list = new List<GamePoolElement>(pools.m_pools)
			{
				Pool(EGamePool.Money, LootPrefab("Money", EPickableElementType.Money), 4),
				Pool(EGamePool.BigMoney, LootPrefab("BigMoney", EPickableElementType.Money), 2),
				Pool(EGamePool.HealthPot, LootPrefab("HealthPot", EPickableElementType.HealthPot), 2),
				Pool(EGamePool.Audio, PickupSoundPrefab(), 2),
				Pool(EGamePool.NumberHud, NumberHudPrefab(), 2),
				Pool(EGamePool.Fireball_1, FireballPrefab(), 2),
				Pool(EGamePool.Arrow_2, BoltPrefab(-1), 2),
				Pool(EGamePool.Arrow_3, BoltPrefab(1), 2),
				Pool(EGamePool.Gebulin_1, GoblinPrefab(), 2),
				Pool(EGamePool.Gebulin_2, GuardPrefab(), 2),
				Pool(EGamePool.Spider_1, SpiderPrefab(), 1),
			};
			pools.m_pools = list.ToArray();

			// The upper floor, its ceiling and the walls between the rooms (z depth 2, so climbers pass in front).
			Box("UpperFloor", new Vector3(14.5f, 3.75f, 0), new Vector3(29, 0.5f, 2), layer: GroundLayer);
			Box("Ceiling", new Vector3(14.5f, 9.75f, 0), new Vector3(31, 0.5f, 2), layer: GroundLayer);
			Box("RoomWallLeft", new Vector3(-0.5f, 6.75f, 0), new Vector3(1, 5.5f, 2), layer: GroundLayer);
			Box("RoomWallAB", new Vector3(9.75f, 6.75f, 0), new Vector3(0.5f, 5.5f, 2), layer: GroundLayer);
			Box("RoomWallBC", new Vector3(19.75f, 6.75f, 0), new Vector3(0.5f, 5.5f, 2), layer: GroundLayer);
			Box("RoomWallRight", new Vector3(29.5f, 7.25f, 0), new Vector3(1, 4.5f, 2), layer: GroundLayer);
			Ladder(8.5f, 0);
			Ladder(11, 0);
			Ladder(21, -3);

			// Room A: the orc shows itself when the hero climbs in; its death brings the boss, the boss's the reward.
			GameObject orc = Place(OrcPrefab(), "Orc", new Vector3(2.5f, 4, 0));
			GameObject boss = Place(Boss3Prefab(), "Boss3", new Vector3(2.5f, 4, 0));
			GameObject reward = Place(LootPrefab("Reward", EPickableElementType.Money), "Reward", new Vector3(5, 4.5f, 0));
			reward.GetComponent<PickableElement>().SetPointAndScale(50);
			GameObject bossWatch = Watch("BossWatch", boss, reward);
			GameObject orcWatch = Watch("OrcWatch", orc, boss, bossWatch);
			GameObjectActiveTrigger gateA = Box("GateA", new Vector3(8.5f, 5.25f, 0), new Vector3(1, 1.5f, 6), true).AddComponent<GameObjectActiveTrigger>();
			gateA.m_effectiveTag = "Player";
			gateA.m_objs = new[] { orc, orcWatch };

			// Room B: a health pot dropped once at the ladder's top (no delay), the ambush, and spikes that hurt whoever walks in them.
			SpawnActorTimedAction potDrop = Obj("PotDrop").AddComponent<SpawnActorTimedAction>();
			potDrop.m_respawnWhenAllDead = false;
			potDrop.m_spawnActorList = new[] { Spawn(EGamePool.HealthPot, new Vector3(11, 4.5f, 0)) };
			Box("Spikes", new Vector3(15.75f, 4.25f, 0), new Vector3(1.5f, 0.5f, 2), true, "DeathTrigger");
			SpawnActorTrigger ambush = Box("Ambush", new Vector3(11, 5.25f, 0), new Vector3(1, 1.5f, 6), true).AddComponent<SpawnActorTrigger>();
			ambush.m_effectiveTag = "Player";
			ambush.m_spawnActorList = new[]
			{
				Spawn(EGamePool.Spider_1, new Vector3(14, 7.5f, 0)), Spawn(EGamePool.Gebulin_1, new Vector3(17.5f, 4, 0)), Spawn(EGamePool.Gebulin_1, new Vector3(18.5f, 4, 0)),
			};

			// Room C: the piranha and the turret (an arrow each way, again once both are gone).
			GameObject piranha = Place(PiranhaPrefab(), "Piranha", new Vector3(27.5f, 4, 0));
			SpawnActorTimedAction turret = Obj("ArrowTurret").AddComponent<SpawnActorTimedAction>();
			turret.m_timeDelay = 1;
			turret.m_spawnActorList = new[] { Spawn(EGamePool.Arrow_2, new Vector3(26, 4.5f, 0)), Spawn(EGamePool.Arrow_3, new Vector3(28.8f, 4.5f, 0)) };
			GameObjectActiveTrigger gateC = Box("GateC", new Vector3(21, 5.25f, 0), new Vector3(1, 1.5f, 6), true).AddComponent<GameObjectActiveTrigger>();
			gateC.m_effectiveTag = "Player";
			gateC.m_objs = new[] { piranha, turret.gameObject };

			// What waits for a trigger or a death starts hidden (woken only when shown, so its Start comes after).
			foreach (GameObject hidden in new[] { orc, orcWatch, boss, reward, bossWatch, piranha, turret.gameObject })
				hidden.SetActiveRecursively(false);
		}

		static GamePoolElement Pool(EGamePool type, GameObject prefab, int count)
		{
			return new GamePoolElement { type = type, gamePool = new GamePool { torpedoPrefab = prefab, torpedoPrefabsToPreAllocate = count } };
		}
		static SpawnActorInfo Spawn(EGamePool type, Vector3 at)
		{
			return new SpawnActorInfo { actorType = type, spawnPosition = Obj(type + " spawn", at).transform };
		}
		/// <summary>A scene copy of a prefab.</summary>
		static GameObject Place(GameObject prefab, string name, Vector3 at)
		{
			GameObject go = (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
			go.name = name;
			return go;
		}
		/// <summary>A DeathAction: when the enemy is gone it shows the next objects.</summary>
		static GameObject Watch(string name, GameObject enemy, params GameObject[] next)
		{
			DeathAction watch = Obj(name).AddComponent<DeathAction>();
			watch.m_activeAtBegin = true;
			watch.m_gameObjects = new[] { enemy };
			watch.m_nextActionObjects = next;
			return watch.gameObject;
		}
		/// <summary>A ladder from a floor (top y) up to the upper floor.</summary>
		static void Ladder(float x, float floor)
		{
			Box("LadderDown", new Vector3(x, floor + 1, 0), new Vector3(1, 2, 6), true, "LadderDown");
			Box("LadderUp", new Vector3(x, 4, 0), new Vector3(1, 1, 6), true, "LadderUp");
		}

		// ---- prefabs ----

		/// <summary>An enemy prefab facing left: controller, physics, a detection trigger (size, centred at
		/// the given height), an animation child whose attack clip opens the first skill's hitbox and whose
		/// Attack2 clip summons, a render child (visibility, death flicker) and an hp bar.</summary>
		static T EnemyPrefab<T>(string name, int hp, int attack, int stun, Vector3 sight, float sightHeight = 1.5f) where T : Enemy
		{
			GameObject root = Engine.MakeAsset(new GameObject(name));
			root.layer = EnemyLayer;
			StandingBody(root, 2);
			root.AddComponent<ActorPhysics>();
			BoxCollider detection = root.AddComponent<BoxCollider>();
			detection.isTrigger = true;
			detection.center = new Vector3(0, sightHeight, 0);
			detection.size = sight;

			GameObject animObj = Obj("Animation", root.transform);
			Animation anim = animObj.AddComponent<Animation>();
			foreach (AnimationClip clip in new[]
			{
				AnimClip("Idle", 1, WrapMode.Loop), AnimClip("Walk", 1, WrapMode.Loop), AnimClip("Hurt", 0.3f, WrapMode.Once),
				AnimClip("FallDown", 0.5f, WrapMode.Once), AnimClip("GetUp", 0.5f, WrapMode.Once), AnimClip("Stun", 1, WrapMode.Loop),
				AnimClip("Death", 0.6f, WrapMode.Once),
				AnimClip("Attack1", 0.8f, WrapMode.Once, 0.3f, "EnableCurrentSkillBounding", 1, 0f, 0.5f, "EnableCurrentSkillBounding", 0, 0f),
				AnimClip("Attack2", 0.8f, WrapMode.Once, 0.4f, "SummonAttack", 0, 0f),
			})
				anim.AddClip(clip, clip.name);
			animObj.AddComponent<AnimationEventTransit>().m_actorObj = root;
			GameObject renderObj = Obj("Render", root.transform);
			renderObj.AddComponent<MeshRenderer>();

			T enemy = root.AddComponent<T>();
			enemy.m_animationObj = animObj;
			enemy.m_renderObj = renderObj;
			enemy.m_physicsInfo.m_walkSpeed = 2;
			enemy.m_idleTime = 1;
			enemy.m_prepareTime = 0.5f;
			enemy.m_moveAwayTime = 1;
			enemy.m_patrolOffsetDistance = new Vector3(1.5f, 0, 0);
			enemy.m_deathLayDownTime = 0.5f;
			enemy.m_deathFlickeringTime = 0.6f;
			EnemyInfo info = enemy.m_actorInfo;
			info.hp = hp; info.attack = attack; info.stun = stun;
			info.modeFactor = new[] { 1f, 1.5f, 2f };
			root.AddComponent<HpBar>();
			return enemy;
		}
		/// <summary>A strike: the Attack1 clip opens a hitbox in front of the enemy (local z, which its turn to
		/// face left or right maps onto x).</summary>
		static Skill Melee(Enemy enemy)
		{
			Skill s = EnemySkill(EAnimationType.Attack1, Hitbox(enemy.name + " Hitbox", enemy.transform, new Vector3(0, 1, 1.2f), new Vector3(1.6f, 1.5f, 2)));
			s.effectiveObj.layer = EnemyHitboxLayer;
			return s;
		}
		static Skill EnemySkill(EAnimationType anim, GameObject hitbox)
		{
			return new Skill { animationType = anim, attackRange = 1.2f, effectiveObj = hitbox, stun = 10, impulse = new Vector3(3, 0, 0), buffs = new BuffInfo[0], durations = new float[0] };
		}
		/// <summary>A skill whose clip's SummonAttack event brings count actors from a pool, offset from the summoner.</summary>
		static Skill SummonSkill(EGamePool pool, int count, float range, Vector3 offset)
		{
			Skill s = EnemySkill(EAnimationType.Attack2, null);
			s.useSummon = true;
			s.summonType = pool;
			s.summonCount = count;
			s.attackRange = range;
			s.summonedActorInitPositionOffset = offset;
			return s;
		}
		static Loot LootOf(EGamePool type, int count, int points)
		{
			return new Loot { itemType = type, eachPoint = points, dropCount = new[] { count, count, count } };
		}

		/// <summary>The orc: patrols, approaches, prepares, strikes and backs off after a hit; drops money, big money and a pot.</summary>
		public static GameObject OrcPrefab()
		{
			Enemy orc = EnemyPrefab<Enemy>("Orc", 150, 10, 50, new Vector3(8, 3, 4));
			orc.m_skillList = new[] { Melee(orc) };
			orc.m_moveAwayProbability = 1;
			orc.m_actorInfo.lootList = new[] { LootOf(EGamePool.Money, 2, 5), LootOf(EGamePool.BigMoney, 1, 20), LootOf(EGamePool.HealthPot, 1, 1) };
			return orc.gameObject;
		}
		/// <summary>A weak goblin that takes trap damage (ActorTrapDamageApplier) and drops a coin.</summary>
		public static GameObject GoblinPrefab()
		{
			Enemy goblin = EnemyPrefab<Enemy>("Goblin", 30, 5, 50, new Vector3(16, 3, 4));
			goblin.m_skillList = new[] { Melee(goblin) };
			goblin.m_actorInfo.lootList = new[] { LootOf(EGamePool.Money, 1, 5) };
			goblin.gameObject.AddComponent<ActorTrapDamageApplier>().m_actorObj = goblin.gameObject;
			return goblin.gameObject;
		}
		/// <summary>Boss3's guard: tough and weak-hitting, it lives as long as its boss.</summary>
		public static GameObject GuardPrefab()
		{
			Enemy guard = EnemyPrefab<Enemy>("Guard", 1000, 2, 1000, new Vector3(12, 3, 4));
			guard.m_skillList = new[] { Melee(guard) };
			guard.m_moveAwayProbability = 0;
			return guard.gameObject;
		}
		/// <summary>A spider that hangs from the ceiling until the hero comes under it (its sight reaches down 3.5).</summary>
		public static GameObject SpiderPrefab()
		{
			Spider spider = EnemyPrefab<Spider>("Spider", 60, 5, 50, new Vector3(3, 7, 4), 0);
			spider.m_skillList = new[] { Melee(spider) };
			spider.m_patrolCount = 0;
			spider.GetComponent<ActorPhysics>().m_maxSpeed = new Vector3(10, 8, 10);
			return spider.gameObject;
		}
		/// <summary>A piranha that spits a fireball (its summon skill) at whatever it sees.</summary>
		public static GameObject PiranhaPrefab()
		{
			Piranha piranha = EnemyPrefab<Piranha>("Piranha", 60, 8, 50, new Vector3(16, 3, 4));
			piranha.m_skillList = new[] { SummonSkill(EGamePool.Fireball_1, 1, 16, new Vector3(1, 1, 0)) };
			return piranha.gameObject;
		}
		/// <summary>Boss3: summons guards behind itself two at a time up to its cap of three (then strikes); they die with it.</summary>
		public static GameObject Boss3Prefab()
		{
			Boss3 boss = EnemyPrefab<Boss3>("Boss3", 250, 10, 300, new Vector3(12, 3, 4));
			boss.m_maxSummonsCount = 3;
			boss.m_needSaveSummons = true;
			boss.m_moveAwayProbability = 0;
			boss.m_skillList = new[] { Melee(boss), SummonSkill(EGamePool.Gebulin_2, 2, 4, new Vector3(1.5f, 0, 0)) };
			boss.m_skillList[0].probability = 0;
			boss.m_skillList[1].summonedActorDirectionSameAsMaster = false;
			boss.m_skillList[1].summonedActorRandomOffset = new Vector3(0.5f, 0, 0);
			return boss.gameObject;
		}

		/// <summary>A flying projectile: small controller, no gravity, a renderer (leaving the camera's view ends
		/// it) and a centred hitbox that hits once.</summary>
		static T ProjectilePrefab<T>(string name, int direction, float speed, int attack) where T : Projectile
		{
			GameObject root = Engine.MakeAsset(new GameObject(name));
			root.layer = EnemyLayer;
			CharacterController controller = root.AddComponent<CharacterController>();
			controller.height = 0.4f;
			controller.radius = 0.2f;
			root.AddComponent<ActorPhysics>().m_enableGravity = false;
			root.AddComponent<MeshRenderer>();
			T shot = root.AddComponent<T>();
			shot.m_initDirectionX = direction;
			shot.m_physicsInfo.m_walkSpeed = speed;
			shot.m_actorInfo.attack = attack;
			shot.m_actorInfo.modeFactor = new[] { 1f, 1f, 1f };
			Skill hit = EnemySkill(EAnimationType.Idle, Hitbox(name + " Hitbox", root.transform, Vector3.zero, new Vector3(0.6f, 0.4f, 1)));
			hit.stun = 5;
			hit.effectiveObj.layer = EnemyHitboxLayer;
			shot.m_skillList = new[] { hit };
			return shot;
		}
		/// <summary>The piranha's fireball: it burns out after 0.8 s.</summary>
		public static GameObject FireballPrefab()
		{
			Projectile fireball = ProjectilePrefab<Projectile>("Fireball", 1, 5, 8);
			fireball.m_lifeTime = 0.8f;
			return fireball.gameObject;
		}
		/// <summary>The turret's arrow (the arrow class Array): it breaks on a wall and when struck.</summary>
		public static GameObject BoltPrefab(int direction)
		{
			global::Array bolt = ProjectilePrefab<global::Array>(direction < 0 ? "Bolt" : "BoltRight", direction, 6, 4);
			bolt.m_dieOnBlock = true;
			bolt.m_actorInfo.hp = 1;
			return bolt.gameObject;
		}

		/// <summary>Loot: a trigger the hero's proxy collider picks up, with a pickup sound and a "+N" label.</summary>
		static GameObject LootPrefab(string name, EPickableElementType type)
		{
			GameObject root = Engine.MakeAsset(new GameObject(name));
			root.layer = LootLayer;
			BoxCollider box = root.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(0.6f, 0.6f, 2);
			PickableElement loot = root.AddComponent<PickableElement>();
			loot.m_type = type;
			loot.m_useNumberHud = true;
			loot.m_audioClipList = new[] { Clip(name + " pickup", 0.3f) };
			return root;
		}
		static GameObject PickupSoundPrefab()
		{
			GameObject root = Engine.MakeAsset(new GameObject("PickupSound"));
			Audio(root, "");
			root.AddComponent<global::Audio>();
			return root;
		}
		static GameObject NumberHudPrefab()
		{
			GameObject root = Engine.MakeAsset(new GameObject("NumberHud"));
			root.AddComponent<GUIText>();
			FadeInLabel label = root.AddComponent<FadeInLabel>();
			label.m_textColor = Color.white;
			label.m_moveSpeed = new Vector3(0, 1, 0);
			label.m_displayTime = 0.8f;
			label.m_fadeOutTime = 0.3f;
			return root;
		}
	}
}
