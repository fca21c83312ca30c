// Jobs of stage play: loading, moving, shots and charge shots, bombs, enemy bullets and being hit,
// graze, items and counter drops, score, combo, extends and the HUD.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StageTests
	{
		/// <summary>Starts the game, sets what the title's menus set, loads STGLoadScene as the title does and
		/// runs the given frames (70: the shutter is open and the player has risen in and has control).</summary>
		internal static GameRun Play(GameMaster.ePlayerID unit, int frames = 70, GameMaster.eDifficulty difficulty = GameMaster.eDifficulty.Normal,
			int stage = 1, GameMaster.eGameMode mode = GameMaster.eGameMode.Performance)
		{
			var run = new GameRun();
			run.Run("wait 2");
			GameMaster.NowStage = stage;
			GameMaster.playerUnitID = unit;
			GameMaster.GameDifficulty = difficulty;
			GameMaster.GameMode = mode;
			Application.LoadLevel("STGLoadScene");
			run.Run("wait " + frames);
			return run;
		}

		static GameObject Named(string name) { return Host.AllObjects().First(o => o.name == name); }
		static BasePlayerUnit Unit() { return GameObject.FindWithTag("Player").GetComponent<BasePlayerUnit>(); }
		static Vector3 At() { return GameObject.FindWithTag("Player").transform.position; }
		internal static T[] Active<T>() where T : Component { return Host.AllObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray(); }
		internal static bool Playing(string sound) { return Active<AudioController>().Any(a => a.name == sound); }

		/// <summary>Runs frames and gives the distinct live objects holding T seen in them.</summary>
		static List<T> Seen<T>(GameRun run, int frames) where T : Component
		{
			var seen = new List<T>();
			for (int i = 0; i < frames; i++)
			{
				run.Run("wait 1");
				seen.AddRange(Active<T>().Where(t => !seen.Contains(t)));
			}
			return seen;
		}

		/// <summary>Runs frames until the live enemy holding T satisfies the condition.</summary>
		static T Await<T>(GameRun run, System.Func<T, bool> ready, int frames = 900) where T : Component
		{
			for (int i = 0; i < frames; i++)
			{
				var e = Active<T>().FirstOrDefault(ready);
				if (e != null) return e;
				run.Run("wait 1");
			}
			throw new Xunit.Sdk.XunitException(typeof(T).Name + " never came");
		}

		/// <summary>Fires one enemy bullet through the game's BulletFactory.</summary>
		static ShotA Fire(Vector2 from, float speed, float angle, ShotA.SDType aim = ShotA.SDType.ABSOLUTE)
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
			for (int i = 0; i < 10 && GameObject.FindWithTag("Player") == null; i++) run.Run("wait 1");

			Assert.Equal(1000, BulletFactory.ShotAList.Count);
			Assert.Equal(500, GameRun.Count<ItemController>());
			Assert.Equal(448, GameRun.Count<MyTextureAnimation>());
			Assert.Equal(128, GameRun.Count<CounterGenerator>());
			Assert.Equal(96, GameRun.Count<FamiliarEnemy>());
			Assert.Equal(64, GameRun.Count<GlazeEffectController>());
			Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent<Stage1>());
			Assert.IsType<PlayerUnitTypeB_2>(Unit());
			Assert.Equal(-6.3f, At().y, 3);
			Assert.False(STGManager.PlayerMoveEnabled);

			run.Run("wait 65");
			Assert.Equal(-3.8f, At().y, 3);
			Assert.True(STGManager.PlayerFireEnabled && STGManager.PlayerMoveEnabled && STGManager.PauseEnable);
			Assert.Equal(0f, Named("RightShutter").transform.localPosition.x, 3);
			Assert.Equal(0f, Named("ForeGroundBlackMask").GetComponent<SpriteRenderer>().color.a, 3);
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
			Assert.Equal(-6f * 0.5f, At().x, 2);
			Assert.Equal(180f, sprite.transform.localEulerAngles.y, 1);
			Assert.Equal(At().x * 0.25f, Named("MainCamera").transform.localPosition.x, 3);

			run.Run("axis MoveHorizontal -1 30", "axis MoveVertical -1 60");
			Assert.Equal((STGManager.myLeftField, STGManager.myBottomField), (At().x, At().y));

			run.Run("down Slow", "axis MoveHorizontal 1 30");
			Assert.Equal(STGManager.myLeftField + 2.5f * 0.5f, At().x, 2);
			Assert.Equal(1f, centre.color.a);
			Assert.Equal(0f, sprite.transform.localEulerAngles.y, 1);
			run.Run("up Slow", "wait 20");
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
			run.Run("hold Shot 45");
			Assert.True(Playing("ChargeSet"));
			Assert.Equal(4.3f, unit.MP, 3);
			run.Run("wait 1");
			Assert.Equal(4.0f, unit.MP, 3);
			Assert.Equal(3, Active<BoomerangController>().Length);

			var enemy = Await<DownUpper_s1>(run, e => e.transform.position.y < 2f);
			run.Run("wait 30");
			float mp = unit.MP;
			run.Run("press Shot", "wait 12");
			Assert.Equal(2000, enemy.GetHP());
			Assert.Equal(mp + 0.01f, unit.MP, 4);

			run.Run("wait 60");
			unit.iMP = 0;
			unit.fMP = 0.2f;
			run.Run("hold Shot 45");
			Assert.False(Playing("ChargeSet"));
			Assert.Empty(Seen<BoomerangController>(run, 1));
			Assert.Equal(0.2f, unit.MP, 4);
			GameRun.NoExceptions();
		}
	}
}
