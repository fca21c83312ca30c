/*
 * Base cell for the name grid. It caches its TextMeshPro in Awake and offers virtual cursor and
 * select hooks that subclasses such as Select03 override, plus setters for the text's grey level
 * and alpha.
 */
using System.Collections;
using UnityEngine;

public class Selectobject : MonoBehaviour 
{
	public	int	number;					//Select in List num
	public	Object	parent;
	public	Vector3	defaultposition;	//Cursor Position
	
	public	bool	focus;
	
	private System.Collections.Hashtable	table = new System.Collections.Hashtable();
	
	protected TMPro.TextMeshPro	TMP;

	protected virtual void Awake(){
		TMP = GetComponent<TMPro.TextMeshPro>();
	}

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public virtual void Init(int i)		//Init Object
	{
		number=i;
		focus=false;
		// Records the placed position; Init runs after NSStart has positioned the cell.
		defaultposition=transform.position;
	}
	
	public virtual void Selected ()
	{
		Debug.Log("Hello");
	}
	
	public	virtual void UnCursor()
	{
		focus=false;
		Debug.Log(string.Empty+number+" is UnCursored");
	}
	public	virtual void Cursor()
	{
		focus=true;
		Debug.Log(string.Empty+number+" is Cursored");
	}
	/// <summary>
	/// Sets red, green and blue to one value, leaving alpha as it is.
	/// </summary>
	protected void SetFontColor(float val){
		UnityEngine.Color col = TMP.color;
		col.r = val;
		col.g = val;
		col.b = val;
		TMP.color = col;
	}

	public	void	SetFontAlpha( float val ){
		UnityEngine.Color col = TMP.color;
		col.a = val;
		TMP.color = col;
	}
}
