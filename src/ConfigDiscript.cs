/*
 * Shows ExDescript for item 6 while the no-continue clear flag is unset.
 */
using UnityEngine;

public class ConfigDiscript : DescriptReceiver {
	[SerializeField]
	string ExDescript;

	public override void updateDescript(int index){
		if(index==6 && !GameMaster.saveData.NoContinueClearFlag)
			SDer.updateText(ExDescript);
		else
			SDer.updateText(Descripts[index]);
	}
}
