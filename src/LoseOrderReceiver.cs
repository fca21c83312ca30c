using UnityEngine;

/// <summary>
/// The game-over menu (PauseManager.LoseSelections): 0 continue, 1 retry, 2 title, 3 end the run.
/// Retry and title go through the pause menu's confirmation and calls.
/// </summary>
public class LoseOrderReceiver : PauseOrderReceiver {

	public override void ReceiveOrder(int index,eOrderType OrderType){
		switch(OrderType){
		case eOrderType.Enable:
			switch(index){
			case 0:
				AudioManager.PlaySound("Enter");
				GUISelection.SelectChildAry[index].Enter();

				GUISelection.RemoveFocus();

				// Resumes with a new player, as LosePauseThread's continue does.
				PauseManager.ReturnGame(true);
				STMgr.Hide();
				break;
			case 3:
				AudioManager.PlaySound("Enter");
				GUISelection.SelectChildAry[index].Enter(false);

				GUISelection.RemoveFocus();

				// A Performance run is entered in the score table; a practice run ends at the title,
				// as its clear does.
				if(GameMaster.GameMode == GameMaster.eGameMode.Performance){
					STGManager.LoadNameEntry();
					AudioManager.StopAllSound();
				}
				else{
					BackToTittle();
				}
				break;
			default:
				base.ReceiveOrder(index,OrderType);
				break;
			}
			break;
		case eOrderType.Disenable:
			break;
		}
	}
}
