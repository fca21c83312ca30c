/*
 * A large enemy whose Initialize runs three coroutines at once. One launches a fan of five
 * familiar enemies every two seconds, one fires volleys of parallel shots aimed at the player, and
 * one plays a scripted path whose horizontal sign comes from moveType. Each familiar gets a Fam
 * action that sets its HP and fires two full rings of bullets.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェイリ：HardWing.
/// 円形弾幕を撒きながら移動するフェイリ
/// </summary>
public class HardWing : BigFaily_Base {

	// 移動パターンのタイプ
	public enum MoveType {
		Left,							// 左から出現
		Right							// 右から出現
	}

	#region フィールド

	/// <summary>
	/// Only the sign of horizontal travel depends on this: Left gives +1, Right gives -1.
	/// </summary>
	public HardWing.MoveType moveType;									//出現時の移動パターンを決定

	#endregion

	#region フェイリ固有のメソッド定義

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Initialize() {
		StartCoroutine("AT_Thread");										//攻撃スレッドを動かす
		StartCoroutine("MV_Thread");										//移動スレッドを動かす
		StartCoroutine("AT_SeriesThread");									//連射スレッドを動かす
	}

	#endregion

	#region メインスレッド

	/// <summary>
	/// 攻撃スレッド
	/// </summary>
	IEnumerator AT_Thread() {

		yield return new WaitForSeconds(1f);

		while(true) {
			// i from -2 to 2 gives five familiars at 210, 240, 270, 300 and 330 degrees, speed 2,
			// no acceleration.
			for(int i=-2;i<=2;++i) {
				FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(transform.position,PoolEnemyFactory.OEType.ENEMY_CIRCLE);

				Fam ster = new Fam(2f,270+30*i,0);
				enemy.SetUniqueAction(ster);
				enemy.startEnemy();
			}
			yield return new WaitForSeconds(2f);
		}

	}

	/// <summary>
	/// 攻撃スレッド２、並行弾
	/// </summary>
	IEnumerator AT_SeriesThread() {

		float Dif_Speed=0.0f;
		float Dif_SeriesNum;
		float Dif_Span;

		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy: Dif_Speed = 3f;Dif_SeriesNum = 2f;Dif_Span = 1f;break;
			case GameMaster.eDifficulty.Normal: Dif_Speed = 5f;Dif_SeriesNum = 4f;Dif_Span = 0.75f;break;
			default: Dif_Speed = 6.5f;Dif_SeriesNum = 6f;Dif_Span = 0.5f;break;
		}

		while (true) {
			// The aim is taken once per volley, so all shots in it share one angle even if the
			// player moves.
			float angle = getAngleToPlayer();
			
			// Dif_SeriesNum is a float holding whole counts; Normal fires 4 shots 0.1 apart, then
			// waits 0.75, about 1.15 per cycle.
			for(int i=0;i<Dif_SeriesNum;++i) {
				BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.CRYSTAL,ShotAInfo.Color.ORANGE,
				                                   getPosition(),
				                                   3,0.15f,
				                                   Dif_Speed,angle,
				                                   0f,0f,null,ShotA.SDType.ABSOLUTE,true,false);
				yield return new WaitForSeconds(0.1f);
			}

			yield return new WaitForSeconds(Dif_Span);
		}
	}

	/// <summary>
	/// 移動スレッド
	/// </summary>
	IEnumerator MV_Thread() {
		float MoveSide = 1f;

		switch (moveType) {
			case MoveType.Left: MoveSide = 1.0f;break;
			case MoveType.Right: MoveSide = -1.0f;break;
		}

		// These two Move calls are issued in the same frame; the third follows 5 seconds later.
		Move(Vector3.zero,new Vector3(0f,0.4f,0f),4f,MovingOrder.moveType.OutCubic);
		Move(Vector3.zero,new Vector3(5f*MoveSide,0f,0f),3f,MovingOrder.moveType.OutSine);
		yield return new WaitForSeconds(5f);
		Move(Vector3.zero,new Vector3(0f,10.0f,0f),12.0f,MovingOrder.moveType.InOutSine);
	}

	#endregion

	public class Fam : FamiliarEnemy.CLikeShotUniqueAct {
		public Fam(float Speed, float Angle, float Accel) {
			this.Angle = Angle;
			this.Speed = Speed;
			Aceleration = Accel;
		}
		
		public override void Initialize() {
			Enemy.setMaxHP(1800);
		}
		
		public override void Start() {
			base.Start ();
			// Firing runs on the familiar's own micro thread, started after base.Start.
			StartMicroThread(Shoot());
		}
		
		public IEnumerator Shoot() {

			float Dif_MaxSpeed;
			int Dif_WayNum;

			switch (GameMaster.GameDifficulty) {
				case GameMaster.eDifficulty.Easy: Dif_MaxSpeed = 2.5f;Dif_WayNum = 4;break;
				case GameMaster.eDifficulty.Normal: Dif_MaxSpeed = 3.5f;Dif_WayNum = 6;break;
				default: Dif_MaxSpeed = 4.5f;Dif_WayNum = 10;break;
			}

			yield return 0.5f;

			for(int i=0;i<2;++i) {
				// Dif_WayNum bullets spaced 360/Dif_WayNum degrees form a full ring; Hard gives 10
				// bullets 36 degrees apart, and the loop fires two rings.
				BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M,ShotAInfo.Color.RED,
				                           Enemy.getPosition(),
				                           Dif_WayNum,360f/Dif_WayNum,
				                           0f,0f,2,0f,
				                           Dif_MaxSpeed,ShotA.SDType.PLAYER,
				                           true,false);
				yield return 0.8f;
			}
		}
	}
}
