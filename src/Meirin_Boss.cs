/*
 * Runs a stage boss fight as a fixed script: MainThread moves through four normal attacks, each
 * followed by a spell attack, and between phases makes the boss invincible, calls NextStatusInvoke
 * and resets HP. Every attack is a Start/Stop pair around a root coroutine that is started by name
 * and starts further named coroutines for rings, streams and movement. Each Stop method halts them
 * with StopCoroutine(string), which only affects coroutines started by that string, so the names
 * and the method names must stay in step. Difficulty only picks speeds and counts, with Easy,
 * Normal and every other value as the three cases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every attack coroutine reads transform.position at the moment it fires, so bullets and familiars
/// spawn wherever Move or RandomMoveTo has carried the boss by then.
/// </summary>
public class Meirin_Boss : BaseBoss
{
    // ボンバー

    private void StartBomber() { StartCoroutine("Bomber"); }
    /// <summary>
    /// BomberFamiliaShoot loops forever, so without its StopCoroutine it would keep spawning
    /// familiars after the spell ends. StopCoroutine(string) halts every running instance of that
    /// name, so overlapping BomberAt1 runs all end here too.
    /// </summary>
    private void StopBomber() {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Bomber");
        StopCoroutine("BomberAt1");
        StopCoroutine("BomberFamiliaShoot");
    }

    private IEnumerator Bomber()
    {
        // The move to (0, 2.5) takes 1.5 s and the wait is also 1.5 s, so the first volley fires
        // from the settled position.
        Move(transform.position, new Vector2(0f, 2.5f), 1.5f, MovingOrder.moveType.OutSine, false);
        yield return new WaitForSeconds(1.5f);
        // The familiar stream is started once, outside the loop, and runs until StopBomber.
        StartCoroutine("BomberFamiliaShoot");
        while (true)
        {
            // A coroutine started by string accepts only one argument, which is why the rotation
            // flag is BomberAt1's sole parameter. Each run lasts about 0.6 s, well inside the 2 s
            // gap, and the flag alternates between true and false.
            StartCoroutine("BomberAt1", true);
            yield return new WaitForSeconds(2f);
            StartCoroutine("BomberAt1", false);
            yield return new WaitForSeconds(2f);            
        }
    }

    /// <summary>
    /// Fires six concentric rings 0.1 s apart. Ring spacing is 360/WayNum, so Normal gives 12
    /// bullets 30 degrees apart, 72 bullets per call. Rot is passed straight through as the last
    /// CreateNWay argument.
    /// </summary>
    private IEnumerator BomberAt1(bool Rot)
    {
        float Dif_MaxSpeed;
        int Dif_WayNum;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_MaxSpeed = 3;
                Dif_WayNum = 8;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_MaxSpeed = 4.5F;
                Dif_WayNum = 12;
                break;
            default:
                Dif_MaxSpeed = 5.5F;
                Dif_WayNum = 16;
                break;
        }
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        // i runs from 0 to 5 and the switch maps each index to one colour, so the RED set before
        // the loop is only an initial value.
        for (int i = 0; i < 6; i++)
        {
            switch (i)
            {
                case 0: col = ShotAInfo.Color.GREEN; break;
                case 1: col = ShotAInfo.Color.AQUA; break;
                case 2: col = ShotAInfo.Color.ORANGE; break;
                case 3: col = ShotAInfo.Color.YELLOW; break;
                case 4: col = ShotAInfo.Color.RED; break;
                case 5: col = ShotAInfo.Color.PURPLE; break;
            }
            ShotA[] ShAry = BulletFactory.CreateNWay(
                BulletFactory.ShotAType.NORMAL_M, col,
                transform.position, Dif_WayNum, 360f / Dif_WayNum, 1f, 0f, 7f, 0f,
                Dif_MaxSpeed, ShotA.SDType.PLAYER, true, true, 0.4f, Rot);
            foreach (ShotA e in ShAry) e.FireShot(true);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Spawns a familiar every 1/3 s forever. rot is true on even i and false on odd i, so
    /// consecutive familiars get opposite flags. Each familiar carries a Meirin_Bomber_U.Bomber
    /// whose angle is the familiar's own angle to the player plus a random offset of up to 50
    /// degrees either way.
    /// </summary>
    private IEnumerator BomberFamiliaShoot()
    {
        float angle = Tools.GetAngle(transform.position, STGManager.PlayerPosition);
        bool rot = true;
        for (int i = 0; ; i++)
        {
            if (i % 2 == 0) rot = true; else rot = false;
            FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(transform.position,
                PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            Meirin_Bomber_U.Bomber bomb = new Meirin_Bomber_U.Bomber(12, 
                enemy.getAngleToPlayer()+GameMaster.RandomRangef(-50f, 50f),
                -36, 2F, 1.6F,rot);
            // The action is attached before startEnemy is called, the same order used for every
            // familiar in this class.
            enemy.SetUniqueAction(bomb);
            enemy.startEnemy();
            yield return new WaitForSeconds(1f / 3f);
        }
    }


    /// <summary>
    /// 移動操作など、毎フレーム監視するスレッド
    /// </summary>
    protected override IEnumerator MainThread()
    {
        // イベントIVを起動
        IsInvincible = true;
        // The boss glides to (0, 3.5) while invincible. Each yield return null below suspends the
        // script, and the next step runs only when whatever drives MainThread resumes it. The
        // attack started just before each yield therefore keeps running for as long as that takes.
        Move(transform.position, new Vector2(0f, 3.5f), 1.0f, MovingOrder.moveType.OutSine, false);
        NextStatusInvoke(1.8f);
        yield return null;

        // 消滅弾を消し、一時停止
        STGManager.DeleteAllBulletTime(1.0f);
        STGManager.DeleteAllEnemy();
        // The talk scene receives this boss's GameObject. The script is suspended right after, so
        // music, gauge and HP are set up only once it resumes.
        TalkSceneManager.StartTalkScene(TalkSceneManager.eTalkScene.STAGE2_BOSS, this.gameObject, true);
        yield return null;

        AudioManager.PlaySound("2-Boss", true);
        StartFinalRateDecrease();
        STGManager.DeleteAllBulletFlag = false;
        // The first gauge gets four entries. It is rebuilt with two entries before the third
        // normal attack and again before the fourth.
        createHPGauge(new float[] { 0.0f, 0.3f, 0.5f, 0.7f });

        // 無敵解除
        IsInvincible = false;
        // Invincibility is lifted right before HP is set, and every later phase repeats this pair
        // after its NextStatusInvoke pause.
        SetHP(70000);

        // 通常攻撃t'1
        StartNormal1();
        yield return null;
        // Each Stop call follows its yield, so the attack is cut off exactly when the script
        // resumes, whatever point its coroutines had reached.
        StopNormal1();

        // イベントIV起動
        IsInvincible = true;
        NextStatusInvoke(2.0f);
        yield return null;

        IsInvincible = false;
        SetHP(70000);

        // Every spell phase shares one wrapper: effect status, MeirinSpellStart and CutInStart
        // before the attack, then Normal effect status and MeirinSpellEnd after it. SendMessage
        // dispatches by method name, so these strings must match methods on the stage manager's
        // object.
        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("MeirinSpellStart");
        CutInStart();
        StartMarble();
        yield return null;
        StopMarble();
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("MeirinSpellEnd");

        AudioManager.PlaySound("BossSpellOut", false);
        // Spell scores differ per spell: 2500 for Marble, 1500 for Bomber, 2000 for Zero and 1500
        // for Splash.
        GetSpellScore(2500);

        // イベントIV起動
        IsInvincible = true;
        NextStatusInvoke(1.5f);
        yield return null;

        IsInvincible = false;
        SetHP(60000);

        // 通常攻撃t'2
        StartNormal2();
        yield return null;
        StopNormal2();

        // イベントIV起動
        IsInvincible = true;
        NextStatusInvoke(2.0f);
        yield return null;

        IsInvincible = false;
        SetHP(70000);

        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("MeirinSpellStart");
        CutInStart();
        StartBomber();
        yield return null;
        StopBomber();
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("MeirinSpellEnd");

        AudioManager.PlaySound("BossSpellOut", false);
        GetSpellScore(1500);
        
        // イベントIII起動
        IsInvincible = true;
        NextStatusInvoke(1.5f);
        yield return null;
        // Here the gauge is rebuilt after the pause but before invincibility ends, and it is
        // rebuilt in the same place before the fourth normal attack.
        createHPGauge(new float[] { 0.0f, 0.3f });
        
        // 通常攻撃t'3
        IsInvincible = false;
        SetHP(60000);

        StartNormal3();
        yield return null;
        StopNormal3();

        // イベントIV起動
        IsInvincible = true;
        NextStatusInvoke(2.0f);
        yield return null;

        IsInvincible = false;
        SetHP(60000);

        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("MeirinSpellStart");
        CutInStart();
        StartZero();
        yield return null;
        StopZero();
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("MeirinSpellEnd");

        AudioManager.PlaySound("BossSpellOut", false);
        GetSpellScore(2000);

        // イベントIV起動
        IsInvincible = true;
        NextStatusInvoke(1.5f);
        yield return null;

        createHPGauge(new float[] { 0.0f, 0.3f });
        
        IsInvincible = false;
        SetHP(60000);

        // 通常攻撃t'4
        StartNormal4();
        yield return null;
        StopNormal4();

        // イベントIV起動
        IsInvincible = true;
        NextStatusInvoke(2.0f);
        yield return null;

        IsInvincible = false;
        SetHP(50000);

        SetEffectStatus(eBossEffectStatus.SpellAttack);
        m_StageManager.SendMessage("MeirinSpellStart");
        CutInStart();
        StartSplash();
        yield return null;
        StopSplash();
        SetEffectStatus(eBossEffectStatus.Normal);
        m_StageManager.SendMessage("MeirinSpellEnd");

        AudioManager.PlaySound("BossSpellOut", false);
        GetSpellScore(1500);

        // 終了へ
        IsInvincible = true;
        // DeadThread is started from an IEnumerator rather than a name, so no
        // StopCoroutine(string) in this class can halt it. The finish message is sent right after,
        // without waiting for DeadThread to complete, and MainThread ends there.
        StartCoroutine(DeadThread());

        // 終了アナウンス
        m_StageManager.SendMessage("MeirinFinish");
    }

    // マーブル

    private void StartMarble() { StartCoroutine("Marble"); }
    /// <summary>
    /// Marble loops forever and restarts RandomShoot every 3 s, so both names must be stopped.
    /// Every Stop method follows the same order: StopAllMove, then AttackEndExec, then one
    /// StopCoroutine per named coroutine.
    /// </summary>
    private void StopMarble() {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Marble");
        StopCoroutine("RandomShoot");
    }

    public IEnumerator Marble()
    {
        // The boss is still partway through this 2 s move when the 1 s wait ends and the checker
        // familiar is created.
        Move(transform.position, new Vector2(0f, 3f),2f, MovingOrder.moveType.OutSine, false);
        yield return new WaitForSeconds(1f);
        // One VOID familiar is placed at the origin, carrying a MarbleChecker bound to this
        // GameObject.
        Meirin_Marble_U.MarbleChecker MC = new Meirin_Marble_U.MarbleChecker(this.gameObject);
        FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(Vector3.zero, PoolEnemyFactory.OEType.VOID);
        enemy.SetUniqueAction(MC);
        enemy.startEnemy();        
        // AllEmit is called once, after startEnemy, on the same MarbleChecker instance the
        // familiar now holds.
        MC.AllEmit();
        // Each pass fires RandomShoot, waits 3 s and then moves toward a point near x = 1 or x =
        // -1 in turn. The next RandomShoot therefore starts as each move begins.
        while (true)
        {
            StartCoroutine("RandomShoot");
            yield return new WaitForSeconds(3f);
            RandomMoveTo(new Vector2(1f, 3f), new Vector2(1.5f, 1f), 3f, MovingOrder.moveType.OutSine);
            StartCoroutine("RandomShoot");
            yield return new WaitForSeconds(3f);
            RandomMoveTo(new Vector2(-1f, 3f), new Vector2(1.5f, 1f), 3f, MovingOrder.moveType.OutSine);
        }
    }

    /// <summary>
    /// Fires Dif_Num arrow series at random angles within 50 degrees either way, spaced 1/Dif_Num s
    /// apart, so every difficulty takes about one second. Normal fires 9, about 0.111 s apart.
    /// </summary>
    private IEnumerator RandomShoot()
    {
        float Dif_MaxSpeed;
        int Dif_Num;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_MaxSpeed = 2.2f;
                Dif_Num = 5;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_MaxSpeed = 4.4f;
                Dif_Num = 9;
                break;
            default:
                Dif_MaxSpeed = 6F;
                Dif_Num = 12;
                break;
        }
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        for (int i = 0; i < Dif_Num; i++)
        {
            // i % 6 repeats the colour cycle when Dif_Num exceeds 6, so Normal's shots 6 to 8 come
            // out green, aqua and orange again.
            switch (i % 6)
            {
                case 0: col = ShotAInfo.Color.GREEN; break;
                case 1: col = ShotAInfo.Color.AQUA; break;
                case 2: col = ShotAInfo.Color.ORANGE; break;
                case 3: col = ShotAInfo.Color.YELLOW; break;
                case 4: col = ShotAInfo.Color.RED; break;
                case 5: col = ShotAInfo.Color.PURPLE; break;
            }
            BulletFactory.CreateSeriesShot01(BulletFactory.ShotAType.ARROW,col, 
                transform.position, 4, 0.06666666f, 3, GameMaster.RandomRangef(-50f, 50f), 3, 0, 
                Dif_MaxSpeed, ShotA.SDType.PLAYER, true, true, null, true);
            yield return new WaitForSeconds(1f / Dif_Num);
        }
        yield return null;
    }


    // 通常攻撃

    private void StartNormal1() { StartCoroutine("Normal1"); }
    private void StopNormal1() {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal1");
        StopCoroutine("Normal1At1");
        StopCoroutine("Normal1At2");
    }

    /// <summary>
    /// Each pass fires two volleys 2 s apart, each starting Normal1At1 and Normal1At2 together,
    /// then starts a 4 s RandomMoveTo. The loop re-enters immediately, so the next volleys fire
    /// while the boss is still moving.
    /// </summary>
    private IEnumerator Normal1()
    {
        Move(transform.position, new Vector2(0f, 3f), 2.0f, MovingOrder.moveType.OutSine, false);
        yield return new WaitForSeconds(1f);

        
        while (true)
        {
            StartCoroutine("Normal1At1");
            StartCoroutine("Normal1At2");
            yield return new WaitForSeconds(2.0f);
            StartCoroutine("Normal1At1");
            StartCoroutine("Normal1At2");
            yield return new WaitForSeconds(2.0f);
            RandomMoveTo(new Vector2(1.5f, 3f), new Vector2(1f, 1f), 4f, MovingOrder.moveType.OutSine);
        }
    }

    /// <summary>
    /// Fires six crystal rings 0.1 s apart. Easy spaces 12 bullets 30 degrees apart, and the
    /// default case packs 28 bullets about 12.9 degrees apart. Unlike BomberAt1, the last
    /// CreateNWay argument is fixed at true and the shots fire with FireShot(false).
    /// </summary>
    private IEnumerator Normal1At1()
    {
        int Dif_WayNum = 16;
        float Dif_MaxSpeed;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_MaxSpeed = 3f;
                Dif_WayNum = 12;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_MaxSpeed = 5f;
                Dif_WayNum = 15;
                break;
            default:
                Dif_MaxSpeed = 7f;
                Dif_WayNum = 28;
                break;
        }
        // This half-second delay puts the crystal rings in the second half of the one-second random
        // spray that Normal1At2 starts at the same moment.
        yield return new WaitForSeconds(0.5f);
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        for (int i = 0; i < 6; i++)
        {
            switch (i)
            {
                case 0: col = ShotAInfo.Color.GREEN; break;
                case 1: col = ShotAInfo.Color.AQUA; break;
                case 2: col = ShotAInfo.Color.ORANGE; break;
                case 3: col = ShotAInfo.Color.YELLOW; break;
                case 4: col = ShotAInfo.Color.RED; break;
                case 5: col = ShotAInfo.Color.PURPLE; break;
            }
            ShotA[] ShAry = BulletFactory.CreateNWay(
                BulletFactory.ShotAType.CRYSTAL, col,
                transform.position, Dif_WayNum, 360f / Dif_WayNum, 1f, 0f, 10f, 0f,
                Dif_MaxSpeed, ShotA.SDType.PLAYER, true, true, 0.4f, true);
            foreach (ShotA e in ShAry) e.FireShot(false);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Streams Dif_Num single crystals at random angles within 40 degrees either way, 1/Dif_Num s
    /// apart, so each difficulty spreads its stream over about one second. The default case fires
    /// 30 at 1/30 s intervals.
    /// </summary>
    private IEnumerator Normal1At2()
    {
        float Dif_Speed;
        int Dif_Num;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 2f;
                Dif_Num = 12;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 4f;
                Dif_Num = 15;
                break;
            default:
                Dif_Speed = 6f;
                Dif_Num = 30;
                break;
        }
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        for (int i = 0; i < Dif_Num; i++)
        {
            switch (i % 6)
            {
                case 0: col = ShotAInfo.Color.GREEN; break;
                case 1: col = ShotAInfo.Color.AQUA; break;
                case 2: col = ShotAInfo.Color.ORANGE; break;
                case 3: col = ShotAInfo.Color.YELLOW; break;
                case 4: col = ShotAInfo.Color.RED; break;
                case 5: col = ShotAInfo.Color.PURPLE; break;
            }
            BulletFactory.CreateShot01(BulletFactory.ShotAType.CRYSTAL, col, 
                transform.position, Dif_Speed, GameMaster.RandomRangef(-40, 40), 0, 0, null, ShotA.SDType.PLAYER);
            yield return new WaitForSeconds(1f / Dif_Num);
        }
    }

    private void StartNormal2() { StartCoroutine("Normal2"); }
    /// <summary>
    /// Normal2Mv1 is a separate endless loop started by Normal2, so it has to be stopped by name
    /// along with the root.
    /// </summary>
    private void StopNormal2() {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal2");
        StopCoroutine("Normal2At1");
        StopCoroutine("Normal2Mv1");
    }

    /// <summary>
    /// Normal2At1 is restarted every 5 s. With its 0.5 s lead-in and 4 s of bursts it ends after
    /// 4.5 s, so runs never overlap.
    /// </summary>
    private IEnumerator Normal2()
    {
        Move(transform.position, new Vector2(0f, 3f), 2.0f, MovingOrder.moveType.OutSine, false);
        yield return new WaitForSeconds(1f);
        StartCoroutine("Normal2Mv1");
        while (true)
        {
            StartCoroutine("Normal2At1");
            yield return new WaitForSeconds(5.0f);
            StartCoroutine("Normal2At1");
            yield return new WaitForSeconds(5.0f);
        }
    }

    /// <summary>
    /// Fires Dif_ShotNum rings whose base angle advances by 100/Dif_ShotNum degrees per ring, so
    /// every difficulty sweeps 100 degrees over 4 s. On Normal that is 20 rings of 17 bullets, 5
    /// degrees and 0.2 s apart. angle restarts at 0 on each call, and these rings use
    /// SDType.ABSOLUTE where Normal1's use PLAYER.
    /// </summary>
    private IEnumerator Normal2At1()
    {
        float Dif_MaxSpeed;
        int Dif_WayNum;
        int Dif_ShotNum;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_MaxSpeed = 2.7F;
                Dif_WayNum = 12;
                Dif_ShotNum = 14;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_MaxSpeed = 4.1F;
                Dif_WayNum = 17;
                Dif_ShotNum = 20;
                break;
            default:
                Dif_MaxSpeed = 6F;
                Dif_WayNum = 22;
                Dif_ShotNum = 28;
                break;
        }
        yield return new WaitForSeconds(0.5f);
        float angle = 0;
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        for (int i = 0; i < Dif_ShotNum; i++)
        {
            switch (i % 6)
            {
                case 0: col = ShotAInfo.Color.GREEN; break;
                case 1: col = ShotAInfo.Color.AQUA; break;
                case 2: col = ShotAInfo.Color.ORANGE; break;
                case 3: col = ShotAInfo.Color.YELLOW; break;
                case 4: col = ShotAInfo.Color.RED; break;
                case 5: col = ShotAInfo.Color.PURPLE; break;
            }
            ShotA[] ShAry = BulletFactory.CreateNWay(
                BulletFactory.ShotAType.CRYSTAL, col,
                transform.position, Dif_WayNum, 360f / Dif_WayNum, 3f, angle, 8f, 0f, 
                Dif_MaxSpeed, ShotA.SDType.ABSOLUTE, true, true, 0.8f, true);
            foreach (ShotA e in ShAry) e.FireShot(false);
            angle += 100f / Dif_ShotNum;
            yield return new WaitForSeconds(4.0f / Dif_ShotNum);
        }
    }

    /// <summary>
    /// Normal2Mv1 starts 1 s into Normal2's 2 s entry move, so its 1.5 s wait puts the first
    /// RandomMoveTo after that move has run out. Each move lasts 2.5 s and is followed by a 2.5 s
    /// wait, so each move begins as the previous one ends.
    /// </summary>
    private IEnumerator Normal2Mv1()
    {
        yield return new WaitForSeconds(1.5f);
        while (true)
        {
            RandomMoveTo(new Vector2(0f, 3f), new Vector2(2f, 1f), 2.5f, MovingOrder.moveType.InOutSine);
            yield return new WaitForSeconds(2.5f);
        }
    }
    // Normal3

    private void StartNormal3() { StartCoroutine("Normal3"); }
    private void StopNormal3() {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal3");
        StopCoroutine("Normal3At1");
        StopCoroutine("Normal3Mv1");
    }

    /// <summary>
    /// Uses the same timing as Normal2, but the two runs per cycle get RotSide 1 and -1, so
    /// consecutive sweeps turn in opposite directions.
    /// </summary>
    private IEnumerator Normal3()
    {
        Move(transform.position, new Vector2(0f, 3f), 2.0f, MovingOrder.moveType.OutSine, false);
        yield return new WaitForSeconds(1f);
        StartCoroutine("Normal3Mv1");
        while (true)
        {
            StartCoroutine("Normal3At1",1F);
            yield return new WaitForSeconds(5.0f);
            StartCoroutine("Normal3At1", -1F);
            yield return new WaitForSeconds(5.0f);
        }
    }

    /// <summary>
    /// Each step fires two rings of one colour: one at angle, and one 4 * RotSide degrees further
    /// that gets 0.1 as an extra argument and fires with FireShot(true). angle moves by
    /// -100/Dif_ShotNum * RotSide per step. With RotSide 1 on Normal it drops about 5.88 degrees
    /// per step over 17 steps, again 100 degrees in 4 s.
    /// </summary>
    private IEnumerator Normal3At1(float RotSide)
    {
        float Dif_MaxSpeed;
        int Dif_WayNum;
        int Dif_ShotNum;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_MaxSpeed = 2.4f;
                Dif_WayNum = 10;
                Dif_ShotNum = 10;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_MaxSpeed = 4.8F;
                Dif_WayNum = 13;
                Dif_ShotNum = 17;
                break;
            default:
                Dif_MaxSpeed = 7F;
                Dif_WayNum = 16;
                Dif_ShotNum = 24;
                break;
        }
        yield return new WaitForSeconds(0.5f);
        float angle = 0;
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        for (int i = 0; i < Dif_ShotNum; i++)
        {
            switch (i % 6)
            {
                case 0: col = ShotAInfo.Color.GREEN; break;
                case 1: col = ShotAInfo.Color.AQUA; break;
                case 2: col = ShotAInfo.Color.ORANGE; break;
                case 3: col = ShotAInfo.Color.YELLOW; break;
                case 4: col = ShotAInfo.Color.RED; break;
                case 5: col = ShotAInfo.Color.PURPLE; break;
            }
            ShotA[] ShAry = BulletFactory.CreateNWay(
                BulletFactory.ShotAType.CRYSTAL, col,
                transform.position, Dif_WayNum, 360f / Dif_WayNum, 3f, angle, 8f, 0f, 
                Dif_MaxSpeed, ShotA.SDType.ABSOLUTE, true, true);
            ShotA[] ShAry2 = BulletFactory.CreateNWay(
                BulletFactory.ShotAType.CRYSTAL, col, 
                transform.position, Dif_WayNum, 360f / Dif_WayNum, 3f, angle + 4f * RotSide, 8f, 0f,
                Dif_MaxSpeed, ShotA.SDType.ABSOLUTE, true, true, 0.1f);
            foreach (ShotA e in ShAry) e.FireShot(false);
            foreach (ShotA e in ShAry2) e.FireShot(true);
            angle -= 100f / Dif_ShotNum * RotSide;
            yield return new WaitForSeconds(4.0f / Dif_ShotNum);
        }
    }

    /// <summary>
    /// Waits and moves exactly as Normal2Mv1 does, relative to Normal3's identical entry move.
    /// </summary>
    private IEnumerator Normal3Mv1()
    {
        yield return new WaitForSeconds(1.5f);
        while (true)
        {
            RandomMoveTo(new Vector2(0f, 3f), new Vector2(2f, 1f), 2.5f, MovingOrder.moveType.InOutSine);
            yield return new WaitForSeconds(2.5f);
        }
    }

    // Normal4

    private void StartNormal4() { StartCoroutine("Normal4"); }
    /// <summary>
    /// Normal4At1 has no exit of its own, so this name-based stop is the only thing in this class
    /// that halts it.
    /// </summary>
    private void StopNormal4() {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Normal4");
        StopCoroutine("Normal4At1");
        StopCoroutine("Normal4At2");
        StopCoroutine("Normal4Mv1");
    }

    /// <summary>
    /// Normal4At1 is started once and runs for the whole phase, while Normal4At2 is restarted every
    /// 3 s. Each Normal4At2 run lasts 3.5 s including its final wait, so two runs briefly coexist
    /// and both end at StopNormal4.
    /// </summary>
    private IEnumerator Normal4()
    {
        Move(transform.position, new Vector2(0f, 3f), 2.0f, MovingOrder.moveType.OutSine, false);
        yield return new WaitForSeconds(1f);
        StartCoroutine("Normal4Mv1");
        StartCoroutine("Normal4At1");
        while (true)
        {
            StartCoroutine("Normal4At2");
            yield return new WaitForSeconds(3.0f);
        }
    }

    /// <summary>
    /// Fires two 8-way rings per step, bullets 45 degrees apart, one at angle and one at -angle, so
    /// the pair turns in mirror image. angle drops by 60/Dif_ShotNum every 2/Dif_ShotNum s, which
    /// is 30 degrees per second on every difficulty; Normal steps 7.5 degrees every 0.25 s. angle
    /// keeps growing in magnitude for as long as the phase lasts.
    /// </summary>
    private IEnumerator Normal4At1()
    {
        float Dif_MaxSpeed;
        int Dif_ShotNum;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_MaxSpeed = 2.5F;
                Dif_ShotNum = 3;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_MaxSpeed = 3.8F;
                Dif_ShotNum = 8;
                break;
            default:
                Dif_MaxSpeed = 5F;
                Dif_ShotNum = 12;
                break;
        }
        yield return new WaitForSeconds(0.5f);
        float angle = 0;
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        for (int i = 0; ; i++)
        {
            switch (i % 6)
            {
                case 0: col = ShotAInfo.Color.GREEN; break;
                case 1: col = ShotAInfo.Color.AQUA; break;
                case 2: col = ShotAInfo.Color.ORANGE; break;
                case 3: col = ShotAInfo.Color.YELLOW; break;
                case 4: col = ShotAInfo.Color.RED; break;
                case 5: col = ShotAInfo.Color.PURPLE; break;
            }
            ShotA[] ShAry = BulletFactory.CreateNWay(
                BulletFactory.ShotAType.CRYSTAL, col,
                transform.position, 8, 45f, 3f, angle, 12f, 0f,
                Dif_MaxSpeed, ShotA.SDType.ABSOLUTE, true, true);
            foreach (ShotA e in ShAry) e.FireShot(false);
            ShotA[] ShAry2 = BulletFactory.CreateNWay(
                BulletFactory.ShotAType.CRYSTAL, col,
                transform.position, 8, 45f, 3f, -angle, 12f, 0f,
                Dif_MaxSpeed, ShotA.SDType.ABSOLUTE, true, true);
            foreach (ShotA e in ShAry2) e.FireShot(false);
            angle -= 60f / Dif_ShotNum;
            yield return new WaitForSeconds(2.0f / Dif_ShotNum);
        }
    }

    /// <summary>
    /// Even shots pick a random angle from 0 to 45 degrees, and odd shots pick from 135 to 180 (a
    /// value in -45..0 plus 180), so the orange parents alternate between the two ranges. The
    /// spacing of 2/Dif_ShotNum s fits all parents into 2 s after the 1.5 s lead-in.
    /// </summary>
    private IEnumerator Normal4At2()
    {
        float Dif_Speed;
        int Dif_ShotNum;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Speed = 2.5F;
                Dif_ShotNum = 3;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Speed = 3.8F;
                Dif_ShotNum = 5;
                break;
            default:
                Dif_Speed = 5F;
                Dif_ShotNum = 7;
                break;
        }

        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < Dif_ShotNum; i++)
        {
            float Angle;
            if (i % 2 == 0) Angle = GameMaster.RandomRangef(0F, 45F);
            else Angle = GameMaster.RandomRangef(-45F, 0F) + 180F;
            ShotA Pa = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.ORANGE);
            Pa.SetFirstShotData(8, Angle, 0, 0, null, ShotA.SDType.ABSOLUTE, true, false);
            ShotAInfo.Color col = ShotAInfo.Color.RED;
            // SeAngle is drawn once per parent, so all six of its children share the same random
            // offset within 10 degrees either way.
            float SeAngle= GameMaster.RandomRangef(-10, 10);
            for (int j = 0; j < 6; j++)
            {
                switch (j % 6)
                {
                    case 0: col = ShotAInfo.Color.GREEN; break;
                    case 1: col = ShotAInfo.Color.AQUA; break;
                    case 2: col = ShotAInfo.Color.ORANGE; break;
                    case 3: col = ShotAInfo.Color.YELLOW; break;
                    case 4: col = ShotAInfo.Color.RED; break;
                    case 5: col = ShotAInfo.Color.PURPLE; break;
                }
                // The six EDGE children are created at Vector2.zero, one per colour. Their last
                // SetFirstShotData argument grows by about 0.0667 per child, from 0 to about
                // 0.333.
                ShotA Series = BulletFactory.CreateShotA(Vector2.zero, BulletFactory.ShotAType.EDGE, col);
                Series.SetFirstShotData(
                    Dif_Speed, SeAngle, 0, 0, null, ShotA.SDType.PLAYER, 
                    true, false, 0.0666666f*j);
                Pa.AddShot(0.4f,Series, true);
            }
            // SetKillTime receives the same 0.4 value that each AddShot call uses.
            Pa.SetKillTime(0.4f, false);
            Pa.FireShot();
            yield return new WaitForSeconds(2.0f / Dif_ShotNum);
        }
    }

    /// <summary>
    /// Uses the same 1.5 s lead-in and back-to-back 2.5 s moves as Normal2Mv1 and Normal3Mv1.
    /// </summary>
    private IEnumerator Normal4Mv1()
    {
        yield return new WaitForSeconds(1.5f);
        while (true)
        {
            RandomMoveTo(new Vector2(0f, 3f), new Vector2(2f, 1f), 2.5f, MovingOrder.moveType.InOutSine);
            yield return new WaitForSeconds(2.5f);
        }
    }

    // Splash

    private void StartSplash() { StartCoroutine("Splash"); }
    /// <summary>
    /// SplashFamiliaEmit and SplashShoot are short, finite runs, but stopping them by name cuts off
    /// any that are still in progress.
    /// </summary>
    private void StopSplash() {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("Splash");
        StopCoroutine("SplashFamiliaEmit");
        StopCoroutine("SplashShoot");
    }

    /// <summary>
    /// splList is created once per Splash run and passed by reference to every SplashFamiliaEmit
    /// started from it. Each cycle makes four 0.8 s moves to corner points, each followed by a
    /// SplashShoot and an emit of six familiars. It then returns to (0, 2), fires once more and,
    /// 0.5 s later, calls Splash() on the 24 collected entries.
    /// </summary>
    private IEnumerator Splash()
    {
        List<Meirin_Splash_U.spl> splList = new List<Meirin_Splash_U.spl>();
        Move(transform.position, new Vector2(0f, 2f), 1.5f, MovingOrder.moveType.OutSine, false);
        yield return new WaitForSeconds(1.5f);

        while(true)
        {
            Move(transform.position, new Vector2(-3.5f, 0.5f), 0.8f, MovingOrder.moveType.OutSine, false);
            yield return new WaitForSeconds(0.8f);
            // The SplashShoot flag alternates true, false, true, false across the four corners,
            // and the fifth shot at centre is true again.
            StartCoroutine("SplashShoot", true);
            StartCoroutine("SplashFamiliaEmit", splList);
            Move(transform.position, new Vector2(3.5f, 3.5f), 0.8f, MovingOrder.moveType.OutSine, false);
            yield return new WaitForSeconds(0.8f);
            StartCoroutine("SplashShoot", false);
            StartCoroutine("SplashFamiliaEmit", splList);
            Move(transform.position, new Vector2(-3.5f, 3.5f), 0.8f, MovingOrder.moveType.OutSine, false);
            yield return new WaitForSeconds(0.8f);
            StartCoroutine("SplashShoot", true);
            StartCoroutine("SplashFamiliaEmit", splList);
            Move(transform.position, new Vector2(3.5f, 0.5f), 0.8f, MovingOrder.moveType.OutSine, false);
            yield return new WaitForSeconds(0.8f);
            StartCoroutine("SplashShoot", false);
            StartCoroutine("SplashFamiliaEmit", splList);
            Move(transform.position, new Vector2(0f, 2f), 0.8f, MovingOrder.moveType.OutSine, false);
            yield return new WaitForSeconds(0.8f);
            StartCoroutine("SplashShoot", true);
            yield return new WaitForSeconds(0.5f);
            // By this point the last emit has had 1.3 s for its 0.5 s of spawns, so all 24 entries
            // are in the list. Null entries are skipped.
            foreach(Meirin_Splash_U.spl e in splList)
            {
                if (e != null) e.Splash();
            }
            // Clearing after the pass keeps the next cycle from calling Splash() on the same
            // entries again.
            splList.Clear();
            yield return new WaitForSeconds(2.0f);
        }
    }

    /// <summary>
    /// num and i advance together, so the six familiars come out green, aqua, orange, yellow, red
    /// and purple, 0.1 s apart. Each spl is added to the shared list before its familiar starts, so
    /// Splash can reach it later.
    /// </summary>
    private IEnumerator SplashFamiliaEmit(List<Meirin_Splash_U.spl> list)
    {
        int num = 0;
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        for (int i = 0; i < 6; i++)
        {
            switch (num % 6)
            {
                case 0: col = ShotAInfo.Color.GREEN; break;
                case 1: col = ShotAInfo.Color.AQUA; break;
                case 2: col = ShotAInfo.Color.ORANGE; break;
                case 3: col = ShotAInfo.Color.YELLOW; break;
                case 4: col = ShotAInfo.Color.RED; break;
                case 5: col = ShotAInfo.Color.PURPLE; break;
            }
            num++;
            Meirin_Splash_U.spl test = new Meirin_Splash_U.spl(col);
            list.Add(test);
            FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(transform.position,
                PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            enemy.SetUniqueAction(test);
            enemy.startEnemy();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Fires six rings 0.1 s apart, aimed at the player's position as read once at the start.
    /// Normal spaces 12 bullets 30 degrees apart, and Rotflag is passed through as the last
    /// CreateNWay argument.
    /// </summary>
    private IEnumerator SplashShoot(bool Rotflag)
    {
        float Dif_MaxSpeed;
        int Dif_WayNum;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_MaxSpeed = 1.8F;
                Dif_WayNum = 6;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_MaxSpeed = 3F;
                Dif_WayNum = 12;
                break;
            default:
                Dif_MaxSpeed = 4F;
                Dif_WayNum = 16;
                break;
        }
        float angle = Tools.GetAngle(transform.position, STGManager.PlayerPosition);
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        for (int i = 0; i < 6; i++)
        {
            switch (i)
            {
                case 0: col = ShotAInfo.Color.GREEN; break;
                case 1: col = ShotAInfo.Color.AQUA; break;
                case 2: col = ShotAInfo.Color.ORANGE; break;
                case 3: col = ShotAInfo.Color.YELLOW; break;
                case 4: col = ShotAInfo.Color.RED; break;
                case 5: col = ShotAInfo.Color.PURPLE; break;
            }
            ShotA[] ShAry = BulletFactory.CreateNWay(
                BulletFactory.ShotAType.CRYSTAL, col,
                transform.position, Dif_WayNum, 360f / Dif_WayNum, 0.5f, angle, 6f, 0f,
                Dif_MaxSpeed, ShotA.SDType.ABSOLUTE, true, true, 0.4f, Rotflag);
            foreach (ShotA e in ShAry) e.FireShot(true);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// zero and zx start together. ZeroMove is started from inside zero, not here.
    /// </summary>
    private void StartZero() { StartCoroutine("zero");StartCoroutine("zx"); }
    /// <summary>
    /// ZeroMove must be named here as well, because zero started it by name and it loops forever.
    /// </summary>
    private void StopZero()
    {
        StopAllMove();
        AttackEndExec();
        StopCoroutine("zero");
        StopCoroutine("zx");
        StopCoroutine("ZeroMove");
    }

    /// <summary>
    /// After starting ZeroMove and waiting 1.5 s, fires Dif_ShotNum DOUBLE_CIRCLE bullets every
    /// Dif_Span s, each at a random angle from UnityEngine.Random. Normal fires 2 every 0.0667 s,
    /// about 30 a second, and the default case fires 4, about 60. Dif_Accel is the only
    /// difficulty-dependent value in the two shot-data calls.
    /// </summary>
    private IEnumerator zero()
    {
        float Dif_Accel;
        int Dif_ShotNum;
        float Dif_Span;
        switch (GameMaster.GameDifficulty)
        {
            case GameMaster.eDifficulty.Easy:
                Dif_Accel = 1.2f;
                Dif_ShotNum = 1;
                Dif_Span = 0.083333336f;
                break;
            case GameMaster.eDifficulty.Normal:
                Dif_Accel = 3.6f;
                Dif_ShotNum = 2;
                Dif_Span = 0.0666666f;
                break;
            default:
                Dif_Accel = 6f;
                Dif_ShotNum = 4;
                Dif_Span = 0.0666666f;
                break;
        }
        StartCoroutine("ZeroMove");
        int num = 0;
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        yield return new WaitForSeconds(1.5f);
        while (true)
        {
            for (int i = 0; i < Dif_ShotNum; i++)
            {
                switch (num % 6)
                {
                    case 0: col = ShotAInfo.Color.GREEN; break;
                    case 1: col = ShotAInfo.Color.AQUA; break;
                    case 2: col = ShotAInfo.Color.ORANGE; break;
                    case 3: col = ShotAInfo.Color.YELLOW; break;
                    case 4: col = ShotAInfo.Color.RED; break;
                    case 5: col = ShotAInfo.Color.PURPLE; break;
                }
                // num outlives the inner loop, so the colour cycle carries on from one burst to
                // the next instead of restarting at green.
                num++;
                ShotA shot = BulletFactory.CreateShotA(transform.position, BulletFactory.ShotAType.DOUBLE_CIRCLE, col);
                shot.SetFirstShotData(7, Random.Range(0f, 360f),-5f, 0f, 0f, ShotA.SDType.ABSOLUTE, false, false);
                shot.SetShotData(3.5f, 0f, 270f, Dif_Accel , null, null, ShotA.SDType.ABSOLUTE);
                shot.FireShot();
            }
            yield return new WaitForSeconds(Dif_Span);
        }
    }

    /// <summary>
    /// Every second, spawns one familiar carrying a zxa with a random angle between 215 and 325
    /// degrees, a 110-degree band centred on 270. The wait comes first, so the first familiar
    /// appears 1 s after StartZero, and num cycles the colours across spawns.
    /// </summary>
    private IEnumerator zx()
    {
        int num = 0;
        ShotAInfo.Color col = ShotAInfo.Color.RED;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            switch (num % 6)
            {
                case 0: col = ShotAInfo.Color.GREEN; break;
                case 1: col = ShotAInfo.Color.AQUA; break;
                case 2: col = ShotAInfo.Color.ORANGE; break;
                case 3: col = ShotAInfo.Color.YELLOW; break;
                case 4: col = ShotAInfo.Color.RED; break;
                case 5: col = ShotAInfo.Color.PURPLE; break;
            }
            num++;
            Meirin_Zero_U.zxa test = new Meirin_Zero_U.zxa(5f, GameMaster.RandomRangef(215f, 325f), -5f, 
                0f, 6F, col);
            FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(transform.position,
                PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            enemy.SetUniqueAction(test);
            enemy.startEnemy();
        }
    }

    /// <summary>
    /// The 1.5 s move to (0, 3.8) matches the 1.5 s that zero waits before its first shot. After
    /// that, the loop repeats 2.5 s InOutSine RandomMoveTo calls with (0, 3.8) and (0.7, 0.2) as
    /// arguments, each followed by an equal wait.
    /// </summary>
    private IEnumerator ZeroMove()
    {
        Move(transform.position, new Vector2(0f, 3.8f), 1.5f, MovingOrder.moveType.OutSine, false);
        yield return new WaitForSeconds(1.5f);
        while (true)
        {
            RandomMoveTo(new Vector2(0f, 3.8f), new Vector2(0.7f, 0.2f), 2.5f, MovingOrder.moveType.InOutSine);
            yield return new WaitForSeconds(2.5f);
        }
    }
}
