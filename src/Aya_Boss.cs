/*
 * Runs a scripted boss fight as one main coroutine: an entry move, a talk scene, six attack
 * phases, then the death sequence. Every phase follows the same pattern: set HP, call a StartX
 * method that launches a named coroutine, pause at yield return null until the thread is advanced,
 * then call the matching StopX. StopX halts motion and each named coroutine that phase may have
 * spawned. Attack coroutines pick counts, speeds and accelerations from GameMaster.GameDifficulty,
 * and fire rings through BulletFactory or spawn familiars carrying behaviours from the Aya_*
 * namespaces. Between phases the boss is invincible for a NextStatusInvoke gap.
 */
using UnityEngine;
using System.Collections;
using Aya_LastShoot_U;
using Aya_ShooterShoot_U;
using Aya_StyleShoot_U;

public class Aya_Boss : BaseBoss {

    protected override IEnumerator MainThread()
    {
        Move(transform.position, new Vector2(0, 3.5f), 1.0f, MovingOrder.moveType.OutSine);
        // Arms the resume 1.8 s after the 1.0 s entry move starts, so the move finishes before the
        // talk scene starts.
        NextStatusInvoke(1.8f);
        // After the entry pause, bullets are cleared through DeleteAllBulletTime with 1.0 and
        // enemies are removed, so the talk scene starts on an empty field, bound to this boss's
        // GameObject.
        yield return null;
        STGManager.DeleteAllBulletTime(1.0f);
        STGManager.DeleteAllEnemy();
        TalkSceneManager.StartTalkScene(TalkSceneManager.eTalkScene.STAGE1_BOSS, gameObject);

        // Resumes after the talk scene: one track is stopped with 0.5 and the boss track is
        // started with true as its second argument, where the spell-end sounds below pass false.
        yield return null;
        AudioManager.StopSound("1-Way", 0.5f);
        AudioManager.PlaySound("1-Boss", true);
        StartFinalRateDecrease();
        STGManager.DeleteAllBulletFlag = false;

        // The array has four entries, matching the four phases run before the gauge is rebuilt:
        // Normal2, ShooterShoot, Normal3 and StyleShoot.
        createHPGauge(new float[] { 0f,0.2f,0.5f,0.7f } );

        // Each phase sets its HP before starting its attack; the yield that follows is where the
        // thread waits for the phase to end.
        SetHP(60000);
        StartNormal2();
        yield return null;
        // The attack is stopped before going invincible, so no Normal2At1 burst keeps firing into
        // the 1.0 s gap; invincibility is lifted once that gap's yield returns.
        StopNormal2();
        IsInvincible = true;
        NextStatusInvoke(1.0f);
        yield return null;
        IsInvincible = false;
        // Spell phase: the cut-in, SpellAttack effect status and AyaSpellStart message come before
        // the attack, and after it stops they are undone, the spell-end sound plays and a spell
        // score of 1500 is granted.
        SetHP(70000);
        CutInStart();
        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("AyaSpellStart");
        StartShooterShoot();
        yield return null;
        StopShooterShoot();
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("AyaSpellEnd");
        AudioManager.PlaySound("BossSpellOut", false);
        GetSpellScore(1500);
        IsInvincible = true;
        NextStatusInvoke(1.0f);
        yield return null;
        IsInvincible = false;
        // Second non-spell phase, the rotating rings, with 60000 HP.
        SetHP(60000);
        StartNormal3();
        yield return null;
        StopNormal3();
        IsInvincible = true;
        NextStatusInvoke(1.0f);
        yield return null;
        IsInvincible = false;
        // Second spell with 50000 HP and a spell score of 2500, bracketed by the same cut-in,
        // effect status and stage messages as the first.
        SetHP(50000);
        CutInStart();
        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("AyaSpellStart");
        StartStyleShoot();
        yield return null;
        StopStyleShoot();
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("AyaSpellEnd");
        AudioManager.PlaySound("BossSpellOut", false);
        GetSpellScore(2500);
        IsInvincible = true;
        NextStatusInvoke(1.0f);

        yield return null;
        // The gauge is rebuilt with two entries for the remaining Normal1 and LastShoot phases.
        createHPGauge(new float[] { 0f, 0.3f });

        IsInvincible = false;
        SetHP(60000);
        StartNormal1();
        yield return null;
        StopNormal1();
        IsInvincible = true;
        NextStatusInvoke(1.0f);
        yield return null;
        IsInvincible = false;
        // Final spell with 35000 HP; its end is not followed by a NextStatusInvoke gap.
        SetHP(35000);
        CutInStart();
        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("AyaSpellStart");
        StartLastShoot();
        yield return null;
        StopLastShoot();
        AudioManager.PlaySound("BossSpellOut", false);
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("AyaSpellEnd");
        GetSpellScore(2000);

        // No yield follows: the boss stays invincible, DeadThread is started and MainThread ends
        // right after sending AyaFinish to the stage manager.
        IsInvincible = true;
        StartCoroutine(DeadThread());

        m_StageManager.SendMessage("AyaFinish");

    }

    void StartLastShoot()
    {
        // Attacks are started by name because Unity's StopCoroutine with a string only stops
        // coroutines started through the string overload of StartCoroutine.
        StartCoroutine("LastShoot");
    }

    void StopLastShoot()
    {
        // Each sub-thread is stopped by its own name because coroutines started from LastShoot run
        // independently; stopping only LastShoot would leave the familiar spawner and thrust
        // volleys firing.
        StopAllMove();
        AttackEndExec();
        StopCoroutine("LastShoot");
        StopCoroutine("LastShootFamiliaThread");
        StopCoroutine("LastShootMicro1");
    }

    IEnumerator LastShoot()
    {
        // The 2 s glide to (0, 3.0) outlasts the 1.5 s wait, so both sub-threads start while the
        // boss is still moving.
        Move(transform.position, new Vector2(0, 3.0f), 2, MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("LastShootFamiliaThread");
        StartCoroutine("LastShootMicro1");

        while (true)
        {
            yield return new WaitForSeconds(3f);
            // Every 3 s the boss moves toward a random point around (0.5, 3.0) or (-0.5, 3.0),
            // alternating sides, so one loop takes 6 s.
            RandomMoveTo(new Vector2(0.5f, 3.0f), new Vector2(0.6f, 0.6f), 3, MovingOrder.moveType.OutSine);
            yield return new WaitForSeconds(3f);
            RandomMoveTo(new Vector2(-0.5f, 3.0f), new Vector2(0.6f, 0.6f), 3, MovingOrder.moveType.OutSine);
        }
    }

    IEnumerator LastShootFamiliaThread()
    {
        while (true)
        {
            // Four familiars spawn 0.1 s apart, alternating RED (even i) and ORANGE, then a 0.7 s
            // wait, so a wave starts every 1.1 s; each moves at speed 2.2 toward the player's
            // angle plus a random offset between -60 and 60.
            for (int i = 0; i < 4; i++)
            {
                ShotAInfo.Color c;
                if (i % 2 == 0) c = ShotAInfo.Color.RED;
                else c = ShotAInfo.Color.ORANGE;
                FamiliarEnemy ene = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                LastF ster = new LastF(2.2f, ene.getAngleToPlayer() + GameMaster.RandomRangef(-60, 60), 0, 0, c);
                ene.SetUniqueAction(ster);
                ene.startEnemy();
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.7f);
        }
    }

    IEnumerator LastShootMicro1()
    {
        while (true)
        {
            // Three volleys aim at points on y = 4.8: five targets at x = 0.5, 1.2, 1.9, 2.6, 3.3,
            // then the mirrored five, then six pairs out to x = ±4.0 fired together. With 0.12 s
            // steps and 1.6, 1.6 and 2 s pauses, one loop takes 7.12 s.
            for (int i = 0; i < 5; i++)
            {
                float angle = Tools.GetAngle(transform.position, new Vector2(+0.5f + i * 0.7f, 4.8f));
                LastShootThrust(angle);
                yield return new WaitForSeconds(0.12f);
            }
            yield return new WaitForSeconds(1.6f);

            for (int i = 0; i < 5; i++)
            {
                float angle = Tools.GetAngle(transform.position, new Vector2(-0.5f - i * 0.7f, 4.8f));
                LastShootThrust(angle);
                yield return new WaitForSeconds(0.12f);
            }
            yield return new WaitForSeconds(1.6f);

            for (int i = 0; i < 6; i++)
            {
                float angle = Tools.GetAngle(transform.position, new Vector2(-0.5f - i * 0.7f, 4.8f));
                LastShootThrust(angle);
                angle = Tools.GetAngle(transform.position, new Vector2(+0.5f + i * 0.7f, 4.8f));
                LastShootThrust(angle);
                yield return new WaitForSeconds(0.12f);
            }
            yield return new WaitForSeconds(2f);
        }
    }

    void LastShootThrust(float angle)
    {
        // One orange shot at speed 5 along the given angle; its Thrust(4.8) behaviour acts once
        // the shot reaches y ≥ 4.8, the same height the volleys in LastShootMicro1 aim at.
        ShotA A = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.ORANGE);
        A.SetFirstShotData(5, angle, 0, 0, null, ShotA.SDType.ABSOLUTE, true, false, null);
        A.SetUniqueAction(new Thrust(4.8f));
        A.FireShot();
    }

    void StartNormal1()
    {
        StartCoroutine("Normal1");
    }

    void StopNormal1()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal1");
        StopCoroutine("Normal1At1");
    }

    IEnumerator Normal1()
    {
        // Glides to (0, 3.0) over 2 s and waits for it, then every 4 s fires a burst and moves
        // toward a random point near (1.5, 3.0) or (-1.5, 3.0), alternating sides. A burst lasts 5
        // × 0.4 = 2 s, so bursts never overlap.
        Move(transform.position, new Vector2(0, 3.0f), 2, MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(2f);
        while (true)
        {
            StartCoroutine("Normal1At1");
            yield return new WaitForSeconds(4.0f);
            RandomMoveTo(new Vector2(1.5f, 3.0f), new Vector2(1.0f, 1.0f), 3, MovingOrder.moveType.OutSine);
            StartCoroutine("Normal1At1");
            yield return new WaitForSeconds(4.0f);
            RandomMoveTo(new Vector2(-1.5f, 3.0f), new Vector2(1.0f, 1.0f), 3, MovingOrder.moveType.OutSine);
        }
    }

    IEnumerator Normal1At1()
    {
        int Times_max = 5;
        int Dif_WayNum = 16;
        float Dif_Speed;
        float Dif_Accel;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 1.0f;
                Dif_WayNum = 6;
                Dif_Accel = 0.5f;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 1.6f;
                Dif_WayNum = 9;
                Dif_Accel = 1.0f;
                break;
            default:
                Dif_Speed = 2.5f;
                Dif_WayNum = 16;
                Dif_Accel = 1.8f;
                break;

        }
        // Each of the five rounds fires a RED layer at offset 0, then 0.2 s later an ORANGE layer
        // rotated by half the spacing so its bullets fill the gaps: on Normal, 9 ways give 40°
        // spacing and a 20° offset. Each layer is four rings at 1×, 1.5×, 2× and 2.5× Dif_Speed
        // (1.6, 2.4, 3.2, 4.0 on Normal) with a last argument of 0, 0.1, 0.2, 0.3.
        float angle = 0;
        for (int i = 0; i < Times_max; i++)
        {
            angle = 0;
            for (int j = 0; j < 4; j++)
            {
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.EDGE, ShotAInfo.Color.RED, transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed + (Dif_Speed / 2f * j), angle, Dif_Accel, 0, null, ShotA.SDType.PLAYER, true, false, 0.1f * j);
            }
            yield return new WaitForSeconds(0.2f);
            angle = 360f / Dif_WayNum / 2;
            for (int j = 0; j < 4; j++)
            {
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.EDGE, ShotAInfo.Color.ORANGE, transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed + (Dif_Speed / 2f * j), angle, Dif_Accel, 0, null, ShotA.SDType.PLAYER, true, false, 0.1f * j);
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    private void StartNormal2()
    {
        StartCoroutine("Normal2");
    }

    private void StopNormal2()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal2");
        StopCoroutine("Normal2At1");
    }

    IEnumerator Normal2()
    {
        Move(transform.position, new Vector2(0, 3.0f), 2, MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(2f);
        // Same cycle as Normal1, but each Normal2At1 burst lasts 3 × 0.4 + 2 × 0.5 = 2.2 s, still
        // inside the 4 s wait.
        while (true)
        {
            StartCoroutine("Normal2At1");
            yield return new WaitForSeconds(4.0f);
            RandomMoveTo(new Vector2(1.5f, 3.0f), new Vector2(1.0f, 1.0f), 3, MovingOrder.moveType.OutSine);
            StartCoroutine("Normal2At1");
            yield return new WaitForSeconds(4.0f);
            RandomMoveTo(new Vector2(-1.5f, 3.0f), new Vector2(1.0f, 1.0f), 3, MovingOrder.moveType.OutSine);
        }
    }

    IEnumerator Normal2At1()
    {
        int Dif_WayNum = 16;
        float Dif_Speed;
        float Dif_Accel;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 1.0f;
                Dif_WayNum = 6;
                Dif_Accel = 1f;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 1.8f;
                Dif_WayNum = 11;
                Dif_Accel = 1.2f;
                break;
            default:
                Dif_Speed = 2.5f;
                Dif_WayNum = 15;
                Dif_Accel = 1.8f;
                break;

        }
        // Three sweeps of four rings 0.1 s apart, alternating RED and ORANGE: the first turns +4°
        // per ring (0, 4, 8, 12), the second restarts at 0 and turns the other way (0, -4, -8,
        // -12), and the third repeats the first. Speeds use the same four tiers as Normal1At1;
        // Normal gives 11 ways about 32.7° apart.
        float angle = 0;
        for (int j = 0; j < 4; j++)
        {
            ShotAInfo.Color c = ShotAInfo.Color.RED;
            if (j % 2 == 0) c = ShotAInfo.Color.RED;
            else c = ShotAInfo.Color.ORANGE;
            for (int k = 0; k < 4; k++)
            {
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.EDGE,c, transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed + (Dif_Speed / 2f * k), angle, Dif_Accel, 0, null, ShotA.SDType.PLAYER, true, false, 0.1f * k);
            }
            angle += 4;
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.5f);
        angle = 0;
        for (int j = 0; j < 4; j++)
        {
            ShotAInfo.Color c = ShotAInfo.Color.RED;
            if (j % 2 == 0) c = ShotAInfo.Color.RED;
            else c = ShotAInfo.Color.ORANGE;
            for (int k = 0; k < 4; k++)
            {
                // The second and third sweeps pass 2.0 where the first passes Dif_Accel, so their
                // acceleration is the same on every difficulty.
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.EDGE, c, transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed + (Dif_Speed / 2f * k), angle, 2.0f, 0, null, ShotA.SDType.PLAYER, true, false, 0.1f * k);
            }
            angle -= 4;
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.5f);
        angle = 0;
        for (int j = 0; j < 4; j++)
        {
            ShotAInfo.Color c = ShotAInfo.Color.RED;
            if (j % 2 == 0) c = ShotAInfo.Color.RED;
            else c = ShotAInfo.Color.ORANGE;
            for (int k = 0; k < 4; k++)
            {
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.EDGE, c, transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed + (Dif_Speed / 2f * k), angle, 2.0f, 0, null, ShotA.SDType.PLAYER, true, false, 0.1f * k);
            }
            angle += 4;
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void StartNormal3()
    {
        StartCoroutine("Normal3");
    }

    private void StopNormal3()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal3");
        StopCoroutine("Normal3At1");
    }

    //回転リング (18種)
    IEnumerator Normal3()
    {
        // One loop is 8 s: a ring sequence, a move toward a random point around (0, 2.6) with
        // (1.5, 1.0) as the second vector, a sequence turning the other way, and another move.
        Move(transform.position, new Vector2(0, 3.0f), 1.5f, MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(1.5f);
        while (true)
        {
            // The argument sets the spin direction of the rotating ring, counter-clockwise and then
            // clockwise on alternate cycles.
            StartCoroutine("Normal3At1",1f);
            yield return new WaitForSeconds(4.0f);
            RandomMoveTo(new Vector2(0, 2.6f), new Vector2(1.5f, 1.0f), 3, MovingOrder.moveType.OutSine);
            StartCoroutine("Normal3At1",-1f);
            yield return new WaitForSeconds(4.0f);
            RandomMoveTo(new Vector2(0, 2.6f), new Vector2(1.5f, 1.0f), 3, MovingOrder.moveType.OutSine);
        }
    }

    IEnumerator Normal3At1(float RotD)
    {
        float Dif_Speed;
        int Dif_WayNum;
        float Dif_Accel;
        float Dif_AngleSpan;
        int Dif_Num;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 1.0f;
                Dif_WayNum = 6;
                Dif_Accel = 0.5f;
                Dif_AngleSpan = 16f;
                Dif_Num = 10;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 1.7f;
                Dif_WayNum = 11;
                Dif_Accel = 1.1f;
                Dif_AngleSpan = 9f;
                Dif_Num = 14;
                break;
            default:
                Dif_Speed = 2.3f;
                Dif_WayNum = 16;
                Dif_Accel = 1.8f;
                Dif_AngleSpan = 6f;
                Dif_Num = 18;
                break;

        }

        // Dif_Num rings spread over 1.6 s in total (each wait is 1.6 / Dif_Num), each turned
        // Dif_AngleSpan × RotD further than the last. In the default branch, 18 rings 6° apart end
        // at ±102°, and speeds rise by a tenth of Dif_Speed per ring, from 2.3 to 2.3 + 0.23 × 17
        // ≈ 6.21; Easy reaches 144° in 10 rings.
        float angle = 0;
        for (int i = 0; i < Dif_Num; i++)
        {
            ShotAInfo.Color c;
            if (i % 2 == 0) c = ShotAInfo.Color.RED;
            else c = ShotAInfo.Color.ORANGE;
            BulletFactory.CreateNWay01(BulletFactory.ShotAType.EDGE, c, transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed + (Dif_Speed / 10f * i), angle, Dif_Accel, 0, null, ShotA.SDType.PLAYER, true, false, 0.05f * i);
            angle += Dif_AngleSpan * RotD;
            yield return new WaitForSeconds(1.6f / Dif_Num);
        }
    }

    private void StartShooterShoot()
    {
        StartCoroutine("ShooterShoot");
    }

    private void StopShooterShoot()
    {
        StopAllMove();
        AttackEndExec();
        // The familiar spawner may still be mid-wave when the spell ends, so it is stopped along
        // with the ring bursts.
        StopCoroutine("ShooterShoot");
        StopCoroutine("ShooterShootAt1");
        StopCoroutine("ShooterShootFamiliaThread");
    }

    //シューターズシューティング
    IEnumerator ShooterShoot() {
        Move(transform.position, new Vector2(0, 3.0f), 2, MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(2f);
        // Every 3.5 s both the ring bursts and a new spawner start. The bursts last 1.2 s (3 ×
        // 0.4) and the spawner ends after 1.2 + 12 × 0.11 = 2.52 s, so neither is still running at
        // its next start.
        while (true)
        {
            StartCoroutine("ShooterShootAt1");
            StartCoroutine("ShooterShootFamiliaThread");
            yield return new WaitForSeconds(3.5f);
            RandomMoveTo(new Vector2(0.5f, 3.0f), new Vector2(0.6f, 0.6f), 3, MovingOrder.moveType.OutSine);
            StartCoroutine("ShooterShootAt1");
            StartCoroutine("ShooterShootFamiliaThread");
            yield return new WaitForSeconds(3.5f);
            RandomMoveTo(new Vector2(-0.5f, 3.0f), new Vector2(0.6f, 0.6f), 3, MovingOrder.moveType.OutSine);

        }
    }

    IEnumerator ShooterShootFamiliaThread()
    {
        yield return new WaitForSeconds(1.2f);
        // Twelve familiars 0.11 s apart, each given a Shooter behaviour with a random speed
        // between 3.0 and 3.5, aimed at the player's angle plus a random offset between -60 and
        // 60.
        for (int i = 0; i < 12; i++)
        {
            FamiliarEnemy ene = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            Shooter ster = new Shooter(GameMaster.RandomRangef(3.0f, 3.5f), ene.getAngleToPlayer() + GameMaster.RandomRangef(-60, 60), 0, 0);
            ene.SetUniqueAction(ster);
            ene.startEnemy();
            yield return new WaitForSeconds(0.11f);
        }
    }

    IEnumerator ShooterShootAt1()
    {
        int Times_max = 3;
        int Dif_WayNum = 16;
        float Dif_Speed;
        float Dif_Accel;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 1f;
                Dif_WayNum = 4;
                Dif_Accel = 0.5f;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 2.5f;
                Dif_WayNum = 9;
                Dif_Accel = 1.4f;
                break;
            default:
                Dif_Speed = 3.0f;
                Dif_WayNum = 13;
                Dif_Accel = 1.8f;
                break;

        }
        // Same two-layer pattern as Normal1At1 but with three rounds; on Easy, 4 ways give 90°
        // spacing and a 45° offset for the ORANGE layer.
        float angle = 0;
        for (int i = 0; i < Times_max; i++)
        {
            angle = 0;
            for (int j = 0; j < 4; j++)
            {
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.EDGE, ShotAInfo.Color.RED, transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed + (Dif_Speed / 2f * j), angle, Dif_Accel, 0, null, ShotA.SDType.PLAYER, true, false, 0.1f * j);
            }
            yield return new WaitForSeconds(0.2f);
            angle = 360f / Dif_WayNum / 2;
            for (int j = 0; j < 4; j++)
            {
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.EDGE, ShotAInfo.Color.ORANGE, transform.position, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed + (Dif_Speed / 2f * j), angle, Dif_Accel, 0, null, ShotA.SDType.PLAYER, true, false, 0.1f * j);
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    void StartStyleShoot()
    {
        StartCoroutine("StyleShoot");
    }

    void StopStyleShoot()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("StyleShoot");
        StopCoroutine("StyleShootAt1");
        StopCoroutine("StyleShootFamiliaThread");
    }

    //スタイルシューティング
    IEnumerator StyleShoot()
    {
        Move(transform.position, new Vector2(0, 3.0f), 2, MovingOrder.moveType.OutSine);
        yield return new WaitForSeconds(2f);
        // Started once, before the loop: the spawner then runs until StopStyleShoot, one familiar
        // every 1/3 s. ShooterShoot instead restarts a twelve-familiar spawner each cycle.
        StartCoroutine("StyleShootFamiliaThread");
        while (true)
        {
            // The float becomes the carrier shot's angle in StyleShootAt1, alternating 370 and 170
            // every 3 s.
            StartCoroutine("StyleShootAt1",370f);
            yield return new WaitForSeconds(3f);
            RandomMoveTo(new Vector2(0.5f, 3.0f), new Vector2(0.6f, 0.6f), 3, MovingOrder.moveType.OutSine);
            StartCoroutine("StyleShootAt1",170f);
            yield return new WaitForSeconds(3f);
            RandomMoveTo(new Vector2(-0.5f, 3.0f), new Vector2(0.6f, 0.6f), 3, MovingOrder.moveType.OutSine);
        }
    }

    IEnumerator StyleShootFamiliaThread()
    {
        while (true)
        {
            FamiliarEnemy ene = PoolEnemyFactory.CreateFamiliarEnemy(transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            Style ster = new Style(12, ene.getAngleToPlayer() + GameMaster.RandomRangef(-60, 60), -24, 2);
            ene.SetUniqueAction(ster);
            ene.startEnemy();
            yield return new WaitForSeconds(1f/3f);
        }
    }

    IEnumerator StyleShootAt1(float Angle)
    {
        int Dif_WayNum = 16;
        float Dif_Speed;
        float Dif_Accel;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 1.0f;
                Dif_WayNum = 10;
                Dif_Accel = 1.0f;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 1.5f;
                Dif_WayNum = 20;
                Dif_Accel = 1.4f;
                break;
            default:
                Dif_Speed = 2.0f;
                Dif_WayNum = 32;
                Dif_Accel = 1.8f;
                break;
        }
        // One carrier shot at speed 8 along Angle gets six rings of Dif_WayNum shots, created at
        // Vector2.zero and attached through AddShot with 0.5, then a kill time of 0.5 before
        // firing. Ring speeds rise by a third of Dif_Speed each: in the default branch, 32 ways
        // run from 2.0 to 2.0 + 2/3 × 5 ≈ 5.33, 192 shots in all.
        ShotA Pa = BulletFactory.CreateShotA(transform.position,BulletFactory.ShotAType.NORMAL_M,ShotAInfo.Color.ORANGE);
        Pa.SetFirstShotData(8, Angle, 0, 0, null, ShotA.SDType.ABSOLUTE, true, false, null);
        for (int i = 0; i < 6; i++)
        {
            ShotAInfo.Color c;
            if (i % 2 == 0) c = ShotAInfo.Color.RED;
            else c = ShotAInfo.Color.ORANGE;
            ShotA[] Ways = BulletFactory.CreateNWay(BulletFactory.ShotAType.EDGE, c, Vector2.zero, Dif_WayNum, 360f / Dif_WayNum, Dif_Speed + Dif_Speed / 3f * i, 0, Dif_Accel, 0, null, ShotA.SDType.PLAYER, true, false, 0.1f * i);
            foreach (ShotA S in Ways)
            {
                Pa.AddShot(0.5f, S);
            }
        }
        Pa.SetKillTime(0.5f);
        Pa.FireShot();
        yield return null;
    }
}
