/*
 * Shows a menu index's description through a SelectDescriptor, and shows or hides that descriptor.
 */
using UnityEngine;

public class DescriptReceiver : MonoBehaviour {
	[SerializeField]
	protected SelectDescriptor SDer;

	public string[] Descripts;

	public virtual void updateDescript(int index){
		SDer.updateText(Descripts[index]);
	}

	public void ShowDescriptor()
	{
		SDer.Show();
	}
	public void HideDescriptor()
	{
		SDer.Hide();
	}
}
