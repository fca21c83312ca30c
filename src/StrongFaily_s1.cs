/*
 * Large enemy that settles near the top of the screen, sways sideways relative to the player while
 * bobbing, and runs three attack loops at once until the stage clock reaches 90 seconds, then
 * flies off upward. ATthread waits 3 seconds before starting the other two loops. MVthread starts
 * the bobbing loop, which clears the invincibility set at entry. A kill adds two follow-up prefabs
 * and a large HP item on top of the base counter generator.
 */
using UnityEngine;
using System.Collections;
using MathExtension;

//上を通っていく
/// <summary>
/// 上を通る強敵1
/// </summary>
public class StrongFaily_s1 : BigFaily_Base {
	
	public GameObject HayamawashiPrefab_L;
	public GameObject HayamawashiPrefab_R;
	
	protected override void Initialize()
	{
		StartCoroutine("ATthread");
		StartCoroutine("MVthread");
	}
	
	IEnumerator ATthread()
	{
		int Dif_WayNum = 0;
		float Dif_Speed = 0.0f;
		float Dif_Span;
		int Dif_KunaiNum;
		//設定値の変更
		switch(GameMaster.GameDifficulty){
		case GameMaster.eDifficulty.Easy:
			Dif_WayNum = 1;
			Dif_Speed = 2.0f;
			Dif_Span = 4.2f;
			Dif_KunaiNum = 2;
			break;
		case GameMaster.eDifficulty.Normal:
			Dif_WayNum = 2;
			Dif_Speed = 3.0f;
			Dif_Span = 3.8f;
			Dif_KunaiNum = 4;
			break;
		default:
			Dif_WayNum = 5;
			Dif_Speed = 4.0f;
			Dif_Span = 2.5f;
			Dif_KunaiNum = 5;
			break;
		}
		
		yield return new WaitForSeconds(3.0f);
		
		//専用攻撃スレッド
		StartCoroutine(ATthread2());
		StartCoroutine(ATthread3());
		
		while(true){
			//クナイをばら撒く
			for(int i=0;i<Dif_KunaiNum;i++){
				// Spacing is 15/WayNum, which gives 15 for 1 way, 7.5 for 2 and 3 for 5. The last
				// argument alternates between true and false on successive shots. One Normal cycle
				// lasts 4 × 0.4 + 3.8 = 5.4 seconds.
				BulletFactory.CreateNWay01(
					BulletFactory.ShotAType.KUNAI,ShotAInfo.Color.RED,
					transform.position,Dif_WayNum,15.0f/Dif_WayNum,Dif_Speed,0.0f,0.0f,0.0f,null,
					ShotA.SDType.PLAYER,true,false,0.2f,true,(i%2)==0
				);
				yield return new WaitForSeconds(0.4f);
			}
			yield return new WaitForSeconds(Dif_Span);
		}
	}
	
	//葉っぱを探してホーミングするスレッド
	IEnumerator ATthread2()
	{
		float Dif_Span = 0.0f;
		float Dif_Speed = 0.0f;
		//設定値の変更
		switch(GameMaster.GameDifficulty){
		case GameMaster.eDifficulty.Easy:
			Dif_Span = 1.9f;
			Dif_Speed = 2.8f;
			break;
		case GameMaster.eDifficulty.Normal:
			Dif_Span = 1.2f;
			Dif_Speed = 3.6f;
			break;
		default:
			Dif_Span = 0.4f;
			Dif_Speed = 5.0f;
			break;
		}
		
		while(true){
			//葉っぱを作る
			ShotA ShA = BulletFactory.CreateShotA(
				getPosition(),
				BulletFactory.ShotAType.KNIFE,ShotAInfo.Color.ORANGE
			);
			// Each knife starts with a fixed ABSOLUTE first phase at 20, then its second data set
			// aims at the player with a random value from -2 to 2. The next knife uses 160 instead
			// of 20.
			ShA.SetFirstShotData(
				12.0f,20.0f,0.0f,0.0f,null,ShotA.SDType.ABSOLUTE,false
			);
			ShA.SetShotData(
				0.2f,Dif_Speed,GameMaster.RandomRangef(-2.0f,2.0f),0.0f,0.0f,null,ShotA.SDType.PLAYER
			);
			ShA.FireShot(false);
			yield return new WaitForSeconds(Dif_Span);
			//反対を向く葉っぱを作る
			ShA = BulletFactory.CreateShotA(
				getPosition(),
				BulletFactory.ShotAType.KNIFE,ShotAInfo.Color.ORANGE
			);
			ShA.SetFirstShotData(
				12.0f,160.0f,0.0f,0.0f,null,ShotA.SDType.ABSOLUTE,false
			);
			ShA.SetShotData(
				0.2f,Dif_Speed,GameMaster.RandomRangef(-2.0f,2.0f),0.0f,0.0f,null,ShotA.SDType.PLAYER
			);
			ShA.FireShot(false);
			yield return new WaitForSeconds(Dif_Span);
		}
	}
	
	//クルクルが飛びます
	IEnumerator ATthread3()
	{
		int Dif_WayNum;
		float Dif_Speed;
		float Dif_Span;
		//設定値の変更
		switch(GameMaster.GameDifficulty){
		case GameMaster.eDifficulty.Easy:
			Dif_WayNum = 6;
			Dif_Speed = 2.0f;
			Dif_Span = 0.9f;
			break;
		case GameMaster.eDifficulty.Normal:
			Dif_WayNum = 10;
			Dif_Speed = 3.2f;
			Dif_Span = 0.6f;
			break;
		default:
			Dif_WayNum = 18;
			Dif_Speed = 4.3f;
			Dif_Span = 0.3f;
			break;
		}
		
		int count = 0;
		
		float BaseAngle = 0.0f;
		
		while(true){
			
			// Alternates the carrier's angle between 30 and 150 on successive volleys.
			if(count % 2==0){
				BaseAngle = 30.0f;
			}else{
				BaseAngle = 150.0f;
			}
			
			//ポイっとN-way
			ShotA[] ShAary = BulletFactory.CreateNWay(
				BulletFactory.ShotAType.ARROW,ShotAInfo.Color.RED,Vector2.zero,
				Dif_WayNum,(360.0f)/Dif_WayNum,Dif_Speed,0.0f,0.0f,0.0f,null,
				ShotA.SDType.PLAYER,false,false,null,null
			);
			
			//ポイっと回転
			ShotA BaseShA = BulletFactory.CreateShotA(
				getPosition(),BulletFactory.ShotAType.NORMAL_M,ShotAInfo.Color.PURPLE
			);
			BaseShA.SetFirstShotData(
				4.0f,BaseAngle,0.0f,0.0f,null,ShotA.SDType.ABSOLUTE,true
			);
			
			//二つを足して回転
			foreach(ShotA e in ShAary){
				// The ring is created at Vector2.zero, and each of its shots is handed to the
				// carrier here before the carrier alone calls FireShot.
				BaseShA.AddShot(0.7f,e);
			}
			
			BaseShA.FireShot(false);
			count++;
			//ポイっと連射
			yield return new WaitForSeconds(Dif_Span);
			
			// Every 12th volley adds an extra 2.5-second gap. On Normal that means 12 × 0.6 = 7.2
			// seconds of fire, then the pause.
			if(count % 12==0){
				//間を開ける
				yield return new WaitForSeconds(2.5f);
			}
			
		}
	}
	
	IEnumerator MVthread()
	{
		// The enemy stays invincible until MVthreadUD clears the flag, 3 + 3 = 6 seconds in.
		IsInvincible = true;
		Move(getPosition(),new Vector2(getPosition().x,3.0f),3.0f,MovingOrder.moveType.OutSine);
		yield return new WaitForSeconds(3.0f);
		
		//上から下のスレッドを作る
		StartCoroutine("MVthreadUD");
		while(true)
		{
			
			// Checked once per 3-second sway step, so the exit can start up to about 3 seconds
			// after stage time reaches 90.
			if(BaseStageManager.StageTime >= 90.0f){
				//最後にまっすぐ上に消える
				StopCoroutine("MVthreadUD");
				Move(Vector2.zero,new Vector2(0.0f,7.0f),6.0f,MovingOrder.moveType.InSine);
				break;
			}
			
			// At x ≥ 2 the offset is -3, and at x ≤ -2 it is +3. Between those limits the 1.5
			// offset takes the sign opposite to the player's side.
			if(getPosition().x >= 2.0f){
				Move(Vector2.zero,new Vector2(-3.0f,0.0f),3.0f,MovingOrder.moveType.OutSine);
			}else if(getPosition().x <= -2.0f){
				Move(Vector2.zero,new Vector2(3.0f,0.0f),3.0f,MovingOrder.moveType.OutSine);
			}else if(STGManager.PlayerPosition.x > getPosition().x){
				Move(Vector2.zero,new Vector2(-1.5f,0.0f),3.0f,MovingOrder.moveType.OutSine);
			}else{
				Move(Vector2.zero,new Vector2(1.5f,0.0f),3.0f,MovingOrder.moveType.OutSine);
			}
			
			yield return new WaitForSeconds(3.0f);
		}
	}
	
	
	
	IEnumerator MVthreadUD()
	{
		yield return new WaitForSeconds(3.0f);
		IsInvincible = false;
		while(true)
		{
			Move(getPosition(),new Vector2(getPosition().x,3.4f),4.0f,MovingOrder.moveType.InOutSine);
			yield return new WaitForSeconds(4.0f);
			Move(getPosition(),new Vector2(getPosition().x,2.6f),4.0f,MovingOrder.moveType.InOutSine);
			yield return new WaitForSeconds(4.0f);
		}
	}
	
	protected override void KilledByPlayer()
	{
		base.KilledByPlayer();
		GameObject o;
		// SendMessage calls Initialize on the components of each spawned object. The two objects
		// are placed symmetrically at x = -6.5 and 6.5.
		o = (GameObject)Instantiate(HayamawashiPrefab_L,new Vector3(-6.5f,2.0f),Quaternion.identity);
		o.SendMessage("Initialize");
		o = (GameObject)Instantiate(HayamawashiPrefab_R,new Vector3( 6.5f,2.0f),Quaternion.identity);
		o.SendMessage("Initialize");
		ItemFactory.CreateBigItem(getPosition(),ItemFactory.eBigItemType.HP);
	}
	
}
//ここまで
