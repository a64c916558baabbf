// The level's moving and look-only pieces, out of the issue-4 course's way. A lift right of the upper
// platform's end goes from up and right (top y 6.95) down to the platform's height (x -5.5 to -3.5, top
// y 3.95) and back, 8 s a round, with a PlatformerController crate riding it; the hero prefab gets
// ActorOnMovingPlatformSupport and his shadow. The blade trail (MovingEffect's pooled swords and finger
// particle) follows the mouse or a touch. The other pieces stand in a corner right of the course (x 60
// to 80), out of the hero's reach: a ball tilted into a light trigger and a wall, its follower, a
// falling stone with its shadow, texture animators, a mesh emitter, an animation tester and a label.
using System.Linq;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void AddPieces(string levelName)
		{
			SceneManager scene = GameObject.Find("SceneManager").GetComponent<SceneManager>();
			GameObject hero = scene.m_actorPrefabs[0].prefab;
			hero.AddComponent<ActorOnMovingPlatformSupport>();
			GameObject heroShadow = Obj("HeroShadow", hero.transform);
			heroShadow.AddComponent<MeshRenderer>();
			heroShadow.AddComponent<ActorShadow>().m_actor = hero;

			// The lift: a solid top and, above it, the trigger its riders stand in.
			GameObject up = Obj("LiftUp", new Vector3(-2.5f, 6.7f, 0)), down = Obj("LiftDown", new Vector3(-4.5f, 3.7f, 0));
			GameObject lift = Box("Lift", up.transform.position, new Vector3(2, 0.5f, 2), false, "MovingPlatform", GroundLayer);
			BoxCollider riders = lift.AddComponent<BoxCollider>();
			riders.isTrigger = true;
			riders.center = new Vector3(0, 1.5f, 0);
			riders.size = new Vector3(2, 2.5f, 2);
			PlatformMoveAction move = lift.AddComponent<PlatformMoveAction>();
			move.m_activeAtBegin = true;
			move.targetA = up;
			move.targetB = down;
			move.speed = 0.125f;
			lift.AddComponent<PlatformSupportAction>();
			GameObject crate = Obj("LiftCrate");
			StandingBody(crate, 1);
			crate.AddComponent<PlatformerController>().spawnPoint = Obj("LiftCrateSpawn", new Vector3(-2, 7.2f, 0)).transform;

			// The blade trail: two swords facing the camera and a finger particle, pooled.
			GameObject sword = Engine.MakeAsset(new GameObject("ShadowSword"));
			sword.AddComponent<MeshRenderer>();
			sword.AddComponent<LookAtMainCamera>();
			GameObject particle = Engine.MakeAsset(new GameObject("FingerParticle"));
			particle.AddComponent<ParticleEmitter>();
			particle.AddComponent<ParticleRenderer>();
			particle.AddComponent<EmitterOnOff>();
			particle.AddComponent<ParticleScaleModifier>();
			particle.AddComponent<ZForScreenPosition>();
			GamePoolManager pools = GameObject.Find("GamePoolManager").GetComponent<GamePoolManager>();
			pools.m_pools = pools.m_pools.Concat(new[]
			{
				new GamePoolElement { type = EGamePool.ShadowSword, gamePool = new GamePool { torpedoPrefab = sword } },
				new GamePoolElement { type = EGamePool.fingerMovingParticle, gamePool = new GamePool { torpedoPrefab = particle } },
			}).ToArray();
			Obj("MovingEffect").AddComponent<MovingEffect>();

			// The corner: a ball tilted towards a light trigger and a wall.
			Box("CornerFloor", new Vector3(70, -0.5f, 0), new Vector3(20, 1, 10), layer: GroundLayer);
			GameObject ball = Obj("Ball", new Vector3(62, 0.5f, 0));
			ball.AddComponent<SphereCollider>();
			ball.AddComponent<Rigidbody>();
			ball.AddComponent<RollABall>().speed = 500;
			GameObject zone = Box("LightZone", new Vector3(66, 1, 0), new Vector3(1, 2, 2), true);
			zone.AddComponent<Light>();
			zone.AddComponent<TestLightTrigger>();
			zone.AddComponent<TestCollider>();
			Box("TestWall", new Vector3(72, 1, 0), new Vector3(1, 2, 2)).AddComponent<TestCollider>();
			Obj("BallFollower", new Vector3(60, 3, 0)).AddComponent<SmoothFollow2D>().target = ball.transform;

			// A stone falling with its shadow on the ground.
			GameObject stone = Obj("FallingStone", new Vector3(76, 10, 0));
			StandingBody(stone, 1);
			stone.AddComponent<MoveActor>();
			GameObject stoneShadow = Obj("StoneShadow");
			stoneShadow.AddComponent<MeshRenderer>();
			stoneShadow.AddComponent<NormalShadow>().m_obj = stone;

			// Texture animators, a mesh emitter, an animation that calls back and a label.
			foreach (System.Type animator in new[] { typeof(AnimatedTextureExtendedUV), typeof(AnimatedTextureExtendedUVNoBack), typeof(AnimatedTextureExtendedUVTest) })
			{
				GameObject sheet = Obj(animator.Name, new Vector3(64, 5, 0));
				sheet.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "sheet", mainTexture = Tex("sheet", 256, 256) };
				sheet.AddComponent(animator);
			}
			GameObject emitter = Obj("MeshEmitter", new Vector3(68, 5, 0));
			emitter.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh { name = "ember mesh" };
			emitter.AddComponent<MeshFilter>();
			emitter.AddComponent<MeshEmitterBounder>();
			GameObject tester = Obj("AnimationTester", new Vector3(70, 5, 0));
			tester.AddComponent<Animation>().AddClip(AnimClip("Wave", 1f, WrapMode.Once, 0.5f, "PrintFloat", 0, 2.5f), "Wave");
			tester.AddComponent<TestAnimation>();
			Obj("HpBarTester").AddComponent<TestHpBar>();
		}
	}
}
