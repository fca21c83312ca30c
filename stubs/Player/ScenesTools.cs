// Placeholder scenes that no scene of the game's flow loads, started by name (--scene NAME, see README):
// the debug title, and one scene per kind for the asset demos' and the author's helper and test
// scripts that no game-flow script references, instantiates or finds.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>TestTitle: the debug start screen; it writes its prompts to its own TextMesh.</summary>
		static void DebugTitle()
		{
			var title = Obj("TestTitle");
			title.AddComponent<TextMesh>();
			Set(title.AddComponent<TestTitle>(), "QualityText", Obj("QualityText").AddComponent<TextMesh>());
		}

		/// <summary>The effects demo: demoGUI's buttons and a click on the wall spawn the demo's effects.</summary>
		static void EffectDemo()
		{
			Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
			// Burst: a one-shot particle system (placeholder: 1 s) that removes itself when its
			// particles are gone, turned a random way, with a flickering light.
			var burst = Host.Prefab("Burst");
			ParticleSystem ps = burst.AddComponent<WFX_AutoDestructShuriken>().particleSystem;
			ps.loop = false;
			ps.duration = ps.startLifetime = 1f;
			burst.AddComponent<WFX_Demo_RandomDir>();
			burst.AddComponent<WFX_LightFlicker>();
			// Billboard: turns its mesh (blank, one vertex) to the camera; removed after its delay.
			var billboard = Host.Prefab("Billboard");
			billboard.AddComponent<WFX_ParticleMeshBillboard>().GetComponent<ParticleSystemRenderer>().mesh = new Mesh { vertices = new[] { Vector3.right } };
			billboard.AddComponent<WFX_Demo_RandomDir>();
			billboard.AddComponent<WFX_Demo_DeleteAfterDelay>();
			var effects = new[] { burst, billboard };
			Obj("demoGUI").AddComponent<demoGUI>().explosions = effects;
			var demo = Obj("WFX_Demo").AddComponent<WFX_Demo>();
			demo.ParticleExamples = effects;
			var wall = Obj("Wall");
			wall.transform.position = new Vector3(0f, 0f, 5f);
			wall.AddComponent<Collider>().size = new Vector3(10f, 10f, 1f); // placeholder size
			wall.AddComponent<WFX_Demo_Wall>().demo = demo;
		}

		/// <summary>The bloom demo: a cube glowing against the main cube's colour, and the orbiting camera.</summary>
		static void BloomDemo()
		{
			Obj("MainCube").AddComponent<SENBDLMainCube>();
			var cube = Obj("OrbitingCube");
			cube.AddComponent<MeshRenderer>();
			cube.AddComponent<Light>();
			cube.AddComponent<SENBDLGlowingOrbitingCube>();
			Obj("Camera").AddComponent<Camera>().gameObject.AddComponent<SENBDLCameraAnimation>();
		}

		/// <summary>The author's helper and test scripts, each on its own object.</summary>
		static void TestScene()
		{
			Obj("Camera").AddComponent<Camera>().gameObject.AddComponent<MouseLook>();
			Obj("Rotate").AddComponent<Rotate>();
			Obj("Benchmark03").AddComponent<Benchmark03>();
			Obj("HPGauge").AddComponent<MeshRenderer>().gameObject.AddComponent<HPGauge>();
			Obj("PassageWay").AddComponent<PassageWay>();
			Obj("TestBG").AddComponent<TestBGController>();
			Obj("TestArrange").AddComponent<TestArrange>();
			Obj("Test").AddComponent<Test>();
			Obj("FrameLine").AddComponent<FrameLine>();
			Obj("Boss_CutIn").AddComponent<Boss_CutIn_Controller>();
			var charge = Obj("ChageEffect");
			charge.AddComponent<ParticleSystem>().emissionRate = 0f; // placeholder: only the script emits
			charge.AddComponent<ChageEffectController>();
			Obj("FrameBuffer").AddComponent<FrameBufferTextureController>().Rtex = new RenderTexture(1, 1, 0); // blank
			var loop = Obj("SpriteLoop");
			loop.AddComponent<SpriteRenderer>();
			Set(loop.AddComponent<SpriteAnimator_Loop>(), "Sprites", Blank<Sprite>(2));
			var colour = Obj("ColorTrans");
			colour.AddComponent<SpriteRenderer>().color = Color.red; // placeholder: a coloured sprite
			colour.AddComponent<SpriteColorTransController>();
			Obj("SmartDestroyTimer").AddComponent<SmartDestroyTimer>().DestroyTime = 1f; // placeholder
			var gauge = Obj("GlazeLevelGauge");
			Obj("GaugeMask", gauge);
			Set(gauge.AddComponent<GlazeLevelGaugeController>(), "GaugeMaskMaxPosition", Vector3.up); // placeholder
			Obj("Mahoujin").AddComponent<MeshRenderer>().gameObject.AddComponent<Mahoujin>();
			Obj("SpellEffectCameraMover").AddComponent<SpellEffectCameraMover>();
			Obj("SlashMove").AddComponent<SlashMove>();
			var shower = Host.Prefab("ComboShower");
			var showerScript = shower.AddComponent<ComboShower>();
			Set(showerScript, "ChildSpritePrefab", Host.Prefab("ComboDigit").AddComponent<SpriteRenderer>().gameObject);
			Set(showerScript, "HitNumberSprites", Blank<Sprite>(10));
			Set(Obj("ComboParticleFactory").AddComponent<ComboParticleFactory>(), "ComboShowerPrefab", shower);
		}
	}
}
