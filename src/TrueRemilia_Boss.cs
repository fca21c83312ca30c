/*
 * Runs the Remilia boss fight as a chain of phases. MainThread sets HP, invincibility and
 * collision, and starts and stops each attack between its yield points. Each attack is a coroutine
 * started by name that moves the boss and launches child shooting coroutines. Its Stop method
 * halts movement, clears enemies and bullets and stops every child by name, because
 * StopCoroutine(string) only reaches coroutines started with that string. CreateGungnir builds the
 * spear bullets used by three attacks, and FW1 and FW2 keep the phase-two familiar workers that
 * caseStartFamilia later drives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 稼働中のレミリア
/// </summary>
public class TrueRemilia_Boss : TrueBoss_Base 
{
	/// <summary>
	/// Its HP is removed at the end of each phase, and it is told of this boss's death in the
	/// time-out branch.
	/// </summary>
	public TrueFrandle_Boss Sister;

    /// <summary>
    /// Set in Case2FamiliaThread; they must exist before caseStartFamilia is called.
    /// </summary>
    private TrueBoss_Case2_U.Case2FireWorker FW1,FW2;

	protected override IEnumerator MainThread()
	{
        // Collision stays off and the boss stays invincible during the 2.5 second entrance move,
        // matching the NextStatusInvoke delay.
        IsInvincible = true;
        SSV.CollideEnabled = false;
		
        //Siteに移動
        Move(transform.position, new Vector2(1, 3.5f), 2.5f, MovingOrder.moveType.OutSine, false);
        createHPGauge(new float[] { 0, 0.3f, 0.7f });
		NextStatusInvoke(2.5f);

        // Each yield return null ends a phase; the following lines run only when this enumerator
        // is resumed.
        yield return null;

        StartFinalRateDecrease();

        IsInvincible = false;
        SSV.CollideEnabled = true;
        SetHP(90000);
        // Each attack phase repeats one pattern: make the boss hittable, set HP, start the attack,
        // wait, stop it, remove the sister's HP, then stay invincible through a 0.5 second
        // transition.
        StartCase1();
        yield return null;
        StopCase1();
		Sister.RemoveHP();
        IsInvincible = true;
        NextStatusInvoke(0.5f);

		yield return null;
        IsInvincible = false;
        SetHP(120000);
        StartCase2();
        yield return null;
        StopCase2();
		Sister.RemoveHP();
        IsInvincible = true;
        NextStatusInvoke(0.5f);

        yield return null;

        IsInvincible = false;
        SetHP(50000);
        StartCase3();
        yield return null;
        StopCase3();

        if (!IsArrived)//時間切れ判定
        {
			Sister.SisterIsDead();
			Sister.RemoveHP();
			AudioManager.PlaySound("BossSpellOut");
            StartCoroutine(DeadThread2());
            // Looping forever keeps the sunrise and the final phase from running after a time-out.
            while (true)
            {
                yield return null;
            }
        }

        m_StageManager.SendMessage("RiseSun");
        IsInvincible = true;
        NextStatusInvoke(0.5f);
        yield return null;
        createHPGauge(new float[] {0});
        IsInvincible = false;
        SetHP(130000);
        StartLastShoot();
        yield return null;
        StopLastShoot();
        AudioManager.PlaySound("BossSpellOut");

        // Normal defeat path: end the fight, then run DeadThread instead of DeadThread2.
        TrueBossEnd();
        StartCoroutine(DeadThread());
	}

    /// <summary>
    /// 槍の形に並べた弾の束を生成
    /// </summary>
    private ShotA[] CreateGungnir(Vector2 Pos,float Angle,float AFspeed=20,float AFtime=0.5f)
    {
        // Forward and right unit vectors lay the spear out in its own frame, so it points along
        // Angle.
        Vector2 vForword = Tools.GetUnitVector(Angle);
        Vector2 vRight = Tools.GetUnitVector(Angle + 90);

        ShotA[] myShot = new ShotA[14];

        float Yaji_Length = 0.5f;
        float Yaji_Width = 0.16f;

        // Six shaft shots sit at 1.25, 0.75, 0.25, -0.25, -0.75 and -1.25 along the axis, since
        // Yaji_Length*(2.5-i) steps by 0.5.
        for (int i = 0; i < 6; i++)
        {
            myShot[i] = BulletFactory.CreateShotA(Pos + vForword * (Yaji_Length * (2.5f - i)), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
        }
        // Pairs at ±0.16 to the side flank the shaft at 0.5 and 1.0 forward and at 0.5 back, and a
        // wider pair at ±0.32 sits 0.25 forward.
        myShot[6] = BulletFactory.CreateShotA(Pos + vForword * (Yaji_Length * 1) + vRight * (Yaji_Width), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
        myShot[7] = BulletFactory.CreateShotA(Pos + vForword * (Yaji_Length * 2) + vRight * (Yaji_Width), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
        myShot[8] = BulletFactory.CreateShotA(Pos + vForword * (Yaji_Length * 1) + vRight * (-Yaji_Width), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
        myShot[9] = BulletFactory.CreateShotA(Pos + vForword * (Yaji_Length * 2) + vRight * (-Yaji_Width), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
        myShot[10] = BulletFactory.CreateShotA(Pos + vForword * (-Yaji_Length) + vRight * (Yaji_Width), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
        myShot[11] = BulletFactory.CreateShotA(Pos + vForword * (-Yaji_Length) + vRight * (-Yaji_Width), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);

        myShot[12] = BulletFactory.CreateShotA(Pos + vForword * (Yaji_Length * 0.5f) + vRight * (Yaji_Width * 2), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
        myShot[13] = BulletFactory.CreateShotA(Pos + vForword * (Yaji_Length * 0.5f) + vRight * (-Yaji_Width * 2), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
        //光弾
        for(int i=0;i<14;i++)
        {
            // Each red shot gets one purple shot through AddShot with the AFtime delay, aimed at
            // 180 degrees plus a random spread of up to 30 either way.
            ShotA sA = BulletFactory.CreateShotA(Vector2.zero, BulletFactory.ShotAType.FIRE, ShotAInfo.Color.PURPLE);
            sA.SetFirstShotData(AFspeed, 180 + GameMaster.RandomRangef(-30, 30), -AFspeed, 0, 6f, ShotA.SDType.SEQUENCE, false, false);
            myShot[i].AddShot(AFtime, sA, false);
        }
        // Only the 14 red shots are returned; callers set their motion and fire them.
        return myShot;
    }

	void StartCase1()
	{
		StartCoroutine("Case1");
	}

    void StopCase1()
    {
        // Child coroutines keep running after their parent stops, so each one started by name is
        // stopped here too.
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("Case1");

		StopCoroutine("Case1At1");
		StopCoroutine("Case1At1ShootThread");
		StopCoroutine("Case1At2");
		StopCoroutine("Case1At2ShootThread");

        StopDMove();
    }

    IEnumerator Case1()
	{
		// One cycle takes 15.5 seconds: 8.5 for the spear attack (a 1 second move plus 7.5 seconds
		// of drift) and 7 for the scatter attack.
		while(true)
		{
			StartCoroutine("Case1At1");
			yield return new WaitForSeconds(8.5f); 
			StartCoroutine("Case1At2");
			yield return new WaitForSeconds(7); 
		}
	}

	IEnumerator Case1At1()
	{
		StopDMove();
		Move(getPosition(), new Vector2(1.2f, 2.8f), 1f, MovingOrder.moveType.InOutSine,false);
		yield return new WaitForSeconds(1f); 
		DMove(new Vector2(1.2f, 3.2f), new Vector2(0.6f, 0.4f), 1f,120,9,7.5f);
		StartCoroutine("Case1At1ShootThread"); 
		yield return null;
	}

	IEnumerator Case1At1ShootThread()
	{
		float Dif_Span;
		float Dif_Speed;
		switch (GameMaster.GameDifficulty)
		{
			case GameMaster.eDifficulty.Easy:
				Dif_Span = 0.8f;
				Dif_Speed = 8;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Span = 0.6f;
				Dif_Speed = 10f;
				break;
			default:
				Dif_Span = 0.4f;
				Dif_Speed = 14f;
				break;
		}
		float angle = 0;
		// Each pass fires two spears and waits 2*Dif_Span, so the passes fit inside the 7.5 second
		// drift; for example, Easy gives (int)(7.5/0.8/2) = 4 passes over 6.4 seconds and Normal
		// gives 6 passes over 7.2 seconds.
		for(int i=0;i<(int)(7.5f/Dif_Span/2);i++)
		{
			float LR;
			// The side of the first spear flips on each pass.
			if (i % 2 == 0)
			{
				LR = 1;
			}else
			{
				LR = -1;
			}
        	// Each spear is aimed from its own spawn point, 1.2 to the side of the boss and 1
        	// below it, toward the player's current position.
        	angle = Tools.GetAngle(getPosition() + new Vector2(1.2f * LR, -1), STGManager.PlayerPosition);
			ShotA[] Gunirs = CreateGungnir(getPosition() + new Vector2(1.2f * LR, -1), angle);
        	foreach(var s in Gunirs){
				s.SetFirstShotData(-4f, angle, 8f, 0, null, ShotA.SDType.ABSOLUTE, true, true);
           		s.SetShotData(0.5f, Dif_Speed, null, -Dif_Speed * 0.35f, null, Dif_Speed * 0.8f, ShotA.SDType.ABSOLUTE);
        		s.FireShot();
        	}
			yield return new WaitForSeconds(Dif_Span*0.5f);
        	angle = Tools.GetAngle(getPosition() + new Vector2(-1.2f * LR, -1), STGManager.PlayerPosition);
			Gunirs = CreateGungnir(getPosition() + new Vector2(-1.2f * LR, -1), angle);
        	foreach(var s in Gunirs){
				s.SetFirstShotData(-4f, angle, 8f, 0, null, ShotA.SDType.ABSOLUTE, true, true);
           		s.SetShotData(0.5f, Dif_Speed, null, -Dif_Speed * 0.35f, null, Dif_Speed * 0.8f, ShotA.SDType.ABSOLUTE);
        		s.FireShot();
        	}
			yield return new WaitForSeconds(Dif_Span*1.5f);
		}
	}

	IEnumerator Case1At2()
	{
		StopDMove();
		Move(getPosition(), new Vector2(-1, 0.1f), 1f, MovingOrder.moveType.InOutSine,false);
		yield return new WaitForSeconds(1f);
		DMove(new Vector2(-1, 0.1f), new Vector2(0.4f, 0.3f), 0.7f, 180, 15, 6f);
		StartCoroutine("Case1At2ShootThread", 6f);
		yield return null;
	}

	IEnumerator Case1At2ShootThread(float time)
	{
		float Dif_Span;
		switch (GameMaster.GameDifficulty)
		{
			case GameMaster.eDifficulty.Easy:
				Dif_Span = 0.5f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Span = 0.4f;
				break;
			default:
				Dif_Span = 0.3f;
				break;
		}
		// The shot count is the duration divided by the spacing, e.g. 6 / 0.5 = 12 shots on Easy.
		for(int i=0;i<(int)(time/Dif_Span);i++)
		{
			bool bEven;
			// Index parity goes to At2RemiBullet, so consecutive bullets get alternating flags.
			if (i % 2 == 0)
			{
				bEven = true;
			}else
			{
				bEven = false;
			}
			var Pa = BulletFactory.CreateShotA(getPosition(), BulletFactory.ShotAType.NORMAL_L, ShotAInfo.Color.RED);
    		Pa.SetFirstShotData(9, GameMaster.RandomRangef(60,120), 0, 0, null, ShotA.SDType.ABSOLUTE, true, true);
    		Pa.SetUniqueAction(new TrueBoss_Case1_U.At2RemiBullet(bEven));
    		Pa.FireShot();
			yield return new WaitForSeconds(Dif_Span);
		}
	}

	void StartCase2()
	{
		StartCoroutine("Case2");
	}

	void StopCase2()
	{
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("Case2");
        StopCoroutine("Case2FamiliaThread");
        StopDMove();
	}

	IEnumerator Case2()
	{
		Move(getPosition(), new Vector2(0, 3), 2, MovingOrder.moveType.InOutSine,false);
		yield return new WaitForSeconds(2);
		DMove(new Vector2(0, 3), new Vector2(0.6f, 0.4f), 1, 120, 9, 9999);
		StartCoroutine("Case2FamiliaThread");
		yield return null;
	}

	IEnumerator Case2FamiliaThread()
	{
		// Two magic-circle familiars spawn at the boss, each with its own Case2FireWorker, given
		// (3.5, 4) and (-3.5, 4).
		FamiliarEnemy FE = PoolEnemyFactory.CreateFamiliarEnemy(getPosition(),PoolEnemyFactory.OEType.MAGIC_CIRCLE);
		FW1 = new TrueBoss_Case2_U.Case2FireWorker(new Vector2(3.5f,4));
		FE.SetUniqueAction(FW1);
		FE.startEnemy();

		FE = PoolEnemyFactory.CreateFamiliarEnemy(getPosition(), PoolEnemyFactory.OEType.MAGIC_CIRCLE);
		FW2 = new TrueBoss_Case2_U.Case2FireWorker(new Vector2(-3.5f,4));
		FE.SetUniqueAction(FW2);
		FE.startEnemy();
        yield return new WaitForSeconds(2.5f);
	}

	public void caseStartFamilia(bool bC)
	{
		float First;
		float step;
		float Flength;
		switch(GameMaster.GameDifficulty)
		{
			case GameMaster.eDifficulty.Easy:
				First = 0.45f;
				step = 0.5f;
				Flength = 2.6f;
				break;
			case GameMaster.eDifficulty.Normal:
				First = 0.32f;
				step = 0.34f;
				Flength = 3.1f;
				break;
			default:
				First = 0.23f;
				step = 0.26f;
				Flength = 3.6f;
				break;
		}
		float fSpeed = 5.6f;
		// bC swaps which worker gets the 3 count with step spacing and Flength*1.1, and picks blue
		// over red; e.g. Normal with bC true gives FW1 (3.41, 3, 0.34) and FW2 (3.1, 2, 0.32).
		if(bC)
		{
			FW1.StartUnderShoot(Flength * 1.1f, 3, step, fSpeed,ShotAInfo.Color.BLUE);
			FW2.StartUnderShoot(Flength, 2, First, fSpeed,ShotAInfo.Color.BLUE);
		}else
		{
			FW1.StartUnderShoot(Flength, 2, First, fSpeed,ShotAInfo.Color.RED);
			FW2.StartUnderShoot(Flength * 1.1f, 3, step, fSpeed,ShotAInfo.Color.RED);
		}
	}

	IEnumerator Case2GunThread()
	{
		yield return null;
	}

	void StartCase3()
	{
		StartCoroutine("Case3");
	}

	void StopCase3()
	{
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("Case3");
		StopCoroutine("Case3WayShoot");
		StopCoroutine("Case3GunShoot");
        StopDMove();
	}

	IEnumerator Case3()
	{
		// After a 3 second move to the centre, each loop pass takes 10 seconds: a 2.5 second move
		// and 2.5 seconds of drift at x = -1.4, then the same at x = 1.4.
		Move(getPosition(), new Vector2(0, 2.5f), 3, MovingOrder.moveType.InOutSine,false);
		yield return new WaitForSeconds(3);

        while (true)
        {
            Move(getPosition(), new Vector2(-1.4f, 2.5f), 2.5f, MovingOrder.moveType.InOutSine,false);
            yield return new WaitForSeconds(2.5f);
            DMove(new Vector2(-1.4f, 2.5f), new Vector2(0.6f, 0.4f), 1, 120, 9, 2.5f);

            yield return new WaitForSeconds(2.5f);

            StopDMove();
            Move(getPosition(), new Vector2(1.4f, 2.5f), 2.5f, MovingOrder.moveType.InOutSine,false);
            yield return new WaitForSeconds(2.5f);
            DMove(new Vector2(1.4f, 2.5f), new Vector2(0.6f, 0.4f), 1, 120, 9, 2.5f);

            yield return new WaitForSeconds(2.5f);
            StopDMove();
        }
	}

	/// <summary>
	/// Case3 fires nothing itself; its volleys start through this public method, and StopCase3
	/// stops them by name.
	/// </summary>
	public void EmitWayShoot()
	{
		StartCoroutine("Case3WayShoot");
	}

	IEnumerator Case3WayShoot()
	{
		int Dif_WayNum;
		float Dif_Span;
		switch (GameMaster.GameDifficulty)
		{
			case GameMaster.eDifficulty.Easy:
				Dif_WayNum = 6;
				Dif_Span = 0.7f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_WayNum = 12;
				Dif_Span = 0.5f;
				break;
			default:
				Dif_WayNum = 20;
				Dif_Span = 0.3f;
				break;
		}

        // Case3GunShoot starts after the 1.5 second lead-in, so its spears fire 2.0 seconds later,
        // near the last volley.
        yield return new WaitForSeconds(1.5f);
        float time = 2.1f;
        float angle = 0;
		StartCoroutine("Case3GunShoot", time);
		// The volley count is (int)(time / Dif_Span), e.g. (int)(2.1 / 0.5) = 4 volleys on Normal.
		for(int i=0;i<(int)(time/Dif_Span);i++)
		{
			ShotAInfo.Color col;
			// Odd volleys shift by half the gap between ways, e.g. 360/12/2 = 15 degrees on
			// Normal, so they fill the gaps of the even volleys; colours alternate as well.
			if(i%2 == 0)
			{
				col = ShotAInfo.Color.RED;
				angle = 0;
			}else
			{
				col = ShotAInfo.Color.BLUE;
				angle = 360f / Dif_WayNum / 2;
			}
			float Span = 3;
			// Three rings go out per volley at -3, 0 and +3 degrees from the base angle, since
			// Angle starts at angle - Span.
			float Angle = angle - 2 * Span / 2;
			for (int j = 0; j < 3; j++)
			{
				BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, col, getPosition(), Dif_WayNum, 360f / Dif_WayNum, 4, Angle,1,0,null,ShotA.SDType.PLAYER);
				Angle += Span;
			}
        	yield return new WaitForSeconds(Dif_Span);
		}
	}

    IEnumerator Case3GunShoot(float time)
    {
		float Dif_Speed;
		switch (GameMaster.GameDifficulty)
		{
			case GameMaster.eDifficulty.Easy:
				Dif_Speed = 8;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Speed = 11;
				break;
			default:
				Dif_Speed = 14;
				break;
		}
        // Waiting time - 0.1 (2.0 seconds for 2.1) fires the right spear, then the left one 0.2
        // seconds later.
        yield return new WaitForSeconds(time - 0.1f);
        float angle = Tools.GetAngle(getPosition() + new Vector2(1.2f, -1), STGManager.PlayerPosition);
        ShotA[] Gunirs = CreateGungnir(getPosition() + new Vector2(1.2f, -1), angle);
        
		foreach(var s in Gunirs){
			s.SetFirstShotData(-4f, angle, 8f, 0, null, ShotA.SDType.ABSOLUTE, true, true);
           	s.SetShotData(0.5f, Dif_Speed, null, -Dif_Speed * 0.35f, null, Dif_Speed * 0.8f, ShotA.SDType.ABSOLUTE);
       		s.FireShot();
       	}
        yield return new WaitForSeconds(0.2f);
        angle = Tools.GetAngle(getPosition() + new Vector2(-1.2f, -1), STGManager.PlayerPosition);
        Gunirs = CreateGungnir(getPosition() + new Vector2(-1.2f, -1), angle);
        
		foreach(var s in Gunirs){
			s.SetFirstShotData(-4f, angle, 8f, 0, null, ShotA.SDType.ABSOLUTE, true, true);
           	s.SetShotData(0.5f, Dif_Speed, null, -Dif_Speed * 0.35f, null, Dif_Speed * 0.8f, ShotA.SDType.ABSOLUTE);
       		s.FireShot();
       	}
    }

	void StartLastShoot()
	{
		StartCoroutine("LastShoot");
	}

    void StopLastShoot()
    {
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("LastShoot");
		StopCoroutine("LastShootParentThread");
        StopDMove();
    }

	IEnumerator LastShoot()
	{
		// HP is captured once when the phase begins; at 130000, extra spears start once HP falls
		// below 39000.
		float FirstHP = HP;
		Move(getPosition(), new Vector2(0, 0.5f), 1.3f, MovingOrder.moveType.InOutSine,false);
        yield return new WaitForSeconds(1.3f);
        DMove(new Vector2(0, 0.5f), new Vector2(0.4f, 0.3f), 0.7f, 180, 15, 99997.5f);

        List<TrueBoss_LastShoot_U.Last_UBase> LastList = new List<TrueBoss_LastShoot_U.Last_UBase>();

		Vector2 Pos = Vector2.zero;
		// Five familiars with different shooter actions are placed at fixed spots, spawned 0.15
		// seconds apart.
		for(int i=0;i<5;i++)
		{
			TrueBoss_LastShoot_U.Last_UBase CU = null;
			switch(i)
			{
				case 0:
					Pos = new Vector2(2.051751f,4.459442f);
					CU = new TrueBoss_LastShoot_U.GrossShooter();
					break;
				case 1:
					Pos = new Vector2(-1.685264f, 4.147915f);
					CU = new TrueBoss_LastShoot_U.SpeedShooter();
					break;
				case 2:
					Pos = new Vector2(3.134974f, 2.284068f);
					CU = new TrueBoss_LastShoot_U.GrandShooter();
					break;
				case 3:
					Pos = new Vector2(0.3887661f, 3.24882f);
					CU = new TrueBoss_LastShoot_U.SlashShooter();
					break;
				case 4:
					Pos = new Vector2(-2.561271f, 2.58831f);
					CU = new TrueBoss_LastShoot_U.BeatShooter();
					break;
			}
			FamiliarEnemy FE = PoolEnemyFactory.CreateFamiliarEnemy(Pos, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
			FE.SetUniqueAction(CU);
			LastList.Add(CU);
			FE.startEnemy();
			yield return new WaitForSeconds(0.15f);
		}

		// check starts LastShootParentThread only once, on the first frame HP is below 30% of
		// FirstHP.
		bool check = false;
		while(true)
		{
			if(HP < FirstHP * 0.3f && check == false)
			{
				check = true;
				StartCoroutine("LastShootParentThread");
			}
			yield return null;
		}
	}

	IEnumerator LastShootParentThread()
	{
		float Dif_Span;
		float Dif_Speed;
		switch (GameMaster.GameDifficulty)
		{
			case GameMaster.eDifficulty.Easy:
				Dif_Span = 1.5f;
				Dif_Speed = 10;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Span = 1f;
				Dif_Speed = 12f;
				break;
			default:
				Dif_Span = 0.6f;
				Dif_Speed = 14f;
				break;
		}
		float angle = 0;
		int i = 0;
		// These are the same alternating spear pairs as Case1At1ShootThread but with no pass
		// limit; each pass lasts 2*Dif_Span, which is 3 seconds on Easy, until StopLastShoot stops
		// it.
		while(true)
		{
			float LR;
			if (i % 2 == 0)
			{
				LR = 1;
			}else
			{
				LR = -1;
			}
        	angle = Tools.GetAngle(getPosition() + new Vector2(1.2f * LR, -1), STGManager.PlayerPosition);
			ShotA[] Gunirs = CreateGungnir(getPosition() + new Vector2(1.2f * LR, -1), angle);
        	foreach(var s in Gunirs){
				s.SetFirstShotData(-4f, angle, 8f, 0, null, ShotA.SDType.ABSOLUTE, true, true);
           		s.SetShotData(0.5f, Dif_Speed, null, -Dif_Speed * 0.35f, null, Dif_Speed * 0.8f, ShotA.SDType.ABSOLUTE);
        		s.FireShot();
        	}
			yield return new WaitForSeconds(Dif_Span*0.5f);
        	angle = Tools.GetAngle(getPosition() + new Vector2(-1.2f * LR, -1), STGManager.PlayerPosition);
			Gunirs = CreateGungnir(getPosition() + new Vector2(-1.2f * LR, -1), angle);
        	foreach(var s in Gunirs){
				s.SetFirstShotData(-4f, angle, 8f, 0, null, ShotA.SDType.ABSOLUTE, true, true);
           		s.SetShotData(0.5f, Dif_Speed, null, -Dif_Speed * 0.35f, null, Dif_Speed * 0.8f, ShotA.SDType.ABSOLUTE);
        		s.FireShot();
        	}
			yield return new WaitForSeconds(Dif_Span*1.5f);
			i++;
		}
	}

	void LastRush(List<TrueBoss_LastShoot_U.Last_UBase> list)
	{
		foreach (var a in list)
		{
			// Null entries are skipped, so a list with empty slots can be passed.
			if(a != null)
			{
				a.FullPower();
			}
		}
	}
}
