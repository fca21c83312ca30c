using UnityEngine;

/// <summary>
/// Title main menu. Indices: 0 game start, 1 practice, 2 score, 3 config. Each leads to its menu,
/// whose way back focuses this menu again.
/// </summary>
public class MainMenuOrderReceiver : BaseSelectOrderReceiver {
	[SerializeField]
	TitleManager titleManager;

	public GUISpriteSelections DifficultySelections;
	public GUISelections ConfigSelections;
	public ScoreViewer scoreViewer;

	public override void ReceiveOrder(int index, eOrderType OrderType){
		switch(OrderType){
		case eOrderType.Enable:
			AudioManager.PlaySound("Enter", false);
			GUISelection.SelectChildAry[index].Enter(true);
			GUISelection.RemoveFocus();

			switch(index){
			case 0:
				GameMaster.GameMode = GameMaster.eGameMode.Performance;
				titleManager.GotoGameStartSelect();
				DifficultySelections.Focus();
				break;
			case 1:
				GameMaster.GameMode = GameMaster.eGameMode.Practice;
				titleManager.GotoGameStartSelect();
				DifficultySelections.Focus();
				break;
			case 2:
				titleManager.GettingDark();
				scoreViewer.Focus();
				break;
			case 3:
				titleManager.GettingDark();
				ConfigSelections.Focus();
				break;
			}
			break;
		}
	}
}
