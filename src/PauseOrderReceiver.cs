/*
 * Handles choices in the pause menu. Choice 0 resumes play through PauseManager.ReturnGame and
 * hides the menu graphics. Choices 1 and 2 do not act at once. They store Restart or BackToTittle
 * as the confirmation action, then pass focus to the double-check menu.
 */
using UnityEngine;

public class PauseOrderReceiver : BaseSelectOrderReceiver {
	
	public DoubleCheckOrderReceiver DoubleCheckReceiver;
	public GUISelections DoubleCheckSelections;
	
	[SerializeField] private SelectDescriptor SDer;

	public SceneTitleManager STMgr;

	public override void ReceiverUpdate(){
	}

	public override void Focus(){
		STMgr.Show();
	}

	/// <summary>
	/// In Performance mode the stage counter is reset to 1 before reloading, so a retry starts the
	/// run from the first stage.
	/// </summary>
	public void Restart(){//必要な処置
		if(GameMaster.GameMode == GameMaster.eGameMode.Performance){
			GameMaster.NowStage = 1;
		}
		STGManager.ReloadSTG();
		AudioManager.StopAllSound();
	}
	
	public void BackToTittle(){//必要な処置
		STGManager.LoadTitle();
		AudioManager.StopAllSound();
	}

	public override void ReceiveOrder(int index,eOrderType OrderType){
		switch(OrderType){
		case eOrderType.Enable:
			switch(index){
			case 0:
				AudioManager.PlaySound("Enter");
				// Enter() is called with no argument here but with false for the two confirmation
				// choices below.
				GUISelection.SelectChildAry[index].Enter();

				GUISelection.RemoveFocus();

				PauseManager.ReturnGame();
				SDer.Hide();
				STMgr.Hide();
				break;
			case 1:
				AudioManager.PlaySound("Enter");
				DoubleCheckReceiver.delegateCheckOrder = Restart;
				GUISelection.SelectChildAry[index].Enter(false);
				
				GUISelection.RemoveFocus();
				
				// Gives the confirmation receiver this menu as OrderSelection, alongside the
				// action stored above.
				DoubleCheckReceiver.OrderSelection = GUISelection;
				DoubleCheckSelections.Focus();
				break;
			case 2:
				AudioManager.PlaySound("Enter");
				DoubleCheckReceiver.delegateCheckOrder = BackToTittle;
				GUISelection.SelectChildAry[index].Enter(false);
				
				GUISelection.RemoveFocus();
				
				DoubleCheckReceiver.OrderSelection = GUISelection;
				DoubleCheckSelections.Focus();
				break;
			}
			break;
		case eOrderType.Disenable:
			break;
		}
	}
}
