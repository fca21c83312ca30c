/*
 * Animates one entry of a fold-out list. Unfold slides the object to a local y set by its index
 * and fades its text in, and Fold fades it out. Both run the same named coroutine, which blends
 * alpha over time using either scaled or unscaled time. The TextMeshPro component is fetched in
 * Awake, and every colour accessor does nothing while it is missing.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class StatusIndicatorChild : MonoBehaviour {
	private GUISelections m_GUIselectionParent;
	[HideInInspector] public bool IgnoreTimeScale;
	public int index ;

	private TextMeshPro textMesh;
	
	public bool IsActive;//弹出状态
	
	public GUISelections GUIselectionParent{
		set{m_GUIselectionParent = value ;}
	}
	
	public Color TextColor{set{ if(textMesh != null)textMesh.color = value;}
						   get{ if(textMesh != null)return textMesh.color; return Color.clear;}}
	
	public float TextAlpha{set{ if(textMesh != null){Color C = textMesh.color; C.a = value ; textMesh.color = C;}}
						   get{ if(textMesh != null)return textMesh.color.a / 255f; return 0f;}}
	
	public string Text{set{ if(textMesh != null)textMesh.text = value;}}
	

	void Awake(){
		textMesh = this.GetComponent<TextMeshPro> ();
	}
	
	void Start(){
		// The entry starts invisible until Unfold is called; Awake has already run, so the
		// component is available here.
		TextAlpha = 0f;
	}
	

	public void Unfold(){//展开来
		// The target is a downward offset proportional to index; for example, with a span of 0.5
		// and index 3 it moves to local y -1.5.
		iTween.MoveTo (gameObject , iTween.Hash ("y"
		                                         ,-m_GUIselectionParent.Child_Y_Span * index
		                                         ,"islocal"
		                                         ,true
		                                         ,"time"
		                                         ,0.3f
		                                         ,"easetype"
		                                         ,iTween.EaseType.easeOutCubic
		                                         ,"ignoretimescale"
		                                         ,IgnoreTimeScale));
		// Stopping by name first keeps an earlier fade from fighting the new one when Fold and
		// Unfold are called in quick succession.
		StopCoroutine ("AlphaThread");
		StartCoroutine ("AlphaThread",new ThreadST(1f,0.3f));
	}
	/// <summary>
	/// 对字色更新
	/// </summary>
	/// <param name="val">Value.</param>
	private void updateAplha(float val){
		TextAlpha = val;
	}
	
	public void Fold(){//折叠回去
		StopCoroutine ("AlphaThread");
		StartCoroutine ("AlphaThread",new ThreadST(0f,0.5f));
	}
	IEnumerator AlphaThread(ThreadST ST){
		float StartAlpha = TextAlpha;
		float time = 0f;
		while(time < ST.time){
			// Linear blend: from alpha 0 toward 1 over 0.3s, at 0.15s the value is 0.5.
			updateAplha(StartAlpha + (ST.alpha - StartAlpha) * (time / ST.time));
			if(IgnoreTimeScale){
				time += GameMaster.Realdt;
			} else {
				time += GameMaster.dt;
			}
			yield return null;
		}
		// The loop exits before time reaches the duration, so the target alpha is set exactly
		// here.
		updateAplha(ST.alpha);
	}
	
	public void ChildUpdate(){
		
	}
	
	/// <summary>
	/// Setting r, g and b to one value turns the text grey at that level while leaving alpha
	/// untouched.
	/// </summary>
	public void updateBrightness(float value){//根据当前显示状态改变文字亮度
		Color C = TextColor ;
		C.r = value ;
		C.g = value ;
		C.b = value ;
		TextColor = C;
	}
	
	/// <summary>
	/// Target alpha and duration are bundled because a coroutine started by name accepts only one
	/// argument.
	/// </summary>
	private struct ThreadST{
		public float alpha;
		public float time;
		public ThreadST(float Alpha , float T){
			alpha = Alpha ;
			time = T ;
		}
	}
}
