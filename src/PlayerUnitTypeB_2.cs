/*
 * Player unit with a two-shot burst on button press, a charge shot on release, and a
 * screen-clearing bomb. Charge, MP, GlazeRate and the fire checks come from BasePlayerUnit.
 * FireExec reads input each unpaused frame and sets burst and charge state, and ShootTimeUpdate
 * then fires burst shots on a timer. The bomb and charge shot block firing for a while through
 * ChildEnableFire and ChildEnableFireCharge.
 */
using UnityEngine;
using System.Collections;

public class PlayerUnitTypeB_2 : BasePlayerUnit
{
		//弾プレハブ
		public GameObject[] BulletPrefab;
		public GameObject[] BulletPrefab2;
		private Animator anim;
		public GameObject[] ShootImpact;
		[SerializeField]
		private GameObject SlashEffectPrefab;
		[SerializeField]
		private GameObject CutInPrefab;
		
		/// <summary>
		/// Prevents a second bomb from starting until BombThread clears it.
		/// </summary>
		private bool BombUsing;//ボムの使用中なら1
		
		//ボム
		private GameObject ThunderSpark;
		
		//チャージ
		private bool ChargeSE;
		/// <summary>
		/// True while the half-charge sound is still to be played; false means it is playing.
		/// </summary>
		private bool ChargeHalf;
		
		//射撃時間カウンタ
		private float ShootTimeCounter;
		//射撃間隔
		private float ShootTimeSpan=0.2f;
		//射撃中か
		private bool IsShooting;
		//弾連射内発射数
		private int Shoot1Num;
		
		
		/// <summary>
		/// False during a bomb, blocking burst, charge shot and charging.
		/// </summary>
		private bool ChildEnableFire=true;
		/// <summary>
		/// Briefly false after a charge shot so the release cannot retrigger at once.
		/// </summary>
		private bool ChildEnableFireCharge=true;
		
		
		//
		// 関数
		//
		
		protected override void Awake()
		{
				base.Awake();
				
				// Finds the child named ThunderSpark and hands it this unit; BombThread relies on
				// this reference.
				for(int i=0,max=transform.childCount;i<max;i++){
						switch(transform.GetChild(i).name){
						case "ThunderSpark":
								ThunderSpark=transform.GetChild(i).gameObject;
								ThunderSpark.SendMessage("SetPlayer",(object)this);
								break;
						}
				}
		}
		
		
		
		// Use this for initialization
		protected override void Start ()
		{
				base.Start();
				anim=GetComponent<Animator>();
		}
		
		// Update is called once per frame
		protected override void Update ()
		{
				base.Update();
				
				if(!STGManager.IsPausing){
						FireExec();
				}
				
				ShootTimeUpdate();
				
		}
		
		protected void FireExec()
		{
				//PLAYERの状態が有効かつ射撃ボタンが押されていたら
				if(!BombUsing && EnableFire() && InputManager.KeyInputDown.Key3 && UseMPi()){
						//カットイン挿入
						Instantiate(CutInPrefab);
						
						//爆発する
						StartCoroutine(BombThread());
						BombUsing=true;
				}
				
				if(ChildEnableFireCharge && ChildEnableFire && EnableFire() && InputManager.KeyInputDown.Key1){
						updateShooting();
				}
				
				//PLAYERの状態が通常・無敵かつ攻撃ボタンが最初に離されたら
				if(ChildEnableFireCharge && ChildEnableFire && EnableFire() && InputManager.KeyInputUp.Key1 && Charge>=1.0f && UseMPf(MPUsage)){
						ChildEnableFireCharge=false;
						// Lifts the charge lock after about one sixth of a second.
						Invoke("InvChargeShotLockOff",0.166666f);
						
						int Level;
						
						//強さに応じたレベル設定
						if(GlazeRate>=GlazeLv3Line){
								Level=2;
						}else if(GlazeRate>=GlazeLv2Line){
								Level=1;
						}else{
								Level=0;
						}
						
						anim.SetTrigger("Shoot");
						
						//振りは爽快に
						STGManager.ShakeCamera(0.0f,0.15f,0.25f,ShakeOrder.easeType.OutSine);
						
						//エフェクト生成
						GameObject Impact=Instantiate(ShootImpact[Level],transform.position,transform.rotation) as GameObject;
						Impact.transform.Translate(0,0.9f,0);
						Impact.transform.Rotate(Vector3.right*110.0f);
						
						//弾が生成される位置を計算
						GameObject Shot=Instantiate(BulletPrefab2[Level],transform.position+Vector3.up*0.5f,transform.rotation) as GameObject;
						Shot.GetComponent<BasePlayerShot>().speed=50;
						Shot.GetComponent<BasePlayerShot>().angle=90.0f;
						
						//発射音再生
						AudioManager.PlaySound("ChargeShot1");
				}
				
				//攻撃ボタンが押されている間
				if(ChildEnableFire && EnableFire() && InputManager.KeyInputStatus.Key1){
						//チャージする
						Charge+=1.5f*GameMaster.dt;
				}else{
						//攻撃ボタンが離されたらチャージを０にする
						if(!ChargeHalf){
								AudioManager.StopSound("ChargeHalf",0.1f);
						}
						Charge=0.0f;
						ChargeSE=true;
						ChargeHalf=true;
				}
				//チャージ音
				if(Charge>0.5f && ChargeHalf){
						AudioManager.PlaySound("ChargeHalf");
						ChargeHalf=false;
				}
				
				if(Charge>1.0f){
						// The ready sound plays once per charge, and only if MP can pay for the
						// shot; Charge is then held at 1.
						if(ChargeSE && MP>=MPUsage){
								AudioManager.PlaySound("ChargeSet");
								AudioManager.StopSound("ChargeHalf",0.1f);
								ChargeSE=false;
						}
						Charge=1.0f;
				}
		}
		
		//射撃開始、射撃中なら連射数をリセット
		private void updateShooting()
		{
				// A press during a burst restarts the shot count and extends the burst; otherwise
				// the counter starts at 0 so the first shot fires at once.
				if(IsShooting){
						Shoot1Num=0;
				}else{
						IsShooting=true;
						ShootTimeCounter=0;
				}
		}
		
		//連射数が上限に達したら射撃を止める
		private bool StopShoot1Exec()
		{
				// The burst stops on the tick after two shots, e.g. shots at 0 and 0.2 seconds,
				// then the tick at 0.4 ends it without firing.
				if(Shoot1Num>=2){
						IsShooting=false;
						Shoot1Num=0;
						return true;
				}
				return false;
		}
		
		//射撃時間カウンタ
		private void ShootTimeUpdate()
		{
				if(IsShooting){
						//射撃時間が一定以下になったら発射、そしてカウンタを加算する
						if(ShootTimeCounter<=0){
								Shoot1();
								// Adding the interval instead of setting it carries over any
								// overshoot, keeping the average spacing at 0.2 seconds.
								ShootTimeCounter+=ShootTimeSpan;
						}
						//時間経過でカウンタを減算する
						ShootTimeCounter-=GameMaster.dt;
				}
		}
		
		
		private void Shoot1()
		{
				if(StopShoot1Exec()){
						return;
				}
				Shoot1Num++;
				
				int Level;
				
				//強さに応じたレベル設定
				if(GlazeRate>=GlazeLv3Line){
						Level=2;
				}else if(GlazeRate>=GlazeLv2Line){
						Level=1;
				}else{
						Level=0;
				}
				
				
				//射撃モーション再生
				anim.SetTrigger("Shoot");
				
				//エフェクト生成
				GameObject Impact=Instantiate(ShootImpact[Level],transform.position,transform.rotation) as GameObject;
				Impact.transform.Translate(0,0.9f,0);
				Impact.transform.Rotate(Vector3.right*110.0f);
				
				//弾が生成される位置を計算
				GameObject Shot=Instantiate(BulletPrefab[Level],transform.position,transform.rotation) as GameObject;
				Shot.GetComponent<BasePlayerShot>().speed=50;
				Shot.GetComponent<BasePlayerShot>().angle=90.0f;
				
				//発射音再生
				AudioManager.PlaySound("Shoot1");
		}
		
		private IEnumerator BombThread()
		{
				ThunderSpark.SendMessage("Do");
				// Clears enemies and bullets, then leaves the unit invincible for 2.2 seconds, 0.4
				// longer than the 1.8-second fire lock.
				STGManager.EnemyDestroy(null,0);
				STGManager.DeleteAllBulletTime(0.5f);
				SetInvincibleWithTime(2.2f);
				ChildEnableFire=false;
				// Waits in scaled game time before bombs and firing are allowed again.
				yield return new WaitForSeconds(1.8f);
				//爆発属性を戻す
				BombUsing=false;
				ChildEnableFire=true;
		}
		
		private void InvChargeShotLockOff()
		{
				ChildEnableFireCharge=true;
		}
}
