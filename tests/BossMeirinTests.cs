// Meirin's fight: stage 2 sends her in at StageTime 150; her talk, four normal attacks and four spell cards
// with their familiars, the gauge and spell effects, the bonuses and final score, then the stage's own end.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BossMeirinTests
	{

		[Fact]
		public void Meirin_FromStage2_EntersTalks_EightPhasesInOrder_SpellsShowAndPay_FinalScore_ThenTheMusicStopsAndTheStageClears()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Marisa, stage: 2);
			GameMaster.gameConfig.IsInvincible = true;   // her bullets would otherwise end the run in the game-over menu
			for (int i = 0; i < 20; i++) ScoreManager.EnemyDestroy(null, 0);   // a 20-kill combo, so a final rate outlasts the fight
			BaseStageManager.SetStageTime(148f);   // the game's own skip: the gate comes at 120, Meirin at 150
			var boss = BossTests.Await<Meirin_Boss>(run, 200);
			Assert.InRange(BaseStageManager.StageTime, 150f, 150.2f);
			run.Run("wait 60");
			Assert.True(Vector2.Distance(new Vector2(0f, 3.5f), boss.transform.position) < 1e-4f);   // flown in from (3, 8)
			run.Run("wait 60");
			Assert.True(GameObject.FindWithTag("StageObjects").transform.Find("GateScene").gameObject.activeSelf);   // swapped in 3 s after 120 (skipped to 148)
			GameRun.Live<TScene_2_Boss_B>();   // Marisa's side of STAGE2_BOSS

			var phases = BossTests.Fight(run, boss, 400);   // 400 frames: Splash bursts its familiars 6 s in
			Assert.Equal(new[] {
				"70000 0.7-1.0 score 0 circle 0 ring 0 []",
				"70000 0.5-0.7 score 0 cut-in name circle 1 ring 1 back [MarbleChecker twin]",
				"60000 0.3-0.5 score 2500 circle 0 ring 0 []",
				"70000 0.0-0.3 score 2500 cut-in name circle 1 ring 1 back [Bomber]",
				"60000 0.3-1.0 score 4000 circle 0 ring 0 []",
				"60000 0.0-0.3 score 4000 cut-in name circle 1 ring 1 back [zxa]",
				"60000 0.3-1.0 score 6000 circle 0 ring 0 []",
				"50000 0.0-0.3 score 6000 cut-in name circle 1 ring 1 back [spl]",
			}, phases.Select(p => p.ToString()));
			Assert.All(phases, p => Assert.True(p.Bullets > 20));
			int rate = BossTests.FinalRate();
			Assert.InRange(rate, 1, 519);
			Assert.Equal(2500 + 1500 + 2000 + 1500 + 100 * rate, ScoreManager.CurrentScore);   // spell bonuses, FinalScore (placeholder 100) × rate
			Assert.True(StageTests.Playing("2-Boss") && !StageTests.Playing("2-Way"));
			Assert.Equal(0, GameRun.Count<BossGaugeController>());

			run.Run("wait 170");   // MeirinFinish came 1 s before her end; 4 s after it the stage stops the music and clears
			Assert.True(StageTests.Playing("2-Boss") && GameMaster.NowStage == 2);
			run.Run("wait 20");
			Assert.Equal(3, GameMaster.NowStage);
			run.Run("wait 30");
			Assert.False(StageTests.Playing("2-Boss"));
			Assert.Equal(3, GameMaster.NowStage);
			Assert.Equal(2, run.Saved("sav")["ClearStageNum_2N"]);
			run.Run("wait 100");
			Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent<Stage3>());
			GameRun.NoExceptions();
		}
	}
}
