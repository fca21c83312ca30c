// Remilia, stage 4's boss: she comes when the corridor's camera reaches z 188, talks, turns the room,
// runs her four normal attacks and four spell cards in order, pays their bonuses and her final score,
// and the stage clears into stage 5.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BossRemiliaTests
	{
		static readonly FieldInfo ShotAction = typeof(ShotA).GetField("m_CUniqueAction", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly FieldInfo Tasks = typeof(ShotA).GetField("TaskList", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>Notes the live enemy bullets and their pending follow-up shots when GunWall's first spear
		/// (the one whose front piece carries Gun) is out, and 30 frames later.</summary>
		sealed class SpearWatch : MonoBehaviour
		{
			public readonly List<string> Seen = new List<string>();
			int f = -1;
			void LateUpdate()
			{
				var live = BulletFactory.ShotAList.Where(s => s.gameObject.activeInHierarchy).ToList();
				if (f < 0 && live.Any(s => ShotAction.GetValue(s) is Remilia_GunWall_U.Gun)) f = 0;
				if (f == 0 || f == 30) Seen.Add(live.Count + " " + live.Sum(s => ((IList<ShotA.UTask>)Tasks.GetValue(s)).Count(t => t is ShotA.CAddShotTask)));
				if (f >= 0) f++;
			}
		}

		static Transform Part(string name) { return GameObject.FindWithTag("StageObjects").transform.Find(name); }

		[Fact]
		public void Remilia_FromTheCorridorsEnd_TalksTurnsTheRoom_EightPhasesInOrder_SpearsAndFamiliars_SpellsPay_FinalScore_Stage5Loads()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Marisa, stage: 4);
			GameMaster.gameConfig.IsInvincible = true;
			for (int i = 0; i < 20; i++) ScoreManager.EnemyDestroy(null, 0);   // a 20-kill combo, so a final rate outlasts the fight
			BaseStageManager.SetStageTime(89f);   // the game's own skip: the descent ends at 90
			var boss = BossTests.Await<Remilia_Boss>(run, 9000);
			var camera = Part("MainCamera");
			Assert.Equal(188f, camera.position.z);   // the corridor's end spawns her, once
			Assert.True(!Part("RemiWay").gameObject.activeSelf && Part("RemiRoom").gameObject.activeSelf);
			Assert.Equal(new Vector3(-1f, 8f), boss.transform.position);
			GameRun.Live<TScene_4_Boss_B>();
			BossTests.Talk(run);   // its NextStatus brings her in, its end sends RemiliaStart
			Assert.True(Vector2.Distance(new Vector2(0f, 3.5f), boss.transform.position) < 1e-4f);
			Assert.True(StageTests.Playing("4-Boss"));
			var watch = new GameObject("SpearWatch").AddComponent<SpearWatch>();

			var phases = BossTests.Fight(run, boss);
			Assert.Equal(new[] {
				"60000 0.7-1.0 score 0 circle 0 ring 0 []",
				"60000 0.5-0.7 score 0 cut-in name circle 1 ring 1 back [Bfamilia Gun]",
				"60000 0.2-0.5 score 1500 circle 0 ring 0 []",
				"60000 0.0-0.2 score 1500 cut-in name circle 1 ring 1 back [BallChecker BloodBall]",
				"60000 0.4-1.0 score 6500 circle 0 ring 0 []",
				"60000 0.0-0.4 score 6500 cut-in name circle 1 ring 1 back [AfterFE top]",
				"60000 0.3-1.0 score 9500 circle 0 ring 0 []",
				"50000 0.0-0.3 score 9500 cut-in name circle 1 ring 1 back [Ball BallChecker]",
			}, phases.Select(p => p.ToString()));
			Assert.All(phases, p => Assert.True(p.Bullets > 50));
			Assert.Equal(new[] { "14 14", "42 14" }, watch.Seen);   // a spear of 14 with a follow-up each; 0.5 s on, the first 14 follow-ups are out and the second spear holds its own
			int rate = int.Parse(Host.AllObjects().First(o => o.name == "FinalRate").GetComponent<TextMesh>().text);
			Assert.InRange(rate, 1, 519);
			Assert.Equal(1500 + 5000 + 3000 + 4000 + 100 * rate, ScoreManager.CurrentScore);   // spell bonuses, FinalScore (placeholder 100) × rate
			Assert.Equal(0, GameRun.Count<BossGaugeController>());

			var stage = GameObject.FindWithTag("StageObjects").GetComponent<Stage4>();
			Assert.Equal(-12f, stage.RemiRoomRotSpeed);   // RemiliaStart: the room turns, the camera tilts and bobs about y -31
			Assert.NotEqual(0f, Part("RemiRoom").eulerAngles.y);
			Assert.Equal(35f, camera.eulerAngles.x, 2);
			float y = camera.localPosition.y;
			run.Run("wait 30");
			Assert.True(y != camera.localPosition.y && Mathf.Abs(camera.localPosition.y + 31f) <= 1f);
			run.Run("wait 180");
			Assert.Equal(5, GameMaster.NowStage);   // RemiliaFinish -> 4 s -> StageClear
			Assert.Equal(4, run.Saved("sav")["ClearStageNum_2N"]);
			run.Run("wait 100");
			Assert.False(StageTests.Playing("4-Boss"));   // faded out over 1 s
			Assert.NotNull(GameObject.FindWithTag("StageObjects").GetComponent<Stage5>());
			GameRun.NoExceptions();
		}

		[Fact]
		public void PooledFamiliars_StartWithoutTheMovesOfTheirLastUse()
		{
			using var run = StageTests.Play(GameMaster.ePlayerID.Reimu);
			var checker = new Remilia_BloodRain_U.BallChecker(GameObject.FindWithTag("Player"));
			var ball = PoolEnemyFactory.CreateFamiliarEnemy(new Vector2(0f, 3.5f), PoolEnemyFactory.OEType.ENEMY_CIRCLE);
			ball.SetUniqueAction(new Remilia_BloodRain_U.BloodBall(checker, 0, new Vector2(-4f, 0f)));
			ball.startEnemy();
			run.Run("wait 60");   // 1/3 s shrink-in, then a third of its two 2 s moves to (-4, 0)
			Assert.InRange(ball.transform.position.x, -3.9f, -0.1f);
			ball.Delete();   // as the spell's end deletes it, mid-move
			FamiliarEnemy again;
			while ((again = PoolEnemyFactory.CreateFamiliarEnemy(new Vector2(2f, 2f), PoolEnemyFactory.OEType.ENEMY_CIRCLE)) != ball)
				PoolEnemyFactory.Destroy(again.gameObject);   // round the pool to the same slot
			again.SetUniqueAction(new Remilia_GunWall_U.Bfamilia(0f, 0f, 0f, 0f));   // a familiar that stands still
			again.startEnemy();
			run.Run("wait 90");
			Assert.Equal(new Vector3(2f, 2f), again.transform.position);
			GameRun.NoExceptions();
		}
	}
}
