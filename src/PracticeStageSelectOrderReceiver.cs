/*
 * Runs the practice stage-select menu. Five stage entries are shown as Open or Lock from the saved
 * number of cleared stages for the current character and difficulty. Confirming an entry starts
 * that stage only if it is unlocked. Cancelling wakes the character menu.
 */
using UnityEngine;

public class PracticeStageSelectOrderReceiver : BaseSelectOrderReceiver {

	public TitleManager titleManager;
	public PlayerSpriteSelection PlayerSelections;
	
	public override void ReceiverUpdate(){
		// Only the indicator needs per-frame updates; the choices themselves are handled in
		// ReceiveOrder.
		Indicator.IndicatorUpdate();
	}
	
	private void updateIndicate(){
		// Stays 0 if the character or difficulty matches none of the cases, which locks all five
		// stages.
		int ClearStageNum = 0;

		if(GameMaster.playerUnitID == GameMaster.ePlayerID.Reimu){
			switch(GameMaster.GameDifficulty){
			case GameMaster.eDifficulty.Easy:
				ClearStageNum = GameMaster.saveData.ClearStageNum_1E;
				break;
			case GameMaster.eDifficulty.Normal:
				ClearStageNum = GameMaster.saveData.ClearStageNum_1N;
				break;
			case GameMaster.eDifficulty.Hard:
				ClearStageNum = GameMaster.saveData.ClearStageNum_1H;
				break;
			}
		}
		else if(GameMaster.playerUnitID == GameMaster.ePlayerID.Marisa){
			switch(GameMaster.GameDifficulty){
			case GameMaster.eDifficulty.Easy:
				ClearStageNum = GameMaster.saveData.ClearStageNum_2E;
				break;
			case GameMaster.eDifficulty.Normal:
				ClearStageNum = GameMaster.saveData.ClearStageNum_2N;
				break;
			case GameMaster.eDifficulty.Hard:
				ClearStageNum = GameMaster.saveData.ClearStageNum_2H;
				break;
			}
		}

		// Entry i is open when more than i stages are cleared. For example, ClearStageNum 2 opens
		// entries 0 and 1 and locks entries 2 to 4.
		for(int i=0;i<5;i++){
			if(ClearStageNum > i){
				Indicator.UpdateChildString(i,"Open");
			}
			else{
				Indicator.UpdateChildString(i,"Lock");
			}
		}
	}

	public override void Focus(){
		updateIndicate();
		Indicator.Focus();
	}

	public override void ReceiveOrder(int index,eOrderType OrderType){
		switch(OrderType){
		case eOrderType.Enable:
			// Entry index i maps to stage i+1. An index outside 0..4 falls back to stage 1.
			int stageNum = 1;
			switch(index){
			case 0:
				stageNum = 1;
				break;
			case 1:
				stageNum = 2;
				break;
			case 2:
				stageNum = 3;
				break;
			case 3:
				stageNum = 4;
				break;
			case 4:
				stageNum = 5;
				break;
			}
			// Repeats the save lookup from updateIndicate, so the lock test here matches what the
			// indicator shows.
			int ClearStageNum = 0;
			switch(GameMaster.playerUnitID){
			case GameMaster.ePlayerID.Reimu:
				switch(GameMaster.GameDifficulty){
				case GameMaster.eDifficulty.Easy:
					ClearStageNum = GameMaster.saveData.ClearStageNum_1E;
					break;
				case GameMaster.eDifficulty.Normal:
					ClearStageNum = GameMaster.saveData.ClearStageNum_1N;
					break;
				case GameMaster.eDifficulty.Hard:
					ClearStageNum = GameMaster.saveData.ClearStageNum_1H;
					break;
				}
				break;
			case GameMaster.ePlayerID.Marisa:
				switch(GameMaster.GameDifficulty){
				case GameMaster.eDifficulty.Easy:
					ClearStageNum = GameMaster.saveData.ClearStageNum_2E;
					break;
				case GameMaster.eDifficulty.Normal:
					ClearStageNum = GameMaster.saveData.ClearStageNum_2N;
					break;
				case GameMaster.eDifficulty.Hard:
					ClearStageNum = GameMaster.saveData.ClearStageNum_2H;
					break;
				}
				break;
			}
			// For example, ClearStageNum 2 with index 2 (stage 3) gives 2 < 3, so the error sound
			// plays. The break then leaves the outer switch without loading a scene.
			if(ClearStageNum < stageNum){
				AudioManager.PlaySound("DontAppear");
				break;
			}

			GameMaster.NowStage = stageNum;

			AudioManager.PlaySound("Enter");
			AudioManager.PlaySound("STGStart");
			AudioManager.StopSound("TitleBGM",0.5f);

			GUISelection.SelectChildAry[index].Enter(false);
			// Turning off the menu keeps further input from acting on it while the scene loads.
			GUISelection.IsEnabled = false;
			titleManager.LoadSTGScene();
			break;
		case eOrderType.Disenable:
			AudioManager.PlaySound("Cancel");
			// Wakes the character menu, which this menu's opener put to sleep.
			PlayerSelections.BackFromSleep();
			GUISelection.RemoveFocus();
			Indicator.RemoveFocus();
			break;
		}
	}
}
