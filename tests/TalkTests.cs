// Jobs of the talk scenes: TalkSceneManager picks the scene for the stage and character, the scene opens
// the frame, shows its lines, waits for Key1 (never while paused), keeps player fire off and hands
// NextStatus / EndTalk to its receiver.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;
using Talk = TalkSceneManager.eTalkScene;

namespace Tests
{
	public class TalkTests
	{
		static string[] Lines(BaseTalkScene talk) { return talk.GetComponentsInChildren<TextMeshPro>().Select(t => t.text).ToArray(); }
		static float FrameAlpha(BaseTalkScene talk) { return talk.GetComponentInChildren<SpriteRenderer>().color.a; }

		/// <summary>A run as StageTests.Play starts it, with the extra option of invincibility on, so Stage1's
		/// bullets cannot end it in the game-over menu (not built yet) while a talk runs.</summary>
		static GameRun Play(GameMaster.ePlayerID unit)
		{
			var run = StageTests.Play(unit);
			GameMaster.gameConfig.IsInvincible = true;
			return run;
		}

		/// <summary>The receiver a boss would be: a lesser enemy released from Stage1's poster as EnemyGenerator does.</summary>
		static DownUpper_s1 Enemy(GameRun run)
		{
			var before = Host.AllObjects().SelectMany(o => o.GetComponents<DownUpper_s1>()).ToList();
			Host.AllObjects().Select(o => o.GetComponent<ObjectPoster>()).First(p => p != null && p.PostPrefab.GetComponent<DownUpper_s1>() != null).Release();
			run.Run("wait 1");
			return Host.AllObjects().SelectMany(o => o.GetComponents<DownUpper_s1>()).Single(e => !before.Contains(e));
		}
		/// <summary>The enemy's scripted MainThread has run out: a NextStatus (or EndTalk, which steps it) reached it.</summary>
		static bool Stepped(BaseEnemy e) { return typeof(BaseEnemy).GetField("mainThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(e) == null; }

		[Fact]
		public void Stage1Finish_Reimu_OpensTheFrame_WaitsForKey1NotWhilePaused_FireOff_EndTalkClearsTheStage()
		{
			using var run = Play(GameMaster.ePlayerID.Reimu);
			var stage = GameObject.FindWithTag("StageObjects");
			stage.SendMessage("AyaFinish");   // as Aya sends it when she falls
			run.Run("wait 92");
			var talk = GameRun.Live<TScene_1_Finish_A>();
			Assert.False(STGManager.PlayerFireEnabled);
			run.Run("press Shot", "wait 30");   // a key in the opening wait is not asked for
			Assert.Equal(10f, STGManager.STGScreenSizeX, 3);
			Assert.Equal(0.75f, Host.AllObjects().First(o => o.name == "STGCamera").GetComponent<Camera>().rect.width, 3);   // ViewportController
			Assert.Equal(0.55f, FrameAlpha(talk), 3);
			Assert.Equal(new[] { "うぅ", "" }, Lines(talk));
			Assert.Equal(0.7f, ((Color)talk.GetComponentInChildren<TextMeshPro>().color).g, 2);   // in Aya's grey
			Assert.Equal(2, talk.GetComponentsInChildren<TalkSpriteController>().Length);

			run.Run("wait 120");
			Assert.Equal("うぅ", Lines(talk)[0]);
			STGManager.IsPausing = true;   // as PauseManager's pause sets it (its menus are not built yet)
			Time.timeScale = 0f;
			run.Run("press Shot", "wait 5");
			Assert.Equal("うぅ", Lines(talk)[0]);
			STGManager.IsPausing = false;
			Time.timeScale = 1f;
			run.Run("press Shot", "wait 5");
			Assert.Equal("これで喋る気になった？", Lines(talk)[0]);
			Assert.Equal(0, GameRun.Count<PlayerShot1>());

			run.Run("press Shot", "wait 14");
			Assert.True(talk != null);
			run.Run("wait 2");
			Assert.True(talk == null);
			Assert.False(STGManager.PlayerFireEnabled);   // Stage1.EndTalk -> StageClear closes the shutter
			Assert.Equal(2, GameMaster.NowStage);
			Assert.Equal(1, run.Saved("sav")["ClearStageNum_1N"]);
			run.Run("wait 100");
			Assert.Equal(7.5f, STGManager.STGScreenSizeX, 3);
			Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent<Stage2>());
			Assert.Equal(0, GameRun.Count<Stage1>());
			Assert.True(STGManager.PlayerFireEnabled);
			GameRun.NoExceptions();
		}

		static float Remilia(BaseTalkScene talk) { return talk.GetComponentsInChildren<TalkSpriteController>()[1].GetComponent<SpriteRenderer>().color.a; }

		[Fact]
		public void Stage4Boss_Marisa_SendsNextStatusMidTalk_KeysInATimedStepDoNothing_ThenTheBossMusic()
		{
			using var run = Play(GameMaster.ePlayerID.Marisa);
			var enemy = Enemy(run);
			TalkSceneManager.StartTalkScene(Talk.STAGE4_BOSS, enemy.gameObject, true);   // as Remilia_Boss.cs:255 starts it
			run.Run("wait 32");
			var talk = GameRun.Live<TScene_4_Boss_B>();
			Assert.Equal("ここが館の最深部か？", Lines(talk)[0]);
			run.Run("press Shot", "wait 2", "press Shot", "wait 2");
			Assert.Equal("待っていたわ", Lines(talk)[0]);
			Assert.False(Stepped(enemy));
			Assert.Equal(0f, Remilia(talk));
			run.Run("press Shot", "wait 1");
			Assert.True(Stepped(enemy));
			run.Run("press Shot", "wait 2", "press Shot", "wait 60");   // the 1 s step after NextStatus is timed
			Assert.Equal("待っていたわ", Lines(talk)[0]);
			Assert.True(Remilia(talk) > 0f);   // then her portrait fades in and it waits for Key1
			run.Run("press Shot", "wait 2");
			Assert.Equal("待たしていた記憶は無いんだけど", Lines(talk)[0]);
			Assert.False(StageTests.Playing("4-Boss"));
			for (int i = 0; i < 8; i++) run.Run("press Shot", "wait 2");
			Assert.True(StageTests.Playing("4-Boss"));
			run.Run("wait 20");
			Assert.True(talk == null);
			Assert.True(STGManager.PlayerFireEnabled);
			Assert.Equal(0, GameRun.Logged("has no receiver! (DownUpper"));
			GameRun.NoExceptions();
		}

		/// <summary>Each scene callers name, with the slot's class for Reimu (A) and Marisa (B).</summary>
		static readonly (Talk scene, Type reimu, Type marisa)[] Slots = {
			(Talk.STAGE1_BOSS, typeof(TScene_1_Boss_A), typeof(TScene_1_Boss_B)),
			(Talk.STAGE1_FINISH, typeof(TScene_1_Finish_A), typeof(TScene_1_Finish_B)),
			(Talk.STAGE2_BOSS, typeof(TScene_2_Boss_A), typeof(TScene_2_Boss_B)),
			(Talk.STAGE3_MIDBOSS, typeof(TScene_3_MidBoss_A), typeof(TScene_3_MidBoss_B)),
			(Talk.STAGE3_BOSS, typeof(TScene_3_Boss_A), typeof(TScene_3_Boss_B)),
			(Talk.STAGE3_FINISH, typeof(TScene_3_Finish_A), typeof(TScene_3_Finish_B)),
			(Talk.STAGE4_BOSS, typeof(TScene_4_Boss_A), typeof(TScene_4_Boss_B)),
			(Talk.STAGE5_BOSS, typeof(TScene_5_Boss_A), typeof(TScene_5_Boss_B)),
			(Talk.STAGE5_TRUEBOSS, typeof(TScene_5_TrueBoss), typeof(TScene_5_TrueBoss)),
			(Talk.TEST, typeof(TalkScene_Test), typeof(TalkScene_Test)),
		};

		[Theory]
		[InlineData(GameMaster.ePlayerID.Reimu)]
		[InlineData(GameMaster.ePlayerID.Marisa)]
		public void EverySlot_OpensTheCharactersScene_ShowsLinesOnKey1_AndClosesWithEndTalkToItsReceiver(GameMaster.ePlayerID unit)
		{
			using var run = Play(unit);
			foreach (var (scene, reimu, marisa) in Slots)
			{
				var enemy = Enemy(run);
				bool spread = scene != Talk.STAGE5_TRUEBOSS;   // as Stage5 starts the true-boss text
				TalkSceneManager.StartTalkScene(scene, enemy.gameObject, spread);
				run.Run("wait 1");
				var talk = Host.AllObjects().Select(o => o.GetComponent<BaseTalkScene>()).Single(t => t != null);
				Assert.Equal(unit == GameMaster.ePlayerID.Reimu ? reimu : marisa, talk.GetType());
				var lines = new System.Collections.Generic.HashSet<string>();
				float width = 0f;
				for (int i = 0; i < 400 && talk != null; i++)
				{
					Assert.False(STGManager.PlayerFireEnabled);
					lines.UnionWith(Lines(talk));
					width = Mathf.Max(width, STGManager.STGScreenSizeX);
					run.Run("press Shot", "wait 1");
				}
				Assert.True(talk == null, scene + " did not close");
				Assert.Contains(lines, l => l.Length > 0);
				Assert.Equal(spread ? 10f : 7.5f, width, 3);
				Assert.True(Stepped(enemy), scene.ToString());
				Assert.True(STGManager.PlayerFireEnabled);
				run.Run("wait 30");
				Assert.Equal(7.5f, STGManager.STGScreenSizeX, 3);
			}
			Assert.Equal(0, GameRun.Logged("has no receiver! (DownUpper"));
			GameRun.NoExceptions();
		}
	}
}
