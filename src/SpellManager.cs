/*
 * Keeps the last awakened instance in a static field so that static members can reach it.
 * AppearSpellString fades the spell string in over 1 s, holds it for 2 s, then fades it out over 1
 * s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpellManager : MonoBehaviour {
	
	private static SpellManager	Instance = null;

	//スペルのオブジェクト
	public SpellStringController				m_SpellStrController;

	//static
	public static SpellStringController				SpellStrController			{get {if(Instance.m_SpellStrController){return Instance.m_SpellStrController;}else{return null;}}}

	void Awake () {
		Instance = this;
	}

	//Static
	public static void AppearSpellString(){
		if(Instance){
			// Stopping the coroutine first means a repeated call restarts the 2 s hold instead of
			// running two sequences side by side.
			Instance.StopCoroutine("SpellStringThread");
			Instance.StartCoroutine("SpellStringThread");
		}
	}


	private IEnumerator SpellStringThread(){
		SpellStrController.Appear(1f);
		yield return new WaitForSeconds(2f);
		SpellStrController.Disappear(1f);
	}

}
