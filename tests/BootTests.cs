// Jobs of the start: scene 0, the boot config window, the logo splash, F5 and quitting.
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test disposes its GameRun at the end through a using declaration and drives it with
	/// text steps such as "wait 2" or "press Return".
	/// </summary>
	public class BootTests
	{
		[Fact]
		public void Start_WritesDefaultsAndKeepsOneOfEachSingletonAcrossLoads()
		{
			using var run = new GameRun();
			// Two frames are enough to land in BootConfig with all four save files written with
			// their defaults.
			run.Run("wait 2");
			Assert.Equal("BootConfig", Application.loadedLevelName);
			foreach (var file in new[] { "sav", "config", "score", "keyconf" }) Assert.True(File.Exists(file), file);
			Assert.Equal(1, run.Saved("config")["ScreenResolution"]);
			Assert.Equal(2, run.Saved("keyconf")["key3"]);
			// These five instances are held so that, after scene Player.Scenes.First loads again,
			// each Assert.Same proves the live one is still the first instance.
			var gm = GameRun.Live<GameMaster>();
			var im = GameRun.Live<InputManager>();
			var am = GameRun.Live<AudioManager>();
			var sd = GameRun.Live<SmartDestroyer>();
			var fps = GameRun.Live<FPScounter>();

			Application.LoadLevel(Player.Scenes.First);
			run.Run("wait 3");

			Assert.Equal("BootConfig", Application.loadedLevelName);
			Assert.Same(gm, GameRun.Live<GameMaster>());
			Assert.Same(im, GameRun.Live<InputManager>());
			Assert.Same(am, GameRun.Live<AudioManager>());
			Assert.Same(sd, GameRun.Live<SmartDestroyer>());
			Assert.Same(fps, GameRun.Live<FPScounter>());
			// Exactly 100 AudioController objects must exist after the reload.
			Assert.Equal(100, GameRun.Count<AudioController>());
			GameRun.NoExceptions();
		}

		[Fact]
		public void BootConfig_SavesTheChosenWindowOnceAndASecondRunReadsItBack()
		{
			using var run = new GameRun();
			run.Run("wait 2", "click 1024×768", "click FullScreen");
			GUI.Click("GameStart");
			run.Run("press Return", "wait 1");

			Assert.Equal("BootLogo", Application.loadedLevelName);
			Assert.Equal((1024, 768, false), (Screen.width, Screen.height, Screen.fullScreen));
			// ScreenResolution goes from the default 1 seen in the first test to 3, and each log
			// line checked below must appear once, so the window is saved and BootLogo built a
			// single time.
			Assert.Equal(3, run.Saved("config")["ScreenResolution"]);
			Assert.Equal(0, run.Saved("config")["fullScreen"]);
			Assert.Equal(1, GameRun.Logged("ScreenResolution\r\n3"));
			Assert.Equal(1, GameRun.Logged("scene BootLogo built"));
			GameRun.NoExceptions();

			// The second run makes no clicks, so the 1024×768 windowed screen can only come from
			// the saved config.
			run.Restart();
			run.Run("wait 2", "press Return");
			Assert.Equal((1024, 768, false), (Screen.width, Screen.height, Screen.fullScreen));
		}

		[Fact]
		public void BootLogo_FadesToHalfAndBackThenLoadsTheTitleLoader()
		{
			using var run = new GameRun();
			run.Run("wait 2", "press Return");
			Material logo = GameRun.Live<BootLogoManager>().MRer.material;
			float peak = 0f, last = 1f;
			// Samples the logo's _TintColor alpha each frame, for up to 300 frames, until
			// TitleLoadScene loads, keeping the highest value and the last one.
			for (int i = 0; i < 300 && Application.loadedLevelName != "TitleLoadScene"; i++)
			{
				run.Run("wait 1");
				last = logo.GetColor("_TintColor").a;
				peak = Mathf.Max(peak, last);
			}
			Assert.Equal("TitleLoadScene", Application.loadedLevelName);
			Assert.Equal(0.5f, peak, 4);
			Assert.Equal(0f, last, 4);

			run.Run("wait 2");
			// Two frames later no SceneLoader is left and the load is logged once.
			Assert.Equal(0, GameRun.Count<SceneLoader>());
			Assert.Equal(1, GameRun.Logged("Title Loading complete"));
			GameRun.NoExceptions();
		}

		[Fact]
		public void F5TogglesFullScreenOutsideBootConfig_AndTheFirstQuitIsCancelled()
		{
			using var run = new GameRun();
			run.Run("wait 2");
			bool full = GameMaster.gameConfig.FullScreen;
			// F5 pressed in BootConfig leaves the setting unchanged.
			run.Run("press F5");
			Assert.Equal(full, GameMaster.gameConfig.FullScreen);

			run.Run("press Return", "wait 1", "press F5");
			Assert.Equal(!full, GameMaster.gameConfig.FullScreen);
			Assert.Equal(!full, Screen.fullScreen);

			// The first quit is held back for a frame, in which the window turns 150×190 windowed;
			// the next frame lets it through.
			Host.Quit();
			run.Run("wait 1");
			Assert.False(Host.HasQuit);
			Assert.Equal((150, 190, false), (Screen.width, Screen.height, Screen.fullScreen));
			run.Run("wait 1");
			Assert.True(Host.HasQuit);
		}
	}
}
