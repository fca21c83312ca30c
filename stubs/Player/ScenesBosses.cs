// The boss side: what MainSTG holds for every boss (the HP gauge prefab, the spell-name rings and strings,
// the boss sounds), the boss prefab every stage instantiates (BaseBoss with its sprite child, effects,
// magic circle and ring, charge and cut-in) and a stage's spell back effect. The familiars and unique
// actions of the *_U folders need no prefab of their own: they run on MainSTG's familiar pools. Radii,
// speeds, times and scores are placeholders.
using System;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>The sounds every boss and its familiars play by name (boss music lives with its stage).</summary>
		static readonly string[] BossSounds = {
			"BossSpellIn", "BossSpellIn2", "BossSpellOut", "BossCharge", "BossExplosion", "BossExplosion2",
			"FamiliaCircleAppear", "FamiliaCircleDead",
		};

		/// <summary>MainSTG's part for bosses: PrefabCarrier.BossGauge (BossGaugeController's ring gauge,
		/// dividers and frames), the SpellManager with its SpellStringController (two rings of spell strings
		/// and the going-back warning strings), and the boss sounds.</summary>
		static void BossSide()
		{
			Sounds(new string[0], BossSounds);
			var gauge = Host.Prefab("BossGauge");
			var bgc = gauge.AddComponent<BossGaugeController>();
			Set(bgc, "GaugePrefab", CircleGaugePrefab("BossCircle"));
			Set(bgc, "GaugeSplitPrefab", Add<SpriteRenderer>("BossGaugeSplit", Host.Prefab("BossGaugeSplit")).gameObject);
			Set(bgc, "GaugeFrameSRer", Add<SpriteRenderer>("Frame", gauge));
			Set(bgc, "GaugeFrameBackSRer", Add<SpriteRenderer>("FrameBack", gauge));
			((PrefabCarrier)UnityEngine.Object.FindObjectOfType(typeof(PrefabCarrier))).BossGauge = gauge;

			var spell = Obj("SpellString");
			var ssc = spell.AddComponent<SpellStringController>();
			var stringPrefab = Host.Prefab("SpellStringMesh");
			stringPrefab.AddComponent<MeshRenderer>();
			foreach (var ring in new[] { "RotUp", "RotDown" })
			{
				var rot = Add<RotSpellStringsController>(ring, spell);
				Set(rot, "StringPrefab", stringPrefab);
				rot.RotSpeedAry = new[] { 20f, -25f, 30f, -35f };   // placeholders, one per ring
				Set(ssc, ring, rot);
			}
			var strings = Add<Go_Back_SpellEffect_Controller>("Strings", spell);
			strings.gameObject.AddComponent<Animation>();   // its clip "GoSpellEffectAnimation" is art
			Add<MeshRenderer>("Text", Add<WarningStringRendererController>("Warning", strings.gameObject).gameObject);
			Set(ssc, "Strings", strings);
			Obj("SpellManager").AddComponent<SpellManager>().m_SpellStrController = ssc;
		}

		/// <summary>A boss prefab: T on a root with its hit circle, the sprite on a child (BaseBoss bobs the
		/// child), blank stand and move sprites, the effect prefabs BaseBoss.Awake instantiates, the cut-in
		/// for CharacterType `cutIn` (Aya, Meirin, Patchouli, Frandle, Remilia, Sakuya, Sisters).</summary>
		internal static T Boss<T>(string name, string cutIn) where T : BaseBoss
		{
			var root = Host.Prefab(name);
			Circle(root, 0.4f);   // placeholder radius
			Add<SpriteRenderer>("Sprite", root);
			var boss = root.AddComponent<T>();
			var sprites = Activator.CreateInstance(typeof(BaseBoss).GetField("BossSprite", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).FieldType);
			Set(sprites, "StandSpriteAry", Blank<Sprite>(4));
			Set(sprites, "MoveSpriteLeft", new Sprite());
			Set(sprites, "MoveSpriteRight", new Sprite());
			Set(boss, "BossSprite", sprites);
			Set(boss, "FinalScore", 100);   // placeholder
			Set(boss, "GetMPRate", 0.2f);   // placeholder
			foreach (var ps in new[] { "DistortionGeneratorPrefab", "BlackAuraGeneratorPrefab", "ChargePrefab" })
				Set(boss, ps, Host.Prefab(name + ps).AddComponent<ParticleSystem>().gameObject);
			foreach (var effect in new[] { "RedAuraEffectPrefab", "RedSpellEffectPrefab", "BlueSpellEffectPrefab" })
			{
				var e = Host.Prefab(name + effect);
				e.AddComponent<SpellEffectController>();
				Add<ParticleEmitter>("Emitter", e);
				Set(boss, effect, e);
			}
			var circle = Host.Prefab(name + "MagicCircle");
			var bmc = circle.AddComponent<BossMagicCircle>();
			Set(bmc, "BigCirclePrefab", Add<MeshRenderer>("BigCircle", Host.Prefab(name + "BigCircle")).gameObject);
			Set(bmc, "SmallCirclePrefab", Add<MeshRenderer>("SmallCircle", Host.Prefab(name + "SmallCircle")).gameObject);
			Set(boss, "MagicCirclePrefab", circle);
			var ring = Host.Prefab(name + "MagicRing");
			ring.AddComponent<MeshRenderer>();
			ring.AddComponent<MagicRingController>();
			Set(boss, "MagicRingPrefab", ring);
			var cut = Host.Prefab(name + "CutIn");
			cut.AddComponent<SpriteRenderer>();
			Set(cut.AddComponent<Boss_CutIn_Sprite_Controller>(), "CharacterType", cutIn);
			cut.AddComponent<SmartDestroyTimer>().DestroyTime = 2.5f;   // placeholder: after its 2.2 s slide and fade
			Set(boss, "CutInPrefab", cut);
			return boss;
		}

		/// <summary>A stage's SpellBackEffectController: the backdrop a spell card fades in (one blank sprite).</summary>
		internal static SpellBackEffectController SBEC(GameObject stageRoot, string name)
		{
			var sbec = Obj(name, stageRoot).AddComponent<SpellBackEffectController>();
			Set(sbec, "SRers", new[] { Add<SpriteRenderer>("Back", sbec.gameObject) });
			return sbec;
		}

		/// <summary>The true-boss pair a stage spawns together (Stage5 after Sakuya, the debug stage): TrueFrandle_Boss
		/// and TrueRemilia_Boss on the boss prefab, set into the stage's two fields. They never cut in.</summary>
		static void TrueBosses(BaseStageManager stage, string franField, string remiField)
		{
			Set(stage, franField, Boss<TrueFrandle_Boss>("TrueFrandle_Boss", "Sisters").gameObject);
			Set(stage, remiField, Boss<TrueRemilia_Boss>("TrueRemilia_Boss", "Sisters").gameObject);
		}
	}
}
