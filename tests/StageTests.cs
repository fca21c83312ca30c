// Jobs of stage play: loading, moving, shots and charge shots, bombs, enemy bullets and being hit,
// graze, items and counter drops, score, combo, extends and the HUD.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Every test drives the live game through a GameRun built by Play and disposed by its using
	/// declaration, and reads shared static state on GameMaster, STGManager, ScoreManager and
	/// BulletFactory rather than values returned to it.
	/// </summary>
	public class StageTests
	{
		/// <summary>Starts the game, sets what the title's menus set, loads STGLoadScene as the title does and
		/// runs the given frames (70: the shutter is open and the player has risen in and has control).</summary>
		internal static GameRun Play(GameMaster.ePlayerID unit, int frames = 70, GameMaster.eDifficulty difficulty = GameMaster.eDifficulty.Normal,
			int stage = 1, GameMaster.eGameMode mode = GameMaster.eGameMode.Performance)
		{
			var run = new GameRun();
			// The first two frames run before the statics are set, and the statics are set before
			// LoadLevel, so the loading scene reads the chosen unit, stage, difficulty and mode.
			run.Run("wait 2");
			GameMaster.NowStage = stage;
			GameMaster.playerUnitID = unit;
			GameMaster.GameDifficulty = difficulty;
			GameMaster.GameMode = mode;
			Application.LoadLevel("STGLoadScene");
			run.Run("wait " + frames);
			return run;
		}

		static readonly Vector2 Up = new Vector2(0f, 1f);
		/// <summary>
		/// Both helpers look the player up by tag on every call, so they fail once the player
		/// object has been destroyed.
		/// </summary>
		static BasePlayerUnit Unit() { return GameObject.FindWithTag("Player").GetComponent<BasePlayerUnit>(); }
		static Vector3 At() { return GameObject.FindWithTag("Player").transform.position; }
		/// <summary>
		/// Only objects active in the hierarchy count, and an object holding several T components
		/// gives each of them.
		/// </summary>
		internal static T[] Active<T>() where T : Component { return Host.AllObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray(); }
		/// <summary>
		/// A sound counts as playing when a live AudioController object carries that name; the clip
		/// itself is not checked.
		/// </summary>
		internal static bool Playing(string sound) { return Active<AudioController>().Any(a => a.name == sound); }

		/// <summary>Runs frames and gives the distinct live objects holding T seen in them.</summary>
		static List<T> Seen<T>(GameRun run, int frames) where T : Component
		{
			var seen = new List<T>();
			for (int i = 0; i < frames; i++)
			{
				run.Run("wait 1");
				// The Contains check keeps each component once, so a pooled object that is reused
				// within the window is still counted a single time.
				seen.AddRange(Active<T>().Where(t => !seen.Contains(t)));
			}
			return seen;
		}

		/// <summary>Runs frames until the live enemy holding T satisfies the condition.</summary>
		static T Await<T>(GameRun run, System.Func<T, bool> ready, int frames = 900) where T : Component
		{
			for (int i = 0; i < frames; i++)
			{
				// The condition is checked before each frame, so an enemy that is already ready
				// returns without advancing the game.
				var e = Active<T>().FirstOrDefault(ready);
				if (e != null) return e;
				run.Run("wait 1");
			}
			// If no live T meets the condition within the frame budget, the test fails with the
			// type's name.
			throw new Xunit.Sdk.XunitException(typeof(T).Name + " never came");
		}

		/// <summary>Fires one enemy bullet through the game's BulletFactory.</summary>
		internal static ShotA Fire(Vector2 from, float speed, float angle, ShotA.SDType aim = ShotA.SDType.ABSOLUTE)
		{
			var shot = BulletFactory.CreateShotA(from, BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.RED);
			shot.SetFirstShotData(speed, angle, 0f, 0f, null, aim);
			shot.FireShot();
			return shot;
		}

		[Fact]
		public void Loading_FillsThePoolsLoadsStage1_ThePlayerRisesInAndTheShutterOpensInput()
		{
			using var run = Play(GameMaster.ePlayerID.Marisa, 1);
			// Play ran only one frame here, so this waits up to ten more for the player to spawn
			// before the pools are checked.
			for (int i = 0; i < 10 && GameObject.FindWithTag("Player") == null; i++) run.Run("wait 1");

			Assert.Equal(1000, BulletFactory.ShotAList.Count);
			Assert.Equal(500, GameRun.Count<ItemController>());
			Assert.Equal(448, GameRun.Count<MyTextureAnimation>());
			Assert.Equal(128, GameRun.Count<CounterGenerator>());
			Assert.Equal(96, GameRun.Count<FamiliarEnemy>());
			Assert.Equal(64, GameRun.Count<GlazeEffectController>());
			Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent<Stage1>());
			Assert.IsType<PlayerUnitTypeB_2>(Unit());
			// The player starts at y -6.3 and is expected at -3.8 after 65 more frames, and
			// movement stays off until then.
			Assert.Equal(-6.3f, At().y, 3);
			Assert.False(STGManager.PlayerMoveEnabled);

			run.Run("wait 65");
			Assert.Equal(-3.8f, At().y, 3);
			Assert.True(STGManager.PlayerFireEnabled && STGManager.PlayerMoveEnabled && STGManager.PauseEnable);
			Assert.Equal(0f, GameRun.Named("RightShutter").transform.localPosition.x, 3);
			Assert.Equal(0f, GameRun.Named("ForeGroundBlackMask").GetComponent<SpriteRenderer>().color.a, 3);
			Assert.Equal(GameMaster.effectOption.BossDistortion, GameRun.Named("DistortionCamera").activeSelf);
			Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
			Assert.Equal(0, GameRun.Count<SceneLoader>());
			Assert.Equal(1, GameRun.Logged("STG Loading complete"));
			GameRun.NoExceptions();
		}

		[Fact]
		public void Moving_ArrowsMoveWithinTheField_SlowShowsTheCentre_TheSpriteBanksAndTheCameraFollows()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu);
			var sprite = GameObject.FindWithTag("Player").GetComponentInChildren<PlayerSpriteAnimator>();
			var centre = GameObject.FindWithTag("Player").GetComponentInChildren<PlayerCenterController>().CenterSRer;
			run.Run("axis MoveHorizontal -1 30");
			// Speed 6 times 0.5 for the 30 frames gives x -3, and the sprite faces left at a y
			// angle of 180.
			Assert.Equal(-6f * 0.5f, At().x, 2);
			Assert.Equal(180f, sprite.transform.localEulerAngles.y, 1);
			// The camera follows at a quarter of the player's x, so x -3 puts it at -0.75.
			Assert.Equal(At().x * 0.25f, GameRun.Named("MainCamera").transform.localPosition.x, 3);

			run.Run("axis MoveHorizontal -1 30", "axis MoveVertical -1 60");
			// The extra 30 and 60 frames would carry the player past the edges, so the position is
			// expected to be clamped exactly to the left and bottom field.
			Assert.Equal((STGManager.myLeftField, STGManager.myBottomField), (At().x, At().y));

			run.Run("down Slow", "axis MoveHorizontal 1 30");
			// With Slow held the speed is 2.5, so 30 frames from the left edge add 1.25.
			Assert.Equal(STGManager.myLeftField + 2.5f * 0.5f, At().x, 2);
			Assert.Equal(1f, centre.color.a);
			Assert.Equal(0f, sprite.transform.localEulerAngles.y, 1);
			run.Run("up Slow", "wait 20");
			// The centre marker is fully opaque only while Slow is held and fades within 20 frames
			// of release.
			Assert.True(centre.color.a <= 0f);
			GameRun.NoExceptions();
		}

		[Fact]
		public void ReimuShots_BurstOfThree_ChargeThrowsBoomerangsForMP_AHitDamagesAndGivesMP_NoMPNoThrow()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu);
			run.Run("press Shot");
			var shots = Seen<PlayerShot1>(run, 40);
			Assert.Equal(3, shots.Count);
			Assert.All(shots, s => Assert.Equal("ReimuShot0(Clone)", s.name));

			var unit = Unit();
			// The charge is half-built after 35 frames held and set after 45; releasing then costs
			// 0.3 MP (4.3 to 4.0) and throws three boomerangs.
			run.Run("down Shot", "wait 35");
			Assert.True(Playing("ChargeHalf"));
			run.Run("wait 10");
			Assert.True(Playing("ChargeSet"));
			Assert.Equal(4.3f, unit.MP, 3);
			run.Run("up Shot", "wait 1");
			Assert.Equal(4.0f, unit.MP, 3);
			Assert.Equal(3, Active<BoomerangController>().Length);

			var enemy = Await<DownUpper_s1>(run, e => e.transform.position.y < 2f);
			run.Run("wait 30");
			float mp = unit.MP;
			run.Run("press Shot", "wait 12");
			Assert.Equal(2000, enemy.GetHP());
			// One burst hit takes the enemy to 2000 HP and gains exactly 0.01 MP.
			Assert.Equal(mp + 0.01f, unit.MP, 4);

			run.Run("wait 60");
			// A total of 0.2 MP is below the 0.3 charge cost, so the charge never sets, nothing is
			// thrown and the MP stays unchanged.
			unit.iMP = 0;
			unit.fMP = 0.2f;
			run.Run("hold Shot 45");
			Assert.False(Playing("ChargeSet"));
			Assert.Empty(Seen<BoomerangController>(run, 1));
			Assert.Equal(0.2f, unit.MP, 4);
			GameRun.NoExceptions();
		}
			[Fact]
		public void MarisaShots_BurstOfTwo_ChargeFiresAPiercingShotForMP_ThatHitsEachEnemyOnce()
		{
			using var run = Play(GameMaster.ePlayerID.Marisa);
			run.Run("press Shot");
			var shots = Seen<MyShot1>(run, 40);
			Assert.Equal(2, shots.Count);
			Assert.All(shots, s => Assert.Equal("MarisaShot0(Clone)", s.name));

			var enemy = Await<DownUpper_s1>(run, e => e.transform.position.y < 1.2f);
			var unit = Unit();
			// Moving aside while Shot is held keeps the enemy untouched at 3000 until the charge
			// shot is released.
			run.Run("axis MoveHorizontal 1 20", "down Shot", "wait 45", "axis MoveHorizontal -1 20");
			Assert.True(Playing("ChargeSet"));
			Assert.Equal(3000, enemy.GetHP());
			float mp = unit.MP;
			run.Run("up Shot");
			var pierce = Seen<MyShot2>(run, 10);
			Assert.StartsWith("MarisaChargeShot", Assert.Single(pierce).name);
			Assert.Equal(mp - 0.3f, unit.MP, 3);
			// The piercing shot takes 1000 HP once (3000 to 2000) and does not hit the same enemy
			// again as it passes through.
			Assert.Equal(2000, enemy.GetHP());
			GameRun.NoExceptions();
		}

		[Fact]
		public void ReimuBomb_SpendsAnMP_ClearsBullets_SlashesEnemiesAround_Invincible_RefusedWhileRunningOrWithoutMP()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu);
			var enemy = Await<DownUpper_s1>(run, e => e.transform.position.y < 1.5f);
			// Moving up brings the player within the slash's reach of the waiting enemy.
			run.Run("axis MoveVertical 1 20");
			var unit = Unit();
			// A slow bullet far from the player stays live until the bomb clears it.
			var bullet = Fire(new Vector2(4f, 4f), 1f, 180f);
			run.Run("wait 2", "press Bomb");
			Assert.Equal(3, unit.iMP);
			Assert.Single(Active<CutIn_Sprite_Controller>());
			run.Run("wait 20", "press Bomb", "wait 20");
			// The second press comes while the bomb is running, so iMP stays at 3.
			Assert.Equal(3, unit.iMP);
			Assert.False(bullet.gameObject.activeSelf);
			Assert.True(enemy == null || !enemy.gameObject.activeInHierarchy);

			int lives = unit.iHP;
			// Aimed at the player from one unit away, this bullet would hit, so unchanged lives
			// show the bomb's invincibility.
			Fire((Vector2)At() + Up, 6f, 0f, ShotA.SDType.PLAYER);
			run.Run("wait 20");
			Assert.Equal(lives, unit.iHP);

			run.Run("wait 60");
			unit.iMP = 0;
			// With no MP left, the press starts no bomb and shows no cut-in.
			run.Run("press Bomb", "wait 2");
			Assert.Equal(0, unit.iMP);
			Assert.Empty(Active<CutIn_Sprite_Controller>());
			GameRun.NoExceptions();
		}

		[Fact]
		public void MarisaBomb_SpendsAnMP_SlowsThePlayer_ItsThunderColumnDestroysWhatIsAbove_RefusedWhileRunning()
		{
			using var run = Play(GameMaster.ePlayerID.Marisa);
			var enemy = Await<DownUpper_s1>(run, e => e.transform.position.y < 1.5f);
			var unit = Unit();
			run.Run("press Bomb", "wait 10");
			Assert.Equal(3, unit.iMP);
			// The player moves at 6 times 0.8, that is 4.8, while the bomb runs and returns to 6
			// once it ends.
			Assert.Equal(6f * 0.8f, unit.Speed, 3);
			run.Run("press Bomb", "wait 40");
			Assert.Equal(3, unit.iMP);
			Assert.True(enemy == null || !enemy.gameObject.activeInHierarchy);
			run.Run("wait 60");
			Assert.Equal(6f, unit.Speed, 3);
			GameRun.NoExceptions();
		}

		[Fact]
		public void EnemyBullets_FlyRunTheirTasksAndLeave_AHitCostsALifeWithKnockBack_TheLastOneEndsInPlayerIsDead()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu, 200);
			var shot = BulletFactory.CreateShotA(new Vector2(-4f, 4f), BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.BLUE);
			shot.SetFirstShotData(3f, 0f, 0f);
			// In the first 30 frames the knife moves right by 3 times 0.5, from x -4 to -2.5; the
			// task set here then carries it out of play and back into the pool.
			shot.SetShotData(0.5f, 6f, 90f, 0f);
			shot.FireShot();
			run.Run("wait 30");
			Assert.Equal(-2.5f, shot.transform.position.x, 1);
			run.Run("wait 30");
			Assert.True(shot.SleepingInPool && !shot.gameObject.activeSelf);

			var unit = Unit();
			var at = At();
			var hit = Fire((Vector2)at + Up * 1.5f, 6f, 0f, ShotA.SDType.PLAYER);
			run.Run("wait 30");
			// The hit takes lives from 2 to 1; the knock-back then moves the player more than a
			// unit, and a second bullet within 20 frames costs nothing.
			Assert.Equal(1, unit.iHP);
			Assert.True(Playing("PlayerDamage"));
			Assert.False(hit.gameObject.activeSelf);
			run.Run("wait 20");
			Assert.True((At() - at).magnitude > 1f);
			Fire((Vector2)At() + Up, 6f, 0f, ShotA.SDType.PLAYER);
			run.Run("wait 20");
			Assert.Equal(1, unit.iHP);

			run.Run("wait 120");
			Fire((Vector2)At() + Up, 6f, 0f, ShotA.SDType.PLAYER);
			run.Run("wait 160");
			// After the invulnerable time a fresh hit takes the last life, and a hit at zero
			// removes the player and plays PlayerDead.
			Assert.Equal(0, unit.iHP);
			Fire((Vector2)At() + Up, 6f, 0f, ShotA.SDType.PLAYER);
			run.Run("wait 20");
			Assert.Null(GameObject.FindWithTag("Player"));
			Assert.True(Playing("PlayerDead"));
			Assert.False(STGManager.IsPausing);
			run.Run("wait 35");
			// The game pauses some frames after death, and the pause sets timeScale to 0.
			for (int i = 0; i < 20 && !STGManager.IsPausing; i++) run.Run("wait 1");
			Assert.True(STGManager.IsPausing);
			Assert.Equal(0f, Time.timeScale);
			GameRun.NoExceptions();
		}

		[Fact]
		public void Graze_ABulletPassingTheGrazeCircleRaisesGlazeRateOnce_ShowsASpark_RaisesTheShotLevel_ThenDecays()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu, 200);
			var unit = Unit();
			// The bullet passes 0.4 above the player, inside the graze circle but missing, and the
			// loop stops on the frame it is first marked grazed.
			var shot = Fire((Vector2)At() + new Vector2(-2f, 0.4f), 6f, 0f);
			for (int i = 0; i < 30 && !shot.IsGlazed; i++) run.Run("wait 1");
			Assert.Equal(0.6f, unit.GlazeRate, 1);
			Assert.Single(Active<GlazeEffectController>());
			// The gauge shows the rate in thousandths, so a rate of 0.6 reads 600.
			Assert.Equal((int)(1000 * unit.GlazeRate), GameRun.Named("GlazeGauge").GetComponent<EnergyBar>().valueCurrent);
			run.Run("press Shot");
			// A raised graze rate upgrades the next burst to the level-one shot.
			Assert.Equal("ReimuShot1(Clone)", Seen<PlayerShot1>(run, 1).Single().name);
			float rate = unit.GlazeRate;
			run.Run("wait 30");
			// The rate falls by 0.5 over 30 frames and stops at 0, while iHP 2 shows that the
			// graze cost no life.
			Assert.Equal(rate - 0.5f, unit.GlazeRate, 2);
			Assert.Equal(2, unit.iHP);
			run.Run("wait 30");
			Assert.Equal(0f, unit.GlazeRate);
			GameRun.NoExceptions();
		}

		[Fact]
		public void Items_AShotDownEnemyLeavesACounter_ItsItemsRiseFallAndComeToThePlayer_BigItemsAddALifeOrMP()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu);
			var enemy = Await<DownUpper_s1>(run, e => e.transform.position.y < 1.2f);
			var unit = Unit();
			run.Run("press Shot", "wait 30");
			Assert.Single(Active<CounterGenerator>());
			var first = Await<ItemController>(run, i => true);
			float y = first.transform.position.y;
			var items = Seen<ItemController>(run, 10);
			// Dropped items first rise, and the counter stops making items within 40 frames.
			Assert.True(first.transform.position.y > y);
			items.AddRange(Seen<ItemController>(run, 30).Except(items));
			Assert.Empty(Active<CounterGenerator>());
			run.Run("wait 240");
			Assert.All(items, i => Assert.False(i.gameObject.activeSelf));
			// After 240 frames every item has reached the player, and each one added 1 to fHP.
			Assert.Equal(items.Count, unit.fHP);

			int lives = unit.iHP;
			Fire((Vector2)At() + Up, 6f, 0f, ShotA.SDType.PLAYER);
			run.Run("wait 20");
			Assert.Equal(lives - 1, unit.iHP);
			ItemFactory.CreateBigItem((Vector2)At() + Up, ItemFactory.eBigItemType.HP);
			ItemFactory.CreateBigItem((Vector2)At() + Up, ItemFactory.eBigItemType.BG);
			float mp = unit.MP;
			run.Run("wait 120");
			// The HP big item restores the lost life, and the BG big item adds one MP capped at 5,
			// so 4.6 becomes 5.
			Assert.Equal(lives, unit.iHP);
			Assert.Equal(System.Math.Min(mp + 1f, 5f), unit.MP, 3);
			Assert.Empty(Active<BigItemController>());
			GameRun.NoExceptions();
		}

		[Fact]
		public void Score_KillsInAChainMultiplyAtItsEnd_PassingAnExtendAddsALifeAndAnIcon_TheHUDFollows()
		{
			using var run = Play(GameMaster.ePlayerID.Marisa);
			GameMaster.gameConfig.IsInvincible = true;   // the config's invincibility: enemy fire plays no part here
			// The Wyvern is waited for near the centre so that Marisa's thunder column, which
			// strikes what is above the player, reaches it.
			Await<Wyvern_SideToDown_s1>(run, w => Mathf.Abs(w.transform.position.x) < 1.6f);
			var unit = Unit();
			run.Run("press Bomb", "wait 70");
			Assert.Empty(Active<LesserEnemy>());
			Assert.Equal("6", GameRun.Named("Leverage").GetComponent<TextMesh>().text);
			run.Run("wait 60");
			// The chain's multiplier applies when the chain ends: 8000 base times 6 gives 48000.
			Assert.Equal(8000 * 6, ScoreManager.CurrentScore);
			Assert.Equal("48000", GameRun.Named("CurrentScore").GetComponent<TextMesh>().text);
			// Passing the first extend raises both MaxHP and iHP by one, adds an icon, and moves
			// NextExtend on to 50000.
			Assert.Equal((4, 3), (unit.MaxHP, unit.iHP));
			var icons = Active<HPIconController>();
			Assert.Equal(4, icons.Length);
			Assert.Equal(unit.iHP + 1, icons.Count(i => i.GetComponentInChildren<SpriteRenderer>().enabled));
			Assert.Equal("50000", GameRun.Named("NextExtend").GetComponent<TextMesh>().text);
			// The MP gauge shows MP as a share of 5 in ten-thousandths, so 4 MP reads 8000.
			Assert.Equal((int)(unit.MP / 5f * 10000), GameRun.Named("MPGauge").GetComponent<EnergyBar>().valueCurrent);
			// A kill worth zero still scales up both score readouts for a frame.
			ScoreManager.EnemyDestroy(null, 0);   // a kill pops the readouts
			run.Run("wait 1");
			Assert.True(GameRun.Named("BaseScore").transform.localScale.x > 1f && GameRun.Named("MultipliedScore").transform.localScale.x > 1f);
			GameRun.NoExceptions();
		}

		[Fact]
		public void BulletPool_ADeleteBeforeABulletIsLiveWaitsForIt_ThePoolExtendsPastItsSize_AlsoInsideABulletsOwnUpdate()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu, 10);
			var shot = BulletFactory.CreateShotA(new Vector2(0f, 4f), BulletFactory.ShotAType.ARROW, ShotAInfo.Color.GREEN);
			shot.SetFirstShotData(1f, 0f, 0f, null, null, ShotA.SDType.ABSOLUTE, true);
			shot.FireShot();
			// A delete issued before the bullet is live is deferred, so the bullet is still out
			// after 5 frames and in the pool after 20.
			shot.DeleteBullet(true);
			run.Run("wait 5");
			Assert.True(shot.gameObject.activeSelf && !shot.SleepingInPool);
			run.Run("wait 15");
			Assert.True(!shot.gameObject.activeSelf && shot.SleepingInPool);

			for (int i = 0; i < 1001; i++) Fire(new Vector2(0f, 4f), 1f, 90f);
			// The 1001st bullet extends the pool by one and logs the extension once.
			Assert.Equal(1001, BulletFactory.ShotAList.Count);
			Assert.Equal(1, GameRun.Logged("ShotA Pool Extend 1001"));

			// A bullet that fires kunai from its own update takes them from the full pool mid-pass.
			var parent = BulletFactory.CreateShotA(new Vector2(0f, 3f), BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.RED);
			parent.SetFirstShotData(1f, 90f, 0f, 0f, null, ShotA.SDType.ABSOLUTE, true, false, null);
			parent.SetUniqueAction(new TrueBoss_Case3_U.UniqueSudare(90, ShotAInfo.Color.BLUE));
			parent.FireShot();
			// With all 1001 bullets still live, the parent takes slot 1001 and its first kunai
			// extends the pool to 1003 during the parent's own update.
			run.Run("wait 30");
			Assert.Equal(1, GameRun.Logged("ShotA Pool Extend 1003"));
			var kunai = BulletFactory.ShotAList[1002].transform;
			var from = kunai.position;
			run.Run("wait 2");
			// The kunai created mid-pass is active and moving two frames later.
			Assert.True(kunai.gameObject.activeSelf && kunai.position != from);
			GameRun.NoExceptions();
		}

		[Fact]
		public void ParticlePool_AFullPoolGrowsWithItsOwnEffect()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu, 10);
			foreach (var e in new[] { ParticleFactory.e_Particle.ENEMY_CIRCLE_EXPLOSION, ParticleFactory.e_Particle.MAGIC_CIRCLE_EXPLOSION, ParticleFactory.e_Particle.BIG_FAILY_EXPLOSION })
				for (int i = 0; i < 129; i++)
					Assert.StartsWith(e.ToString(), ParticleFactory.CreateParticle(e, Vector3.zero).name);
			Assert.True(GameRun.Logged("Particle Pool Extend 3") > 0);
			GameRun.NoExceptions();
		}

		[Fact]
		public void Collision_ABulletThatPassesThePlayerWithinOneFrameStillHits()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu, 200);
			int lives = Unit().iHP;
			// At speed 120 the bullet crosses the player between frames, yet a hit is still
			// counted within 3 frames.
			Fire((Vector2)At() + new Vector2(-1f, 0f), 120f, 0f);
			run.Run("wait 3");
			Assert.Equal(lives - 1, Unit().iHP);
			GameRun.NoExceptions();
		}

		[Fact]
		public void MPRules_AChargeShotBorrowsAWholeMP_GainsStopAtMaxMP()
		{
			using var run = Play(GameMaster.ePlayerID.Marisa);
			var unit = Unit();
			unit.iMP = 1;
			unit.fMP = 0.1f;
			run.Run("hold Shot 45", "wait 1");
			Assert.Equal(0, unit.iMP);
			// A charge with 1.1 MP takes a whole MP from iMP and leaves 1.1 minus 0.3, that is iMP
			// 0 and fMP 0.8.
			Assert.Equal(0.8f, unit.fMP, 4);
			unit.gameObject.SendMessage("AddMPf", 9f);
			// Adding 9 MP stops at the cap: iMP 5 and fMP 0.
			Assert.Equal((5, 0f), (unit.iMP, unit.fMP));
			GameRun.NoExceptions();
		}

		[Fact]
		public void ScoreRules_OneGainPastTwoThresholdsExtendsTwice_TheMultiplierStopsAt99()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu, 10);
			STGManager.EnemyDestroy(null, 60000);
			run.Run("wait 40");
			var unit = Unit();
			// A single 60000 gain passes both 50000 and the next threshold, so MaxHP and iHP each
			// rise by two and NextExtend shows 100000.
			Assert.Equal((60000, 5, 4), (ScoreManager.CurrentScore, unit.MaxHP, unit.iHP));
			Assert.Equal(5, Active<HPIconController>().Length);
			Assert.Equal("100000", GameRun.Named("NextExtend").GetComponent<TextMesh>().text);
			for (int i = 0; i < 120; i++) STGManager.EnemyDestroy(null, 0);
			// After 120 kills the multiplier holds at 99.
			Assert.Equal(99, ScoreManager.PointLeverage);
			GameRun.NoExceptions();
		}
	}
}
