/*
 * Creates a row of indicator children for a menu selection and sets their text, brightness, fold
 * and unfold. Focus unfolds every child as inactive at the local origin. It activates them after
 * 0.3 s, measured in real or game time according to ParentSelection.IgnoreTimeScale.
 */
using UnityEngine;
using System.Collections;

public class BaseStatusIndicator : MonoBehaviour
{
	StatusIndicatorChild[] StatusChildAry;
	public GUISelections ParentSelection;

	[SerializeField]
	GameObject ChildPrefab;
	[SerializeField]
	int IndicatorChildNum;

	void Awake()
	{
		// CreateChilds reads ParentSelection, so that field has to be set before Awake runs.
		CreateChilds(IndicatorChildNum);
	}

	virtual public void Focus(){
		StartCoroutine("FocusThread");
	}
	virtual protected IEnumerator FocusThread(){
		foreach(StatusIndicatorChild Child in StatusChildAry){
			Child.IsActive = false;
			Child.transform.localPosition = Vector3.zero;
			Child.Unfold();
		}

		float time = 0;
		while(time<0.3f){
			if(ParentSelection.IgnoreTimeScale) time += GameMaster.Realdt;
			else time += GameMaster.dt;
			yield return null;
		}

		foreach(StatusIndicatorChild Child in StatusChildAry){
			Child.IsActive = true;
		}
	}

	virtual public void RemoveFocus(){
		foreach(StatusIndicatorChild Child in StatusChildAry){
			Child.Fold();
		}
	}

	public void UpdateChildString(int index, string st)
	{
		// The index wraps around: with 8 children, index 9 writes child 1.
		StatusChildAry[index % StatusChildAry.Length].Text = st;
	}

	public void UpdateChildBrightness(int index, float value){
		// Out-of-range indices are ignored here instead of wrapping.
		if(index<StatusChildAry.Length) StatusChildAry[index].updateBrightness(value);
	}

	public void CreateChilds(int num)
	{
		StatusChildAry = new StatusIndicatorChild[num];
		for(int i=0; i<num; i++){
			StatusChildAry[i] = (Instantiate(ChildPrefab, transform.position, Quaternion.identity) as GameObject).GetComponent<StatusIndicatorChild>();
			StatusChildAry[i].IgnoreTimeScale = ParentSelection.IgnoreTimeScale;
			StatusChildAry[i].transform.parent = this.transform;
			StatusChildAry[i].index = i;
			StatusChildAry[i].GUIselectionParent = ParentSelection;
			StatusChildAry[i].Text = string.Empty;
		}
	}

	public void IndicatorUpdate()
	{
		foreach(StatusIndicatorChild Child in StatusChildAry){
			Child.ChildUpdate();
		}
	}
}
