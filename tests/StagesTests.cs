// Jobs of stages 2-5 and the debug stage (each timeline on StageTime, up to where its boss would come) and of
// the lesser enemies (spawn from a poster or generator, move, fire, shot down for score, a combo step and a
// counter or item; leave the field and are removed).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Runs each stage on its StageTime, checking music, enemy posters and scenery changes at set
	/// times. It also shoots down lesser enemies through their own ApplyDamage to check score,
	/// combo, counters and items.
	/// </summary>
	public class StagesTests
	{
		/// <summary>Starts the stage as the title does, with the extra option of endless life set (as its menu
		/// sets it), so the player outlasts a long run.</summary>
		static GameRun Stage(int stage, GameMaster.eDifficulty difficulty = GameMaster.eDifficulty.Normal)
		{
			var run = StageTests.Play(GameMaster.ePlayerID.Reimu, 1, difficulty, stage);
			while (GameObject.FindWithTag("StageObjects") == null) run.Run("wait 1");
			GameMaster.gameConfig.InfinityLife = true;
			return run;
		}

		/// <summary>
		/// Stops on the first frame with StageTime at or past time, so checks can land up to a
		/// frame late.
		/// </summary>
		static void To(GameRun run, float time) { while (BaseStageManager.StageTime < time) run.Run("wait 1"); }
		/// <summary>
		/// Transform.Find searches the stage object's direct children, inactive ones included, so a
		/// hidden scene part can be checked too.
		/// </summary>
		static GameObject Part(string name) { return GameObject.FindWithTag("StageObjects").transform.Find(name).gameObject; }
		/// <summary>
		/// Only instantiated copies count, found by their "(Clone)" name, and only while they are
		/// active in the hierarchy.
		/// </summary>
		static GameObject[] Live(string name) { return Host.AllObjects().Where(o => o.activeInHierarchy && o.name == name + "(Clone)").ToArray(); }

		/// <summary>Runs the stage through each poster's release time z: its enemy is not there just before and
		/// stands at the poster's x, y just after.</summary>
		static void Releases(GameRun run, params (string name, float x, float y, float z)[] posts)
		{
			// For ("FlyTank", 0, 6, 12): no FlyTank clone exists at 11.95 s, and exactly one
			// stands within 0.5 of (0, 6) at 12.02 s. A second clone of the same name fails the
			// Single check.
			foreach (var (name, x, y, z) in posts)
			{
				To(run, z - 0.05f);
				Assert.Empty(Live(name));
				To(run, z + 0.02f);
				var e = Assert.Single(Live(name));
				Assert.True(Vector2.Distance(e.transform.position, new Vector2(x, y)) < 0.5f, name + " at " + e.transform.position);
			}
		}

		[Fact]
		public void Stage2_MusicAndPosters_At120TheFogSwapsTheLakeForTheGate_RunsToWhereMeirinWouldCome()
		{
			using var run = Stage(2);
			To(run, 0.1f);
			Assert.True(StageTests.Playing("2-Way"));
			Releases(run, ("Storm_DowntoUp", -2f, 6f, 3f), ("Thunder_DownUp", 2f, 6f, 6f), ("CircleDownUp", -3f, 6f, 9f), ("FlyTank", 0f, 6f, 12f));
			// Fog and dust are fetched before the change, so the same objects are followed through
			// it.
			var fog = Part("SlideMainCamera").GetComponent<GlobalFog>();
			var dust = Part("LakeScene").transform.Find("LakeDustStorm").GetComponent<ParticleEmitter>();
			To(run, 119.9f);
			// Just before 120 s the lake and its dust are on and the gate is off.
			Assert.True(Part("LakeScene").activeSelf && dust.emit && !Part("GateScene").activeSelf);
			To(run, 121.5f);
			// Mid-change, the fog starts at 1 with a density in between.
			Assert.Equal(1f, fog.startDistance, 3);
			Assert.InRange(fog.globalDensity, 0.03f, 0.3f);
			To(run, 123.1f);
			// By 123.1 s the lake and its dust are gone and the gate is up.
			Assert.False(dust.emit || Part("LakeScene").activeSelf);
			Assert.True(Part("GateScene").activeSelf);
			To(run, 125.2f);
			// By 125.2 s the fog has settled at 8 and 0.09, and the camera has turned.
			Assert.Equal((8f, 0.09f), (fog.startDistance, fog.globalDensity));
			Assert.NotEqual(Quaternion.identity, Part("SlideMainCamera").transform.localRotation);
			// The rest of the timeline, up to the boss's time, must run without exceptions.
			To(run, 149.9f);
			GameRun.NoExceptions();
		}

		[Fact]
		public void Stage3_MusicAndPosters_ThePassageScrollsAndWrapsEvery20_RunsToWherePatchouliWouldCome()
		{
			using var run = Stage(3);
			var passage = Part("Passageway").transform;
			To(run, 2f);
			Assert.True(StageTests.Playing("3-Way"));
			// The passage moves from about -10 at 2 s to about -7.5 at 13.5 s.
			Assert.InRange(passage.position.z, -10.2f, -9.9f);
			Releases(run, ("Heavy", -6f, 3f, 3f), ("Wage", 0f, 6f, 6f), ("WideSniper", 6f, 3f, 9f), ("HardWing", -6f, 3f, 12f));
			To(run, 13.5f);
			Assert.InRange(passage.position.z, -7.7f, -7.4f);
			// The shelf walls keep 106 units ahead of the passage while still hidden.
			Assert.Equal(passage.position.z + 106f, Part("ShelfWalls").transform.position.z, 3);
			Assert.False(Part("ShelfWalls").activeSelf);
			To(run, 69.9f);
			Assert.True(Part("Passageway").activeSelf);
			GameRun.NoExceptions();
		}

		[Fact]
		public void Stage4_MusicAtOneSecondAndPosters_TheShaftDescentLoops_At90TheFogSwapsInTheCorridorAndRoom_RunsToWhereRemiliaWouldCome()
		{
			using var run = Stage(4);
			var stage = GameObject.FindWithTag("StageObjects").GetComponent<Stage4>();
			var camera = Part("MainCamera").transform;
			To(run, 0.9f);
			// The music starts between 0.9 and 1.1 s, not at 0.
			Assert.False(StageTests.Playing("4-Way"));
			To(run, 1.1f);
			Assert.True(StageTests.Playing("4-Way"));
			Releases(run, ("FlyUpper_s4", -4f, -6f, 3f), ("Storm_s4", 2f, 6f, 5f), ("Thunder_s4", -2f, 6f, 7f), ("Wyvern_s4", -6f, 1f, 9f),
				("CallWing_s4", -5f, -6f, 11f), ("DownFox_s4", 0f, 6f, 13f), ("LastStrong_s4", 0f, 6f, 15f), ("SideWage_s4", 6f, 4f, 17f));
			To(run, 89.9f);
			// Near 90 s the camera is still in the shaft and turned about its y axis, with the
			// descent shown and the corridor hidden.
			Assert.InRange(camera.position.y, 25f, 45f);
			Assert.NotEqual(0f, camera.eulerAngles.y);
			Assert.True(Part("DownWay").activeSelf && !Part("RemiWay").activeSelf);
			var fog = Part("SlideMainCamera").GetComponent<GlobalFog>();
			To(run, 92f);
			Assert.InRange(fog.startDistance, 1f, 24f);
			Assert.InRange(fog.globalDensity, 0.1f, 0.8f);
			To(run, 95.05f);
			Assert.True(!Part("DownWay").activeSelf && Part("RemiWay").activeSelf && !Part("RemiRoom").activeSelf);
			Assert.InRange(camera.position.z, -2f, -1.6f);
			Assert.Equal(new Vector3(0f, -27.5f), new Vector3(camera.position.x, camera.position.y));
			Assert.Equal(45f, camera.eulerAngles.x, 2);
			// Steps while the camera's z does not fall and stops on the first frame it drops back.
			for (float z = camera.position.z; camera.position.z >= z; run.Run("wait 1")) z = camera.position.z;
			Assert.True(camera.position.z < 5f && Part("RemiRoom").activeSelf);
			Assert.InRange(BaseStageManager.StageTime, 115f, 116f);
			while (camera.position.z < 187.9f && BaseStageManager.StageTime < 300f) run.Run("wait 1");
			Assert.InRange(BaseStageManager.StageTime, 180f, 220f);
			Assert.InRange(stage.RemiWaySpeed, 1f, 4f);
			Assert.True(Part("RemiWay").activeSelf);
			GameRun.NoExceptions();
		}

		[Fact]
		public void Stage5_MusicAtOneSecondAndPosters_ThePathWraps166Times_ThenTheTowerComesIn_RunsToWhereSakuyaWouldCome()
		{
			using var run = Stage(5);
			var way = Part("TowerWay").transform;
			var towers = Part("TowersObject");
			To(run, 1.1f);
			Assert.True(StageTests.Playing("5-Way"));
			To(run, 1.5f);
			// The path's z is already near -16 at 1.5 s.
			Assert.InRange(way.localPosition.z, -16.5f, -15.9f);
			Releases(run, ("Enemy_0_OneShoot", 0f, 6f, 3f), ("Enemy_1A_Attack", 2f, 7f, 6f), ("Enemy_1A_TestMove", -4f, 6f, 9f), ("Enemy1A_TT", -2f, 6f, 12f));
			To(run, 138.2f);
			// At 138.2 s the towers are hidden; at 138.4 s they are in, 68.2 units ahead of the
			// path.
			Assert.False(towers.activeSelf);
			Assert.InRange(way.localPosition.z, -20f, 0f);
			To(run, 138.4f);
			Assert.True(towers.activeSelf);
			Assert.Equal(way.position.z + 68.2f, towers.transform.position.z, 3);
			To(run, 141f);
			Assert.Equal(30f, Part("MainCamera").transform.eulerAngles.x, 2);
			while (towers.transform.position.z >= 1f) run.Run("wait 1");
			Assert.InRange(BaseStageManager.StageTime, 142f, 146f);
			Assert.True(way.gameObject.activeSelf);
			GameRun.NoExceptions();
		}

		[Fact]
		public void DebugStage_TestEnemiesComeAlongTheirPathAndFire_ItemsSpray_TheTrueBossesCome()
		{
			using var run = Stage(9);
			while (BaseStageManager.StageTime == 0f) run.Run("wait 1");
			Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent<DebugStage>());
			var generator = GameRun.Live<TestEnemyGenerator>();
			// The generator stands at the scene root, not under the stage object.
			Assert.Null(generator.transform.parent);
			GameRun.NoExceptions();

			var first = new List<Vector3>();
			TestEnemy enemy = null;
			bool fired = false;
			for (int i = 0; i < 440; i++)
			{
				// Pool bullets still asleep are listed before the frame, so one awake after it was
				// fired during that frame.
				var idle = BulletFactory.ShotAList.Where(s => s.SleepingInPool).ToList();
				run.Run("wait 1");
				// The first test enemy found is kept and followed for the rest of the loop.
				enemy = enemy ?? Host.AllObjects().Select(o => o.GetComponent<TestEnemy>()).FirstOrDefault(e => e != null);
				if (enemy == null) continue;
				first.Add(enemy.transform.position);
				// A bullet counts as the enemy's only if it woke within 0.01 of the enemy's
				// position.
				fired |= idle.Any(s => !s.SleepingInPool && Vector2.Distance(s.transform.position, enemy.transform.position) < 0.01f);
				// Checked only if a test enemy is out by iteration 30: the item generator is gone
				// and 19 to 21 point items are live.
				if (i == 30)
				{
					Assert.Empty(Live("ItemGenerator"));
					Assert.InRange(StageTests.Active<ItemController>().Count(c => c.ItemType == ItemController.eItemType.Point), 19, 21);
				}
			}
			Assert.True(fired);
			foreach (var node in new[] { new Vector2(-3f, 4f), new Vector2(0f, 2f), new Vector2(3f, 4f) })
				Assert.Contains(first, p => Vector2.Distance(p, node) < 0.05f);
			// The followed enemy ends exactly on the last node of its path.
			Assert.Equal(new Vector3(3f, 4f), first.Last());
			// 100 to 112 test enemies are live at the end.
			Assert.InRange(StageTests.Active<TestEnemy>().Length, 100, 112);
			Assert.Equal((1, 1), (GameRun.Count<TrueFrandle_Boss>(), GameRun.Count<TrueRemilia_Boss>()));   // spawned on its second frame
			GameRun.NoExceptions();
		}

		// ---- lesser enemies ----------------------------------------------------------------------
		/// <summary>What one lesser-enemy class did in a run.</summary>
		sealed class Seen
		{
			/// <summary>
			/// The watched instance is the latest live one until a kill, then the one killed, whose
			/// BaseScore is read later.
			/// </summary>
			public LesserEnemy Enemy;
			/// <summary>
			/// Where the watched instance was when watching began; Moved is the largest distance
			/// from here.
			/// </summary>
			public Vector3 From;
			public float Moved;
			/// <summary>
			/// Shots counts new bullets credited to the class; Score is what the kill's combo
			/// added.
			/// </summary>
			public int Shots, Score;
			public bool Killed, Combo, Counter, Item;
			/// <summary>
			/// Every instance of the class, with the place it was first seen.
			/// </summary>
			public readonly List<(LesserEnemy e, Vector3 from)> All = new List<(LesserEnemy, Vector3)>();
		}

		/// <summary>
		/// A private instance field read by reflection, so the expected score comes from the enemy
		/// itself.
		/// </summary>
		static readonly FieldInfo BaseScore = typeof(LesserEnemy).GetField("BaseScore", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>Runs the stage to the given time, watching its lesser enemies by class: where each came,
		/// how far it moved, the bullets that came out where it stood. Once one has lived 1.5 s, moved and fired
		/// (or lived 4 s), it is shot down by the game's ApplyDamage as a player's shot does it, one kill at a time so
		/// each is its own combo: the next frame shows the combo step and the counter or item at its place;
		/// the combo's end adds its score.</summary>
		static Dictionary<Type, Seen> Hunt(GameRun run, float until, Dictionary<Type, Seen> seen = null)
		{
			seen = seen ?? new Dictionary<Type, Seen>();
			Seen target = null;
			LesserEnemy shot = null;
			Vector3 at = default;
			int frames = 0, score = 0;
			while (BaseStageManager.StageTime < until)
			{
				var idle = BulletFactory.ShotAList.Where(s => s.SleepingInPool).ToList();
				run.Run("wait 1");
				// Only enemies under EnemyParent are watched.
				var live = STGManager.EnemyParent.GetComponentsInChildren<LesserEnemy>();
				foreach (var e in live)
				{
					if (!seen.TryGetValue(e.GetType(), out var s)) seen[e.GetType()] = s = new Seen();
					if (!s.All.Any(a => a.e == e)) s.All.Add((e, e.transform.position));
					// A class's watched instance is replaced when it leaves the hierarchy, unless
					// it was already killed.
					if (!s.Killed && (s.Enemy == null || !s.Enemy.gameObject.activeInHierarchy)) { s.Enemy = e; s.From = e.transform.position; }
					if (s.Enemy == e) s.Moved = Math.Max(s.Moved, Vector2.Distance(s.From, e.transform.position));
				}
				foreach (var bullet in idle.Where(s => !s.SleepingInPool))
				{
					// Each new bullet goes to the nearest live enemy, and only if that enemy is
					// within one unit; farther bullets are credited to no one.
					var by = live.OrderBy(e => Vector2.Distance(e.transform.position, bullet.transform.position)).FirstOrDefault();
					if (by != null && Vector2.Distance(by.transform.position, bullet.transform.position) < 1f) seen[by.GetType()].Shots++;
				}
				// While a kill is followed up, no other enemy is shot.
				if (target != null)
				{
					if (++frames == 1)
					{
						// Still active a frame after the damage means it took none; the target is
						// dropped and can be picked again later.
						if (shot.gameObject.activeInHierarchy) { target = null; continue; }   // invincible yet
						target.Killed = true;
						target.Enemy = shot;
						// A single kill is the first combo step, so the leverage must read exactly
						// 1.
						target.Combo = ScoreManager.PointLeverage == 1;
						// A counter must appear within 0.5 of where the enemy stood when shot.
						target.Counter = StageTests.Active<CounterGenerator>().Any(c => Vector2.Distance(c.transform.position, at) < 0.5f);
						// Any live BigHPItem counts; its position is not checked.
						target.Item = Live("BigHPItem").Length > 0;
					}
					// 45 frames on, the combo has ended: its score has been added and the leverage
					// is back at 0.
					if (frames == 45)
					{
						target.Score = ScoreManager.CurrentScore - score;
						Assert.Equal(0, ScoreManager.PointLeverage);
						target = null;
					}
					continue;
				}
				// Familiars are never shot. Others need 1.5 s of life and 0.5 of movement, plus
				// either one shot or 4 s of life.
				target = seen.Values.FirstOrDefault(s => !s.Killed && !(s.Enemy is FamiliarEnemy) && s.Enemy.gameObject.activeInHierarchy
					&& s.Enemy.getLivingTime() > 1.5f && s.Moved > 0.5f && (s.Shots > 0 || s.Enemy.getLivingTime() > 4f));
				if (target == null) continue;
				frames = 0;
				score = ScoreManager.CurrentScore;
				shot = target.Enemy;
				at = shot.transform.position;
				// The damage far exceeds any enemy's health and is of the player's shot type.
				shot.ApplyDamage(10000000, STGManager.eEDamageType.SHOT1);
			}
			return seen;
		}

		/// <summary>Each class came, moved, fired and, shot down, gave its score, a combo step and its counter.</summary>
		static void Hunted(Dictionary<Type, Seen> seen, params Type[] classes)
		{
			foreach (var t in classes)
			{
				Assert.True(seen.TryGetValue(t, out var s), t.Name + " never came");
				Assert.True(s.Moved > 0.5f && s.Shots > 0, t.Name + " moved " + s.Moved + ", fired " + s.Shots);
				Assert.True(s.Killed && s.Combo && s.Counter, t.Name + " shot down: " + s.Killed + ", combo " + s.Combo + ", counter " + s.Counter);
				// One kill as its own combo must add exactly the killed enemy's BaseScore.
				Assert.Equal((int)BaseScore.GetValue(s.Enemy), s.Score);
			}
		}

		static Dictionary<Type, Seen> HuntStages(GameMaster.eDifficulty difficulty, params (int stage, float until)[] stages)
		{
			var seen = new Dictionary<Type, Seen>();
			foreach (var (stage, until) in stages)
				using (var run = Stage(stage, difficulty))
				{
					// A class seen on more than one stage keeps the record from the last stage
					// run.
					foreach (var kv in Hunt(run, until)) seen[kv.Key] = kv.Value;
					GameRun.NoExceptions();
				}
			return seen;
		}

		[Fact]
		public void NormalFairies_OfStages1_2_4_ComeMoveAndFire_ShotDownGiveScoreAComboStepAndACounter()
		{
			var seen = HuntStages(GameMaster.eDifficulty.Hard, (1, 8f), (2, 16f), (4, 11f));
			Hunted(seen, typeof(DownUpper_s1), typeof(RtoLUpper_s1), typeof(Storm_DowntoUp), typeof(Thunder_DownUp), typeof(CircleDownUp),
				typeof(FlyTank), typeof(FlyUpper_s4), typeof(Storm_s4), typeof(Thunder_s4));
		}

		[Fact]
		public void BigFairies_OfStages1_3_4_ComeMoveAndFire_ShotDownGiveScoreAComboStepAndACounter_StrongFairyDropsHP_HardWingsFamiliarsFire()
		{
			var seen = HuntStages(GameMaster.eDifficulty.Normal, (1, 20f), (3, 15f), (4, 21f));
			Hunted(seen, typeof(Wyvern_SideToDown_s1), typeof(StrongFaily_s1), typeof(Heavy), typeof(Wage), typeof(WideSniper), typeof(HardWing),
				typeof(Wyvern_s4), typeof(CallWing_s4), typeof(DownFox_s4), typeof(LastStrong_s4), typeof(SideWage_s4));
			// The flag only says a BigHPItem was live a frame after the kill.
			Assert.True(seen[typeof(StrongFaily_s1)].Item);
			Assert.False(seen[typeof(Wyvern_s4)].Item);
			var familiars = seen[typeof(EnemyCircle_FamiliarEnemy)];
			// Hunt never shoots familiars, so only their count, firing and movement are checked.
			Assert.True(familiars.All.Count >= 5 && familiars.Shots > 0 && familiars.Moved > 0.5f);
		}

		[Fact]
		public void StrongFairysRings_ComeAtItsDifficultysSpan()
		{
			using var run = Stage(1, GameMaster.eDifficulty.Normal);
			To(run, 15.5f);   // released at 12; the rings start 3 s into its life
			var rings = new HashSet<ShotA>();
			// 180 frames is 3 s, so a ring every 0.6 s gives 5 rings, or 6 when the window catches
			// one at each end.
			for (int f = 0; f < 180; f++)
			{
				run.Run("wait 1");
				// Ring bullets are told apart by speed 4 and angle 30 or 150, and the set keeps
				// each bullet once.
				rings.UnionWith(BulletFactory.ShotAList.Where(s => s.gameObject.activeInHierarchy && s.Speed == 4f && (s.Angle == 30f || s.Angle == 150f)));
			}
			Assert.InRange(rings.Count, 5, 6);   // Normal throws a ring every 0.6 s
			GameRun.NoExceptions();
		}

		[Fact]
		public void Stage5sEnemies_ComeAndMove_TheTestMoverFollowsItsPostersPath_AllButEnemy0Fire_ShotDownGiveScoreAndAComboStep()
		{
			using var run = Stage(5);
			// The test mover, released at (-4, 6) at 9 s, must stand near (-4, 4) by 11.05 s.
			var seen = Hunt(run, 11.05f);
			Assert.True(Vector2.Distance(seen[typeof(Enemy_1A_TestMove)].Enemy.transform.position, new Vector2(-4f, 4f)) < 0.1f);
			// The same dictionary carries on, so kills and counts add up across both calls.
			Hunt(run, 16f, seen);
			Hunted(seen, typeof(Enemy_1A_Attack), typeof(Enemy_1A_TestMove), typeof(Enemy1A_TT));
			var zero = seen[typeof(Enemy_0_OneShoot)];
			Assert.True(zero.Moved > 0.5f && zero.Killed && zero.Combo);
			// Enemy_0 fired nothing and left no counter.
			Assert.Equal((0, false), (zero.Shots, zero.Counter));
			GameRun.NoExceptions();
		}

		[Fact]
		public void Generators_TheStrongFairysHayamawashiPair_Stage3sSaidaisuPairOnPatchouliEnd_SpawnFairiesThatFireAndLeaveTheField()
		{
			using (var run = Stage(1, GameMaster.eDifficulty.Hard))
			{
				var seen = Hunt(run, 19f);
				// The strong fairy's kill by 19 s brings out one left and one right Hayamawashi
				// generator.
				Assert.True(seen[typeof(StrongFaily_s1)].Killed);
				Assert.Equal(2, Live("HayamawashiL").Length + Live("HayamawashiR").Length);
				Hunt(run, 34f, seen);
				Hunted(seen, typeof(LesserFaily));
				var fairies = seen[typeof(LesserFaily)].All;
				// Ten fairies in all: five from near (-6.5, 2) and five from near (6.5, 2).
				Assert.Equal(10, fairies.Count);
				Assert.Equal(5, fairies.Count(f => Vector2.Distance(f.from, new Vector2(-6.5f, 2f)) < 1.1f));
				Assert.Equal(5, fairies.Count(f => Vector2.Distance(f.from, new Vector2(6.5f, 2f)) < 1.1f));
				// By 34 s every fairy's object has been destroyed and both generators are gone.
				Assert.All(fairies, f => Assert.True(f.e == null));
				Assert.Empty(Live("HayamawashiL").Concat(Live("HayamawashiR")));
				GameRun.NoExceptions();
			}
			using (var run = Stage(3, GameMaster.eDifficulty.Hard))
			{
				To(run, 1f);
				GameObject.FindWithTag("StageObjects").SendMessage("PatchouliEnd");   // as the mid-boss's end sends it
				To(run, 2.05f);
				// About a second after the message, one generator stands on each side.
				Assert.Single(Live("SaidaisuGeneratorL"));
				Assert.Single(Live("SaidaisuGeneratorR"));
				var seen = Hunt(run, 16f);
				Hunted(seen, typeof(LesserFaily));
				var fairies = seen[typeof(LesserFaily)].All;
				// Six fairies come from above y 6 on each side, near x 1.6 and x -1.6.
				Assert.Equal(6, fairies.Count(f => Math.Abs(f.from.x - 1.6f) < 0.6f && f.from.y > 6f));
				Assert.Equal(6, fairies.Count(f => Math.Abs(f.from.x + 1.6f) < 0.6f && f.from.y > 6f));
				Assert.All(fairies, f => Assert.True(f.e == null));
				Assert.Empty(Live("SaidaisuGeneratorL").Concat(Live("SaidaisuGeneratorR")));
				GameRun.NoExceptions();
			}
		}
	}
}
