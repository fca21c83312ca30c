// MainSTG's pause side: the pause and game-over menus PauseManager focuses, their shared yes/no menu,
// descriptor and titles. All of it runs at timeScale 0, so every part ignores the time scale.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static void PauseMenus(PauseManager pause)
		{
			Sounds(new string[0], "Move", "Enter", "Cancel");
			Set(pause, "NormalStrings", Obj("NormalStrings"));
			Set(pause, "LoseStrings", Obj("LoseStrings"));
			var child = Host.Prefab("PauseSelectChild");
			child.AddComponent<TMPro.TextMeshPro>();
			child.AddComponent<GUISelectChild>();

			var check = Menu<DoubleCheckOrderReceiver>("DoubleCheckSelections", child, "Yes", "No");
			var sder = Text("PauseDescriptor").gameObject.AddComponent<SelectDescriptor>();
			sder.IgnoreTimeScale = true;
			Set(sder, "FrameSRer", Add<SpriteRenderer>("Frame", sder.gameObject));
			pause.PauseSelections = PauseMenu<PauseOrderReceiver>("PauseSelections", "PauseTitle", child, check, sder, "Resume", "Retry", "Title");
			pause.LoseSelections = PauseMenu<LoseOrderReceiver>("LoseSelections", "LoseTitle", child, check, sder, "Continue", "Retry", "Title", "End");
		}

		static GUISelections PauseMenu<T>(string name, string title, GameObject child, DoubleCheckOrderReceiver check, SelectDescriptor sder, params string[] rows)
			where T : PauseOrderReceiver
		{
			var receiver = Menu<T>(name, child, rows);
			receiver.DoubleCheckReceiver = check;
			receiver.DoubleCheckSelections = check.GetComponent<GUISelections>();
			Set(receiver, "SDer", sder);
			receiver.STMgr = Add<SceneTitleManager>(title);
			receiver.STMgr.gameObject.AddComponent<MeshRenderer>();
			receiver.STMgr.IgnoreTimeScale = true;
			receiver.STMgr.HidePosition = new Vector3(0f, 6f, 0f);   // placeholder
			return receiver.GetComponent<GUISelections>();
		}

		/// <summary>A GUISelections of the given rows with its order receiver, run on real time.</summary>
		static T Menu<T>(string name, GameObject child, params string[] rows) where T : BaseSelectOrderReceiver
		{
			var menu = Add<GUISelections>(name);
			menu.IgnoreTimeScale = true;
			Set(menu, "BaseChildPrefab", child);
			Set(menu, "Selections", rows);
			return menu.gameObject.AddComponent<T>();
		}
	}
}
