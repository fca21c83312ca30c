/*
 * A grid cell with animated feedback. While focused, its grey level pulses; a cursor move shakes
 * it and plays a sound; a selection blinks its text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Select03 : Selectobject
{
	public	int	unique;

	private float time;

	void Start () 
	{
		time=0.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(focus)
		{
			// Grey swings between 0.55 and 0.85 while focused; unfocused cells sit at 0.3.
			SetFontColor(0.15f*Mathf.Cos(time*4)+0.7f);
			time+=Time.deltaTime;
		}
		else
		{
			SetFontColor(0.3f);
		}
	}
	public override	void Cursor()
	{
		Debug.Log("Shake");
		AudioManager.PlaySound("Move", false);

		focus=true;
		time=0.0f;
		iTween.ShakePosition( gameObject, iTween.Hash("x", 0.07f, "y", 0.07f, "time", 0.166666f) );

	}
	
	public override void UnCursor()
	{
		focus=false;
		Debug.Log("this is subclass!!!");
	}


	protected void SetFontColor(float val){
		UnityEngine.Color col = TMP.color;
		col.r = val;
		col.g = val;
		col.b = val;
		TMP.color = col;
	}

	public override void Selected(){

		// Restarting stops any earlier blink, so repeated presses don't overlap.
		StopCoroutine ("BrightThread");
		StartCoroutine ("BrightThread");
	}

	/// <summary>
	/// 輝くスレッド。
	/// </summary>
	/// <returns>The thread.</returns>
	private IEnumerator BrightThread(){
		float time = 0;
		while (time < 0.2f) {
			// Alpha is 0 for the first 0.05 s of each 0.1 s, which gives two blinks over 0.2 s,
			// and it ends at 1.
			if( time % 0.1f < 0.05f ){
				updateFontAlpha (0);
			}else{
				updateFontAlpha (1); 
			}
			time += GameMaster.dt;
			yield return null;
		}
		updateFontAlpha (1);
	}

	protected void updateFontAlpha( float value ){
		Color col = TMP.color;
		col.a = value;
		TMP.color = col;
	}

}
