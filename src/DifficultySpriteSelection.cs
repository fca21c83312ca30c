/*
 * Handles confirm and cancel on the difficulty menu. Confirming stores the chosen difficulty in
 * GameMaster and passes focus on to PlayerSelections, while cancelling goes back to
 * MainMenuSelections through titleManager. STMgr is shown whenever this menu gains focus and
 * hidden on either exit.
 */
using UnityEngine;

public class DifficultySpriteSelection : GUISpriteSelections
{
    [SerializeField]
    private TitleManager titleManager;

    public GUISelections MainMenuSelections;
    public GUISpriteSelections PlayerSelections;
    public SceneTitleManager STMgr;

    public override void Focus(bool InitIndex = true)
    {
        STMgr.Show();
        base.Focus(InitIndex);
    }

    protected override void Order(int index, BaseSelectOrderReceiver.eOrderType OrderType)
    {
        switch(OrderType)
        {
            case BaseSelectOrderReceiver.eOrderType.Enable:
                // Only indices 0 to 2 map to a difficulty; any other index leaves
                // GameMaster.GameDifficulty as it was but still runs the confirm steps below.
                switch (index)
                {
                    case 0:
                        GameMaster.GameDifficulty = GameMaster.eDifficulty.Easy;
                        break;
                    case 1:
                        GameMaster.GameDifficulty = GameMaster.eDifficulty.Normal;
                        break;
                    case 2:
                        GameMaster.GameDifficulty = GameMaster.eDifficulty.Hard;
                        break;
                }
                AudioManager.PlaySound("Enter");
                GUISpriteChildAry[index].Enter();
                // Focus moves to PlayerSelections before this menu drops its own.
                PlayerSelections.Focus();
                RemoveFocus();
                STMgr.Hide();
                break;
            case BaseSelectOrderReceiver.eOrderType.Disenable:
                AudioManager.PlaySound("Cancel");
                titleManager.BackFromGameStartSelect();
                // The main menu is refocused with false passed as InitIndex.
                MainMenuSelections.Focus(false);
                RemoveFocus();
                STMgr.Hide();
                break;
        }
    }
}
