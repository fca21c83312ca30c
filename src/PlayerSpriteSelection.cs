/*
 * Runs the character-choice menu on the title screen. On focus it shows a clear icon for each
 * character that has cleared the current difficulty. Confirming stores the chosen character.
 * Performance mode then starts stage 1 at once, and Practice mode opens stage selection.
 * Cancelling returns to the difficulty menu without resetting its index. Sleep and BackFromSleep
 * switch this menu off and on while stage selection is open.
 */
using UnityEngine;
using System.Collections;

public class PlayerSpriteSelection : GUISpriteSelections {
	
	public TitleManager titleManager;
	public GUISelections MainMenuSelections;
	public GUISpriteSelections DifficultySelections;

	public GUISelections StageSelections;

	public SceneTitleManager STMgr;
	public ClearIconController ReimuCIC;
	public ClearIconController MarisaCIC;

	public override void Focus(bool InitIndex = true){
		STMgr.Show();
		base.Focus(InitIndex);

		// Clear icons are shown only when the index is reset. Save flags ending in 1 go with
		// ReimuCIC and flags ending in 2 go with MarisaCIC.
		if(InitIndex){
			switch(GameMaster.GameDifficulty){
			case GameMaster.eDifficulty.Easy:
				if(GameMaster.saveData.ClearFlag_1E)
					ReimuCIC.Show();
				if(GameMaster.saveData.ClearFlag_2E)
					MarisaCIC.Show();
				break;
			case GameMaster.eDifficulty.Normal:
				if(GameMaster.saveData.ClearFlag_1N)
					ReimuCIC.Show();
				if(GameMaster.saveData.ClearFlag_2N)
					MarisaCIC.Show();
				break;
			case GameMaster.eDifficulty.Hard:
				if(GameMaster.saveData.ClearFlag_1H)
					ReimuCIC.Show();
				if(GameMaster.saveData.ClearFlag_2H)
					MarisaCIC.Show();
				break;
			}
		}
	}

	protected override void Order(int index, BaseSelectOrderReceiver.eOrderType OrderType){
		switch(OrderType){
		case BaseSelectOrderReceiver.eOrderType.Enable:
			// Any index other than 0 or 1 leaves playerUnitID unchanged.
			switch(index){
			case 0:
				GameMaster.playerUnitID = GameMaster.ePlayerID.Reimu;
				break;
			case 1:
				GameMaster.playerUnitID = GameMaster.ePlayerID.Marisa;
				break;
			}

			// Performance mode always starts at stage 1. Practice mode opens stage selection, and
			// this menu sleeps until BackFromSleep.
			if(GameMaster.GameMode == GameMaster.eGameMode.Performance){
				AudioManager.PlaySound("Enter");
				AudioManager.PlaySound("STGStart");
				AudioManager.StopSound("TitleBGM",0.5f);

				GameMaster.NowStage = 1;
				GUISpriteChildAry[index].Enter();
				Sleep();
				titleManager.LoadSTGScene();
			}
			else if(GameMaster.GameMode == GameMaster.eGameMode.Practice){
				AudioManager.PlaySound("Enter");
				GUISpriteChildAry[index].Enter();
				StageSelections.Focus();
				Sleep();
			}

			break;
		case BaseSelectOrderReceiver.eOrderType.Disenable:
			AudioManager.PlaySound("Cancel");
			DifficultySelections.Focus(false);
			RemoveFocus();
			STMgr.Hide();
			ReimuCIC.Hide();
			MarisaCIC.Hide();
			break;
		}
	}

	public void Sleep(){
		IsEnabled = false;
	}

	public void BackFromSleep(){
		// Clears the entered mark on every child so none stays entered after returning.
		foreach(GUISpriteChild c in GUISpriteChildAry){
			c.IsEntered = false;
		}
		StartCoroutine(ChangeEnableThread(true));
	}

	/// <summary>
	/// IsEnabled becomes true only after one frame has passed, not within the call that requests
	/// it.
	/// </summary>
	IEnumerator ChangeEnableThread(bool val){
		yield return null;
		IsEnabled = val;
	}
}
