/*
 * A debug stage whose script waits one frame, then spawns the two true-form sister bosses at (-3,
 * -6.5) and (3, -6.5). It gives each one this stage manager and links them to each other as
 * Sister.
 */
using UnityEngine;
using System.Collections;

public class DebugStage : BaseStageManager { 

	[SerializeField]
	GameObject Sakuya;
	[SerializeField]
	GameObject TFran;
	[SerializeField]
	GameObject TRemi;

	protected override IEnumerator MainThread () { 
		yield return null;

		var BBFran = (Instantiate(TFran, new Vector3(-3.0f, -6.5f, 0), Quaternion.identity) as GameObject).GetComponent<TrueFrandle_Boss>();
		BBFran.StageManager = this;

		var BBRemi = (Instantiate(TRemi, new Vector3(3.0f, -6.5f, 0), Quaternion.identity) as GameObject).GetComponent<TrueRemilia_Boss>();
		BBRemi.StageManager = this;

		BBFran.Sister = BBRemi;
		BBRemi.Sister = BBFran;
	}
}
