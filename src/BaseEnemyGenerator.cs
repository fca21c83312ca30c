/*
 * Base for spawn points whose release detaches them from any parent and then runs a subclass's
 * Initialize hook, giving each instance its own Xorshift generator.
 */
using UnityEngine;

//スーパークラスでクラスの核だけを定義
public abstract class BaseEnemyGenerator : ObjectPoster {

	private Xorshift
		m_Random = new Xorshift();
	
	//継承先のクラスのみでアクセスできる
	protected BaseEnemyGenerator() {
	}

	/// <summary>
	/// 緊急処理向け、Releaseが呼ばれたら必ず呼ばれる
	/// </summary>
	protected virtual void Initialize() { }

	/// <summary>
	/// スポーン前に必ず呼ばれるメソッド
	/// </summary>
	public override void Release() {
		transform.parent = null;

		Vector3 p = transform.position;
		p.z = 0;

		Initialize();
	}

	protected Xorshift EachRandom {
		get { return m_Random; }
	}

	protected Vector2 GeneratorPosition {
		get { return new Vector2(transform.position.x, transform.position.y); }
	}
}
