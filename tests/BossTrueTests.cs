// The true-boss pair and the last stage's end: after Sakuya, stage 5's talk brings TrueFrandle and TrueRemilia
// together; they leave each phase together, the one that falls last in the third does the last attack alone and
// tells the stage TrueBossFinish; the stage clear whites out and loads the ending for the character and continue.
using System.Linq;
using UnityEngine;
using Xunit;
using Unit = GameMaster.ePlayerID;

namespace Tests
{
	public class BossTrueTests
	{
		static GameObject Part(string name) { return GameObject.FindWithTag("StageObjects").transform.Find(name).gameObject; }
		/// <summary>Live enemy bullets of one type (that also meet `also`, if given).</summary>
		static int Bullets(BulletFactory.ShotAType type, System.Func<ShotA, bool> also = null)
		{
			return BulletFactory.ShotAList.Count(s => s.gameObject.activeInHierarchy && s.ShotInformationPrefab.name == "ShotA" + (int)type && (also == null || also(s)));
		}

		[Fact]
		public void Stage5_AfterSakuyaTheTalkBringsThePair_TheyLeaveEachPhaseTogether_TheSurvivorRaisesTheSunAndDoesTheLastAttack_TrueBossFinish()
		{
			using var run = StageTests.Play(Unit.Reimu, stage: 5);
			GameMaster.gameConfig.IsInvincible = true;
			BaseStageManager.SetStageTime(150f);   // the game's own skip: past the posters and the music's start, to after Sakuya
			AudioManager.PlaySound("5-Boss", true);   // as Sakuya's talk starts it
			run.Run("wait 1");
			GameRun.Live<Stage5>().SendMessage("SakuyaFininsh");   // as Sakuya sends it at her end
			run.Run("wait 170");
			Assert.False(StageTests.Playing("5-Boss"));
			Assert.Equal(0, GameRun.Count<BaseTalkScene>());
			run.Run("wait 15");
			GameRun.Live<TScene_5_TrueBoss>();
			BossTests.Talk(run);
			for (int i = 0; GameRun.Count<TrueFrandle_Boss>() == 0; i++) { Assert.True(i < 90); run.Run("wait 1"); }
			var fran = GameRun.Live<TrueFrandle_Boss>();
			var remi = GameRun.Live<TrueRemilia_Boss>();
			Assert.Equal((remi, fran), (fran.Sister, remi.Sister));
			Assert.Equal((new Vector3(-3f, -6.5f), new Vector3(3f, -6.5f)), (fran.transform.position, remi.transform.position));
			Assert.True(StageTests.Playing("BreakDay") && Part("CloudSystem").activeSelf);
			for (int i = 0; i < 20; i++) ScoreManager.EnemyDestroy(null, 0);   // a combo, so a final rate outlasts the fight
			run.Run("wait 151");   // they fly in, invincible, for 2.5 s
			Assert.True(Vector2.Distance(new Vector2(-1f, 3.5f), fran.transform.position) + Vector2.Distance(new Vector2(1f, 3.5f), remi.transform.position) < 1e-3f);

			// Frandle falls first in each phase; Remilia's own attacks (At2RemiBullet, Case2FireWorker) run beside hers
			var phases = BossTests.Fight(run, fran, 630);
			Assert.Equal(new[] {
				"90000 0.7-1.0 score 0 circle 0 ring 0 [At2FrandleSplasher At2RemiBullet]",
				"130000 0.3-0.7 score 0 circle 0 ring 0 [Case2FireWorker Case2Upper]",
				"100000 0.0-0.3 score 0 circle 0 ring 0 [UniqueSudare]",
			}, phases.Select(p => p.ToString()));
			Assert.All(phases, p => Assert.True(p.Bullets > 80));
			int first = ScoreManager.CurrentScore;   // DeadThread2: FinalScore (placeholder 100) × the rate
			Assert.True(first > 0 && first % 100 == 0);
			Assert.Equal(130000, remi.GetHP());   // Remilia survived her third phase: a one-cell gauge for the last attack
			Assert.Equal(1, GameRun.Count<BossGaugeController>());
			Assert.InRange(Part("MainCamera").transform.eulerAngles.x, 0f, 9.9f);   // RiseSun: from 28 snapped to 10, tilting to -12

			run.Run("wait 90");
			Assert.Equal(0, Bullets(BulletFactory.ShotAType.FIRE));
			remi.ApplyDamage(91001, STGManager.eEDamageType.SHOT1);   // under 30 %: her spears join the shooters
			run.Run("wait 40");
			Assert.True(Bullets(BulletFactory.ShotAType.FIRE) >= 14);
			run.Run("wait 120");
			Assert.Equal(0, Bullets(BulletFactory.ShotAType.EDGE_BLACK, s => s.Speed == 0f));   // SlashShooter's blades fly
			var last = Assert.Single(BossTests.Fight(run, remi, 120));
			Assert.Equal("130000 0.0-1.0 score " + first + " circle 0 ring 0 [BeatShooter GrandShooter GrossShooter SlashShooter SpeedShooter]", last.ToString());
			Assert.InRange(ScoreManager.CurrentScore - first, 100, first - 100);   // her FinalScore at the lower rate
			Assert.True(Part("UpCloudSystem").activeSelf);

			run.Run("wait 60");
			Assert.False(StageTests.Playing("BreakDay"));   // TrueBossFinish reached Stage5
			Assert.True(STGManager.PauseEnable);
			run.Run("wait 180");
			Assert.False(STGManager.PauseEnable);   // 4 s on: the stage clear's white-out
			GameRun.NoExceptions();
		}

		[Fact]
		public void DebugStage_BothAtOnce_RemiliaFallsFirst_FrandleFollowsEachPhase_ThenAloneHerArrowsUnder30Percent_MessagesFindNoReceiver()
		{
			using var run = StageTests.Play(Unit.Marisa, 1, stage: 9);
			GameMaster.gameConfig.IsInvincible = true;
			var fran = BossTests.Await<TrueFrandle_Boss>(run, 100);
			var remi = GameRun.Live<TrueRemilia_Boss>();
			Assert.Equal((remi, fran), (fran.Sister, remi.Sister));
			foreach (var (f, r) in new[] { (90000, 90000), (130000, 120000), (100000, 50000) })
			{
				for (int i = 0; fran.GetHP() != f || remi.GetHP() != r; i++) { Assert.True(i < 200, "no phase " + f); run.Run("wait 1"); }
				Assert.Equal(2, GameRun.Count<BossGaugeController>());
				run.Run("wait 60");
				remi.ApplyDamage(r, STGManager.eEDamageType.SHOT1);
				run.Run("wait 1");
				Assert.Equal((0, 0), (fran.GetHP(), remi.GetHP()));
			}
			run.Run("wait 70");
			Assert.True(remi == null);
			Assert.Equal((130000, 1), (fran.GetHP(), GameRun.Count<BossGaugeController>()));
			Assert.Equal(1, GameRun.Logged("SendMessage RiseSun has no receiver"));   // the debug stage has none (notes B7)
			run.Run("wait 90");
			Assert.Equal(0, Bullets(BulletFactory.ShotAType.ARROW));
			fran.ApplyDamage(91001, STGManager.eEDamageType.SHOT1);
			run.Run("wait 30");
			Assert.True(Bullets(BulletFactory.ShotAType.ARROW) > 5);
			fran.ApplyDamage(fran.GetHP(), STGManager.eEDamageType.SHOT1);
			run.Run("wait 70");
			Assert.True(fran == null);
			Assert.Equal(1, GameRun.Logged("SendMessage TrueBossFinish has no receiver"));
			GameRun.NoExceptions();
		}

		[Theory]
		[InlineData(Unit.Reimu, false, false, "Ending1-True")]
		[InlineData(Unit.Marisa, false, false, "Ending2-True")]
		[InlineData(Unit.Reimu, true, false, "Ending1-Bad")]
		[InlineData(Unit.Marisa, true, true, "Ending2-Bad")]
		public void Stage5End_TrueBossFinishOrAContinuedRunsEnd_WhitesOut_SetsScoreAndResult_LoadsTheEndingForCharacterAndContinue(Unit unit, bool continued,
			bool option, string ending)
		{
			using var run = continued ? PauseTests.Lose(unit: unit, stage: 5).Run("press Shot", "wait 35") : StageTests.Play(unit, stage: 5);
			Assert.Equal(continued, GameMaster.IsContinued);   // the game-over menu's continue
			GameMaster.gameConfig.IsInvincible = true;
			GameMaster.gameConfig.TrueBossInvariablyComeIn = option;
			ScoreManager.EnemyDestroy(null, 1234);
			var stage = GameRun.Live<Stage5>();
			int clearIn = 240;
			if (continued)
			{
				stage.SendMessage("SakuyaFininsh");
				run.Run("wait 200");
				Assert.Equal(option ? 1 : 0, GameRun.Count<TScene_5_TrueBoss>());   // the pair comes after a continue only with the option
				clearIn = 70;   // ContinuedEnd: 1.5 s after the 3 s
				if (option) { BossTests.Talk(run); BossTests.Await<TrueFrandle_Boss>(run, 90); clearIn = 240; }
			}
			if (clearIn == 240) stage.SendMessage("TrueBossFinish");   // as the surviving sister sends it
			int frames = 0;
			for (; STGManager.PauseEnable; frames++) { Assert.True(frames < 300); run.Run("wait 1"); }
			Assert.InRange(frames, clearIn - 1, clearIn + 2);
			Assert.False(STGManager.PlayerFireEnabled || STGManager.PlayerMoveEnabled);
			run.Run("wait 90");
			Assert.Equal(0.5f, Host.AllObjects().First(o => o.name == "ForeGroundWhiteMask").GetComponent<SpriteRenderer>().color.a, 1);
			for (int i = 0; Application.loadedLevelName != ending; i++) { Assert.True(i < 120, "no " + ending); run.Run("wait 1"); }
			Assert.Equal((1234, GameMaster.ScoreData.eResult.ALL), (GameMaster.STG_Score, GameMaster.STG_Result));   // set by LoadEnding 3 s in
			Assert.Equal(1, GameRun.Logged("scene " + ending + " built"));
			GameRun.NoExceptions();
		}
	}
}
