/*
 * Drives a row of selectable sprite children and one cursor along a horizontal or vertical axis.
 * Focus resets the timers and starts FocusThread, which lays out the children and cursor, waits
 * 0.3 seconds of game time, then enables input. RemoveFocus folds everything and disables input.
 * While enabled, each Update moves the selection from the direction keys, with key-repeat after a
 * held delay, then passes confirm and cancel keys to Order, which subclasses override.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 画像選択要素の選択肢に属するオブジェクトにアタッチされるクラス
/// 選択要素の情報を提供する
/// </summary>
public class GUISpriteSelections : MonoBehaviour 
{
	/// <summary>
	/// 時間関連定数
	/// </summary>
	const float FirstMoveSpan = 0.249f;
	/// <summary>
	/// A held key starts repeating once it has been held for FirstMoveSpan seconds, then moves
	/// again every LoopMoveSpan seconds.
	/// </summary>
	const float LoopMoveSpan = 0.13f;
	
	/// <summary>
	/// 子情報
	/// </summary>
	[SerializeField]
	protected GUISpriteChild[] GUISpriteChildAry;
	[SerializeField]
	protected GUISpriteCursor GUICursor;
	
	// 動作方向
	[SerializeField]
	eMoveDirection MoveDirection;
	public enum eMoveDirection : int { HORIZONTAL = 0, VERTICAL };
	
	// インデックス情報(0〜GUISpriteChildAry.Length-1)
	protected int selectingIndex;
	public int Index { get { return selectingIndex; } }
	
	// 初回押下からの間隔
	// 押下状態継続時間
	float nextMoveTimeU;
	float PushingTimeU;
	
	float nextMoveTimeD;
	float PushingTimeD;
	
	protected bool IsEnabled = false;
	
	/// <summary>
	/// 初期化
	/// </summary>
	protected virtual void Awake()
	{
		// Children learn their position and owner here, so the array order defines the selection
		// indices.
		for( int i=0; i<GUISpriteChildAry.Length; ++i )
		{
			GUISpriteChildAry[i].index = i;
			GUISpriteChildAry[i].Parent = this;
		}
	}
	
	/// <summary>
	/// 状態初期化
	/// </summary>
	public virtual void Focus( bool InitIndex=true )
	{
		// 選択状態の初期化
		if( InitIndex ) selectingIndex = 0;
		
		// Moveリセット
		ResetMTu();
		ResetMTd();
		
		StartCoroutine("FocusThread");
	}
	protected virtual IEnumerator FocusThread()
	{
		foreach( var child in GUISpriteChildAry )
		{
			child.transform.localPosition = Vector3.zero;
			child.updateBrightness( 0.4f );
			child.Unfold();
			child.IsActive = false;
		}
		GUICursor.MoveTo( selectingIndex, true );
		GUICursor.Unfold();
		
		const float WaitTime = 0.3f;
		float timeCnt = 0f;
		// Input stays off until 0.3 seconds of GameMaster.dt have passed, so keys pressed during
		// the unfold are not acted on.
		while( timeCnt < WaitTime )
		{
			timeCnt += GameMaster.dt;
			yield return null;
		}
		
		IsEnabled = true;
		foreach( var child in GUISpriteChildAry ) child.IsActive = true;
	}
	
	/// <summary>
	/// フォーカス解除
	/// </summary>
	public virtual void RemoveFocus()
	{
		// Input stops at once, and a FocusThread still running is stopped so it cannot enable
		// input again.
		StopCoroutine("FocusThread");
		IsEnabled = false;
		foreach( var Child in GUISpriteChildAry ) Child.Fold();
		GUICursor.Fold();
	}
	
	// Update
	protected virtual void Update()
	{
		if( !IsEnabled ) return;
		
		Move();
		Input();
		foreach( var child in GUISpriteChildAry ) child.ChildUpdate();
		GUICursor.CursorUpdate();
	}
	
	protected void ResetMTu() { nextMoveTimeU = 0; PushingTimeU = 0; }
	protected void ResetMTd() { nextMoveTimeD = 0; PushingTimeD = 0; }
	
	/// <summary>
	/// 移動処理
	/// </summary>
	protected void Move()
	{
		bool isPushedU = false;
		bool isDownU = false;
		bool isPushedD = false;
		bool isDownD = false;
		
		if( MoveDirection == eMoveDirection.VERTICAL )
		{
			isPushedU = InputManager.KeyInputStatus.UP;
			isDownU = InputManager.KeyInputDown.UP;
			isPushedD = InputManager.KeyInputStatus.DOWN;
			isDownD = InputManager.KeyInputDown.DOWN;
		}
		else if( MoveDirection == eMoveDirection.HORIZONTAL )
		{
			isPushedU = InputManager.KeyInputStatus.LEFT;
			isDownU = InputManager.KeyInputDown.LEFT;
			isPushedD = InputManager.KeyInputStatus.RIGHT;
			isDownD = InputManager.KeyInputDown.RIGHT;
		}
		
		// Holding both directions clears the repeat timers on both sides, so neither repeats.
		if( isPushedU && isPushedD )
		{
			ResetMTu();
			ResetMTd();
		}
		else
		{
			if( isPushedU )
			{
				// With 0.1 s frames, this check first passes on the fourth held frame, when 0.3 s
				// has accumulated. nextMoveTimeU is then set to 0.13 and counts down, so at that
				// frame rate Back repeats every second frame.
				if( PushingTimeU >= FirstMoveSpan && nextMoveTimeU <=0 )
				{
					Back();
					nextMoveTimeU = LoopMoveSpan;
				}
				PushingTimeU += GameMaster.dt;
				nextMoveTimeU -= GameMaster.dt;
			}
			else
			{
				ResetMTu();
			}
			
			if( isPushedD )
			{
				if( PushingTimeD >= FirstMoveSpan && nextMoveTimeD <= 0)
				{
					Next();
					nextMoveTimeD = LoopMoveSpan;
				}
				PushingTimeD += GameMaster.dt;
				nextMoveTimeD -= GameMaster.dt;
			}
			else
			{
				ResetMTd();
			}
			
		}
		
		// A fresh press of one direction moves one step at once, and pressing both in the same
		// frame does nothing.
		if( !isDownU || !isDownD )
		{
			// 「戻る」キーが押された
			if( isDownU )
			{
				Back();
			}
			// 「次へ」キーが押された
			else if( isDownD )
			{
				Next();
			}
		}
	}
	
	/// <summary>
	/// 戻る処理
	/// </summary>
	void Back()
	{
		AudioManager.PlaySound( "Move" );
		
		selectingIndex--;
		// Stepping back from index 0 wraps to the last child.
		if( selectingIndex < 0 ) selectingIndex = GUISpriteChildAry.Length-1;
		else                   selectingIndex = selectingIndex % GUISpriteChildAry.Length;
		
		// カーソルを移動
		GUICursor.MoveTo( selectingIndex );
	}
	
	/// <summary>
	/// 次へ処理
	/// </summary>
	void Next()
	{
		AudioManager.PlaySound( "Move" );
		
		selectingIndex++;
		// From the last index, for example 3 of 4 children, the increment gives 4 and the modulo
		// wraps it to 0.
		selectingIndex = selectingIndex % GUISpriteChildAry.Length;
		
		// カーソルを移動
		GUICursor.MoveTo( selectingIndex );
	}
	
	/// <summary>
	/// 移動	
	/// </summary>
	/// <param name="index">Index.</param>
	public void moveIndexTo( int index )
	{
		// The index is taken modulo the child count, so 5 with 4 children selects 1. The cursor is
		// then moved there with the second argument true.
		selectingIndex = index % GUISpriteChildAry.Length;
		GUICursor.MoveTo( selectingIndex , true );
	}
	
	/// <summary>
	/// 入力処理
	/// </summary>
	protected void Input()
	{
		// Key1 sends an Enable order for the current choice and Key3 sends a Disenable order. Key1
		// wins if both keys go down in the same frame.
		if( InputManager.KeyInputDown.Key1 )
		{
			Order( selectingIndex, BaseSelectOrderReceiver.eOrderType.Enable );
		}
		else if( InputManager.KeyInputDown.Key3 )
		{
			Order( selectingIndex, BaseSelectOrderReceiver.eOrderType.Disenable );
		}
	}
	
	/// <summary>
	/// 命令
	/// </summary>
	/// <param name="index">命令元の選択肢インデックス</param>
	/// <param name="OrderType">命令タイプ</param>
	protected virtual void Order( int index, BaseSelectOrderReceiver.eOrderType OrderType ) {}
}
