// The Title placeholder: the title screen's driver, its menus and their receivers, the difficulty and
// character pickers, the score viewer and the sounds the scene plays. Added on top of TitleLoadScene.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static void Title()
		{
			// TitleBGM's own volume is the 0.428 that ConfigOrderReceiver applies to it.
			Sounds(new[] { "TitleBGM" }, "Move", "Enter", "Cancel", "Side", "Decision", "DontAppear", "STGStart").SFXInfoList[0].volume = 0.428f;

			var title = Obj("TitleManager").AddComponent<TitleManager>();
			Set(title, "BlackMaskSRer", Obj("BlackMask").AddComponent<SpriteRenderer>());
			foreach (var layer in new[] { "TitleLogo", "BackGround", "RemiFla", "FlanPrinciple", "FlanBloom", "FlanCrystal", "RemiWing" })
				Set(title, layer + "QCC", TitleQuad(layer).AddComponent<QuadColorController>());

			var selectChild = Host.Prefab("SelectChild");
			selectChild.AddComponent<TMPro.TextMeshPro>();
			selectChild.AddComponent<GUISelectChild>();
			var indicatorChild = Host.Prefab("IndicatorChild");
			indicatorChild.AddComponent<TMPro.TextMeshPro>();
			indicatorChild.AddComponent<StatusIndicatorChild>();

			// Rows: game start, practice, score, config (MainMenuOrderReceiver).
			var main = TitleMenu<MainMenuOrderReceiver>("MainMenu", 4, selectChild, null);
			// Rows: music, SE, quality, screen mode, reset, key config, extra options, back.
			var config = TitleMenu<ConfigOrderReceiver>("ConfigMenu", 8, selectChild, indicatorChild);
			// Rows: true boss, infinite life, infinite magic, reset, back.
			var extra = TitleMenu<ExtraOptionOrderReceiver>("ExtraOptionMenu", 5, selectChild, indicatorChild);
			// Rows: Shot, Slow, Bomb, Pause, back.
			var keyConfig = TitleMenu<KeyConfigOrderReceiver>("KeyConfigMenu", 5, selectChild, indicatorChild);
			// Rows: stages 1-5.
			var stages = TitleMenu<PracticeStageSelectOrderReceiver>("StageMenu", 5, selectChild, indicatorChild);

			ConfigDescriptor(config.gameObject);
			Set(config, "titleManager", title);
			config.MainMenuSelections = MenuOf(main);
			config.KeyConfigSelections = MenuOf(keyConfig);
			config.ExtraOptionSelections = MenuOf(extra);
			config.STMgr = TitleHeading("ConfigTitle");
			extra.ConfigSelections = keyConfig.ConfigSelections = MenuOf(config);

			// MoveDirection is a placeholder layout: difficulties in a column, characters side by side.
			// The difficulties are sprites; the character portraits are quads (GUISpriteChildQuad, _TintColor).
			var difficulty = TitlePicker<DifficultySpriteSelection, GUISpriteChild, SpriteRenderer>("DifficultySelect", 3, "VERTICAL");
			var player = TitlePicker<PlayerSpriteSelection, GUISpriteChildQuad, MeshRenderer>("PlayerSelect", 2, "HORIZONTAL");
			Set(difficulty, "titleManager", title);
			difficulty.MainMenuSelections = MenuOf(main);
			difficulty.PlayerSelections = player;
			difficulty.STMgr = TitleHeading("DifficultyTitle");
			player.titleManager = title;
			player.DifficultySelections = difficulty;
			player.StageSelections = MenuOf(stages);
			player.STMgr = TitleHeading("PlayerTitle");
			player.ReimuCIC = TitleSprite("ReimuClearIcon").AddComponent<ClearIconController>();
			player.MarisaCIC = TitleSprite("MarisaClearIcon").AddComponent<ClearIconController>();
			stages.titleManager = title;
			stages.PlayerSelections = player;

			var viewer = Obj("ScoreViewer").AddComponent<ScoreViewer>();
			Set(viewer, "titleManager", title);
			Set(viewer, "MainMenuReceiver", MenuOf(main));
			Set(viewer, "enumeratorPrefab", TitleScorePage());
			Set(viewer, "Names", TitleScoreLabels("Name", 2));
			Set(viewer, "Difficults", TitleScoreLabels("Difficulty", 3));
			Set(viewer, "NameArrows", TitleScoreArrows("NameArrow"));
			Set(viewer, "DiffArrows", TitleScoreArrows("DiffArrow"));
			viewer.STMgr = TitleHeading("ScoreTitle");

			Set(main, "titleManager", title);
			main.DifficultySelections = difficulty;
			main.ConfigSelections = MenuOf(config);
			main.scoreViewer = viewer;
			Set(title, "MainMenu", MenuOf(main));
		}

		/// <summary>A text menu: GUISelections with its row prefab and n rows, its order receiver, and a
		/// BaseStatusIndicator with one readout per row when the receiver shows values.</summary>
		static T TitleMenu<T>(string name, int rows, GameObject childPrefab, GameObject indicatorChild) where T : BaseSelectOrderReceiver
		{
			var go = Obj(name);
			var menu = go.AddComponent<GUISelections>();
			Set(menu, "BaseChildPrefab", childPrefab);
			Set(menu, "Selections", new string[rows]);
			var receiver = go.AddComponent<T>();
			if (indicatorChild == null) return receiver;
			var indicator = Obj(name + "Indicator", go).AddComponent<BaseStatusIndicator>();
			indicator.ParentSelection = menu;
			Set(indicator, "ChildPrefab", indicatorChild);
			Set(indicator, "IndicatorChildNum", rows);
			receiver.Indicator = indicator;
			return receiver;
		}

		static GUISelections MenuOf(Component receiver) { return receiver.GetComponent<GUISelections>(); }

		/// <summary>The config menu's descriptions: ConfigDiscript and its SelectDescriptor.</summary>
		static void ConfigDescriptor(GameObject menu)
		{
			var sder = Text("ConfigDescriptor").gameObject.AddComponent<SelectDescriptor>();
			Set(sder, "FrameSRer", TitleSprite("DescriptorFrame").GetComponent<SpriteRenderer>());
			var d = menu.AddComponent<ConfigDiscript>();
			Set(d, "SDer", sder);
			d.Descripts = new string[8];
		}

		/// <summary>A sprite menu: n choices, each a GUISpriteChild, and the cursor that walks them.</summary>
		static T TitlePicker<T, C, R>(string name, int n, string direction) where T : GUISpriteSelections where C : GUISpriteChild where R : Renderer
		{
			var go = Obj(name);
			var children = new GUISpriteChild[n];
			for (int i = 0; i < n; i++) children[i] = Add<R>(name + i, go).gameObject.AddComponent<C>();
			var cursor = TitleSprite(name + "Cursor", go).AddComponent<GUISpriteCursor>();
			cursor.ChildSelections = children;
			var picker = go.AddComponent<T>();
			Set(picker, "GUISpriteChildAry", children);
			Set(picker, "GUICursor", cursor);
			Set(picker, "MoveDirection", direction);
			return picker;
		}

		/// <summary>A menu's heading quad (SceneTitleManager on a MeshRenderer).</summary>
		static SceneTitleManager TitleHeading(string name) { return TitleQuad(name).AddComponent<SceneTitleManager>(); }

		static GameObject TitleQuad(string name)
		{
			var go = Obj(name);
			go.AddComponent<MeshRenderer>();
			return go;
		}

		static GameObject TitleSprite(string name, GameObject parent = null)
		{
			var go = Obj(name, parent);
			go.AddComponent<SpriteRenderer>();
			return go;
		}

		/// <summary>One page of the score table: ScoreEnumerator, whose row prefab holds the five texts.</summary>
		static GameObject TitleScorePage()
		{
			var page = Host.Prefab("ScoreEnumerator");
			Set(page.AddComponent<ScoreEnumerator>(), "ScoreTextPrefab", ScoreRow());
			return page;
		}

		/// <summary>A row of the score table (the title's viewer and name entry): ScoreInformations and its five texts.</summary>
		static GameObject ScoreRow()
		{
			var row = Host.Prefab("ScoreText");
			var info = row.AddComponent<ScoreInformations>();
			foreach (var field in new[] { "Rank", "Name", "Score", "Result", "Date" })
				Set(info, field + "TMpro", Text(field, row));
			return row;
		}

		static ScoreNameController[] TitleScoreLabels(string name, int n)
		{
			var labels = new ScoreNameController[n];
			for (int i = 0; i < n; i++) labels[i] = Text(name + i).gameObject.AddComponent<ScoreNameController>();
			return labels;
		}

		static ScoreArrowController[] TitleScoreArrows(string name)
		{
			return new[] { TitleSprite(name + "0").AddComponent<ScoreArrowController>(), TitleSprite(name + "1").AddComponent<ScoreArrowController>() };
		}
	}
}
