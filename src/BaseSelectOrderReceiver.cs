/*
 * Base for menu order handlers: Awake caches the same object's GUISelections, and subclasses react
 * per index to Left, Right, Enable and Disenable.
 */
using UnityEngine;

public abstract class BaseSelectOrderReceiver : MonoBehaviour
{
	protected GUISelections GUISelection;
	public BaseStatusIndicator Indicator;

	public enum eOrderType{ Left, Right, Enable, Disenable };
	public abstract void ReceiveOrder(int index, eOrderType OrderType);

	void Awake()
	{
		GUISelection = GetComponent<GUISelections>();
	}

	virtual public void ReceiverUpdate(){}

	virtual public void Focus(){}
}
