/*
 * Runs in the editor as a marker for an enemy prefab. Start copies the prefab's scale and sprite
 * and gives this object as many iTweenPath components as the prefab has, so the paths can be
 * edited here. Release spawns the prefab at this spot with z set to 0 and hands it these path
 * nodes by index.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ObjectPosterForEnemy : ObjectPoster{

	SpriteRenderer SRer;

	private	bool	IsSelected;

	[SerializeField]
	private bool PathOverRide = true;

	//================================================
	// 初期化処理。
	//================================================
	protected override void Start(){
		base.Start();
		if(PostPrefab ){
			transform.localScale = PostPrefab.transform.lossyScale;
			SpriteRenderer pSR = PostPrefab.GetComponent<SpriteRenderer>();
			if( pSR ){
				SRer = GetComponentInChildren<SpriteRenderer>();
				if( !SRer ){
					SRer = gameObject.AddComponent("SpriteRenderer") as SpriteRenderer;
					SRer.sprite = pSR.sprite;
				}
				SRer.sprite = pSR.sprite;
			}

			if( PathOverRide ){
				iTweenPath[] pITPs = PostPrefab.GetComponents<iTweenPath>();
				MakePath( pITPs.Length );
			}
		}
	}

	protected override void Update(){
	}

	/// <summary>
	/// Path(Nodes含む）の数を合わせるメソッド。
	/// プレハブを基準
	/// </summary>
	private	void	MakePath( int num ){
		iTweenPath[] myITPs = GetComponents<iTweenPath>();
		int count = myITPs.Length;
		// For example, 1 path here and 3 on the prefab adds 2, while 4 here and 2 there destroys
		// the last two, indexes 3 then 2.
		if( count < num ){
			for( int ii = 0; ii < num-count; ii++ ){
				this.gameObject.AddComponent (typeof(iTweenPath));
			}
		}else if( count > num ){
			for( int ii = count; ii > num; ii-- ){
				DestroyImmediate( myITPs[ii-1] );
			}
		}
		myITPs = GetComponents<iTweenPath>();


		// Paths are recoloured and renamed by position: cyan, blue, green and yellow for the first
		// four and grey after that, named New Path 1, New Path 2 and so on.
		for( int ii=0; ii<myITPs.Length; ii++ ){
			Color col;
			switch( ii ){
			case 0: col = Color.cyan; break;
			case 1: col = Color.blue; break;
			case 2: col = Color.green; break;
			case 3: col = Color.yellow; break;
			default: col = Color.grey; break;
			}
			myITPs[ii].pathColor = col;
			myITPs[ii].pathName = "New Path " + (ii+1).ToString();
		}

		SetPathDepthPos( myITPs );
	}

	/// <summary>
	/// Moves every node onto this object's z, so the drawn paths sit at its depth.
	/// </summary>
	private	void	SetPathDepthPos( iTweenPath[] MyITPs ){
		for( int ii=0; ii<MyITPs.Length; ii++ ){
			for( int jj=0; jj<MyITPs[ii].nodes.Count; jj++ ){
				Vector3 v3 = MyITPs[ii].nodes[jj];
				v3.z = transform.position.z;
				MyITPs[ii].nodes[jj] = v3;
			}
		}
	}

	/// <summary>
	/// プレハブを生成するメソッド。
	/// </summary>
	public override	void	Release(){

		Vector3 v3 = transform.position;
		v3.z = 0;

		//オブジェクトそのものを生成。
		GameObject gm = Instantiate( PostPrefab, v3, Quaternion.identity) as GameObject;

		if( PathOverRide ){
			iTweenPath[] myITPs =  gm.GetComponents<iTweenPath>();
			iTweenPath[] prefITPs = GetComponents<iTweenPath>();
			// The loop runs over the spawned object's paths and reads this object's paths at the
			// same index.
			for( int ii=0; ii<myITPs.Length; ii++){
				myITPs[ii].nodes = prefITPs[ii].nodes;
			}
		}
	}

	//============================================================
	// Gizmos, Gizmosselected
	//============================================================
	protected override void OnDrawGizmos(){
		Gizmos.color = GizmoColor;
		Gizmos.DrawWireSphere(transform.position, 0.3f);
	}
	protected override void OnDrawGizmosSelected(){
		Gizmos.DrawSphere(transform.position, 1.0f);
		base.OnDrawGizmosSelected();
	}
}
