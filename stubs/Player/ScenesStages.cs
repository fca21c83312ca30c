// Stage scenes, loaded beside MainSTG: each holds the root tagged StageObjects with its StageN script and
// what that script moves, and an EnemyGenerator whose posters release the stage's lesser enemies
// (poster x, y = spawn point, z = release time in seconds). Times, HP and scores are placeholders.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>Stage 1: the bank side it scrolls, one poster per stage-1 enemy class, and its boss Aya
		/// (released at StageTime 106) with her spell back effect and music.</summary>
		static void Stage1()
		{
			var stage = StageRoot<Stage1>("Stage1", "1-Way", "1-Boss");
			Set(stage, "BankSideObject", Obj("BankSide", stage.gameObject));
			Set(stage, "Aya", Boss<Aya_Boss>("Aya_Boss", "Aya").gameObject);
			Set(stage, "AyaSBEC", SBEC(stage.gameObject, "AyaSBEC"));
			var strong = Enemy<StrongFaily_s1>("StrongFaily_s1", EnemyManager.e_Character.BIG_RED, 40000, 10000);
			strong.HayamawashiPrefab_L = Hayamawashi("HayamawashiL", LesserFaily.MoveType.LeftSideToRightUp);
			strong.HayamawashiPrefab_R = Hayamawashi("HayamawashiR", LesserFaily.MoveType.RightSideToLeftUp);
			Posters(stage.gameObject,
				(Enemy<DownUpper_s1>("DownUpper_s1", EnemyManager.e_Character.NORMAL_BLUE, 3000, 1000).gameObject, new Vector3(0f, 6f, 2f)),
				(Enemy<RtoLUpper_s1>("RtoLUpper_s1", EnemyManager.e_Character.NORMAL_GREEN, 3000, 1000).gameObject, new Vector3(6f, 3f, 4f)),
				(Wyvern("WyvernL", Wyvern_SideToDown_s1.Side.Left), new Vector3(-6f, 1f, 7f)),
				(Wyvern("WyvernR", Wyvern_SideToDown_s1.Side.Right), new Vector3(6f, 1f, 7f)),
				(strong.gameObject, new Vector3(0f, 6f, 12f)));
		}

		static GameObject Wyvern(string name, Wyvern_SideToDown_s1.Side from)
		{
			var w = Enemy<Wyvern_SideToDown_s1>(name, EnemyManager.e_Character.BIG_BLUE, 12000, 3000);
			w.MoveFrom = from;
			return w.gameObject;
		}

		/// <summary>The generator StrongFaily_s1 leaves behind: a stream of lesser fairies until its finish time.</summary>
		static GameObject Hayamawashi(string name, LesserFaily.MoveType move)
		{
			var g = Host.Prefab(name).AddComponent<Hayamawashi_Generator>();
			var faily = Enemy<LesserFaily>(name + "Faily", EnemyManager.e_Character.NORMAL_RED, 2000, 500);
			faily.moveType = move;
			faily.attackType = LesserFaily.AttackType.OneShoot;
			g.PostPrefab = faily.gameObject;
			g.EnemyNum = 5;                              // placeholders from here
			g.EmitTimeSpan = 0.4f;
			g.RandomMixRange = new Vector2(0f, -1f);
			g.RandomMaxRange = new Vector2(0f, 1f);
			g.HayamawashiFinishTime = 90f;
			return g.gameObject;
		}

		// ---- the shape every stage shares -------------------------------------------------------
		/// <summary>The root tagged StageObjects holding the StageN script, the camera it slides and the
		/// stage's music (removed with the root when the next stage loads).</summary>
		static T StageRoot<T>(string name, params string[] music) where T : BaseStageManager
		{
			var root = Obj(name, null, "StageObjects");
			var stage = root.AddComponent<T>();
			Set(stage, "SlideMainCamera", Obj("SlideMainCamera", root));
			Sounds(music).transform.parent = root.transform;
			return stage;
		}

		/// <summary>The stage's EnemyGenerator: one ObjectPoster per (prefab, spawn x, y and release time z).</summary>
		static EnemyGenerator Posters(GameObject root, params (GameObject prefab, Vector3 at)[] posts)
		{
			var generator = Obj("EnemyGenerator", root).AddComponent<EnemyGenerator>();
			var parent = Obj("Posts", generator.gameObject);
			Set(generator, "ParentPost", parent);
			foreach (var (prefab, at) in posts)
			{
				var poster = Add<ObjectPoster>(prefab.name + "Post", parent);
				poster.transform.position = at;
				poster.PostPrefab = prefab;
			}
			return generator;
		}

		/// <summary>A lesser enemy: its hit circle, character sprite, HP and score.</summary>
		static T Enemy<T>(string name, EnemyManager.e_Character sprite, int maxHP, int score) where T : LesserEnemy
		{
			var e = Host.Prefab(name);
			Circle(e, 0.4f);   // placeholder radius
			var enemy = e.AddComponent<T>();
			Set(enemy, "CharacterSprite", sprite);
			Set(enemy, "MaxHP", maxHP);
			Set(enemy, "BaseScore", score);
			return enemy;
		}
	}
}
