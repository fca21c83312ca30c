// Sakuya, the stage 5 boss: she comes when the tower stops, talks, raises the tower, runs her four normal
// attacks and four spell cards in order, and at her end Stage5 hears "SakuyaFininsh": on a run with no
// continue her big items drop and the true bosses' talk follows; after a continue neither does, and the
// stage ends in the all-clear white-out and the bad ending.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BossSakuyaTests
	{
		static readonly System.Reflection.FieldInfo Action = typeof(LesserEnemy).GetField("m_CUniqueAction", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		[Fact]
		public void Sakuya_ComesWhenTheTowerStops_TalkRaisesTheTower_EightPhasesInOrder_SpellsPay_BigItemsDrop_TheTrueBossTalkFollows()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Reimu, stage: 5);
			GameMaster.gameConfig.IsInvincible = true;
			for (int i = 0; i < 20; i++) ScoreManager.EnemyDestroy(null, 0);   // a 20-kill combo, so a final rate outlasts the fight
			var boss = BossTests.Await<Sakuya_Boss>(run, 9000);
			Assert.Equal(0f, GameRun.Named("TowersObject").transform.position.z);   // the tower reached z 0
			Assert.False(GameRun.Named("TowerWay").activeSelf);
			Assert.Same(STGManager.EnemyParent.transform, boss.transform.parent);
			GameRun.Live<TScene_5_Boss_A>();
			for (int i = 0; i < 6; i++) run.Run("press Shot", "wait 9");   // to the talk's NextStatus
			run.Run("wait 60");
			Assert.True(Vector2.Distance(new Vector2(0f, 3.5f), boss.transform.position) < 1e-4f);   // flown in from (-8, 5)
			GameRun.Live<TScene_5_Boss_A>();   // while the talk goes on
			Assert.False(GameRun.Named("TowerLoop").activeSelf);
			BossTests.Talk(run);
			run.Run("wait 70");
			Assert.True(GameRun.Named("TowerLoop").activeSelf && GameRun.Named("TowersObject").transform.position.y < -1f);   // TowerRiseStart

			var phases = BossTests.Fight(run, boss, 180);
			Assert.Equal(new[] {
				"70000 0.8-1.0 score 0 circle 0 ring 0 []",
				"70000 0.6-0.8 score 0 cut-in name circle 1 ring 1 back [Ball BallChecker Counter]",
				"70000 0.4-0.6 score 5000 circle 0 ring 0 []",
				"50000 0.0-0.4 score 5000 cut-in name circle 1 ring 1 back [UpperShooter VFChecker VolcaronaFire VolcaronaFireChild]",
				"70000 0.6-1.0 score 9000 circle 0 ring 0 []",
				"50000 0.0-0.6 score 9000 cut-in name circle 1 ring 1 back [FB Flasher]",
				"70000 0.4-1.0 score 14000 circle 0 ring 0 []",
				"40000 0.0-0.4 score 14000 cut-in name circle 1 ring 1 back [ParaChild SR]",
			}, phases.Select(p => p.ToString()));
			Assert.All(phases, p => Assert.True(p.Bullets > 20));
			int rate = BossTests.FinalRate();
			Assert.InRange(rate, 1, 519);
			Assert.Equal(5000 + 4000 + 5000 + 4000 + 100 * rate, ScoreManager.CurrentScore);   // spell bonuses, FinalScore (placeholder 100) × rate
			Assert.Equal(4, GameRun.Count<BigItemController>());   // no continue: the true bosses will come
			Assert.Equal(0, GameRun.Count<BossGaugeController>());

			for (int i = 0; GameRun.Count<BaseTalkScene>() == 0; i++)
			{
				Assert.True(i < 150, "no talk after SakuyaFininsh");
				run.Run("wait 1");
			}
			Assert.Same(GameObject.FindWithTag("StageObjects"), GameRun.Live<TScene_5_TrueBoss>().ReceiveObject);
			Assert.False(StageTests.Playing("5-Boss"));
			GameRun.NoExceptions();
		}

		[Fact]
		public void AfterAContinue_CounterRippersBallsEaseToTheirSlots_NoBigItemsDrop_TheStageClearsWithoutTrueBosses_WhiteOutIntoTheBadEnding()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Marisa, stage: 5);
			var menus = GameRun.Live<PauseManager>();
			for (int i = 0; i < 900 && !menus.LoseSelections.IsEnabled; i++)   // bullets at the player take its three lives
			{
				var player = GameObject.FindWithTag("Player");
				if (player != null && i % 10 == 0) StageTests.Fire((Vector2)player.transform.position + new Vector2(0f, 2f), 10f, 0f, ShotA.SDType.PLAYER);
				run.Run("wait 1");
			}
			run.Run("press Shot", "wait 35");   // Continue
			Assert.True(GameMaster.IsContinued);
			GameMaster.gameConfig.IsInvincible = true;
			var boss = BossTests.Await<Sakuya_Boss>(run, 9000);
			run.Run("wait 2");
			BossTests.Talk(run);
			run.Run("wait 150");
			boss.ApplyDamage(boss.GetHP(), STGManager.eEDamageType.SHOT1);   // CounterRipper comes 1.5 s later, her balls 1.5 s after that
			float off = 0f;
			var balls = new System.Collections.Generic.List<FamiliarEnemy>();
			for (int i = 0; i < 290; i++)
			{
				run.Run("wait 1");
				balls = STGManager.EnemyParent.GetComponentsInChildren<FamiliarEnemy>().Where(f => Action.GetValue(f) is Sakuya_CounterRipper_U.Ball).ToList();
				off = balls.Select(b => Mathf.Abs(b.transform.position.y - 3.5f)).Append(off).Max();
			}
			Assert.Equal(2, balls.Count);   // her two balls, spinning, ease along y 3.5 to their slots at x ±3.7
			Assert.True(off < 1e-3f && balls.All(b => Mathf.Abs(b.transform.position.x) > 2.5f), off + " " + balls[0].transform.position);
			Assert.Equal(7, BossTests.Fight(run, boss, 1).Count);
			int score = ScoreManager.CurrentScore;
			Assert.Equal(0, GameRun.Count<BigItemController>());

			var white = GameRun.Named("ForeGroundWhiteMask").GetComponent<SpriteRenderer>();
			int frames = 0;
			for (; white.color.a == 0f; frames++)
			{
				Assert.True(frames < 400 && GameRun.Count<BaseTalkScene>() == 0, "no stage clear, or a talk");
				run.Run("wait 1");
			}
			Assert.InRange(frames, 205, 215);   // she went 1 s after SakuyaFininsh: 2 s more to InvSakuyaFininsh, 1.5 s to ContinuedEnd
			Assert.False(STGManager.PlayerFireEnabled);
			run.Run("wait 180");
			Assert.True(white.color.a > 0.9f);
			Assert.Equal((score, GameMaster.ScoreData.eResult.ALL), (GameMaster.STG_Score, GameMaster.STG_Result));
			for (int i = 0; Application.loadedLevelName != "Ending2-Bad"; i++)
			{
				Assert.True(i < 120, "no ending");
				run.Run("wait 1");
			}
			GameRun.NoExceptions();
		}
	}
}
