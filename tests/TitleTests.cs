// Jobs of the title screen: the intro, the main menu, game start, practice, config, extra options,
// key config and the score viewer, each driven from the Player's start.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Most tests start a fresh GameRun, reach the main menu through ToMainMenu, steer it with
	/// Keys, and then check GameMaster state, the saved files and the live menu objects. Each test
	/// ends with GameRun.NoExceptions.
	/// </summary>
	public class TitleTests
	{
		/// <summary>
		/// Maps the short key names to GameRun script commands. A name missing from this table
		/// makes the indexer in Keys throw KeyNotFoundException.
		/// </summary>
		static readonly Dictionary<string, string> Key = new Dictionary<string, string>
		{
			["up"] = "axis MoveVertical 1 1", ["down"] = "axis MoveVertical -1 1",
			["left"] = "axis MoveHorizontal -1 1", ["right"] = "axis MoveHorizontal 1 1",
			["shot"] = "press Shot", ["bomb"] = "press Bomb", ["~"] = "wait 24",
		};

		/// <summary>Presses each key for a frame and lets go for a frame; "~" waits for a menu to open.</summary>
		internal static void Keys(string keys)
		{
			// Splits on single spaces, so a doubled space yields an empty token and throws. Every
			// token is followed by a one-frame release, so "~" costs 25 frames in all. The key is
			// sent through Player.Game, not through a run passed in.
			foreach (var k in keys.Split(' ')) { Player.Game.Run(Key[k]); Player.Game.Run("wait 1"); }
		}

		/// <summary>From the Player's start through BootConfig, the logo and the title loader to the
		/// main menu taking input.</summary>
		internal static GUISelections ToMainMenu(GameRun run)
		{
			// Press Return two frames in, then allow 280 frames for the boot, logo and title
			// loader. The intro test shows the menu enabled about 121 frames after TitleManager
			// appears.
			run.Run("wait 2", "press Return", "wait 280");
			var main = Menu<MainMenuOrderReceiver>();
			// Returning only an enabled menu lets callers press keys at once.
			Assert.True(main.IsEnabled);
			return main;
		}

		/// <summary>
		/// Finds the one live receiver of type T and returns its sibling GUISelections, whose Index
		/// and IsEnabled the tests read.
		/// </summary>
		static GUISelections Menu<T>() where T : BaseSelectOrderReceiver { return GameRun.Live<T>().GetComponent<GUISelections>(); }
		static AudioController[] Sounding(string name)
		{
			// Only objects active in the hierarchy count, so a sound shows up here only while its
			// object is live. Single, Empty and Assert.Single on the result therefore check how
			// many are playing.
			return Host.AllObjects().SelectMany(o => o.GetComponents<AudioController>()).Where(a => a.name == name && a.gameObject.activeInHierarchy).ToArray();
		}
		internal static ScoreInformations[] ShownScores()
		{
			// Single with activeSelf also asserts that exactly one score table is shown, not zero
			// or several.
			return Host.AllObjects().Select(o => o.GetComponent<ScoreEnumerator>()).Single(e => e != null && e.gameObject.activeSelf).scoreAry;
		}
		/// <summary>
		/// The texts come in hierarchy order, so the tests index rows by position, as [6] does.
		/// </summary>
		static string[] Readouts(BaseSelectOrderReceiver r) { return r.Indicator.GetComponentsInChildren<TMPro.TextMeshPro>().Select(t => t.text).ToArray(); }

		[Fact]
		public void Intro_MaskFadesLogoSlidesInMusicLoopsThenTheMainMenuTakesFocus()
		{
			using var run = new GameRun();
			run.Run("wait 2", "press Return");
			while (GameRun.Count<TitleManager>() == 0) run.Run("wait 1");
			var mask = GameRun.Named("BlackMask").GetComponent<SpriteRenderer>();
			var logo = GameRun.Named("TitleLogo").GetComponent<QuadColorController>();
			var main = Menu<MainMenuOrderReceiver>();

			run.Run("wait 1");
			// One frame in, the mask is fully opaque, the logo sits at y 0.5 and its alpha is
			// still 0.
			Assert.Equal((1f, 0.5f, 0f), (mask.color.a, logo.transform.position.y, logo.QuadAlpha));
			run.Run("wait 50");
			Assert.Equal(0f, mask.color.a, 3);
			// The mask has faded but the menu still ignores input until the logo settles.
			Assert.False(main.IsEnabled);
			run.Run("wait 70");
			Assert.Equal(0f, logo.transform.position.y);
			Assert.True(logo.QuadAlpha > 0.95f);
			Assert.True(main.IsEnabled);
			var bgm = Sounding("TitleBGM").Single().GetComponent<AudioSource>();
			Assert.True(bgm.loop && bgm.isPlaying);
			GameRun.NoExceptions();
		}

		[Fact]
		public void MainMenu_MovesWithWrapAndRepeat_AndEachMenusWayBackReturnsToIt()
		{
			using var run = new GameRun();
			var main = ToMainMenu(run);
			// From 0, Up wraps to 3 and Down wraps back to 0, so the menu has four entries, 0 to
			// 3.
			Keys("up");
			Assert.Equal(3, main.Index);
			Keys("down");
			Assert.Equal(0, main.Index);
			// Holding Down for 20 frames moves two steps, 0 to 2, so a held key repeats.
			run.Run("axis MoveVertical -1 20", "wait 1");
			Assert.Equal(2, main.Index);
			// Opposite directions held on both vertical axes for 40 frames leave the index where
			// it was.
			run.Run("down MoveVertical 1", "down MoveVertical2 -1", "wait 40", "up MoveVertical", "up MoveVertical2", "wait 1");
			Assert.Equal(2, main.Index);

			Keys("up up shot ~");
			Assert.False(main.IsEnabled);
			// Backing out of the sub-menu returns to the main menu with the cursor kept on the
			// entry that opened it.
			Keys("bomb ~");
			Assert.Equal((true, 0), (main.IsEnabled, main.Index));
			Keys("down down shot ~ bomb ~");
			Assert.Equal((true, 2), (main.IsEnabled, main.Index));
			Keys("down shot ~");
			Assert.True(Menu<ConfigOrderReceiver>().IsEnabled);
			// Leaving config takes two Bomb presses here before the main menu is back at index 3.
			Keys("bomb bomb ~");
			Assert.Equal((true, 3), (main.IsEnabled, main.Index));
			GameRun.NoExceptions();
		}

		[Fact]
		public void GameStart_DifficultyThenCharacterStartsStageOne_Key3StepsBack()
		{
			using var run = new GameRun();
			ToMainMenu(run);
			// Steps into difficulty, moves to 1, opens the next step, then Bomb steps back; the
			// difficulty index is still 1.
			Keys("shot ~ down shot ~ bomb ~");
			var difficulty = GameRun.Live<DifficultySpriteSelection>();
			Assert.Equal(1, difficulty.Index);
			// Difficulty index 2 becomes Hard, and Right then Shot picks Marisa.
			Keys("down shot ~ right shot");
			var bgm = Sounding("TitleBGM").Single().GetComponent<AudioSource>();
			run.Run("wait 15");
			Assert.InRange(bgm.volume, 0.1f, 0.2f);   // from 0.34, about half way through its 0.5 s fade
			run.Run("wait 25");

			Assert.Equal(GameMaster.eGameMode.Performance, GameMaster.GameMode);
			Assert.Equal(GameMaster.eDifficulty.Hard, GameMaster.GameDifficulty);
			Assert.Equal(GameMaster.ePlayerID.Marisa, GameMaster.playerUnitID);
			Assert.Equal(1, GameMaster.NowStage);
			Assert.Equal("STGLoadScene", Application.loadedLevelName);
			// The load scene needs about 120 more frames before Stage1 and the Marisa unit exist.
			run.Run("wait 120");
			Assert.Equal(1, GameRun.Count<Stage1>());
			Assert.NotNull(GameObject.FindWithTag("Player").GetComponent<PlayerUnitTypeB_2>());
			GameRun.NoExceptions();
		}

		[Fact]
		public void Practice_LockedStageRefuses_ClearedStageStartsInPracticeMode()
		{
			using var run = new GameRun();
			GameMaster.saveData.ClearStageNum_1E = 2;
			GameMaster.saveData.save();
			// Restart makes the run load the cleared count from the saved file.
			run.Restart();
			ToMainMenu(run);
			Keys("down shot ~ shot ~ shot ~");
			var stages = GameRun.Live<PracticeStageSelectOrderReceiver>();
			// Two cleared stages open the first two practice stages, and the rest read Lock.
			Assert.Equal(new[] { "Open", "Open", "Lock", "Lock", "Lock" }, Readouts(stages));

			Keys("down down shot");
			// Picking locked stage 3 only plays DontAppear and starts nothing.
			Assert.Single(Sounding("DontAppear"));
			Keys("up shot");
			run.Run("wait 40");
			Assert.Equal(GameMaster.eGameMode.Practice, GameMaster.GameMode);
			// The practice run starts on the chosen stage 2, not on stage 1.
			Assert.Equal((GameMaster.eDifficulty.Easy, GameMaster.ePlayerID.Reimu, 2), (GameMaster.GameDifficulty, GameMaster.playerUnitID, GameMaster.NowStage));
			Assert.Equal("STGLoadScene", Application.loadedLevelName);
			GameRun.NoExceptions();
		}

		[Fact]
		public void Config_VolumesQualityScreenAndReset_LockedExtraOptions_LeavingSaves()
		{
			using var run = new GameRun();
			ToMainMenu(run);
			var bgm = Sounding("TitleBGM").Single().GetComponent<AudioSource>();
			// The title BGM plays at 0.428 scaled by MusicVolume / 100, so 80 gives 0.3424.
			Assert.Equal(0.428f * 0.8f, bgm.volume, 4);
			Keys("up shot ~ right");
			Assert.Equal(0.428f * 0.85f, bgm.volume, 4);
			// Four more steps of 5 would give 105, but MusicVolume stops at 100 and the BGM is
			// back at 0.428.
			Keys("right right right right");
			var config = GameMaster.gameConfig;
			Assert.Equal(100, config.MusicVolume);
			Assert.Equal(0.428f, bgm.volume, 4);
			Keys("down left down right right down shot");
			Assert.Equal((75, GameMaster.eGraphicsQuality.HIGH, false), (config.SEVolume, config.GraphicsQuality, config.FullScreen));
			Keys("up left left left");
			Assert.Equal(GameMaster.eGraphicsQuality.LOW, config.GraphicsQuality);
			Keys("down down shot");
			// Reset restores 80, 80, MEDIUM and full screen on.
			Assert.Equal((80, 80, GameMaster.eGraphicsQuality.MEDIUM, true), (config.MusicVolume, config.SEVolume, config.GraphicsQuality, config.FullScreen));

			Keys("up left up up up left down down down down down down shot");
			// With no unlock in the save, the extra-options row only plays DontAppear, and its
			// readout stays Lock.
			Assert.Single(Sounding("DontAppear"));
			run.Run("wait 24");
			Assert.False(Menu<ExtraOptionOrderReceiver>().IsEnabled);
			Assert.Equal("Lock", Readouts(GameRun.Live<ConfigOrderReceiver>())[6]);
			Keys("bomb bomb ~");
			Assert.True(Menu<MainMenuOrderReceiver>().IsEnabled);
			var saved = run.Saved("config");
			// The config file is written on leaving the menu, with the values changed after the
			// reset.
			Assert.Equal((75, 80, 1, 0), (saved["MusicVolume"], saved["SEVolume"], saved["GraphicsQuality"], saved["fullScreen"]));
			// The saved fullScreen 0 is applied to the screen.
			Assert.False(Screen.fullScreen);
			GameRun.NoExceptions();
		}

		[Fact]
		public void ExtraOptions_TogglesAndReset_SavedWhenConfigIsLeft()
		{
			using var run = new GameRun();
			// NoContinueClearFlag set in the save is what makes the extra options open here,
			// unlike the config test.
			GameMaster.saveData.NoContinueClearFlag = true;
			GameMaster.saveData.save();
			run.Restart();
			ToMainMenu(run);
			Keys("up shot ~ up up shot ~ right down shot down left");
			var config = GameMaster.gameConfig;
			Assert.True(config.TrueBossInvariablyComeIn && config.InfinityLife && config.InfinityMagic);
			Keys("down shot");
			Assert.False(config.ExOptionEnable);
			Keys("up up up shot bomb bomb ~");
			Assert.Equal("ON", Readouts(GameRun.Live<ConfigOrderReceiver>())[6]);
			Keys("bomb bomb");
			var saved = run.Saved("config");
			// The toggles reach the config file only once Bomb has left config.
			Assert.Equal((1, 0, 0, 0), (saved["TrueBossInvariablyComeIn"], saved["InfinityLife"], saved["InfinityMagic"], saved["IsInvincible"]));
			GameRun.NoExceptions();
		}

		[Fact]
		public void KeyConfig_ShotButtonChangedAndSaved_TheNextRunBindsIt()
		{
			using var run = new GameRun();
			ToMainMenu(run);
			Keys("up shot ~ up up up shot ~ left");
			// The shot binding is shown as a joystick button number in the first readout.
			Assert.Equal("0", Readouts(GameRun.Live<KeyConfigOrderReceiver>())[0]);
			Assert.Empty(Sounding("Side"));
			Keys("right right");
			Assert.Equal("2", Readouts(GameRun.Live<KeyConfigOrderReceiver>())[0]);
			Keys("bomb ~");
			Assert.True(Menu<ConfigOrderReceiver>().IsEnabled);
			Assert.Equal(2, run.Saved("keyconf")["key1"]);
			GameRun.NoExceptions();

			run.Restart();
			// After the restart, button 0 no longer raises Key1 but the saved button 2 does, so
			// the binding is read back from keyconf.
			run.Run("wait 2", "press \"joystick button 0\"");
			Assert.False(InputManager.KeyInputDown.Key1);
			run.Run("wait 1", "press \"joystick button 2\"");
			Assert.True(InputManager.KeyInputDown.Key1);
		}

		[Fact]
		public void ScoreViewer_ShowsEachDifficultyAndCharactersTableFromTheScoreFile_Key3Returns()
		{
			using var run = new GameRun();
			// Renames the top entry of table [1, 2] and saves, so the restarted viewer reads it
			// from the score file.
			GameMaster.scoreData.ScoreMatrix[1, 2].scoreAry[0].name = "MarisaHard";
			GameMaster.scoreData.save();
			run.Restart();
			var main = ToMainMenu(run);
			Keys("down down shot ~");
			ScoreInformations Top() { return ShownScores()[0]; }
			Assert.Equal(("NoName", 100000), (Top().name, Top().score));
			// Up then Right reaches the table at ScoreMatrix[1, 2], and Down then Left returns to
			// the default table.
			Keys("up ~ right ~");
			Assert.Equal("MarisaHard", Top().name);
			Keys("down ~ left ~");
			Assert.Equal("NoName", Top().name);
			Keys("bomb ~");
			// Bomb returns to the main menu with the cursor still on the score entry, index 2.
			Assert.Equal((true, 2), (main.IsEnabled, main.Index));
			GameRun.NoExceptions();
		}
	}
}
