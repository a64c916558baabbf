// The hero prefab ("Kato"), which every gameplay scene spawns and later scenes (shop, enemies) reuse:
// ControllableActor with its level tables, property data and skills (each with a hitbox), physics,
// camera target, sounds, an animation child whose clips carry the events AnimationEventTransit
// receives, and a render child with named bones.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Layer indices shared by every scene builder in this class. The hero and his proxy use
		/// HeroLayer and hitboxes use HitboxLayer. The hero's enemy mask is 1 &lt;&lt; EnemyLayer,
		/// so changing a value also changes that mask and the layer-collision rules the level
		/// builder sets.
		/// </summary>
		public const int HeroLayer = 8, HitboxLayer = 9, EnemyLayer = 10, GroundLayer = 13, NoHitLayer = 16;

		/// <summary>A box collider on a new object (centre and size in world units).</summary>
		public static GameObject Box(string name, Vector3 center, Vector3 size, bool trigger = false, string tag = null, int layer = 0, Transform parent = null)
		{
			GameObject go = Obj(name, center, parent);
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = trigger;
			// The tag is left unchanged when none is given. The layer is always written, so
			// omitting it puts the object on layer 0.
			if (tag != null) go.tag = tag;
			go.layer = layer;
			return go;
		}

		/// <summary>An animation clip; each event is (time, function, int parameter, float parameter).</summary>
		public static AnimationClip AnimClip(string name, float length, WrapMode wrap, params object[] events)
		{
			AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = wrap };
			// Events are read four entries at a time, and a trailing partial group is ignored; the
			// 16-entry attack array, for example, yields four events at 0.05, 0.1, 0.25 and 0.3 s.
			// Each entry is unboxed to its exact type, so an int literal where a float belongs (0
			// instead of 0f) throws InvalidCastException.
			for (int i = 0; i + 3 < events.Length; i += 4)
				clip.AddEvent(new AnimationEvent { time = (float)events[i], functionName = (string)events[i + 1], intParameter = (int)events[i + 2], floatParameter = (float)events[i + 3] });
			return clip;
		}

		/// <summary>The hitbox child a skill opens while it can hit: collider, kinematic Rigidbody, ActorAttackTrigger.</summary>
		public static GameObject Hitbox(string name, Transform parent, Vector3 localCenter, Vector3 size)
		{
			// The offset is added to the parent's world position, so localCenter is measured from
			// wherever the parent stands. The collider is solid, not a trigger, and the kinematic
			// Rigidbody keeps physics from moving the box.
			GameObject go = Box(name, parent.position + localCenter, size, false, null, HitboxLayer, parent);
			go.AddComponent<Rigidbody>().isKinematic = true;
			go.AddComponent<ActorAttackTrigger>();
			return go;
		}

		/// <summary>
		/// Every hero skill shares stun 20, a 4-unit push along x and audio 4. The ten-entry tables
		/// give per-level bonuses: at level index 3 attack rises by 0.3 and cooldown drops by 0.15,
		/// growing by 0.1 and 0.05 per level.
		/// </summary>
		static Skill HeroSkill(ESkillType type, EAnimationType anim, int stamina, float coolDown, GameObject hitbox)
		{
			return new Skill
			{
				type = type, animationType = anim, stamina = stamina, coolDowntime = coolDown, effectiveObj = hitbox, stun = 20,
				impulse = new Vector3(4, 0, 0), attackSucceedAudio = 4, buffs = new BuffInfo[0], durations = new float[0],
				attackAdditiveRate = new float[] { 0, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f },
				coolDowntimeReductionRate = new float[] { 0, 0.05f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.35f, 0.4f, 0.45f },
			};
		}

		/// <summary>
		/// Chooseable compares enum values numerically, so it holds for every ESkillType declared
		/// from BattleCry through EarthQuake; reordering that enum changes which skills the player
		/// may pick.
		/// </summary>
		static ControllableActorPropertyData HeroProperty(EPropertyType type, ESkillType skill, int level, string name)
		{
			return new ControllableActorPropertyData
			{
				propertyType = type, skillType = skill, currentLevel = level, chooseable = skill >= ESkillType.BattleCry && skill <= ESkillType.EarthQuake,
				nameInfo = Hud(name, 0, 0), introductionInfo = Hud("", 0, 0), levelList = new ControllableActorPropertyLevel[0],
			};
		}

		/// <summary>
		/// Each of the ten level slots gets the same values, so these buffs do not grow with level.
		/// Battle Fury, for instance, lasts 4 s with +0.5 attack, +0.5 hp and 0.3 scale at any
		/// level.
		/// </summary>
		static BuffInfo HeroBuff(EBuffType type, bool self, float duration, float attack, float hp, float scale)
		{
			float[] d = new float[10], a = new float[10], h = new float[10], sc = new float[10];
			for (int i = 0; i < 10; i++) { d[i] = duration; a[i] = attack; h[i] = hp; sc[i] = scale; }
			return new BuffInfo { buffType = type, isSelfOnly = self, durations = d, attackAdditiveRate = a, hpAdditiveRate = h, scaleRate = sc };
		}

		/// <summary>
		/// A linear ten-level table: HeroTable(100, 30) gives 100, 130, 160 and so on up to 370 at
		/// index 9.
		/// </summary>
		static int[] HeroTable(int first, int step)
		{
			int[] t = new int[10];
			for (int i = 0; i < t.Length; i++) t[i] = first + step * i;
			return t;
		}

		/// <summary>The hero prefab (an asset: in no scene until instantiated).</summary>
		public static GameObject HeroPrefab()
		{
			GameObject root = Engine.MakeAsset(new GameObject("Kato"));
			// The level exit and the arrow trap set their m_effectiveTag to "Player", so this tag
			// must stay in step with them.
			root.tag = "Player";
			root.layer = HeroLayer;
			CharacterController controller = StandingBody(root, 2);
			root.AddComponent<ActorPhysics>();
			root.AddComponent<CameraTargetAttributes>();
			root.AddComponent<CameraTargetAttributesTrigger>();
			Audio(root, "hero voice");
			Audio(root, "hero steps");

			// The animation child: every clip the hero plays, attack clips with their events.
			GameObject animObj = Obj("Animation", root.transform);
			Animation anim = animObj.AddComponent<Animation>();
			// Every attacking clip opens its skill's hitbox at 0.1 s and closes it at 0.25 s, so
			// hits land only in that window.
			const float on = 0.1f, off = 0.25f;
			// In the basic attacks, ComboEvent fires at 0.3 s. That is after the hitbox has closed
			// and before the 0.4 s Attack1 and Attack2 clips end.
			object[] attack = { 0.05f, "PlaySound", 4, 0f, on, "EnableCurrentSkillBounding", 1, 0f, off, "EnableCurrentSkillBounding", 0, 0f, 0.3f, "ComboEvent", 0, 0f };
			object[] skill = { on, "EnableCurrentSkillBounding", 1, 0f, off, "EnableCurrentSkillBounding", 0, 0f };
			// The earthquake adds a ShakeCamera event at 0.2 s with float parameter 0.5, while its
			// hitbox is open.
			object[] quake = { on, "EnableCurrentSkillBounding", 1, 0f, 0.2f, "ShakeCamera", 0, 0.5f, off, "EnableCurrentSkillBounding", 0, 0f };
			// The dictionary is keyed by animation type, so listing a type twice throws in this
			// initializer. Rage carries no events, which matches Battle Fury having no hitbox to
			// open.
			Dictionary<EAnimationType, AnimationClip> clips = new Dictionary<EAnimationType, AnimationClip>
			{
				{ EAnimationType.Idle, AnimClip("Idle", 1f, WrapMode.Loop) },
				{ EAnimationType.Walk, AnimClip("Walk", 1f, WrapMode.Loop) },
				{ EAnimationType.Run, AnimClip("Run", 0.6f, WrapMode.Loop) },
				{ EAnimationType.Push, AnimClip("Push", 1f, WrapMode.Loop) },
				{ EAnimationType.JumpBegin, AnimClip("JumpBegin", 0.1f, WrapMode.Once) },
				{ EAnimationType.Jump, AnimClip("Jump", 0.5f, WrapMode.Loop) },
				{ EAnimationType.Fall, AnimClip("Fall", 0.5f, WrapMode.Loop) },
				{ EAnimationType.JumpLand, AnimClip("JumpLand", 0.2f, WrapMode.Once) },
				{ EAnimationType.Climb, AnimClip("Climb", 0.8f, WrapMode.Loop) },
				{ EAnimationType.Hurt, AnimClip("Hurt", 0.4f, WrapMode.Once) },
				{ EAnimationType.FallDown, AnimClip("FallDown", 0.6f, WrapMode.Once) },
				{ EAnimationType.Death, AnimClip("Death", 1f, WrapMode.ClampForever) },
				{ EAnimationType.Attack1, AnimClip("Attack1", 0.4f, WrapMode.Once, attack) },
				{ EAnimationType.Attack2, AnimClip("Attack2", 0.4f, WrapMode.Once, attack) },
				{ EAnimationType.Attack3, AnimClip("Attack3", 0.5f, WrapMode.Once, attack) },
				{ EAnimationType.HeavyAttack, AnimClip("HeavyAttack", 0.6f, WrapMode.Once, skill) },
				{ EAnimationType.JumpAttack, AnimClip("JumpAttack", 0.6f, WrapMode.Once, skill) },
				{ EAnimationType.ShoulderAttack, AnimClip("ShoulderAttack", 0.6f, WrapMode.Once, skill) },
				{ EAnimationType.BattleCry, AnimClip("BattleCry", 0.8f, WrapMode.Once, skill) },
				{ EAnimationType.EarthQuake, AnimClip("EarthQuake", 0.8f, WrapMode.Once, quake) },
				{ EAnimationType.Rage, AnimClip("Rage", 0.8f, WrapMode.Once) },
				{ EAnimationType.BladeRush, AnimClip("BladeRush", 0.8f, WrapMode.Once, skill) },
				{ EAnimationType.WhrilWind, AnimClip("WhrilWind", 0.8f, WrapMode.Once, skill) },
			};
			// Each clip is registered under the name AnimationType.Get returns for its key, not
			// under the clip's own name. Lookups by animation type therefore go through that
			// mapping.
			foreach (KeyValuePair<EAnimationType, AnimationClip> c in clips) anim.AddClip(c.Value, AnimationType.Get(c.Key));
			// The events fire on this child object, so the transit needs the root to reach the
			// actor that handles them.
			animObj.AddComponent<AnimationEventTransit>().m_actorObj = root;

			// The render child: a skinned mesh whose named bones the hero resets after hurt, climb and get-up.
			GameObject renderObj = Obj("Render", root.transform);
			SkinnedMeshRenderer skin = renderObj.AddComponent<SkinnedMeshRenderer>();
			skin.bones = new[] { Obj("Bip01 Spine", renderObj.transform).transform, Obj("Bip01 L Arm", renderObj.transform).transform, Obj("Bip01 R Arm", renderObj.transform).transform };
			// The proxy collider through which the hero picks loot up.
			GameObject proxy = Box("Proxy", new Vector3(0, 1, 0), new Vector3(1, 2, 2), true, null, HeroLayer, root.transform);
			// The proxy is a trigger, and its kinematic Rigidbody lets trigger messages reach it
			// without gravity pulling it off the hero.
			proxy.AddComponent<Rigidbody>().isKinematic = true;
			proxy.AddComponent<ActorProxy>().m_actor = root;

			Transform t = root.transform;
			// The melee, heavy, jump, shoulder and blade-rush attacks all reuse this offset and
			// size. Each one still gets its own hitbox object, so opening one skill's box leaves
			// the others closed.
			Vector3 front = new Vector3(1.5f, 1, 0), hitSize = new Vector3(2.5f, 1.5f, 2);
			ControllableActor hero = root.AddComponent<ControllableActor>();
			hero.m_name = "Kato";
			hero.controller = controller;
			hero.m_initDirectionX = 1;
			hero.m_animationObj = animObj;
			hero.m_renderObj = renderObj;
			// This is a bit mask, not a layer index: 1 << 10 = 1024.
			hero.m_enemyLayer = 1 << EnemyLayer;
			hero.m_fireBall = Obj("FireBall", t);
			hero.m_xuewu_1 = Obj("Xuewu", t);
			hero.m_wind = Obj("Wind", t);
			hero.m_audioClipList = new[] { Clip("cancel use"), Clip("hero hurt"), Clip("jump down"), Clip("hero death"), Clip("sword swing", 0.3f) };
			hero.m_physicsInfo.m_walkSpeed = 3;
			hero.m_physicsInfo.m_runSpeed = 10;
			// The chained assignment gives the starting slot and the recovered slot the same
			// skill: slot 1 is BattleCry and slot 2 is EarthQuake.
			hero.m_initEnabledSkill1 = hero.m_RecoverSkill1 = ESkillType.BattleCry;
			hero.m_initEnabledSkill2 = hero.m_RecoverSkill2 = ESkillType.EarthQuake;
			// Positions in this array matter. The lines below patch entries 4, 7 and 8 (Jump
			// Attack, Earthquake, Battle Fury) by index, so inserting a skill earlier would move
			// those patches onto other skills.
			hero.m_skillList = new[]
			{
				HeroSkill(ESkillType.Melee, EAnimationType.Attack1, 10, 0, Hitbox("Attack1 Hitbox", t, front, hitSize)),
				HeroSkill(ESkillType.Melee, EAnimationType.Attack2, 10, 0, Hitbox("Attack2 Hitbox", t, front, hitSize)),
				HeroSkill(ESkillType.Melee, EAnimationType.Attack3, 15, 0, Hitbox("Attack3 Hitbox", t, front, hitSize)),
				HeroSkill(ESkillType.HeavyAttack, EAnimationType.HeavyAttack, 30, 0, Hitbox("HeavyAttack Hitbox", t, front, hitSize)),
				HeroSkill(ESkillType.JumpAttack, EAnimationType.JumpAttack, 20, 0, Hitbox("JumpAttack Hitbox", t, front, hitSize)),
				HeroSkill(ESkillType.ShoulderAttack, EAnimationType.ShoulderAttack, 25, 0, Hitbox("ShoulderAttack Hitbox", t, front, hitSize)),
				HeroSkill(ESkillType.BattleCry, EAnimationType.BattleCry, 0, 5, Hitbox("BattleCry Hitbox", t, new Vector3(0, 1, 0), new Vector3(4, 2, 2))),
				HeroSkill(ESkillType.EarthQuake, EAnimationType.EarthQuake, 0, 8, Hitbox("EarthQuake Hitbox", t, new Vector3(0, 0.5f, 0), new Vector3(6, 1, 2))),
				HeroSkill(ESkillType.BattleFury, EAnimationType.Rage, 0, 10, null),
				HeroSkill(ESkillType.BladeRush, EAnimationType.BladeRush, 0, 8, Hitbox("BladeRush Hitbox", t, front, hitSize)),
				HeroSkill(ESkillType.WhrilWind, EAnimationType.WhrilWind, 0, 8, Hitbox("WhrilWind Hitbox", t, new Vector3(0, 1, 0), new Vector3(4, 2, 2))),
			};
			// Entry 4, Jump Attack, also pushes the hero upward by 12 units.
			hero.m_skillList[4].selfImpulse = new Vector3(0, 12, 0);
			// Earthquake stuns what it hits; Battle Fury raises the hero's own attack and health for a while.
			hero.m_skillList[7].buffs = new[] { HeroBuff(EBuffType.Stun, false, 2, 0, 0, 0) };
			// Battle Fury has no hitbox; its buff is marked isSelfOnly, so it applies to the hero
			// alone.
			hero.m_skillList[8].buffs = new[] { HeroBuff(EBuffType.BattleFury, true, 4, 0.5f, 0.5f, 0.3f) };

			ControllableActorInfo info = hero.m_actorInfo;
			// Each base stat equals index 0 of the matching table below, for example hp 100 =
			// hpList[0]. Change both together to keep level 0 consistent.
			info.hp = 100; info.attack = 40; info.defence = 20; info.stun = 50; info.stamina = 100;
			info.camp = ECamp.Savage;
			info.hpList = HeroTable(100, 30);
			info.attackList = HeroTable(40, 10);
			info.defenceList = HeroTable(20, 20);
			info.stunList = HeroTable(50, 10);
			info.staminaList = HeroTable(100, 20);
			// Rows 0 to 3 are the plain stats, so the skill rows start at index 4 with Heavy
			// Attack.
			hero.m_propertyData = new[]
			{
				HeroProperty(EPropertyType.Hp, ESkillType.Invalid, 0, "Health"),
				HeroProperty(EPropertyType.Attack, ESkillType.Invalid, 0, "Attack"),
				HeroProperty(EPropertyType.Defence, ESkillType.Invalid, 0, "Defence"),
				HeroProperty(EPropertyType.Stamina, ESkillType.Invalid, 0, "Stamina"),
				// The skill page's gamepad cursor maps its five cells to entries 5, 6, 10, 11 and 12: the
				// skills a player can make active (chooseable) sit there.
				HeroProperty(EPropertyType.Skill, ESkillType.HeavyAttack, -1, "Heavy Attack"),
				HeroProperty(EPropertyType.Skill, ESkillType.BattleCry, 0, "Battle Cry"),
				HeroProperty(EPropertyType.Skill, ESkillType.EarthQuake, 0, "Earthquake"),
				HeroProperty(EPropertyType.Skill, ESkillType.JumpAttack, -1, "Jump Attack"),
				HeroProperty(EPropertyType.Skill, ESkillType.ShoulderAttack, -1, "Shoulder Attack"),
				HeroProperty(EPropertyType.Skill, ESkillType.Jump, 0, "Jump"),
				HeroProperty(EPropertyType.Skill, ESkillType.BattleFury, -1, "Battle Fury"),
				HeroProperty(EPropertyType.Skill, ESkillType.BladeRush, -1, "Blade Rush"),
				HeroProperty(EPropertyType.Skill, ESkillType.WhrilWind, -1, "Whirlwind"),
			};
			// The caller keeps this root as the scene's hero prefab. The level pieces builder then
			// adds more components to this same object after it is returned.
			return root;
		}
	}
}
