/*
 * Drives the on-screen character grid for name entry. NSStart builds one text object per label in
 * each row of arys. After that, InUpdate runs while focus is set: it moves the cursor with key
 * repeat, edits namedata on the confirm and delete keys, and mirrors the result into the name
 * display. Choosing the finish label clears focus and passes the name to
 * NameEntryManager.InputFinish.
 */
using UnityEngine;

public class NameSelector : MonoBehaviour {
	//	characterChart
	//	あ	か	さ	た	な
	//	は	ま	や	ら	わ

	[System.Serializable]
	class parentary{
		/// <summary>
		/// Labels for one row; obj and scr are filled by NSStart with one entry per label.
		/// </summary>
		public string[] text;
		public GameObject[] obj;
		public Selectobject[] scr;
	}
	public NameEntryManager	NEMgr;
	[SerializeField]
	parentary[] arys;

	public bool focus = false;
	public Object	select;
	public Object	view;

	public Vector2	margin;

	private GameObject name;
	private Vector2	axis;
	
	/// <summary>
	///現在選択中の画像
	/// </summary>
	public int selectedx = 0;
	public int selectedy = 0;
	
		
	public bool	loop = false;
	
	/// <summary>
	/// Repeat state per axis: 0 is idle, 1 follows the first step, and 2 means a held key has
	/// waited waittime and now steps every loopwaittime. hmytime and vmytime hold the time of the
	/// last step.
	/// </summary>
	private int hboost = 0;
	private int vboost = 0;
	private float	vmytime=0;
	private float	hmytime=0;

	public float waittime;
	public float loopwaittime;
	private bool vlock = false;
	private bool hlock = false;
	/// <summary>
	/// Set in a frame where a first horizontal step happened. An upward step in that same frame
	/// then counts as a first step too.
	/// </summary>
	private bool dlock = false;

	private bool NSEnable = false;

	private string namedata = string.Empty;

	//============================================================
	// NameSelectorの初期化。
	//============================================================
	public void NSStart(Vector3 namePosition){
		name = Instantiate(view, namePosition, Quaternion.identity) as GameObject;
		name.transform.parent = transform;
		
		//スクリプト生成。
		name		.transform.parent = this.transform;
		for( int jj=0; jj<arys.Length; jj++ ){
			Debug.Log (arys[jj].text.Length);
			arys[jj].obj = new GameObject[ arys[jj].text.Length ];
			arys[jj].scr = new Selectobject[ arys[jj].text.Length ];
			for( int ii=0; ii<arys[jj].text.Length; ii++ ){
				arys[jj].obj[ii] =
					Instantiate(select,
					                        new Vector3(transform.position.x+margin.x*ii-margin.x*(arys[jj].text.Length/2),
					                                    transform.position.y-margin.y*jj,
					                                    0),
					                        Quaternion.identity) as GameObject;
				arys[jj].obj[ii].transform.parent = transform;

				arys[jj].obj[ii].GetComponent<TMPro.TextMeshPro>().text = arys[jj].text[ii];
				arys[jj].scr[ii] = arys[jj].obj[ii].GetComponent<Selectobject>();
				// The cell number is column plus row times that row's length; for example, row 1,
				// column 2 of 5-label rows is 7.
				arys[jj].scr[ii].Init(ii+jj*arys[jj].text.Length);
				arys[jj].scr[ii].parent = this;
			}
		}
		name.GetComponent<TMPro.TextMeshPro>().text = "_";

		NSEnable = true;

		// The display stays hidden until AwakeName, which StartThread calls after the fade.
		name.SetActive (false);
	}

	public void AwakeName(){
		arys [selectedy].scr [selectedx].Cursor ();
		name.SetActive (true);
	}
	
	void Update () {
		if (NSEnable) {
			InUpdate();
		}
	}

	private void InUpdate() {
		//繊維
		int stackx = -1;
		int stacky = -1;
		if(focus==true)
		{
			axis.x=0;
			axis.y=0;
		
			// Opposite keys held together cancel. DOWN gives +1 because selectedy grows downward
			// through the rows.
			if(InputManager.KeyInputStatus.LEFT==true && InputManager.KeyInputStatus.RIGHT==true)
			{
				axis.x=0.0f;
			}
			else
			{
				if(InputManager.KeyInputStatus.LEFT==true)
				{
					axis.x=-1.0f;
				}
				else if(InputManager.KeyInputStatus.RIGHT==true)
				{
					axis.x=1.0f;
				}
			}
			if(InputManager.KeyInputStatus.UP==true && InputManager.KeyInputStatus.DOWN==true)
			{
				axis.y=0.0f;
			}
			else
			{
				if(InputManager.KeyInputStatus.DOWN==true)
				{
					axis.y=1.0f;
				}
				else if(InputManager.KeyInputStatus.UP==true)
				{
					axis.y=-1.0f;
				}
			}
			// Releasing an axis resets its repeat state, so the next press steps at once.
			if(Mathf.Abs(axis.x) < 0.1)
			{
				hmytime=0;
				hboost=0;
				hlock=false;
			}
			if(Mathf.Abs(axis.y) < 0.1)
			{
				vlock=false;
				vboost=0;
				vmytime=0;
			}

			int dx =0,dy =0;
			dlock=false;
			// A step is allowed once waittime has passed since the last one before repeat starts,
			// or loopwaittime once repeat has started. Because the timer is reset to 0 on release,
			// a new press steps immediately.
			if(((hboost < 2) && Time.realtimeSinceStartup-hmytime>waittime)
				|| ((hboost ==2) && Time.realtimeSinceStartup-hmytime > loopwaittime))
			{
				if(axis.x>0.5f)
				{
					dx = 1;
					hmytime=Time.realtimeSinceStartup;
				}
				else if(axis.x<-0.5f)
				{
					dx = -1;
					hmytime=Time.realtimeSinceStartup;
				}
			}
			
			if(((vboost < 2) && Time.realtimeSinceStartup-vmytime>waittime)
				|| ((vboost ==2) && Time.realtimeSinceStartup-vmytime > loopwaittime))
			{
				if(axis.y>0.5f)
				{
					dy=1;
					vmytime=Time.realtimeSinceStartup;
				}
				else if(axis.y<-0.5f)
				{
					dy=-1;
					vmytime=Time.realtimeSinceStartup;
				}
			}

			if(vlock == false && vboost ==1)
			{
				if(axis.y>0.5f)
				{
					Debug.Log("test");
					vlock=true;
					dy=-1;
					vboost=0;
				}
				else if(axis.y<-0.5f)
				{
					Debug.Log("test");
					dy=1;
					vlock=true;
					vboost=0;
				}
			}

			if(hlock == false && hboost ==1)
			{
				if(axis.x>0.5f)
				{
					Debug.Log("test");
					hlock=true;
					dx=1;
					hboost=0;
				}
				else if(axis.x<-0.5f)
				{
					Debug.Log("test");
					dx=-1;
					hlock=true;
					hboost=0;
				}
			}
			
			stackx = selectedx;
			stacky = selectedy;

			// Column bounds come from row 0, so every row needs at least as many labels. Past the
			// end, the cursor wraps when loop is set and otherwise stays at the edge.
			if( dx == 1 )
			{
				if(hboost == 0){
					hboost=1;//連続禁止
					hlock=true;
					dlock=true;
				}else{
					hboost=2;//連続許可
				}
				selectedx++;
				if(selectedx >= arys[0].text.Length){
					if(loop == true){
						selectedx=0;
					}else{
						selectedx = arys[0].text.Length-1;
					}
				}
			}else if(dx == -1){
				if(hboost == 0){
					hboost=1;//連続禁止
					hlock=true;
					dlock=true;
				}else{
					hboost=2;//連続許可
				}
				selectedx--;
				if(selectedx < 0){
					if(loop == true){
						selectedx=arys[0].text.Length-1;
					}else{
						selectedx=0;
					}
				}
			}
			if(dy == 1)
			{
				if(vboost == 0){
					vboost=1;//連続禁止
					vlock=true;
				}else{
					vboost=2;//連続許可
				}
				selectedy++;
				if(selectedy >= arys.Length){
					if(loop ==true){
						selectedy=0;
					}else{
						selectedy=arys.Length-1;
					}
				}
			}else if(dy == -1){
				if(vboost == 0 || dlock==true){
					vboost=1;//連続禁止
					vlock=true;
				}else{
					vboost=2;//連続許可
				}
				selectedy--;
				if(selectedy < 0){
					if(loop == true){
						selectedy=arys.Length-1;
					}else{
						selectedy=0;
					}
				}
			}

			// Key1 acts on the label under the cursor: the arrow deletes, the finish label ends
			// entry, the box adds a space, and any other label is appended. Names are capped at 8
			// characters.
			if( InputManager.KeyInputDown.Key1 ){
				if( arys[selectedy].text[selectedx] == "←" ){
					AudioManager.PlaySound("Cancel", false);
					if( namedata.Length != 0 ){
						namedata = namedata.Substring( 0, namedata.Length-1 );
						arys[selectedy].scr[selectedx].Selected();
					}
				}
				else if( arys[selectedy].text[selectedx] == "完" ){
					AudioManager.PlaySound("Enter", false);
					focus = false;
					NEMgr.InputFinish( namedata );
				
					arys[selectedy].scr[selectedx].Selected();
				}
				else if( arys[selectedy].text[selectedx] == "□" ){
					if( namedata.Length < 8 ){
						AudioManager.PlaySound("Side", false);
						namedata += " ";
						arys[selectedy].scr[selectedx].Selected();
					}else{
						AudioManager.PlaySound("DontAppear", false);
					}
				}
				else{
					if( namedata.Length < 8 ){
						AudioManager.PlaySound("Side", false);
						namedata += arys[selectedy].text[selectedx];
						arys[selectedy].scr[selectedx].Selected();
					}else{
						AudioManager.PlaySound("DontAppear", false);
					}
				}

				updateTextData();
			}
			else if( InputManager.KeyInputDown.Key3 ){
				if( namedata.Length != 0 ){
					AudioManager.PlaySound("Cancel", false);
					namedata = namedata.Substring( 0, namedata.Length-1 );
					updateTextData();
				}
			}

			// Only when the cursor has moved: highlight the new cell, release the old one and
			// refresh the underscore.
			if(selectedx != stackx || selectedy != stacky )
			{
				arys[selectedy].scr[selectedx].Cursor();
				arys[stacky].scr[stackx].UnCursor();

				updateTextData();
			}
		}

	}

	private void updateTextData(){
		// The trailing underscore is hidden while the cursor is on finish or delete, or when the
		// name is full at 8 characters.
		if( arys[selectedy].text[selectedx] == "完"
			|| arys[selectedy].text[selectedx] == "←"
			|| namedata.Length >= 8 ){
			name.GetComponent<TMPro.TextMeshPro>().text = namedata;
		}else{
			name.GetComponent<TMPro.TextMeshPro>().text = namedata+"_";
		}

	}

	public void SetAllAlpha(float val){
		for( int ii=0; ii<arys.Length; ii++){
			for( int jj=0; jj<arys[ii].text.Length; jj++){
				arys[ii].scr[jj].SetFontAlpha(val);
			}
		}
	}
}
