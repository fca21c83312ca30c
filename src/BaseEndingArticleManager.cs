/*
 * Runs an ending sequence as a hand-stepped script. A subclass supplies MainThread, and Next
 * advances it one step when an Invoke timer fires or, during a key wait, when Key1 is pressed.
 * Awake builds four text-line children stacked downward; TextOut fills them in order and
 * ResetArticles clears them. The plate quad is moved by a restartable coroutine and faded with
 * iTween. FinishEnding fades a black mask to opaque while the next scene loads in the background.
 */
using UnityEngine;
using System.Collections;

public abstract class BaseEndingArticleManager : MonoBehaviour
{
	/// <summary>
	/// Vertical step between lines: the fourth line sits at y = -2.5 + 3 * -0.6 = -4.3.
	/// </summary>
	const float TextSpan = -0.6f;
	const int lineNum = 4;
	Vector3 ArticleBasePosition = new Vector3(-4.5f,-2.5f,-5f);

	EndingArticleChild[] Childs;
	int UsingArticleNum;

	[SerializeField]
	GameObject MeshTextPrefab;

	/// <summary>
	/// Stepped by hand through Next instead of StartCoroutine; set to null once finished, so later
	/// Next calls do nothing.
	/// </summary>
	IEnumerator microthread;
	bool WaitNextKey;

	[SerializeField]
	protected QuadColorController QuadCC;
	Vector3 MoveTargetPosition;

	[SerializeField]
	SpriteRenderer BlackMaskSRer;

	static char[] delimiterChars = {'\n'};

	virtual protected void Awake()
	{
		Childs = new EndingArticleChild[lineNum];
		for(int i=0; i<lineNum; i++){
			var Gobj = Instantiate(MeshTextPrefab, ArticleBasePosition + (new Vector3(0f, TextSpan*i, 0f)), Quaternion.identity) as GameObject;
			Childs[i] = Gobj.GetComponent<EndingArticleChild>();

			Childs[i].gameObject.transform.parent = this.transform;
		}

		// The plate's starting position is the first move target, so the first QuadMoveTo snaps
		// from the right place.
		MoveTargetPosition = QuadCC.transform.position;
	}

	virtual protected void Start()
	{
		microthread = MainThread();
		// Runs the script's first step at once; each step then sets up its own wait.
		this.Next();
	}

	abstract protected IEnumerator MainThread();

	virtual protected void Update()
	{
		//キー待ち中キー押下判定
		if(WaitNextKey && InputManager.KeyInputDown.Key1){
			// Stops the pending timeout, so the key press and the timer don't both advance the
			// script.
			this.CancelInvoke("invWaitTime");
			this.Next();
		}
	}

	/// <summary>
	/// Advances after time seconds, or earlier if Key1 is pressed.
	/// </summary>
	protected void WaitKeyTime(float time)
	{
		WaitNextKey = true;
		this.Invoke("invWaitTime", time);
	}
	protected void WaitTime(float time)
	{
		// Advances only when the timer fires; the key is ignored.
		this.Invoke("invWaitTime", time);
	}
	void invWaitTime()
	{
		this.Next();
	}

	protected void Next()
	{
		if(microthread!=null){
			// Cleared before MoveNext because the step about to run may start a new key wait.
			WaitNextKey = false;
			if(!microthread.MoveNext()){ microthread = null; }
		}
	}


	/********************文章出力関係*******************/

	protected void TextOut(string str)
	{
		string[] StrAry = str.Split(delimiterChars);

		//行数オーバー
		if(UsingArticleNum+StrAry.Length>Childs.Length){
			Debug.LogWarning("EndingArticleManager: Over Line");
			return;
		}

		for(int i=0; i<StrAry.Length; i++){
			// Within one call, each line starts 0.1 s after the previous one.
			Childs[UsingArticleNum].TextOut(StrAry[i], 0.1f*i);
			UsingArticleNum++;
		}
	}

	protected void ResetArticles()
	{
		UsingArticleNum = 0;
		foreach(EndingArticleChild Article in Childs) Article.Reset();
	}

	/********************文章プレート関係*******************/

	struct QmoveSt{
		public Vector3 Position;
		public float time;
		public QmoveSt(Vector3 pos, float t){ Position = pos; time = t; }
	}

	protected void QuadMoveTo(Vector3 pos, float time)
	{
		// Places the plate at the last target first, so an interrupted move ends where it was
		// headed before the new one starts.
		QuadCC.transform.position = MoveTargetPosition;
		StopCoroutine("QuadMoveThread");
		// The string form is what lets StopCoroutine("QuadMoveThread") above stop it.
		StartCoroutine("QuadMoveThread", new QmoveSt(pos, time));
		MoveTargetPosition = pos;
	}
	IEnumerator QuadMoveThread(QmoveSt Qm)
	{
		Vector3 SP = QuadCC.transform.position;

		float time = 0f;
		while(time < Qm.time){
			// Linear interpolation by elapsed game time; a time of 0 skips the loop and only
			// snaps.
			QuadCC.transform.position = SP + (Qm.Position-SP)*(time/Qm.time);

			time += GameMaster.dt;
			yield return null;
		}
		// Sets the exact end point, since the last step stops short of or past it.
		QuadCC.transform.position = Qm.Position;
	}


	protected void QuadAlphaTo(float val, float time)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", QuadCC.QuadAlpha, "to", val, "time", time, "onupdate", "updateQuadAlpha"));
	}
	void updateQuadAlpha(float val)
	{
		QuadCC.QuadAlpha = val;
	}

	/********************終了処理*******************/

	protected void FinishEnding(bool IsTrue)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", BlackMaskSRer.color.a,"to", 1.0f, "time", 2.0f, "onupdate", "updateBlackMaskAlpha"));
		// The fade takes 2 s and the loaders hold activation for 2.1 s, so the screen is black
		// before the scene switches.
		if(IsTrue) StartCoroutine(StaffRollLoadThread());
		else StartCoroutine(NameEntryLoadThread());
	}
	IEnumerator StaffRollLoadThread()
	{
		AsyncOperation async = Application.LoadLevelAsync("StaffRoll");
		// The scene loads in the background but stays inactive until allowSceneActivation is set
		// to true.
		async.allowSceneActivation = false;
		async.priority = 0;

		yield return new WaitForSeconds(2.1f);
		async.allowSceneActivation = true;
		yield return async;
	}
	IEnumerator NameEntryLoadThread()
	{
		AsyncOperation async = Application.LoadLevelAsync("NameEntry");
		async.allowSceneActivation = false;
		async.priority = 0;

		yield return new WaitForSeconds(2.1f);
		async.allowSceneActivation = true;
		yield return async;
	}
	void updateBlackMaskAlpha(float val)
	{
		Color color = BlackMaskSRer.color;
		color.a = val;
		BlackMaskSRer.color = color;
	}
}
