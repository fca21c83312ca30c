// Stage play: the STG loading screen and MainSTG, the scene of managers, factories, pools, HUD and the
// two player units that every stage scene is loaded beside. Numbers that are not art (speeds, radii,
// pool sizes, HP) are placeholders.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>The sounds MainSTG's scripts play by name (stage music lives with its stage, boss sounds with BossSide).</summary>
		static readonly string[] STGSounds = {
			"Shoot1", "Shoot2", "Shoot1Hit", "Shoot2Hit", "ChargeHalf", "ChargeSet", "ChargeShot1", "ChargeHit1", "ChargeHit2",
			"Boomerang", "Slash", "ThunderSparkCharge", "ThunderSparkFire1", "Glaze", "PlayerDamage", "PlayerDead", "GetHP",
			"HPItemGet", "Extend", "FailyExplosion", "FailyExplosion2",
		};

		static void MainSTG()
		{
			Sounds(new string[0], STGSounds);
			var stg = Obj("STGManager", null, "STGManager").AddComponent<STGManager>();
			CamerasAndMasks(stg);
			Set(stg, "PlayerUnitPrefabs", new[] { ReimuUnit(), MarisaUnit() });
			Obj("CollisionManager").AddComponent<CollisionManager>();
			PauseManagerObj();
			UIManagerObj();
			ScoreManagerObj();
			Bullets();
			ItemsParticlesCounters();
			EnemyPools();
			TalkScenes();
			BossSide();
		}

		// ---- cameras, masks and the pause side ----------------------------------------------------
		/// <summary>The cameras STGManager moves and shakes (Camera_Controller), the burn effect and the
		/// three full-screen masks it fades.</summary>
		static void CamerasAndMasks(STGManager stg)
		{
			Set(stg, "MainCamera", Obj("MainCamera"));
			var stgCamera = Obj("STGCamera");
			stgCamera.AddComponent<Camera_Controller>();
			Set(stg, "BurnColorEffector", stgCamera.AddComponent<MyColorBurnEffect>());
			Set(stg, "STGCamera", stgCamera);
			var outFrame = Obj("OutFrameCamera");
			outFrame.AddComponent<Camera_Controller>();
			Set(stg, "OutFrameCamera", outFrame);
			Set(stg, "BackGroundBlackMaskSRer", Add<SpriteRenderer>("BackGroundBlackMask"));
			Set(stg, "ForeGroundBlackMaskSRer", Add<SpriteRenderer>("ForeGroundBlackMask"));
			Set(stg, "ForeGroundWhiteMaskSRer", Add<SpriteRenderer>("ForeGroundWhiteMask"));
		}

		/// <summary>What STGManager.PlayerIsDead and a pause dereference, up to the menus: PauseSelections and
		/// LoseSelections (GUISelections with their receivers) come with the pause menus.</summary>
		static PauseManager PauseManagerObj()
		{
			var pause = Obj("PauseManager").AddComponent<PauseManager>();
			var blur = Obj("BlurCamera");
			Set(pause, "BR", blur.AddComponent<Blur>());
			blur.SetActive(false);
			Set(pause, "BlurCamera", blur);
			var pauseCamera = Obj("PauseCamera");
			pauseCamera.SetActive(false);
			Set(pause, "PauseCamera", pauseCamera);
			Set(pause, "MaskSRer", Add<SpriteRenderer>("PauseMask"));
			PauseMenus(pause);
			return pause;
		}

		// ---- HUD --------------------------------------------------------------------------------
		static void UIManagerObj()
		{
			var ui = Obj("UIManager", null, "UIManager");
			var uim = ui.AddComponent<UIManager>();
			uim.RightFrame = Obj("RightFrame", ui);
			uim.LeftFrame = Obj("LeftFrame", ui);
			uim.RightShutter = Obj("RightShutter", ui);
			uim.LeftShutter = Obj("LeftShutter", ui);

			var mp = Obj("MPGauge", ui);
			var mpg = mp.AddComponent<MPGaugeController>();
			Set(mpg, "GaugeBar", mp.AddComponent<EnergyBar>());
			var mesh = Obj("GaugeMesh", mp);
			mesh.AddComponent<MeshRenderer>();
			Set(mpg, "GaugeBarLL", mesh.AddComponent<MeshGaugeController>());
			Obj("GaugeTop", mp);
			Set(mpg, "GaugeGridPrefab", Host.Prefab("GaugeGrid"));
			Set(mpg, "ChargeGridPrefab", Host.Prefab("ChargeGrid"));
			Set(mpg, "BombIconPrefab", Host.Prefab("BombIcon"));
			Set(uim, "MPGauge", mp);

			var icon = Host.Prefab("HPIcon");
			icon.AddComponent<HPIconController>();
			Add<SpriteRenderer>("Fire", icon).gameObject.AddComponent<HPFireController>();
			Set(uim, "HPIconPrefab", icon);
			Set(uim, "HPIconLocalPosition", new Vector3(-1f, -3f, 0f));   // placeholder
			Set(uim, "HPIconYSpan", 0.5f);                                // placeholder
			var extend = Obj("HPExtendGauge", ui);
			Set(extend.AddComponent<HPExtendGaugeController>(), "Fire", Add<SpriteRenderer>("Fire", extend).gameObject);
			Set(uim, "HPExtendGaugeObject", extend);
			Set(uim, "CurrentHPScoreObject", Number("CurrentHP", ui));
			Set(uim, "MaximumHPScoreObject", Number("MaximumHP", ui));
			Set(uim, "GlazeGaugeBar", Add<EnergyBar>("GlazeGauge", ui));
		}

		static void ScoreManagerObj()
		{
			var score = Obj("ScoreManager");
			var sm = score.AddComponent<ScoreManager>();
			foreach (var name in new[] { "MaxScore", "CurrentScore", "Leverage", "BaseScore", "MultipliedScore", "NextExtend" })
				Set(sm, name + "Object", Number(name, score));
			sm.FinalRateScoreController = Number("FinalRate", score).GetComponent<ScoreController>();
			var combo = Obj("ComboTime", score);
			var ctc = combo.AddComponent<ComboTimeController>();
			Set(ctc, "CircleGaugePrefab", CircleGaugePrefab("ComboCircle"));
			Set(ctc, "CircleGaugeShadowPrefab", CircleGaugePrefab("ComboCircleShadow"));
			Set(sm, "ComboTimeObject", combo);
		}

		/// <summary>A HUD number: ScoreController over a TextMesh.</summary>
		static GameObject Number(string name, GameObject parent)
		{
			var go = Obj(name, parent);
			go.AddComponent<TextMesh>();
			go.AddComponent<ScoreController>();
			return go;
		}

		static GameObject CircleGaugePrefab(string name)
		{
			var gauge = Host.Prefab(name);
			gauge.AddComponent<LineRenderer>();
			gauge.AddComponent<CircleGauge>();
			return gauge;
		}

		// ---- factories, pools and their prefabs -----------------------------------------------
		/// <summary>The enemy-bullet pool with one prefab per ShotAType, and the player's damage spheres.</summary>
		static void Bullets()
		{
			var bullets = Obj("BulletFactory").AddComponent<BulletFactory>();
			var types = new GameObject[12];   // one per ShotAType value
			for (int i = 0; i < types.Length; i++) types[i] = ShotAType("ShotA" + i);
			Set(bullets, "ShotAPrefabs", types);
			Set(bullets, "DefaultShotA", DefaultShotA());
			var sphere = Host.Prefab("DamageSphere");
			Circle(sphere);
			sphere.AddComponent<DamageSphereController>();
			Set(Obj("DamageSphereFactory").AddComponent<DamageSphereFactory>(), "DamageSpherePrefab", sphere);
		}

		static void ItemsParticlesCounters()
		{
			var items = Obj("ItemFactory").AddComponent<ItemFactory>();
			Set(items, "DefaultItemPrefab", Add<ItemController>("Item", Host.Prefab("Item")).gameObject);
			Set(items, "BigHP_ItemPrefab", BigItem("BigHPItem", "HP"));
			Set(items, "BigBG_ItemPrefab", BigItem("BigMPItem", "MP"));

			var particles = new GameObject[8];   // one per ParticleFactory.e_Particle; the boss effects stay blank
			for (int i = 0; i < particles.Length; i++)
			{
				var e = (ParticleFactory.e_Particle)i;
				particles[i] = Host.Prefab(e.ToString());
				if (e == ParticleFactory.e_Particle.FAILY_EXPLOSION || e == ParticleFactory.e_Particle.ENEMY_CIRCLE_EXPLOSION
					|| e == ParticleFactory.e_Particle.MAGIC_CIRCLE_EXPLOSION || e == ParticleFactory.e_Particle.BIG_FAILY_EXPLOSION)
				{
					particles[i].AddComponent<SpriteRenderer>();
					particles[i].AddComponent<MyTextureAnimation>().Sprites = Blank<Sprite>(4);
				}
			}
			Set(Obj("ParticleFactory").AddComponent<ParticleFactory>(), "Prefabs", particles);

			Set(Obj("CounterFactory").AddComponent<CounterFactory>(), "insCounterPrefab", Add<CounterGenerator>("Counter", Host.Prefab("Counter")).gameObject);
		}

		/// <summary>The familiar pools, the InstanceManager pool of graze sparks with the PrefabCarrier that
		/// names them, and the lesser enemies' character sprites.</summary>
		static void EnemyPools()
		{
			var familiars = new[] { Familiar<MagicCircle_FamiliarEnemy>("MagicCircle"), Familiar<VoidEnemy_Familiar>("VoidFamiliar"), Familiar<EnemyCircle_FamiliarEnemy>("EnemyCircle") };
			var pool = Obj("PoolEnemyFactory").AddComponent<PoolEnemyFactory>();
			Set(pool, "ObjectEnemyPrefab", familiars);
			pool.caches = new PoolEnemyFactory.ObjectData[3];
			for (int i = 0; i < 3; i++) pool.caches[i] = new PoolEnemyFactory.ObjectData { prefab = familiars[i], cacheSize = 32 };   // placeholder size

			var carrier = Obj("PrefabCarrier").AddComponent<PrefabCarrier>();
			carrier.GlazeEffect = Host.Prefab("GlazeEffect");
			carrier.GlazeEffect.AddComponent<SpriteRenderer>();
			carrier.GlazeEffect.AddComponent<GlazeEffectController>();
			carrier.BigFailyCircle = Host.Prefab("BigFailyCircle");
			Obj("InstanceManager").AddComponent<InstanceManager>().caches = new[] { new InstanceManager.ObjectData { prefab = carrier.GlazeEffect, cacheSize = 64 } };   // placeholder size

			var chara = Host.Prefab("FailyCharacter");
			chara.AddComponent<SpriteRenderer>();
			var fsc = chara.AddComponent<FailySpriteController>();
			Set(fsc, "FrontSprites", Blank<Sprite>(4));
			Set(fsc, "SideSprites", Blank<Sprite>(4));
			Set(fsc, "TransSprites", Blank<Sprite>(3));
			var three = new[] { chara, chara, chara };   // red, blue, and purple/yellow/green share one blank character
			var em = Obj("EnemyManager").AddComponent<EnemyManager>();
			foreach (var family in new[] { "Big", "Maid", "Normal" }) Set(em, family + "FailyCharacterPrefabs", three);
		}

		/// <summary>The pooled enemy bullet: the look of each ShotAType is copied onto it when it is fired.</summary>
		static GameObject DefaultShotA()
		{
			var shot = Host.Prefab("DefaultShotA");
			shot.AddComponent<SpriteRenderer>();
			Circle(shot);
			var trail = Host.Prefab("BulletTrail");   // the trail ShotA.AddTrail hangs on a bullet
			trail.AddComponent<TrailRenderer>();
			Set(shot.AddComponent<ShotA>(), "BulletTrailPrefab", trail);
			Add<SpriteRenderer>("BulletCreateEffect", shot).gameObject.AddComponent<BulletCreateEffect>();
			Add<SpriteRenderer>("BulletDeadEffect", shot).gameObject.AddComponent<BulletDeadEffect>();
			return shot;
		}

		/// <summary>One bullet type: 7 colours of blank sprites, its create and dead effects, a hit circle.</summary>
		static GameObject ShotAType(string name)
		{
			var type = Host.Prefab(name);
			type.AddComponent<SpriteRenderer>();
			Circle(type, 0.08f);   // placeholder radius
			var info = type.AddComponent<ShotAInfo>();
			var create = Host.Prefab(name + "Create");
			create.AddComponent<SpriteRenderer>();
			create.AddComponent<BulletCreateEffectInfo>().Sprites = Blank<Sprite>(ShotAInfo.ColorNum);
			var dead = Host.Prefab(name + "Dead");
			dead.AddComponent<SpriteRenderer>();
			var deadInfo = dead.AddComponent<BulletDeadEffectInfo>();
			info.ShotGraphics = new ShotAInfo.CShotGraphic[ShotAInfo.ColorNum];
			deadInfo.EffectGraphics = new BulletDeadEffectInfo.CEffectGraphic[ShotAInfo.ColorNum];
			for (int c = 0; c < ShotAInfo.ColorNum; c++)
			{
				info.ShotGraphics[c] = new ShotAInfo.CShotGraphic { MainSprite = Blank<Sprite>(2) };
				deadInfo.EffectGraphics[c] = new BulletDeadEffectInfo.CEffectGraphic { MainSprite = Blank<Sprite>(4) };
			}
			info.TrailInfo = new ShotAInfo.CTrailInfo();   // the trail's time and widths: its own defaults
			info.CreateEffectprefab = create;
			info.DeadEffectprefab = dead;
			return type;
		}

		static GameObject BigItem(string name, string type)
		{
			var item = Host.Prefab(name);
			Set(item.AddComponent<BigItemController>(), "ItemType", type);
			return item;
		}

		static GameObject Familiar<T>(string name) where T : FamiliarEnemy
		{
			var f = Host.Prefab(name);
			f.AddComponent<SpriteRenderer>();
			Circle(f, 0.3f);   // placeholder radius
			f.AddComponent<T>();
			return f;
		}

		// ---- the player units -------------------------------------------------------------------
		/// <summary>playerUnitID 0: the boomerang unit (burst of 3 short shots, boomerang charge, slash bomb).</summary>
		static GameObject ReimuUnit()
		{
			var unit = PlayerUnit<PlayerUnitTypeB_1>("ReimuUnit", "Reimu", out var b1);
			b1.BulletPrefab = Shots<PlayerShot1>("ReimuShot");
			Set(b1, "SlashEffectPrefab", Effect("SlashEffect", 0.5f));
			Set(b1, "BradeEffectPrefab", Effect("BradeEffect", 0.5f));
			var boomerangs = Obj("BoomerangManager", unit).AddComponent<BoomerangManager>();
			Set(boomerangs, "Curve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
			var levels = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				levels[i] = Host.Prefab("Boomerang" + i);
				Circle(levels[i], 0.3f);   // placeholder radius
				var bc = levels[i].AddComponent<BoomerangController>();
				bc.MoveTime = 1f;   // placeholder
				bc.Range = 3f;      // placeholder
				Set(bc, "SRer", levels[i].AddComponent<SpriteRenderer>());
				Set(bc, "AddSRer", Add<SpriteRenderer>("Add", levels[i]));
			}
			Set(boomerangs, "Boomerang", levels);
			return unit;
		}

		/// <summary>playerUnitID 1: the thunder unit (burst of 2 shots, piercing charge shot, thunder-spark bomb).</summary>
		static GameObject MarisaUnit()
		{
			var unit = PlayerUnit<PlayerUnitTypeB_2>("MarisaUnit", "Marisa", out var b2);
			b2.BulletPrefab = Shots<MyShot1>("MarisaShot");
			b2.BulletPrefab2 = Shots<MyShot2>("MarisaChargeShot");
			var spark = Obj("ThunderSpark", unit);
			spark.AddComponent<ThunderSparkController>();
			foreach (var name in new[] { "Charge", "Charge2", "BlackThunder", "ShockWave" }) Add<ParticleSystem>(name, spark);
			foreach (var name in new[] { "Spark", "BlackSpark" })
			{
				var ps = Add<ParticleSystem>(name, spark).gameObject;
				ps.AddComponent<ParticleSystemRenderer>();
				ps.AddComponent<SparkController>();
			}
			for (int i = 1; i <= 4; i++) Add<MeshRenderer>(i + "MR", spark).gameObject.AddComponent<SparkRingController>();
			return unit;
		}

		/// <summary>What both units share: the root tagged Player with its hit circle and Animator, the charge
		/// gauge, the graze circle tagged GlazeObject, the sprite animator, the slow-mode centre, effects.</summary>
		static GameObject PlayerUnit<T>(string name, string cutIn, out T bpu) where T : BasePlayerUnit
		{
			var unit = Host.Prefab(name);
			unit.tag = "Player";
			Circle(unit, 0.05f);   // placeholder hit radius
			unit.AddComponent<Animator>();
			bpu = unit.AddComponent<T>();
			bpu.MaxMP = 5;          // placeholder
			bpu.Speed = 6f;         // placeholder
			bpu.LowSpeed = 2.5f;    // placeholder
			Set(bpu, "DeadEffect", Effect("PlayerDeadEffect", 1f));
			Set(bpu, "OptionBloomSRerAry", new SpriteRenderer[0]);
			var impacts = new GameObject[3];
			for (int i = 0; i < 3; i++) impacts[i] = Effect(name + "ShootImpact" + i, 0.2f);
			Set(bpu, "ShootImpact", impacts);
			var cut = Host.Prefab(cutIn + "CutIn");
			cut.AddComponent<SpriteRenderer>();
			Set(cut.AddComponent<CutIn_Sprite_Controller>(), "CharacterType", cutIn);
			Set(cut.AddComponent<SmartDestroyTimer>(), "DestroyTime", 1.5f);
			Set(bpu, "CutInPrefab", cut);

			var gauge = Obj("ChargeGauge", unit);
			var cgc = gauge.AddComponent<ChargeGaugeController>();
			Set(cgc, "GaugePrefab", CircleGaugePrefab("ChargeCircle"));
			Set(cgc, "GaugeFrameSRer", gauge.AddComponent<SpriteRenderer>());
			var graze = Obj("Graze", unit, "GlazeObject");
			Circle(graze, 0.6f);   // placeholder graze radius
			graze.AddComponent<GrazeChecker>();
			var sprite = Obj("Sprite", unit);
			sprite.AddComponent<SpriteRenderer>();
			var psa = sprite.AddComponent<PlayerSpriteAnimator>();
			Set(psa, "FrontSprites", Blank<Sprite>(4));
			Set(psa, "SideSprites", Blank<Sprite>(4));
			Set(psa, "TransSprites", Blank<Sprite>(3));
			var center = Obj("Center", unit);
			var pcc = center.AddComponent<PlayerCenterController>();
			pcc.CenterSRer = center.AddComponent<SpriteRenderer>();
			pcc.CircleInSRer = Add<SpriteRenderer>("CircleIn", center);
			pcc.CircleOutSRer = Add<SpriteRenderer>("CircleOut", center);
			pcc.CircleMiddleSRer = Add<SpriteRenderer>("CircleMiddle", center);
			Set(bpu, "PCC", pcc);
			return unit;
		}

		/// <summary>A shot prefab per level (0..2), each with its hit circle and hit impact.</summary>
		static GameObject[] Shots<T>(string name) where T : BasePlayerShot
		{
			var shots = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				shots[i] = Host.Prefab(name + i);
				shots[i].AddComponent<SpriteRenderer>();
				Circle(shots[i], 0.15f);   // placeholder radius
				var shot = shots[i].AddComponent<T>();
				if (shot is MyShot1 m) m.HitImpact = Effect(name + "HitImpact" + i, 0.2f);
				if (shot is PlayerShot1 p) p.HitImpact = Effect(name + "HitImpact" + i, 0.2f);
			}
			return shots;
		}

		/// <summary>A one-shot effect that removes itself after its time (the game's SmartDestroyTimer).</summary>
		static GameObject Effect(string name, float time)
		{
			var effect = Host.Prefab(name);
			effect.AddComponent<SmartDestroyTimer>().DestroyTime = time;   // placeholder time
			return effect;
		}

		// ---- helpers ------------------------------------------------------------------------------
		/// <summary>A child (or root) holding one component.</summary>
		internal static T Add<T>(string name, GameObject parent = null) where T : Component
		{
			return Obj(name, parent).AddComponent<T>();
		}

		/// <summary>The game's own collider: one circle of the given radius at the object's centre.</summary>
		internal static My_SSV_Collider Circle(GameObject go, float radius = 0f)
		{
			var ssv = go.AddComponent<My_SSV_Collider>();
			ssv.SSV_Informations = radius > 0f ? new[] { new My_SSV_Collider.Info { Radius = radius } } : new My_SSV_Collider.Info[0];
			return ssv;
		}
	}
}
