/*
 * Receives orders from a two-choice selection. Confirming index 0 runs delegateCheckOrder, while
 * index 1 or a cancel gives focus back to OrderSelection; in every case this selection ends
 * without focus.
 */
using UnityEngine;

public class DoubleCheckOrderReceiver : BaseSelectOrderReceiver
{
    [HideInInspector]
    public GUISelections OrderSelection;

    public delegate void CheckOrder();
    [HideInInspector]
    public CheckOrder delegateCheckOrder;

    public override void ReceiveOrder(int index, eOrderType OrderType)
    {
        switch(OrderType)
        {
            case eOrderType.Enable:
                switch(index)
                {
                    case 0:
                        // delegateCheckOrder must be assigned from code before a confirm on index
                        // 0 arrives, and it runs before the sound and focus changes.
                        delegateCheckOrder();
                        AudioManager.PlaySound("Enter");
                        GUISelection.SelectChildAry[index].Enter();
                        GUISelection.RemoveFocus();
                        break;
                    case 1:
                        AudioManager.PlaySound("Cancel");
                        OrderSelection.Focus(false);
                        GUISelection.SelectChildAry[index].Enter();
                        GUISelection.RemoveFocus();
                        break;
                }
                break;
            // Cancel does what index 1 does, except that no child's Enter is called.
            case eOrderType.Disenable:
                AudioManager.PlaySound("Cancel");
                OrderSelection.Focus(false);
                GUISelection.RemoveFocus();
                break;
        }
    }
}
