/*
 * Handles config menu orders. Left and right change music and SE volume in steps of 5, step
 * graphics quality between LOW, MEDIUM and HIGH, and toggle full screen. Enable resets the config,
 * opens key config or the extra options, or saves and leaves. Index 6 opens only once the
 * no-continue clear flag is set. Leaving through index 7 saves, returns focus to the main menu,
 * applies full screen at the current size, brightens the title and hides the screen title.
 */
using UnityEngine;

public class ConfigOrderReceiver : BaseSelectOrderReceiver {
	[SerializeField]
	TitleManager titleManager;

	public GUISelections MainMenuSelections;
	public GUISelections KeyConfigSelections;
	public GUISelections ExtraOptionSelections;

	public SceneTitleManager STMgr;

	public override void ReceiverUpdate()
	{
		// F5 refreshes the indicator texts on demand, besides the refresh after each order.
		if(Input.GetKeyDown(KeyCode.F5))
			updateIndicate();

		Indicator.IndicatorUpdate();
	}

	void updateIndicate()
	{
		// Slots 4, 5 and 7 keep whatever text they already have.
		Indicator.UpdateChildString(0, GameMaster.gameConfig.MusicVolume.ToString()+"%");
		Indicator.UpdateChildString(1, GameMaster.gameConfig.SEVolume.ToString()+"%");
		Indicator.UpdateChildString(2, GameMaster.gameConfig.GraphicsQuality.ToString());

		if(GameMaster.gameConfig.FullScreen)
			Indicator.UpdateChildString(3, "FullScreen");
		else
			Indicator.UpdateChildString(3, "Window");

		if(GameMaster.saveData.NoContinueClearFlag){
			if(GameMaster.gameConfig.ExOptionEnable){
				Indicator.UpdateChildString(6, "ON");
			}
			else {
				Indicator.UpdateChildString(6, "OFF");
			}
		}
		else {
			Indicator.UpdateChildString(6, "Lock");
		}
	}

	public override void Focus()
	{
		//最新の情報に即更新
		updateIndicate();

		Indicator.Focus();

		STMgr.Show();
	}

	public override void ReceiveOrder(int index, eOrderType OrderType){

		switch(OrderType){
		case eOrderType.Left:
			switch(index){
			case 0:
				AudioManager.PlaySound("Side", false);
				GameMaster.gameConfig.MusicVolume = GameMaster.gameConfig.MusicVolume-5;
				// The title BGM volume comes from AudioManager's own volumes, scaled by 0.428.
				AudioManager.UpdateSoundVolume("TitleBGM", AudioManager.MasterVolume*AudioManager.MusicVolume*0.428f);
				break;
			case 1:
				AudioManager.PlaySound("Side", false);
				GameMaster.gameConfig.SEVolume = GameMaster.gameConfig.SEVolume-5;
				break;
			case 2:
				// Quality moves one level at a time; at LOW, left does nothing and plays no sound.
				switch(GameMaster.gameConfig.GraphicsQuality){
				case GameMaster.eGraphicsQuality.LOW:
					break;
				case GameMaster.eGraphicsQuality.MEDIUM:
					AudioManager.PlaySound("Side", false);
					GameMaster.gameConfig.GraphicsQuality = GameMaster.eGraphicsQuality.LOW;
					break;
				case GameMaster.eGraphicsQuality.HIGH:
					AudioManager.PlaySound("Side", false);
					GameMaster.gameConfig.GraphicsQuality = GameMaster.eGraphicsQuality.MEDIUM;
					break;
				}
				break;
			case 3:
				AudioManager.PlaySound("Side", false);
				GameMaster.gameConfig.FullScreen = !GameMaster.gameConfig.FullScreen;
				break;
			}
			break;
		case eOrderType.Right:
			switch(index){
			case 0:
				AudioManager.PlaySound("Side", false);
				GameMaster.gameConfig.MusicVolume = GameMaster.gameConfig.MusicVolume+5;
				AudioManager.UpdateSoundVolume("TitleBGM", AudioManager.MasterVolume*AudioManager.MusicVolume*0.428f);
				break;
			case 1:
				AudioManager.PlaySound("Side", false);
				GameMaster.gameConfig.SEVolume = GameMaster.gameConfig.SEVolume+5;
				break;
			case 2:
				switch(GameMaster.gameConfig.GraphicsQuality){
				case GameMaster.eGraphicsQuality.LOW:
					AudioManager.PlaySound("Side", false);
					GameMaster.gameConfig.GraphicsQuality = GameMaster.eGraphicsQuality.MEDIUM;
					break;
				case GameMaster.eGraphicsQuality.MEDIUM:
					AudioManager.PlaySound("Side", false);
					GameMaster.gameConfig.GraphicsQuality = GameMaster.eGraphicsQuality.HIGH;
					break;
				case GameMaster.eGraphicsQuality.HIGH:
					break;
				}
				break;
			case 3:
				AudioManager.PlaySound("Side", false);
				GameMaster.gameConfig.FullScreen = !GameMaster.gameConfig.FullScreen;
				break;
			}
			break;
		case eOrderType.Enable:
			switch(index){
			// Enable on full screen toggles it, the same as left or right.
			case 3:
				AudioManager.PlaySound("Side", false);
				GameMaster.gameConfig.FullScreen = !GameMaster.gameConfig.FullScreen;
				break;
			case 4:
				//リセット
				AudioManager.PlaySound("Decision", false);
				GameMaster.gameConfig.ConfigInit();
				break;
			case 5:
				// KeyConfig に入る
				AudioManager.PlaySound("Enter", false);
				// Marks the item entered and focuses the submenu before this menu and its
				// indicator lose focus.
				GUISelection.SelectChildAry[index].Enter(true);
				KeyConfigSelections.Focus(true);
				GUISelection.RemoveFocus();
				Indicator.RemoveFocus();
				break;
			case 6:
				// ExtraOption に入る
				if(!GameMaster.saveData.NoContinueClearFlag){
					AudioManager.PlaySound("DontAppear", false);
					break;
				}

				AudioManager.PlaySound("Enter", false);
				GUISelection.SelectChildAry[index].Enter(true);
				ExtraOptionSelections.Focus(true);
				GUISelection.RemoveFocus();
				Indicator.RemoveFocus();
				break;
			case 7:
				AudioManager.PlaySound("Cancel", false);
				//セーブ
				GameMaster.gameConfig.save();

				GUISelection.SelectChildAry[index].Enter(true);
				MainMenuSelections.Focus(false);
				GUISelection.RemoveFocus();
				Indicator.RemoveFocus();

				//ウィンドウを適用
				Screen.SetResolution(Screen.width, Screen.height, GameMaster.gameConfig.FullScreen);
				titleManager.GettingBright();

				STMgr.Hide();
				break;
			}
			break;
		case eOrderType.Disenable:
			switch(index){
			// Cancel on any other item moves the cursor to index 7 instead of leaving.
			case 0: case 1: case 2: case 3: case 4: case 5: case 6:
				AudioManager.PlaySound("Cancel", false);
				GUISelection.moveIndexTo(7);
				break;
			case 7:
				AudioManager.PlaySound("Cancel", false);
				//セーブ
				GameMaster.gameConfig.save();

				GUISelection.SelectChildAry[index].Enter(true);
				MainMenuSelections.Focus(false);
				GUISelection.RemoveFocus();
				Indicator.RemoveFocus();

				//ウィンドウを適用
				Screen.SetResolution(Screen.width, Screen.height, GameMaster.gameConfig.FullScreen);
				titleManager.GettingBright();

				STMgr.Hide();
				break;
			}
			break;
		}

		// Runs after every order, including those that change nothing.
		updateIndicate();
	}
}
