// Jobs after stage play: the endings, the staff roll, name entry and the score table.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Unit = GameMaster.ePlayerID;
using Result = GameMaster.ScoreData.eResult;

namespace Tests
{
	/// <summary>
	/// Each test writes the GameMaster statics that stage play would leave, loads one of the scenes
	/// that follow a run, and drives it with GameRun commands, checking what shows, what plays,
	/// what is saved and which scene comes next.
	/// </summary>
	public class EndingTests
	{
		/// <summary>Starts the game, sets the statics as stage play leaves them and loads the scene.</summary>
		static GameRun At(string scene, int score, Result result = Result.ALL, bool continued = false,
			Unit player = Unit.Marisa, GameMaster.eDifficulty difficulty = GameMaster.eDifficulty.Hard, bool extraOption = false)
		{
			// Two frames of the first scene run before the statics are written, so anything those
			// frames set is replaced by the test's values.
			var run = new GameRun().Run("wait 2");
			GameMaster.gameConfig.InfinityLife = extraOption;
			GameMaster.STG_Score = score;
			GameMaster.STG_Result = result;
			GameMaster.IsContinued = continued;
			GameMaster.playerUnitID = player;
			GameMaster.GameDifficulty = difficulty;
			// The scene is loaded by name and given one frame, so the returned run is already
			// inside it.
			Application.LoadLevel(scene);
			return run.Run("wait 1");
		}

		/// <summary>Repeats the commands until done holds; returns the frames it took.</summary>
		static int Until(GameRun run, Func<bool> done, int max, params string[] step)
		{
			// Counts frames, not iterations: with a "wait 9" step a max of 1200 allows about 120
			// steps. Returns 0 when done already holds.
			long start = Host.FrameCount;
			while (!done())
			{
				// The bound is checked before each step, so the last step may carry the count past
				// max; the returned figure includes that step's frames.
				Assert.True(Host.FrameCount - start < max, "not reached in " + max + " frames");
				run.Run(step);
			}
			return (int)(Host.FrameCount - start);
		}
		static bool In(string scene) { return Application.loadedLevelName == scene; }

		/// <summary>
		/// Matches the controller by object name and needs its object active and its AudioSource
		/// playing; a stopped source counts as silent.
		/// </summary>
		static bool Playing(string sound)
		{
			return Host.AllObjects().SelectMany(o => o.GetComponents<AudioController>())
				.Any(a => a.name == sound && a.gameObject.activeSelf && a.GetComponent<AudioSource>().isPlaying);
		}

		/// <summary>
		/// Live throws unless exactly one article manager exists; the lines come back in hierarchy
		/// order, so lines[0] is the first line shown.
		/// </summary>
		static EndingArticleChild[] Lines() { return GameRun.Live<BaseEndingArticleManager>().GetComponentsInChildren<EndingArticleChild>(); }
		static GameMaster.ScoreData.Score[] Table(int player, int difficulty) { return GameMaster.scoreData.ScoreMatrix[player, difficulty].scoreAry; }

		/// <summary>
		/// Runs without a continue reach a true ending and go on to the staff roll; continued runs
		/// get the bad ending and go straight to name entry. lineCount is the number of distinct
		/// texts seen, and lastLine is the prefix of one of them.
		/// </summary>
		[Theory]
		[InlineData("Ending1-True", Unit.Reimu, false, "TrueEndReimu", 21, "Ending1-A", "StaffRoll")]
		[InlineData("Ending1-Bad", Unit.Reimu, true, "BadEnd", 8, "Ending1-B", "NameEntry")]
		[InlineData("Ending2-True", Unit.Marisa, false, "TrueEndMarisa_Bird", 17, "Ending2-A", "StaffRoll")]
		[InlineData("Ending2-Bad", Unit.Marisa, true, "BadEnd", 6, "Ending2-B", "NameEntry")]
		public void Ending_PlaysItsLinesAndMusic_Key1SkipsAWaitingLine_ThenGoesOn(string scene, Unit player, bool continued,
			string music, int lineCount, string lastLine, string next)
		{
			using var run = At(scene, 1234560, continued: continued, player: player);
			var lines = Lines();
			run.Run("wait 30");
			Assert.True(Playing(music));
			// Half a second in, the first line is fully shown and the second still waits.
			Assert.Equal(new[] { 1f, 0f }, new[] { lines[0].textAlpha, lines[1].textAlpha });
			// A Shot press brings in the waiting second line at once, without its timer.
			run.Run("press Shot", "wait 30");
			Assert.Equal(1f, lines[1].textAlpha);

			var shown = new List<string>();
			// Each check reads all lines and keeps only new non-empty texts, so a line shown for
			// many frames, or repeated word for word, counts once; Shot is pressed on every step
			// to skip each waiting line.
			Until(run, () =>
			{
				// Once the scene has changed, the old lines are no longer read.
				if (!In(scene)) return true;
				shown.AddRange(lines.Select(l => l.GetComponent<TMPro.TextMeshPro>().text).Where(t => t != "" && !shown.Contains(t)));
				return false;
			}, 1200, "press Shot", "wait 9");
			Assert.Equal(lineCount, shown.Count);
			Assert.Contains(shown, t => t.StartsWith(lastLine));
			run.Run("wait 1");
			Assert.True(In(next));
			run.Run("wait 30");   // the music's 2.5 s fade outlasts the 2.1 s black-out
			Assert.False(Playing(music));
			Assert.Equal(0, GameRun.Logged("Over Line"));
			GameRun.NoExceptions();
		}

		[Fact]
		public void Ending_AKeyPressCancelsTheWaitingLinesTimer()
		{
			using var run = At("Ending1-True", 1234560, player: Unit.Reimu);
			var lines = Lines();
			run.Run("wait 120", "press Shot", "wait 150");
			// 4.5 s in: the first line's 4 s timer was cancelled by the key, the second's runs to 6 s
			Assert.Equal(new[] { 1f, 1f, 0f }, lines.Take(3).Select(l => l.textAlpha).ToArray());
			// 110 more frames put the run at about 6.3 s, past the second line's 6 s timer: the
			// third line is in and the fourth still waits.
			run.Run("wait 110");
			Assert.Equal(1f, lines[2].textAlpha);
			Assert.Equal(0f, lines[3].textAlpha);
		}

		[Fact]
		public void StaffRoll_HoldingKey1RunsTheCreditsFasterToTheEnd_ThenNameEntryAtNormalSpeed()
		{
			using var run = At("StaffRoll", 1234560, player: Unit.Reimu);
			var texts = new HashSet<StaffTextController>();
			// Collects every credit text ever live and always returns false, so as a condition it
			// only records and the other check decides.
			Func<bool> seen = () => { texts.UnionWith(Host.AllObjects().SelectMany(o => o.GetComponents<StaffTextController>())); return false; };
			run.Run("wait 60");
			seen();
			// One second in, exactly one credit text has appeared.
			Assert.Single(texts);
			Assert.True(Playing("StaffRoll"));

			// The key stays down from here until the end of the test.
			run.Run("down Shot");
			int frames = Until(run, () => seen() || In("NameEntry"), 1200, "wait 1");
			// 75.4 s of credits in all: the remaining 74.4 s take a fifth of the 4464 frames (each wait ends on a frame)
			Assert.InRange(frames, 893, 930);
			// All 35 credit texts were seen on the way through.
			Assert.Equal(35, texts.Count);
			// Name entry arrives with Key1 still held, yet timeScale is 1 on arrival and ten
			// frames later, so the roll's speed-up does not carry over.
			Assert.True(InputManager.KeyInputStatus.Key1);
			Assert.Equal(1f, Time.timeScale);
			run.Run("wait 10");
			Assert.Equal(1f, Time.timeScale);
			run.Run("up Shot");
			GameRun.NoExceptions();
		}

		static string Typed() { return Host.AllObjects().Single(o => o.name == "NameView(Clone)").GetComponent<TMPro.TextMeshPro>().text; }
		static void Tap(GameRun run, string command, int times)
		{
			for (int i = 0; i < times; i++) run.Run(command, "wait 1");
		}

		[Fact]
		public void NameEntry_ARankedScoreIsNamedOnTheGridAndSaved_AndAClearIsRecorded()
		{
			// 95000 falls between the table's 100000 and 90000, so it ranks second. It becomes
			// table[1], and 90000 moves down to table[2]. The old last entry, 10000, drops out,
			// which leaves 20000 at table[9].
			using var run = At("NameEntry", 95000);
			var selector = GameRun.Live<NameSelector>();
			// Bomb on an empty name leaves only the cursor mark.
			run.Run("wait 30", "press Bomb", "wait 1");
			Assert.Equal("_", Typed());
			// The cursor starts on the cell that types "A".
			Tap(run, "press Shot", 1);
			run.Run("axis MoveHorizontal 1 40", "wait 1");
			Assert.Equal(4, selector.selectedx);            // at once, after 0.4 s, then every 0.1 s
			Tap(run, "press Shot", 1);
			// Two single-frame steps down from that column lead to the cell that types "4".
			Tap(run, "axis MoveVertical -1 1", 2);
			Tap(run, "press Shot", 1);
			Assert.Equal("AE4_", Typed());
			Tap(run, "axis MoveHorizontal 1 1", 6);
			Tap(run, "press Shot", 1);                      // □
			Assert.Equal("AE4 _", Typed());
			Tap(run, "axis MoveHorizontal 1 1", 1);
			Tap(run, "press Shot", 1);                      // ←
			Tap(run, "press Bomb", 1);                      // Key3
			Assert.Equal("AE", Typed());                    // no underscore on the "←" cell
			Tap(run, "axis MoveHorizontal -1 1", 2);        // 9
			// Each press adds a 9 until the name holds eight characters. "AE" plus six 9s fills
			// it, so the seventh press adds nothing and plays DontAppear instead.
			Tap(run, "press Shot", 6);
			Assert.False(Playing("DontAppear"));
			Tap(run, "press Shot", 1);
			Assert.True(Playing("DontAppear"));
			Assert.Equal("AE999999", Typed());
			Tap(run, "axis MoveHorizontal 1 1", 3);         // 完
			Tap(run, "press Shot", 1);
			// Picking the finish cell must reach the title loader within 60 frames.
			Until(run, () => In("TitleLoadScene"), 60, "wait 1");
			run.Run("wait 2");
			Assert.Equal(1, GameRun.Logged("Title Loading complete"));
			// The save file is read back from disk, so these checks show what name entry wrote,
			// not only the statics.
			Assert.Equal(1, run.Saved("sav")["NoContinueClearFlag"]);
			Assert.Equal(1, run.Saved("sav")["ClearFlag_2H"]);
			Assert.Equal(5, run.Saved("sav")["ClearStageNum_2H"]);
			Assert.Equal(0, run.Saved("sav")["ClearFlag_2N"]);
			GameRun.NoExceptions();

			// A second start in the same directory reads the saved table back, so the rows below
			// come from the file.
			run.Restart();
			TitleTests.ToMainMenu(run);
			TitleTests.Keys("down down shot ~ up ~ right ~");   // the score viewer, Hard, Marisa
			var table = TitleTests.ShownScores();
			Assert.Equal(("AE999999", 95000, "ALL"), (table[1].name, table[1].score, table[1].result));
			Assert.Equal(("NoName", 90000), (table[2].name, table[2].score));
			Assert.Equal(20000, table[9].score);
			Assert.True(GameMaster.saveData.ClearFlag_2H);
		}

		[Fact]
		public void NameEntry_UnrankedRunsShowTheirScreenAndReturnToTheTitle_TheTableStays_AContinuedClearIsNotRecorded()
		{
			var cases = new[]
			{
				("ExtraWarningTMP", 500000, false, true),
				("ContinueWarningTMP", 500000, true, false),
				("OutOfRankTMP", 10000, false, false),          // a tie with the last entry is not ranked
			};
			// Each case is a fresh run in its own temporary directory.
			foreach (var (shown, score, continued, extra) in cases)
			{
				using var run = At("NameEntry", score, continued: continued, extraOption: extra);
				run.Run("wait 60");
				// The names of all active objects ending in "TMP" show which message screen is up.
				var texts = Host.AllObjects().Where(o => o.name.EndsWith("TMP") && o.activeSelf).Select(o => o.name).ToArray();
				Assert.Contains(shown, texts);
				Assert.DoesNotContain("InputNameTMP", texts);
				// The score table is shown only in the out-of-rank case.
				Assert.Equal(shown == "OutOfRankTMP", GameRun.Live<ScoreEnumerator>().gameObject.activeSelf);
				int frames = Until(run, () => In("TitleLoadScene"), 600, "wait 1");
				// The out-of-rank screen stays at least 360 frames before the title, and the two
				// warnings at least 200.
				Assert.InRange(frames, shown == "OutOfRankTMP" ? 360 : 200, 600);
				// The table keeps its ten entries, 100000 down to 10000, so none of these runs was
				// entered.
				Assert.Equal(Enumerable.Range(0, 10).Select(i => 100000 - i * 10000), Table(1, 2).Select(s => s.score));
				// the all-clear is recorded before the branches, on the extra-option path too
				Assert.Equal(!continued, GameMaster.saveData.NoContinueClearFlag);
				Assert.Equal(continued ? 0 : 1, run.Saved("sav")["ClearFlag_2H"]);
				GameRun.NoExceptions();
			}

			// A run that ended on stage 3 with 5000 points.
			using var skip = At("NameEntry", 5000, Result.STAGE3);
			skip.Run("wait 60", "down Shot");
			// Holding Shot leaves for the title within 30 frames.
			Assert.InRange(Until(skip, () => In("TitleLoadScene"), 60, "wait 1"), 1, 30);
			skip.Run("up Shot");
			// A run whose result is not an all-clear records no no-continue clear.
			Assert.False(GameMaster.saveData.NoContinueClearFlag);
		}
	}
}
