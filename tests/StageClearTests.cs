// Stage clears: each stage's finish message (as its boss sends it to the stage object) leads through the
// stage's own end to STGManager.StageClear: the title in Practice; in Performance the cleared stage is saved
// (not after a continue, and never lowered) and the next stage loads with the same player; a trial build
// ends after stage 3.
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StageClearTests
	{
		static readonly string[] Finish = { null, "AyaFinish", "MeirinFinish", "FrandleFinish" };

		/// <summary>Sends stage N's finish message to the stage object as its boss does, steps its finish talk
		/// (stages 1 and 3, 1.5 s later) and runs until the clear has loaded the next scene.</summary>
		static void Clear(GameRun run, int stage)
		{
			GameObject.FindWithTag("StageObjects").SendMessage(Finish[stage]);
			run.Run("wait 250");   // stage 2 clears 4 s after its message
			BossTests.Talk(run);
			run.Run("wait 100");   // the shutter closes, the old stage goes, the next scene loads
		}

		static GameObject Player() { return GameObject.FindWithTag("Player"); }
		static byte[] Sav() { return File.ReadAllBytes("sav"); }   // written at the start with nothing cleared

		[Fact]
		public void Performance_EachClearSavesItsStageAndLoadsTheNext_WithThePlayerScoreAndLivesCarriedOver()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Reimu, 200, GameMaster.eDifficulty.Hard);   // 200: past the rise-in invincibility
			var player = Player();
			StageTests.Fire((Vector2)player.transform.position + new Vector2(0f, 1f), 6f, 0f, ShotA.SDType.PLAYER);
			ScoreManager.EnemyDestroy(null, 5000);
			run.Run("wait 120");
			Assert.Equal((1, 5000), (player.GetComponent<BasePlayerUnit>().iHP, ScoreManager.CurrentScore));
			GameMaster.gameConfig.IsInvincible = true;   // the stages' fairies keep firing while it waits for each clear
			System.Type[] stages = { null, typeof(Stage1), typeof(Stage2), typeof(Stage3), typeof(Stage4) };
			for (int n = 1; n <= 3; n++)
			{
				Clear(run, n);
				Assert.Equal(n + 1, GameMaster.NowStage);
				Assert.Equal(n, run.Saved("sav")["ClearStageNum_1H"]);
				Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent(stages[n + 1]));
				Assert.Single(GameObject.FindGameObjectsWithTag("StageObjects"));
				Assert.Same(player, Player());
				Assert.Equal((1, 5000), (player.GetComponent<BasePlayerUnit>().iHP, ScoreManager.CurrentScore));
			}
			var at = player.transform.position;
			run.Run("axis MoveHorizontal 1 20");
			Assert.True(player.transform.position.x > at.x + 1f);   // the shutter opened again on stage 4
			GameRun.NoExceptions();
		}

		[Fact]
		public void Practice_EachStagesClearReturnsToTheTitle_SavingNothing()
		{
			for (int n = 1; n <= 3; n++)
			{
				using var run = StageTests.Play(GameMaster.ePlayerID.Marisa, stage: n, mode: GameMaster.eGameMode.Practice);
				var sav = Sav();
				Clear(run, n);
				Assert.Equal("TitleLoadScene", Application.loadedLevelName);
				Assert.Equal(n, GameMaster.NowStage);
				Assert.Equal(sav, Sav());
				GameRun.NoExceptions();
			}
		}

		[Fact]
		public void AfterAContinue_TheClearSavesNothing_ASavedStageIsNeverLowered()
		{
			using (var run = PauseTests.Lose())
			{
				run.Run("press Shot", "wait 35");   // continue
				var player = Player();
				var sav = Sav();
				Clear(run, 1);
				Assert.Equal(2, GameMaster.NowStage);
				Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent<Stage2>());
				Assert.Same(player, Player());
				Assert.Equal(sav, Sav());
				GameRun.NoExceptions();
			}
			using (var run = StageTests.Play(GameMaster.ePlayerID.Marisa, stage: 2))
			{
				GameMaster.saveData.ClearStageNum_2N = 3;   // as an earlier run that cleared stage 3 saved it
				GameMaster.saveData.save();
				var sav = Sav();
				Clear(run, 2);
				Assert.Equal(3, GameMaster.NowStage);
				Assert.Equal(sav, Sav());
				Assert.Equal(3, run.Saved("sav")["ClearStageNum_2N"]);
				GameRun.NoExceptions();
			}
		}

		[Fact]
		public void TrialBuild_GoesOnAfterStage2_EndsAfterStage3AtTheTitle()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Reimu, stage: 2);
			GameRun.Live<GameMaster>().isTrialVersion = true;   // only to observe the trial's end; nothing in the game sets it
			Clear(run, 2);
			Assert.Equal(3, GameMaster.NowStage);
			Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent<Stage3>());
			Clear(run, 3);
			Assert.Equal("TitleLoadScene", Application.loadedLevelName);
			Assert.Equal(2, run.Saved("sav")["ClearStageNum_1N"]);
			GameRun.NoExceptions();
		}
	}
}
