// Jobs of the debug title, the log viewer and FPS counter, and the asset demos' and the author's helper
// scripts, each started by name as the Player's --scene does.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts a GameRun on a scene by name, runs frames and checks components found
	/// through Host.AllObjects and GameRun.Live.
	/// </summary>
	public class ToolsTests
	{
		static T Named<T>(string name) where T : Component
		{
			// Single throws when no object or more than one has the name, and GetComponent gives
			// null when the object lacks T.
			return Host.AllObjects().Single(o => o.name == name).GetComponent<T>();
		}

		[Fact]
		public void DebugTitle_KeysPickCharacterDifficultyStageAndQuality_ThenAskForTheStgLoader()
		{
			using var run = new GameRun(scene: "TestTitle");
			run.Run("wait 2");
			Assert.Equal("TestTitle", Application.loadedLevelName);
			// This scene starts without the MasterLoader that the normal boot uses.
			Assert.Equal(0, GameRun.Count<MasterLoader>());
			Assert.Equal("Medium", Named<TextMesh>("QualityText").text);

			// Three keys pressed in one frame move the quality readout from Medium to High.
			run.Run("press 2", "press 3", "press r", "wait 1");
			Assert.Equal("High", Named<TextMesh>("QualityText").text);
			// Press 9 sets stage 9, Marisa, Hard and Performance mode, turns on BossDistortion and
			// loads STGLoadScene.
			run.Run("press 9", "wait 2");
			Assert.Equal(GameMaster.ePlayerID.Marisa, GameMaster.playerUnitID);
			Assert.Equal(GameMaster.eDifficulty.Hard, GameMaster.GameDifficulty);
			Assert.Equal(9, GameMaster.NowStage);
			Assert.Equal(GameMaster.eGameMode.Performance, GameMaster.GameMode);
			Assert.True(GameMaster.effectOption.BossDistortion);
			Assert.Equal("STGLoadScene", Application.loadedLevelName);
			GameRun.NoExceptions();
		}

		[Fact]
		public void FpsCounterShowsTheFrameRate_AndTheLogViewerStaysToDrawInLaterScenes()
		{
			using var run = new GameRun();
			run.Run("wait 70");
			Assert.Equal("BootConfig", Application.loadedLevelName);
			// The counter shows two decimals, and at the fixed 60 frames a second it reads 60.00.
			Assert.Equal("60.00 FPS", GameRun.Live<FPScounter>().GetComponent<TMPro.TextMeshPro>().text);
			Assert.Same(GameRun.Live<Reporter>().gameObject, GameRun.Live<ReporterGUI>().gameObject);
			GameRun.NoExceptions();
		}

		[Fact]
		public void EffectDemo_ButtonsAndAClickOnTheWallSpawnEffects_ThatTurnFlickerAndRemoveThemselves()
		{
			using var run = new GameRun(scene: "EffectDemo");
			run.Run("wait 2", "click Burst", "click Billboard", "wait 1");
			var burst = GameRun.Live<WFX_AutoDestructShuriken>().transform;
			var billboard = GameRun.Live<WFX_ParticleMeshBillboard>().transform;
			Assert.True(burst.position == new Vector3(0f, 2f, 0f));
			Quaternion turned = burst.rotation;
			Assert.NotEqual(0f, turned.eulerAngles.y);
			Vector3 seen = billboard.rotation * billboard.GetComponent<ParticleSystemRenderer>().mesh.vertices[0];
			// The billboard's rotation turns the mesh's first vertex to face exactly
			// Vector3.right.
			Assert.True(seen == Vector3.right, seen.ToString());

			Light light = burst.GetComponent<Light>();
			int toggles = 0;
			// Counts each change of the light's enabled flag. Host.FrameCount < 40 ends the loop
			// if the flicker stops before ten changes.
			for (bool was = light.enabled; toggles < 10 && Host.FrameCount < 40; run.Run("wait 1"))
				if (light.enabled != was) { toggles++; was = light.enabled; }
			Assert.Equal(10, toggles);
			// The burst's rotation is set once at spawn and stays unchanged while it flickers.
			Assert.True(turned == burst.rotation);

			run.Run("mouse 75 95", "press \"mouse 0\"");
			var hit = Host.AllObjects().Select(o => o.GetComponent<WFX_AutoDestructShuriken>()).Last(c => c != null).transform;
			// A click at screen point 75, 95 hits the wall and spawns an effect at (0, 0, 4.5).
			Assert.True(hit.position == new Vector3(0f, 0f, 4.5f), hit.position.ToString());
			run.Run("wait 180");
			// After 180 frames both kinds of effect object have removed themselves.
			Assert.Equal(0, GameRun.Count<WFX_AutoDestructShuriken>() + GameRun.Count<WFX_Demo_DeleteAfterDelay>());
			GameRun.NoExceptions();
		}

		[Fact]
		public void BloomDemo_TheCubeGlowsAgainstTheMainCube_AndTheCameraCirclesTheCentre()
		{
			using var run = new GameRun(scene: "BloomDemo");
			run.Run("wait 30");
			var cube = GameRun.Live<SENBDLGlowingOrbitingCube>();
			Color glow = cube.GetComponent<Light>().color;
			Assert.Equal(glow, cube.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"));
			Assert.InRange(glow.r, 0.0001f, 0.1f);
			Transform cam = GameRun.Live<SENBDLCameraAnimation>().transform;
			Assert.InRange(cam.position.magnitude, 15f, 50f);
			// The camera looks straight at the origin: its forward is the negated, normalised
			// position.
			Assert.True(cam.forward == -cam.position.normalized);
			GameRun.NoExceptions();
		}

		[Fact]
		public void TestScene_HelpersTurnSpawnScrollAnimateAndDestroyInTheFrameLoop()
		{
			using var run = new GameRun(scene: "TestScene");
			run.Run("wait 2", "axis \"Mouse X\" 1 2", "axis \"Mouse Y\" 1 2");
			// One unit on each mouse axis gives 330 degrees, that is −30, of pitch and 30 of yaw.
			Assert.True(GameRun.Live<MouseLook>().transform.localEulerAngles == new Vector3(330f, 30f, 0f));
			Assert.Equal(12, Host.AllObjects().Count(o => o.GetComponent<TMPro.TextMeshPro>()?.text == "@"));
			Assert.Equal(150, GameRun.Live<FrameBufferTextureController>().Rtex.width);

			var loop = GameRun.Live<SpriteAnimator_Loop>().GetComponent<SpriteRenderer>();
			Sprite shown = loop.sprite;
			float yaw = GameRun.Live<Rotate>().transform.eulerAngles.y;
			run.Run("wait 1");
			Assert.NotSame(shown, loop.sprite);
			// At 60 frames a second, 100 degrees a second turns 100 / 60 ≈ 1.667 degrees in one
			// frame.
			Assert.Equal(100f / 60f, GameRun.Live<Rotate>().transform.eulerAngles.y - yaw, 3);
			Assert.NotEqual(Color.red, GameRun.Live<SpriteColorTransController>().GetComponent<SpriteRenderer>().color);
			var charge = GameRun.Live<ChageEffectController>().GetComponent<ParticleSystem>();
			Assert.Equal(12 + 6, charge.GetParticles(new ParticleSystem.Particle[100]));

			ComboParticleFactory.CreateComboShower(Vector2.zero, 3, 100);   // nothing in the game's flow calls it
			run.Run("wait 1");
			Assert.Equal(2, GameRun.Live<ComboShower>().GetComponentsInChildren<SpriteRenderer>().Length);
			GameRun.Live<GlazeLevelGaugeController>().SendMessage("SetGaugeValue", 0.25f);
			STGManager.PlayerPosition = new Vector2(3f, 0f);
			run.Run("wait 60");
			Assert.Equal(0.25f, GameRun.Live<GlazeLevelGaugeController>().transform.GetChild(0).localPosition.y, 3);
			// With the player at x = 3, the mover settles at a tenth of that, 0.3.
			Assert.Equal(0.3f, GameRun.Live<SpellEffectCameraMover>().transform.localPosition.x, 3);
			Assert.True(GameRun.Live<SlashMove>().transform.position.z > 0.9f);
			Assert.NotEqual(0f, GameRun.Live<Mahoujin>().transform.eulerAngles.y);
			// After 60 frames the timed objects and the combo shower have destroyed themselves.
			Assert.Equal(0, GameRun.Count<SmartDestroyTimer>() + GameRun.Count<ComboShower>());
			Assert.True(GameRun.Live<PassageWay>().transform.position.z < -4f);
			Assert.True(GameRun.Live<TestBGController>().transform.position == Vector3.zero);
			GameRun.NoExceptions();
		}
	}
}
