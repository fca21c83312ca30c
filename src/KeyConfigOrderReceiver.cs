using UnityEngine;

/// <summary>
/// Key config menu. Indices: 0 Shot (key1), 1 Slow (key2), 2 Bomb (key3), 3 Pause, 4 back and save.
/// Left/Right change the pad button number of the row; leaving saves "keyconf".
/// </summary>
public class KeyConfigOrderReceiver : BaseSelectOrderReceiver {
	public GUISelections ConfigSelections;

	// Unity knows "joystick button 0" to "joystick button 19".
	const int MaxButton = 19;

	public override void ReceiverUpdate()
	{
		Indicator.IndicatorUpdate();
	}

	void updateIndicate()
	{
		InputManager.PadCorrespondNumber pad = InputManager.PadCorrespondInfo;
		Indicator.UpdateChildString(0, pad.Key1.ToString());
		Indicator.UpdateChildString(1, pad.Key2.ToString());
		Indicator.UpdateChildString(2, pad.Key3.ToString());
		Indicator.UpdateChildString(3, pad.Pause.ToString());
	}

	public override void Focus()
	{
		updateIndicate();
		Indicator.Focus();
	}

	/// <summary>
	/// Steps the row's button number; past 0 or MaxButton nothing changes, as quality stops at LOW/HIGH.
	/// </summary>
	void changeButton(int index, int step)
	{
		InputManager.PadCorrespondNumber pad = InputManager.PadCorrespondInfo;
		int[] numbers = { pad.Key1, pad.Key2, pad.Key3, pad.Pause };
		if(index > 3) return;
		int num = numbers[index] + step;
		if(num < 0 || num > MaxButton) return;

		AudioManager.PlaySound("Side", false);
		switch(index){
		case 0: pad.Key1 = num; break;
		case 1: pad.Key2 = num; break;
		case 2: pad.Key3 = num; break;
		case 3: pad.Pause = num; break;
		}
	}

	public override void ReceiveOrder(int index, eOrderType OrderType){
		switch(OrderType){
		case eOrderType.Left:
			changeButton(index, -1);
			break;
		case eOrderType.Right:
			changeButton(index, 1);
			break;
		case eOrderType.Enable:
			if(index == 4)
				back(index);
			break;
		case eOrderType.Disenable:
			back(index);
			break;
		}

		updateIndicate();
	}

	void back(int index)
	{
		AudioManager.PlaySound("Cancel", false);
		// Saves the numbers for the next start.
		InputManager.PadCorrespondInfo.save();

		GUISelection.SelectChildAry[index].Enter(true);
		ConfigSelections.Focus(false);
		GUISelection.RemoveFocus();
		Indicator.RemoveFocus();
	}
}
