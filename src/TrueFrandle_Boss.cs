/*
 * Drives one boss through a fixed series of attack phases inside the single coroutine MainThread,
 * with yield return null separating the phases. Each phase sets HP and starts a root coroutine by
 * name. That coroutine spawns movement, bullets and familiar enemies through further named
 * coroutines. The matching Stop method later halts them by the same names and clears enemies and
 * bullets. The boss held in Sister is called between phases and joins some attacks. After the
 * third phase, IsArrived chooses between an early ending and a last phase whose extra bullet
 * stream starts when HP falls below 30% of its starting value.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class TrueFrandle_Boss : TrueBoss_Base
{
    /// <summary>
    /// Partner boss that every phase calls into (RemoveHP, caseStartFamilia, EmitWayShoot,
    /// SisterIsDead). It must be assigned before MainThread runs, because a null reference throws
    /// at the first such call.
    /// </summary>
    public TrueRemilia_Boss Sister;

    /// <summary>
    /// Each run of statements between two yield return null executes as one step when the
    /// enumerator is advanced, so the order here is the phase order. Each Stop call comes before
    /// the next SetHP, so the old phase's coroutines and bullets are gone before the new HP value
    /// is set.
    /// </summary>
    protected override IEnumerator MainThread()
    {
        IsInvincible = true;
        SSV.CollideEnabled = false;
        Move(transform.position, new Vector2(-1f, 3.5f), 2.5f, MovingOrder.moveType.OutSine);
        createHPGauge(new float[] { 0, 0.3f, 0.7f });
        NextStatusInvoke(2.5f);
        yield return null;

        StartFinalRateDecrease();
        IsInvincible = false;
        SSV.CollideEnabled = true;
        SetHP(90000);
        StartCase1();
        yield return null;

        StopCase1();
        Sister.RemoveHP();
        IsInvincible = true;
        NextStatusInvoke(0.5f);
        // Two statements share this line: invincibility is cleared only when the enumerator
        // resumes after the yield.
        yield return null; IsInvincible = false;
        SetHP(130000);
        StartCase2();
        yield return null;

        StopCase2();
        Sister.RemoveHP();
        IsInvincible = true;
        NextStatusInvoke(0.5f);
        yield return null;
        IsInvincible = false;
        SetHP(100000);
        StartCase3();
        yield return null;

        StopCase3();
        // When IsArrived is false the boss ends here. DeadThread2 takes over, and the endless loop
        // keeps the enumerator alive without ever reaching the last phase below.
        if (!IsArrived)
        {
            Sister.SisterIsDead();
            Sister.RemoveHP();
            AudioManager.PlaySound("BossSpellOut");
            StartCoroutine(DeadThread2());
            while (true) yield return null;
        }

        m_StageManager.SendMessage("RiseSun");

        IsInvincible = true;
        NextStatusInvoke(0.5f);
        yield return null;
        // A one-element array holds a single 0, unlike the three values passed at the start.
        createHPGauge(new float[1]);
        IsInvincible = false;
        SetHP(130000);
        StartLastShoot();
        yield return null;

        StopLastShoot();
        AudioManager.PlaySound("BossSpellOut");
        TrueBossEnd();
        StartCoroutine(DeadThread());
    }

    #region Case1
    private void StartCase1() { StartCoroutine("Case1"); }
    /// <summary>
    /// StopCoroutine with a string only halts coroutines started with the string overload, which is
    /// why every start in this region passes a name. Each name listed here must match those strings
    /// exactly, or that coroutine keeps firing into the next phase.
    /// </summary>
    private void StopCase1()
    {
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("Case1");
        StopCoroutine("Case1At1");
        StopCoroutine("Case1At1ShootThread");
        StopCoroutine("Case1At2");
        StopCoroutine("Case1At2FamiThread");
        StopDMove();
    }
    /// <summary>
    /// Cycle of 15.5 seconds: 8.5 s for At1 (a 1 s move plus a 7.5 s volley) and 7 s for At2 (a 1 s
    /// move plus 6 s of familiar spawning). Each pattern finishes just as the next one starts.
    /// </summary>
    private IEnumerator Case1()
    {
        CharaAngle = 180f;

        while (true)
        {
            StartCoroutine("Case1At1");
            yield return new WaitForSeconds(8.5f);
            StartCoroutine("Case1At2");
            yield return new WaitForSeconds(7f);
        }
    }
    private IEnumerator Case1At1()
    {
        StopDMove();
        Move(getPosition(), new Vector2(-1.2f, 2.8f), 1f, MovingOrder.moveType.InOutSine);
        yield return new WaitForSeconds(1f);
        // The final 7.5 equals the length of the volley that the shoot thread fires.
        DMove(new Vector2(-1.2f, 3.2f), new Vector2(0.6f, 0.4f), 1f, 120f, 9f, 7.5f);
        StartCoroutine("Case1At1ShootThread");
        yield return null;
    }
    private IEnumerator Case1At1ShootThread()
    {
        float Dif_Span, Dif_Speed;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy: Dif_Span = 0.166666f; Dif_Speed = 3.0f; break;
            case GameMaster.eDifficulty.Normal: Dif_Span = 0.12f; Dif_Speed = 4.0f; break;
            default:
            // default shares the Lunatic branch, so any other difficulty value gets the hardest
            // settings.
            case GameMaster.eDifficulty.Lunatic:Dif_Span = 0.08333333f; Dif_Speed = 5.0f; break;
        }

        // The volley count is 7.5 seconds divided by the span, truncated. Easy gives 7.5/0.166666
        // = 45 shots, Normal gives 7.5/0.12 = 62.5, so 62, and Lunatic gives 90, so each
        // difficulty fills about 7.5 seconds.
        for (int i =0;i< (int)(7.5f / Dif_Span);i++)
        {
            float angle = GameMaster.RandomRangef(-35f, 35f);
            // Two bullets share one random angle within ±35 degrees, and the second moves at 0.8
            // of the speed, so they travel as a trailing pair.
            BulletFactory.CreateShot01(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.RED, getPosition(), Dif_Speed, angle, 0, 0, null, ShotA.SDType.PLAYER);
            BulletFactory.CreateShot01(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.RED, getPosition(), Dif_Speed * 0.8f, angle, 0, 0, null, ShotA.SDType.PLAYER);
            yield return new WaitForSeconds(Dif_Span);
        }
    }
    private IEnumerator Case1At2()
    {
        StopDMove();
        Move(getPosition(), new Vector2(1f, 0f), 1f, MovingOrder.moveType.InOutSine);
        yield return new WaitForSeconds(1f);
        DMove(new Vector2(1f, 0f), new Vector2(0.4f, 0.3f), 0.7f, 180f, 15f, 6f);
        // The 6 passed here sets the spawning length and matches the last DMove argument.
        StartCoroutine("Case1At2FamiThread",6f);

        yield return null;
    }
    private IEnumerator Case1At2FamiThread(float time)
    {
        float Span = 0.5f;

        // With time 6 and Span 0.5 the loop runs 6/0.5/2 = 6 times. Each pass spawns one familiar
        // on the right (x 1..3) and one on the left (x -3..-1) half a second apart, so the loop
        // lasts the full 6 seconds.
        for (int i = 0; i < (int)(time/Span/2.0f); i++)
        {
            Vector2 Pos = new Vector2(GameMaster.RandomRangef(1,3), GameMaster.RandomRangef(2, 3.5f));
            FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(Pos, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            TrueBoss_Case1_U.At2FrandleSplasher n1 = new TrueBoss_Case1_U.At2FrandleSplasher();
            enemy.SetUniqueAction(n1);
            enemy.startEnemy();
            yield return new WaitForSeconds(Span);
            Pos = new Vector2(GameMaster.RandomRangef(-3,-1), GameMaster.RandomRangef(2, 3.5f));
            enemy = PoolEnemyFactory.CreateFamiliarEnemy(Pos, PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            n1 = new TrueBoss_Case1_U.At2FrandleSplasher();
            enemy.SetUniqueAction(n1);
            enemy.startEnemy();
            yield return new WaitForSeconds(Span);
        }
    }
    #endregion

    #region Case2
    private void StartCase2() { StartCoroutine("Case2"); }
    private void StopCase2()
    {
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("Case2");
        StopCoroutine("Case2At1");
        StopCoroutine("Case2At1FamiliaThread");
        StopDMove();
    }
    /// <summary>
    /// Runs once: a 3-second move to (0, -3.5), then Case2At1 starts and Case2 itself ends, which
    /// is why StopCase2 stops the nested coroutines by name.
    /// </summary>
    private IEnumerator Case2()
    {
        Move(getPosition(), new Vector2(0f, -3.5f), 3f,MovingOrder.moveType.InOutSine);
        yield return new WaitForSeconds(3f);
        StartCoroutine("Case2At1");
    }

    private IEnumerator Case2At1()
    {
        DMove(new Vector2(0f, -3.5f), new Vector2(0.3f, 0.25f), 0.4f, 185f, 20f, 9999f);
        StartCoroutine("Case2At1FamiliaThread");
        yield return null;
    }

    private IEnumerator Case2At1FamiliaThread()
    {
        float Dif_Span, Dif_Speed;
        int Dif_ParaNum;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy: Dif_Span = 1.4f; Dif_Speed = 2.5f; Dif_ParaNum = 6; break;
            case GameMaster.eDifficulty.Normal: Dif_Span = 1.1f; Dif_Speed = 3.0f; Dif_ParaNum = 8; break;
            default:
            case GameMaster.eDifficulty.Lunatic: Dif_Span = 0.8f; Dif_Speed = 3.5f; Dif_ParaNum = 10; break;
        }

        List<TrueBoss_Case2_U.Case2Upper> C2Ulist = new List<TrueBoss_Case2_U.Case2Upper>();
        // Nine familiars are spawned at the boss, each given a point on a row at y = -4.1 with x
        // from -4.8 to 4.8 in steps of 1.2. The list order follows x from left to right.
        for (int i = -4; i <= 4; i++)
        {
            FamiliarEnemy FE = PoolEnemyFactory.CreateFamiliarEnemy(getPosition(), PoolEnemyFactory.OEType.MAGIC_CIRCLE);
            TrueBoss_Case2_U.Case2Upper C2U = new TrueBoss_Case2_U.Case2Upper(new Vector2(1.2f * i, -4.1f));
            FE.SetUniqueAction(C2U);
            C2Ulist.Add(C2U);
            FE.startEnemy();
        }
        yield return new WaitForSeconds(2.5f);
        float time = 6.0f;
        while (true)
        {
            Sister.caseStartFamilia(true);
            // Volleys per half-cycle are time divided by span, truncated: Easy 6/1.4 gives 4,
            // Normal 6/1.1 gives 5, Lunatic 6/0.8 = 7.5 gives 7. Offsets 0, 3 and 6 modulo 9 pick
            // three evenly spaced familiars, so i = 1 fires 1, 4 and 7.
            for (int i = 0; i < (int)(time/Dif_Span); i++)
            {
                C2Ulist[i % C2Ulist.Count].Shoot(Dif_ParaNum, Dif_Speed);
                C2Ulist[(i + 3) % C2Ulist.Count].Shoot(Dif_ParaNum, Dif_Speed);
                C2Ulist[(i + 6) % C2Ulist.Count].Shoot(Dif_ParaNum, Dif_Speed);
                yield return new WaitForSeconds(Dif_Span);
            }
            Sister.caseStartFamilia(false);
            // The second half walks the index back down from the count to 1, passes true to Shoot,
            // and runs after the sister is switched off. For Normal that is i = 5, 4, 3, 2, 1.
            for (int i = (int)(time / Dif_Span); i >0; i--)
            {
                C2Ulist[i % C2Ulist.Count].Shoot(Dif_ParaNum, Dif_Speed, true);
                C2Ulist[(i + 3) % C2Ulist.Count].Shoot(Dif_ParaNum, Dif_Speed, true);
                C2Ulist[(i + 6) % C2Ulist.Count].Shoot(Dif_ParaNum, Dif_Speed, true);
                yield return new WaitForSeconds(Dif_Span);
            }
        }
    }

    #endregion

    #region Case3
    private void StartCase3() { StartCoroutine("Case3"); }
    private void StopCase3()
    {
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("Case3");
        StopCoroutine("Case3FireThread");
        StopCoroutine("SudareThread");
        StopDMove();
    }

    /// <summary>
    /// Each 4.5-second leg crosses between x = 2.8 and -2.8 and starts a new SudareThread with the
    /// opposite flag. A sweep lasts about 6.75 seconds, so it is still running when the next one
    /// starts; the instances overlap, and StopCase3 stops all of them by name.
    /// </summary>
    private IEnumerator Case3()
    {
        Move(getPosition(), new Vector2(-2.5f, 0f), 2.5f, MovingOrder.moveType.InOutSine);
        yield return new WaitForSeconds(2.5f);
        StartCoroutine("Case3FireThread");

        while (true)
        {
            StartCoroutine("SudareThread", true);
            Sister.EmitWayShoot();
            Move(getPosition(), new Vector2(2.8f, 0f), 4.5f, MovingOrder.moveType.InOutSine);
            yield return new WaitForSeconds(4.5f);

            StartCoroutine("SudareThread", false);
            Sister.EmitWayShoot();
            Move(getPosition(), new Vector2(-2.8f, 0f), 4.5f, MovingOrder.moveType.InOutSine);
            yield return new WaitForSeconds(4.5f);
        }
    }

    private IEnumerator Case3FireThread()
    {
        for (int i = 0; ; i++)
        {
            float AV;
            ShotAInfo.Color col;
            // Even volleys are red with -20 and odd volleys blue with +20, so consecutive
            // 10-bullet fans alternate color and the sign of that argument every 0.2 seconds.
            if (i % 2 == 0)
            {
                AV = -20f;
                col = ShotAInfo.Color.RED;
            }
            else
            {
                AV = 20f;
                col = ShotAInfo.Color.BLUE;
            }
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_L, col, getPosition(), 10, 14f, 8.5f, 90f, -1f, AV, 7f);
            yield return new WaitForSeconds(0.2f);
        }
    }

    private IEnumerator SudareThread(bool Spin)
    {
        float Angle;
        // A spinning sweep starts at 180 degrees and turns downward through 270. The other sweep
        // starts at 0 and turns downward, so the two mirror each other.
        if (Spin) Angle = 180f;
        else Angle = 0f;
        float Dif_AngleSpan,Dif_Speed;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy: Dif_AngleSpan = 12f; Dif_Speed = 4.0f; break;
            case GameMaster.eDifficulty.Normal: Dif_AngleSpan = 10f; Dif_Speed = 5.0f; break;
            default: case GameMaster.eDifficulty.Lunatic:Dif_AngleSpan = 8f; Dif_Speed = 6.0f; break;
        }

        float time = 6.75f;
        // The bullet count is 180 divided by the step, truncated: Easy 15, Normal 18, Lunatic 22
        // (180/8 = 22.5).
        for (int i =0;i< (int)(180f / Dif_AngleSpan);i++)
        {
            if (Spin)
            {
                ShotA Shot = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.BLUE);
                Shot.SetFirstShotData(Dif_Speed, Angle, 0f, 0f, null, ShotA.SDType.ABSOLUTE, true, false, null);
                // The spinning sweep fires blue shots that pass -90 and red to UniqueSudare; the
                // other sweep mirrors this with red shots, +90 and blue.
                Shot.SetUniqueAction(new TrueBoss_Case3_U.UniqueSudare(-90, ShotAInfo.Color.RED));
                Shot.AddTrail(Color.red);
                Shot.FireShot();
                Angle += Dif_AngleSpan;
            }
            else
            {
                ShotA Shot = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.RED);
                Shot.SetFirstShotData(Dif_Speed, Angle, 0f, 0f, null, ShotA.SDType.ABSOLUTE, true,false,null);
                Shot.SetUniqueAction(new TrueBoss_Case3_U.UniqueSudare(90, ShotAInfo.Color.BLUE));
                Shot.AddTrail(Color.blue);
                Shot.FireShot();
                Angle -= Dif_AngleSpan;
            }
            // Each wait is 6.75 divided by 180/step, so Easy waits 0.45 s across 15 shots and
            // fills 6.75 s. Lunatic waits 0.3 s across 22 shots and ends at 6.6 s, because the
            // count was truncated.
            yield return new WaitForSeconds(time / (180f / Dif_AngleSpan));
        }
    }
    #endregion

    #region LastShoot
    private void StartLastShoot() { StartCoroutine("LastShoot"); }
    private void StopLastShoot()
    {
        StopAllMove();
        STGManager.DeleteAllEnemy();
        STGManager.DeleteAllBullet();
        StopCoroutine("LastShoot");
        StopCoroutine("LastShootParentThread");
        StopDMove();
    }

    private IEnumerator LastShoot()
    {
        // HP is read once, when the coroutine starts. MainThread calls SetHP(130000) just before
        // StartLastShoot, so if that sets HP, the threshold below is 0.3 x 130000 = 39000.
        float FirstHP = HP;
        Move(getPosition(), new Vector2(0f, 0.5f), 1.3f, MovingOrder.moveType.InOutSine);
        yield return new WaitForSeconds(1.3f);
        DMove(new Vector2(0f, 0.5f), new Vector2(0.4f, 0.3f), 0.7f, 180f, 15f, 99997.5f);

        List<TrueBoss_LastShoot_U.Last_UBase> LastList = new List<TrueBoss_LastShoot_U.Last_UBase>();

        Vector2 Pos = Vector2.zero;
        // Five shooter familiars are placed one at a time, 0.15 s apart. Each index picks a fixed
        // position and a different shooter type, and the list keeps every action object.
        for (int i = 0; i < 5; i++)
        {
            TrueBoss_LastShoot_U.Last_UBase CU = null;
            switch (i)
            {
                case 0:
                    Pos = new Vector2(2.051751f, 4.459442f);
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
       // check makes the parent stream start only once, on the first frame HP is below 30% of
       // FirstHP. The loop then polls every frame until StopLastShoot stops it.
       bool check = false;
        while (true)
        {
            if(HP < FirstHP * 0.3f && !check)
            {
                check = true;
                StartCoroutine("LastShootParentThread");
            }
            yield return null;
        }
    }

    private IEnumerator LastShootParentThread()
    {
        float Dif_Speed;
        int Dif_Num;
        float Dif_Span;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 5.0f;
                Dif_Num = 14;
                Dif_Span = 3.0f;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 6.5f;
                Dif_Num = 18;
                Dif_Span = 2.2f;
                break;
            default:
            case GameMaster.eDifficulty.Lunatic:
                Dif_Speed = 8.0f;
                Dif_Num = 22;
                Dif_Span = 1.6f;
                break;
        }
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        Color trailColor = Color.red;
        float side=1;
        while (true)
        {
            // One burst fires Dif_Num arrows a thirtieth of a second apart and then waits
            // Dif_Span. Easy fires 14 arrows over about 0.47 s and then waits 3 s; Lunatic fires
            // 22 over about 0.73 s and then waits 1.6 s.
            for (int i = 0; i < Dif_Num; i++)
            {
                // Even arrows are green with a red trail and an angle from RandomRangef(0, 40).
                // Odd arrows are red with a green trail and an angle from RandomRangef(180, 140),
                // so the burst alternates between two angle bands.
                switch (i % 2)
                {
                    case 0:
                        col = ShotAInfo.Color.GREEN;
                        trailColor = Color.red;
                        side = GameMaster.RandomRangef(0, 40);
                        break;
                    case 1:
                        col = ShotAInfo.Color.RED;
                        trailColor = Color.green;
                        side = GameMaster.RandomRangef(180, 140);
                        break;
                }
                ShotA ShA = BulletFactory.CreateShotA(getPosition(), BulletFactory.ShotAType.ARROW, col);
                ShA.SetFirstShotData(Dif_Speed, side, 0f, 0f, null, ShotA.SDType.ABSOLUTE, true, true, null);
                // The first argument is 3 / Dif_Speed, which shrinks as speed rises: 0.6 on Easy
                // and 0.375 on Lunatic. The random -3..3 value and the PLAYER type are applied in
                // this second step.
                ShA.SetShotData(3 / Dif_Speed, null, GameMaster.RandomRangef(-3,3), null, null, null, ShotA.SDType.PLAYER);
                ShA.AddTrail(trailColor);
                ShA.FireShot();
                yield return new WaitForSeconds(0.03333333f);
            }
            yield return new WaitForSeconds(Dif_Span);
        }
    }

    /// <summary>
    /// Calls FullPower on each action in the given list and skips null entries.
    /// </summary>
    private void LastRush(List<TrueBoss_LastShoot_U.Last_UBase> list)
    {
        foreach (TrueBoss_LastShoot_U.Last_UBase CU in list)
        {
            if (CU != null) CU.FullPower();
        }
    }
    #endregion
}
