// Stage scenes 2-5 and the debug stage, built as Stage1 is (ScenesStages.cs): the root tagged StageObjects
// with the stage script and the scenery it moves, fogs, swaps and scrolls, and an EnemyGenerator whose
// posters release the stage's lesser enemies (x, y = spawn point, z = release time in seconds). The boss
// fields stay empty until the bosses are built. Times, HP, scores, speeds and path nodes are placeholders.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>Stage 2: the lake (with its dust storm) that gives way to the gate under the fog at 120 s;
		/// its boss Meirin at 150 s with her spell back effect and music.</summary>
		static void Stage2()
		{
			var stage = StageRoot<Stage2>("Stage2", "2-Way", "2-Boss");
			var root = stage.gameObject;
			root.transform.Find("SlideMainCamera").gameObject.AddComponent<GlobalFog>();
			var lake = Obj("LakeScene", root);
			Set(stage, "LakeScene", lake);
			Set(stage, "LakeDustStorm", Add<ParticleEmitter>("LakeDustStorm", lake).gameObject);
			var gate = Obj("GateScene", root);
			gate.SetActive(false);
			Set(stage, "GateScene", gate);
			Set(stage, "Meirin", Boss<Meirin_Boss>("Meirin_Boss", "Meirin").gameObject);
			Set(stage, "MeirinSBEC", SBEC(root, "MeirinSBEC"));
			var circle = Enemy<CircleDownUp>("CircleDownUp", EnemyManager.e_Character.NORMAL_GREEN, 3000, 1000);
			circle.MoveTo = CircleDownUp.Side.Right;
			var tank = Enemy<FlyTank>("FlyTank", EnemyManager.e_Character.NORMAL_BLUE, 4000, 1200);
			tank.AttackType = FlyTank.ATtype.Series;
			Posters(root,
				(Enemy<Storm_DowntoUp>("Storm_DowntoUp", EnemyManager.e_Character.NORMAL_RED, 2500, 800).gameObject, new Vector3(-2f, 6f, 3f)),
				(Enemy<Thunder_DownUp>("Thunder_DownUp", EnemyManager.e_Character.NORMAL_BLUE, 2500, 800).gameObject, new Vector3(2f, 6f, 6f)),
				(circle.gameObject, new Vector3(-3f, 6f, 9f)),
				(tank.gameObject, new Vector3(0f, 6f, 12f)));
		}

		/// <summary>Stage 3: the library passage that wraps every 20 units, the mid-boss Patchouli (70 s), the shelf
		/// walls that come after her and bring Frandle, their spell back effects and Frandle's music, and the
		/// Saidaisu generators the stage starts when Patchouli ends.</summary>
		static void Stage3()
		{
			var stage = StageRoot<Stage3>("Stage3", "3-Way", "3-Boss");
			var root = stage.gameObject;
			Set(stage, "MainCamera", Obj("MainCamera", root));
			Set(stage, "Patchouli", Boss<Patchouli_Boss>("Patchouli_Boss", "Patchouli").gameObject);
			Set(stage, "PatchouliSBEC", SBEC(root, "PatchouliSBEC"));
			Set(stage, "Frandle", Boss<Frandle_Boss>("Frandle_Boss", "Frandle").gameObject);
			Set(stage, "FrandleSBEC", SBEC(root, "FrandleSBEC"));
			Set(stage, "Passageway", Obj("Passageway", root));
			var walls = Obj("ShelfWalls", root);
			walls.SetActive(false);
			Set(stage, "ShelfWalls", walls);
			Set(stage, "SaidaisuGeneratorL", Saidaisu("SaidaisuGeneratorL", LesserFaily.MoveType.RightUpToLeftSide));
			Set(stage, "SaidaisuGeneratorR", Saidaisu("SaidaisuGeneratorR", LesserFaily.MoveType.LeftUpToRightSide));
			var heavy = Enemy<Heavy>("Heavy", EnemyManager.e_Character.BIG_RED, 15000, 3000);
			heavy.moveType = Heavy.MoveType.LeftSide;
			var sniper = Enemy<WideSniper>("WideSniper", EnemyManager.e_Character.BIG_BLUE, 12000, 3000);
			sniper.moveType = WideSniper.MoveType.RightSide;
			Posters(root,
				(heavy.gameObject, new Vector3(-6f, 3f, 3f)),
				(Enemy<Wage>("Wage", EnemyManager.e_Character.BIG_BLUE, 12000, 3000).gameObject, new Vector3(0f, 6f, 6f)),
				(sniper.gameObject, new Vector3(6f, 3f, 9f)),
				(Enemy<HardWing>("HardWing", EnemyManager.e_Character.BIG_RED, 15000, 3000).gameObject, new Vector3(-6f, 3f, 12f)));
		}

		/// <summary>A Saidaisu generator: a burst of lesser fairies from the top that turn off to one side.</summary>
		static GameObject Saidaisu(string name, LesserFaily.MoveType move)
		{
			var g = Host.Prefab(name).AddComponent<WideUseEnemyGenerator>();
			var faily = Enemy<LesserFaily>(name + "Faily", EnemyManager.e_Character.MAID_YELLOW, 2000, 500);
			faily.moveType = move;
			faily.attackType = LesserFaily.AttackType.FastShoot;
			g.PostPrefab = faily.gameObject;
			g.EnemyNum = 6;                              // placeholders from here
			g.EmitTimeSpan = 0.5f;
			g.RandomMixRange = new Vector2(-0.5f, 0f);
			g.RandomMaxRange = new Vector2(0.5f, 0.5f);
			return g.gameObject;
		}

		/// <summary>Stage 4: the descent down the shaft, the corridor and the room that the fog swaps in at 90 s;
		/// Remilia_Boss comes when the camera reaches z 188, with her spell back effect RemiliaSBEC.</summary>
		static void Stage4()
		{
			var stage = StageRoot<Stage4>("Stage4", "4-Way");
			var root = stage.gameObject;
			root.transform.Find("SlideMainCamera").gameObject.AddComponent<GlobalFog>();
			var camera = Obj("MainCamera", root);
			camera.transform.position = new Vector3(0f, 45f, 0f);   // placeholder start of the descent
			Set(stage, "MainCamera", camera);
			Set(stage, "DownWay", Obj("DownWay", root));
			foreach (var name in new[] { "RemiWay", "RemiRoom" })
			{
				var part = Obj(name, root);
				part.SetActive(false);
				Set(stage, name, part);
			}
			stage.RemiRoomFuriSP = 0.5f;   // placeholders for the room's sway and bob
			stage.RemiRoomFuriST = 3f;
			stage.RemiRoomUDSP = 0.8f;
			stage.RemiRoomUDST = 1f;
			Set(stage, "Remilia", Boss<Remilia_Boss>("Remilia_Boss", "Remilia").gameObject);
			Set(stage, "RemiliaSBEC", SBEC(root, "RemiliaSBEC"));
			var fly = Enemy<FlyUpper_s4>("FlyUpper_s4", EnemyManager.e_Character.NORMAL_GREEN, 2500, 800);
			var wyvern = Enemy<Wyvern_s4>("Wyvern_s4", EnemyManager.e_Character.BIG_BLUE, 12000, 3000);
			var wing = Enemy<CallWing_s4>("CallWing_s4", EnemyManager.e_Character.BIG_RED, 12000, 3000);
			var wage = Enemy<SideWage_s4>("SideWage_s4", EnemyManager.e_Character.BIG_BLUE, 12000, 3000);
			wage.MoveFrom = SideWage_s4.MoveSide.Right;
			Posters(root,
				(fly.gameObject, new Vector3(-4f, -6f, 3f)),
				(Enemy<Storm_s4>("Storm_s4", EnemyManager.e_Character.NORMAL_RED, 2500, 800).gameObject, new Vector3(2f, 6f, 5f)),
				(Enemy<Thunder_s4>("Thunder_s4", EnemyManager.e_Character.NORMAL_BLUE, 2500, 800).gameObject, new Vector3(-2f, 6f, 7f)),
				(wyvern.gameObject, new Vector3(-6f, 1f, 9f)),
				(wing.gameObject, new Vector3(-5f, -6f, 11f)),
				(Enemy<DownFox_s4>("DownFox_s4", EnemyManager.e_Character.BIG_RED, 12000, 3000).gameObject, new Vector3(0f, 6f, 13f)),
				(Enemy<LastStrong_s4>("LastStrong_s4", EnemyManager.e_Character.BIG_RED, 20000, 5000).gameObject, new Vector3(0f, 6f, 15f)),
				(wage.gameObject, new Vector3(6f, 4f, 17f)));
		}

		/// <summary>Stage 5: the path that wraps 166 times, then the tower that rises in front of it; Sakuya
		/// comes when the tower reaches z 0. The tower loops, its bottom and the clouds serve the later fights.</summary>
		static void Stage5()
		{
			var stage = StageRoot<Stage5>("Stage5", "5-Way", "BreakDay");
			var root = stage.gameObject;
			Set(stage, "MainCamera", Obj("MainCamera", root));
			Set(stage, "TowerWay", Obj("TowerWay", root));
			var towers = Obj("TowersObject", root);
			towers.transform.position = new Vector3(0f, 0f, 100f);   // placeholder: beyond the path until it stops
			Set(stage, "TowerLoop", Obj("TowerLoop", towers));
			towers.transform.Find("TowerLoop").gameObject.SetActive(false);
			Set(stage, "TowerBottom", Obj("TowerBottom", towers));
			towers.SetActive(false);
			Set(stage, "TowersObject", towers);
			Set(stage, "Sakuya", Boss<Sakuya_Boss>("Sakuya_Boss", "Sakuya").gameObject);
			Set(stage, "SakuyaSBEC", SBEC(root, "SakuyaSBEC"));
			foreach (var name in new[] { "CloudSystem", "UpCloudSystem" })
			{
				var clouds = Add<ParticleSystem>(name, root);
				clouds.gameObject.SetActive(false);
				Set(stage, name, clouds);
			}
			TrueBosses(stage, "TrueFran", "TrueRemi");
			Set(stage, "SkyCameraShakeStrength", new Vector2(1f, 1f));   // placeholders
			Set(stage, "SkyCameraShakeTime", new Vector2(0.5f, 0.7f));
			var path = Enemy<Enemy_1A_TestMove>("Enemy_1A_TestMove", EnemyManager.e_Character.BIG_PURPLE, 3000, 1000);
			path.gameObject.AddComponent<iTweenPath>();
			var generator = Posters(root,
				(Enemy<Enemy_0_OneShoot>("Enemy_0_OneShoot", EnemyManager.e_Character.NORMAL_RED, 3000, 1000).gameObject, new Vector3(0f, 6f, 3f)),
				(Enemy<Enemy_1A_Attack>("Enemy_1A_Attack", EnemyManager.e_Character.NORMAL_BLUE, 3000, 1000).gameObject, new Vector3(2f, 7f, 6f)),
				(Enemy<Enemy1A_TT>("Enemy1A_TT", EnemyManager.e_Character.NORMAL_GREEN, 3000, 1000).gameObject, new Vector3(-2f, 6f, 12f)));
			var poster = Add<ObjectPosterForEnemy>("Enemy_1A_TestMovePost", generator.transform.GetChild(0).gameObject);
			poster.transform.position = new Vector3(-4f, 6f, 9f);
			poster.PostPrefab = path.gameObject;
			poster.gameObject.AddComponent<iTweenPath>().nodes = new System.Collections.Generic.List<Vector3> {
				new Vector3(-4f, 4f, 0f), new Vector3(0f, 1f, 0f), new Vector3(4f, 4f, 0f), new Vector3(7f, 8f, 0f) };
		}

		/// <summary>The debug stage (NowStage 9): it spawns the two true bosses on its second frame. Its poster
		/// releases the test generator, which sends a test enemy along its path every 1/15 s, and an item spray.</summary>
		static void DebugStage()
		{
			var root = StageRoot<DebugStage>("DebugStage").gameObject;
			TrueBosses(root.GetComponent<DebugStage>(), "TFran", "TRemi");
			var enemy = Host.Prefab("TestEnemy");
			enemy.AddComponent<TestEnemy>();
			enemy.AddComponent<iTweenPath>().nodes = new System.Collections.Generic.List<Vector3> {
				new Vector3(-3f, 4f, 0f), new Vector3(0f, 2f, 0f), new Vector3(3f, 4f, 0f) };
			var items = Host.Prefab("ItemGenerator");
			items.AddComponent<ItemGenerator>();
			var generator = Posters(root, (items, new Vector3(0f, 2f, 0f)));
			var tests = Add<TestEnemyGenerator>("TestEnemyGenerator", generator.transform.GetChild(0).gameObject);
			tests.Prefab = enemy;
		}
	}
}
