/*
 * Handles menu input for an options screen with three on/off toggles in rows 0 to 2, a reset row 3
 * and an exit row 4. ReceiveOrder flips the matching flag on the shared GameMaster.gameConfig for
 * Left, Right or Enable, plays a sound, then rewrites the indicator labels from the config. Focus
 * also rewrites the labels before focusing the indicator, so they match the config whenever the
 * screen is entered.
 */
using UnityEngine;


public class ExtraOptionOrderReceiver : BaseSelectOrderReceiver
{
    /// <summary>
    /// Parent selection group; leaving through row 4 unfocuses it with Focus(false).
    /// </summary>
    public GUISelections ConfigSelections;


    public override void ReceiverUpdate()
    {
        Indicator.IndicatorUpdate();
    }


    /// <summary>
    /// Writes ON or OFF into indicator children 0 to 2 from the three config flags, so child order
    /// must match the row indexes used in ReceiveOrder.
    /// </summary>
    private void updateIndicate()
    {
        if(GameMaster.gameConfig.TrueBossInvariablyComeIn)
            Indicator.UpdateChildString(0, "ON");
        else
            Indicator.UpdateChildString(0, "OFF");


        if(GameMaster.gameConfig.InfinityLife)
            Indicator.UpdateChildString(1, "ON");
        else
            Indicator.UpdateChildString(1, "OFF");

   
        if(GameMaster.gameConfig.InfinityMagic)
            Indicator.UpdateChildString(2, "ON");
        else
            Indicator.UpdateChildString(2, "OFF");
        
    }


    public override void Focus()
    {
        updateIndicate();
        Indicator.Focus();
    }


    public override void ReceiveOrder(int index, eOrderType OrderType)
    {
        switch(OrderType)
        {
        // Left and Right both flip the flag rather than set a value, so either arrow toggles; rows
        // 3 and 4 ignore arrows.
        case eOrderType.Left:
            switch(index)
            {
            case 0:
                AudioManager.PlaySound("Side");

                GameMaster.gameConfig.TrueBossInvariablyComeIn = !GameMaster.gameConfig.TrueBossInvariablyComeIn;
                break;
            case 1:
                AudioManager.PlaySound("Side");

                GameMaster.gameConfig.InfinityLife = !GameMaster.gameConfig.InfinityLife;
                break;
            case 2:
                AudioManager.PlaySound("Side");

                GameMaster.gameConfig.InfinityMagic = !GameMaster.gameConfig.InfinityMagic;
                break;
            }
            break;
        case eOrderType.Right:
            switch(index)
            {
            case 0:
                AudioManager.PlaySound("Side");

                GameMaster.gameConfig.TrueBossInvariablyComeIn = !GameMaster.gameConfig.TrueBossInvariablyComeIn;
                break;
            case 1:
                AudioManager.PlaySound("Side");

                GameMaster.gameConfig.InfinityLife = !GameMaster.gameConfig.InfinityLife;
                break;
            case 2:
                AudioManager.PlaySound("Side");

                GameMaster.gameConfig.InfinityMagic = !GameMaster.gameConfig.InfinityMagic;
                break;
            }
            break;
        case eOrderType.Enable:
            switch(index)
            {
            case 0:
                AudioManager.PlaySound("Side");

                GameMaster.gameConfig.TrueBossInvariablyComeIn = !GameMaster.gameConfig.TrueBossInvariablyComeIn;
                break;
            case 1:
                AudioManager.PlaySound("Side");

                GameMaster.gameConfig.InfinityLife = !GameMaster.gameConfig.InfinityLife;
                break;
            case 2:
                AudioManager.PlaySound("Side");

                GameMaster.gameConfig.InfinityMagic = !GameMaster.gameConfig.InfinityMagic;
                break;
            case 3:
                AudioManager.PlaySound("Decision");

                // The updateIndicate call at the end of ReceiveOrder shows whatever flag values
                // ExInit leaves.
                GameMaster.gameConfig.ExInit();
                break;
            // Leaving the screen enters the exit child, unfocuses the parent group, then drops
            // focus from both the selection and the indicator.
            case 4:
                AudioManager.PlaySound("Cancel");

                GUISelection.SelectChildAry[index].Enter(true);

                ConfigSelections.Focus(false);
                GUISelection.RemoveFocus();

                Indicator.RemoveFocus();
                break;
            }
            break;
        // Cancel on rows 0 to 3 only moves the cursor to the exit row; a second cancel, now on row
        // 4, leaves exactly as Enable does.
        case eOrderType.Disenable:
            switch(index)
            {
            case 0:
            case 1:
            case 2:
            case 3:
                AudioManager.PlaySound("Cancel");

                GUISelection.moveIndexTo(4);//exit
                break;
            case 4:
                AudioManager.PlaySound("Cancel");

                GUISelection.SelectChildAry[index].Enter(true);

                ConfigSelections.Focus(false);
                GUISelection.RemoveFocus();

                Indicator.RemoveFocus();
                break;
            }
            break;
        }

        // Runs after every order, including ones no case handles, so the labels stay in step with
        // the config after toggles and resets.
        updateIndicate();
    }
}
