// Stage 3's two fights: Patchouli, the mid-boss, whose end starts the Saidaisu generators and the passage's
// last wraps, and Frandle, whom the pinned shelf walls bring, through her finish talk to the stage clear.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BossStage3Tests
	{
		static GameObject Part(string name) { return GameObject.FindWithTag("StageObjects").transform.Find(name).gameObject; }
		static string[] Live(string prefix) { return Host.AllObjects().Where(o => o.activeInHierarchy && o.name.StartsWith(prefix)).Select(o => o.name + " " + o.transform.position).ToArray(); }

		[Fact]
		public void Patchouli_At70_HerTalkMovesHerIn_ThreePhasesInOrder_SpellsShowAndPay_FourBigItems_PatchouliEndStartsTheGenerators()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Reimu, stage: 3);
			GameMaster.gameConfig.IsInvincible = true;   // her bullets would otherwise end the run
			for (int i = 0; i < 20; i++) ScoreManager.EnemyDestroy(null, 0);   // a 20-kill combo, so a final rate outlasts the fight
			BaseStageManager.SetStageTime(69f);   // the game's own skip: she comes at 70
			var boss = BossTests.Await<Patchouli_Boss>(run, 90);
			Assert.InRange(BaseStageManager.StageTime, 70f, 70.2f);
			run.Run("wait 60");
			Assert.Equal(new Vector3(8f, 3f, 0f), boss.transform.position);   // she waits for her talk's NextStatus
			GameRun.Live<TScene_3_MidBoss_A>();
			BossTests.Talk(run);
			Assert.Equal(0f, boss.transform.position.x, 4);   // flown in to (0, 3.5), on her way to Normal1's (0, 3)
			Assert.InRange(boss.transform.position.y, 3f, 3.49f);
			Assert.Equal(520, BossTests.FinalRate());

			var phases = BossTests.Fight(run, boss);
			Assert.Equal(new[] {
				"60000 0.6-1.0 score 0 circle 0 ring 0 []",
				"60000 0.3-0.6 score 0 cut-in name circle 1 ring 1 back [Homing SideFall]",
				"45000 0.0-0.3 score 2000 cut-in name circle 1 ring 1 back [Bomber Rev]",
			}, phases.Select(p => p.ToString()));
			Assert.All(phases, p => Assert.True(p.Bullets > 20));
			int rate = BossTests.FinalRate();
			Assert.InRange(rate, 1, 519);
			Assert.Equal(2000 + 3000 + 100 * rate, ScoreManager.CurrentScore);   // spell bonuses, FinalScore (placeholder 100) × rate
			Assert.Equal(new[] { "BigMPItem(Clone) (-1.0, 3.5, 0.0)", "BigHPItem(Clone) (1.0, 3.5, 0.0)",   // BG, HP, HP, BG around her
				"BigHPItem(Clone) (-1.0, 2.5, 0.0)", "BigMPItem(Clone) (1.0, 2.5, 0.0)" }, Live("Big"));
			run.Run("wait 10");
			Assert.Equal(new[] { "SaidaisuGeneratorL(Clone) (1.6, 6.5, 0.0)", "SaidaisuGeneratorR(Clone) (-1.6, 6.5, 0.0)" },   // PatchouliEnd reached
				Live("SaidaisuGeneratorL(").Concat(Live("SaidaisuGeneratorR(")));                                                   // Stage3: they come 1 s later
			Assert.True(StageTests.Playing("3-Way") && !StageTests.Playing("3-Boss"));
			Assert.False(Part("ShelfWalls").activeSelf);   // three more passage wraps first
			GameRun.NoExceptions();
		}

		[Fact]
		public void Frandle_ThePinnedShelfWallsBringHer_TalkAndMusic_EightPhasesInOrder_SpellsShowAndPay_FinishTalkClearsStage3()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Marisa, stage: 3);
			GameMaster.gameConfig.IsInvincible = true;
			BaseStageManager.SetStageTime(69f);
			BossTests.Fight(run, BossTests.Await<Patchouli_Boss>(run, 90), 1);
			for (int i = 0; i < 20; i++) ScoreManager.EnemyDestroy(null, 0);   // a final rate for Frandle
			var boss = BossTests.Await<Frandle_Boss>(run, 1800);
			Assert.True(Part("ShelfWalls").activeSelf && !Part("Passageway").activeSelf);
			Assert.Equal(48f, Part("ShelfWalls").transform.position.z);
			Assert.Equal(new Vector3(3f, 8f, 0f), boss.transform.position);
			Assert.Equal(520, BossTests.FinalRate());
			run.Run("wait 60");
			GameRun.Live<TScene_3_Boss_B>();
			BossTests.Talk(run);
			Assert.True(StageTests.Playing("3-Boss"));   // her music, as FrandleStart reaches Stage3
			MagicCircle_FamiliarEnemy circle;   // Nor1's, 3000 HP
			for (int i = 0; (circle = (MagicCircle_FamiliarEnemy)Object.FindObjectOfType(typeof(MagicCircle_FamiliarEnemy))) == null; i++) { Assert.True(i < 300); run.Run("wait 1"); }
			run.Run("wait 25");   // its spawn effect ends after a third of a second
			GameObject.FindWithTag("Player").transform.position = new Vector3(circle.transform.position.x, circle.transform.position.y - 1.5f, 0f);
			run.Run("hold Shot 20");
			Assert.InRange(circle.GetHP(), 1, 2999);   // then it takes shots

			var phases = BossTests.Fight(run, boss, 250);   // WallBomber's Bara familiars come 4 s in
			Assert.Equal(new[] {
				"60000 0.7-1.0 score 5000 circle 0 ring 0 [Nor1]",
				"60000 0.5-0.7 score 5000 cut-in name circle 1 ring 1 back [flash]",
				"60000 0.3-0.5 score 6500 circle 0 ring 0 [Nor2]",
				"50000 0.0-0.3 score 6500 cut-in name circle 1 ring 1 back [La]",
				"60000 0.3-1.0 score 8500 circle 0 ring 0 [Nor3]",
				"60000 0.0-0.3 score 8500 cut-in name circle 1 ring 1 back [Bara WB]",
				"60000 0.3-1.0 score 10000 circle 0 ring 0 [Nor4]",
				"45000 0.0-0.3 score 10000 cut-in name circle 1 ring 1 back [DD]",
			}, phases.Select(p => p.ToString()));
			Assert.All(phases, p => Assert.True(p.Bullets > 20));
			int rate = BossTests.FinalRate();
			Assert.InRange(rate, 1, 519);
			Assert.Equal(5000 + 1500 + 2000 + 1500 + 4000 + 100 * rate, ScoreManager.CurrentScore);
			Assert.False(StageTests.Playing("3-Way"));   // her talk faded it out
			Assert.Equal(44f, Part("ShelfWalls").transform.position.z, 3);   // FrandleStart's tweens: the walls close in and turn,
			Assert.NotEqual(0f, Part("ShelfWalls").transform.eulerAngles.y);
			Assert.InRange(Part("MainCamera").transform.position.y, 19f, 28f);   // the camera rises and bobs (UpDown)

			run.Run("wait 60");
			GameRun.Live<TScene_3_Finish_B>();   // FrandleFinish reached Stage3
			BossTests.Talk(run);
			run.Run("wait 2");
			Assert.Equal(4, GameMaster.NowStage);   // Stage3.EndTalk -> StageClear
			Assert.Equal(3, run.Saved("sav")["ClearStageNum_2N"]);
			run.Run("wait 100");
			Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent<Stage4>());
			Assert.False(StageTests.Playing("3-Boss"));
			GameRun.NoExceptions();
		}
	}
}
