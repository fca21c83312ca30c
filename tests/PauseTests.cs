// Jobs of the pause side of MainSTG: the pause menu (resume, retry, title) and the game-over menu
// (continue, retry, title, name entry), both run at timeScale 0.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts a stage run through StageTests.Play and drives the pause or game-over menu
	/// on PauseManager with key commands, checking timeScale, the pause flags, the player and the
	/// scene that follows.
	/// </summary>
	public class PauseTests
	{
		/// <summary>
		/// The menus, the yes/no and the player are looked up anew on each call, so the helpers
		/// still work after a retry or a scene load.
		/// </summary>
		static PauseManager Menus() { return GameRun.Live<PauseManager>(); }
		static GUISelections YesNo() { return GameRun.Live<DoubleCheckOrderReceiver>().GetComponent<GUISelections>(); }
		/// <summary>
		/// FindWithTag returns null while no player exists, as between lives and on the game-over
		/// menu.
		/// </summary>
		static GameObject Player() { return GameObject.FindWithTag("Player"); }
		/// <summary>Enemy bullets that can still hit (a deleted one plays its dead effect with its collider off).</summary>
		static int LiveBullets() { return BulletFactory.ShotAList.Count(s => s.gameObject.activeInHierarchy && s.GetComponent<My_SSV_Collider>().CollideEnabled); }

		/// <summary>Plays (as Marisa in stage 1 unless told), tapping Shot (it shoots a stage-1 fairy), while enemy bullets
		/// fired at the player through BulletFactory take its three lives; runs until the game-over menu takes input.</summary>
		internal static GameRun Lose(GameMaster.eGameMode mode = GameMaster.eGameMode.Performance, GameMaster.ePlayerID unit = GameMaster.ePlayerID.Marisa, int stage = 1)
		{
			var run = StageTests.Play(unit, mode: mode, stage: stage);
			// Gives up after 900 steps and returns anyway; callers then assert the game-over
			// menu's state.
			for (int i = 0; i < 900 && !Menus().LoseSelections.IsEnabled; i++)
			{
				var player = Player();
				// Between lives there is no player to aim at, so the step only waits.
				if (player == null) { run.Run("wait 1"); continue; }
				// Every tenth step, a bullet that hurts the player is fired from two units above
				// the player.
				if (i % 10 == 0) StageTests.Fire((Vector2)player.transform.position + new Vector2(0f, 2f), 10f, 0f, ShotA.SDType.PLAYER);
				// Shot is tapped every twentieth step; the other steps only wait a frame.
				run.Run(i % 20 == 0 ? "press Shot" : "wait 1");
			}
			return run;
		}

		[Fact]
		public void Pause_StopsTimeAndSound_PauseAgainDoesNothing_ResumePlaysOnAfterItsRealTimeFade()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Reimu);
			// The single active "1-Way" controller is the stage music.
			var music = Host.AllObjects().Select(o => o.GetComponent<AudioController>()).Single(a => a != null && a.name == "1-Way" && a.gameObject.activeSelf);
			var at = Player().transform.position;
			run.Run("press Pause", "wait 40");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(STGManager.IsPausing && Menus().PauseSelections.IsEnabled);
			Assert.True(music.IsPausing);
			// Moving and pressing Pause while paused change nothing: the player stays put and the
			// menu stays open.
			run.Run("axis MoveHorizontal 1 20", "press Pause", "wait 1");
			Assert.Equal(at, Player().transform.position);
			Assert.Equal(0.3f, GameRun.Named("PauseMask").GetComponent<SpriteRenderer>().color.a, 3);
			Assert.True(Menus().PauseSelections.IsEnabled);

			// Shot on the first item resumes, but the fade runs on real time. After 28 frames
			// timeScale is still 0, and it returns to 1 only between 28 and 33 frames.
			run.Run("press Shot", "wait 28");
			Assert.Equal(0f, Time.timeScale);
			run.Run("wait 5");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal((false, false, false), (STGManager.IsPausing, music.IsPausing, GameRun.Named("BlurCamera").activeSelf));
			run.Run("axis MoveHorizontal 1 20");
			Assert.True(Player().transform.position.x > at.x + 1f);
			GameRun.NoExceptions();
		}

		[Fact]
		public void PauseRetryAndTitle_AskYesNo_NoReturnsToTheMenu_RetryRestartsAtStage1_TitleLoadsTheTitleLoader()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Reimu, stage: 2);
			// One step down and Shot open the yes/no for the second item, retry.
			run.Run("press Pause", "wait 40", "axis MoveVertical -1 1", "press Shot", "wait 40");
			Assert.True(YesNo().IsEnabled);
			Assert.False(Menus().PauseSelections.IsEnabled);
			// One step down in the yes/no and Shot pick No: the pause menu comes back on the same
			// item and the stage is unchanged.
			run.Run("axis MoveVertical -1 1", "press Shot", "wait 40");
			Assert.False(YesNo().IsEnabled);
			Assert.True(Menus().PauseSelections.IsEnabled);
			Assert.Equal((1, 2), (Menus().PauseSelections.Index, GameMaster.NowStage));

			Assert.Equal(1, GameRun.Logged("scene STGLoadScene built"));
			// The first Shot reopens the yes/no and the second confirms it; the retry rebuilds the
			// load scene and sets the stage back to 1.
			run.Run("press Shot", "wait 40", "press Shot", "wait 30");
			Assert.Equal(2, GameRun.Logged("scene STGLoadScene built"));
			Assert.Equal(1, GameMaster.NowStage);
			run.Run("wait 70");
			Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent<Stage1>());
			Assert.True(Player() != null && Time.timeScale == 1f);

			// One step up and two Shots confirm the title item; the title loader then builds a
			// single TitleManager.
			run.Run("press Pause", "wait 40", "axis MoveVertical 1 1", "press Shot", "wait 40", "press Shot", "wait 30");
			Assert.Equal("TitleLoadScene", Application.loadedLevelName);
			run.Run("wait 5");
			Assert.Equal(1, GameRun.Count<TitleManager>());
			GameRun.NoExceptions();
		}

		[Fact]
		public void GameOver_LosingTheLastLifeStopsTime_ContinueRevivesWithTheScoreResetAndBulletsCleared()
		{
			using var run = Lose();
			Assert.True(Menus().LoseSelections.IsEnabled);
			Assert.False(Menus().PauseSelections.IsEnabled);
			Assert.Equal((0f, true, null), (Time.timeScale, STGManager.IsPausing, Player()));
			// The fairy tapped down gave 1000 points, and bullets are still live when time stops.
			Assert.Equal(1000, ScoreManager.CurrentScore);
			Assert.True(LiveBullets() > 0);
			Assert.False(GameMaster.IsContinued);

			// Shot on the first item continues: time and play resume, the continue is flagged, the
			// score goes to 0 and every live bullet is gone.
			run.Run("press Shot", "wait 35");
			Assert.Equal((1f, false, true), (Time.timeScale, STGManager.IsPausing, GameMaster.IsContinued));
			Assert.Equal((0, 0), (ScoreManager.CurrentScore, LiveBullets()));
			// The revived player has 2 HP.
			Assert.Equal(2, Player().GetComponent<BasePlayerUnit>().iHP);
			run.Run("wait 60");
			var at = Player().transform.position;
			run.Run("axis MoveHorizontal 1 20");
			Assert.True(Player().transform.position.x > at.x + 1f);
			GameRun.NoExceptions();
		}

		[Fact]
		public void GameOverTitle_SharesThePauseMenusYesNo_NoReturnsToTheGameOverMenu_YesLoadsTheTitleLoader()
		{
			using var run = Lose();
			// Two steps down reach the third item, title. Bomb then backs out of the yes/no to the
			// game-over menu on that same item.
			run.Run("axis MoveVertical -1 1", "wait 1", "axis MoveVertical -1 1", "press Shot", "wait 40");
			Assert.True(YesNo().IsEnabled);
			run.Run("press Bomb", "wait 40");
			Assert.True(Menus().LoseSelections.IsEnabled);
			Assert.False(Menus().PauseSelections.IsEnabled || YesNo().IsEnabled);
			Assert.Equal(2, Menus().LoseSelections.Index);

			// Shot reopens the yes/no and the second Shot confirms it.
			run.Run("press Shot", "wait 40", "press Shot", "wait 30");
			Assert.Equal("TitleLoadScene", Application.loadedLevelName);
			Assert.False(GameMaster.IsContinued);
			GameRun.NoExceptions();
		}

		[Fact]
		public void GameOverEnd_APerformanceRunAsksForNameEntryWithItsScoreAndStage_APracticeRunEndsAtTheTitle()
		{
			using (var run = Lose())
			{
				// One step up from the first item and Shot pick name entry. The score and the
				// stage reached are handed on, and no title loader is built.
				run.Run("axis MoveVertical 1 1", "press Shot", "wait 30");
				Assert.Equal((1000, GameMaster.ScoreData.eResult.STAGE1), (GameMaster.STG_Score, GameMaster.STG_Result));
				Assert.Equal("NameEntry", Application.loadedLevelName);
				Assert.Equal("1000", GameRun.Named("ScoreTMP").GetComponent<TMPro.TextMeshPro>().text);
				Assert.Equal(0, GameRun.Logged("scene TitleLoadScene built"));
				GameRun.NoExceptions();
			}
			// The same choice in Practice goes to the title with score 0 and never loads
			// NameEntry.
			using (var run = Lose(GameMaster.eGameMode.Practice))
			{
				run.Run("axis MoveVertical 1 1", "press Shot", "wait 30");
				Assert.Equal("TitleLoadScene", Application.loadedLevelName);
				Assert.Equal((0, 0), (GameMaster.STG_Score, GameRun.Logged("Level 'NameEntry'")));
				GameRun.NoExceptions();
			}
		}
	}
}
