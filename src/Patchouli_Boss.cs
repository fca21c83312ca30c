/*
 * Scripted boss fight. MainThread runs an intro, a normal attack and two spell attacks in fixed
 * order. Each attack is bracketed by a Start method that launches a named coroutine and a Stop
 * method that halts it and the child coroutines it spawned. Between attacks the boss turns
 * invincible, NextStatusInvoke runs and HP is reset. Attack coroutines read
 * GameMaster.GameDifficulty to size their patterns and spawn familiars from the
 * Patchouli_Reverse_U and Patchouli_Shower_U behaviors. At the end the stage manager is notified
 * and DeadThread takes over, and BossExplosionFunc drops items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Patchouli_Boss : BaseBoss
{
    public Patchouli_Boss() : base() { }
     
    protected override IEnumerator MainThread()
    {
        #region intro
        // Clears bullets and enemies left from the stage before the talk scene starts.
        STGManager.DeleteAllBulletTime(1f);
        STGManager.DeleteAllEnemy();
        TalkSceneManager.StartTalkScene(TalkSceneManager.eTalkScene.STAGE3_MIDBOSS, this.gameObject);
        // MainThread resumes from each bare yield in turn, so every attack below runs from its
        // Start call until the following yield returns.
        yield return null;  //1
        Move(transform.position, new Vector2(0f, 3.5f), 1f, MovingOrder.moveType.OutSine);
        yield return null;  //2
        StartFinalRateDecrease();
        STGManager.DeleteAllBulletFlag = false;
        createHPGauge(new float[] { 0f, 0.3f, 0.6f });
        SetHP(60000);
        #endregion

        //通常型1
        StartNormal1();
        yield return null;
        // The Stop call follows the resume, ending the normal attack before the phase change.
        StopNormal1();
        // The boss stays invincible from the end of one attack until the next yield resumes. SetHP
        // follows, so the new phase starts at its full value.
        IsInvincible = true;
        NextStatusInvoke(1.5f);
        yield return null;  //5
        IsInvincible = false;
        SetHP(60000);
        #region Spell1

        SetEffectStatus(eBossEffectStatus.SpellAttack);
        // The message name must match a method on the stage manager object; with Unity's default
        // SendMessage options, a missing receiver logs an error.
        m_StageManager.SendMessage("PatchouliSpellStart");
        CutInStart();
        StartShower();
        yield return null;  //6
        // Stopped before the spell-end messages and score, so the shower familiars stop spawning
        // first.
        StopShower();

        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("PatchouliSpellEnd");
        AudioManager.PlaySound("BossSpellOut", false);
        // Spell bonus of 2000 here and 3000 for the second spell.
        GetSpellScore(2000);
        #endregion
        IsInvincible = true;
        NextStatusInvoke(1.5f);
        yield return null;
        IsInvincible = false;
        SetHP(45000);

        #region Spell3
        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("PatchouliSpellStart");
        CutInStart();
        StartReverse();
        yield return null;  //8
        StopReverse();
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("PatchouliSpellEnd");
        AudioManager.PlaySound("BossSpellOut", false);
        GetSpellScore(3000);
        #endregion
        IsInvincible = true;
        // No further yields: the boss stays invincible and DeadThread runs as a separate
        // coroutine.
        m_StageManager.SendMessage("PatchouliEnd");
        StartCoroutine(DeadThread());
    }

    protected override void BossExplosionFunc()
    {
        // Four items in a 2 by 2 grid, one unit to either side and one unit below, with BG and HP
        // on opposite diagonals.
        ItemFactory.CreateBigItem(getPosition() + new Vector2(-1, 0), ItemFactory.eBigItemType.BG);
        ItemFactory.CreateBigItem(getPosition() + new Vector2(1, 0), ItemFactory.eBigItemType.HP);
        ItemFactory.CreateBigItem(getPosition() + new Vector2(-1, -1), ItemFactory.eBigItemType.HP);
        ItemFactory.CreateBigItem(getPosition() + new Vector2(1, -1), ItemFactory.eBigItemType.BG);
    }


	#region 前半通常

    void StartNormal1()
    {
        // Started by string name so StopNormal1 can end it; StopCoroutine(string) only stops
        // coroutines started by name.
        StartCoroutine("Normal1");
    }

    void StopNormal1()
    {
        StopAllMove();
        AttackEndExec();

        // Stopping Normal1 does not stop coroutines it started, so each named child gets its own
        // call.
        StopCoroutine("Normal1");
        StopCoroutine("Normal1At1");
        StopCoroutine("Normal1At2");
    }

    IEnumerator Normal1()
    {
        #region DIFC

        float Dif_Span;            //撃つ頻度
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Span = 0.9f;
        	    break;
            case GameMaster.eDifficulty.Normal:
                Dif_Span = 0.7f;
        	    break;
            case GameMaster.eDifficulty.Hard:
            case GameMaster.eDifficulty.Lunatic:
            default :
                Dif_Span = 0.5f;
        	    break;
        }      
        #endregion
        Move(transform.position, new Vector2(0, 3), 2f, MovingOrder.moveType.OutSine);
        // Waits 1 second after starting the glide to (0, 3) before the first volley.
        yield return new WaitForSeconds(1f);
    	while (true)
        {
            // Six volleys per cycle, alternating aimed (even i) and half-gap offset. On Normal one
            // cycle takes 6 × 0.7 + 1.5 = 5.7 seconds before the random move.
            for (int i = 0; i < 6; i++)
            {
                BrockShot(i % 2 == 0);
                yield return new WaitForSeconds(Dif_Span);
            }
			yield return new WaitForSeconds(1.5f);
            // The next cycle starts right after this call, without waiting for the move to finish.
            RandomMoveTo(new Vector2(1.5f, 3), new Vector2(1, 1), 4, MovingOrder.moveType.OutSine);
        }
    }

    void BrockShot(bool even)
    {
		#region DIFC
		int Dif_WayNum;          //撃つ数
		float Dif_Speed;         //玉の速さ
		switch (GameMaster.GameDifficulty)
		{
			case GameMaster.eDifficulty.Easy:

				Dif_Speed = 2.5f;
				Dif_WayNum = 6;

				break;
			case GameMaster.eDifficulty.Normal:

				Dif_Speed = 4f;
				Dif_WayNum = 13;

				break;
			case GameMaster.eDifficulty.Hard:
			case GameMaster.eDifficulty.Lunatic:
			default :

				Dif_Speed = 6f;
				Dif_WayNum = 20;

				break;
		}

		#endregion
        float angle;
        // Aims at the player; odd volleys add half the gap between ways, so their bullets fall
        // between the previous volley's lanes. For example, Hard has 20 ways, a gap of 18 degrees
        // and an offset of 9.
        if (even) angle = Tools.GetAngle(transform.position, STGManager.PlayerPosition);
        else angle = Tools.GetAngle(transform.position, STGManager.PlayerPosition) + 360f / Dif_WayNum / 2;
        // Three sub-rings per volley: the base angle and plus or minus one sixth of the gap (3
        // degrees on Hard). Each is fired at full, 0.9 and 0.8 speed, so one call makes 9 rings,
        // which is 180 bullets on Hard.
        for (int i = 0; i < 3; i++)
        {
            float Ang = angle;
            switch (i)
            {
                case 0:
                    Ang = Ang;
                    break;
                case 1:
                    Ang += 360f / Dif_WayNum / 6;
                    break;
                case 2:
                    Ang += -360f / Dif_WayNum / 6;
                    break;

            }
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.PURPLE,
                  transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed, Ang, 0, 0, null, ShotA.SDType.PLAYER,
                  true, true, null, null,false);
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.PURPLE,
                  transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed * 0.9f, Ang, 0, 0, null, ShotA.SDType.PLAYER,
                  true, true, null, null, false);
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.PURPLE,
                  transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed * 0.8f, Ang, 0, 0, null, ShotA.SDType.PLAYER,
                  true, true, null, null, false);
        }
    }


    /// <summary>
    /// Crystal spray of Dif_Num shots, each at a random -40 to 40 value passed with SDType.PLAYER,
    /// with colors cycling through six. Shots are spaced 1/Dif_Num seconds apart, so the whole
    /// spray lasts about one second on every difficulty.
    /// </summary>
    IEnumerator Normal1At2()
    {
		#region DIFC
		float Dif_Speed;         //玉の速さ
		int Dif_Num;             //撃つ数
		switch (GameMaster.GameDifficulty)
		{
			case GameMaster.eDifficulty.Easy:

				Dif_Speed = 5f;
				Dif_Num = 12;

				break;
			case GameMaster.eDifficulty.Normal:

				Dif_Speed = 5.5f;
				Dif_Num = 15;

				break;
			case GameMaster.eDifficulty.Hard:
			case GameMaster.eDifficulty.Lunatic:
			default :

				Dif_Speed = 6f;
				Dif_Num = 30;

				break;
		}

		#endregion
		ShotAInfo.Color col = ShotAInfo.Color.RED;
        for (int i = 0; i < Dif_Num; i++)
        {
            switch (i % 6)
            {
                case 0:
                    col = ShotAInfo.Color.GREEN;
                    break;
                case 1:
                    col = ShotAInfo.Color.AQUA;
                    break;
                case 2:
                    col = ShotAInfo.Color.ORANGE;
                    break;
                case 3:
                    col = ShotAInfo.Color.YELLOW;
                    break;
                case 4:
                    col = ShotAInfo.Color.RED;
                    break;
                case 5:
                    col = ShotAInfo.Color.PURPLE;
                    break;
            }

            BulletFactory.CreateShot01(BulletFactory.ShotAType.CRYSTAL, col,
                                                transform.position, Dif_Speed,
                                                GameMaster.RandomRangef(-40, 40), 0,0, null, ShotA.SDType.PLAYER,
                                                true, false, null, false);
            yield return new WaitForSeconds(1f / Dif_Num);
        }
    }
	#endregion

	#region リバースライク

    void StartReverse()
    {
        // Started by name to pair with StopReverse.
        StartCoroutine("Reverse");
    }

    void StopReverse()
    {
        StopAllMove();
        AttackEndExec();

        StopCoroutine("Reverse");
        // BomberFamiliaShoot is its own coroutine, started inside Reverse, so stopping Reverse
        // alone would leave bombers spawning.
        StopCoroutine("BomberFamiliaShoot");
    }

    IEnumerator Reverse()
    {
        Move(transform.position, new Vector2(0f, 3.5f), 1.5f, MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        // The bomber stream starts once, after the 1.5 second wait, and runs alongside the ring
        // loop below.
        StartCoroutine("BomberFamiliaShoot");
        while (true)
        {
            // Rings alternate every 1.5 seconds. Here even = true adds the half-gap offset, so the
            // first ring of each pair is offset from the player's line and the second is centered
            // on it.
            ReverseCircleShoot(Tools.GetAngle(transform.position, STGManager.PlayerPosition), true);
            yield return new WaitForSeconds(1.5f);
            ReverseCircleShoot(Tools.GetAngle(transform.position, STGManager.PlayerPosition), false);
            yield return new WaitForSeconds(1.5f);
        }
    }

    void ReverseCircleShoot(float Angle,bool even)
    {
        #region DIFC
        int Dif_WayNum;      //撃つ数
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_WayNum = 6;
        	    break;
            case GameMaster.eDifficulty.Normal:
                Dif_WayNum = 10;
        	    break;
            case GameMaster.eDifficulty.Hard:
            case GameMaster.eDifficulty.Lunatic:
            default :
                Dif_WayNum = 14;
        	    break;
        }

        #endregion
        float Plus = 0f;
        // The heading for index i is gap × i + Plus + Angle. For example, Normal has 10 ways, a
        // gap of 36 and an even Plus of 18, so familiars head at Angle + 18, + 54, ..., + 342.
        if (even) Plus = 360f / Dif_WayNum / 2;
        for (int i = 0; i < Dif_WayNum; i++)
        {
            // Each ring member is a Rev familiar on a magic circle, which drops fire bullets along
            // its path.
            Patchouli_Reverse_U.Rev rev = new Patchouli_Reverse_U.Rev(2.2f, 360f / Dif_WayNum * i+Plus + Angle, 0f, 0f);
            FamiliarEnemy FEnemy = PoolEnemyFactory.CreateFamiliarEnemy
                    (transform.position, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            FEnemy.SetUniqueAction(rev);
            FEnemy.startEnemy();
        }
    }

    IEnumerator BomberFamiliaShoot()
    {
        float angle = Tools.GetAngle(transform.position, STGManager.PlayerPosition);
        bool rot = true;
        for (int i = 0; ; i++)
        {
            // Spin flag alternates per bomber.
            if (i % 2 == 0) rot = true;
            else rot = false;
            FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy
                (transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            // Aimed at the player from the new familiar's own position, jittered by up to 50
            // degrees either way. The 1.2 is Bomber's trigger time for its burst.
            Patchouli_Reverse_U.Bomber bomb = new Patchouli_Reverse_U.Bomber(12f, enemy.getAngleToPlayer()+GameMaster.RandomRangef(-50,50), -36f, 2f, 1.2f,rot);
            enemy.SetUniqueAction(bomb);
            enemy.startEnemy();
            // 20/60 = 1/3 second between bombers.
            yield return new WaitForSeconds(1f / 60 * 20);
        }
    }

    #endregion

	#region リリアライク

    void StartShower()
    {
        // Shower only moves, waits and launches its two children, then ends; the children keep
        // running until StopShower stops them by name.
        StartCoroutine("Shower");
    }

    void StopShower()
    {
        StopAllMove();
        AttackEndExec();

        StopCoroutine("Shower");
        StopCoroutine("ShowerSide");
        StopCoroutine("ShowerHoming");
    }

    IEnumerator Shower()
    {
        Move(transform.position, new Vector2(0f, 3.5f), 1.5f, MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("ShowerSide");
        StartCoroutine("ShowerHoming");
    }

    IEnumerator ShowerHoming()
    {
        #region DIFC
        float Dif_Homing;       //追尾半径
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Homing = 50f;
        	    break;
            case GameMaster.eDifficulty.Normal:
                Dif_Homing = 60f;
        	    break;
            case GameMaster.eDifficulty.Hard:
            case GameMaster.eDifficulty.Lunatic:
            default :
                Dif_Homing = 65f;
        	    break;
        }

        #endregion
        while (true)
        {
            // Six homing familiars every 5 s, aimed at 280 and 260 degrees and then 270 plus or
            // minus 70 and 50, spread on both sides of straight down.
            Patchouli_Shower_U.Homing homing0 = new Patchouli_Shower_U.Homing(1f, 280, 2, 0, 4,Dif_Homing);
            FamiliarEnemy SideEnemy0 = PoolEnemyFactory.CreateFamiliarEnemy
                (transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            SideEnemy0.SetUniqueAction(homing0);
            SideEnemy0.startEnemy();
            homing0 = new Patchouli_Shower_U.Homing(1f, 260, 2, 0, 4, Dif_Homing);
            SideEnemy0 = PoolEnemyFactory.CreateFamiliarEnemy
                (transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            SideEnemy0.SetUniqueAction(homing0);
            SideEnemy0.startEnemy();
            // The loop body runs twice, with i = -1 and i = 1, giving headings 200 and 220, then
            // 340 and 320.
            for (int i = -1; i < 2; i += 2)
            {
                Patchouli_Shower_U.Homing homing = new Patchouli_Shower_U.Homing(1f, 270 + 70 * i, 2, 0, 4, Dif_Homing);
                FamiliarEnemy SideEnemy = PoolEnemyFactory.CreateFamiliarEnemy
                    (transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                SideEnemy.SetUniqueAction(homing);
                SideEnemy.startEnemy();
                Patchouli_Shower_U.Homing homing2 = new Patchouli_Shower_U.Homing(1f, 270 + 50 * i, 2, 0, 4, Dif_Homing);
                FamiliarEnemy SideEnemy2 = PoolEnemyFactory.CreateFamiliarEnemy
                    (transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                SideEnemy2.SetUniqueAction(homing2);
                SideEnemy2.startEnemy();
            }
            // A new wave starts every 5 seconds whether or not earlier familiars are still alive.
            yield return new WaitForSeconds(5f);
        }
    }
    IEnumerator ShowerSide()
    {
        bool BD = true;
        for (int i = 0; ; i++)
        {
            // BD alternates with each pair, and the two familiars of a pair always take opposite
            // values.
            if (i % 2 == 0) BD = true;
            else BD = false;
            // One familiar heads at 0 degrees and one at 180, launched together every 48/60 = 0.8
            // seconds.
            Patchouli_Shower_U.SideFall sideFall = new Patchouli_Shower_U.SideFall(3f, 0,0,0, 3,BD);
            FamiliarEnemy SideEnemy = PoolEnemyFactory.CreateFamiliarEnemy
                (transform.position, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            SideEnemy.SetUniqueAction(sideFall);
            SideEnemy.startEnemy();
            sideFall = new Patchouli_Shower_U.SideFall(3f, 180, 0, 0, 3, !BD);
            SideEnemy = PoolEnemyFactory.CreateFamiliarEnemy
                (transform.position, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            SideEnemy.SetUniqueAction(sideFall);
            SideEnemy.startEnemy();
            yield return new WaitForSeconds(1f / 60 * 48);
        }
    }

    #endregion

    void StartTest()
    {
        StartCoroutine("Test");
    }

    /// <summary>
    /// Unlike the other Stop methods, this clears every enemy and bullet instead of calling
    /// AttackEndExec.
    /// </summary>
    void StopTest()
    {
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("Test");
    }

    IEnumerator Test()
    {
        while (true)
        {
			#region NOT DIFC
			ShotA[] shot01 = BulletFactory.CreateNWay(BulletFactory.ShotAType.ARROW, ShotAInfo.Color.RED,
                                                            transform.position, 13, 5, 4, 4, 0, 90, null,
                                                            ShotA.SDType.PLAYER, true, false, null, null);

			#endregion

            float zure = 0;
            // Each returned arrow gets new shot data with zure rising by 2, so for 13 shots the
            // third argument runs 0, 2, ..., 24.
            foreach (ShotA s in shot01)
            {
                s.SetShotData(2f, 6, zure, 0, 0, 0, ShotA.SDType.PLAYER);
                s.FireShot(false);
                zure += 2f;
            }
            yield return new WaitForSeconds(0.9f);
        }
    }

}
